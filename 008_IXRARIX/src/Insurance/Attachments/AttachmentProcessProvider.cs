/*
 * Builds the list of named process entries this provider offers: it takes the default entries that
 * HandlerRegistry creates for this instance and appends nine attachment-related names, each with a
 * null second argument.
 */
namespace Insurance.Attachments
{
    using System.Collections.Generic;
    using MedicalServices;

    internal sealed class AttachmentProcessProvider : ProcessBase
    {
        public override List<ProcessEntry> GetProcessEntries()
        {
            // The defaults come first, so the appended names always follow them in the order
            // added.
            List<ProcessEntry> entries =
                HandlerRegistry.CreateDefaultEntries(this);
            // Names are passed as plain strings and are not checked here, so a typo is not caught
            // at compile time.
            entries.Add(
                new ProcessEntry("ProcessAttachmentProcessJson", null));
            entries.Add(
                new ProcessEntry("ProcessAttachmentProcessXml", null));
            entries.Add(
                new ProcessEntry("CreateMisAttachment", null));
            entries.Add(
                new ProcessEntry("ProcessSendMisInsureds", null));
            entries.Add(
                new ProcessEntry("LoadAttachmentsFilesProcess", null));
            entries.Add(
                new ProcessEntry("LoadRespCsAttachmentsFilesProcess", null));
            entries.Add(
                new ProcessEntry("ExportAttachmentsFiles_M1_Process", null));
            entries.Add(
                new ProcessEntry("ExportAttachmentsFiles_M2_Process", null));
            entries.Add(
                new ProcessEntry("ExportAttachmentsFiles_G_Process", null));
            return entries;
        }
    }
}
