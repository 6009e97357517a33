/*
 * Builds the list of attachment process names this handler exposes: the list ProcessListBuilder
 * produces for this instance, plus nine fixed descriptors.
 */
using System.Collections.Generic;
using BusinessRules;
using Processes;


namespace App.Attachments {
    internal sealed class AttachmentProcesses : ProcessHandlerBase {
        public override List<ProcessDescriptor> GetProcesses() {
            // The fixed names below are appended after whatever this call returns, and nothing
            // here removes duplicates between the two.
            List<ProcessDescriptor> processes = ProcessListBuilder.GetProcesses(this);
            // Each appended descriptor passes null as its second constructor argument.
            processes.Add(new ProcessDescriptor("ProcessAttachmentProcessJson", null));
            processes.Add(new ProcessDescriptor("ProcessAttachmentProcessXml", null));
            processes.Add(new ProcessDescriptor("CreateMisAttachment", null));
            processes.Add(new ProcessDescriptor("ProcessSendMisInsureds", null));
            processes.Add(new ProcessDescriptor("LoadAttachmentsFilesProcess", null));
            processes.Add(new ProcessDescriptor("LoadRespCsAttachmentsFilesProcess", null));
            processes.Add(new ProcessDescriptor("ExportAttachmentsFiles_M1_Process", null));
            processes.Add(new ProcessDescriptor("ExportAttachmentsFiles_M2_Process", null));
            processes.Add(new ProcessDescriptor("ExportAttachmentsFiles_G_Process", null));
            return processes;
        }
    }
}
