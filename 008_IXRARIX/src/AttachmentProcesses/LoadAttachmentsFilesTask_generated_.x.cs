/*
 * Runs file cleanup for either of two named attachment-loading processes. It builds the process
 * object, binds it to a newly begun database transaction and a connection derived from it, and
 * runs a cleanup task through the file store service. Whatever that run's outcome, it then reports
 * progress and deletes the process's first file if it still exists.
 */
using System.Data;
using System.Data.SqlClient;
using System.ServiceModel;
using RaldaVia.Common;
using RaldaVia.DbEntity.Ext;
using RaldaVia.Entities;
using RaldaVia.Expressions;
using RaldaVia.Server;
using RaldaVia.Tools;

namespace AttachmentProcesses
{
    internal sealed class AttachmentFilesCleanupProcess : ProcessBase
    {
        public override void Execute(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput output)
        {
            AttachmentFilesProcess attachmentProcess;
            System.Threading.CancellationToken cancellationToken = default;
            // Any other process name makes Execute do nothing, not even log a start.
            if (Host.ProcessNames.AreEqual(Host.ProcessInfo.GetName(process), "LoadAttachmentsFilesProcess") || Host.ProcessNames.AreEqual(Host.ProcessInfo.GetName(process), "LoadRespCsAttachmentsFilesProcess"))
            {
                // The as-cast yields null when the factory returns another type, which also ends
                // the run silently.
                attachmentProcess = Host.ProcessFactory.Create(process) as AttachmentFilesProcess;
                if (attachmentProcess != null)
                {
                    Host.ProcessLogger.LogStart(process, null);
                    System.Data.IDbTransaction transaction = Host.DbTransactionFactory.BeginTransaction(ref cancellationToken);
                    attachmentProcess.Transaction = transaction;
                    // The connection comes from the transaction's own connection rather than a
                    // fresh one.
                    attachmentProcess.Connection = Host.ConnectionProvider.GetConnection(Host.DbConnectionHelper.FromTransaction(transaction));
                    ICleanupTask cleanupTask = null;
                    // Only processes that are also AttachmentFileInfo get a task; otherwise
                    // nothing runs and the file below is never deleted.
                    if (attachmentProcess is AttachmentFileInfo fileInfo)
                    {
                        cleanupTask = new CleanupTask(fileInfo);
                    }
                    if (cleanupTask != null)
                    {
                        try
                        {
                            Host.FileStoreService.Run(cleanupTask);
                        }
                        finally
                        {
                            // This sits in finally so the temporary file is removed even when the
                            // cleanup task throws; 90 is the reported percentage.
                            Host.ProgressReporter.Report(process, 90, "Удаляем временный файл. Это может занять несколько минут. Пожалуйста, подождите...");
                            // Only the first entry of Files is checked, so Files must hold at
                            // least one item.
                            if (Host.FileSystemHelper.FileExists(attachmentProcess.Files[0].FilePath))
                            {
                                Host.FileDeleter.Delete(attachmentProcess.Files[0].FilePath);
                            }
                        }
                    }
                }
            }
        }
    }
}
