/*
 * Acts only on processes whose name matches one of two attachment-loading commands. For those, it
 * gives the process a new transaction plus a value derived from that transaction, runs a temp-file
 * delete operation, and afterwards, even if the delete throws, reports progress and checks the
 * first entry's value.
 */
using System.Threading;
using RaldaVia.Common;

namespace Attachments
{
	internal sealed class AttachmentTempFileCleaner : ProcessHandlerBase
	{
		public override void Execute(Process pr, ProcessOutput pos)
		{
			// Any other process name makes the handler return without doing anything.
			if (AppServices.CommandMatcher.euy(AppServices.ProcessNames.ivi(pr), "LoadAttachmentsFilesProcess") || AppServices.CommandMatcher.euy(AppServices.ProcessNames.ivi(pr), "LoadRespCsAttachmentsFilesProcess"))
			{
				AttachmentFilesProcess attachmentFilesProcess = AppServices.e62eef87c13047edb272789c4db3e32e.iuu(pr) as AttachmentFilesProcess;
				if (attachmentFilesProcess != null)
				{
					AppServices.b3f4aa0b6c8d45b6803f7518f7eb3796.b06b8a5ef48b49f2844be43894473111(pr, null);
					// A default token can never be cancelled, so the transaction call gets no
					// cancellation signal.
					CancellationToken cancellationToken = default(CancellationToken);
					System.Data.IDbTransaction transaction = AppServices.c4fd00e8ab4448dc96d960aef81aec57.e0a8f9673e604d86a145528dfc161567(ref cancellationToken);
					attachmentFilesProcess.aa69eb8d9c1845d4afd9e16162f4bf16 = transaction;
					attachmentFilesProcess.__ndadef2a4868e4f91c76ca5e1 = AppServices.bc9e002b536f4c3bbfb73bc503581480.eec17f2250e04809885a9c673355fa6c(AppServices.ayv.lbd(transaction));
					FileDeleteOperation deleteOperation = null;
					// The cast goes through object; if the process is not also an
					// AttachmentFileInfo, deleteOperation stays null and nothing below runs.
					AttachmentFileInfo fileInfo = (object)attachmentFilesProcess as AttachmentFileInfo;
					if (fileInfo != null)
					{
						deleteOperation = new TempFileDeleteOperation(fileInfo);
					}
					if (deleteOperation != null)
					{
						try
						{
							AppServices.caa878c5c0464949883bef915af170c3.mdw(deleteOperation);
						}
						finally
						{
							// This sits in finally, so the report and the check still run when the
							// delete call throws.
							AppServices.aoc.f8b58d9f85a944bda1c081249f51e3e8(pr, 90, "Удаляем временный файл. Это может занять несколько минут. Пожалуйста, подождите...");
							// Index 0 assumes the collection has at least one entry; an empty one
							// throws here.
							if (AppServices.rg.eun(attachmentFilesProcess.__nbdb58c58d80c8307134e6c11[0].__n644c21baae6ae3e481990d2e))
							{
								AppServices.tq.fhd(attachmentFilesProcess.__nbdb58c58d80c8307134e6c11[0].__n644c21baae6ae3e481990d2e);
							}
						}
					}
				}
			}
		}
	}
}
