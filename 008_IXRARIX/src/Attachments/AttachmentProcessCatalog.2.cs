/*
 * Supplies a process catalog that takes the inherited process list and appends nine named process
 * descriptors, each built from a string name and a null second argument.
 */
namespace Attachments
{
    internal sealed class AttachmentProcessCatalog : ProcessCatalog
    {
        public override System.Collections.Generic.List<ProcessDescriptor> GetProcesses()
        {
            // Taking the base list first puts the inherited entries ahead of the added ones, in
            // the order written below, and that same list object is what gets returned.
            System.Collections.Generic.List<ProcessDescriptor> list = base.GetProcesses();
            list.Add(new ProcessDescriptor("ProcessAttachmentProcessJson", null));
            list.Add(new ProcessDescriptor("ProcessAttachmentProcessXml", null));
            list.Add(new ProcessDescriptor("CreateMisAttachment", null));
            list.Add(new ProcessDescriptor("ProcessSendMisInsureds", null));
            list.Add(new ProcessDescriptor("LoadAttachmentsFilesProcess", null));
            list.Add(new ProcessDescriptor("LoadRespCsAttachmentsFilesProcess", null));
            list.Add(new ProcessDescriptor("ExportAttachmentsFiles_M1_Process", null));
            list.Add(new ProcessDescriptor("ExportAttachmentsFiles_M2_Process", null));
            list.Add(new ProcessDescriptor("ExportAttachmentsFiles_G_Process", null));
            return list;
        }
    }
}
