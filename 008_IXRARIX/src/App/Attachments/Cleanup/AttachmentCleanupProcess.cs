/*
 * For the two attachment-loading process names, starts a transaction, attaches it and a connection
 * context to the process's task, then runs an AttachmentFilesRequest through an adapter, and
 * finally, even on failure, reports progress 90 and deletes the first task file.
 */
using System.Data;
using System.Threading;
using RaldaVia.Common;

namespace App.Attachments.Cleanup
{
    internal sealed class AttachmentCleanupProcess : ProcessHandlerBase
    {
        public override void ProcessAttachmentCleanup(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput output)
        {
            AttachmentFilesTask task;
            CancellationToken cancellationToken = default;
            // Any other process name returns without touching state.
            if ((Infrastructure.ProcessInfo.GetName(process) == "LoadAttachmentsFilesProcess") ||
				(Infrastructure.ProcessInfo.GetName(process) == "LoadRespCsAttachmentsFilesProcess"))
            {
                // A task of another type gives null, and nothing further runs.
                task = Infrastructure.ProcessData.GetTask(process) as AttachmentFilesTask;
                if (task != null)
                {
					Infrastructure.ProcessState.Prepare(process, null);
					IDbTransaction transaction;
					// The token starts as default and is passed by reference.
					transaction = Infrastructure.Transactions.Begin(ref cancellationToken);
                    task.Transaction = transaction;
                    task.Context = Infrastructure.ConnectionContext.Create(Infrastructure.TransactionInfo.GetConnection(transaction));

                    IAttachmentFileSource tmpfile = null;

                    // Other task types leave the source null, skipping both the run and the
                    // deletion.
                    if (task is AttachmentFilesRequest request)
                    {
                        tmpfile = new FileSourceAdapter(request);
                    }

					if (tmpfile != null)
					{
						try
						{
							Infrastructure.FileSourceRunner.Run(tmpfile);
						}
						finally
						{
                            Infrastructure.ProgressReporter.Report(process, 90, "Удаляем временный файл. Это может занять несколько минут. Пожалуйста, подождите...");

							// Only the first file is removed, so Files must be non-empty here.
							if (Infrastructure.FileChecks.Exists(task.Files[0].Path))
							{
                                Infrastructure.FileOperations.Delete(task.Files[0].Path);
							}
						}
					}
                }
            }
        }
    }
}
