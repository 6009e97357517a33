/*
 * Returns a usable path for a temporary file, restoring the file when it is gone from disk.
 * RepairTempFile reads FilePath and ID from the process parameters. If the file exists, its path
 * is returned unchanged. Otherwise the content is downloaded by ID through the scan service into a
 * new temp path, and that path is returned instead. Restoring is refused unless the company
 * settings enable business diagrams.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using IXRARIX.Entities;
using IXRARIX.Entities.Validation;
using RaldaVia.Common;
using RaldaVia.Common.CashedProcess;
using RaldaVia.Common.CommonExceptions;
using RaldaVia.Common.Logging;
using RaldaVia.Exceptions;
using RaldaVia.Tools;

namespace RepairTempFile
{
	class RepairTempFileHandler : ProcessCore.ProcessHandlerBase
	{
		public override List<ProcessModel.ProcessDescriptor> GetProcessDescriptors()
		{
			return new List<ProcessModel.ProcessDescriptor>()
				{ new ProcessModel.ProcessDescriptor("RepairTempFileProcess", null)};
		}

		public override IList<HandlerKey> GetRequiredHolders()
		{
			var holders = base.GetRequiredHolders();
			// Both holders are read by RepairTempFile, so they are declared as required for this
			// handler.
			holders.Add(new HandlerKey("IES", "TempFileHolder"));
			holders.Add(new HandlerKey("IES", "CompanySettingsHolder"));
			return holders;
		}

		public override void RepairTempFile(Process process, ProcessOutput output)
		{
			if (process.GetTask() == "RepairTempFileProcess")
			{
				string filePath = (string)process.Params["FilePath"];
				Guid id = (Guid)process.Params["ID"];

				if (!filePath.IsFileExists())
				{
                    var settingsHolder = CompanySettingsHolder.CurrentHolder.GetSettings();
                    // Only the first settings entry is checked; throwing here stops the process
                    // before any temp file is created.
                    if (!settingsHolder.First().Value.isBusinessDiagrams())
                    {
                        throw new Exception("Процесс восстановления временного файла не может быть вызван, потому что программой не используется Бизнес-Диаграмма!");
                    }

                    string resFilePath = TempFiles.TempFileHolder.instance.GetTempFilePath();
                    // The finally block disposes this stream whether the download succeeds or
                    // throws, so it is closed before the new path is returned.
                    Stream fileStream = resFilePath.CreateFile();
                    try
                    {
                        ScanServiceHolder.Current.Scope.Files
                            .DownloadFile(id, fileStream);
                    }
                    catch (Exception e)
                    {
                        throw new Exception($"Не удалось получить файл с ID = {id} из Бизнес-Диаграммы, чтобы восстановить временный файл!", e);
                    }
                    finally
                    {
                        if (fileStream != null)
                            fileStream.Dispose();
                    }
                    filePath = resFilePath;
				}
                output.AddResult(process, filePath);
			}
		}
	}
}
