/*
 * For the two attachment-loading process names, opens a transaction and data context on the job,
 * and for file sources runs a temp-file delete request, then removes the first file's temp file
 * from disk.
 */
using System.Threading;
using System.Data;
using RaldaVia.Common;
namespace AttachmentProcessing{
/// <summary>
/// Any other process name, or a context that is not an AttachmentsFilesContext, leaves the method
/// without clearing the result or opening a transaction.
/// </summary>
internal sealed class AttachmentsFilesProcessHandler : ProcessHandlerBase{public override void ExecuteAttachmentsFilesProcess(Process process,ProcessOutput processOutput){AttachmentsFilesContext thisJob;if(Host.Matching.IsSame(Host.Requests.GetProcessName(process),"LoadAttachmentsFilesProcess")||Host.Matching.IsSame(Host.Requests.GetProcessName(process),"LoadRespCsAttachmentsFilesProcess")){thisJob=Host.Contexts.GetContext(process)as AttachmentsFilesContext;if((object)thisJob!=null){Host.Results.SetResult(process,null);CancellationToken token=default(CancellationToken);System.Data.IDbTransaction transaction=Host.Transactions.BeginTransaction(ref token);thisJob.Transaction=transaction;thisJob.DataContext=Host.DataContexts.Create(Host.Connections.GetConnection(transaction));
// The finally block reports 90 percent progress and runs the disk cleanup even when the delete
// request throws.
IDeleteRequest executor=null;if((object)thisJob is FileAttachmentsSource){executor=new TempFileDeleteRequest((FileAttachmentsSource)(object)thisJob);}if((object)executor!=null){try{Host.RequestExecutor.Execute(executor);}finally{Host.Progress.Report(process,90,"Удаляем временный файл. Это может занять несколько минут. Пожалуйста, подождите...");
// Only the first entry of Files is checked and deleted.
if(Host.FileChecks.Exists(thisJob.Files[0].TempFilePath)){Host.FileSystem.DeleteFile(thisJob.Files[0].TempFilePath);}}}}}
}
}}
