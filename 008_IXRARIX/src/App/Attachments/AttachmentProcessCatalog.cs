/*
 * Builds the attachment catalog's process list by taking the default descriptors and appending
 * nine named attachment processes, each created with a null second argument.
 */
using System.Collections.Generic;

namespace App.Attachments
{
    internal sealed class AttachmentProcessCatalog : Hl7ProcessBase
    {
        public override List<ProcessStatus> GetProcessDescriptors()
        {
            // The defaults are fetched with this instance passed in, so the attachment entries
            // added below always follow whatever defaults come back.
            List<ProcessStatus> availableProcesses = DefaultProcesses.GetProcessDescriptors(this);

            // The returned list keeps the order in which these entries are added.
            availableProcesses.Add(new ProcessStatus("ProcessAttachmentProcessJson", null));
            availableProcesses.Add(new ProcessStatus("ProcessAttachmentProcessXml", null));
            availableProcesses.Add(new ProcessStatus("CreateMisAttachment", null));
            availableProcesses.Add(new ProcessStatus("ProcessSendMisInsureds", null));
            availableProcesses.Add(new ProcessStatus("LoadAttachmentsFilesProcess", null));
            availableProcesses.Add(new ProcessStatus("LoadRespCsAttachmentsFilesProcess", null));
            availableProcesses.Add(new ProcessStatus("ExportAttachmentsFiles_M1_Process", null));
            availableProcesses.Add(new ProcessStatus("ExportAttachmentsFiles_M2_Process", null));
            availableProcesses.Add(new ProcessStatus("ExportAttachmentsFiles_G_Process", null));
            return availableProcesses;
        }
    }
}
