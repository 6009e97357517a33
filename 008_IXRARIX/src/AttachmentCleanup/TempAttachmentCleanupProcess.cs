/*
 * Runs an attachment file handler for processes tagged as either of two attachment-loading kinds,
 * giving it a new transaction and connection, then removes the first listed file whether or not
 * the handler succeeded.
 */
using System.Data;
using System.Threading;
using RaldaVia.Common;

namespace AttachmentCleanup
{
	internal sealed class TempAttachmentCleanupProcess : AttachmentProcessing.ProcessBase
	{
		public override void Execute(Process process, ProcessOutput output)
		{
			var cancellationToken = default(CancellationToken);
			// Processes with any other tag are left untouched.
			if ((RaldaViaRuntime.ProcessNames.AreEqual(RaldaViaRuntime.ProcessAccessor.GetTag(process), "LoadAttachmentsFilesProcess")) || (RaldaViaRuntime.ProcessNames.AreEqual(RaldaViaRuntime.ProcessAccessor.GetTag(process), "LoadRespCsAttachmentsFilesProcess")))
			{
				var pd = (RaldaViaRuntime.ProcessResolver.GetProcessData(process) as AttachmentModels.AttachmentFileProcess);
				if (((object)pd != null))
				{
					RaldaViaRuntime.ProcessLogger.Log(process, null);
					// The token is default, so starting the transaction cannot be cancelled.
					IDbTransaction dbTransaction = RaldaViaRuntime.TransactionFactory.BeginTransaction(ref cancellationToken);
					pd.Transaction = dbTransaction;
					pd.Connection = RaldaViaRuntime.ConnectionFactory.Create(RaldaViaRuntime.TransactionAccessor.GetConnection(dbTransaction));
					FileHandling.FileHandlerBase proc = null;
					// Only data that is also an attachment record gets a handler; otherwise
					// nothing runs and no file is deleted.
					if (((object)pd is AttachmentData.AttachmentRecord)) {
						proc = new AttachmentFileHandler((AttachmentData.AttachmentRecord)(object)(pd));
					}
					if (((object)proc != null)) {
						try {
							RaldaViaRuntime.FileStorage.Run(proc);
						} finally {
							// Inside finally, so deletion runs even when the handler throws;
							// progress is reported at 90.
							RaldaViaRuntime.ProgressReporter.Report(process, 90, "Удаляем временный файл. Это может занять несколько минут. Пожалуйста, подождите...");
							// Only the first entry in Files is checked and deleted.
							if (RaldaViaRuntime.FileSystemChecker.Exists(pd.Files[0].FilePath))
								RaldaViaRuntime.FileDeleter.Delete(pd.Files[0].FilePath);
						}
					}
				}
			}
		}
	}
}
