/*
 * Extends the inherited process list with nine named process descriptors, each created with a null
 * second argument, and returns the combined list.
 */
namespace Attachments
{
	internal sealed class AttachmentProcessCatalog : ProcessCatalogBase
	{
		public override System.Collections.Generic.List<ProcessDescriptor> GetProcesses()
		{
			// Starting from the base list keeps the inherited entries first, with the additions
			// appended after them in the order written below.
			System.Collections.Generic.List<ProcessDescriptor> a=base.GetProcesses();
			a.Add(new ProcessDescriptor("ProcessAttachmentProcessJson",null));
			a.Add(new ProcessDescriptor("ProcessAttachmentProcessXml",null));
			a.Add(new ProcessDescriptor("CreateMisAttachment" , null));
			a.Add(new ProcessDescriptor("ProcessSendMisInsureds",null));
			a.Add(new ProcessDescriptor("LoadAttachmentsFilesProcess", null));
			a.Add(new ProcessDescriptor("LoadRespCsAttachmentsFilesProcess", null));
			a.Add(new ProcessDescriptor("ExportAttachmentsFiles_M1_Process", null));
			a.Add(new ProcessDescriptor("ExportAttachmentsFiles_M2_Process", null));
			a.Add(new ProcessDescriptor("ExportAttachmentsFiles_G_Process", null));
			// Returns the same list object the base call produced, now nine entries longer.
			return a;
		}
	}
}
