/*
 * Builds the process catalog as a list: whatever the shared builder yields for this instance, then
 * nine named attachment process entries.
 */
using System.Collections.Generic;
using ProcessModel;

namespace AttachmentProcessing
{
    internal sealed class AttachmentProcessCatalog : ProcessCatalogBase
    {
        /// <summary>
        /// The builder's entries come first, and the nine below follow in the order they are added.
        /// </summary>
        public override List<ProcessEntry> BuildProcessList()
        {
            List<ProcessEntry> processes = ProcessListBuilder.Create(this);
            // Each entry pairs a name with null; the cast gives null the string type, so the call
            // binds to a string-typed constructor parameter.
            processes.Add(new ProcessEntry("ProcessAttachmentProcessJson", (string)null));
            processes.Add(new ProcessEntry("ProcessAttachmentProcessXml", (string)null));
            processes.Add(new ProcessEntry("CreateMisAttachment", (string)null));
            processes.Add(new ProcessEntry("ProcessSendMisInsureds", (string)null));
            processes.Add(new ProcessEntry("LoadAttachmentsFilesProcess", (string)null));
            processes.Add(new ProcessEntry("LoadRespCsAttachmentsFilesProcess", (string)null));
            processes.Add(new ProcessEntry("ExportAttachmentsFiles_M1_Process", (string)null));
            processes.Add(new ProcessEntry("ExportAttachmentsFiles_M2_Process", (string)null));
            processes.Add(new ProcessEntry("ExportAttachmentsFiles_G_Process", (string)null));
            return processes;
        }
    }
}
