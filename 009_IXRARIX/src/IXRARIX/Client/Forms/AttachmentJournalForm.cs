// The attachments journal (AttachmentClientModule's menu command opens it); no file held it.
// A list of the attachment records (AutoDataForm), opened in a window or as a dialog.
using RaldaVia.Client;
using RaldaVia.Common;

namespace IXRARIX.Client
{
    public class AttachmentJournalForm : AutoDataForm
    {
        public static void OpenJournal(bool modal)
        {
            var process = new Process("COMMAND_OPEN_FORM", new AttachmentJournalForm { Data = new DatabaseObjectInfo("IES.ATTACHMENT_INFO") });
            process.Context["ForceModal"] = modal;
            process.Run();
        }
    }
}
