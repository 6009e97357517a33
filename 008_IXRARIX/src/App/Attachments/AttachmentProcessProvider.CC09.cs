/*
 * Builds the attachment process list from the entries ProcessCatalog returns for this provider,
 * then appends nine more, each with a name and a null second argument.
 */
#pragma warning disable 1591

namespace App.Attachments {
    
    internal sealed class AttachmentProcessProvider : ProcessProviderBase {
        
        public override System.Collections.Generic.List<ProcessEntry> GetAttachmentProcesses() {
            // The appends below go onto the list object this call returns, after any entries it
            // already holds.
            global::System.Collections.Generic.List<ProcessEntry> result = ProcessCatalog.GetAttachmentProcesses(this);
            // Entries keep the order in which they are added here.
            result.Add(new ProcessEntry("ProcessAttachmentProcessJson", null));
            result.Add(new ProcessEntry("ProcessAttachmentProcessXml", null));
            result.Add(new ProcessEntry("CreateMisAttachment", null));
            result.Add(new ProcessEntry("ProcessSendMisInsureds", null));
            result.Add(new ProcessEntry("LoadAttachmentsFilesProcess", null));
            result.Add(new ProcessEntry("LoadRespCsAttachmentsFilesProcess", null));
            result.Add(new ProcessEntry("ExportAttachmentsFiles_M1_Process", null));
            result.Add(new ProcessEntry("ExportAttachmentsFiles_M2_Process", null));
            result.Add(new ProcessEntry("ExportAttachmentsFiles_G_Process", null));
            return result;
        }
    }
}
