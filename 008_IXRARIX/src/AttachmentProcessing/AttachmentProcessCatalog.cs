/*
 * Builds the list of process entries this provider exposes: the base entries loaded for this
 * instance come first, then nine attachment-related entries added by name, each with a null second
 * argument.
 */
using System.Collections.Generic;

using RaldaVia.Tools;
using RaldaVia.Entities;
using RaldaVia.Expressions;

using FOMS_commons;

namespace AttachmentProcessing
{
    internal sealed class AttachmentProcessCatalog : Hl7ProcessProvider
    {
        public override List<ProcessEntry> GetProcessEntries()
        {
            // The named entries below are appended after the base list and are not checked against
            // it, so a name already in the base list would appear twice.
            List<ProcessEntry> l = ProcessEntryLoader.LoadBaseEntries(this);

            l.Add(new ProcessEntry("ProcessAttachmentProcessJson", null));
            l.Add(new ProcessEntry("ProcessAttachmentProcessXml", null));
            l.Add(new ProcessEntry("CreateMisAttachment", null));

            l.Add(new ProcessEntry("ProcessSendMisInsureds", null));

            l.Add(new ProcessEntry("LoadAttachmentsFilesProcess", null));
            l.Add(new ProcessEntry("LoadRespCsAttachmentsFilesProcess", null));

            l.Add(new ProcessEntry("ExportAttachmentsFiles_M1_Process", null));
            l.Add(new ProcessEntry("ExportAttachmentsFiles_M2_Process", null));
            l.Add(new ProcessEntry("ExportAttachmentsFiles_G_Process", null));

            return l;
        }
    }
}
