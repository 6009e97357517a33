/*
 * Loads sets of XML files from a folder tree into WELTELIN database tables, then marks the
 * matching version record as loaded. ExecuteLoad works only for the LoadGARFIAS step. It sorts
 * each *.xml file into one of thirteen groups by a key found in its path. LoadFiles then either
 * bulk copies each group straight into its target table, or stages it in a temp table inside the
 * current transaction and merges it in. CreateReader supplies per-group column mappings and
 * readers, BuildColumnList and BuildMergeSql derive SQL from stored table structure, and a file
 * counter shared by reference drives progress.
 */
using WELTELIN.Entities._102_WELTELIN.Enums;
using WELTELIN.Entities._102_WELTELIN.Interfaces;
using WELTELIN.Server._102_WELTELIN.Processing;
using GEst.Common;
using GEst.Entities._42_System;
using GEst.Entities._42_System.Enums;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Threading;
using System.Xml;
using RaldaVia.Common;
using RaldaVia.Common.InOut;
using RaldaVia.Common.Logging;
using RaldaVia.SDProcessing.Processing;
using RaldaVia.SDProcessing.References;

namespace WeltelinImport
{
    /// <summary>
    /// Step handler for the import process. Of the steps it registers, only LoadGARFIAS does any
    /// work in ExecuteLoad; every other step returns at once.
    /// </summary>
    internal class WeltelinImportTask : EventHandlerBase
    {
        /// <summary>
        /// Fixed list of five table names, filled once by the static constructor before any
        /// instance is created.
        /// </summary>
        private static readonly List<string> XmlTableNames;

        static WeltelinImportTask()
        {
            WeltelinImportTask.XmlTableNames = new List<string>((IEnumerable<string>)new string[5]
            {
        "NORMDOC",
        "STEAD",
        "HOUSE",
        "ROOM",
        "ADDROBJ"
            });
        }

        /// <summary>
        /// Keeps the base class's steps first and appends three more subscriptions after them.
        /// ExecuteLoad in this class reacts only to the one named LoadGARFIAS.
        /// </summary>
        public override List<EventSubscription> CreateSteps()
        {
            List<EventSubscription> processRequests = base.CreateSteps();
            processRequests.Add(new EventSubscription("LoadWELTELINFiles", null));
            processRequests.Add(new EventSubscription("LoadGARFIAS", null));
            processRequests.Add(new EventSubscription("WeltelinVersionsUpdate", null));
            return processRequests;
        }

        /// <summary>
        /// Marks the version named by the VersionId argument as loaded. It fetches the record,
        /// loads the four properties it is about to set, then sets the loaded flag, load type, time
        /// and user, clears IsLoading and commits the record's session. ExecuteLoad calls it only
        /// after LoadFiles returns without throwing, so a failed load leaves these fields as this
        /// method found them.
        /// </summary>
        private void UpdateVersionInfo(RaldaVia.Common.Process process)
        {
            WeltelinVersionInfo versionInfo = WeltelinVersionInfo.Get(process.GetArgument("VersionId"), null);
            // Unboxing cast: a missing or non-bool IsFull argument throws here before anything is
            // changed.
            bool isFull = (bool)process.GetArgument("IsFull");
            WeltelinVersionInfo weltelinVersionInfo = versionInfo;
            PathList paths = new PathList();
            paths.Add(new GEst.Expression.Path(WeltelinVersionInfo.LoadedProperty));
            paths.Add(new GEst.Expression.Path(WeltelinVersionInfo.LoadTypeProperty));
            paths.Add(new GEst.Expression.Path(WeltelinVersionInfo.LoadDateProperty));
            paths.Add(new GEst.Expression.Path(WeltelinVersionInfo.LoadedByProperty));
            weltelinVersionInfo.LoadProperties(paths);
            versionInfo.IsLoading = false;
            versionInfo.Loaded.Value = true;
            // LoadType records 0 for a full load and 1 for an incremental one, mirroring the mode
            // LoadFiles ran in.
            versionInfo.LoadType.Value = isFull ? 0 : 1;
            // DateTime.Now is local server time, not UTC.
            versionInfo.LoadDate.Value = DateTime.Now;
            versionInfo.LoadedBy = SessionContext.GetCurrentUser();
            versionInfo.Session.Commit();
        }

        /// <summary>
        /// Returns the folder that holds the import files. ParamZip may hold either zip bytes or a
        /// path. Bytes are extracted into UnpackFolder\VersionId, and ParamZip is replaced by that
        /// path, so a later call takes the string branch and returns the same folder without
        /// extracting again. Any other value, null included, yields null.
        /// </summary>
        private string UnpackArchive(RaldaVia.Common.Process process)
        {
            object obj = process.GetParameter("ParamZip");
            if (obj is byte[] bytes)
            {
                using (MemoryStream memoryStream = new MemoryStream(bytes))
                {
                    using (ZipArchive source = new ZipArchive((Stream)memoryStream, ZipArchiveMode.Read))
                    {
                        // Example: UnpackFolder "Imp" and VersionId 42 give "Imp\42". A null
                        // UnpackFolder gives "\42", because Concat treats null as empty.
                        string str = string.Concat(process.GetParameter("UnpackFolder") as string, string.Format("\\{0}", process.GetParameter("VersionId")));
                        // ExtractToDirectory creates the folder if needed but throws IOException
                        // when a file it would write already exists, so extracting twice into the
                        // same version folder fails.
                        source.ExtractToDirectory(str);
                        process.SetParameter("ParamZip", str);
                        return str;
                    }
                }
            }
            return obj as string;
        }

        /// <summary>
        /// Entry point for every step, but it does work only for LoadGARFIAS. It gathers all *.xml
        /// files under filePath, searching recursively, into the groups from CreateFileGroups. It
        /// then loads them in full or incremental mode and updates the version record.
        /// </summary>
        public override void ExecuteLoad(RaldaVia.Common.Process process, ProcessOutput p)
        {
            if (process.StepName != "LoadGARFIAS")
                return;
            // filePath must name an existing folder; Directory.GetFiles throws for a missing
            // folder or a null path.
            string path = process.GetParameter("filePath") as string;
            Dictionary<string, List<string>> objectFiles = this.CreateFileGroups();
            string[] files = Directory.GetFiles(path, "*.xml", SearchOption.AllDirectories);
            Decimal cnt = new Decimal();
            // Each file goes to the first key, in the order CreateFileGroups inserted them, that
            // occurs anywhere in its full path. Longer keys precede their prefixes, so a path
            // containing _ADDR_OBJ_PARAMS lands in that group and not in _ADDR_OBJ, which it also
            // contains. Changing that order, or enumerating keys in another order, would misfile
            // such files. Files matching no key are skipped and not counted.
            foreach (string str in files)
            {
                foreach (KeyValuePair<string, List<string>> keyValuePair in objectFiles)
                {
                    if (str.Contains(keyValuePair.Key))
                    {
                        keyValuePair.Value.Add(str);
                        // cnt ends as the number of files that will be loaded and becomes the
                        // progress denominator. BulkLoadFiles only divides by it for a file that
                        // was counted, so it is at least 1 whenever a division happens.
                        ++cnt;
                        break;
                    }
                }
            }
            // Incremental mode means "not full". A missing IsFull parameter makes the unboxing
            // cast throw before any file is read.
            bool flag = !(bool)process.GetParameter("IsFull");
            this.LoadFiles(process, objectFiles, cnt, flag);
            // Reached only if every group loaded, since LoadFiles rethrows on the first failure.
            this.UpdateVersionInfo(process);
        }

        /// <summary>
        /// Loads the groups one after another in dictionary order, reporting 0% at the start and
        /// 100% with the total elapsed time at the end. num counts files across all groups and is
        /// passed by reference into each call, so the percentage keeps rising from group to group
        /// instead of restarting at zero.
        /// </summary>
        private void LoadFiles(
          RaldaVia.Common.Process process,
          Dictionary<string, List<string>> objectFiles,
          decimal cnt,
          bool isIncrement = false)
        {
            process.SetProgress(0, "Загрузка ГАР ФИАС...");
            Stopwatch stopwatch = Stopwatch.StartNew();
            int num = 0;
            foreach (KeyValuePair<string, List<string>> keyValuePair in objectFiles)
            {
                // The first failing group stops the whole load, and groups after it are not
                // attempted. The full exception text goes to the log, and a new exception carrying
                // only the original message after a fixed prefix is thrown.
                try
                {
                    if (isIncrement)
                    {
                        this.MergeFiles(keyValuePair, process, cnt, ref num);
                    }
                    else
                    {
                        // Full loads write straight into the target, e.g. key _ADDR_OBJ gives
                        // [WELTELIN].[T_ADDR_OBJ], with no transaction passed.
                        string tableName = string.Concat("[WELTELIN].[T", keyValuePair.Key, "]");
                        this.BulkLoadFiles(keyValuePair, tableName, process, cnt, ref num, null);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Write(ex.ToString(), "LoadWELTELIN", LogLevel.Error);
                    throw new Exception(string.Concat("При загрузке справочников ФИАС произошла ошибка: ", ex.Message));
                }
            }
            stopwatch.Stop();
            // Elapsed is formatted as days, then hours:minutes; for example, 1 h 5 min gives "0
            // 01:05".
            process.SetProgress(100, string.Format("Готово! Общее время загрузки: {0:d\\ hh\\:mm}", (object)stopwatch.Elapsed));
            // Blocks for 1.5 s after the 100% report, so that message stays the latest one before
            // ExecuteLoad moves on to UpdateVersionInfo.
            Thread.Sleep(1500);
        }

        /// <summary>
        /// Without a transaction, the copy opens its own connection from the configured connection
        /// string. With one, it reuses the transaction's connection and enlists in it. The merge
        /// path writes into a #temp table that exists only on the connection that created it, and
        /// the later UPDATE and INSERT must see those uncommitted rows. TableLock requests a
        /// table-level lock for the copy instead of row locks.
        /// </summary>
        private SqlBulkCopy CreateBulkCopy(SqlTransaction sqlTransaction_0)
        {
            if (sqlTransaction_0 == null)
                return new SqlBulkCopy(SettingsManager.GetConnectionString(), SqlBulkCopyOptions.TableLock);
            return new SqlBulkCopy(sqlTransaction_0.Connection, SqlBulkCopyOptions.TableLock, sqlTransaction_0);
        }

        /// <summary>
        /// Streams every file of one group into tableName, each through its own FileStream, XML
        /// reader and SqlBulkCopy. All files of the group share one ImportContext for progress
        /// reports. transaction is null for full loads and the ambient transaction for merges.
        /// </summary>
        private void BulkLoadFiles(
          KeyValuePair<string, List<string>> file,
          string tableName,
          RaldaVia.Common.Process process, decimal cnt,
          ref int num,
          SqlTransaction transaction = null)
        {
            ImportContext context = new ImportContext();
            context.Process2 = process;
            using (List<string>.Enumerator enumerator = file.Value.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    FileImportState state = new FileImportState();
                    state.Context = context;
                    state.FilePath = enumerator.Current;
                    using (FileStream fileStream = new FileStream(state.FilePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        using (XmlTextReader input = new XmlTextReader((Stream)fileStream))
                        {
                            // With no resolver, the reader does not fetch external DTDs or
                            // entities referenced from the XML.
                            input.XmlResolver = null;
                            using (SqlBulkCopy sqlBulkCopy = this.CreateBulkCopy(transaction))
                            {
                                // Timeout is in seconds per WriteToServer call, so one large file
                                // must finish within 100 s.
                                sqlBulkCopy.BulkCopyTimeout = 100;
                                // Rows are sent to the server in batches of 10000.
                                sqlBulkCopy.BatchSize = 10000;
                                // Percent is fixed when the file starts and uses the count before
                                // the increment. With cnt 40, the third file (num 2) shows 200/40
                                // = 5%. ToInt32 truncates, so with cnt 3 the second file shows
                                // 33%. The value stays put while the file is copied.
                                state.Percent = Decimal.ToInt32(Decimal.Divide(new Decimal(num++ * 100), cnt));
                                state.Stopwatch2 = Stopwatch.StartNew();
                                // SqlRowsCopied fires after every 1000 rows, independently of the
                                // batch size.
                                sqlBulkCopy.NotifyAfter = 1000;
                                // The handler is bound to this file's own state, so each progress
                                // message carries this file's path, stopwatch and fixed percent.
                                sqlBulkCopy.SqlRowsCopied += new SqlRowsCopiedEventHandler(state.OnRowsCopied);
                                // CreateReader must run before WriteToServer, because it fills the
                                // column mappings that tell the copy which reader ordinal goes to
                                // which destination column.
                                WeltelinXmlReader dataReader = CreateReader(file.Key, sqlBulkCopy, input);
                                sqlBulkCopy.DestinationTableName = tableName;
                                sqlBulkCopy.WriteToServer(dataReader);
                                state.Stopwatch2.Stop();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Incremental load of one group, all inside the ambient transaction from
        /// TransactionManager. It creates a #temp table shaped from the stored table structure and
        /// bulk copies the group's files into it on the same connection. It then updates matching
        /// rows of the target and inserts missing ones. Nothing here commits the transaction. A
        /// null current transaction makes the Connection access below throw.
        /// </summary>
        private void MergeFiles(KeyValuePair<string, List<string>> project, RaldaVia.Common.Process process, decimal position, ref int i)
        {
            CancellationToken token1 = default(CancellationToken);
            SqlTransaction sqlTransaction = (SqlTransaction)TransactionManager.GetCurrentTransaction(ref token1);
            string str1 = string.Concat("[WELTELIN].[T", project.Key, "]");
            // _OBJECT_LEVELS rows are keyed by LEVEL, since its reader mapping has no ID column;
            // every other group is keyed by ID. This column carries the clustered index and is the
            // join key of the merge.
            string str2 = project.Key == "_OBJECT_LEVELS" ? "LEVEL" : "ID";
            // The temp name replaces the leading underscore with #: _ADDR_OBJ becomes #ADDR_OBJ,
            // from which BuildColumnList reads the structure of WELTELIN.ADDR_OBJ.
            string str3 = "#" + project.Key.Substring(1);
            using (IDbCommand sqlCommand = SettingsManager.GetDbProviderFactory().CreateCommand())
            {
                sqlCommand.Connection = sqlTransaction.Connection;
                sqlCommand.Transaction = sqlTransaction;
                // Column list type 2 yields definitions such as [NAME] varchar(1000). The
                // clustered index on the key column serves both the UPDATE join and the NOT EXISTS
                // lookup of the merge.
                sqlCommand.CommandText = string.Join("", "CREATE TABLE ", str3, "(", this.BuildColumnList(str3, 2), ");\r\n                    CREATE CLUSTERED INDEX CIX_ID ON ", str3, " (", str2, ")");
                sqlCommand.ExecuteNonQuery();
            }
            this.BulkLoadFiles(project, str3, process, position, ref i, sqlTransaction);
            using (IDbCommand sqlCommand = SettingsManager.GetDbProviderFactory().CreateCommand())
            {
                sqlCommand.Connection = sqlTransaction.Connection;
                sqlCommand.Transaction = sqlTransaction;
                sqlCommand.CommandText = this.BuildMergeSql(str1, str3, str2, false);
                // 10000 seconds for the UPDATE and INSERT; the CREATE TABLE command above keeps
                // the provider's default timeout.
                sqlCommand.CommandTimeout = 10000;
                sqlCommand.Parameters.Clear();
                sqlCommand.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Builds an empty file list per key, in a fixed order that ExecuteLoad's substring
        /// matching depends on. _ADDR_OBJ and _HOUSES come after the longer keys that contain them.
        /// Every key is also a case in CreateReader and the suffix of its target table name.
        /// </summary>
        private Dictionary<string, List<string>> CreateFileGroups()
        {
            List<string> stringList = new List<string>(13);
            stringList.Add("_ADDR_OBJ_DIVISION");
            stringList.Add("_ADDR_OBJ_PARAMS");
            stringList.Add("_ADDR_OBJ_TYPES");
            stringList.Add("_ADDR_OBJ");
            stringList.Add("_ADM_HIERARCHY");
            stringList.Add("_HOUSES_PARAMS");
            stringList.Add("_ADDHOUSE_TYPES");
            stringList.Add("_HOUSE_TYPES");
            stringList.Add("_HOUSES");
            stringList.Add("_MUN_HIERARCHY");
            stringList.Add("_OBJECT_LEVELS");
            stringList.Add("_OPERATION_TYPES");
            stringList.Add("_PARAM_TYPES");
            Dictionary<string, List<string>> dictionary = new Dictionary<string, List<string>>();
            foreach (string key in stringList)
                dictionary.Add(key, new List<string>());
            return dictionary;
        }

        /// <summary>
        /// Returns two statements run as one command. First, an UPDATE of target rows (projectId)
        /// from temp rows (tableName) that share the key column id. Second, an INSERT of temp rows
        /// whose key is absent from the target. Updating first avoids rewriting the rows the INSERT
        /// adds. Target rows without a temp counterpart stay as they are, and nothing is deleted.
        /// SELECT * has no column list, so the temp columns must line up with the target's by
        /// position and type. If the temp table holds one key twice, the UPDATE uses one of the
        /// rows and the INSERT adds both.
        /// </summary>
        private string BuildMergeSql(string projectId, string tableName, string id, bool blIsPerFull = false)
        {
            return string.Join("", "UPDATE t\r\n                        SET ", this.BuildColumnList(tableName, 1), "\r\n                        FROM ", projectId, " t INNER JOIN ", tableName, " s\r\n                        ON t.", id, " = s.", id, ";\r\n                        INSERT INTO ", projectId, "\r\n                        SELECT * FROM ", tableName, " s\r\n                        WHERE NOT EXISTS (SELECT * FROM ", projectId, " t WHERE t.", id, " = s.", id, ")");
        }

        /// <summary>
        /// Builds a comma-separated column fragment from the table structure of the temp table's
        /// name with its first character dropped and "WELTELIN." prefixed, e.g. "#ADDR_OBJ" becomes
        /// "WELTELIN.ADDR_OBJ". Type 1 gives "t.[X] = s.[X]" assignments for the UPDATE, type 2 gives
        /// "[X] sqltype" definitions for CREATE TABLE; any other type yields an empty string.
        /// </summary>
        private string BuildColumnList(string tableId, int type)
        {
            tableId = string.Concat("WELTELIN.", tableId.Substring(1));
            TableStructure tableStructure = TableStructure.Get(tableId);
            List<string> values = new List<string>();
            foreach (ColumnInfo column in tableStructure.Columns)
            {
                // Columns with a default value or identity are left out of both lists, so the temp
                // table has no such columns and the UPDATE never assigns them.
                if (!column.HaveDefaultValue && !column.IsIdentity)
                {
                    switch (type)
                    {
                        case 1:
                            // Key and unique-key columns are left out of the SET list; the join in
                            // BuildMergeSql matches on the key, so assigning it would change
                            // nothing.
                            if (!column.IsPrimaryKey && !column.IsUniqueKey)
                            {
                                values.Add(string.Format("t.[{0}] = s.[{0}]", (object)column.ColumnSystemId));
                                continue;
                            }
                            continue;
                        case 2:
                            string str;
                            // Five data types map to fixed SQL types; for example, a String column
                            // NAME gives "[NAME] varchar(1000)". Any other type falls back to
                            // ToSQLTypeName applied to the type's name.
                            if (!new Dictionary<DataType, string>(5)
                            {
                                {
                                    DataType.Integer,
                                    "int"
                                },
                                {
                                    DataType.Long,
                                    "bigint"
                                },
                                {
                                    DataType.String,
                                    "varchar(1000)"
                                },
                                {
                                    DataType.Guid,
                                    "uniqueidentifier"
                                },
                                {
                                    DataType.Boolean,
                                    "bit"
                                }
                            }.TryGetValue(column.ColumnType, out str))
                                str = column.ColumnType.ToString().ToSQLTypeName();
                            values.Add(string.Format("[{0}] {1}", (object)column.ColumnSystemId, (object)str));
                            continue;
                        default:
                            continue;
                    }
                }
            }
            // Returns an empty string when no column qualifies for the requested type.
            return string.Join(",", values);
        }

        /// <summary>
        /// Registers the column mappings for one group on the bulk copy and returns the matching
        /// reader over the XML. Each mapping sends a reader ordinal to a destination column by
        /// name, so the ordinals must follow the column order the returned reader yields. All
        /// thirteen keys from CreateFileGroups have a case. Any other key throws
        /// NotSupportedException before any mapping is added.
        /// </summary>
        private static WeltelinXmlReader CreateReader(
          string fileName,
          SqlBulkCopy Sbc,
          XmlTextReader reader)
        {
            switch (fileName)
            {
                case "_ADDR_OBJ_DIVISION":
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(0, "ID"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(1, "PARENTID"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(2, "CHILDID"));
                    return new AddrObjDivisionMap(reader);
                case "_ADDR_OBJ_PARAMS":
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(0, "ID"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(1, "OBJECTID"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(2, "TYPEID"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(3, "VALUE"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(4, "UPDATEDATE"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(5, "STARTDATE"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(6, "ENDDATE"));
                    return new AddrObjParamsMap(reader);
                case "_ADDR_OBJ_TYPES":
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(0, "ID"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(1, "LEVEL"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(2, "NAME"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(3, "SHORTNAME"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(4, "DESC"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(5, "UPDATEDATE"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(6, "STARTDATE"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(7, "ENDDATE"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(8, "ISACTIVE"));
                    return new AddrObjTypesMap(reader);
                case "_ADDR_OBJ":
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(0, "ID"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(1, "OBJECTID"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(2, "OBJECTGUID"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(3, "NAME"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(4, "TYPENAME"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(5, "LEVEL"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(6, "OPERTYPEID"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(7, "UPDATEDATE"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(8, "STARTDATE"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(9, "ENDDATE"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(10, "ISACTUAL"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(11, "ISACTIVE"));
                    return new AddrObjMap(reader);
                case "_ADM_HIERARCHY":
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(0, "ID"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(1, "OBJECTID"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(2, "PARENTOBJID"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(3, "REGIONCODE"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(4, "AREACODE"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(5, "CITYCODE"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(6, "PLACECODE"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(7, "PLANCODE"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(8, "STREETCODE"));
                    return new AdmHierarchyMap(reader);
                case "_HOUSES_PARAMS":
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(0, "ID"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(1, "OBJECTID"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(2, "TYPEID"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(3, "VALUE"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(4, "UPDATEDATE"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(5, "STARTDATE"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(6, "ENDDATE"));
                    // _HOUSES_PARAMS uses the same seven mappings and the same reader type as
                    // _ADDR_OBJ_PARAMS; only the destination table differs.
                    return new AddrObjParamsMap(reader);
                case "_ADDHOUSE_TYPES":
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(0, "ID"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(1, "NAME"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(2, "SHORTNAME"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(3, "DESC"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(4, "ISACTIVE"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(5, "UPDATEDATE"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(6, "STARTDATE"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(7, "ENDDATE"));
                    return new AddHouseTypesMap(reader);
                case "_HOUSE_TYPES":
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(0, "ID"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(1, "NAME"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(2, "SHORTNAME"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(3, "DESC"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(4, "ISACTIVE"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(5, "UPDATEDATE"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(6, "STARTDATE"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(7, "ENDDATE"));
                    return new HouseTypesMap(reader);
                case "_HOUSES":
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(0, "ID"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(1, "OBJECTID"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(2, "OBJECTGUID"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(3, "HOUSENUM"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(4, "ADDNUM1"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(5, "ADDNUM2"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(6, "HOUSETYPE"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(7, "ADDTYPE1"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(8, "ADDTYPE2"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(9, "OPERTYPEID"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(10, "UPDATEDATE"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(11, "STARTDATE"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(12, "ENDDATE"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(13, "ISACTUAL"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(14, "ISACTIVE"));
                    return new HousesMap(reader);
                case "_MUN_HIERARCHY":
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(0, "ID"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(1, "OBJECTID"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(2, "PARENTOBJID"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(3, "OKTMO"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(4, "UPDATEDATE"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(5, "STARTDATE"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(6, "ENDDATE"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(7, "ISACTIVE"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(8, "PATH"));
                    return new MunHierarchyMap(reader);
                // The only group without an ID column. LEVEL comes first, matching the merge key
                // MergeFiles picks for this group.
                case "_OBJECT_LEVELS":
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(0, "LEVEL"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(1, "NAME"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(2, "SHORTNAME"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(3, "STARTDATE"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(4, "ENDDATE"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(5, "UPDATEDATE"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(6, "ISACTIVE"));
                    return new ObjectLevelsMap(reader);
                case "_OPERATION_TYPES":
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(0, "ID"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(1, "NAME"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(2, "SHORTNAME"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(3, "DESC"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(4, "UPDATEDATE"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(5, "STARTDATE"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(6, "ENDDATE"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(7, "ISACTIVE"));
                    return new OperationTypesMap(reader);
                case "_PARAM_TYPES":
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(0, "ID"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(1, "NAME"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(2, "CODE"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(3, "DESC"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(4, "UPDATEDATE"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(5, "STARTDATE"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(6, "ENDDATE"));
                    Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(7, "ISACTIVE"));
                    return new ParamTypesMap(reader);
                default:
                    throw new NotSupportedException(fileName);
            }
        }

        /// <summary>
        /// Fixed mapping of ordinals 0 to 4 in source order. Like the four methods after it, it
        /// only adds mappings and creates no reader.
        /// </summary>
        private void MapNormDoc(SqlBulkCopy Sbc)
        {
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(0, "NormDocID"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(1, "DocName"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(2, "DocDate"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(3, "DocNum"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(4, "DocType"));
        }

        /// <summary>
        /// Same scheme with 22 columns, ordinals 0 to 21.
        /// </summary>
        private void MapStead(SqlBulkCopy Sbc)
        {
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(0, "STEADGUID"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(1, "NUMBER"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(2, "REGIONCODE"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(3, "POSTALCODE"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(4, "IFNSFL"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(5, "TERRIFNSFL"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(6, "TERRIFNSUL"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(7, "OKATO"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(8, "UPDATEDATE"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(9, "PARENTGUID"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(10, "STEADID"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(11, "PREVID"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(12, "OPERSTATUS"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(13, "STARTDATE"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(14, "ENDDATE"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(15, "NEXTID"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(16, "OKTMO"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(17, "LIVESTATUS"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(18, "CADNUM"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(19, "DIVTYPE"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(20, "NORMDOC"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(21, "IFNSUL"));
        }

        /// <summary>
        /// Same scheme with 23 columns, ordinals 0 to 22.
        /// </summary>
        private void MapHouse(SqlBulkCopy Sbc)
        {
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(0, "HouseID"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(1, "HouseGUID"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(2, "AOGUID"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(3, "HouseNum"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(4, "BUILDNUM"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(5, "StrucNum"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(6, "StrStatus"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(7, "ESTSTATUS"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(8, "StatStatus"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(9, "IFNSFL"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(10, "IFNSUL"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(11, "TERRIFNSFL"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(12, "TERRIFNSUL"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(13, "OKATO"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(14, "OKTMO"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(15, "PostalCode"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(16, "StartDate"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(17, "UpdateDate"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(18, "Counter"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(19, "NormDOC"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(20, "CadNum"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(21, "DIVTYPE"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(22, "EndDate"));
        }

        /// <summary>
        /// Same scheme with 17 columns, ordinals 0 to 16.
        /// </summary>
        private void MapRoom(SqlBulkCopy Sbc)
        {
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(0, "RoomID"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(1, "RoomGUID"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(2, "HouseGUID"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(3, "REGIONCODE"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(4, "FLATNUMBER"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(5, "FLATTYPE"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(6, "ROOMNUMBER"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(7, "ROOMTYPE"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(8, "CadNum"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(9, "POSTALCODE"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(10, "UPDATEDATE"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(11, "PREVID"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(12, "NEXTID"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(13, "StartDate"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(14, "EndDate"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(15, "LiveStatus"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(16, "Normdoc"));
        }

        /// <summary>
        /// Same scheme with 37 columns, ordinals 0 to 36.
        /// </summary>
        private void MapAddrObj(SqlBulkCopy Sbc)
        {
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(0, "AOID"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(1, "AOGUID"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(2, "PARENTGUID"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(3, "PREVID"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(4, "NEXTID"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(5, "FORMALNAME"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(6, "OFFNAME"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(7, "SHORTNAME"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(8, "AOLEVEL"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(9, "REGIONCODE"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(10, "AREACODE"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(11, "AUTOCODE"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(12, "CITYCODE"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(13, "CTARCODE"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(14, "PLACECODE"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(15, "PLANCODE"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(16, "STREETCODE"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(17, "EXTRCODE"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(18, "SEXTCODE"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(19, "PLAINCODE"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(20, "CODE"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(21, "CURRSTATUS"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(22, "ACTSTATUS"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(23, "LIVESTATUS"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(24, "CENTSTATUS"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(25, "OPERSTATUS"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(26, "IFNSFL"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(27, "TERRIFNSFL"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(28, "IFNSUL"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(29, "TERRIFNSUL"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(30, "OKATO"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(31, "OKTMO"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(32, "POSTALCODE"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(33, "STARTDATE"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(34, "ENDDATE"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(35, "UPDATEDATE"));
            Sbc.ColumnMappings.Add(new SqlBulkCopyColumnMapping(36, "NORMDOC"));
        }

        /// <summary>
        /// Holds the process that one BulkLoadFiles call reports progress to; every FileImportState
        /// of that call points at this single object.
        /// </summary>
        private sealed class ImportContext
        {
            public RaldaVia.Common.Process Process2;
        }

        /// <summary>
        /// Per-file progress state: the path, the percent fixed at the file's start, and a
        /// stopwatch started just before the copy. OnRowsCopied is subscribed to that file's
        /// SqlBulkCopy only.
        /// </summary>
        private sealed class FileImportState
        {
            public ImportContext Context;
            public string FilePath;
            public int Percent;
            public Stopwatch Stopwatch2;

            /// <summary>
            /// Runs every 1000 rows. e.RowsCopied is cumulative for the current file, while the
            /// percent does not move. Example: after 65 s and 12000 rows, the message starts with
            /// 00:01:05 and 12000, then a line break and the file path.
            /// </summary>
            internal void OnRowsCopied(object sender, SqlRowsCopiedEventArgs e)
            {
                this.Context.Process2.SetProgress(this.Percent, string.Format("{0:hh\\:mm\\:ss}, обработано {1} строк файла:{2}{3}...", new object[]
                {
                    (object)this.Stopwatch2.Elapsed,
                    (object)e.RowsCopied,
                    Environment.NewLine,
                    this.FilePath
                }));
            }
        }
    }
}
