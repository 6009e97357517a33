/*
 * Cleans up after the two attachment-loading processes. For either process name, when the process
 * data is an attachment load, it clears the process result. It then opens a transaction and a data
 * context on that transaction's connection, and attaches both to the load data. Next it runs a
 * delete command built from that data. Whatever the command's outcome, it reports progress and
 * removes the first file from disk if it exists. Processes with other names or other data return
 * without changes.
 */
using System.CodeDom.Compiler;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Expressions;
using RaldaVia.SDProcessing;
using RaldaVia.Server;

namespace App.Attachments
{
    internal sealed class TempAttachmentCleanupProcess : MenuProviderBase
    {
        public override void CleanUpAttachmentFiles(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput output)
        {
            AttachmentFilesLoadProcess loadProcess;
            System.Threading.CancellationToken cancellationToken = default;
            // Only these two process names are handled, and the name is fetched separately for
            // each comparison.
            if (AppServices.StringHelper.AreEqual(AppServices.ProcessNameAccessor.GetName(process), "LoadAttachmentsFilesProcess") || AppServices.StringHelper.AreEqual(AppServices.ProcessNameAccessor.GetName(process), "LoadRespCsAttachmentsFilesProcess"))
            {
                loadProcess = AppServices.ProcessDataAccessor.GetData(process) as AttachmentFilesLoadProcess;
                if ((object)loadProcess != null)
                {
                    AppServices.ProcessResultAccessor.SetResult(process, null);
                    System.Data.IDbTransaction transaction = AppServices.TransactionFactory.BeginTransaction(ref cancellationToken);
                    loadProcess.Transaction = transaction;
                    loadProcess.DataContext = AppServices.DataContextFactory.Create(AppServices.TransactionHelper.GetConnection(transaction));
                    FileDeleteCommand deleteCommand = null;
                    // If the load data is not also a descriptor, no command is built and no file
                    // is removed, although the transaction has already been opened.
                    if ((object)loadProcess is AttachmentFileDescriptor)
                    {
                        deleteCommand = new AttachmentDeleteCommand((AttachmentFileDescriptor)(object)loadProcess);
                    }
                    if ((object)deleteCommand != null)
                    {
                        try
                        {
                            AppServices.CommandExecutor.Execute(deleteCommand);
                        }
                        finally
                        {
                            // Because this is in finally, the progress report at 90 and the file
                            // removal run even when Execute throws, and the exception still
                            // propagates afterwards.
                            AppServices.ProgressReporter.Report(process, 90, "Удаляем временный файл. Это может занять несколько минут. Пожалуйста, подождите...");
                            // Only the first entry of Files is checked and deleted.
                            if (AppServices.FileHelper.Exists(loadProcess.Files[0].FilePath))
                            {
                                AppServices.FileRemover.Delete(loadProcess.Files[0].FilePath);
                            }
                        }
                    }
                }
            }
        }
    }
}
