/*
 * Handles two named attachment-loading processes. It builds the process's step, gives it a newly
 * begun database transaction and a context over that transaction's connection, then passes an
 * AttachmentFile step, wrapped in TempFileAdapter, to TempFileCleaner.Load. Whether that load
 * succeeds or throws, it reports progress at 90 and deletes the step's first file path if that
 * file exists.
 */
using System.Data;
using System.Threading;

using RaldaVia.Common;

using cn;
using ee32dd673a444fed9a26da6c697980b7;
using __n098c2e0e5f84c122f633baea;
using __n0a59ccb1f07b1ae7691b7e09;
using __nb575f0a20387754bb4c26bd4;
using ccc21e1c1dfd457d9bb25af6d6887fd0;

namespace Attachments
{
    internal sealed class AttachmentFileLoader : ProcessStepBase
    {
        public override void Execute(Process process, ProcessOutput output)
        {
            AttachmentsFileStep step;
            // A default token, so nothing here can signal cancellation; it is passed by ref to
            // BeginTransaction.
            CancellationToken cancellationToken = new CancellationToken();

            // Only these two process names are handled; any other name leaves Execute with no
            // effect.
            if (ProcessNameMatcher.IsMatch(ProcessInfo.GetName(process), "LoadAttachmentsFilesProcess") || ProcessNameMatcher.IsMatch(ProcessInfo.GetName(process), "LoadRespCsAttachmentsFilesProcess"))
            {

                // The as cast yields null for any other step type, which skips all the work below.
                step = ProcessFactory.CreateStep(process) as AttachmentsFileStep;
                if (step != null)
                {
                    ProcessLogger.LogStart(process, null);

                    IDbTransaction transaction = TransactionProvider.BeginTransaction(ref cancellationToken);
                    step.Transaction = transaction;

                    // The context is built on the transaction's own connection, so its work shares
                    // the connection of step.Transaction.
                    step.Context = ConnectionFactory.Create(TransactionConnection.GetConnection(transaction));

                    // Only an AttachmentFile step gets a file source; otherwise fileSource stays
                    // null and no load or cleanup happens.
                    IFileSource fileSource = null;
                    if (step is AttachmentFile attachmentFile)
                        fileSource = new TempFileAdapter(attachmentFile);

                    if (fileSource != null)
                    {
                        try
                        {
                            TempFileCleaner.Load(fileSource);
                        }
                        finally
                        {
                            // удаление временного файла
                            ProgressReporter.Report(process, 90, "Удаляем временный файл. Это может занять несколько минут. Пожалуйста, подождите...");
                            // This cleanup runs even when Load throws, and it reads step.Files[0],
                            // so the list needs at least one entry.
                            if (FileHelper.Exists(step.Files[0].FilePath))
                            {
                                FileDeleter.Delete(step.Files[0].FilePath);
                            }
                        }
                    }
                }
            }
        }
    }

}
