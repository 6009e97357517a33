/*
 * Runs cleanup after either of two named attachment-loading processes. It takes the process's job,
 * gives it a new transaction and a value derived from that transaction, and wraps it in an
 * AttachmentFileRemoval when it is also an AttachmentFileInfo. After the removal runs, it reports
 * progress and handles the first entry's value.
 */
namespace AttachmentFiles {

	internal sealed class AttachmentFilesCleanupProcess : __necc0f3a320e56ae16541bb53.AttachmentProcessBase {
#pragma warning disable 1591

		public override void Execute(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput output) {
			// A default token can never be cancelled, so the transaction call gets no cancellation
			// signal.
			System.Threading.CancellationToken cancellationToken = default;
			if (f0a057add6da488189a22423ee7a55c7.wo.hll(f0a057add6da488189a22423ee7a55c7.azw.lnp(process), "LoadAttachmentsFilesProcess") || f0a057add6da488189a22423ee7a55c7.wo.hll(f0a057add6da488189a22423ee7a55c7.azw.lnp(process), "LoadRespCsAttachmentsFilesProcess")) {
				__n8f0cfa0ec32bf4e4d2e5eff9.AttachmentFilesJob job = f0a057add6da488189a22423ee7a55c7.azv.f1cdfc142eeb43dbbed132d5c9080043(process) as __n8f0cfa0ec32bf4e4d2e5eff9.AttachmentFilesJob;
				if (job != null) {
					f0a057add6da488189a22423ee7a55c7.cqq.f37631c0a0c342f9a1d8d15e3cefa324(process, null);

					System.Data.IDbTransaction transaction = f0a057add6da488189a22423ee7a55c7.cuh.pwp(ref cancellationToken);
					job.__neb185511826a955600712844 = transaction;
					job.c94a4585f36345369649751581dfedb7 = f0a057add6da488189a22423ee7a55c7.czv.qis(f0a057add6da488189a22423ee7a55c7.cap.ed98593c0280461583e097428dab76d6(transaction));
					__nbf32b78f82e1af1a6e6bf3e5.__nec8233defe3cad7352ee5eb3 removal = null;
					if (job is __n781af814ee0c0e9ed49544f1.AttachmentFileInfo fileInfo) {
						removal = new __n48039355a47ec07835544c3e.AttachmentFileRemoval(fileInfo);
					}
					// Jobs that are not AttachmentFileInfo get only the transaction and skip the
					// steps below.
					if (removal != null) {
						try {
							f0a057add6da488189a22423ee7a55c7.czw.qiu(removal);
						} finally {
							// This sits in finally, so the progress report at 90 and the
							// first-entry step run even if the removal throws.
							f0a057add6da488189a22423ee7a55c7.bgo.mir(process, 90, "Удаляем временный файл. Это может занять несколько минут. Пожалуйста, подождите...");
							if (f0a057add6da488189a22423ee7a55c7.wm.hla(job.__n74ba68657ae5cb1d403a070a[0].__ne955a7844aa50bd1014c4d0e)) {
								f0a057add6da488189a22423ee7a55c7.zx.b29cf3bf4ff74d4687dd1b98bf2fcb41(job.__n74ba68657ae5cb1d403a070a[0].__ne955a7844aa50bd1014c4d0e);
							}
						}
					}
				}
			}
		}

#pragma warning restore 1591
	}
}
