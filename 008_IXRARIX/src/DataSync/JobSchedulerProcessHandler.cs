/*
 * Imports data files into a database according to the steps of a scheduled job. Execute loads a
 * JOB with each step's operation settings, then dispatches each step by operation name: DBF and
 * XML files are read and sent to the database at once, a stored procedure step runs only its
 * script, and CSV and XLS steps put a file source into process.Data and flag the process for
 * post-processing. PostProcess later finishes those imports inside a SQL transaction, and acts
 * only when the last step's operation was a CSV or XLS load. PrepareFiles turns a step's
 * semicolon-separated masks and table names into per-mask file lists sorted by FileInfoComparer,
 * and each file step overwrites these shared fields. After each file is loaded, the step's
 * procedure is called with the table name, and the file may then be deleted.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Xml;
using System.Data.SqlClient;
using RaldaVia.Entities;
using RaldaVia.Common;
using RaldaVia.Common.Logging;
using IXRARIX.Entities;


namespace DataSync
{
    internal class JobSchedulerProcessHandler : ProcessHandlerBase
	{
        /// <summary>
        /// File names without directory, indexed as [mask][file]; PrepareFiles fills it and both
        /// Execute and PostProcess read it with the same indexes.
        /// </summary>
        private string[][] fileNames;
        private string tableName;
        /// <summary>
        /// Number of files handled per mask. It is the smallest match count over all masks, and at
        /// most 1 when cycling is off.
        /// </summary>
        private int fileCount;
        private bool isCycle;
        private int maskCount;
        /// <summary>
        /// Operation settings of the current step, cast from the step's operation. The IsDelete and
        /// IsBulk flags are read from it later, including in PostProcess.
        /// </summary>
        private ACTION_SCHEDULER scheduler;
        private Encoding encoding;
        private string procedureName;
        private string filePath;
        private string[] tableNames;
        private FileInfoComparer.SortMode sortMode;
        private string processName;
        private string fileExtension;
        /// <summary>
        /// Set by any step whose operation name matches no case; the job is cancelled once all
        /// steps have run.
        /// </summary>
        private bool hasUnknownOperation;

        public override void Execute(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput output)
		{
			try
			{
                if (process.Data is JOB)
                {
                    JOB job = (JOB)process.Data;

                    // Each LoadFields call below loads one field path, from the job's steps
                    // through the step operation seen as an ACTION_SCHEDULER, so the scheduler
                    // settings are available when the steps are read.
                    job.Load(new LookupFactory.LookupArguments());
                    job.Context.LoadFields(new FieldSelectorFactory.FieldList(new FieldRef[] { JOB.sicSteps, JOB_STEP.sipOperation, new ObjectKey("IES.ACTION_SCHEDULER"), ACTION_SCHEDULER.siaScriptName }));
                    job.Context.LoadFields(new FieldSelectorFactory.FieldList(new FieldRef[] { JOB.sicSteps, JOB_STEP.sipOperation, new ObjectKey("IES.ACTION_SCHEDULER"), ACTION_SCHEDULER.siaSqlTableName }));
                    job.Context.LoadFields(new FieldSelectorFactory.FieldList(new FieldRef[] { JOB.sicSteps, JOB_STEP.sipOperation, new ObjectKey("IES.ACTION_SCHEDULER"), ACTION_SCHEDULER.siaFilePath }));
                    job.Context.LoadFields(new FieldSelectorFactory.FieldList(new FieldRef[] { JOB.sicSteps, JOB_STEP.sipOperation, new ObjectKey("IES.ACTION_SCHEDULER"), ACTION_SCHEDULER.sia_File }));
                    job.Context.LoadFields(new FieldSelectorFactory.FieldList(new FieldRef[] { JOB.sicSteps, JOB_STEP.sipOperation, new ObjectKey("IES.ACTION_SCHEDULER"), ACTION_SCHEDULER.sichEncoding }));
                    job.Context.LoadFields(new FieldSelectorFactory.FieldList(new FieldRef[] { JOB.sicSteps, JOB_STEP.sipOperation, new ObjectKey("IES.ACTION_SCHEDULER"), ACTION_SCHEDULER.siaIsDelete }));
                    job.Context.LoadFields(new FieldSelectorFactory.FieldList(new FieldRef[] { JOB.sicSteps, JOB_STEP.sipOperation, new ObjectKey("IES.ACTION_SCHEDULER"), ACTION_SCHEDULER.siaCycle }));
                    job.Context.LoadFields(new FieldSelectorFactory.FieldList(new FieldRef[] { JOB.sicSteps, JOB_STEP.sipOperation, new ObjectKey("IES.ACTION_SCHEDULER"), ACTION_SCHEDULER.sichSortType }));
                    job.Context.LoadFields(new FieldSelectorFactory.FieldList(new FieldRef[] { JOB.sicSteps, JOB_STEP.sipOperation, new ObjectKey("IES.ACTION_SCHEDULER"), ACTION_SCHEDULER.siaIsBulk }));

                    // The operation's name is loaded through its SCHEDULER_OPERATION path, because
                    // the switch below dispatches on that name.
                    job.Context.LoadFields(new FieldSelectorFactory.FieldList(new FieldRef[] { JOB.sicSteps, JOB_STEP.sipOperation, new ObjectKey("RaldaVia.SCHEDULER_OPERATION"), SCHEDULER_OPERATION.siaName }));
                    job.Refresh();
                    // The enumerator is disposed by the using block even when a step throws out of
                    // the loop.
                    using (IEnumerator<ContextHolder.EntityItem> steps = job.Steps.GetEnumerator())
                    {
                        while (steps.MoveNext())
                        {
                            JOB_STEP step = (JOB_STEP)steps.Current;
                            SCHEDULER_OPERATION operation = step.Operation;
                            processName = Convert.ToString(operation.Name);
                            string name = processName;

                            // Only the exact names below are handled. Name matching is
                            // case-sensitive, so any other spelling falls to the default case.
                            switch (name)
                            {
                                case "JobDBFLoadProcess":
                                    PrepareFiles(step, processName);
                                    // File i of every mask is handled before file i+1, e.g. masks
                                    // A;B with fileCount 2 give A[0], B[0], A[1], B[1].
                                    for (int fileIndex = 0; fileIndex < fileCount; fileIndex++)
                                    {
                                        for (int maskIndex = 0; maskIndex < maskCount; maskIndex++)
                                        {
                                            // The extension comes from the first mask and is
                                            // compared exactly, so a mask ending in ".DBF" fails
                                            // this check. When fileCount is 0 the loops never run
                                            // and no check happens.
                                            if (fileExtension == ".dbf")
                                            {
                                                // With cycling the table is named after the file,
                                                // e.g. "sales_01.dbf" gives "sales_01"; otherwise
                                                // the mask's configured table is used.
                                                if (isCycle)
                                                {
                                                    tableName = Path.GetFileNameWithoutExtension(fileNames[maskIndex][fileIndex]);
                                                }
                                                else
                                                    tableName = tableNames[maskIndex];

                                                // The file's bytes are handed over as they are,
                                                // with the configured encoding of its text fields.
                                                byte[] content = File.ReadAllBytes(filePath + fileNames[maskIndex][fileIndex]);

                                                // The path is built by plain concatenation, so the
                                                // configured FilePath needs a trailing separator.
                                                ExternalDbServices.ImportFileToDataBase(content, "VCIMPORT", tableName, true, encoding, fileNames[maskIndex][fileIndex]);
                                                Hashtable parameters = new Hashtable();
                                                parameters.Add("TableName", tableName);
                                                // The step's procedure runs once per loaded file,
                                                // with the name of the table that was just filled.
                                                DbHelper.ExecuteProcedure(procedureName, parameters);
                                                if (Convert.ToBoolean(scheduler.IsDelete))
                                                {
                                                    File.Delete(filePath + fileNames[maskIndex][fileIndex]);
                                                }
                                            }
                                            else
                                                ThrowInvalidProcess(fileExtension, processName);
                                        }
                                    }
                                    break;

                                case "XmlLoadProcess":
                                    PrepareFiles(step, processName);
                                    for (int fileIndex = 0; fileIndex < fileCount; fileIndex++)
                                    {
                                        for (int maskIndex = 0; maskIndex < maskCount; maskIndex++)
                                        {
                                            if (fileExtension == ".xml")
                                            {
                                                if (isCycle)
                                                {
                                                    tableName = Path.GetFileNameWithoutExtension(fileNames[maskIndex][fileIndex]);
                                                }
                                                else
                                                    tableName = tableNames[maskIndex];

                                                // The whole file is parsed as XML, and its markup is
                                                // then passed to the procedure Base64-encoded,
                                                // together with the table name.
                                                XmlDocument doc = new XmlDocument();
                                                doc.Load(filePath + fileNames[maskIndex][fileIndex]);

                                                Hashtable parameters = new Hashtable();
                                                parameters.Add("TableName", tableName);
                                                parameters.Add("xml", Base64Helper.Encode(doc.InnerXml));
                                                DbHelper.ExecuteProcedure(procedureName, parameters);
                                                if (Convert.ToBoolean(scheduler.IsDelete))
                                                {
                                                    File.Delete(filePath + fileNames[maskIndex][fileIndex]);
                                                }
                                            }
                                            else
                                                ThrowInvalidProcess(fileExtension, processName);
                                        }
                                    }
                                    break;

                                case "CSVLoadProcess":
                                    PrepareFiles(step, processName);
                                    // CSV and XLS steps import nothing here; they only check the
                                    // extension and set up the source that PostProcess uses.
                                    if (fileExtension == ".csv")
                                    {
                                        TempFileSource by = new TempFileSource();
                                        by.DeleteExistingData = true;
                                        by.AutoParseFieldType = Convert.ToBoolean(scheduler.IsBulk);
                                        by.UserName = "dbo";
                                        by.FirstRowIsHeader = true;
                                        by.Encoding = encoding;
                                        // Replacing process.Data hands the source to PostProcess.
                                        // A later CSV or XLS step in the same job replaces it
                                        // again.
                                        process.Data = by;
                                        process.RequiresPostProcessing = true;
                                    }
                                    else
                                        ThrowInvalidProcess(fileExtension, processName);
                                    break;

                                case "XLSLoadProcess":
                                    PrepareFiles(step, processName);
                                    if (fileExtension == ".xls")
                                    {
                                        ExcelFileSource by = new ExcelFileSource();
                                        by.DeleteExistingData = true;
                                        by.AutoParseFieldType = Convert.ToBoolean(scheduler.IsBulk);
                                        by.UserName = "dbo";
                                        by.FirstRowIsHeader = true;
                                        by.Encoding = encoding;
                                        process.Data = by;
                                        process.RequiresPostProcessing = true;
                                    }
                                    else
                                        ThrowInvalidProcess(fileExtension, processName);
                                    break;

                                case "ExecStoredProcedureProcess":
                                    // This step does not call PrepareFiles, so the file fields
                                    // left by an earlier step stay as they were. Its script runs
                                    // without parameters.
                                    scheduler = (ACTION_SCHEDULER)operation;
                                    procedureName = Convert.ToString(scheduler.ScriptName);
                                    DbHelper.ExecuteProcedure(procedureName);
                                    break;

                                default:
                                    hasUnknownOperation = true;
                                    break;
                            }
                            // The flag is cleared after every step, whatever the operation.
                            process.InProgress = false;
                        }
                    }
                    if (hasUnknownOperation)
                    {
                        // Cancelling happens only after all steps have run, so the known steps
                        // before and after an unknown one are still executed.
                        job.Cancel();
                    }
                }

                // Reached also when process.Data is not a JOB; it is skipped when any step throws,
                // since the catch below takes over.
                base.Execute(process, output);
			}
			catch (System.Exception ex)
			{
				// The exception is logged with the process id and not rethrown, so a failing step
				// ends the remaining steps without failing the caller.
				Log.AddError("Ошибка выполнения действия JobSchedulerProcessHandler. \n\r" + ex.ToString(), process.Id, LogLevel.ERROR);
            }

		}

        public override void PostProcess(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput output)
        {
            // processName holds the last step's operation name as set in Execute, which decides
            // whether there is anything to finish here.
            string operation = processName;
            CancellationToken cancellationToken = default(CancellationToken);
            if (operation == "CSVLoadProcess" || operation == "XLSLoadProcess")
            {
                for (int i = 0; i < fileCount; i++)
                {
                    for (int j = 0; j < maskCount; j++)
                    {
                        if (isCycle)
                        {
                            tableName = Path.GetFileNameWithoutExtension(fileNames[j][i]);
                        }
                        else
                            tableName = tableNames[j];
                        // The loops walk every file and mask, but the source is taken once:
                        // process.Data is set to null right after, so later iterations find no
                        // source and do nothing.
                        LoadAttachmentsData data = process.Data as LoadAttachmentsData;
                        if (data != null)
                        {
                            process.Data = null;

                            // The import and the bulk copy share this transaction's connection;
                            // the cancellation token is the default one, so it never signals
                            // cancellation.
                            SqlTransaction transaction = ConnectionHelper.BeginTransaction(ref cancellationToken);
                            data.Transaction = transaction;
                            data.BulkCopy = ConnectionHelper.GetFastBulkCopy(ConnectionHelper.GetSqlConnection(transaction));

                            List<FileMapping> files = new List<FileMapping>();
                            // Only one file and table pair is mapped, using the same path
                            // concatenation as Execute.
                            files.Add(new FileMapping(filePath + fileNames[j][i], tableName));
                            data.Files = files;
                            TempFileInfo command = null;
                            // The command type follows the source type set in Execute: the
                            // temp-file command for CSV and the Excel command for XLS. Any other
                            // source type leaves command null and skips the import.
                            if (data is TempFileSource)
                            {
                                command = new TempFileDeleteCommand((TempFileSource)data);
                            }
                            else if (data is ExcelFileSource)
                            {
                                command = new ExcelImportCommand((ExcelFileSource)data);
                            }
                            if (command != null)
                            {
                                command.Execute();

                                Hashtable parameters = new Hashtable();
                                parameters.Add("TableName", tableName);
                                DbHelper.ExecuteProcedure(procedureName, parameters);
                                // The file path is read back from the mapping, and the file is
                                // deleted only if it still exists and the step's IsDelete flag is
                                // set.
                                if (File.Exists(data.Files[0].FilePath) && Convert.ToBoolean(scheduler.IsDelete))
                                {
                                    File.Delete(data.Files[0].FilePath);
                                }
                            }
                        }
                    }
                }
            }
            // Cleared even when nothing was imported.
            process.InProgress = false;
        }

        /// <summary>
        /// Fills the shared fields from the step's settings. It throws when no file mask is
        /// configured, so a file step needs at least one mask.
        /// </summary>
        private void PrepareFiles(JOB_STEP step, string operationName)
        {
            scheduler = (ACTION_SCHEDULER)step.Operation;
            // Default code page used when the step gives no encoding code, or a code with no case
            // below.
            encoding = Encoding.GetEncoding(866);
            procedureName = Convert.ToString(scheduler.ScriptName);
            sortMode = FileInfoComparer.SortMode.NameAsc;
            if (operationName != "ExecStoredProcedureProcess")
            {
                if (ValueHelper.IsNullOrEmpty(scheduler._File))
                    throw new Exception("Incorrect Process Name or File Name is null!");

                string masksText = Convert.ToString(scheduler._File);
                string tablesText = null;
                // Without configured table names, the mask list is split as the table list, so the
                // tables line up one-to-one with the masks.
                if (ValueHelper.IsNullOrEmpty(scheduler.SqlTableName))
                    tablesText = masksText;
                else
                    tablesText = Convert.ToString(scheduler.SqlTableName);
                string[] separators = new string[] { ";" };
                string[] masks = masksText.Split(separators, StringSplitOptions.RemoveEmptyEntries);
                string[] tables = tablesText.Split(separators, StringSplitOptions.RemoveEmptyEntries);
                tableNames = new string[masks.Length];

                // Only the first mask decides the extension that Execute checks, whatever the
                // other masks contain.
                fileExtension = Path.GetExtension(masks[0]);
                isCycle = Convert.ToBoolean(scheduler.Cycle);
                filePath = Convert.ToString(scheduler.FilePath);
                // The count is the smallest number of matches across all masks, e.g. masks with 5,
                // 3 and 7 files give 3. Only that many files per mask are processed, and file i of
                // every mask is handled together. Without cycling each mask keeps one file, so the
                // count is 1 at most.
                fileCount = isCycle ? GetMinFileCount(masks, filePath) : Math.Min(1, GetMinFileCount(masks, filePath));
                maskCount = masks.Length;
                if (!ValueHelper.IsNullOrEmpty(scheduler.chSortType))
                {
                    // The stored number is cast straight to SortMode in declaration order: 0 is
                    // NameAsc and 5 is FullNameDesc. A value outside that range makes every pair
                    // compare as equal, so the sorted order is unspecified.
                    sortMode = (FileInfoComparer.SortMode)Convert.ToInt32(scheduler.chSortType);
                }
                if (!ValueHelper.IsNullOrEmpty(scheduler.chEncoding))
                {
                    string code = scheduler.chEncoding.ToString();
                    // Codes 1, 2, 3, 4 and 6 pick a code page; code 5 or any other value keeps the
                    // default set above.
                    switch (code)
                    {

                        case "1":
                            encoding = Encoding.GetEncoding(1200);
                            break;
                        case "2":
                            encoding = Encoding.GetEncoding(65001);
                            break;
                        case "3":
                            encoding = Encoding.GetEncoding(1251);
                            break;
                        case "4":
                            encoding = Encoding.GetEncoding(1252);
                            break;
                        case "6":
                            encoding = Encoding.GetEncoding(28595);
                            break;
                    }

                }

                fileNames = new string[masks.Length][];
                DirectoryInfo directoryInfo = new DirectoryInfo(filePath);
                FileInfo[] files = null;
                int maskIndex = 0;
                int fileIndex = 0;
                foreach (string mask in masks)
                {

                    // An empty mask lists every file in the directory, the same way
                    // GetMinFileCount counts them, so the two agree.
                    if (!string.IsNullOrEmpty(mask))
                    {
                        files = directoryInfo.GetFiles(mask);
                    }
                    else
                    {
                        files = directoryInfo.GetFiles();
                    }
                    // Sorting decides which files come first, and so which ones fall within
                    // fileCount and which one is kept when cycling is off.
                    Array.Sort(files, new FileInfoComparer(sortMode));
                    if (isCycle)
                        fileNames[maskIndex] = new string[fileCount];
                    else
                    {
                        // Without cycling fileIndex is 0 here, so each mask gets a one-element
                        // array.
                        fileNames[maskIndex] = new string[fileIndex + 1];
                    }

                    // fileIndex lives outside this loop and is shared across masks; it advances
                    // together with index and is reset below.
                    for (int index = 0; index < files.Length; fileIndex++, index++)
                    {
                        string file = files[index].FullName;
                        // Logging is suppressed while each file is recorded and turned back on in
                        // the finally block, even when recording fails.
                        LogHelper.Suppress(true);
                        try
                        {
                            if (isCycle)
                            {
                                fileNames[maskIndex][fileIndex] = Path.GetFileName(file);
                                if (IsEmpty(tables))
                                {
                                    // With cycling, Execute and PostProcess name the table after
                                    // each file, so this entry is not used for naming there.
                                    tableNames[maskIndex] = fileNames[maskIndex][0];
                                }
                                else
                                {
                                    tableNames[maskIndex] = tables[maskIndex];
                                }
                            }
                            else
                            {
                                fileNames[maskIndex][fileIndex] = Path.GetFileName(file);
                                if (IsEmpty(tables))
                                {
                                    tableNames[maskIndex] = fileNames[maskIndex][fileIndex];
                                }
                                else
                                {
                                    tableNames[maskIndex] = tables[maskIndex];
                                }
                                // The break leaves the loop before its increment runs, so
                                // fileIndex stays 0 and only the first file in sort order is kept.
                                break;
                            }
                        }
                        catch (System.Exception ex)
                        {
                            try
                            {
                                // FullName is rooted, so Path.Combine returns file + ".log" and
                                // the error text is written next to the file. Processing then goes
                                // on with the next file.
                                File.WriteAllText(Path.Combine(filePath, file + ".log"), ex.ToString(), Encoding.Default);
                            }
                            catch (System.Exception ex2)
                            {
                                // If even the log file can't be written, the write error is
                                // wrapped with the file and operation name and thrown to Execute.
                                throw new System.Exception(file + "\n\t" + operationName, ex2);
                            }
                        }
                        finally
                        {
                            LogHelper.Suppress(false);
                        }
                    }
                    LogHelper.Suppress(false);
                    // In cycle mode the loop ends with fileIndex equal to files.Length, and this
                    // resets it to 0 before the next mask.
                    if (fileIndex == files.Length)
                    {
                        fileIndex = 0;
                    }

                    maskIndex++;

                }
            }
        }
		private static bool IsEmpty(string[] values)
		{
			// Null and zero-length arrays both count as empty.
			return values == null || values.Length < 1;
		}

        private static int GetMinFileCount(string[] masks, string path)
        {
            // Start value that any mask's match count replaces; e.g. masks matching 5, 3 and 7
            // files give 3.
            int minCount = 99999;
            DirectoryInfo directory = new DirectoryInfo(path);
            FileInfo[] fileInfo = null;
            foreach (string mask in masks)
            {

                // Same directory listing rules as PrepareFiles, so the minimum agrees with the
                // lists built there.
                if (!string.IsNullOrEmpty(mask))
                {
                    fileInfo = directory.GetFiles(mask);
                }
                else
                {
                    fileInfo = directory.GetFiles();
                }

                if (fileInfo.Length < minCount)
                {
                    minCount = fileInfo.Length;
                }

            }
            return minCount;
        }

		private void ThrowInvalidProcess(string extension, string name)
		{
            // Always throws; it is called where the operation's expected extension and the first
            // mask's extension disagree.
            throw new System.Exception(string.Format("Incorrect Process Name:{0}, or incorrect file Extension{1}", name, extension));
		}
        public JobSchedulerProcessHandler()
        {
            // The string fields start empty rather than null; fileNames, tableNames and scheduler
            // stay null until PrepareFiles runs.
            filePath = "";
            procedureName = "";
            processName = "";
            fileExtension = "";
            tableName = "";
        }

        /// <summary>
        /// Orders directory listings for PrepareFiles by name, extension or full path, either
        /// ascending or descending.
        /// </summary>
        private class FileInfoComparer : Comparer<FileInfo>
		{
            /// <summary>
            /// The order of these members matters, because the configured sort number is cast
            /// straight to this enum.
            /// </summary>
            public enum SortMode
            {
                NameAsc,
                NameDesc,
                ExtensionAsc,
                ExtensionDesc,
                FullNameAsc,
                FullNameDesc
            }

            private readonly SortMode mode;

			public FileInfoComparer(SortMode type)
			{
				mode = type;
			}
			public override int Compare(FileInfo first, FileInfo second)
			{
				switch (mode)
				{
					case SortMode.NameAsc:
						return CompareName(first, second, false);
					case SortMode.NameDesc:
						return CompareName(first, second, true);
					case SortMode.ExtensionAsc:
						return CompareExtension(first, second, false);
					case SortMode.ExtensionDesc:
						return CompareExtension(first, second, true);
					case SortMode.FullNameAsc:
						return CompareFullName(first, second, false);
					case SortMode.FullNameDesc:
						return CompareFullName(first, second, true);
					default:
						// Unknown modes treat all files as equal.
						return 0;
				}
			}
			/// <summary>
			/// Uses the culture-sensitive string.Compare and maps its result to -1, 0 or 1, with
			/// the sign reversed for descending order.
			/// </summary>
			private static int CompareName(FileInfo first, FileInfo second, bool desc)
			{
				if (string.Compare(first.Name, second.Name) > 0)
				{
					if (!desc)
						return 1;
					else
						return -1;
				}
				else if (string.Compare(first.Name, second.Name) < 0)
				{
					if (!desc)
						return -1;
					else
						return 1;
				}
				return 0;
			}
			/// <summary>
			/// Same mapping as CompareName, applied to the extension, e.g. ".csv" sorts before
			/// ".dbf" in ascending mode.
			/// </summary>
			private static int CompareExtension(FileInfo first, FileInfo second, bool desc)
			{
				if (string.Compare(first.Extension, second.Extension) > 0)
				{
					if (!desc)
						return 1;
					else
						return -1;
				}
				else if (string.Compare(first.Extension, second.Extension) < 0)
				{
					if (!desc)
						return -1;
					else
						return 1;
				}
				return 0;
			}
            private static int CompareFullName(FileInfo first, FileInfo second, bool desc)
            {
                // Returns the comparison result itself, negated for descending order, rather than
                // mapping it to -1, 0 or 1.
                if (!desc)
                    return string.Compare(first.FullName, second.FullName);
                else
                    return -string.Compare(first.FullName, second.FullName);
            }
        }
    }
}
