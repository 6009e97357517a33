/*
 * For the two attachment-file load processes, opens a transaction and a data context on the
 * process's load context, runs a temp-file cleanup for file-based contexts, then deletes the first
 * file's temp path.
 */
namespace App.Attachments {
    using System.Threading;
    using Proxies;
    using AttachmentContexts;
    using AttachmentCleanup;
    internal sealed class AttachmentFilesLoadProcess : ProcessBase {
        public override void Execute(RaldaVia.Common.Process a, RaldaVia.Common.ProcessOutput c) {
            AttachmentLoadContext d;
            CancellationToken e = default(CancellationToken);
            // Any other process name makes the method do nothing.
            if( TextMatch.AreEqual(ProcessName.Get(a), "LoadAttachmentsFilesProcess") || TextMatch.AreEqual(ProcessName.Get(a), "LoadRespCsAttachmentsFilesProcess") ) {
                d = ProcessContext.Get(a) as AttachmentLoadContext;
                // A missing or other-typed context casts to null, so the process is skipped.
                if( d != null ) {
                    ProcessClient.Bind(a, null);
                    System.Data.IDbTransaction f = TransactionFactory.Begin(ref e);
                    d.Transaction = f;
                    d.DataContext = DataContextFactory.Create(TransactionConnection.Get(f));
                    ITempFileCleanup i = default(ITempFileCleanup);
                    if( d is FileAttachmentLoadContext ) {
                        i = new AttachmentFilesCleanup(((FileAttachmentLoadContext)(d)));
                    }

                    // Only file-based contexts get a cleanup; for others, i stays null and the
                    // deletion below is skipped too.
                    if( i != null ) {
                        try {
                            TempFileCleanupRunner.Run(i);
                        }
                        finally {
                            // Because this is in finally, progress 90 and the temp-file deletion
                            // happen even if the cleanup throws.
                            ProcessProgress.Report(a,90,"Удаляем временный файл. Это может занять несколько минут. Пожалуйста, подождите...");
                            if( FileCheck.Exists(d.Files[0].TempFilePath) ) {
                                FileRemoval.Delete(d.Files[0].TempFilePath);
                            }
                        }
                    }
                }
            }
        }
    }
}
