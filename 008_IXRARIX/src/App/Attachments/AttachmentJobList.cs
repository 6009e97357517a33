/*
 * Builds the attachment job list: it takes the catalog's entries for this instance, then appends
 * nine named SDProcess entries in a fixed order.
 */
using System.Collections.Generic;
using __n583e6638273a671f8b0ee269;
using a7640c10eba44a08929c56b811778315;
using SDProcess = b24dcb7dd0ce4e85b3d7e331d2d64ffb.__nbf604babbaa4f758a966f9dd;


namespace App.Attachments
{
	internal sealed class AttachmentJobList : AttachmentJobBase
	{
		public override List<SDProcess> GetAttachmentJobs()
		{
			// The catalog is given this instance and supplies the starting list. The entries below
			// are appended to that returned list, so they come after whatever it already holds.
			var list = AttachmentJobCatalog.GetAttachmentJobs(this);
			list.Add(new SDProcess("ProcessAttachmentProcessJson", null));
			list.Add(new SDProcess("ProcessAttachmentProcessXml", null));
			list.Add(new SDProcess("CreateMisAttachment", null));
			list.Add(new SDProcess("ProcessSendMisInsureds", null));
			list.Add(new SDProcess("LoadAttachmentsFilesProcess", null));
			list.Add(new SDProcess("LoadRespCsAttachmentsFilesProcess", null));
			list.Add(new SDProcess("ExportAttachmentsFiles_M1_Process", null));
			list.Add(new SDProcess("ExportAttachmentsFiles_M2_Process", null));
			list.Add(new SDProcess("ExportAttachmentsFiles_G_Process", null));
			return list;
		}
	}
}
