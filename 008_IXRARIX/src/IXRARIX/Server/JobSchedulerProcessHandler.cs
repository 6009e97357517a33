/*
 * Runs scheduled file-import jobs: for an ACTION_SCHEDULER object it fetches the job settings,
 * then picks a loader by the job's operation name. JobRunInfo turns the job's folder,
 * semicolon-separated file patterns, table names, encoding and sort order into a grid of file
 * names, and Iterate calls a per-file action over that grid. DBF and XML files are loaded and
 * passed to the job's stored procedure at once, and may be deleted afterwards. For CSV and XLS
 * files, load and procedure processes are added to the process's transaction process instead.
 * FilesComparer fixes the order of the files taken from each pattern, and any failure in Prepare
 * is written to the trace log and not rethrown.
 */
using GEst.Common;
using GEst.Expression;
using GEst.Processes;
using IXRARIX.Entities;
using IXRARIX.Entities.Common_Classes;
using IXRARIX.Processes.Load;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using RaldaVia.Common;
using RaldaVia.Common.Logging;
using RaldaVia.Entities;
using RaldaVia.Tools;

namespace IXRARIX.Server.Handlers
{
    /// <summary>
    /// обработчик для выполнения стандартных процессов загрузки
    /// </summary>
    class JobSchedulerProcessHandler : BaseHandler
    {
        /// <summary>
        /// ключ, определяющий что обработчик должен быть вызван 
        /// для процесса загрузки
        /// </summary>
        /// <returns></returns>
        public override List<ProcessKey> GetProcessKeys()
        {
            // Besides the plain process names, SCHEDULER_OPERATION_PROCESS is registered only for
            // the IES.ACTION_SCHEDULER object type.
            List<ProcessKey> result = base.GetProcessKeys();
            result.Add(new ProcessKey("JobSchedulerProcess"));
            result.Add(new ProcessKey("XmlLoadProcess"));
            result.Add(new ProcessKey("XLSLoadProcess"));
            result.Add(new ProcessKey("CSVLoadProcess"));
            result.Add(new ProcessKey("JobDBFLoadProcess"));
            result.Add(new ProcessKey("SCHEDULER_OPERATION_PROCESS", "IES.ACTION_SCHEDULER"));
            return result;
        }

        /// <summary>
        /// выполнение процесса
        /// </summary>
        /// <param name="process"></param>
        /// <param name="processOutput"></param>
        public override void Prepare(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
        {
            try
            {
                // Objects that are not schedulers skip straight to base.Prepare.
                object o = process.Object;
                ACTION_SCHEDULER scheduler = o as ACTION_SCHEDULER;
                if (scheduler != null)
                {
                    // fetch all attributes from ACTION_SCHEDULER and its parent object SCHEDULER_OPERATION
                    scheduler.FetchAttributes = new PathsCollection();
                    // The list covers every job setting that JobRunInfo.Create and the cases below
                    // read, plus the operation name used by the switch.
                    scheduler.FetchAttributes.Add(ACTION_SCHEDULER.siaScriptName);
                    scheduler.FetchAttributes.Add(ACTION_SCHEDULER.siaSqlTableName);
                    scheduler.FetchAttributes.Add(ACTION_SCHEDULER.siaFilePath);
                    scheduler.FetchAttributes.Add(ACTION_SCHEDULER.sia_File);
                    scheduler.FetchAttributes.Add(ACTION_SCHEDULER.sichEncoding);
                    scheduler.FetchAttributes.Add(ACTION_SCHEDULER.siaIsDelete);
                    scheduler.FetchAttributes.Add(ACTION_SCHEDULER.siaCycle);
                    scheduler.FetchAttributes.Add(ACTION_SCHEDULER.sichSortType);
                    scheduler.FetchAttributes.Add(ACTION_SCHEDULER.siaIsBulk);
                    scheduler.FetchAttributes.Add(SCHEDULER_OPERATION.siaName);
                    scheduler.Fetch();

                    // Dispatches on the fetched operation name; a name not listed loads nothing
                    // and goes on to base.Prepare.
                    switch (scheduler.Name.Value)
                    {
                        case "JobDBFLoadProcess":
                        {
                            JobRunInfo info = new JobRunInfo();
                            info.Create(scheduler);
                            // Every file must have the extension of the first pattern. The first
                            // mismatch throws through IException and ends the job there; files
                            // handled before it stay loaded, and stay deleted if IsDelete is set.
                            info.Iterate((info, i, j) => {
                                if (string.Equals(info.Extension, ".DBF", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    // In cycle mode each file loads into a table named after it,
                                    // so CLIENTS_01.DBF goes to CLIENTS_01; otherwise the
                                    // pattern's table is used. Iterate has already set the same
                                    // value.
                                    if (info.cycle) info.Table = System.IO.Path.GetFileNameWithoutExtension(info.FileName[i][j]);
                                    else info.Table = info.TableName[i];
                                    // The file's bytes go to the loader as they are; the job
                                    // encoding tells it how to read the text fields.
                                    byte[] data = System.IO.File.ReadAllBytes(info.Path + info.FileName[i][j]);
                                    // The load targets VCIMPORT with the job encoding, and the
                                    // stored procedure is called only after it returns, with the
                                    // table name as its only parameter.
                                    IXRARIX.Processes.Load.DBFLoadProcess.Run(data, "VCIMPORT", info.Table, true, info.enc, info.FileName[i][j]);
                                    Hashtable parameters = new Hashtable();
                                    parameters.Add("TableName", info.Table);
                                    ExecStoredProcedureProcess.Run(info.script, parameters);
                                    // Deletion happens only after both the load and the procedure
                                    // have returned, so a failure in either leaves the file in the
                                    // folder.
                                    if (info.acs.IsDelete.Value) System.IO.File.Delete(info.Path + info.FileName[i][j]);
                                }
                                else IException(info.Extension, scheduler.Name.Value);
                            });
                            
                        }
                            break;
                        case "XmlLoadProcess":
                            {
                                JobRunInfo info = new JobRunInfo();
                                info.Create(scheduler);
                                info.Iterate((info, i, j) => {
                                    if (string.Equals(info.Extension, ".XML", StringComparison.InvariantCultureIgnoreCase))
                                    {
                                        if (info.cycle) info.Table = System.IO.Path.GetFileNameWithoutExtension(info.FileName[i][j]);
                                        else info.Table = info.TableName[i];
                                        // The whole file is parsed, and its root element is passed
                                        // as text under the xml parameter next to TableName.
                                        XmlDocument xmlDocument = new XmlDocument();
                                        xmlDocument.Load(info.Path + info.FileName[i][j]);
                                        Hashtable parameters = new Hashtable();
                                        parameters.Add("TableName", info.Table);
                                        parameters.Add("xml", xmlDocument.DocumentElement.OuterXml);
                                        ExecStoredProcedureProcess.Run(info.script, parameters);
                                        if (info.acs.IsDelete.Value) System.IO.File.Delete(info.Path + info.FileName[i][j]);
                                    }
                                    else IException(info.Extension, scheduler.Name.Value);
                                });
                            break;
                        }
                        case "CSVLoadProcess":
                        {
                            // process.Object is cleared before files are queued; the scheduler is
                            // still reached through the local variable.
                            process.Object = null;

                            JobRunInfo info = new JobRunInfo();
                            info.Create(scheduler);
                            info.Iterate((info, i, j) => {
                                if (string.Equals(info.Extension, ".CSV", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    // Each file gets its own parameters: existing tables are
                                    // dropped, the first row gives column names, bulk mode follows
                                    // the job's IsBulk flag, and text is read with the job
                                    // encoding.
                                    CSVConverterParam param = new CSVConverterParam();
                                    param.DropExistingTables = true;
                                    param.IsBulkLoad = info.acs.IsBulk.Value;
                                    param.IsFirstRowAsColumnNames = true;
                                    param.DefaultEncoding = info.enc;

                                    // The load and the script are only created and added to the
                                    // transaction process, in that order, so for each file the
                                    // script is queued after its load.
                                    Process transact = process.GetTransactionProcess(true);
                                    FileToSQLItem fileToSQLItem =
                                            new FileToSQLItem(info.Path + info.FileName[i][j], info.Table, null);

                                    // IsDelete decides how the file is handed over: either as a
                                    // one-element list of (item, content) pairs with null content,
                                    // or through param.FilePaths with null as the second argument.
                                    // Unlike the DBF and XML cases, nothing here deletes the file.
                                    if (scheduler.IsDelete.Value)
                                    {
                                        IEnumerable<(FileToSQLItem item, byte[] content)> fileToSql =
                                            new List<(FileToSQLItem item, byte[] content)>()
                                            {
                                                        (fileToSQLItem, null)
                                            };

                                        transact.Add(CSVLoadProcess.Create(param,
                                            fileToSql
                                        ));
                                    }
                                    else
                                    {
                                        param.FilePaths = new List<FileToSQLItem>()
                                        {
                                                    fileToSQLItem
                                        };

                                        transact.Add(CSVLoadProcess.Create(param, null
                                        ));
                                    }

                                    // The script receives the same table name the file was queued
                                    // for.
                                    transact.Add(ExecStoredProcedureProcess.Create(info.script
                                        , new Hashtable() {
                                            { "TableName",info.Table}
                                        }));


                                }
                                else IException(info.Extension, scheduler.Name.Value);
                            });
                            break;
                        }
                        case "XLSLoadProcess":
                        {
                            // Mirrors the CSV case, using XLSConverterParam and XLSLoadProcess.
                            process.Object = null;
                            JobRunInfo info = new JobRunInfo();
                            info.Create(scheduler);

                                info.Iterate((info, i, j) => {
                                    if (string.Equals(info.Extension, ".XLS", StringComparison.InvariantCultureIgnoreCase))
                                    {

                                        XLSConverterParam param = new XLSConverterParam();
                                        param.DropExistingTables = true;
                                        param.IsBulkLoad = info.acs.IsBulk.Value;
                                        param.IsFirstRowAsColumnNames = true;
                                        param.DefaultEncoding = info.enc;

                                        Process transact = process.GetTransactionProcess(true);

                                        FileToSQLItem item = new FileToSQLItem(info.Path + info.FileName[i][j], info.Table, null);

                                        if (scheduler.IsDelete.Value)
                                        {
                                            IEnumerable<(FileToSQLItem item, byte[] content)> fileToSql =
                                                new List<(FileToSQLItem item, byte[] content)>()
                                                {
                                                (item, null)
                                                };

                                            transact.Add(XLSLoadProcess.Create(param, fileToSql));

                                        }
                                        else
                                        {
                                            param.FilePaths = new List<FileToSQLItem>()
                                            {
                                                item
                                            };

                                            transact.Add(XLSLoadProcess.Create(param, null
                                                ));
                                        }

                                    transact.Add(ExecStoredProcedureProcess.Create(info.script
                                        , new Hashtable() {
                                            { "TableName",info.Table}
                                        }));

                                }
                                    else IException(info.Extension, scheduler.Name.Value);
                                });
                            break;
                        }
                    }
                }
                // Reached only when nothing above threw.
                base.Prepare(process, processOutput);
            }
            catch (Exception ex)
            {
                // Errors, such as a missing file pattern or a wrong extension, are only traced at
                // error level under the process name. Prepare returns normally, so the caller is
                // not told of the failure.
                TraceWrapper.WriteLine("Ошибка выполнения действия "
                    + "JobSchedulerProcessHandler. \n\r" + ex.ToString(), process.Name, LogLevel.Error);
            }
        }

        public override void PostExecute(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
        {
            // Adds nothing to BaseHandler's post-execution.
            base.PostExecute(process, processOutput);
        }
        /// <summary>
        /// Always throws; it serves as the else branch of each per-file action.
        /// </summary>
        private void IException(string ext, string ProcessName)
        {
            throw new Exception($"Incorrect Process Name:{ProcessName}, or incorrect file Extension{ext}");
        }

        /// <summary>
        /// True for a null or zero-length array.
        /// </summary>
        private static bool IsNullOrEmpty(string[] StringArray)
        {
            if (StringArray == null || StringArray.Length < 1) return true;
            return false;
        }

        /// <summary>
        /// Returns the smallest number of files any pattern matches in the folder, where an empty
        /// pattern matches every file; patterns a*.dbf and b*.dbf with 3 and 5 matches give 3. The
        /// 99999 start is returned only for an empty array, and a missing folder makes GetFiles
        /// throw.
        /// </summary>
        private static int GetMinCount(string[] array, string Path)
        {
            int min = 99999;
            DirectoryInfo directory = new DirectoryInfo(Path);
            FileInfo[] files = null;
            foreach (string file in array)
            {
                if (!string.IsNullOrEmpty(file))
                {
                    files = directory.GetFiles(file);
                }
                else files = directory.GetFiles();

                if (files.Length < min) min = files.Length;
            }

            return min;
        }

        /// <summary>
        /// Holds one job's settings and file grid, filled by Create and read by Iterate and the
        /// per-file actions. FileName[i][j] is the j-th sorted file of pattern i, TableName[i] is
        /// the table for pattern i, Count is the number of patterns and length is the number of
        /// passes.
        /// </summary>
        class JobRunInfo//обмен инфой в цикле обработки
        {
            public string Path = "";
            public string script = "";
            public string Extension = "";
            public string[] TableName;
            public string[][] FileName;
            public ACTION_SCHEDULER acs;
            public int length = 0;
            public FilesComparer.CompareType SortType;
            /// <summary>
            /// In cycle mode every matched file is loaded, one table per file; otherwise only the
            /// first sorted file of each pattern is loaded.
            /// </summary>
            public bool cycle = false;
            /// <summary>
            /// Current target table, rewritten by Iterate before each action.
            /// </summary>
            public string Table = "";
            public int Count = 0;
            /// <summary>
            /// Stays CP866 unless the job names one of the handled code pages.
            /// </summary>
            public Encoding enc;
            public void Create(ACTION_SCHEDULER scheduler)
            {
                acs = scheduler;

                // These are the defaults kept when the job leaves Encoding or SortType null.
                enc = IesConst.Encoding.CP866;

                script = acs.ScriptName.Value;

                SortType = FilesComparer.CompareType.LastWriteAsc;
                // A job without a file pattern cannot run; the else branch throws.
                if (!acs._File.IsNull)
                {
                    string FileNamePattern = acs._File.Value;
                    string TableNamePattern = null;
                    // When SqlTableName is null the file patterns become the table-name list, so
                    // a*.dbf;b*.dbf gives the table names a*.dbf and b*.dbf.
                    if (acs.SqlTableName.IsNull)
                    {
                        TableNamePattern = FileNamePattern;
                    }
                    else
                        TableNamePattern = acs.SqlTableName.Value;

                    string[] _delimiter = new string[1] { ";" };
                    // Empty entries are dropped, so a;;b yields two patterns. At least one must
                    // remain, since PatternArray[0] is read next.
                    string[] PatternArray = FileNamePattern.Split(_delimiter, StringSplitOptions.RemoveEmptyEntries);
                    string[] MatchingTableArray = TableNamePattern.Split(_delimiter, StringSplitOptions.RemoveEmptyEntries);

                    TableName = new string[PatternArray.Length];
                    // Taken from the first pattern only and later required of every file; *.dbf
                    // gives .dbf.
                    Extension = System.IO.Path.GetExtension(PatternArray[0]);

                    cycle = acs.Cycle.Value;
                    Path = acs.FilePath.Value;
                    // Path must exist. DirectoryInfo.GetFiles throws for a missing folder, and the
                    // job fails.
                    // Outside cycle mode each pattern keeps one file, so there is one pass at most.
                    length = cycle ? GetMinCount(PatternArray, Path) : Math.Min(1, GetMinCount(PatternArray, Path));

                    // The number of patterns, which bounds the inner loop of Iterate.
                    Count = PatternArray.Length;


                    if (!acs.SortType.IsNull)
                    {
                        // The stored integer is cast straight to CompareType; a value outside 0 to
                        // 5 makes FilesComparer treat all files as equal.
                        SortType = (FilesComparer.CompareType)acs.SortType.Value;
                    }

                    if (!acs.Encoding.IsNull)
                    {
                        // Only the listed code pages change enc; any other value keeps CP866.
                        switch (acs.Encoding.Value)
                        {
                            case (int)Сodepages.UnicodeLittle:
                                enc = Encoding.GetEncoding(1200);
                                break;
                            case (int)Сodepages.Utf8:
                                enc = Encoding.UTF8;
                                break;
                            case (int)Сodepages.Windows1251:
                                enc = IesConst.Encoding.Windows1251;
                                break;
                            case (int)Сodepages.Windows1252:
                                enc = Encoding.GetEncoding(1252);
                                break;
                            case (int)Сodepages.Cyrillic:
                                enc = Encoding.GetEncoding(28595);
                                break;
                        }
                    }
                    // One row per pattern; each row's length is set in the loop below.
                    FileName = new string[PatternArray.Length][];


                    #region filling
                    DirectoryInfo d = new DirectoryInfo(Path);
                    FileInfo[] Files = null;
                    int i = 0;
                    int file = 0;
                    // i is the pattern index, and file is the next column to write. file is shared
                    // across patterns, so it must be back at 0 before each new pattern.
                    foreach (string repeat_pattern in PatternArray)
                    {
                        if (!string.IsNullOrEmpty(repeat_pattern))
                        {
                            Files = d.GetFiles(repeat_pattern);
                        }
                        else Files = d.GetFiles();
                        // Sorting decides which file comes first, and in cycle mode which file
                        // each pass j takes.
                        Array.Sort(Files, new FilesComparer(SortType));
                        // Cycle rows get length entries, one per pass; other rows get a single
                        // entry, as file is 0 here.
                        if (cycle)
                        {
                            FileName[i] = new string[length];
                        }
                        else
                        {
                            FileName[i] = new string[file + 1];
                        }
                        foreach (var files in Files)
                        {
                            string _files = files.Name;
                            try
                            {
                                // In cycle mode every matched file is recorded. Without a table
                                // list, the pattern's table becomes its first file name.
                                if (cycle)
                                {
                                    FileName[i][file] = System.IO.Path.GetFileName(_files);
                                    if (IsNullOrEmpty(MatchingTableArray))
                                    {
                                        TableName[i] = FileName[i][0];
                                    }
                                    else TableName[i] = MatchingTableArray[i];
                                }
                                else
                                {
                                    // Outside cycle mode the first sorted file is recorded and the
                                    // loop breaks before file++, so file stays 0.
                                    FileName[i][file] = System.IO.Path.GetFileName(_files);
                                    if (IsNullOrEmpty(MatchingTableArray))
                                    {
                                        TableName[i] = FileName[i][file];
                                    }
                                    else TableName[i] = MatchingTableArray[i];
                                    break;
                                }
                            }
                            catch (Exception _e)
                            {
                                // An exception while recording a name is written to <name>.log in
                                // Path with the default encoding, and the loop goes on. Only a
                                // failure to write that log is rethrown, carrying the file name
                                // and job name.
                                try
                                {
                                    System.IO.File.WriteAllText(System.IO.Path.Combine(Path, _files + ".log"), _e.ToString(), Encoding.Default);
                                }
                                catch (Exception _logError)
                                {
                                    throw new Exception(_files + "\n\t" + scheduler.Name.Value, _logError);
                                }
                            }
                            file++;
                        }
                        // After a full cycle-mode pass, file equals the number of matches and is
                        // reset for the next pattern; 3 files leave file at 3, then it returns to
                        // 0.
                        if (file == Files.Length) file = 0;
                        i++;
                    }
                    #endregion
                }
                else throw new Exception("Incorrect Process Name or File Name is null!");
            }
            /// <summary>
            /// Runs action once per pass and pattern, passes outermost, so patterns A and B with
            /// length 2 run in the order A0, B0, A1, B1. With length 0 the action never runs.
            /// </summary>
            public void Iterate(Action<JobRunInfo, int, int> action)
            {
                for (int j = 0; j < length; j++)
                {
                    for (int i = 0; i < Count; i++)
                    {
                        // Before each call Table is set to the file name without extension in
                        // cycle mode, else to the pattern's table.
                        if (cycle) Table = System.IO.Path.GetFileNameWithoutExtension(FileName[i][j]);
                        else Table = TableName[i];
                        action(this, i, j);
                    }
                }
            }
        }
        /// <summary>
        /// Orders files for JobRunInfo by last write time, creation time or name, ascending or
        /// descending as chosen at construction.
        /// </summary>
        class FilesComparer : Comparer<FileInfo>
        {

            public FilesComparer(CompareType type)
            {
                currentType = type;
            }

            private readonly CompareType currentType;

            /// <summary>
            /// An unknown CompareType returns 0, making every pair equal.
            /// </summary>
            public override int Compare(FileInfo x, FileInfo y)
            {
                switch (currentType)
                {
                    case CompareType.LastWriteAsc:
                        return LastWriteMethod(x, y, false);
                    case CompareType.LastWriteDesc:
                        return LastWriteMethod(x, y, true);
                    case CompareType.CreationDateAsc:
                        return CreationTimeMethod(x, y, false);
                    case CompareType.CreationDateDesc:
                        return CreationTimeMethod(x, y, true);
                    case CompareType.NameAsc:
                        return FilenameMethod(x, y, false);
                    case CompareType.NameDesc:
                        return FilenameMethod(x, y, true);
                    default:
                        return 0;
                }
            }

            /// <summary>
            /// Ascending puts older files first; isDesc swaps the signs so newer files come first.
            /// </summary>
            private static int LastWriteMethod(FileInfo x, FileInfo y, bool isDesc)
            {
                if (x.LastWriteTime > y.LastWriteTime)
                {
                    return isDesc ? -1 : 1;
                }
                else if (x.LastWriteTime < y.LastWriteTime)
                {
                    return isDesc ? 1 : -1;
                }
                else return 0;
            }

            /// <summary>
            /// Same ordering rule as LastWriteMethod, applied to creation time.
            /// </summary>
            private static int CreationTimeMethod(FileInfo x, FileInfo y, bool isDesc)
            {
                if (x.CreationTime > y.CreationTime)
                {
                    return isDesc ? -1 : 1;
                }
                else if (x.CreationTime < y.CreationTime)
                {
                    return isDesc ? 1 : -1;
                }
                else return 0;
            }

            /// <summary>
            /// Name order uses string.CompareTo, which is culture-sensitive; descending negates its
            /// result.
            /// </summary>
            private static int FilenameMethod(FileInfo x, FileInfo y, bool isDesc)
            {
                return isDesc ? -x.Name.CompareTo(y.Name) : x.Name.CompareTo(y.Name);
            }

            /// <summary>
            /// Values 0 to 5 must match the integers stored in the job's SortType, which Create
            /// casts directly.
            /// </summary>
            public enum CompareType
            {
                LastWriteAsc = 0,
                LastWriteDesc = 1,
                CreationDateAsc = 2,
                CreationDateDesc = 3,
                NameAsc = 4,
                NameDesc = 5
            }
        }
    }
}
