/*
 * Builds the attachment job's step list by taking the default steps from JobStepBuilder and
 * appending nine named steps covering JSON and XML processing, MIS attachments and insureds, file
 * loading and three exports.
 */
using System.Collections.Generic;

namespace Attachments.Processing
{
    internal sealed class AttachmentJobProvider : JobProviderBase
    {
        public override List<WebMethodInfo> GetJobSteps()
        {
            // The builder receives this provider, and the list it returns is extended directly.
            List<WebMethodInfo> webMethods = JobStepBuilder.CreateDefaultSteps(this);
            // Each Add appends after the defaults, so the order of these calls is the order of the
            // steps in the returned list.
            webMethods.Add(new WebMethodInfo("ProcessAttachmentProcessJson", null));
            webMethods.Add(new WebMethodInfo("ProcessAttachmentProcessXml", null));
            webMethods.Add(new WebMethodInfo("CreateMisAttachment", null));
            webMethods.Add(new WebMethodInfo("ProcessSendMisInsureds", null));
            webMethods.Add(new WebMethodInfo("LoadAttachmentsFilesProcess", null));
            webMethods.Add(new WebMethodInfo("LoadRespCsAttachmentsFilesProcess", null));
            webMethods.Add(new WebMethodInfo("ExportAttachmentsFiles_M1_Process", null));
            webMethods.Add(new WebMethodInfo("ExportAttachmentsFiles_M2_Process", null));
            webMethods.Add(new WebMethodInfo("ExportAttachmentsFiles_G_Process", null));
            return webMethods;
        }
    }
}
