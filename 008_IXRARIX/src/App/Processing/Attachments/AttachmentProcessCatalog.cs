/*
 * Extends the process catalog inherited from ProcessCatalogBase by appending nine
 * attachment-related entries, each built from a name string and a null second argument, to
 * whatever list the base call returns.
 */
using System.Collections.Generic;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using RaldaVia;
using RaldaVia.Server;
using RaldaVia.Common;
using RaldaVia.Expressions;
using RaldaVia.Tools;
using RaldaVia.Entities;
using System.Web.UI.WebControls;
using FOMS_commons;
using InsuranceCompanies;
using FOMS_dotNetX;
using System.Linq.Expressions;
using System.Xml.XPath;
using System.Data.SqlClient;
using static FOMS_dotNetX.PortalPeopleHelper;
using IXRARIX.Server;

namespace App.Processing.Attachments
{
    internal sealed class AttachmentProcessCatalog : ProcessCatalogBase
    {
        public override List<ProcessItem> GetProcessItems()
        {
            // Base entries come first and the nine added ones follow in the order written;
            // List.Add keeps duplicates, so a name the base list already holds would appear twice.
            List<ProcessItem> r = base.GetProcessItems();
            r.Add(new ProcessItem("ProcessAttachmentProcessJson", null));
            r.Add(new ProcessItem("ProcessAttachmentProcessXml", null));
            r.Add(new ProcessItem("CreateMisAttachment", null));
            r.Add(new ProcessItem("ProcessSendMisInsureds", null));
            r.Add(new ProcessItem("LoadAttachmentsFilesProcess", null));
            r.Add(new ProcessItem("LoadRespCsAttachmentsFilesProcess", null));
            r.Add(new ProcessItem("ExportAttachmentsFiles_M1_Process", null));
            r.Add(new ProcessItem("ExportAttachmentsFiles_M2_Process", null));
            // The three export entries, M1, M2 and G, differ here only in their names.
            r.Add(new ProcessItem("ExportAttachmentsFiles_G_Process", null));
            return r;
        }
    }
}
