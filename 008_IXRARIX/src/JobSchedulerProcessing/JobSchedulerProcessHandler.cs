/*
 * Runs the steps of a scheduled job: for each step it reads the step's definition and picks a
 * branch by its process type, either importing files from a source folder into the database or
 * running a SQL command. SplitSAction fills the shared fields that HandleProcess and
 * ImportLoadedFiles read afterwards, so it must run for a step before their loops use them. These
 * fields are the source path, the file grid sFileNames (mask first, then file), the table names,
 * the mask extension, the counts, the encoding and the SQL command. DBF and XML files are loaded
 * directly in HandleProcess, and each load is followed by a call to the step's stored procedure
 * with the table name. CSV and XLS steps install a source process as the current action, and
 * ImportLoadedFiles later writes their files through a matching writer and calls the same
 * procedure. FileOrderComparer sets the order in which the files matched by one mask are taken.
 */
using System;
using System.IO;
using System.Xml;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;

using RaldaVia.Common;
using RaldaVia.Common.Logging;

namespace JobSchedulerProcessing
{
    internal partial class JobSchedulerProcessHandler : IProcessHandler
    {
        /// <summary>
        /// Starts the shared string fields as empty strings, so comparisons such as fileMask ==
        /// ".dbf" and path concatenation have a value before any step has been split.
        /// </summary>
        public JobSchedulerProcessHandler() 
        {
            sPath = "";
            sqlCommand = "";
            jobProcessType = "";
            fileMask = "";
            m_csFileName = "";
        }

        /// <summary>
        /// Every exception, including the ones SplitSAction and SetNotStandardAction throw, is
        /// caught at the end and logged at Error level with the process name. It is not rethrown,
        /// so a failing step also skips base.HandleProcess.
        /// </summary>
        public override void HandleProcess(Process process, ProcessOutput output)
        {
            try
            {
                if (process.CurrentAction is ScheduledJobProcess)
                {
                    var action = (ScheduledJobProcess)process.CurrentAction;
                    // Each run starts with a fresh message list for the scheduled action.
                    action.Messages = new MessageList();

                    // Ten condition groups are added before action.Load() is called. Nine name
                    // IES.ACTION_SCHEDULER columns reached through the steps and action relations,
                    // and the last names the operation number of RaldaVia.SCHEDULER_OPERATION.
                    action.Conditions.Add(new ConditionGroup(new Condition[] { ScheduledJobProcess.StepsRelation, JobStep.ActionRelation, new ContextKey("IES.ACTION_SCHEDULER"), JobParameterKind.SourceFileRowIdColumn }));
                    action.Conditions.Add(new ConditionGroup(new Condition[] { ScheduledJobProcess.StepsRelation, JobStep.ActionRelation, new ContextKey("IES.ACTION_SCHEDULER"), JobParameterKind.ActionSchedulerIdColumn }));
                    action.Conditions.Add(new ConditionGroup(new Condition[] { ScheduledJobProcess.StepsRelation, JobStep.ActionRelation, new ContextKey("IES.ACTION_SCHEDULER"), JobParameterKind.DateStartColumn }));
                    action.Conditions.Add(new ConditionGroup(new Condition[] { ScheduledJobProcess.StepsRelation, JobStep.ActionRelation, new ContextKey("IES.ACTION_SCHEDULER"), JobParameterKind.DateEndColumn }));
                    action.Conditions.Add(new ConditionGroup(new Condition[] { ScheduledJobProcess.StepsRelation, JobStep.ActionRelation, new ContextKey("IES.ACTION_SCHEDULER"), JobParameterKind.ResultCodeColumn }));
                    action.Conditions.Add(new ConditionGroup(new Condition[] { ScheduledJobProcess.StepsRelation, JobStep.ActionRelation, new ContextKey("IES.ACTION_SCHEDULER"), JobParameterKind.ResultColumn }));
                    action.Conditions.Add(new ConditionGroup(new Condition[] { ScheduledJobProcess.StepsRelation, JobStep.ActionRelation, new ContextKey("IES.ACTION_SCHEDULER"), JobParameterKind.FileNameColumn }));
                    action.Conditions.Add(new ConditionGroup(new Condition[] { ScheduledJobProcess.StepsRelation, JobStep.ActionRelation, new ContextKey("IES.ACTION_SCHEDULER"), JobParameterKind.SourcePathColumn }));
                    action.Conditions.Add(new ConditionGroup(new Condition[] { ScheduledJobProcess.StepsRelation, JobStep.ActionRelation, new ContextKey("IES.ACTION_SCHEDULER"), JobParameterKind.CommentsColumn }));
                    action.Conditions.Add(new ConditionGroup(new Condition[] { ScheduledJobProcess.StepsRelation, JobStep.ActionRelation, new ContextKey("RaldaVia.SCHEDULER_OPERATION"), JobProcessDefinition.OperationNoColumn }));

                    action.Load();

                    foreach (JobStep step in action.Entries)
                    {
                        JobProcessDefinition definition = step.Definition;
                        // jobProcessType is a shared field, so it keeps the type of the last step
                        // handled. ImportLoadedFiles uses it to decide whether there is anything
                        // to import.
                        jobProcessType = Convert.ToString(definition.ProcessType);
                        switch (jobProcessType)
                        {
                            case "JobDBFLoadProcess":
                                {
                                    SplitSAction(step, jobProcessType);
                                    // The outer loop walks file positions and the inner loop walks
                                    // masks, so files are taken interleaved. For example, two
                                    // masks with fileCount 2 load a0, b0, a1, b1. With no matching
                                    // file, fileCount is 0 and the extension check below never
                                    // runs.
                                    for (int x = 0; x < fileCount; x++)
                                    {
                                        for (int i = 0; i < maskCount; i++)
                                        {
                                            if (fileMask == ".dbf")
                                            {
                                                // In one-row mode the table name is the file name
                                                // without its extension. Otherwise it is the
                                                // AltFileName entry at the same mask position, or
                                                // the matched file name when that list is empty.
                                                if (bOneRow)
                                                {
                                                    m_csFileName = Path.GetFileNameWithoutExtension(sFileNames[i][x]);
                                                }
                                                else
                                                {
                                                    m_csFileName = altfile_Arr[i];
                                                }
                                                // The importer gets the raw file bytes, with
                                                // strEncoding for their text fields.
                                                Byte[] readbuffer = File.ReadAllBytes(sPath + sFileNames[i][x]);
                                                DbfImporter.Import(readbuffer, "VCIMPORT", m_csFileName, true, strEncoding, sFileNames[i][x]);

                                                Hashtable verifyparams = new Hashtable();
                                                verifyparams.Add("TableName", m_csFileName);
                                                // After each file, the step's stored procedure runs
                                                // with the table name as its TableName parameter.
                                                DataAccess.ExecuteProcedure(sqlCommand, verifyparams);

                                                // The source file is removed only when
                                                // DeleteAfterLoad converts to true. It is removed
                                                // after the procedure call, so a failing import or
                                                // procedure leaves the file in place.
                                                if (Convert.ToBoolean(jobParameters.DeleteAfterLoad))
                                                {
                                                    File.Delete(sPath + sFileNames[i][x]);
                                                }
                                            }
                                            else
                                            {
                                                SetNotStandardAction(fileMask, jobProcessType);
                                            }
                                        }
                                    }

                                    break;
                                }

                            case "XmlLoadProcess":
                                {
                                    SplitSAction(step, jobProcessType);
                                    for (int x = 0; x < fileCount; x++)
                                    {
                                        for (int i = 0; i < maskCount; i++)
                                        {
                                            if (fileMask == ".xml")
                                            {
                                                if (bOneRow)
                                                {
                                                    m_csFileName = Path.GetFileNameWithoutExtension(sFileNames[i][x]);
                                                }
                                                else
                                                {
                                                    m_csFileName = altfile_Arr[i];
                                                }
                                                XmlDocument document = new XmlDocument();
                                                // With no resolver, external resources that the
                                                // document references are not fetched while it
                                                // loads.
                                                document.XmlResolver = null;
                                                document.Load(sPath + sFileNames[i][x]);
                                                Hashtable verifyparams = new Hashtable();

                                                verifyparams.Add("TableName", m_csFileName);
                                                // The whole root element, as markup, goes to the
                                                // procedure together with the table name.
                                                verifyparams.Add("xml", document.DocumentElement.OuterXml);
                                                DataAccess.ExecuteProcedure(sqlCommand, verifyparams);

                                                if (Convert.ToBoolean(jobParameters.DeleteAfterLoad))
                                                {
                                                    File.Delete(sPath + sFileNames[i][x]);
                                                }
                                            }
                                            else
                                            {
                                                SetNotStandardAction(fileMask, jobProcessType);
                                            }
                                        }
                                    }

                                    break;
                                }

                            case "CSVLoadProcess":
                                {
                                    SplitSAction(step, jobProcessType);
                                    if (fileMask == ".csv")
                                    {
                                        // The CSV source is configured with its own transaction,
                                        // the dbo owner, the step's encoding and the file
                                        // existence check, and then installed as the current
                                        // action. The break inside the if leaves the switch, so
                                        // SetNotStandardAction is reached only for other
                                        // extensions.
                                        var processor = new CsvSourceProcess();
                                        processor.OwnTransaction = true;
                                        processor.CheckFileExists = Convert.ToBoolean(jobParameters.CheckFileExists);
                                        processor.Owner = "dbo";
                                        processor.IsPersistent = true;
                                        processor.Encoding = strEncoding;
                                        process.CurrentAction = processor;
                                        process.DoProcess(true);
                                        break;
                                    }
                                    SetNotStandardAction(fileMask, jobProcessType);
                                    break;
                                }

                            case "XLSLoadProcess":
                                {
                                    SplitSAction(step, jobProcessType);
                                    if (fileMask == ".xls")
                                    {
                                        // Set up the same way as the CSV branch, but with the XLS
                                        // source process.
                                        var processor = new XlsSourceProcess();
                                        processor.OwnTransaction = true;
                                        processor.CheckFileExists = Convert.ToBoolean(jobParameters.CheckFileExists);
                                        processor.Owner = "dbo";
                                        processor.IsPersistent = true;
                                        processor.Encoding = strEncoding;
                                        process.CurrentAction = processor;
                                        process.DoProcess(true);
                                        break;
                                    }
                                    SetNotStandardAction(fileMask, jobProcessType);
                                    break;
                                }

                            case "ExecStoredProcedureProcess":
                                // For this type SplitSAction only sets the parameters, encoding
                                // and SQL command, and scans no folder. The command text is then
                                // run as a non-query.
                                SplitSAction(step, jobProcessType);
                                sqlCommand = Convert.ToString(jobParameters.SqlCommand);
                                DataAccess.ExecuteNonQuery(sqlCommand);
                                break;

                            default:
                                // Within this method actionFinished is set only here, by a process
                                // type no case matches.
                                actionFinished = true;
                                break;

                        }
                        // Runs after every step, whichever branch it took.
                        process.DoProcessCustom(false);
                    }
                    // UpdateOperationInfo is called once after all steps, and only if the flag is
                    // set.
                    if (actionFinished)
                    {
                        action.UpdateOperationInfo();
                    }
                }
                base.HandleProcess(process, output);
            }
            catch (Exception ex)
            {
                Logger.Write("Ошибка выполнения действия JobSchedulerProcessHandler. \n\r" + ex.ToString(), process.Name, LogLevel.Error);
            }
        }

        /// <summary>
        /// Depends on the fields that the last SplitSAction call set: jobProcessType, fileCount,
        /// maskCount, bOneRow, sFileNames, altfile_Arr, sPath, sqlCommand and jobParameters. It
        /// does nothing but DoProcessCustom unless the last type was a CSV or XLS load.
        /// </summary>
        public override void ImportLoadedFiles(Process process, ProcessOutput output)
        {
            string processType = jobProcessType;

            if (processType == "CSVLoadProcess" || processType == "XLSLoadProcess")
            {
                for (int j = 0; j < fileCount; j++)
                {
                    for (int i = 0; i < maskCount; i++)
                    {
                        if (bOneRow)
                        {
                            m_csFileName = Path.GetFileNameWithoutExtension(sFileNames[i][j]);
                        }
                        else
                        {
                            m_csFileName = altfile_Arr[i];
                        }
                        // The current action is used only if it is a FileImportProcess, and it is
                        // cleared once taken.
                        var importProcess = process.CurrentAction as FileImportProcess;
                        if (importProcess != null) 
                        {
                            process.CurrentAction = null;
                            // The import runs inside a new SQL transaction, and its database comes
                            // from that transaction's connection.
                            SqlTransaction transaction = (SqlTransaction)DataAccess.BeginTransaction();
                            importProcess.Transaction = transaction;
                            importProcess.Database = DataAccess.GetDatabase(transaction.Connection);

                            string[] fileRow = sFileNames[i];
                            string fileName = null;
                            // If the row is null or has no entry at position j, fileName stays
                            // null and the entry gets sPath alone as its path.
                            if (fileRow != null && j < fileRow.Length)
                            {
                                fileName = fileRow[j];
                            }
                            importProcess.Files = new List<FileSourceEntry> { new FileSourceEntry(sPath + fileName, m_csFileName) };

                            ImportWriter writer = null;
                            // The writer is chosen by the runtime type. Any other
                            // FileImportProcess gets no writer and also skips the procedure call
                            // and the delete.
                            if (importProcess is CsvSourceProcess)
                            {
                                writer = new CsvImportWriter((CsvSourceProcess)importProcess);
                            }
                            else if (importProcess is XlsSourceProcess)
                            {
                                writer = new XlsImportWriter((XlsSourceProcess)importProcess);
                            }
                            if (writer != null)
                            {
                                writer.Write();
                                Hashtable verifyparams = new Hashtable();
                                verifyparams.Add("TableName", m_csFileName);
                                DataAccess.ExecuteProcedure(sqlCommand, verifyparams);
                                // The file is deleted only if it still exists and DeleteAfterLoad
                                // is true.
                                if (File.Exists(importProcess.Files[0].FilePath) && Convert.ToBoolean(jobParameters.DeleteAfterLoad))
                                {
                                    File.Delete(importProcess.Files[0].FilePath);
                                }
                            }
                        }
                    }                   
                }
            }
            process.DoProcessCustom(false);
        }

        /// <summary>
        /// Reads a step's parameters into the shared fields. The encoding defaults to code page 866
        /// and the sort to CreatedAscending until a parameter overrides them. Steps other than
        /// ExecStoredProcedureProcess need a FileName value; a DBNull FileName throws.
        /// </summary>
        private void SplitSAction(JobStep item, String processType)
        {
            jobParameters = (JobParameterKind)item.Definition;
            strEncoding = Encoding.GetEncoding(866);
            sqlCommand = Convert.ToString(jobParameters.SqlCommand);
            fileSortOrder = FileOrderComparer.FileSortOrder.CreatedAscending;
            if (processType != "ExecStoredProcedureProcess")
            {
                if (!Convert.IsDBNull(jobParameters.FileName))
                {
                    string file_arr = Convert.ToString(jobParameters.FileName);
                    string altfile_arr = null;
                    // When AltFileName is DBNull, the FileName list also serves as the list of
                    // table names.
                    if (Convert.IsDBNull(jobParameters.AltFileName))
                    {
                        altfile_arr = file_arr;
                    }
                    else
                    {
                        altfile_arr = Convert.ToString(jobParameters.AltFileName);
                    }
                    string[] del = { ";" };
                    // Both lists are split on ";" with empty entries removed, so "a.dbf;;b.dbf"
                    // gives two masks. An all-semicolon FileName gives an empty array, and arr[0]
                    // below then throws.
                    String[] arr = file_arr.Split(del, StringSplitOptions.RemoveEmptyEntries);
                    String[] arr2 = altfile_arr.Split(del, StringSplitOptions.RemoveEmptyEntries);
                    // One table name slot per mask, filled during the folder scan below.
                    altfile_Arr = new string[arr.Length];
                    // Only the extension of the first entry, trimmed, becomes fileMask.
                    // HandleProcess compares it to ".dbf", ".xml", ".csv" or ".xls" as a whole
                    // string, so a mask such as "*.dbf" runs the DBF load. Any other extension
                    // reaches SetNotStandardAction and throws.
                    fileMask = Path.GetExtension(arr[0].Trim());
                    bOneRow = Convert.ToBoolean(jobParameters.OneRow);
                    sPath = Convert.ToString(jobParameters.SourcePath);
                    // fileCount is the smallest number of matches over all masks, so the outer
                    // loops only reach as many files per mask as the sparsest mask has. For
                    // example, masks "a*.dbf;b*.dbf" matching 5 and 3 files give fileCount 3, and
                    // the last two "a" files are left for a later run. Outside one-row mode each
                    // mask keeps one file, so fileCount is 1 at most.
                    fileCount = bOneRow ? GetFileMinCountFromMaskArray(arr, sPath) : Math.Min(1, GetFileMinCountFromMaskArray(arr, sPath));
                    maskCount = arr.Length;

                    if (!Convert.IsDBNull(jobParameters.SortOrder))
                    {
                        // The stored integer is cast straight to the enum. A value outside the
                        // listed members makes the comparer return 0 for every pair.
                        fileSortOrder = (FileOrderComparer.FileSortOrder)Convert.ToInt32(jobParameters.SortOrder);
                    }

                    if (!Convert.IsDBNull(jobParameters.EncodingCode))
                    {
                        // Codes 1, 2, 3, 4 and 6 select other code pages. Any other code, such as
                        // "5", keeps the default set at the top.
                        switch (jobParameters.EncodingCode.ToString())
                        {
                            case "1":
                                strEncoding = Encoding.GetEncoding(1200);
                                break;
                            case "2":
                                strEncoding = Encoding.GetEncoding(65001);
                                break;
                            case "3":
                                strEncoding = Encoding.GetEncoding(1251);
                                break;
                            case "4":
                                strEncoding = Encoding.GetEncoding(1252);
                                break;
                            case "6":
                                strEncoding = Encoding.GetEncoding(28595);
                                break;
                        }
                    }

                    // sFileNames is a jagged array with one row per mask.
                    sFileNames = new string[arr.Length][];
                    DirectoryInfo di1 = new DirectoryInfo(sPath);
                    FileInfo[] aFiles = null;

                    int nFiles = 0;
                    int nFile = 0;
                    foreach (var mask in arr)
                    {
                        // Split removes empty entries, so an empty mask is listed only if the
                        // array has one; it then lists every file in the folder.
                        if (!string.IsNullOrEmpty(mask))
                        {
                            aFiles = di1.GetFiles(mask);
                        }
                        else
                        {
                            aFiles = di1.GetFiles();
                        }

                        // The sort decides which files fill the first positions of each row, and
                        // so which ones the loads take first.
                        Array.Sort(aFiles, new FileOrderComparer(fileSortOrder));

                        if (bOneRow)
                        {
                            // In one-row mode each row is sized to fileCount.
                            sFileNames[nFiles] = new string[fileCount];
                        }
                        else
                        {
                            // Outside one-row mode the loop below breaks before nFile is
                            // incremented, so nFile stays 0 and each row gets one slot holding the
                            // first sorted file.
                            sFileNames[nFiles] = new string[nFile + 1];
                        }

                        for (int k = 0; k < aFiles.Length; nFile++, k++)
                        {
                            string mostInfo = aFiles[k].Name;
                            // The busy state is set around each file and cleared in finally, and
                            // again after the loop, so it is cleared even when a mask matches
                            // nothing.
                            FileProcessingState.SetBusy(true);
                            try
                            {
                                if (bOneRow)
                                {
                                    sFileNames[nFiles][nFile] = string.Copy(mostInfo);
                                    if (IsNullOrEmpty(arr2))
                                    {
                                        // With an empty AltFileName list, the row's table name is
                                        // its first file name. Otherwise it is the AltFileName
                                        // entry at the mask's position.
                                        altfile_Arr[nFiles] = sFileNames[nFiles][0];
                                    }
                                    else
                                    {
                                        altfile_Arr[nFiles] = arr2[nFiles];
                                    }
                                }
                                else
                                {
                                    sFileNames[nFiles][nFile] = string.Copy(mostInfo);
                                    if (IsNullOrEmpty(arr2))
                                    {
                                        altfile_Arr[nFiles] = sFileNames[nFiles][nFile];
                                    }
                                    else
                                    {
                                        altfile_Arr[nFiles] = arr2[nFiles];
                                    }
                                    break;
                                }
                                continue;
                            }
                            catch (Exception ex)
                            {
                                try
                                {
                                    File.AppendAllText(Path.Combine(sPath, mostInfo + ".log"), ex.ToString(), Encoding.Default);
                                }
                                catch (Exception ogException)
                                {
                                    throw new Exception(mostInfo + "\n\t" + processType, ogException);
                                }
                                continue;
                            }
                            finally
                            {
                                FileProcessingState.SetBusy(false);
                            }
                        }
                        FileProcessingState.SetBusy(false);
                        // In one-row mode a full pass leaves nFile equal to the match count. For
                        // example, 3 files take nFile from 0 to 3, and it resets to 0 for the next
                        // mask's row.
                        if (nFile == aFiles.Length)
                        {
                            nFile = 0;
                        }
                        nFiles++;
                    }
                }
                else {
                    throw new Exception("Incorrect Process Name or File Name is null!");
                }
            }
        }

        /// <summary>
        /// True for a null array or one with no elements.
        /// </summary>
        private static bool IsNullOrEmpty(string[] array)
        {
            return ((array == null) || (array.Length < 1));
        }

        /// <summary>
        /// Counts the files each mask matches in the folder and returns the smallest count. For
        /// example, masks matching 4 and 0 files give 0, so no file is taken for any mask. The
        /// start value 99999 is replaced by the first mask's count, and it is returned as is for an
        /// empty mask list.
        /// </summary>
        private static int GetFileMinCountFromMaskArray(string[] files, string m_filesPath)
        {
            int min = 99999;
            DirectoryInfo di = new DirectoryInfo(m_filesPath);
            FileInfo[] aFiles = null;
            foreach (string mask in files)
            {
                if (!string.IsNullOrEmpty(mask))
                {
                    aFiles = di.GetFiles(mask);
                }
                else
                {
                    aFiles = di.GetFiles();
                }
                if (aFiles.Length < min)
                {
                    min = aFiles.Length;
                }
            }
            return min;
        }

        /// <summary>
        /// Always throws. The message lists the process type first and then the extension, and
        /// HandleProcess catches it and logs it.
        /// </summary>
        private void SetNotStandardAction(string proctype, string processtype)
        {
            throw new Exception(string.Format("Incorrect Process Name:{0}, or incorrect file Extension{1}", processtype, proctype));
        }

        private partial class FileOrderComparer : Comparer<FileInfo>
        {
            /// <summary>
            /// The sort kind is fixed when the comparer is built and used for every comparison.
            /// </summary>
            public FileOrderComparer(FileSortOrder type)
            {
                _assignmentFileSortType = type;
            }

            /// <summary>
            /// Maps each sort kind to a comparison by creation time, last write time or name. An
            /// unlisted kind compares every pair as equal, which leaves the order to Array.Sort.
            /// </summary>
            public override int Compare(FileInfo x, FileInfo y)
            {
                switch (_assignmentFileSortType)
                {
                    case FileSortOrder.CreatedAscending:
                        return CreateDateCompare(x, y, false);
                    case FileSortOrder.CreatedDescending:
                        return CreateDateCompare(x, y, true);
                    case FileSortOrder.ModifiedAscending:
                        return Modify_Date_comparer(x, y, false);
                    case FileSortOrder.ModifiedDescending:
                        return Modify_Date_comparer(x, y, true);
                    case FileSortOrder.NameAscending:
                        return Name_comparer(x, y, false);
                    case FileSortOrder.NameDescending:
                        return Name_comparer(x, y, true);
                    default:
                        return 0;
                }
            }

            /// <summary>
            /// Ascending puts older files first. The descending flag swaps the signs, and equal
            /// creation times give 0.
            /// </summary>
            private static int CreateDateCompare(FileInfo x, FileInfo y, bool descending)
            {
                if (x.CreationTime > y.CreationTime)
                {
                    if (!descending)
                    {
                        return 1;
                    }
                    return -1;
                }
                else if (x.CreationTime < y.CreationTime)
                {
                    if (!descending)
                    {
                        return -1;
                    }
                    return 1;
                }
                return 0;
            }

            /// <summary>
            /// The same sign rules as CreateDateCompare, applied to the last write time.
            /// </summary>
            private static int Modify_Date_comparer(FileInfo x, FileInfo y, bool descending)
            {
                if (x.LastWriteTime > y.LastWriteTime)
                {
                    if (!descending)
                    {
                        return 1;
                    }
                    return -1;
                }
                else if (x.LastWriteTime < y.LastWriteTime)
                {
                    if (!descending)
                    {
                        return -1;
                    }
                    return 1;
                }
                else
                {
                    return 0;
                }
            }

            /// <summary>
            /// string.Compare here is culture-sensitive and case-aware. Descending order negates
            /// the result instead of swapping the arguments.
            /// </summary>
            private static int Name_comparer(FileInfo x, FileInfo y, bool descending)
            {
                if (descending == false) { return string.Compare(x.Name, y.Name); }
                else { return -(string.Compare(x.Name, y.Name)); }
            }
        }
    }
}
