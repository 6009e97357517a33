/*
 * Runs scheduled file imports driven by an ACTION_SCHEDULER entity, which supplies a directory,
 * semicolon-separated file masks, optional table names, an encoding, a sort order and cycle,
 * delete and bulk flags. ExecuteProcess loads those attributes and builds an ImportContext. The
 * context scans the directory once per mask and sorts the matches with FileInfoComparer.
 * ForEachTarget then calls the handler for the process name once per mask in each round. DBF and
 * XML files are imported inline and passed to a stored procedure; CSV and XLS files instead get a
 * child process holding a load command and then a stored-procedure command.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using RaldaVia.Common;
using RaldaVia.Common.Logging;
using RaldaVia.Server.Maintance;
using RaldaVia.Tools;
using IXRARIX.Entities;


namespace SchedulerImport
{
    class SchedulerProcessHandler : ProcessCore.ProcessHandlerBase
    {

        /// <summary>
        /// Adds this handler's process names to the base list; only the last descriptor is
        /// registered with an entity name as its second argument, the others pass null.
        /// </summary>
        public override List<ProcessModel.ProcessDescriptor> GetProcesses()
        {
            List<ProcessModel.ProcessDescriptor> list = base.GetProcesses();
            list.Add(new ProcessModel.ProcessDescriptor("JobSchedulerProcess", null));
            list.Add(new ProcessModel.ProcessDescriptor("XmlLoadProcess", null));
            list.Add(new ProcessModel.ProcessDescriptor("XLSLoadProcess", null));
            list.Add(new ProcessModel.ProcessDescriptor("CSVLoadProcess", null));
            list.Add(new ProcessModel.ProcessDescriptor("JobDBFLoadProcess", null));
            list.Add(new ProcessModel.ProcessDescriptor("Execute_Job", null));
            list.Add(new ProcessModel.ProcessDescriptor("SCHEDULER_OPERATION_PROCESS", "IES.ACTION_SCHEDULER"));
            return list;
        }

        /// <summary>
        /// Only process objects that are ACTION_SCHEDULER entities get the import dispatch;
        /// anything else, and any action name not matched by the switch, goes straight on to the
        /// base handler.
        /// </summary>
        public override void ExecuteProcess(Process process, ProcessOutput processOutput)
        {
            try
            {
                // An exception from Initialize or from any handler ends all remaining targets,
                // skips base.ExecuteProcess and is only written to the server log by the catch
                // below.
                object processAction = process.GetProcessObject();
                ACTION_SCHEDULER actionScheduler = processAction as ACTION_SCHEDULER;
                if (actionScheduler != null)
                {
                    // Configure starts from an empty attribute list, so only the attributes added
                    // below are fetched by Refresh; Refresh must come after the adds, because
                    // every later read of Name, File, Cycle, IsDelete and the rest depends on it.
                    actionScheduler.Configure(new AttributeList());
                    actionScheduler.Attributes.Add(ACTION_SCHEDULER.siaScriptName);
                    actionScheduler.Attributes.Add(ACTION_SCHEDULER.siaSqlTableName);
                    actionScheduler.Attributes.Add(ACTION_SCHEDULER.siaFilePath);
                    actionScheduler.Attributes.Add(ACTION_SCHEDULER.sia_File);
                    actionScheduler.Attributes.Add(ACTION_SCHEDULER.sichEncoding);
                    actionScheduler.Attributes.Add(ACTION_SCHEDULER.siaIsDelete);
                    actionScheduler.Attributes.Add(ACTION_SCHEDULER.siaCycle);
                    actionScheduler.Attributes.Add(ACTION_SCHEDULER.sichSortType);
                    actionScheduler.Attributes.Add(ACTION_SCHEDULER.siaIsBulk);
                    actionScheduler.Attributes.Add(RaldaVia.Entities.SCHEDULER_OPERATION.siaName);
                    actionScheduler.Refresh();
                    // The action's Name, not process.Name, chooses the format handler; each case
                    // builds a fresh context so masks and files are rescanned on every run.
                    switch (actionScheduler.Name.ToString())
                    {
                        case "JobDBFLoadProcess":
                        {
                            ImportContext context = new ImportContext();
                            context.Initialize(actionScheduler);
                            context.ForEachTarget((target, maskIndex, fileIndex) => ImportDbfFile(target, maskIndex, fileIndex, actionScheduler));
                            break;
                        }
                        case "XmlLoadProcess":
                        {
                            ImportContext context = new ImportContext();
                            context.Initialize(actionScheduler);
                            context.ForEachTarget((target, maskIndex, fileIndex) => ImportXmlFile(target, maskIndex, fileIndex, actionScheduler));
                            break;
                        }
                        case "CSVLoadProcess":
                        {
                            // The CSV and XLS branches clear the process arguments before creating
                            // child processes from it; the DBF and XML branches leave them
                            // untouched.
                            process.Arguments = null;
                            ImportContext context = new ImportContext();
                            context.Initialize(actionScheduler);
                            context.ForEachTarget((target, maskIndex, fileIndex) => ImportCsvFile(target, maskIndex, fileIndex, actionScheduler, process));
                            break;
                        }
                        case "XLSLoadProcess":
                        {
                            process.Arguments = null;
                            ImportContext context = new ImportContext();
                            context.Initialize(actionScheduler);
                            context.ForEachTarget((target, maskIndex, fileIndex) => ImportXlsFile(target, maskIndex, fileIndex, actionScheduler, process));
                            break;
                        }
                    }
                }

                base.ExecuteProcess(process, processOutput);
            }
            catch (Exception e)
            {
                // The message text is kept as it stands and gets the exception message appended;
                // the stack trace is not logged.
                Kernel.VCServer.WriteMessageLog("Ошибка выполнения действия JobSchedulerProcessHandler. \n\r" + e.Message, process.Name, LogLevel.Error);
            }
        }
        
        
        public override void CompleteProcess(Process process, ProcessOutput processOutput)
        {
            base.CompleteProcess(process, processOutput);
        }

        /// <summary>
        /// A null array and a zero-length array are both treated as empty.
        /// </summary>
        private static bool IsEmpty(string[] filename)
        {
            if (filename != null)
            {
                return filename.Length < 1;
            }

            return true;
        }

        /// <summary>
        /// Returns the smallest number of files matched by any one mask, with an empty mask
        /// matching every file in the directory; 99999 is only the starting value, replaced by the
        /// first mask's count.
        /// </summary>
        private static int GetMinFileCount(string[] filename, string path)
        {
            int result = 99999;
            DirectoryInfo directoryInfo = new DirectoryInfo(path);
            FileInfo[] array = null;
            string[] array2 = filename;
            foreach (string text2 in array2)
            {
                if (!string.IsNullOrEmpty(text2))
                {
                    array = directoryInfo.GetFiles(text2);
                }
                else
                {
                    array = directoryInfo.GetFiles();
                }

                if (array.Length < result)
                {
                    result = array.Length;
                }
            }

            return result;
        }

        /// <summary>
        /// The message names both the process and the extension, because one check covers both
        /// causes: a handler reached with the wrong extension, or an action name paired with masks
        /// of another format.
        /// </summary>
        private void ThrowIncorrectProcess(string extension, string processName)
        {
            throw new Exception(string.Format("Incorrect Process Name:{0}, or incorrect file Extension{1}", processName, extension));
        }

        /// <summary>
        /// The extension was taken from the first mask alone and is compared case-sensitively, so a
        /// first mask ending in ".DBF" makes this handler throw.
        /// </summary>
        private void ImportDbfFile(ImportContext context, int maskIndex, int fileIndex, ACTION_SCHEDULER actionScheduler)
        {
            if (context.Extension == ".dbf")
            {
                // ForEachTarget already set TableName the same way just before this call, so these
                // assignments give the same result.
                if (context.IsCycle)
                {
                    context.TableName = Path.GetFileNameWithoutExtension(context.FileNames[maskIndex][fileIndex]);
                }
                else
                {
                    context.TableName = context.TableNames[maskIndex];
                }

                // The file's bytes go to the DBF import as they are, with the encoding of its text
                // fields.
                DbfImporter.Import(File.ReadAllBytes(context.DirectoryPath + context.FileNames[maskIndex][fileIndex]), "VCIMPORT", context.TableName, true, context.FileEncoding, context.FileNames[maskIndex][fileIndex]);

                // The stored procedure runs only after the import has returned; if either one
                // throws, the file is not deleted and stays for the next run.
                Hashtable parameters = new Hashtable();
                parameters.Add("TableName", context.TableName);
                Kernel.VCServer.ExecuteStoredProcedure(context.ScriptName, parameters);
                // This reads IsDelete from the context's action, which is the same object as
                // actionScheduler.
                if (Convert.ToBoolean(context.SchedulerAction.IsDelete))
                {
                    File.Delete(context.DirectoryPath + context.FileNames[maskIndex][fileIndex]);
                }
            }
            else
            {
                ThrowIncorrectProcess(context.Extension, actionScheduler.Name.ToString());
            }
        }

        private void ImportXmlFile(ImportContext context, int maskIndex, int fileIndex, ACTION_SCHEDULER actionScheduler)
        {
            // Same flow as the DBF handler, except that the whole file is parsed and passed to the
            // procedure, not loaded into a table first.
            if (context.Extension == ".xml")
            {
                if (context.IsCycle)
                {
                    context.TableName = Path.GetFileNameWithoutExtension(context.FileNames[maskIndex][fileIndex]);
                }
                else
                {
                    context.TableName = context.TableNames[maskIndex];
                }

                XmlDocument document = new XmlDocument();
                // With no resolver, references to external DTDs or entities in the file are not
                // fetched while it loads.
                document.XmlResolver = null;
                document.Load(context.DirectoryPath + context.FileNames[maskIndex][fileIndex]);
                Hashtable parameters = new Hashtable();
                parameters.Add("TableName", context.TableName);
                // The procedure receives the root element's markup as text under "xml", next to
                // the table name.
                parameters.Add("xml", document.DocumentElement.OuterXml);
                Kernel.VCServer.ExecuteStoredProcedure(context.ScriptName, parameters);
                if (Convert.ToBoolean(context.SchedulerAction.IsDelete))
                {
                    File.Delete(context.DirectoryPath + context.FileNames[maskIndex][fileIndex]);
                }
            }
            else
            {
                ThrowIncorrectProcess(context.Extension, actionScheduler.Name.ToString());
            }
        }

        private void ImportCsvFile(ImportContext context, int maskIndex, int fileIndex, ACTION_SCHEDULER actionScheduler, Process process)
        {
            // Unlike DBF and XML, nothing is imported here; two commands are queued on a new child
            // process, the load first and then the stored procedure for the same table.
            if (context.Extension == ".csv")
            {
                ImportRequest request = new ImportRequest();
                request.FirstRowIsHeader = true;
                // TableName comes from ForEachTarget, because this handler does not set it itself.
                request.UseBulkInsert = Convert.ToBoolean(context.SchedulerAction.IsBulk);
                request.CreateTable = true;
                request.Encoding = context.FileEncoding;
                Process childProcess = process.CreateChildProcess(true);
                SourceFileMapping source = new SourceFileMapping(context.DirectoryPath + context.FileNames[maskIndex][fileIndex], context.TableName);
                // With IsDelete set, the mapping goes to CreateLoadCommand as a pair with a null
                // byte array; otherwise it is placed on SourceFiles and the command is built from
                // null.
                if (Convert.ToBoolean(actionScheduler.IsDelete))
                {
                    IEnumerable<(SourceFileMapping, byte[])> files = new List<(SourceFileMapping, byte[])> { (source, null) };
                    childProcess.AddCommand(request.CreateLoadCommand(files));
                }
                else
                {
                    request.SourceFiles = new List<SourceFileMapping> { source };
                    childProcess.AddCommand(request.CreateLoadCommand(null));
                }

                Hashtable parameters = new Hashtable();
                parameters.Add("TableName", context.TableName);
                childProcess.AddCommand(Kernel.VCServer.CreateStoredProcedureCommand(context.ScriptName, parameters));
                return;
            }

            ThrowIncorrectProcess(context.Extension, actionScheduler.Name.ToString());
        }

        private void ImportXlsFile(ImportContext context, int maskIndex, int fileIndex, ACTION_SCHEDULER actionScheduler, Process process)
        {
            // Same as the CSV handler apart from the request type and the ".xls" extension check;
            // ".xlsx" does not match.
            if (context.Extension == ".xls")
            {
                XlsImportRequest request = new XlsImportRequest();
                request.FirstRowIsHeader = true;
                request.UseBulkInsert = Convert.ToBoolean(context.SchedulerAction.IsBulk);
                request.CreateTable = true;
                request.Encoding = context.FileEncoding;
                Process childProcess = process.CreateChildProcess(true);
                SourceFileMapping source = new SourceFileMapping(context.DirectoryPath + context.FileNames[maskIndex][fileIndex], context.TableName);
                if (Convert.ToBoolean(actionScheduler.IsDelete))
                {
                    IEnumerable<(SourceFileMapping, byte[])> files = new List<(SourceFileMapping, byte[])> { (source, null) };
                    childProcess.AddCommand(request.CreateLoadCommand(files));
                }
                else
                {
                    request.SourceFiles = new List<SourceFileMapping> { source };
                    childProcess.AddCommand(request.CreateLoadCommand(null));
                }

                Hashtable parameters = new Hashtable();
                parameters.Add("TableName", context.TableName);
                childProcess.AddCommand(Kernel.VCServer.CreateStoredProcedureCommand(context.ScriptName, parameters));
                return;
            }

            ThrowIncorrectProcess(context.Extension, actionScheduler.Name.ToString());
        }

        /// <summary>
        /// Orders directory entries for Initialize; the sort type stored on the action is cast to
        /// this enum by position, so 0 is ByCreationTime and 5 is ByNameDescending.
        /// </summary>
        private class FileInfoComparer : Comparer<FileInfo>
        {
            public enum OptionSortType
            {
                ByCreationTime,
                ByCreationTimeDescending,
                ByAccessTime,
                ByAccessTimeDescending,
                ByName,
                ByNameDescending
            }

            /// <summary>
            /// Set once in the constructor, so a single comparer instance always sorts the same
            /// way.
            /// </summary>
            private readonly OptionSortType _typeDataSorting;

            public FileInfoComparer(OptionSortType typeDataSorting)
            {
                _typeDataSorting = typeDataSorting;
            }

            public override int Compare(FileInfo x, FileInfo y)
            {
                switch (_typeDataSorting)
                {
                    case OptionSortType.ByCreationTime:
                        return CompareByCreationTime(x, y);
                    case OptionSortType.ByCreationTimeDescending:
                        return CompareByCreationTime(x, y, reverse: true);
                    case OptionSortType.ByAccessTime:
                        return CompareByAccessTime(x, y);
                    case OptionSortType.ByAccessTimeDescending:
                        return CompareByAccessTime(x, y, reverse: true);
                    case OptionSortType.ByName:
                        return CompareByName(x, y);
                    case OptionSortType.ByNameDescending:
                        return CompareByName(x, y, reverse: true);
                    // A sort type outside 0 to 5 makes every pair compare equal, so Array.Sort
                    // gives no defined order.
                    default:
                        return 0;
                }
            }

            /// <summary>
            /// Earlier creation times sort first unless reverse is set; files with the same
            /// timestamp compare as 0, and their relative order is not fixed by Array.Sort.
            /// </summary>
            private static int CompareByCreationTime(FileInfo fi1, FileInfo fi2, bool reverse = false)
            {
                if (fi1.CreationTime > fi2.CreationTime)
                {
                    if (!reverse)
                    {
                        return 1;
                    }

                    return -1;
                }

                if (fi1.CreationTime < fi2.CreationTime)
                {
                    if (!reverse)
                    {
                        return -1;
                    }

                    return 1;
                }

                return 0;
            }

            private static int CompareByAccessTime(FileInfo x, FileInfo y, bool reverse = false)
            {
                if (x.LastAccessTime > y.LastAccessTime)
                {
                    if (!reverse)
                    {
                        return 1;
                    }

                    return -1;
                }

                if (x.LastAccessTime < y.LastAccessTime)
                {
                    if (!reverse)
                    {
                        return -1;
                    }

                    return 1;
                }

                return 0;
            }

            /// <summary>
            /// Uses culture-sensitive string.Compare, so "a.csv" before "b.csv" gives a negative
            /// result and comes first, while the descending form negates it and puts "b.csv" first.
            /// </summary>
            private static int CompareByName(FileInfo x, FileInfo y, bool reverse = false)
            {
                if (!reverse)
                {
                    return string.Compare(x.Name, y.Name);
                }

                return -string.Compare(x.Name, y.Name);
            }
        }

        /// <summary>
        /// Holds one run's settings and scanned file names, plus TableName, which ForEachTarget
        /// changes for every target before calling the handler.
        /// </summary>
        private class ImportContext
        {
            public string DirectoryPath = "";
            public string ScriptName = "";
            public string[] TableNames;
            public string Extension = "";
            /// <summary>
            /// Indexed as [mask][round]: one row for each mask, holding FileCount names in cycle
            /// mode and one name otherwise.
            /// </summary>
            public string[][] FileNames;
            public bool IsCycle;
            public FileInfoComparer.OptionSortType SortOrder;
            public int MaskCount;
            public ACTION_SCHEDULER SchedulerAction;
            public Encoding FileEncoding;
            public int FileCount;
            public string TableName = "";

            /// <summary>
            /// Must run before ForEachTarget, which relies on FileCount, MaskCount, FileNames and
            /// TableNames filled here.
            /// </summary>
            public void Initialize(ACTION_SCHEDULER action)
            {
                SchedulerAction = action;
                // Code page 866 and creation-time order are the defaults; they change only when
                // the action sets Encoding or SortType.
                FileEncoding = Encoding.GetEncoding(866);
                ScriptName = SchedulerAction.ScriptName.ToString();
                SortOrder = FileInfoComparer.OptionSortType.ByCreationTime;
                if (SchedulerAction.File.IsNull())
                {
                    throw new Exception("Incorrect Process Name or File Name is null!");
                }

                string fileMasks = SchedulerAction.File.ToString();
                string tableNames = null;
                // Without SqlTableName the mask string itself is split as the table list, so in
                // non-cycle mode a mask such as "orders.dbf" becomes its own table name.
                if (SchedulerAction.SqlTableName.IsNull())
                {
                    tableNames = fileMasks;
                }
                else
                {
                    tableNames = SchedulerAction.SqlTableName.ToString();
                }

                string[] separator = new string[] { ";" };
                // Empty pieces are dropped, so "a.dbf;;b.dbf" gives two masks; if File holds only
                // separators, masks[0] throws.
                string[] masks = fileMasks.Split(separator, StringSplitOptions.RemoveEmptyEntries);
                string[] tables = tableNames.Split(separator, StringSplitOptions.RemoveEmptyEntries);
                TableNames = new string[masks.Length];
                Extension = Path.GetExtension(masks[0]);
                IsCycle = Convert.ToBoolean(SchedulerAction.Cycle);
                DirectoryPath = SchedulerAction.FilePath.ToString();
                // FileCount is the smallest match count across all masks, so with masks matching 5
                // and 3 files only 3 rounds run and the extra files of the first mask stay
                // untouched until a later run. Outside cycle mode each mask keeps one file, so
                // there is one round at most.
                FileCount = IsCycle ? GetMinFileCount(masks, DirectoryPath) : Math.Min(1, GetMinFileCount(masks, DirectoryPath));
                MaskCount = masks.Length;
                if (!SchedulerAction.SortType.IsNull())
                {
                    SortOrder = (FileInfoComparer.OptionSortType)Convert.ToInt32(SchedulerAction.SortType);
                }

                if (!SchedulerAction.Encoding.IsNull())
                {
                    // Encoding values 1, 2, 3, 4 and 6 select code pages 1200, 65001, 1251, 1252
                    // and 28595; any other value keeps code page 866.
                    switch (Convert.ToInt32(SchedulerAction.Encoding))
                    {
                        case 1:
                            FileEncoding = Encoding.GetEncoding(1200);
                            break;
                        case 2:
                            FileEncoding = Encoding.GetEncoding(65001);
                            break;
                        case 3:
                            FileEncoding = Encoding.GetEncoding(1251);
                            break;
                        case 4:
                            FileEncoding = Encoding.GetEncoding(1252);
                            break;
                        case 6:
                            FileEncoding = Encoding.GetEncoding(28595);
                            break;
                    }
                }

                FileNames = new string[masks.Length][];
                DirectoryInfo directory = new DirectoryInfo(DirectoryPath);
                FileInfo[] files = null;
                int maskIndex = 0;
                int fileIndex = 0;
                foreach (string mask in masks)
                {
                    if (!string.IsNullOrEmpty(mask))
                    {
                        files = directory.GetFiles(mask);
                    }
                    else
                    {
                        files = directory.GetFiles();
                    }

                    // Sorting happens before names are taken, so in non-cycle mode the sort type
                    // decides which single file of each mask is imported, such as the oldest one
                    // under ByCreationTime.
                    Array.Sort(files, new FileInfoComparer(SortOrder));
                    if (IsCycle)
                    {
                        // Each mask's row is sized to FileCount, the smallest match count, so with
                        // masks matching 5 and 3 files the rows hold 3 names each.
                        FileNames[maskIndex] = new string[FileCount];
                    }
                    else
                    {
                        // fileIndex is still 0 here when the previous mask's first file was taken
                        // without error, because the break below skips the increment, so the row
                        // gets one slot.
                        FileNames[maskIndex] = new string[fileIndex + 1];
                    }

                    foreach (FileInfo file in files)
                    {
                        string fileName = file.Name;
                        try
                        {
                            if (IsCycle)
                            {
                                FileNames[maskIndex][fileIndex] = Path.GetFileName(fileName);
                                // In cycle mode TableNames is filled but not read, because
                                // ForEachTarget and the handlers take the table name from each
                                // file name.
                                if (IsEmpty(tables))
                                {
                                    TableNames[maskIndex] = FileNames[maskIndex][0];
                                }
                                else
                                {
                                    TableNames[maskIndex] = tables[maskIndex];
                                }
                            }
                            else
                            {
                                FileNames[maskIndex][fileIndex] = Path.GetFileName(fileName);
                                if (IsEmpty(tables))
                                {
                                    TableNames[maskIndex] = FileNames[maskIndex][fileIndex];
                                }
                                else
                                {
                                    TableNames[maskIndex] = tables[maskIndex];
                                }

                                // The first file in sorted order is the only one taken for this
                                // mask in non-cycle mode.
                                break;
                            }
                        }
                        catch (Exception e)
                        {
                            try
                            {
                                File.AppendAllText(Path.Combine(DirectoryPath, fileName + ".log"), e.Message, Encoding.Default);
                            }
                            catch (Exception logException)
                            {
                                throw new Exception(string.Concat(fileName, "\n\t", action.Name.ToString()), logException);
                            }
                        }

                        fileIndex++;
                    }

                    // In cycle mode, after every file of a mask has been counted, fileIndex equals
                    // the match count and starts again at 0 for the next mask's row.
                    if (fileIndex == files.Length)
                    {
                        fileIndex = 0;
                    }

                    maskIndex++;
                }
            }

            /// <summary>
            /// The outer loop runs over rounds and the inner loop over masks, so with masks A and B
            /// and FileCount 2 the order is A0, B0, A1, B1; a FileCount of 0 calls the handler no
            /// times.
            /// </summary>
            public void ForEachTarget(Action<ImportContext, int, int> handler)
            {
                for (int fileIndex = 0; fileIndex < FileCount; fileIndex++)
                {
                    for (int maskIndex = 0; maskIndex < MaskCount; maskIndex++)
                    {
                        // Cycle mode names the table after the file without its extension, for
                        // example "sales_01.dbf" becomes "sales_01"; otherwise the per-mask name
                        // from Initialize is used.
                        if (IsCycle)
                        {
                            TableName = Path.GetFileNameWithoutExtension(FileNames[maskIndex][fileIndex]);
                        }
                        else
                        {
                            TableName = TableNames[maskIndex];
                        }

                        handler(this, maskIndex, fileIndex);
                    }
                }
            }
        }
    }
    
 }
