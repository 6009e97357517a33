/*
 * Builds the attachment process catalog by taking the list that ProcessHelpers.ProcessListBuilder
 * returns for this instance and appending nine named descriptors, each with a null second
 * argument.
 */
using System.Collections.Generic;


namespace AttachmentProcessing {
    internal sealed class AttachmentProcesses : ProcessCatalogBase {
        public override List<ProcessDescriptor> GetAttachmentProcesses() {
            // The list from the builder is extended in place and returned, so the fixed entries
            // below follow whatever it already contains.
            List<ProcessDescriptor> jsOperations = ProcessHelpers.ProcessListBuilder.GetProcesses(this);

            // Appended in this order, ending with the three export variants.
            jsOperations.Add(new ProcessDescriptor("ProcessAttachmentProcessJson", null));
            jsOperations.Add(new ProcessDescriptor("ProcessAttachmentProcessXml", null));
            jsOperations.Add(new ProcessDescriptor("CreateMisAttachment", null));
            jsOperations.Add(new ProcessDescriptor("ProcessSendMisInsureds", null));
            jsOperations.Add(new ProcessDescriptor("LoadAttachmentsFilesProcess", null));
            jsOperations.Add(new ProcessDescriptor("LoadRespCsAttachmentsFilesProcess", null));
            jsOperations.Add(new ProcessDescriptor("ExportAttachmentsFiles_M1_Process", null));
            jsOperations.Add(new ProcessDescriptor("ExportAttachmentsFiles_M2_Process", null));
            jsOperations.Add(new ProcessDescriptor("ExportAttachmentsFiles_G_Process", null));
            return jsOperations;
        }
    }
}
