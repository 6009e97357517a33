/*
 * Builds this catalog's list of attachment processes by taking the list that
 * ProcessHelpers.CreateProcessList makes for this instance and adding nine named entries in a
 * fixed order.
 */
namespace AttachmentProcesses {
	sealed class AttachmentProcessCatalog : ProcessCatalogBase {
		public override System.Collections.Generic.List<ProcessEntry> GetAttachmentProcesses() {
			// Whatever this call returns stays at the front, and the nine entries below follow it
			// in the order they are added.
			System.Collections.Generic.List<ProcessEntry> processes = ProcessHelpers.CreateProcessList(this);
			// The cast gives the null the type string, so the compiler chooses a constructor
			// overload that takes a string.
			processes.Add(new ProcessEntry("ProcessAttachmentProcessJson", (string)null));
			processes.Add(new ProcessEntry("ProcessAttachmentProcessXml", (string)null));
			processes.Add(new ProcessEntry("CreateMisAttachment", (string)null));
			processes.Add(new ProcessEntry("ProcessSendMisInsureds", (string)null));
			processes.Add(new ProcessEntry("LoadAttachmentsFilesProcess", (string)null));
			processes.Add(new ProcessEntry("LoadRespCsAttachmentsFilesProcess", (string)null));
			processes.Add(new ProcessEntry("ExportAttachmentsFiles_M1_Process", (string)null));
			processes.Add(new ProcessEntry("ExportAttachmentsFiles_M2_Process", (string)null));
			processes.Add(new ProcessEntry("ExportAttachmentsFiles_G_Process", (string)null));
			return processes;
		}
	}
}
