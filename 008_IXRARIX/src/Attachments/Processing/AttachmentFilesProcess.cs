/*
 * For the two named attachment-load processes, opens a database transaction and stores it, plus a
 * SQL value read from it, on the load result. When that result is also a file source, it then
 * deletes temporary files.
 */
using RaldaVia.Common;

namespace Attachments.Processing
{
	internal sealed class AttachmentFilesProcess : ProcessPipeline.ProcessStepBase
	{
		public override void __nb2e81f3ab58127cf8840e905(Process process, ProcessOutput output)
		{
			// Any process with another name passes through untouched.
			if (Core.ProcessNames.IsNamedProcess(Core.ProcessInfo.GetProcessName(process), "LoadAttachmentsFilesProcess") || Core.ProcessNames.IsNamedProcess(Core.ProcessInfo.GetProcessName(process), "LoadRespCsAttachmentsFilesProcess"))
			{
				var result = Core.ProcessResults.ResultOf(process) as AttachmentModels.AttachmentLoadResult;
				// A missing result, or one of another type, ends the step without work.
				if (result != null)
				{
					Core.ProcessProgress.Report(process, null);
					System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken);
					var transaction = Core.Database.BeginTransaction(ref cancellationToken);
					result.__nc4c7a5d1007a9b7dc12518b1 = transaction;
					result.b227050b12954e7d98d6d61fe313bb81 = Core.SqlConverter.ToSqlValue(Core.ValueReader.ReadValue(transaction));
					TempFileModels.ITempFileSource tempSource = null;
					// Only a file source result yields a delete task; otherwise nothing is
					// deleted.
					if ((object)result is FileSourceModels.FileSourceResult fileSource)
						tempSource = new TempFileTasks.TempFileDeleteTask(fileSource);
					if (tempSource != null)
					{
						try
						{
							Core.FileTempStore.Delete(tempSource);
						}
						finally
						{
							// Runs even if the store deletion throws, so status 90 is reported and
							// the first entry's file is removed before the exception propagates.
							Core.ProcessLog.ReportStatus(process, 90, "Удаляем временный файл. Это может занять несколько минут. Пожалуйста, подождите...");
							if (Core.PathChecks.FileExists(result.__n0a957683bb3c7f5bc4207d7f[0].__na65d9fda8216cdb7d8474eba))
							{
								Core.FileOperations.DeleteFile(result.__n0a957683bb3c7f5bc4207d7f[0].__na65d9fda8216cdb7d8474eba);
							}
						}
					}
				}
			}
		}
	}
}
