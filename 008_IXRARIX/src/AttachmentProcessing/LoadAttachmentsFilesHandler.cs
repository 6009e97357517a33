/*
 * Handles the two attachment-loading process names. It opens a database transaction and attaches
 * it to the process data, along with a data context built on the transaction's connection. A
 * file-based source is wrapped in a temp-file step and run, and the first file's temporary copy is
 * removed afterwards whatever the outcome.
 */
namespace AttachmentProcessing
{
    internal sealed class LoadAttachmentsFilesHandler : AttachmentProcessBase
    {
        public override void Execute(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput output)
        {
            AttachmentFilesProcess attachmentProcess;
            System.Threading.CancellationToken cancellationToken = default;
            // Any other process name falls through and leaves the process untouched.
            if (string.Equals(process.Name, "LoadAttachmentsFilesProcess") || string.Equals(process.Name, "LoadRespCsAttachmentsFilesProcess"))
            {
                attachmentProcess = process.Data as AttachmentFilesProcess;
                if (attachmentProcess != null)
                {
                    process.SetOutput(null);
                    System.Data.IDbTransaction transaction = DbTransactionFactory.BeginTransaction(ref cancellationToken);
                    attachmentProcess.Transaction = transaction;
                    // The data context is created on the same connection the transaction was begun
                    // on.
                    attachmentProcess.DataContext = DataContextFactory.Create(transaction.Connection);
                    TempFileStep step = null;
                    // Only FileAttachmentSource data gets a step. For any other data, step stays
                    // null and nothing runs, though the transaction has already been begun.
                    if (attachmentProcess is FileAttachmentSource)
                    {
                        step = new FileAttachmentWrapper((FileAttachmentSource)attachmentProcess);
                    }
                    if (step != null)
                    {
                        // The finally block deletes the temp file even when the step throws,
                        // reporting progress 90 first. Only the path of Files[0] is checked and
                        // removed.
                        try
                        {
                            TempFileStepRunner.Run(step);
                        }
                        finally
                        {
                            process.ReportProgress(90, "Удаляем временный файл. Это может занять несколько минут. Пожалуйста, подождите...");
                            if (System.IO.File.Exists(attachmentProcess.Files[0].TempFilePath))
                            {
                                System.IO.File.Delete(attachmentProcess.Files[0].TempFilePath);
                            }
                        }
                    }
                }
            }
        }
    }
}
