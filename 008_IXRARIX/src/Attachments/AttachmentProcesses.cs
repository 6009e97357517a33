/*
 * Builds the list of process descriptors this provider exposes: the entries the shared action
 * registry returns for this instance, followed by nine fixed named entries.
 */
using System.Xml.Serialization;

namespace Attachments {
	internal sealed class AttachmentProcesses : ActionProviderBase {
		public override System.Collections.Generic.List<ProcessDescriptor> GetProcesses() {
			// The registry's entries come first and the fixed names are appended after them, so
			// callers see registry order and then the order below.
			System.Collections.Generic.List<ProcessDescriptor> processes = ProcessHost.ActionRegistry.GetProcesses(this);
			// Each added descriptor is given only a name, with null as its second argument.
			processes.Add(new ProcessDescriptor(@"ProcessAttachmentProcessJson", null));
			processes.Add(new ProcessDescriptor(@"ProcessAttachmentProcessXml", null));
			processes.Add(new ProcessDescriptor(@"CreateMisAttachment", null));
			processes.Add(new ProcessDescriptor(@"ProcessSendMisInsureds", null));
			processes.Add(new ProcessDescriptor(@"LoadAttachmentsFilesProcess", null));
			processes.Add(new ProcessDescriptor(@"LoadRespCsAttachmentsFilesProcess", null));
			processes.Add(new ProcessDescriptor(@"ExportAttachmentsFiles_M1_Process", null));
			processes.Add(new ProcessDescriptor(@"ExportAttachmentsFiles_M2_Process", null));
			processes.Add(new ProcessDescriptor(@"ExportAttachmentsFiles_G_Process", null));
			return processes;
		}
	}
}
