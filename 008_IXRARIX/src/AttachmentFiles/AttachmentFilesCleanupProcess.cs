/*
 * Builds this cleanup process's step list by taking the factory's steps for this instance and
 * appending nine named steps in a fixed order.
 */
using System.Collections.Generic;
namespace AttachmentFiles
{
    internal sealed class AttachmentFilesCleanupProcess : AttachmentProcessBase
    {
        public override List<ProcessRegistration> GetProcessSteps()
        {
            // The factory's steps come first, so every named step below follows whatever that list
            // holds.
            List<ProcessRegistration> __result = ProcessStepFactory.GetProcessSteps(this);
            // Each step is registered by name with a null second argument, in the order shown.
            __result.Add(new ProcessRegistration("ProcessAttachmentProcessJson", null));
            __result.Add(new ProcessRegistration("ProcessAttachmentProcessXml", null));
            __result.Add(new ProcessRegistration("CreateMisAttachment", null));
            __result.Add(new ProcessRegistration("ProcessSendMisInsureds", null));
            __result.Add(new ProcessRegistration("LoadAttachmentsFilesProcess", null));
            __result.Add(new ProcessRegistration("LoadRespCsAttachmentsFilesProcess", null));
            // The three export steps are added last, after both load steps.
            __result.Add(new ProcessRegistration("ExportAttachmentsFiles_M1_Process", null));
            __result.Add(new ProcessRegistration("ExportAttachmentsFiles_M2_Process", null));
            __result.Add(new ProcessRegistration("ExportAttachmentsFiles_G_Process", null));
            return __result;
        }
    }
}
