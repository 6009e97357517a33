/*
 * For processes whose name matches either of two attachment-load names and whose data is an
 * AttachmentLoadContext, sets a transaction and a connection on that context. If the context is
 * also a TempFileAttachment, it is wrapped in a FileDeleteCommand and passed to DeleteQueue, after
 * which progress and a first-entry file step run regardless of outcome.
 */
using System.Threading;
using RaldaVia.Common;
using AppServices;
using AttachmentModels;
using DeleteCommandContracts;
using TempFiles;

namespace Attachments.Cleanup
{
    internal sealed class TempAttachmentCleanupProcess : Processing.ProcessStepBase
    {
        public override void Execute(Process process, ProcessOutput output)
        {
        CancellationToken cancellationToken = default;
        if (ProcessNameChecks.fc9ecd5bb0984d91bc06151f5b5e15d0(ProcessInfo.ee1e396ea10942d187014838fe8ce8c5(process), "LoadAttachmentsFilesProcess") ||
        ProcessNameChecks.fc9ecd5bb0984d91bc06151f5b5e15d0(ProcessInfo.ee1e396ea10942d187014838fe8ce8c5(process), "LoadRespCsAttachmentsFilesProcess"))
        {
        if (ProcessData.ca9d5a1ab4694d1083da84399d3d3d08(process) is AttachmentLoadContext response)
        {
        // Any other process name or data type falls through and nothing happens.
        ProcessStatus.a91b442cc7e74495947c145f944058a6(process, null);

        // The transaction must be set first, because the connection is built from it.
        response.aa69eb8d9c1845d4afd9e16162f4bf16 = DbTransactions.nkf(ref cancellationToken);
        response.__ndadef2a4868e4f91c76ca5e1 = ConnectionFactory.d33a321ed00d443db7aeadc893aed9cf(
        DbConnections.lna(response.aa69eb8d9c1845d4afd9e16162f4bf16));
        // This stays null for a plain AttachmentLoadContext, so nothing is queued and no file step
        // runs.
        IFileDeleteCommand container = null;
        if (response is TempFileAttachment result)
        {
        container = new __nceec558d08af649e7feea5bd.FileDeleteCommand(result);
        }
        if (container != null)
        {
        try
        {
        DeleteQueue.nwl(container);
        }
        finally
        {
        ProgressReporter.ec21be6d403e43f699428f401650f92c(process, 90, "Удаляем временный файл. Это может занять несколько минут. Пожалуйста, подождите...");
        // Only the first entry is used, and the list must have at least one entry.
        if (FileSystemChecks.ffz(response.__nbdb58c58d80c8307134e6c11[0].__n644c21baae6ae3e481990d2e))
        {
        FileSystem.fss(response.__nbdb58c58d80c8307134e6c11[0].__n644c21baae6ae3e481990d2e);
        }
        }
        }
        }
        }
        }
    }
}
