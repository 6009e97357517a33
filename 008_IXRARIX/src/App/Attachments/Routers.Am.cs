/*
 * Handles two attachment-loading process names: it takes the process's AttachmentFilesProcess
 * data, runs its steps, opens a transaction and stores it with its session id on that data, then,
 * if the data owns a temp file, removes it and deletes the first listed file.
 */
namespace App.Attachments {
  sealed class AttachmentProcessProvider : ProcessHandlerBase {
    public override void
    Execute(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput output) {
      AttachmentFilesProcess attachmentProcess;
      System.Threading.CancellationToken cancellationToken = default;
      // Any other process name skips all work.
      if (ProcessNameChecker.IsMatch(
              ProcessNameProvider.GetName(
                  process),
              "LoadAttachmentsFilesProcess") ||
          ProcessNameChecker.IsMatch(
              ProcessNameProvider.GetName(
                  process),
              "LoadRespCsAttachmentsFilesProcess")) {
        attachmentProcess = ProcessDataStore.GetData(process) as
            AttachmentFilesProcess;
        // Data of another type becomes null through the as-cast, so nothing runs.
        if (attachmentProcess !=
            null) {
          ProcessStepRunner.Run(process, null);
          // The token starts as default and is passed by ref, so BeginTransaction may replace it.
          System.Data.IDbTransaction transaction =
              TransactionManager.BeginTransaction(ref cancellationToken);
          attachmentProcess.Transaction = transaction;
          attachmentProcess.SessionId =
              SessionIdProvider.GetSessionId(
                  TransactionInfo.GetConnection(
                      transaction));
          TempFileHandle tempFile = null;
          if (attachmentProcess is
              ITempFileOwner tempFileOwner) {
            tempFile = new TempFileDeletionJob(
                tempFileOwner);
          }
          if (tempFile !=
              null) {
            try {
              TempFileRemover.Remove(tempFile);
            } finally {
              // Runs even when Remove throws; Files needs at least one entry or the index below
              // throws.
              ProgressReporter.Report(process,
                  90,
                  "Удаляем временный файл. Это может занять несколько минут. Пожалуйста, подождите...");
              if (PathValidator.
                  Exists(attachmentProcess.Files
                             [0].Path)) {
                FileDeleter.
                    Delete(
                        attachmentProcess.Files[0].Path);
              }
            }
          }
        }
      }
    }
  }
}
