/*
 * Registers an "AttachmentInfo" import process key and handles attachment imports in two steps.
 * ImportPrepare reads the import object's LoadFrom. For XML it runs
 * ProcessAttachmentProcess.RunJson at once, puts a QueueResult into the process output and returns
 * false. For Table it returns true, so that ImportExecute loads the file. ImportExecute chooses a
 * target table and stored procedure from the file name's leading characters. It then runs a blank
 * process that bulk-loads the DBF file into that table and calls the procedure with the file name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using IXRARIX.Entities;
using IXRARIX.Entities.Common_Classes;
using IXRARIX.Processes;
using IXRARIX.Processes.Load;
using RaldaVia.Common;
using RaldaVia.Tools;
using GEst.Common;
using GEst.Processes;
using RaldaVia.Extensions;

namespace IXRARIX.Server.Handlers.ImportDataHandlers
{
	class AttachmentInfoProcessHandler : ImportDataHandler
	{
		public override List<ProcessKey> GetProcessKeys()
		{
			// Keys from the base handler are kept, and this one is appended to them.
			List<ProcessKey> processList = base.GetProcessKeys();
			processList.Add(new ProcessKey("AttachmentInfo", "IES.PROCESS_IMPORT_OBJECT"));
			return processList;
		}
		internal override bool ImportPrepare(Process process, ProcessOutput processOutput, LOAD_HISTORY lh)
		{
			PROCESS_IMPORT_OBJECT pio = (PROCESS_IMPORT_OBJECT)process.Object;
			if(pio.LoadFrom.Value == (int)IesConst.LoadFrom.XML)
			{
				// If the parameter is absent, the run counts as a first load and not a reload.
				bool isReload = (bool?)process.GetParameter("IsReload") ?? false;
				QueueResult qr = new QueueResult(lh.KernelId);
				object xmlResDoc = ProcessAttachmentProcess.RunJson(pio);
				if(!isReload)
				{
					qr.Tag = xmlResDoc; //Результат положится в выходной параметр загрузки вложений.
				}
				processOutput[process] = qr;
				// Returning false tells the caller that no further import step is needed, because
				// the work is already done here.
				return false;
			}
			else if(pio.LoadFrom.Value == (int)IesConst.LoadFrom.Table) //загрузка была запущена штатным механизмом
			{
				//файл вложения не получала и обработан не был, поэтому продолжим как обычно.
				return true;
			}
			return false; //выбранная процедура не существует, импорт не требуется
		}
		internal override void ImportExecute(Process process, ProcessOutput processOutput, LOAD_HISTORY lh)
		{
			string tableName = null;
			string SPName = null;
			PROCESS_IMPORT_OBJECT pio = (PROCESS_IMPORT_OBJECT)process.Object;
			// An empty file name throws IndexOutOfRange here, and a one-character name that fails
			// this check throws in the Substring calls below.
			if(pio.Filename.Value[0] == (char)1052 || pio.Filename.Value[0] == 'M') //названия вложений МО и ТФ совпадают для первых трех букв, поэтому определим по первому слову тип
			{
				tableName = "MO_ATTACHMENT";
				SPName = "sp_LoadMoAttachments";
			}
			else if(pio.Filename.Value.Substring(0, 2) == "РО" || pio.Filename.Value.Substring(0, 2) == "PO")
			{
				tableName = "TF_ATTACHMENT";
				SPName = "sp_LoadTfAttachments";
			}
			else
				throw new NotImplementedException(
					"Не поддерживается загрузка DBF файлов с наименование " + pio.Filename.Value);
			Process importDbf = new Process("BLANK_PROCESS");
			ConverterParam cp = new ConverterParam();
			// The target table is dropped and recreated on each load, so earlier attachment rows
			// are not kept in it.
			cp.DropExistingTables = true;
			cp.IsBulkLoad = true;
			cp.DetectColumnTypes = false;
			cp.SQLDbName = "VCIMPORT"; //вложения всегда в отдельной базе.
			cp.DefaultEncoding = IesConst.Encoding.CP866;
			FileToSQLItem two = new FileToSQLItem(null, tableName, null);
			// The whole file is read into memory. Steps run in the order they were added, so the
			// table is filled before the stored procedure executes.
			importDbf.Add(DBFLoadProcess.Create(new DBFConverterParam(cp), new[] { (two, System.IO.File.ReadAllBytes(pio.FilePath.Value)) }));
			Hashtable ht = new Hashtable();
			ht.Add("filename", pio.Filename.Value);
			importDbf.Add(ExecStoredProcedureProcess.Create(SPName, ht));
			importDbf.Run();
		}
	}
}
