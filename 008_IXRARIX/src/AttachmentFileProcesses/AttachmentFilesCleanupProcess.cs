/*
 * Cleans up temporary attachment files for two named loading processes. Execute takes the
 * process's registered context, clears the result, opens a transaction and stores it in that
 * context with a data context on its connection. For an AttachmentFileLoadState it runs a
 * DeleteTempFileCommand, then removes the first file's temp path.
 */
namespace AttachmentFileProcesses
{
    using System.Data;
    using System.IO;
    using System.Threading;
    
    
    internal sealed class AttachmentFilesCleanupProcess : Providers.ActionProviderBase
    {
        /// <summary>Выполняет обработку процесса</summary>
        public override void Execute(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput f)
        {
            AttachmentLoadContext x;
            CancellationToken cancellationToken = default;
            // Any other process name leaves Execute doing nothing.
            if (ProcessHost.StringUtils.AreEqual(ProcessHost.ProcessNameResolver.GetProcessName(process), @"LoadAttachmentsFilesProcess") ||
                    ProcessHost.StringUtils.AreEqual(ProcessHost.ProcessNameResolver.GetProcessName(process), @"LoadRespCsAttachmentsFilesProcess"))
            {
                x = ProcessHost.ProcessContextRegistry.GetContext(process) as AttachmentLoadContext;
                if ((x != null))
                {
                    ProcessHost.ProcessResultHelper.SetResult(process, null);
                    IDbTransaction transaction = ProcessHost.TransactionFactory.BeginTransaction(ref cancellationToken);
                    x.Transaction = transaction;
                    // The data context is built on the transaction's connection, so its work runs
                    // inside that transaction.
                    x.DataContext = ProcessHost.DataContextFactory.Create(ProcessHost.ConnectionProvider.GetConnection(transaction));
                    ITempFileCommand i = default;
                    // Other context types leave i null, so neither the command nor the temp-file
                    // removal runs.
                    if (x is AttachmentFileLoadState x1)
                    {
                        i = new DeleteTempFileCommand(x1);
                    }
                    if ((i != null))
                    {
                        // The finally step runs even when the command throws. It reads Files[0],
                        // so Files must hold at least one entry.
                        try
                        {
                            ProcessHost.CommandExecutor.Execute(i);
                        }
                        finally { ProcessHost.ProgressReporter.Report(process, 90, "Удаляем временный файл. Это может занять несколько минут. Пожалуйста, подождите..."); if (ProcessHost.FileChecker.Exists(x.Files[0].TempFilePath)) { ProcessHost.FileRemover.Delete(x.Files[0].TempFilePath); } }
                    }
                }
            }
        }
    }
}
