using System.Threading;
using RaldaVia.Common;

namespace App.Attachments
{
    internal sealed class AttachmentFilesLoadProcess : AttachmentProcessBase
    {
        /// <summary>
        /// Acts only on processes named one of the two load process names; any other process, or a
        /// request that is not an AttachmentFilesRequest, leaves the method with no effect.
        /// </summary>
        public override void Execute(Process process, ProcessOutput output)
        {
            if (Runtime2.Strings.AreEqual(Runtime2.ProcessInfo.GetName(process), "LoadAttachmentsFilesProcess") ||
                Runtime2.Strings.AreEqual(Runtime2.ProcessInfo.GetName(process), "LoadRespCsAttachmentsFilesProcess"))
            {
                var custSql = Runtime2.ProcessData.GetRequest(process) as AttachmentFilesRequest;
                if (custSql != null)
                {
                    // A default CancellationToken never signals cancellation, so the transaction
                    // begins without one.
                    CancellationToken token = default;
                    Runtime2.ProcessState.Start(process, null);
                    var transaction = Runtime2.Transactions.BeginTransaction(ref token);
                    // The request carries the transaction and a session built on that
                    // transaction's connection, so work done through the request shares it.
                    custSql.Transaction = transaction;
                    custSql.Session = Runtime2.Sessions.CreateSession(Runtime2.Connections.GetConnection(transaction));
                    ITempFileOperation fullBPMDataSet = null;
                    // Only requests that also hold temp files get a deleter operation; without
                    // one, nothing below runs, including the progress report.
                    if (custSql is ITempFileHolder)
                    {
                        fullBPMDataSet = new TempFileDeleter((ITempFileHolder)(object)custSql);
                    }

                    if (fullBPMDataSet != null)
                        try
                        {
                            Runtime2.Operations.Run(fullBPMDataSet);
                        }
                        finally
                        {
                            // The finally block reports progress at 90 and deletes the first
                            // file's path even when running the deleter throws.
                            Runtime2.Progress.Report(process, 90, "Удаляем временный файл. Это может занять несколько минут. Пожалуйста, подождите...");
                            if (Runtime2.FileChecks.Exists(custSql.Files[0].FilePath) == true)
                                Runtime2.FileOps.Delete(custSql.Files[0].FilePath);
                        }
                }
            }
        }
    }
}
