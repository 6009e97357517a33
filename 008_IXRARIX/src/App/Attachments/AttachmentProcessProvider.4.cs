/*
 * Supplies the route provider's process list: entries obtained for this provider from a builder,
 * followed by nine named attachment processes in a fixed order.
 */
namespace App.Attachments
{
	using System.Collections.Generic;
	using __n41d930cdbc7bd3eb0c986dae;
	using __nde04ef2c98a4c8700935784e;

	#nullable disable
	internal sealed class AttachmentProcessProvider : Hl7RouteProviderBase
	{
		public override List<__n3946c5dedca2ec33d8762f0f> GetProcesses()
		{
			// The names below are appended after whatever this call returns, so its entries stay
			// at the front of the list.
			List<__n3946c5dedca2ec33d8762f0f> namedParams = ef708f5acf8d4b00837fda7cff15aed3.ProcessListBuilder.lor(this);
			// Each added entry pairs a process name with a null second argument.
			namedParams.Add(new __n3946c5dedca2ec33d8762f0f("ProcessAttachmentProcessJson", null));
			namedParams.Add(new __n3946c5dedca2ec33d8762f0f("ProcessAttachmentProcessXml", null));
			namedParams.Add(new __n3946c5dedca2ec33d8762f0f("CreateMisAttachment", null));
			namedParams.Add(new __n3946c5dedca2ec33d8762f0f("ProcessSendMisInsureds", null));
			namedParams.Add(new __n3946c5dedca2ec33d8762f0f("LoadAttachmentsFilesProcess", null));
			namedParams.Add(new __n3946c5dedca2ec33d8762f0f("LoadRespCsAttachmentsFilesProcess", null));
			namedParams.Add(new __n3946c5dedca2ec33d8762f0f("ExportAttachmentsFiles_M1_Process", null));
			namedParams.Add(new __n3946c5dedca2ec33d8762f0f("ExportAttachmentsFiles_M2_Process", null));
			namedParams.Add(new __n3946c5dedca2ec33d8762f0f("ExportAttachmentsFiles_G_Process", null));
			return namedParams;
		}
	}
}
