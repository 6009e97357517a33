/*
 * Loads attachment files, but only when the calling process's full name matches one of two names.
 * It opens a connection, starts a transaction, and stores both on the process's context. If that
 * context is a temp-file attachment, it runs a delete command for it. Afterwards, whether that
 * command succeeds or throws, it reports progress at 90 and deletes the first item's file.
 */
using RaldaVia.Common;

namespace Attachments
{
    internal sealed class LoadAttachmentsFilesHandler : ProcessHandlerBase
    {
        /// <summary>
        /// Обработка: загрузка вложенных файлов пакета и удаление временного файла
        /// </summary>
        /// <param name="process">Процесс</param>
        /// <param name="processingOutput">Выходной процесс</param>
        public override void Execute(Process process, ProcessOutput processingOutput)
        {
            // For any other caller, Execute does nothing.
            if (ProcessNames.CompareIND(ProcessInfo.GetCallerFullName(process), "LoadAttachmentsFilesProcess")
                || ProcessNames.CompareIND(ProcessInfo.GetCallerFullName(process), "LoadRespCsAttachmentsFilesProcess"))
            {
                AttachmentFilesContext cWrap = ProcessContext.GetProcessValue(process) as AttachmentFilesContext;
                // If the context is another type, the cast gives null and all work is skipped,
                // including opening the connection.
                if (cWrap != null)
                {
                    ConnectionOpener.OpenConnection(process, null);
                    // A default token is never cancelled.
                    System.Threading.CancellationToken cancel = default(System.Threading.CancellationToken);
                    System.Data.IDbTransaction transact = TransactionStarter.BeginTransaction(ref cancel);
                    // The transaction and connection are stored on the context before the command
                    // is built from that same object.
                    cWrap.Transact = transact;
                    cWrap.DB = TransactionFactory.GetConnection(ConnectionAccessor.GetConnection(transact));
                    ICleanupCommand file = null;
                    if (cWrap is TempFileAttachment)
                    {
                        file = new TempFileDeleteCommand((TempFileAttachment)cWrap);
                    }
                    if (file != null)
                    {
                        try
                        {
                            CommandRunner.DIORetrieve(file);
                        }
                        finally
                        {
                            ProgressReporter.OnChanged(process, 90,
                                "Удаляем временный файл. Это может занять несколько минут. Пожалуйста, подождите...");
                            // Only the first item's path is checked and deleted.
                            if (FileExistenceChecker.Exists(cWrap.Items[0].Path))
                            {
                                FileDeleter.Delete(cWrap.Items[0].Path);
                            }
                        }
                    }
                }
            }
        }
    }
}
