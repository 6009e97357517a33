/*
 * Extends the process list that ProcessListBuilder builds for this provider with nine named
 * entries, each given null as its second argument, and returns it.
 */
using System.Collections.Generic;

namespace App.Attachments
{
    internal sealed class AttachmentProcessProvider : ProcessHandlerBase
    {
        public override List<ProcessEntry> GetProcesses()
        {
            // The builder's entries come first, so the names added below follow them in order.
            List<ProcessEntry> a = ProcessListBuilder.Build(this);
            a.Add(new ProcessEntry("ProcessAttachmentProcessJson", null));
            a.Add(new ProcessEntry("ProcessAttachmentProcessXml", null));
            a.Add(new ProcessEntry("CreateMisAttachment", null));
            a.Add(new ProcessEntry("ProcessSendMisInsureds", null));
            a.Add(new ProcessEntry("LoadAttachmentsFilesProcess", null));
            a.Add(new ProcessEntry("LoadRespCsAttachmentsFilesProcess", null));
            a.Add(new ProcessEntry("ExportAttachmentsFiles_M1_Process", null));
            a.Add(new ProcessEntry("ExportAttachmentsFiles_M2_Process", null));
            a.Add(new ProcessEntry("ExportAttachmentsFiles_G_Process", null));
            // This is the same list object Build returned, now with the nine entries appended.
            return a;
        }
    }
}
