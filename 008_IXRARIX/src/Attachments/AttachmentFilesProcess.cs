/*
 * Handles one workflow step for attachment data. When the process matches either of two given
 * names and carries an AttachmentFilesData, it gets a transaction and stores it, plus a value
 * derived from it, on that data. If the data is also a Storage.FileStore, it runs a temp-file
 * delete command, followed by a cleanup block.
 */
namespace Attachments
{
    using RaldaVia.Common;

    internal sealed class AttachmentFilesProcess : Workflow.ProcessBase
    {
        public override void __n2b8ba6702d07908c2dc5e154(Process process, ProcessOutput output)
        {
            AttachmentFiles.AttachmentFilesData data;
            // Starts as the default token, which can never be cancelled, and is passed by
            // reference to nlw.
            System.Threading.CancellationToken cancellationToken = default;
            // Because && short-circuits, the cast runs only after a name check passes; `as` yields
            // null for other types, which skips the step.
            if ((AppServices.ua.fea7a6cb1df940f6802ec41602eec19b(AppServices.amy.jhm(process), "LoadAttachmentsFilesProcess") || AppServices.ua.fea7a6cb1df940f6802ec41602eec19b(AppServices.amy.jhm(process), "LoadRespCsAttachmentsFilesProcess")) && (data = AppServices.amt.jgu(process) as AttachmentFiles.AttachmentFilesData) != null)
            {
                AppServices.bmh.ndy(process, null);
                System.Data.IDbTransaction transaction = AppServices.e0fdec0f1bff4c8b95960db597ee815b.nlw(ref cancellationToken);
                data.aa69eb8d9c1845d4afd9e16162f4bf16 = transaction;
                data.__ndadef2a4868e4f91c76ca5e1 = AppServices.be395b037e2a4569a7c09165b721b6bc.a558698c64134381be60b08aae735d6f(AppServices.d827d9446b8f44dbb5127a25556760ae.los(transaction));
                // Stays null unless data is a FileStore, so other data types skip the whole
                // try/finally.
                Commands.ITempFileCommand command = null;
                if (data is Storage.FileStore)
                {
                    command = new __nceec558d08af649e7feea5bd.TempFileDeleteCommand((Storage.FileStore)data);
                }
                if (command != null)
                {
                    try
                    {
                        AppServices.bsv.nxn(command);
                    }
                    finally
                    {
                        AppServices.f48964bed3864093b4a8d278b920d42c.bee72ccd441f47058eaf78249b6d69cd(process, 90, "Удаляем временный файл. Это может занять несколько минут. Пожалуйста, подождите...");
                        if (AppServices.ty.bbe25ecda6694a0384333013922e7808(data.__nbdb58c58d80c8307134e6c11[0].__n644c21baae6ae3e481990d2e))
                        {
                            AppServices.vz.fsb(data.__nbdb58c58d80c8307134e6c11[0].__n644c21baae6ae3e481990d2e);
                        }
                    }
                }
            }
        }
    }
}
