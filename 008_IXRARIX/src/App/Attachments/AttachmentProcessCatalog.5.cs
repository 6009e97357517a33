/*
 * Extends the process list that ProcessRegistry returns for this provider with nine
 * attachment-related process names, each given a null second argument.
 */
using System.Collections.Generic;

namespace App.Attachments
{
    internal sealed class AttachmentProcessCatalog : ProcessProviderBase
    {
        public override List<ProcessDescriptor> GetProcessDescriptors()
        {
            // Registry entries for this instance come first; the fixed names below are appended
            // after them in the order written.
            List<ProcessDescriptor> descriptors = ProcessRegistry.GetProcessDescriptors(this);
            // The string cast fixes which constructor overload receives the null.
            descriptors.Add(new ProcessDescriptor("ProcessAttachmentProcessJson", (string)null));
            descriptors.Add(new ProcessDescriptor("ProcessAttachmentProcessXml", (string)null));
            descriptors.Add(new ProcessDescriptor("CreateMisAttachment", (string)null));
            descriptors.Add(new ProcessDescriptor("ProcessSendMisInsureds", (string)null));
            descriptors.Add(new ProcessDescriptor("LoadAttachmentsFilesProcess", (string)null));
            descriptors.Add(new ProcessDescriptor("LoadRespCsAttachmentsFilesProcess", (string)null));
            descriptors.Add(new ProcessDescriptor("ExportAttachmentsFiles_M1_Process", (string)null));
            descriptors.Add(new ProcessDescriptor("ExportAttachmentsFiles_M2_Process", (string)null));
            descriptors.Add(new ProcessDescriptor("ExportAttachmentsFiles_G_Process", (string)null));
            // Names are not checked against the registry's entries, so a repeated name would
            // appear twice.
            return descriptors;
        }
    }
}
