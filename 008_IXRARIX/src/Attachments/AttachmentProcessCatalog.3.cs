/*
 * Lists the processes available through this catalog. It takes the list that
 * ProcessCatalog.ListProcesses builds for this instance and appends nine attachment process names
 * to it.
 */
using System.Collections.Generic;
using System.Xml.Xsl;
using System.Xml.Schema;
using System.Net.Mail;
using RaldaVia.Tools;
using FOMS_commons;
using RaldaVia.Entities;
using RaldaVia.Common;
using RaldaVia.Server;
using RaldaVia.Server.Core;
using RaldaVia.WebApi.SystemAR;
using RaldaVia.Expressions;

namespace Attachments
{
    sealed class AttachmentProcessCatalog : ProcessCatalogBase
    {
        public override List<ProcessDescriptor> ListProcesses()
        {
            // The base entries stay at the front, and the nine names added below follow them in
            // order on this same list object.
            List<ProcessDescriptor> processes = ProcessCatalog.ListProcesses(this);
            // Casting null to string types the second constructor argument as string, and every
            // added descriptor passes it.
            processes.Add(new ProcessDescriptor("ProcessAttachmentProcessJson", (string)null));
            processes.Add(new ProcessDescriptor("ProcessAttachmentProcessXml", (string)null));
            processes.Add(new ProcessDescriptor("CreateMisAttachment", (string)null));
            processes.Add(new ProcessDescriptor("ProcessSendMisInsureds", (string)null));
            processes.Add(new ProcessDescriptor("LoadAttachmentsFilesProcess", (string)null));
            processes.Add(new ProcessDescriptor("LoadRespCsAttachmentsFilesProcess", (string)null));
            processes.Add(new ProcessDescriptor("ExportAttachmentsFiles_M1_Process", (string)null));
            processes.Add(new ProcessDescriptor("ExportAttachmentsFiles_M2_Process", (string)null));
            processes.Add(new ProcessDescriptor("ExportAttachmentsFiles_G_Process", (string)null));

            // Returns base entries followed by the nine attachment names.
            return processes;
        }
    }
}
