/*
 * Handles two named attachment-loading processes. It takes the process's AttachmentFilesContext,
 * registers the process, gives the context a pooled transaction and a dictionary collection built
 * on it, and runs temporary-file processing only when the context is a TempFileAttachment.
 * Whatever that processing does, it then reports progress and deletes the first file in the
 * context if it still exists.
 */
using System.Data;
using System.Threading;
using RaldaVia.Common;
using a8d60ca7670b4a5898d32e97139016ec;
using b00c1b26e3eb4462bb03a392cf20c922;
using be29c1f72cf24e7f93ee4ac3f572484b;
using __n07efd26c1af4635031e9453c;
using __nc08eda99bb489f8a6c6e4663;
using __nceec558d08af649e7feea5bd;

namespace App.AttachmentFiles {
    #pragma warning disable 1591

    internal sealed class AttachmentFilesProcess : ProcessHandlerBase {

        public override void Execute(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput output) {
            AttachmentFilesContext context;
            CancellationToken cancellationToken = default(CancellationToken);
            // Any other process name makes Execute return without doing anything.
            if (
                StringComparer.AreEqual(
                    ProcessNameProvider.GetName(
                        process),
                    "LoadAttachmentsFilesProcess")
                ||
                StringComparer.AreEqual(
                    ProcessNameProvider.GetName(
                        process),
                    "LoadRespCsAttachmentsFilesProcess")
            ) {
                // The as-cast yields null for a context of another type, so that case is also
                // skipped silently by the check below.
                context = ProcessContextProvider.GetContext(process) as AttachmentFilesContext;
                if (!(context == null)) {
                    ProcessTracker.Register(process, null);
                    {
                        // The token is default, which never signals cancellation, so the acquire
                        // is not cancelled through it.
                        IDbTransaction transaction = // Transaction pool
                            TransactionPool.Acquire(ref cancellationToken);
                        { // Assignments
                            context.Transaction = transaction;
                            context.DDCollection = DictionaryCollectionFactory.Create(DataSourceFactory.FromTransaction(transaction));
                        }
                    }
                    ITempFileRemover remover = null;
                    // Opening attachment file
                    if (context is TempFileAttachment attachment) {
                        remover = new TempFileRemover(attachment);
                    }// end if
                     // Processing
                    if (!(remover == null)) {
                        try {
                            TempFileProcessor.Run(remover);
                        }
                        finally {
                            ProcessStatusReporter.Report(process, 90, "Удаляем временный файл. Это может занять несколько минут. Пожалуйста, подождите...");
                            if (FileProbe.Exists(
                                context.Files[0].FilePath)) {
                                FileDeleter.Delete(
                                    context.Files[0].FilePath);
                            }// end if
                        }
                    }
                }
            }
        }

    }

    #pragma warning restore 1591

}
