/*
 * Builds the process list for attachment file loading: it takes the list the provider returns for
 * this instance and appends nine descriptors, each given by name with a null second argument, in a
 * fixed order.
 */
using System.Collections.Generic;

namespace App.Attachments
{
    internal sealed class AttachmentFilesLoadProcess : AttachmentProcessBase
    {
        public override List<Processes.ProcessDescriptor> GetProcesses()
        {
            // The descriptors added below are appended to this same returned list, so they come
            // after the provider's entries, and this list object is what the method returns.
            List<Processes.ProcessDescriptor> processes = Runtime2.ProcessListProvider.GetProcesses(this);
            processes.Add(new Processes.ProcessDescriptor("ProcessAttachmentProcessJson", null));
            processes.Add(new Processes.ProcessDescriptor("ProcessAttachmentProcessXml", null));

            processes.Add(new Processes.ProcessDescriptor("CreateMisAttachment", null));

            processes.Add(new Processes.ProcessDescriptor("ProcessSendMisInsureds", null));
            processes.Add(new Processes.ProcessDescriptor("LoadAttachmentsFilesProcess", null));
            processes.Add(new Processes.ProcessDescriptor("LoadRespCsAttachmentsFilesProcess", null));
            processes.Add(new Processes.ProcessDescriptor("ExportAttachmentsFiles_M1_Process", null));
            processes.Add(new Processes.ProcessDescriptor("ExportAttachmentsFiles_M2_Process", null));
            processes.Add(new Processes.ProcessDescriptor("ExportAttachmentsFiles_G_Process", null));
            return processes;
        }
    }
}
