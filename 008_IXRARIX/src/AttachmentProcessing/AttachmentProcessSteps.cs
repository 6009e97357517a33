/*
 * Builds the list of attachment-processing step descriptions by taking the step list from the HL7
 * base provider and appending nine named attachment steps, covering JSON and XML processing,
 * attachment creation, sending, file loading and three export variants.
 */
using IXRARIX.Entities;
using System.Collections.Generic;
using XMLProcessingExpressions;
using FOMS.ExecutionProcedures;
using RaldaVia.Entities;
using FOMS.Commons;
using RaldaVia.Common;

namespace AttachmentProcessing
{
	internal sealed class AttachmentProcessSteps : Hl7ProcessProviderBase
	{
		public override List<ExecutionProcedureDescription> GetProcessSteps()
		{
			// The base list is fetched first, so every inherited step comes before the attachment
			// steps added below.
			List<ExecutionProcedureDescription> ret = base.GetProcessSteps();

			// Each step is given only by its name string, and its second argument is null.
			ret.Add(new ExecutionProcedureDescription("ProcessAttachmentProcessJson", null));
			ret.Add(new ExecutionProcedureDescription("ProcessAttachmentProcessXml", null));
			ret.Add(new ExecutionProcedureDescription("CreateMisAttachment", null));
			ret.Add(new ExecutionProcedureDescription("ProcessSendMisInsureds", null));
			ret.Add(new ExecutionProcedureDescription("LoadAttachmentsFilesProcess", null));
			ret.Add(new ExecutionProcedureDescription("LoadRespCsAttachmentsFilesProcess", null));
			ret.Add(new ExecutionProcedureDescription("ExportAttachmentsFiles_M1_Process", null));
			ret.Add(new ExecutionProcedureDescription("ExportAttachmentsFiles_M2_Process", null));
			ret.Add(new ExecutionProcedureDescription("ExportAttachmentsFiles_G_Process", null));
			return ret;
		}
	}
}
