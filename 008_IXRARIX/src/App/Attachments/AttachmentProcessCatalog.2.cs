/*
 * Builds the attachment area's process list by taking the entries ProcessRegistry returns for this
 * catalog and appending nine fixed process names, each with a null second argument.
 */
namespace App.Attachments
{
    internal sealed class AttachmentProcessCatalog :
        ProcessCatalogBase
    {
        public override System.Collections.Generic.List<ProcessDescriptor> GetProcesses()
        {
            // The registry's list is appended to and returned as is, so the fixed names come after
            // its entries, and Add does not skip names already present.
            System.Collections.Generic.List<ProcessDescriptor> processes = ProcessRegistry.GetProcesses(this);
            // The cast gives the null argument the type string.
            processes.Add(new ProcessDescriptor("ProcessAttachmentProcessJson", (string)null));
            processes.Add(new ProcessDescriptor("ProcessAttachmentProcessXml", (string)null));
            processes.Add(new ProcessDescriptor("CreateMisAttachment", (string)null));
            processes.Add(new ProcessDescriptor("ProcessSendMisInsureds", (string)null));
            processes.Add(new ProcessDescriptor("LoadAttachmentsFilesProcess", (string)null));
            processes.Add(new ProcessDescriptor("LoadRespCsAttachmentsFilesProcess", (string)null));
            processes.Add(new ProcessDescriptor("ExportAttachmentsFiles_M1_Process", (string)null));
            processes.Add(new ProcessDescriptor("ExportAttachmentsFiles_M2_Process", (string)null));
            processes.Add(new ProcessDescriptor("ExportAttachmentsFiles_G_Process", (string)null));
            return processes;
        }
    }
}
