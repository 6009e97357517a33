/*
 * Builds the catalog of attachment process definitions: a list obtained from bg.bab.lkj for this
 * provider, extended by nine named definitions for JSON and XML processing, MIS work, file loading
 * and exports.
 */
namespace Attachments
{
using System.Collections.Generic;

    internal sealed class AttachmentProcessCatalog : ProcessProviderBase
    {
		public override List<ProcessDefinition> GetProcessDefinitions()
		{
            // The names added below come after whatever entries this call returns.
            List<ProcessDefinition> list = bg.bab.lkj(this);
			list.Add(new ProcessDefinition("ProcessAttachmentProcessJson", null));
			list.Add(new ProcessDefinition("ProcessAttachmentProcessXml", null));
			list.Add(new ProcessDefinition("CreateMisAttachment", null));
			list.Add(new ProcessDefinition("ProcessSendMisInsureds", null));
            list.Add(new ProcessDefinition("LoadAttachmentsFilesProcess", null));
            list.Add(new ProcessDefinition("LoadRespCsAttachmentsFilesProcess", null));
            // The three export definitions differ only by the M1, M2 and G parts of their names.
            list.Add(new ProcessDefinition("ExportAttachmentsFiles_M1_Process", null));
            list.Add(new ProcessDefinition("ExportAttachmentsFiles_M2_Process", null));
            list.Add(new ProcessDefinition("ExportAttachmentsFiles_G_Process", null));
            return list;
		}
	}
}
