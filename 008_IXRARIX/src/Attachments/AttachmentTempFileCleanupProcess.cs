/*
 * Acts only on processes named LoadAttachmentsFilesProcess or LoadRespCsAttachmentsFilesProcess
 * whose payload is an AttachmentFile. It attaches a freshly created transaction to the file, and
 * for a StoredAttachmentFile hands a FileDeletionRequest to bht.meg before the follow-up steps
 * run.
 */
#pragma warning disable CS1591

#region using Directives

using __n07efd26c1af4635031e9453c;
using __nc08eda99bb489f8a6c6e4663;
using __nceec558d08af649e7feea5bd;
using a8d60ca7670b4a5898d32e97139016ec;
using b00c1b26e3eb4462bb03a392cf20c922;
using db58a503e0f0440ebdffa73fa4d2f1bc;
using System.Threading;
#endregion

namespace Attachments {
	internal sealed class AttachmentTempFileCleanupProcess : CommandProviderBase {
		   public override void Execute(RaldaVia.Common.Process process,RaldaVia.Common.ProcessOutput output)  {
			// A default token can never be cancelled; it is passed by ref to bhq.meb.
			var cancellationToken = default(CancellationToken);
			if(StringChecks.evs(ProcessReader.ivx(process), "LoadAttachmentsFilesProcess") || StringChecks.evs(ProcessReader.ivx(process), "LoadRespCsAttachmentsFilesProcess")){
				  // The as cast yields null for any other payload type, so nothing further
				  // happens.
				  var file = ake.ivl(process) as AttachmentFile;
				if(file != null) {
					bho.e650041c44fd485eac932ecfe796100f(process, null);
					var transaction = bhq.meb(ref cancellationToken);
					file.aa69eb8d9c1845d4afd9e16162f4bf16 = transaction;
					file.__ndadef2a4868e4f91c76ca5e1 = boe.f59c4c13481d436fb57c5f903ca93035(azz.lbs(transaction));
					  // A plain AttachmentFile receives the transaction fields but no deletion.
					  IDeletionTask deletion = (file is StoredAttachmentFile storedFile)?new FileDeletionRequest(storedFile):null;
					if(deletion != null) {
						try {
							// The finally block runs the progress report and the follow-up call
							// even if meg throws.
							bht.meg(deletion);
						} finally {
							anw.jpd(process, 90, "Удаляем временный файл. Это может занять несколько минут. Пожалуйста, подождите...");
							// Only the first element's value is checked and passed on.
							if(re.c1b77669e689471781b3a5b9990180f9(file.__nbdb58c58d80c8307134e6c11[0].__n644c21baae6ae3e481990d2e)) {
								c0063b4136fb410da3636d564c0600b1.fih(file.__nbdb58c58d80c8307134e6c11[0].__n644c21baae6ae3e481990d2e);
							}
						}
					}
				}
			}
		}
	}
}
