/*
 * Builds this provider's process list by taking the shared catalog's entries and appending nine
 * attachment process descriptors, each registered by name with a null string argument.
 */
using System.Collections.Generic;

namespace App.Attachments
{
    internal sealed class AttachmentProcessCatalog : ProcessProviderBase
    {
        public override List<ProcessDescriptor> GetProcesses()
        {
            // The base entries come first, so the names below follow them in order; List.Add does
            // not check for duplicates, so a name already in the base list would appear twice.
            List<ProcessDescriptor> processes = ProcessCatalog.GetProcesses(this);
            // Casting null to string gives the argument a fixed type for constructor overload
            // resolution.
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
