/*
 * Extends the HL7 process list from the base provider with nine attachment steps, added by name
 * after the inherited ones.
 */
using Core;
using System.Collections.Generic;
using Workflow;

namespace Attachments
{
    internal sealed class AttachmentProcessCatalog : Hl7ProcessProviderBase
    {
        public override List<ProcessStep> GetProcessSteps()
        {
            // The base call supplies the inherited steps; the nine below are appended to that same
            // list, so they follow it in the given order.
            var ret = base.GetProcessSteps();
            // Each step passes only a name, with null as the second argument.
            ret.Add(new ProcessStep("ProcessAttachmentProcessJson", null));
            ret.Add(new ProcessStep("ProcessAttachmentProcessXml", null));
            ret.Add(new ProcessStep("CreateMisAttachment", null));
            ret.Add(new ProcessStep("ProcessSendMisInsureds", null));
            ret.Add(new ProcessStep("LoadAttachmentsFilesProcess", null));
            ret.Add(new ProcessStep("LoadRespCsAttachmentsFilesProcess", null));
            ret.Add(new ProcessStep("ExportAttachmentsFiles_M1_Process", null));
            ret.Add(new ProcessStep("ExportAttachmentsFiles_M2_Process", null));
            ret.Add(new ProcessStep("ExportAttachmentsFiles_G_Process", null));
            return ret;
        }
    }
}
