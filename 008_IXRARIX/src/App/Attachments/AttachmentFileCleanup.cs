/*
 * Cleans up after the two attachment-loading processes: it runs a delete command for the
 * temporary-file source inside a new transaction, then removes the first listed file from disk.
 * Any other process name leaves the process untouched.
 */
using System.Data;
using System.IO;
using System.Threading;
using RaldaVia.Common;

namespace App.Attachments
{
	internal sealed class AttachmentFileCleanup : ProcessHandlerBase
	{
		public override void Execute(Process process, ProcessOutput output)
		{
			// A default token never signals cancellation, so the transaction start cannot be
			// cancelled through it.
			CancellationToken cancellationToken = default;
			if (string.Equals(DenialServices.ProcessName.Get(process), "LoadAttachmentsFilesProcess") || string.Equals(DenialServices.ProcessName.Get(process), "LoadRespCsAttachmentsFilesProcess"))
			{
				LoadAttachmentsData data = DenialServices.ProcessData.Get(process) as LoadAttachmentsData;
				if (data != null)
				{
					DenialServices.ProcessResult.Set(process, null);
					IDbTransaction transaction = DenialServices.Transactions.Begin(ref cancellationToken);
					// The transaction and its connection context are attached to data before the
					// delete command is built from it.
					data.Transaction = transaction;
					data.Context = DenialServices.ConnectionContext.Create(transaction.Connection);
					TempFileInfo tempFile = null;
					if (data is TempFileSource)
					{
						tempFile = new TempFileDeleteCommand((TempFileSource)data);
					}
					if (tempFile != null)
					{
						try
						{
							DenialServices.CommandRunner.Run(tempFile);
						}
						finally
						{
							// In finally, so progress is reported and the disk file is removed
							// even when the command throws; Files must hold at least one entry.
							DenialServices.ProcessProgress.Report(process, 90, "Удаляем временный файл. Это может занять несколько минут. Пожалуйста, подождите...");
							if (File.Exists(data.Files[0].FilePath))
							{
								File.Delete(data.Files[0].FilePath);
							}
						}
					}
				}
			}
		}
	}
}
