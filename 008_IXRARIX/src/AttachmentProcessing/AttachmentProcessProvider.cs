/*
 * Builds the process-descriptor list that this provider reports. It takes the base descriptors
 * from a shared helper and appends nine named entries for attachment processing, loading,
 * exporting and sending insureds, each with a null second argument.
 */
using System.Collections.Generic;
using __n58799782a9a6ebe2ac365375;
using __n7031a42400b08cc8637c926d;
namespace AttachmentProcessing
{
    internal sealed class AttachmentProcessProvider : CutProcessBase
    {
        public override List<ProcessDescriptor> GetProcessDescriptors()
        {
            // Starting from the base list means the appended entries extend the inherited
            // descriptors rather than replace them.
            List<ProcessDescriptor> list = DiagramServices.ProcessListHelper.GetBaseProcessDescriptors(this);
            list.Add(new ProcessDescriptor("ProcessAttachmentProcessJson", null));
            list.Add(new ProcessDescriptor("ProcessAttachmentProcessXml", null));
            list.Add(new ProcessDescriptor("CreateMisAttachment", null));
            list.Add(new ProcessDescriptor("ProcessSendMisInsureds", null));
            list.Add(new ProcessDescriptor("LoadAttachmentsFilesProcess", null));
            list.Add(new ProcessDescriptor("LoadRespCsAttachmentsFilesProcess", null));
            list.Add(new ProcessDescriptor("ExportAttachmentsFiles_M1_Process", null));
            list.Add(new ProcessDescriptor("ExportAttachmentsFiles_M2_Process", null));
            list.Add(new ProcessDescriptor("ExportAttachmentsFiles_G_Process", null));
            // Inherited entries come first, followed by the nine added ones in the order written.
            return list;
        }
    }
}
