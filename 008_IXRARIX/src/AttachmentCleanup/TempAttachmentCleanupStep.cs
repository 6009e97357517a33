/*
 * Handles only the two attachment-loading processes. It reads the request from the process
 * parameters, opens a transaction and stores it on the request with a timeout parsed from the
 * transaction ID. It then loads the attachment through a temporary file that is deleted
 * afterwards, even if loading fails.
 */
using System.Threading;
using AppServices;
using AttachmentModels;
using FileRequestModels;
using ProcessSteps;
using TempFileModels;
using TempFileStreams;
using RaldaVia.Common;

namespace AttachmentCleanup
{
	internal sealed class TempAttachmentCleanupStep : ProcessStepBase
	{
		public override void Execute(Process aProcess, ProcessOutput aOutput)
		{
			// Any other process name leaves this step doing nothing.
			if (ProcessNames.IsSame(ProcessInfo.GetName(aProcess), "LoadAttachmentsFilesProcess") ||
			    ProcessNames.IsSame(ProcessInfo.GetName(aProcess), "LoadRespCsAttachmentsFilesProcess"))
			{
				var lParam = ProcessParams.Get(aProcess) as LoadAttachmentsRequest;
				if (lParam != null)
				{
					ProcessHelper.ProcessDataBegin(aProcess, null);

					CancellationToken vCancellationToken = default;

					var vTransaction = IesServerProcessESH.CreateTransaction(ref vCancellationToken);
					lParam.Transaction = vTransaction;

					lParam.TransactionTimerTimeout =
						CryptoProProvider.StringToDateTimeUTC(TransactionInfo.GetTransactionID(vTransaction));

					TempFileHandle vTempFile = null;
					// Only an AttachmentFileRequest gets a temp file; otherwise no load or
					// deletion happens.
					if ((object)lParam is AttachmentFileRequest vRequest)
						vTempFile = new AttachmentTempFile(vRequest);

					if (vTempFile != null)
					{
						try
						{
							AttachmentLoader.Load(vTempFile);
						}
						finally
						{
							// удалим временный файл
							ProcessProgress.Report(aProcess, 90,
								"Удаляем временный файл. Это может занять несколько минут. Пожалуйста, подождите...");
							// Only the first attachment's temp file is checked and removed.
							if (StorageFiles.Exists(lParam.AttachmentsFiles[0].TmpFileName))
								TempFiles.Delete(lParam.AttachmentsFiles[0].TmpFileName);
						}
					}
				}
			}
		}
	}
}
