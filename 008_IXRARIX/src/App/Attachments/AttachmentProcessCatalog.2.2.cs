/*
 * Runs the attachment-load step for two named process kinds. It saves the process, opens a
 * transaction kept on the load state with a fresh state id and, for file sources, runs a temp-file
 * job and then deletes the first listed file.
 */
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Tools;
namespace App.Attachments
{
	internal sealed class AttachmentProcessCatalog : ProcessProviderBase
	{
		public override void RunLoadAttachments(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput output)
		{
			AttachmentLoadState state;
			System.Threading.CancellationToken cancellationToken = default;
			// Any other process name makes the method return with no effect.
			if (ProcessNameChecker.IsNamed(ProcessInfoReader.GetName(process), "LoadAttachmentsFilesProcess") || ProcessNameChecker.IsNamed(ProcessInfoReader.GetName(process), "LoadRespCsAttachmentsFilesProcess"))
			{
				state = ProcessContextAccessor.GetState(process) as AttachmentLoadState;
				if (state != null)
				{
					AttachmentSaver.Save(process, null);
					System.Data.IDbTransaction transaction = TransactionFactory.Begin(ref cancellationToken);
					state.Transaction = transaction;
					// The id is drawn from the new transaction's connection, so it must follow
					// Begin.
					state.StateId = StateIdGenerator.Next(ConnectionProvider.GetConnection(transaction));
					TempFileTask task = null;
					if (state is AttachmentFileSource)
					{
						task = new FileDeleteJob((AttachmentFileSource)(object)state);
					}
					if (task != null)
					{
						try
						{
							TempFileQueue.Run(task);
						}
						finally
						{
							// This runs even if the job throws, and Files must then hold at least
							// one entry.
							ProcessProgressReporter.Report(process, 90, "Удаляем временный файл. Это может занять несколько минут. Пожалуйста, подождите...");
							if (FileExistenceChecker.Exists(state.Files[0].FilePath))
							{
								FileRemover.Delete(state.Files[0].FilePath);
							}
						}
					}
				}
			}
		}
	}
}
