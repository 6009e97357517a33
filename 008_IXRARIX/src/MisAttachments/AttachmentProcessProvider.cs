/*
 * Builds the set of attachment processes by appending nine named descriptors, in a fixed order, to
 * a list obtained from a factory call and returning that list.
 */
namespace MisAttachments
{
    using global::System.Collections.Generic;

    /// <summary>Provides the list of attachment processing processes.</summary>
    internal sealed class AttachmentProcessProvider : Processing.ProcessProviderBase
    {
        public override List<ProcessModels.ProcessDescriptor> GetProcesses()
        {
            // The starting list comes from dg.ProcessListFactory.lpa with this provider passed in;
            // List.Add appends, so anything it already holds stays ahead of the attachment entries
            // added below.
            var processes = dg.ProcessListFactory.lpa(this);

            // Each descriptor is built from a process name string literal and null as its second
            // argument, so renaming a literal here changes the name that is registered.
            var jsonProcess = new ProcessModels.ProcessDescriptor("ProcessAttachmentProcessJson", null);
            processes.Add(jsonProcess);
            var xmlProcess = new ProcessModels.ProcessDescriptor("ProcessAttachmentProcessXml", null);
            processes.Add(xmlProcess);
            var createProcess = new ProcessModels.ProcessDescriptor("CreateMisAttachment", null);
            processes.Add(createProcess);
            var sendInsuredsProcess = new ProcessModels.ProcessDescriptor("ProcessSendMisInsureds", null);
            processes.Add(sendInsuredsProcess);
            var loadFilesProcess = new ProcessModels.ProcessDescriptor("LoadAttachmentsFilesProcess", null);
            processes.Add(loadFilesProcess);
            var loadRespFilesProcess = new ProcessModels.ProcessDescriptor("LoadRespCsAttachmentsFilesProcess", null);
            processes.Add(loadRespFilesProcess);
            // The three export descriptors differ only by their M1, M2 and G name suffixes.
            var exportM1Process = new ProcessModels.ProcessDescriptor("ExportAttachmentsFiles_M1_Process", null);
            processes.Add(exportM1Process);
            var exportM2Process = new ProcessModels.ProcessDescriptor("ExportAttachmentsFiles_M2_Process", null);
            processes.Add(exportM2Process);
            var exportGProcess = new ProcessModels.ProcessDescriptor("ExportAttachmentsFiles_G_Process", null);
            processes.Add(exportGProcess);
            // Returns the factory's list itself, now nine entries longer, rather than a new copy.
            return processes;
        }
    }
}
