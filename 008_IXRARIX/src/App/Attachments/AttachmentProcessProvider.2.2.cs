/*
 * Handles completion of the two attachment-loading processes. It pulls the process's attached load
 * data, clears the process error, opens a transaction and builds a data context on its connection.
 * For file-based loads it runs a file delete request, then always removes the first file's
 * temporary path and reports 90% progress.
 */
using System.Data;
using System.Threading;
using App.Runtime;

namespace App.Attachments
{
    internal sealed class AttachmentProcessProvider : Hl7RouteProviderBase
    {
        public override void OnProcessFinished(
            global::RaldaVia.Common.Process process,
            global::RaldaVia.Common.ProcessOutput output)
        {
            AttachmentLoadProcess loadProcess;
            CancellationToken cancellationToken = default;
            // Only these two process names are handled; any other finished process is ignored.
            if (StringOps.Equal(ProcessInfo.GetName(process),
                    "LoadAttachmentsFilesProcess") ||
                StringOps.Equal(ProcessInfo.GetName(process),
                    "LoadRespCsAttachmentsFilesProcess"))
            {
                loadProcess = ProcessData.GetData(process) as AttachmentLoadProcess;
                if (loadProcess != null)
                {
                    // Clears any recorded error on the process before the follow-up work begins.
                    ProcessErrors.Set(process, null);
                    // The data context is bound to this transaction's connection, so its work
                    // shares the transaction.
                    IDbTransaction transaction = DbSession.BeginTransaction(ref cancellationToken);
                    loadProcess.Transaction = transaction;
                    loadProcess.DataContext = DataContextFactory.Create(TransactionOps.GetConnection(transaction));
                    FileDeleteRequest deleteRequest = null;
                    // Only file-based loads get a delete request; other load kinds skip the
                    // cleanup block entirely.
                    if (loadProcess is AttachmentFileProcess fileProcess)
                    {
                        deleteRequest = new FileDeleteRequestFactory(fileProcess);
                    }

                    if (deleteRequest != null)
                    {
                        // The finally block removes the temporary file even when the request
                        // throws.
                        try
                        {
                            RequestExecutor.Execute(deleteRequest);
                        }
                        finally
                        {
                            ProgressReporter.Report(process, 90, "Удаляем временный файл. Это может занять несколько минут. Пожалуйста, подождите...");
                            // Expects Files to hold at least one entry; only the first file's path
                            // is checked and deleted.
                            if (FileChecks.Exists(loadProcess.Files[0].FilePath))
                            {
                                FileRemoval.Delete(loadProcess.Files[0]
                                    .FilePath);
                            }
                        }
                    }
                }
            }
        }
    }
}
