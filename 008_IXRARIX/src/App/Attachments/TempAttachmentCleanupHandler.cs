/*
 * For a process whose name matches either of two attachment-loading process names, the handler
 * gets its AttachmentFilesProcess and opens a transaction. It stores that transaction, and a value
 * derived from it, on the process. For an AttachmentFilesProcessInfo it then runs a
 * TempFileCleanupTask. Whether or not the task throws, it afterwards posts a status message and,
 * if a check on the first entry passes, passes that entry's field to ud.fiu.
 */
namespace App.Attachments {
    internal sealed class TempAttachmentCleanupHandler : __n70809971583d986dc9395827.ActionProvider
    {
        
        public override void Execute(RaldaVia.Common.Process a, RaldaVia.Common.ProcessOutput c)
        {
            ffd53c4feafa473f9b4b20e530f51b8d.AttachmentFilesProcess attachmentProcess;
            System.Threading.CancellationToken cancellationToken = default;
            // Either name admits the process; with any other name Execute does nothing.
            if (be27258f65cf464dac7337871ea38066.c0ede88388a04fdea8fbe9d681a29029.ewr(be27258f65cf464dac7337871ea38066.ff502613aa4945808e44725ed270a954.iyu(a), "LoadAttachmentsFilesProcess")
                ||
                be27258f65cf464dac7337871ea38066.c0ede88388a04fdea8fbe9d681a29029.ewr(be27258f65cf464dac7337871ea38066.ff502613aa4945808e44725ed270a954.iyu(a), "LoadRespCsAttachmentsFilesProcess"))
            {
                // The `as` cast gives null for any other type, and a null result skips all
                // remaining work.
                attachmentProcess = be27258f65cf464dac7337871ea38066.alp.iyf(a) as ffd53c4feafa473f9b4b20e530f51b8d.AttachmentFilesProcess;
                if (attachmentProcess != null)
                {
                    be27258f65cf464dac7337871ea38066.bix.mgy(a, null);
                    // The token starts as default and is passed by ref, so the callee may replace
                    // it; it is not read again here.
                    System.Data.IDbTransaction transaction = be27258f65cf464dac7337871ea38066.ff6aacf6b77e477a835512e8e30c5b16.d52ea3316e35459c9dd05774944b58a4(ref cancellationToken);
                    attachmentProcess.__nc4c7a5d1007a9b7dc12518b1 = transaction;
                    // This value is derived from the same transaction, so both fields set on the
                    // process come from one transaction.
                    attachmentProcess.b227050b12954e7d98d6d61fe313bb81 = be27258f65cf464dac7337871ea38066.bos.mzy(be27258f65cf464dac7337871ea38066.bam.lfn(transaction));
                    ec61c5299e654233af251fd42d34b1e5.ICleanupTask cleanupTask;
                    // Other AttachmentFilesProcess types leave cleanupTask null, so nothing below
                    // runs for them.
                    if (attachmentProcess is __n188b235941755549c9b4611b.AttachmentFilesProcessInfo)
                    {
                        cleanupTask = new __n320a19cfdd24283432c8d83b.TempFileCleanupTask((__n188b235941755549c9b4611b.AttachmentFilesProcessInfo)attachmentProcess);
                    }
                    else
                    {
                        cleanupTask = null;
                    }
                    if (cleanupTask != null)
                    {
                        try
                        {
                            be27258f65cf464dac7337871ea38066.bja.bc50bd27912b4afc8275aafab8b3ef5a(cleanupTask);
                        }
                        finally
                        {
                            // Because this is in finally, the message and the check below run even
                            // if the task throws; the exception still propagates afterwards.
                            be27258f65cf464dac7337871ea38066.da8ab59d6dcd4abebcdc2f9019499061.bfd17d0ddb144615a5a3943b4017e0a1(a, 90, "Удаляем временный файл. Это может занять несколько минут. Пожалуйста, подождите...");
                            // Only the first element of the collection is checked and handed on.
                            if (be27258f65cf464dac7337871ea38066.ad5eb27c2e954b29af823743d2cd9a39.be96ad5a7aa3494e9d3daf7ed71377ac(attachmentProcess.__n0a957683bb3c7f5bc4207d7f[0].__na65d9fda8216cdb7d8474eba))
                            {
                                be27258f65cf464dac7337871ea38066.ud.fiu(attachmentProcess.__n0a957683bb3c7f5bc4207d7f[0].__na65d9fda8216cdb7d8474eba);
                            }
                        }
                    }
                }
            }
        }
    }
}
