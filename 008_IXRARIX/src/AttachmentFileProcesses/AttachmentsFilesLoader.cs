/*
 * For processes named as either attachment-load process whose data is AttachmentsFilesData, starts
 * the process, opens a transaction and loads attachments through its connection. For temp-file
 * data it then runs a delete command and removes the first listed file from disk.
 */
using RaldaVia.SDProcessing;
using RaldaVia.Common;
using RestSharp;
using FOMS.Commons;
using RaldaVia.Tools;


namespace AttachmentFileProcesses
{
	internal sealed class AttachmentsFilesLoader : ProcessStepBase
	{
		
		public override void Execute(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput output)
		{
			AttachmentsFilesData data;
			System.Threading.CancellationToken cancellationToken = default;
			if( (ProcessNameMatcher.Matches(ProcessNameReader.GetName(process), "LoadAttachmentsFilesProcess") || ProcessNameMatcher.Matches(ProcessNameReader.GetName(process), "LoadRespCsAttachmentsFilesProcess")) )
			{
				// A payload of any other type becomes null here, and the step does nothing.
				data = ProcessDataReader.Read(process) as AttachmentsFilesData;
				if( (data != null) )
				{
					ProcessRunner.Start(process, null);
					System.Data.IDbTransaction transaction = TransactionStarter.Begin(ref cancellationToken);
					data.Transaction = transaction;
					data.Attachments = AttachmentReader.Read(TransactionConnectionProvider.GetConnection(transaction));
					IDeleteCommand deleteCommand = null;
					// Only temp-file data gets a delete command; otherwise the step ends after
					// loading attachments.
					if( (data is TempFileAttachmentsData) )
					{
						deleteCommand = new TempFileDeleteCommand((TempFileAttachmentsData)(object)data);
					}
					
					if( (deleteCommand != null) )
					{
						try
						{
							CommandExecutor.Execute(deleteCommand);
						}
						finally
						{
							// Runs even when the delete command throws, so the 90% report and file
							// removal still happen before the exception propagates.
							ProgressReporter.Report(process, 90, "Удаляем временный файл. Это может занять несколько минут. Пожалуйста, подождите...");
							// Requires Files to hold at least one entry.
							if( (FileChecker.Exists(data.Files[0].FilePath)) )
							{
								FileDeleter.Delete(data.Files[0].FilePath);
							}
							
						}
						
					}
					
				}
				
			}
			
		}
		
	}
	
	
}
