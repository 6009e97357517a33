/*
 * Removes the temporary file left by an attachment load. It acts only for the two load process
 * codes, and only when the parent command is an AttachmentLoadProcess. It gives the loader a new
 * transaction, then sends a TempFileDeleteRequest to Cache.ReadData if the loader is also an
 * AttachmentFileRecord.
 */
using System.Data;
using System.IO;
using System.Threading;
using Deletion;
using Loading;
using Models;
using ProcessingSteps;
using RaldaVia.Common;
using RaldaVia.Crypto;
using RaldaVia.Entities;
using RaldaVia.Expressions;
using RaldaVia.Server;

namespace Attachments
{
    /// <summary>
    /// Шаг процесса загрузки вложений: обработка и удаление временного файла
    /// </summary>
    internal sealed class TempAttachmentCleaner : ProcessStepBase
    {
        public override void Execute(Process sender, ProcessOutput parameters)
        {
            if (sender.CodeEquals("LoadAttachmentsFilesProcess") || sender.CodeEquals("LoadRespCsAttachmentsFilesProcess"))
            {
                var transferObj = sender.ParentCommandInstance as AttachmentLoadProcess;

                if (transferObj != null)
                {
                    // The sender's transaction is cleared before the loader gets a fresh
                    // transaction and the persistent state read from that transaction's
                    // connection.
                    sender.SetTransaction(null);

                    CancellationToken ct = default;
                    IDbTransaction transaction = DC.CreateTransaction(ref ct);
                    transferObj.Transaction = transaction;
                    transferObj.PersistentState = DC.GetPersistentState(transaction.GetConnection());

                    InStreamRange fsr = null;

                    // Casting to object lets the type test compile for any pair of types.
                    // Otherwise fsr stays null, and neither the cache call nor the file removal
                    // runs.
                    if ((object)transferObj is AttachmentFileRecord aai)
                    {
                        fsr = new TempFileDeleteRequest(aai);
                    }

                    if (fsr != null)
                    {
                        try
                        {
                            Cache.ReadData(fsr);
                        }
                        finally
                        {
                            // This runs even if ReadData throws, and any exception still
                            // propagates afterwards. Only the first container's path is checked
                            // and deleted.
                            sender.IncrementProgress(90, "Удаляем временный файл. Это может занять несколько минут. Пожалуйста, подождите...");

                            if (File.Exists(transferObj.FilePathContainers[0].AttachedFilePath))
                            {
                                File.Delete(transferObj.FilePathContainers[0].AttachedFilePath);
                            }
                        }
                    }
                }
            }
        }
    }
}
