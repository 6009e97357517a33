/*
 * Cleans up after two attachment-loading processes when the current part is a temporary attachment
 * file. It opens a transaction, stores it on the part with a database context bound to its
 * connection, and runs a temp-file removal operation. It then reports progress and deletes the
 * first file's content if that content is temporary.
 */
namespace AttachmentProcesses
{
    using System.Data;
    using System.Threading;
    using RaldaVia.Common;

    internal sealed class DeleteTempAttachmentsProcess : MenuProviderBase
    {
        public override void Execute(Process process, ProcessOutput result)
        {
            // Any process with another name returns without effect.
            if (ServiceHub.ProcessNames.Is(ServiceHub.ProcessInfo.GetName(process), "LoadAttachmentsFilesProcess") || ServiceHub.ProcessNames.Is(ServiceHub.ProcessInfo.GetName(process), "LoadRespCsAttachmentsFilesProcess"))
            {
                AttachmentFilesProcessState currentPart = ServiceHub.ProcessContextAccessor.GetPart(process) as AttachmentFilesProcessState;
                // The as-cast yields null for a missing part or another type, so nothing runs.
                if (currentPart != null)
                {
                    ServiceHub.ProcessRunner.Step(process, null);
                    CancellationToken cancellationToken = default(CancellationToken);
                    // The default token can never be cancelled.
                    IDbTransaction transaction = ServiceHub.TransactionProvider.GetTransaction(ref cancellationToken);
                    currentPart.Transaction = transaction;
                    currentPart.Context = ServiceHub.DbContextFactory.Create(ServiceHub.TransactionConnectionResolver.GetConnection(transaction));
                    IFileRemovalOperation removalOperation = null;
                    // Only a temporary attachment file gets a removal operation; otherwise the
                    // block below is skipped.
                    if (currentPart is TempAttachmentFile)
                    {
                        removalOperation = new TempFileRemovalOperation((TempAttachmentFile)currentPart);
                    }
                    if (removalOperation != null)
                    {
                        try
                        {
                            ServiceHub.TempFileDeleter.Delete(removalOperation);
                        }
                        finally
                        {
                            // This runs even if Delete throws, before the exception propagates.
                            ServiceHub.ProgressReporter.Report(process, 90, "Удаляем временный файл. Это может занять несколько минут. Пожалуйста, подождите...");
                            //delete temporary file
                            if (ServiceHub.FileChecker.IsTemporary(currentPart.Files[0].FileContent))
                            {
                                // Files[0] requires the part to hold at least one file.
                                ServiceHub.FileRemover.DeleteFile(currentPart.Files[0].FileContent);
                            }
                        }
                    }
                }
            }
        }
    }
}
