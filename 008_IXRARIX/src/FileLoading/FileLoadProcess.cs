/*
 * Loads uploaded files through a converter chosen by file format. PrepareLoad takes the (file,
 * content) pairs from the "LoadFiles" output, writes non-empty contents to temporary storage and
 * records the entries on the context. RunLoad then opens a transaction, sets the load time and
 * missing version strings, runs the converter, and finally clears "LoadFiles" and deletes the
 * temporary files. The five entry names double as the keys CreateConverter falls back on.
 */
namespace FileLoading;

using System;
using System.Collections.Generic;
using System.Threading;
using RaldaVia.Tools;

public class FileLoadProcess : ValidationCore.ProcessBase
{
	public override List<ActionDescriptor> GetLoadEntries()
	{
		var namesList = base.GetLoadEntries();
		// These names must match the process-name cases in CreateConverter, or the fallback throws
		// NotImplementedException.
		namesList.Add(new($"ExecuteCSVLoad", null));
		namesList.Add(new($"ExecuteDBFLoad", null));
		namesList.Add(new($"ExecuteXLSLoad", null));
		namesList.Add(new($"ExecuteXLSXLoad", null));
		namesList.Add(new($"ExecuteXmlLoad", null));

		return namesList;
	}

	public override void PrepareLoad(RaldaVia.Common.Process p, RaldaVia.Common.ProcessOutput params_)
	{
		if (p.Arguments is FileLoadContext fileConverterParams)
		{
			fileConverterParams.LoadedFiles = LoadFiles
			(
				p.Output<object>("LoadFiles") as IEnumerable<(FileEntry file, byte[] content)>,
				fileConverterParams
			);

			p.SetOutput(true);
		}
	}
	
	public override void RunLoad(RaldaVia.Common.Process p, RaldaVia.Common.ProcessOutput params_)
	{
		CancellationToken cancellationToken = default;
		if (p.Arguments is FileLoadContext fileConverterParams)
		{
			TimeCounter.SetTimePoint(p, null);
			var transaction = Tools.Tools.CreateTransaction(ref cancellationToken);
			fileConverterParams.CurrentTransaction = transaction;
			fileConverterParams.LoadFrom = GetCurrentDateTime(Tools.Tools.DefaultDatabase);
			// The versions are only looked up when the context does not already carry them. The
			// kernel version is read through the new transaction's connection.
			if (string.IsNullOrEmpty(fileConverterParams.FileFrameworkVersion)) fileConverterParams.FileFrameworkVersion = GetVersionVmSmart5(Tools.Tools.DefaultDatabase);
			if (string.IsNullOrEmpty(fileConverterParams.KernelVersion)) fileConverterParams.KernelVersion = GetKernelVersionSmart5(transaction.Connection);

			var processExecution = CreateConverter(p, fileConverterParams);
			if (processExecution is not null)
			{
				try
				{
					processExecution.Execute();
				}
				finally
				{
					// The cleanup runs in finally, so temporary files are removed even when the
					// converter throws. Only entries with a server path are deleted.
					if (p.Output<object>("LoadFiles") is IEnumerable<(FileEntry file, byte[] content)> fileCollection)
					{
						p.SetOutput("LoadFiles", null);
						foreach (var file in fileCollection)
						{
							if (!string.IsNullOrEmpty(file.file.ServerPath)) RegisterComponents.StorageProvider!.DeleteTemp(file.file.ServerPath!);
						}
					}
				}
			}
		}
	}
	
	protected virtual DataConverter CreateConverter(RaldaVia.Common.Process process, FileLoadContext context)
	{
		// A format-specific context wins over the process name. For example, a
		// CsvBulkImportOptions context under "ExecuteXmlLoad" still gets a CSV converter, while
		// XLS and XLSX are chosen only by name.
		return context switch
		{
			CsvBulkImportOptions csvOptions => new CsvFileConverter(csvOptions),
			DbfLoadOptions dbfOptions => new DbfFileConverter(dbfOptions),
			XmlLoadOptions xmlOptions => new XmlFileConverter(xmlOptions),
			_ => process.GetName() switch
			{
				"ExecuteCSVLoad" => new CsvFileConverter(new CsvBulkImportOptions(context)),
				"ExecuteDBFLoad" => new DbfFileConverter(new DbfLoadOptions(context)),
				"ExecuteXLSLoad" => new XlsFileConverter(new ExcelLoadOptions(context)),
				"ExecuteXLSXLoad" => new XlsxFileConverter(new ExcelLoadOptions(context)),
				"ExecuteXmlLoad" => new XmlFileConverter(new XmlLoadOptions(context)),
				_ => throw new NotImplementedException($"Не реализовано определение типа Converter-а для процесса {process?.GetName()} по параметрам типа {context?.GetType()?.FullName}"),
			},
		};
	}
	
	protected virtual IList<FileEntry> LoadFiles(IEnumerable<(FileEntry file, byte[] content)> collectionFileAndContent, FileLoadContext fileConverterParams)
	{
		// With no collection, the entries already on the context are returned unchanged.
		if (collectionFileAndContent is null) return fileConverterParams.LoadedFiles;

		List<FileEntry> result = new();
		foreach (var (file, content) in collectionFileAndContent)
		{
			var localPath = file.ServerPath ?? (file.ServerPath = RegisterComponents.StorageProvider!.BuildTempKeyStorage());
			// An entry with null or empty content is not saved but is still returned with its
			// temporary key.
			if (content is not null && content.Length > 0) RegisterComponents.StorageProvider!.SaveTemp(localPath, content);
			result.Add(file);
		}
		return result;
	}
}
