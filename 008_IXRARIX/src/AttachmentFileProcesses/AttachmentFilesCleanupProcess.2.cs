/*
 * Only for the two attachment-loading processes, clears the process result, opens a transaction
 * and puts it on the task with a data context, runs a file-deletion command for extended tasks,
 * then removes the first listed file.
 */
using System.Data;
using System.IO;
using System.Threading;
using RaldaVia.Common;

namespace AttachmentFileProcesses
{
    internal sealed class AttachmentFilesCleanupProcess : ProcessStepBase
    {
        public override void Execute(Process process, ProcessOutput output)
        {
            CancellationToken cancellationToken = default;
            // Any other process name leaves the process untouched.
            if (process.Name == "LoadAttachmentsFilesProcess" || process.Name == "LoadRespCsAttachmentsFilesProcess")
            {
                AttachmentFileTask task = process.Task as AttachmentFileTask;
                if (task != null)
                {
                    process.SetResult(null);
                    IDbTransaction transaction = Database.BeginTransaction(cancellationToken);
                    task.Transaction = transaction;
                    // The context uses the transaction's connection, so the command's work shares
                    // that transaction.
                    task.Context = DataContextFactory.Create(transaction.Connection);
                    IDeleteFilesCommand command = null;
                    // Only the extended task type gets a command, so a plain AttachmentFileTask is
                    // left with no deletion and no file removal.
                    if (task is ExtendedAttachmentFileTask extendedTask)
                    {
                        command = new DeleteFilesCommand(extendedTask);
                    }
                    if (command != null)
                    {
                        try
                        {
                            command.Execute();
                        }
                        finally
                        {
                            // Runs even when the command throws, so the file at Files[0] is
                            // removed either way; Files needs at least one entry.
                            process.ReportProgress(90, "Удаляем временный файл. Это может занять несколько минут. Пожалуйста, подождите...");
                            if (File.Exists(task.Files[0].FilePath))
                            {
                                File.Delete(task.Files[0].FilePath);
                            }
                        }
                    }
                }
            }
        }
    }
}
