/*
 * Takes the attachment payload out of a process named for loading attachment files and opens a
 * database transaction and data context on it. When the payload is a TempFileProcess, it runs a
 * FileDeleteCommand over it. Afterwards, even if that command throws, it reports progress and
 * removes the first listed file from disk.
 */
namespace AttachmentCleanup {
    internal sealed class DeleteTempAttachmentProcess : __n70809971583d986dc9395827.ProcessBase {
        public override void Execute(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput output) {
            ffd53c4feafa473f9b4b20e530f51b8d.AttachmentFilesProcess attachmentProcess;
            // Any other process name leaves the process untouched.
            if (process.Name == "LoadAttachmentsFilesProcess" || process.Name == "LoadRespCsAttachmentsFilesProcess") {
                attachmentProcess = (process.Data as ffd53c4feafa473f9b4b20e530f51b8d.AttachmentFilesProcess);
                if (attachmentProcess != null) {
                    // Data is cleared once read, so the payload is detached from the process.
                    process.Data = null;
                    // The transaction is stored on the payload and the context is built over its
                    // connection, so both share one connection.
                    System.Data.IDbTransaction transaction = attachmentProcess.Transaction = (Database.BeginTransaction());
                    attachmentProcess.Context = (DataContext.Create(transaction.Connection));
                    ec61c5299e654233af251fd42d34b1e5.IFileDeleteCommand deleteCommand = null;
                    // Only TempFileProcess payloads get a command; other payloads stop here with
                    // the transaction opened.
                    if (attachmentProcess is __n188b235941755549c9b4611b.TempFileProcess) {
                        deleteCommand = new __n320a19cfdd24283432c8d83b.FileDeleteCommand((__n188b235941755549c9b4611b.TempFileProcess)attachmentProcess);
                    }
                    if (deleteCommand != null) {
                        try {
                            deleteCommand.Execute();
                        } finally {
                            // This runs in the finally block, so progress reaches 90 even when
                            // Execute throws.
                            process.ReportProgress(90, "Удаляем временный файл. Это может занять несколько минут. Пожалуйста, подождите...");
                            // Only the first entry of Files is checked and deleted.
                            if (System.IO.File.Exists(attachmentProcess.Files[0].FilePath)) {
                                System.IO.File.Delete(attachmentProcess.Files[0].FilePath);
                            }
                        }
                    }
                }
            }
        }
    }
}
