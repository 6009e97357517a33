/*
 * Builds the attachment step list by taking the shared step registry's result for this provider
 * and appending nine fixed step names, each with a null second argument.
 */
using System.Collections.Generic;

namespace App.Attachments
{
    internal sealed class AttachmentStepProvider : Hl7ProcessProviderBase
    {
        public override List<ProcessDefinition> GetSteps()
        {
            // The fixed names are added after whatever the registry returns, in the order written.
            List<ProcessDefinition> result = ServiceLocator.StepRegistry.GetSteps(this);
            // The cast selects the constructor overload that takes a string, and nothing checks
            // for duplicates of registry entries.
            result.Add(new ProcessDefinition("ProcessAttachmentProcessJson", (string)null));
            result.Add(new ProcessDefinition("ProcessAttachmentProcessXml", (string)null));
            result.Add(new ProcessDefinition("CreateMisAttachment", (string)null));
            result.Add(new ProcessDefinition("ProcessSendMisInsureds", (string)null));
            result.Add(new ProcessDefinition("LoadAttachmentsFilesProcess", (string)null));
            result.Add(new ProcessDefinition("LoadRespCsAttachmentsFilesProcess", (string)null));
            result.Add(new ProcessDefinition("ExportAttachmentsFiles_M1_Process", (string)null));
            result.Add(new ProcessDefinition("ExportAttachmentsFiles_M2_Process", (string)null));
            result.Add(new ProcessDefinition("ExportAttachmentsFiles_G_Process", (string)null));
            return result;
        }
    }
}
