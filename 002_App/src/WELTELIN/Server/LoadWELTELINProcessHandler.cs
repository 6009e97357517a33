/*
 * Registers three server processes and carries them out with SQL Server bulk copy and a REST
 * client. LoadWELTELINFiles streams XML files from a folder through typed data readers into
 * "[WELTELIN].[T_…]" tables, and records each file name so it is not loaded twice.
 * WeltelinVersionsUpdate reads a JSON version list from GAR_URI and inserts the versions not yet
 * stored as GAR_VERSION rows. LoadGARFIAS finds or unpacks a folder in Prepare, then in Execute
 * sorts its XML files by entity key. It either bulk-copies them straight into the target tables or
 * stages them in temp tables and merges by key, then marks the version loaded. OnStart creates the
 * REST client and OnStop disposes it, and the version update fails if the client is missing.
 */
using System.Xml;
using Microsoft.Data.SqlClient;
using GEst.Server.Processing;
using RaldaVia.Common;
using GEst.Common;
using GEst.Basetypes;
using System.Data;
using GEst.Expression;
using System.IO;
using WELTELIN.Entities;
using RestSharp;
using RaldaVia.Entities;
using GEst.Description;
using GEst.Processes;
using GEst.Parsing;
using RaldaVia.SDProcessing;
using GEst.Server;
using System.IO.Compression;
using Path = GEst.Expression.Path;

namespace WELTELIN.Server
{
    /// <summary>
    /// Process handler whose Prepare and Execute switch on the process name, so each key added in
    /// GetProcessKeys needs a matching case to do any work.
    /// </summary>
    internal class LoadWELTELINProcessHandler : BaseHandler
    {
        /// <summary>
        /// Shared REST client for the version service. It is created once in OnStart, disposed and
        /// cleared in OnStop, and checked for null before WeltelinVersionsUpdate uses it.
        /// </summary>
        RestClient? restClient = null;

        protected override void OnStart()
        {
            base.OnStart();

            // The null check keeps a repeated start from replacing a client that already exists.
            // After OnStop clears the field, the next start builds a new client on GAR_URI.
            if (restClient == null)
            {
                var uri = Configuration.GAR_URI;
                RestClientOptions options = new RestClientOptions(uri);
                restClient = new RestClient(options);
            }
        }

        protected override void OnStop()
        {
            base.OnStop();
            // The client is disposed and then set to null, so a later OnStart builds a fresh one.
            // A version update that runs between stop and start throws because the field is null.
            restClient?.Dispose();
            restClient = null;
        }

        public override List<ProcessKey> GetProcessKeys()
        {
            // The base keys are kept and the three names are added. These strings must match the
            // case labels in Prepare and Execute exactly, or the process is accepted and does
            // nothing.
            List<ProcessKey> processKeys = base.GetProcessKeys();
            processKeys.Add(new ProcessKey($"LoadWELTELINFiles", null));
            processKeys.Add(new ProcessKey($"LoadGARFIAS", null));
            processKeys.Add(new ProcessKey($"WeltelinVersionsUpdate", null));
            return processKeys;
        }

        /// <summary>
        /// Name fragments for LoadWELTELINFiles. Their order sets the load order: every NORMDOC
        /// file is queued before every STEAD file, and so on, because the outer loop runs over this
        /// list.
        /// </summary>
        static List<string> filesWELTELIN = new List<string>(new string[] { "NORMDOC", "STEAD", "HOUSE", "ROOM", "ADDROBJ" });

        /// <summary>
        /// LoadWELTELINFiles and WeltelinVersionsUpdate do all their work here. LoadGARFIAS only prepares
        /// its folder and transaction here, and Execute does the load.
        /// </summary>
        public override void Prepare(Process process, ProcessOutput processOutput)
        {
            switch (process.Name)
            {
                case "LoadWELTELINFiles":
                    {
                        List<string> fileName = new List<string>();
                        // Status calls take a percentage first. This run reports 0 here, 5 once
                        // files are found, a rising value per file and 100 at the end.
                        process.SetProcesStatus(0, "Подготовка процесса...");

                        // ParamZip must be a folder path here. Directory.GetFiles throws on a bad
                        // path, and the catch below turns that into the generic load error.
                        var paramZip = (string)process.GetParameterValue("ParamZip");
                        XmlReaderSettings settings = new XmlReaderSettings()
                        {
                            Async = true,
                        };

                        try
                        {
                            // Each file name is upper-cased and kept if it contains a fragment, so
                            // matching ignores case. A name that contains two fragments is queued
                            // twice. The WELTELIN_FILE check below skips the second copy, because
                            // the first pass has already saved its record.
                            foreach (var file in filesWELTELIN)
                            {
                                foreach (var files in Directory.GetFiles(paramZip))
                                {
                                    string str = System.IO.Path.GetFileName(files).ToUpper();
                                    if (str.Contains(file))
                                    {
                                        fileName.Add(str);
                                    }
                                }
                            }

                            // With no matching files the method sets no further status and does
                            // not reach the 100% message. It returns normally.
                            if (fileName.Count > 0)
                            {
                                process.SetProcesStatus(5, "Обработка XML-файлов...");
                                // Integer division spreads 95 points over the files. With 5 names
                                // the step is 19, so i goes 5 → 24 → 43 and the first two files
                                // report 25 and 44. With more than 95 names the step is 0 and the
                                // status stays near 6.
                                int? stepValue = 95 / fileName.Count;

                                int i = 5;
                                // Set when any loaded file is a DEL file, so the clean-up
                                // procedure runs once after every file is copied rather than once
                                // per file.
                                bool deleteProcessRun = false;
                                foreach (var str in fileName)
                                {
                                    i = i + stepValue.Value;

                                    // Looks up the upper-cased name in WELTELIN_FILE, reading one
                                    // row at most, because only whether a row exists matters.
                                    Query? query = new Query("WELTELIN.WELTELIN_FILE");
                                    Criteria criteria = new Criteria();
                                    criteria.Add(new Criterion(new Path(WELTELIN_FILE.siaFileName), new ConstOperand(str)));
                                    query.Condition = criteria;
                                    query.Top = 1;
                                    QueryResult? result = query.Run();
                                    // A file whose name is already recorded in WELTELIN_FILE is
                                    // skipped, so each file name is loaded once. The record is
                                    // saved before the copy. A file whose copy throws keeps its
                                    // record and is skipped on later runs.
                                    if (result.Count == 0)
                                    {
                                        // The file record is written before any rows are copied. A
                                        // file counts as loaded even if the bulk copy later fails.
                                        WELTELIN_FILE? weltelinFile = (WELTELIN_FILE?)BaseObject.GetInstance("WELTELIN.WELTELIN_FILE", true);
                                        weltelinFile.FileName.Value = str;
                                        weltelinFile.DateLoad.Value = DateTime.Now;
                                        weltelinFile.Save();

                                        // The path is found again by comparing upper-cased names,
                                        // because the list holds only the upper-cased file name
                                        // and not the full path. The read-only shared stream lets
                                        // other readers open the same file.
                                        using (var stream = new FileStream(Directory.GetFiles(paramZip).First(f => System.IO.Path.GetFileName(f).ToUpper() == str), FileMode.Open, FileAccess.Read, FileShare.Read))
                                        {
                                            using XmlTextReader textReader = new XmlTextReader(stream);

                                            using SqlBulkCopy copy = new SqlBulkCopy(GEst.Server.Configuration.ConnectionString, SqlBulkCopyOptions.TableLock);

                                            // Rows are sent to the server in batches of 1000.
                                            copy.BatchSize = 1000;

                                            //Выбираем таблицу в которую будем записывать данные.
                                            string destTable = "[WELTELIN].[T_";
                                            // A name containing "DEL" redirects the rows to the
                                            // delete table. For example, a HOUSE file with DEL in
                                            // its name goes to "[WELTELIN].[T_DEL_HOUSE]".
                                            if (str.Contains("DEL"))
                                            {
                                                deleteProcessRun = true;
                                                destTable += "DEL_";
                                            }

                                            // The branch order decides which reader is used, and
                                            // the first fragment found wins. A DEL file keeps the
                                            // DEL_ prefix set above, and the table name is
                                            // completed here.
                                            if (str.Contains("NORMDOC"))
                                            {
                                                process.SetProcesStatus(1 + i, $"Обработка XML-файла {str}...");

                                                // The mapping must be added before WriteToServer. It
                                                // binds the reader's column ordinals to target
                                                // column names, so the reader's field order and this
                                                // mapping must agree.
                                                SqlBulkCopyAddNormDoc(copy);
                                                destTable += "NORMDOC]";
                                                copy.DestinationTableName = destTable;

                                                // The reader pulls records from the XML text reader
                                                // as the bulk copy asks for rows, so the file is
                                                // streamed and not loaded into memory first.
                                                NormDocDataReader? TransactionLogReader = new NormDocDataReader(textReader);
                                                copy.WriteToServer(TransactionLogReader);
                                            }
                                            else if (str.Contains("STEAD"))
                                            {
                                                process.SetProcesStatus(1 + i, $"Обработка XML-файла {str}...");

                                                SqlBulkCopyAddStead(copy);
                                                destTable += "STEAD]";
                                                copy.DestinationTableName = destTable;

                                                SteadDataReader? TransactionLogReader = new SteadDataReader(textReader);
                                                copy.WriteToServer(TransactionLogReader);
                                            }
                                            else if (str.Contains("HOUSE"))
                                            {
                                                process.SetProcesStatus(1 + i, $"Обработка XML-файла {str}...");

                                                SqlBulkCopyAddHouse(copy);
                                                destTable += "HOUSE]";
                                                copy.DestinationTableName = destTable;

                                                HouseDataReader? TransactionLogReader = new HouseDataReader(textReader);
                                                copy.WriteToServer(TransactionLogReader);
                                            }
                                            else if (str.Contains("ROOM"))
                                            {
                                                process.SetProcesStatus(1 + i, $"Обработка XML-файла {str}...");

                                                SqlBulkCopyAddRoom(copy);
                                                destTable += "ROOM]";
                                                copy.DestinationTableName = destTable;

                                                RoomDataReader? TransactionLogReader = new RoomDataReader(textReader);
                                                copy.WriteToServer(TransactionLogReader);
                                            }
                                            else if (str.Contains("ADDROBJ"))
                                            {
                                                process.SetProcesStatus(1 + i, $"Обработка XML-файла {str}...");

                                                SqlBulkCopyAddAddrObj(copy);
                                                destTable += "ADDROBJ]";
                                                copy.DestinationTableName = destTable;

                                                AddrObjDataReader? TransactionLogReader = new AddrObjDataReader(textReader);
                                                copy.WriteToServer(TransactionLogReader);
                                            }
                                        }
                                    }
                                }

                                if (deleteProcessRun)
                                {
                                    // Runs the stored procedure sp_WELTELIN_Delete_Old once, after
                                    // every file in the folder has been copied, and only when at
                                    // least one DEL file was loaded in this run.
                                    ExecStoredProcedureProcess.Run("sp_WELTELIN_Delete_Old");
                                }

                                process.SetProcesStatus(100, "Готово...");
                            }
                        }
                        catch (Exception ex)
                        {
                            // The full exception text goes to the trace log. The caller gets a new
                            // exception that carries only the original message, with a Russian
                            // prefix about the reference-data load.
                            TraceWrapper.WriteLine(ex.ToString(), "LoadWELTELIN", RaldaVia.Common.Logging.LogLevel.Error);
                            throw new Exception($"При загрузке справочников ФИАС произошла ошибка: {ex.Message}");
                        }
                    }
                    break;

                case "WeltelinVersionsUpdate":
                    {
                        // The client exists only after OnStart. A null client means the service
                        // connection could not be set up, and the process stops with an error that
                        // points to the server log.
                        if (restClient == null)
                        {
                            throw new Exception("LoadWELTELINProcessHandler - Не удалось создать подключение к сервису(См. лог сервера)!");
                        }

                        string? completionMessage = "Обновление данных о версиях";
                        string? api = Configuration.GAR_URI;
                        RestRequest request = new RestRequest(api, Method.Get);
                        // Sends a synchronous GET. Only a 200 status with a non-empty body counts
                        // as success. Any other outcome, including a transport failure, takes the
                        // else branch and shows response.ErrorMessage.
                        RestResponse response = restClient.Execute(request);
                        if (response.StatusCode == System.Net.HttpStatusCode.OK && !string.IsNullOrEmpty(response.Content))
                        {
                            // Reads every stored VersionId into a set, so each incoming version is
                            // checked against it without another query.
                            var query = new QueryValue() { EntityName = "WELTELIN.GAR_VERSION", Value = new LexemList() { new Path(GAR_VERSION.siaVersionId) } };
                            var r = query.Run();
                            var arVersionId = new HashSet<int>();
                            foreach (object[] result in r)
                            {
                                // The value is cast straight to int, so VersionId must come back
                                // as an int column.
                                arVersionId.Add((int)result[0]);
                            }

                            // The body must be a JSON object with an "Objects" array. Each element
                            // supplies VersionId, TextVersion, Date, GarXMLFullURL and
                            // GarXMLDeltaURL.
                            var dataObject = DataObject.GetFromJson(response.Content);
                            var dataObjectList = dataObject.GetList("Objects");
                            // New versions are queued as insert steps on one blank process and run
                            // together after the loop. No rows are written while the list is still
                            // being read.
                            var multiProcess = new Process("BLANK_PROCESS");
                            var start = string.Empty;
                            var end = string.Empty;
                            var result_addedversions = string.Empty;
                            foreach (var objectList in dataObjectList)
                            {
                                var versionId = objectList.GetInt("VersionId");

                                if (!arVersionId.Contains(versionId))
                                {
                                    var garversion = GAR_VERSION.GetInstance(true, null);

                                    garversion.VersionId.Value = versionId;
                                    garversion.TextVersion.Value = objectList.GetString("TextVersion");
                                    // Convert.ToDateTime parses the string with the server's
                                    // current culture, so the date text must be in a form that
                                    // culture accepts.
                                    garversion.UpLoadDate.Value = Convert.ToDateTime(objectList.GetString("Date"));
                                    // The first new version sets end, and every new version sets
                                    // start. With new versions dated A, B and C in list order, end
                                    // is A and start is C. With only one new version, start and
                                    // end are equal.
                                    if (string.IsNullOrEmpty(start))
                                        end = objectList.GetString("Date");

                                    start = objectList.GetString("Date");
                                    garversion.GarFullUrl.Value = objectList.GetString("GarXMLFullURL");
                                    garversion.GarDeltaUrl.Value = objectList.GetString("GarXMLDeltaURL");
                                    multiProcess.Add(GEst.Processes.LowLevel.KernelInsertProcess.Create(garversion));
                                }
                            }

                            // An empty multiProcess still runs here. In that case start stays
                            // empty and the message reports that the stored versions are current.
                            multiProcess.Run();
                            // Three outcomes: no new versions, one version (start equals end)
                            // shown by its date, or a range that uses start then end from the loop
                            // above.
                            result_addedversions = string.IsNullOrEmpty(start) ? "текущие версии актуальны" :
                                                    start == end ? $"загружена версия ГАР ФИАС от {start}" : $"загружены данные о версиях ГАР ФИАС с {start} по {end}";
                            // The result goes back through processOutput as a client message box
                            // process under the key "successMessage". The failure branch uses
                            // "errorMessage" instead.
                            processOutput["successMessage"] = new Process("GenerateMessageBoxOnClient", new ClientMessageBoxInfo()
                            {
                                Caption = completionMessage,
                                Text = $"Обновление прошло успешно, {result_addedversions}",
                                Icon = GEst.Common.UI.MessageBoxIcon.Information,
                                Buttons = GEst.Common.UI.MessageBoxButtons.OK
                            });
                        }
                        else
                        {
                            processOutput["errorMessage"] = new Process("GenerateMessageBoxOnClient", new ClientMessageBoxInfo()
                            {
                                Caption = completionMessage,
                                Text = $"Не удалось обновить данные ({response.ErrorMessage})",
                                Icon = GEst.Common.UI.MessageBoxIcon.Error,
                                Buttons = GEst.Common.UI.MessageBoxButtons.OK
                            });
                        }
                    }
                    break;

                case "LoadGARFIAS":
                    {
                        // With no ParamZip the call only marks the version as loaded through
                        // SaveVersion, and no files are read. Execute then finds no "filePath"
                        // parameter and does nothing.
                        if (process.GetParameterValue("ParamZip") != null)
                        {
                            // GetDirectory may unpack a byte array to disk and replace ParamZip
                            // with the folder path. This must run before the folder check.
                            var filePath = GetDirectory(process);

                            if (Directory.Exists(filePath))
                            {
                                // Execute reads the folder only from "filePath", and it asks for a
                                // transaction. MergeGar later takes the current transaction from
                                // ServerProcessor and casts it to SqlTransaction.
                                process.SetParameterValue("filePath", filePath);
                                process.NeedTransaction = true;
                            }
                            else
                            {
                                // A missing folder aborts the process. No "filePath" is set, so
                                // Execute skips the load and SaveVersion is not reached.
                                process.Abort($"Папки {filePath} не существует");
                            }
                        }
                        else
                        {
                            SaveVersion(process);
                        }
                        break;
                    }
                default:
                    break;
            }
        }

        /// <summary>
        /// Marks the GAR_VERSION named by the VersionId parameter as loaded. It fetches only four
        /// attributes, then sets them and writes them back with a low-level update.
        /// </summary>
        private void SaveVersion(Process process)
        {
            var version = GAR_VERSION.GetInstance(process.GetParameter("VersionId"));
            // IsFull must be a bool parameter, or the cast throws. A full load stores GarStatus 0
            // and a delta load stores 1.
            var IsFull = (bool)process.GetParameter("IsFull");

            var fetchAttributes = new PathsCollection();
            fetchAttributes.Add(new Path(GAR_VERSION.sichGarStatus));
            fetchAttributes.Add(new Path(GAR_VERSION.siaGarLoaded));
            fetchAttributes.Add(new Path(GAR_VERSION.siaLoadDate));
            fetchAttributes.Add(new Path(GAR_VERSION.sipBaseUsers));
            version.FetchAttributes = fetchAttributes;
            version.Fetch(false);
            version.GarLoaded.Value = true;
            version.GarStatus.Value = IsFull ? 0 : 1;
            version.LoadDate.Value = DateTime.Now;
            // The version records who loaded it and when. LoadDate uses local server time.
            version.BaseUsers = BASE_USERS.GetCurrentUser();
            GEst.Processes.LowLevel.KernelUpdateProcess.Create(version).Run();
        }

        /// <summary>
        /// Turns ParamZip into a folder path. A byte array is read as a zip archive and extracted
        /// under UnpackFolder. Any other value is used as a path string, and null if it is not a
        /// string.
        /// </summary>
        private string GetDirectory(Process process)
        {
            string? filePath;
            var param = process.GetParameter("ParamZip");

            if (param is byte[])
            {
                using (var memStr = new MemoryStream((byte[])param))
                using (var zip = new ZipArchive(memStr, ZipArchiveMode.Read))
                {
                    // The target folder is UnpackFolder plus a backslash and the VersionId. For
                    // example, "D:\gar" and 42 give "D:\gar\42", so each version unpacks to its
                    // own subfolder.
                    filePath = (process.GetParameterValue("UnpackFolder") as string) + $"\\{process.GetParameterValue("VersionId")}";
                    ZipFileExtensions.ExtractToDirectory(zip, filePath);
                    // ParamZip is overwritten with the extracted path, so later reads of this
                    // process see a folder path and not the archive bytes.
                    process.SetParameterValue("ParamZip", filePath);
                }
            }
            else
            {
                filePath = process.GetParameter("ParamZip") as string;
            }

            return filePath;
        }

        public override void Execute(Process process, ProcessOutput processOutput)
        {
            switch (process.Name)
            {
                case "LoadGARFIAS":
                    {
                        // Set only by Prepare when the folder exists. A null value ends the case
                        // early, with no load and no SaveVersion.
                        var filePath = process.GetParameterValue("filePath") as string;
                        if (filePath == null)
                            break;
                        var garWeltelin = GetGarDictionary();
                        // Collects every .xml file under the folder and its subfolders, matching
                        // the extension without regard to case. Other files are ignored.
                        var filesWeltelin = Directory.GetFiles(filePath, "*", SearchOption.AllDirectories).Where(f => f.EndsWith(".xml", StringComparison.OrdinalIgnoreCase));

                        decimal count = 0;
                        foreach (var fileWeltelin in filesWeltelin)
                        {
                            // Each file goes to the first key its full path contains, and the
                            // break stops there. The key list puts "_ADDR_OBJ_DIVISION",
                            // "_ADDR_OBJ_PARAMS" and "_ADDR_OBJ_TYPES" ahead of "_ADDR_OBJ", and
                            // "_HOUSES_PARAMS" ahead of "_HOUSES", so the longer name is tested
                            // first.
                            foreach (var garEntry in garWeltelin)
                            {
                                if (fileWeltelin.Contains(garEntry.Key))
                                {
                                    garEntry.Value.Add(fileWeltelin);
                                    // count holds only files that matched a key. LoadGar uses it
                                    // as the denominator for progress, and unmatched XML files are
                                    // neither loaded nor counted.
                                    count++;
                                    break;
                                }
                            }
                        }

                        // A full load (IsFull true) bulk-copies straight into the target tables. A
                        // delta load merges through temp tables. The cast throws if IsFull is
                        // missing.
                        var isMerge = !(bool)process.GetParameterValue("IsFull");
                        LoadGar(process, garWeltelin, count, isMerge);
                        // The version is marked loaded only after LoadGar returns. An exception in
                        // the load skips this call.
                        SaveVersion(process);
                    }
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Walks the entity keys in dictionary order and loads each key's file list. n is shared by
        /// reference across keys, so progress keeps rising over all files and does not restart per
        /// entity.
        /// </summary>
        private void LoadGar(Process process, Dictionary<string, List<string>> garWeltelin, decimal count, bool isMerge = false)
        {
            process.SetProcesStatus(0, "Загрузка ГАР ФИАС...");
            var sw = System.Diagnostics.Stopwatch.StartNew();
            int n = 0;

            foreach (var garEntry in garWeltelin)
            {
                try
                {
                    // Merge mode calls MergeGar for every key, even one with no files. That still
                    // creates its temp table and runs the update, which then matches no rows.
                    if (isMerge)
                    {
                        MergeGar(garEntry, process, count, ref n);
                    }
                    else
                    {
                        // Keys already begin with an underscore, so "_HOUSES" gives
                        // "[WELTELIN].[T_HOUSES]".
                        var target = "[WELTELIN].[T" + garEntry.Key + "]";
                        Bulk(garEntry, target, process, count, ref n);
                    }
                }
                catch (Exception ex)
                {
                    // The first failing key stops the whole load. The full text is logged and a
                    // new exception with only the message goes up, so the remaining keys are not
                    // loaded.
                    TraceWrapper.WriteLine(ex.ToString(), "LoadWELTELIN", RaldaVia.Common.Logging.LogLevel.Error);
                    throw new Exception($"При загрузке справочников ФИАС произошла ошибка: {ex.Message}");
                }
            }

            sw.Stop();
            // The elapsed time is shown as days, hours and minutes. For example, 1 day 2 h 5 min
            // shows as "1 02:05".
            process.SetProcesStatus(100, $"Готово! Общее время загрузки: {sw.Elapsed:d\\ hh\\:mm}");
            // Blocks for 1.5 seconds after the final status is set, before Execute goes on to
            // SaveVersion.
            System.Threading.Thread.Sleep(1500);
        }

        /// <summary>
        /// With no transaction the copy opens its own connection from the configured connection
        /// string. With a transaction it uses that transaction's connection, so its rows commit or
        /// roll back with the caller. Both use a table lock.
        /// </summary>
        private SqlBulkCopy GetSqlBulkCopy(SqlTransaction? sqlTransaction)
        {
            if (sqlTransaction == null)
                return new SqlBulkCopy(GEst.Server.Configuration.ConnectionString, SqlBulkCopyOptions.TableLock);
            else
                return new SqlBulkCopy(sqlTransaction.Connection, SqlBulkCopyOptions.TableLock, sqlTransaction);
        }

        /// <summary>
        /// Bulk-copies each file of one entity into the given table, one SqlBulkCopy per file.
        /// Passing a transaction puts every copy on that transaction's connection.
        /// </summary>
        private void Bulk(KeyValuePair<string, List<string>> content, string table, Process process, decimal count, ref int n, SqlTransaction sqlTransaction = null)
        {
            foreach (var fileName in content.Value)
            {
                using var stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
                using var textReader = new XmlTextReader(stream);
                using var bulkCopy = GetSqlBulkCopy(sqlTransaction);
                // Each file's copy times out after 100 seconds and commits in batches of 10000
                // rows.
                bulkCopy.BulkCopyTimeout = 100;
                bulkCopy.BatchSize = 10000;
                // The percentage comes from the file's position before the increment, truncated to
                // an int. With count 20, the fifth file (n 4) shows 20% for its whole copy.
                int deltaValue = (int)((n++ * 100) / count);
                var sw = System.Diagnostics.Stopwatch.StartNew();
                bulkCopy.NotifyAfter = 1000;
                // Fires every 1000 rows. The handler captures this file's percentage, stopwatch
                // and name, so only the row count and elapsed time change during one file.
                bulkCopy.SqlRowsCopied += (sender, e) => process.SetProcesStatus(deltaValue, $"{sw.Elapsed:hh\\:mm\\:ss}, обработано {e.RowsCopied} строк файла:{Environment.NewLine}{fileName}...");
                // The mappings and reader come from the entity key. A key without a case throws
                // NotImplementedException before any rows are sent.
                var logReader = AddColumnMappings(content.Key, bulkCopy, textReader);
                bulkCopy.DestinationTableName = table;
                bulkCopy.WriteToServer(logReader);
                sw.Stop();
            }
        }

        public LoadWELTELINProcessHandler()
        {
        }

        /// <summary>
        /// Loads one entity's files into a temp table on the process transaction, then updates and
        /// inserts into the real table by key. All of this commits or rolls back with that
        /// transaction.
        /// </summary>
        private void MergeGar(KeyValuePair<string, List<string>> content, Process process, decimal count, ref int n)
        {
            CancellationToken cancellationToken;
            // The current server transaction must be a SqlTransaction. The temp table, the bulk
            // copy and the merge all use its connection, so the session temp table stays visible
            // across the three steps.
            SqlTransaction transaction = (SqlTransaction)ServerProcessor.GetTransaction(out cancellationToken);

            var target = "[WELTELIN].[T" + content.Key + "]";
            // The merge key is the first mapped column: LEVEL for object levels and ID for every
            // other entity.
            var suffix = content.Key == "_OBJECT_LEVELS" ? "LEVEL" : "ID";
            // Keys start with an underscore, so "_ADDR_OBJ" gives the target "[WELTELIN].[T_ADDR_OBJ]"
            // and the session temp table "#ADDR_OBJ". getColumns drops that first character again
            // to reach the entity "WELTELIN.ADDR_OBJ".
            var tempTable = "#" + content.Key.Substring(1);

            using (var command = Parser.Current.GetCommand())
            {
                command.Connection = transaction.Connection;
                command.Transaction = transaction;
                // Column definitions come from the entity description (mode 2). The clustered
                // index on the key column serves the join in the merge that follows.
                command.CommandText =
                    $@"CREATE TABLE {tempTable}({getColumns(tempTable, 2)});
                    CREATE CLUSTERED INDEX CIX_ID ON {tempTable} ({suffix})";
                command.ExecuteNonQuery();
            }

            //SqlBulkCopy знает только про транзакцию, созданную соединением SqlBulkCopy, что не подходит для нашей ситуации,
            //поэтому данные будем загружать во временную таблицу, а потом сделаем спец. запрос
            Bulk(content, tempTable, process, count, ref n, transaction);

            using (var command = Parser.Current.GetCommand())
            {
                command.Connection = transaction.Connection;
                command.Transaction = transaction;
                command.CommandText = GetUpdateCommand(target, tempTable, suffix);
                // The merge may run long, so it gets a 10000-second timeout. The SQL text goes to
                // the trace log before it runs.
                command.CommandTimeout = 10000;
                TraceWrapper.WriteLine(command.CommandText);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Builds one empty file list per entity key. Keys that contain a shorter key come before
        /// it, because the matching loop in Execute takes the first key that a path contains.
        /// </summary>
        private Dictionary<string, List<string>> GetGarDictionary()
        {
            var garEntities = new List<string>(13) {   "_ADDR_OBJ_DIVISION",
                                                    "_ADDR_OBJ_PARAMS",
                                                    "_ADDR_OBJ_TYPES",
                                                    "_ADDR_OBJ",
                                                    "_ADM_HIERARCHY",
                                                    "_HOUSES_PARAMS",
                                                    "_ADDHOUSE_TYPES",
                                                    "_HOUSE_TYPES",
                                                    "_HOUSES",
                                                    "_MUN_HIERARCHY",
                                                    "_OBJECT_LEVELS",
                                                    "_OPERATION_TYPES",
                                                    "_PARAM_TYPES" };
            var garWeltelin = new Dictionary<string, List<string>>();

            foreach (var garEntry in garEntities)
            {
                garWeltelin.Add(garEntry, new List<string>());
            }

            return garWeltelin;
        }

        /// <summary>
        /// Rows whose key exists in the target are updated column by column from the source. Source
        /// keys missing from the target are then inserted with SELECT *, so source and target
        /// column order must match.
        /// </summary>
        private string GetUpdateCommand(string target, string source, string pk, bool isPg = false)
        {
            return $@"UPDATE t
                        SET {getColumns(source, 1)}
                        FROM {target} t INNER JOIN {source} s
                        ON t.{pk} = s.{pk};
                        INSERT INTO {target}
                        SELECT * FROM {source} s
                        WHERE NOT EXISTS (SELECT * FROM {target} t WHERE t.{pk} = s.{pk})";
        }

        /// <summary>
        /// Mode 1 gives "t.[X] = s.[X]" pairs for the non-key columns of an UPDATE. Mode 2 gives
        /// "[X] type" definitions for CREATE TABLE. Parent, calculated and unmapped attributes are
        /// left out of both.
        /// </summary>
        private string getColumns(string entityName, int mode)
        {
            // Expects a name with one leading character to drop: "#ADDR_OBJ" or "_ADDR_OBJ" both
            // become "WELTELIN.ADDR_OBJ". The temp table and the UPDATE list are both built from this
            // description, so it must match the physical tables.
            entityName = "WELTELIN." + entityName.Substring(1);

            IObjectDescription objDescription = BaseObject.GetObjectDescription(entityName);

            var columns = new List<string>();

            foreach (IAttributeDescription attr in objDescription.Attributes)
            {
                if (!attr.IsMappedToDB || attr.IsParent || attr.IsCalculating)
                    continue;

                switch (mode)
                {
                    case 1:
                        {
                            if (!attr.IsPrimaryKey)
                            {
                                columns.Add($"t.[{attr.Name}] = s.[{attr.Name}]");
                            }
                        }
                        break;
                    case 2:
                        {
                            // Maps five attribute types to SQL types, with every string as
                            // varchar(1000). Any other type falls back to its enum name in lower
                            // case, which must then be a valid SQL type name.
                            var dataTypeDict = new Dictionary<DataType, string>(5)
                            {
                                { DataType.INTEGER, "int" },
                                { DataType.LONG, "bigint" },
                                { DataType.STRING, $"varchar(1000)" },
                                { DataType.UUID, "uniqueidentifier" },
                                { DataType.BOOL, "bit" }
                            };
                            var dataType = dataTypeDict.TryGetValue(attr.Type, out var dt) ? dt : attr.Type.ToString().ToLower();
                            columns.Add($"[{attr.Name}] {dataType}");
                        }
                        break;
                }
            }

            // Joined with commas and no trailing separator. An entity with no qualifying
            // attributes gives an empty string.
            return String.Join(",", columns);
        }

        /// <summary>
        /// Adds ordinal-to-column mappings for one GAR entity key and returns the XML reader that
        /// yields fields in that ordinal order. Each case's ordinals must match its reader's field
        /// order.
        /// </summary>
        private static XmlDataReader AddColumnMappings(string name, SqlBulkCopy sqlBulkCopy, XmlTextReader xmlTextreader)
        {
            switch (name)
            {
                case "_ADDR_OBJ_DIVISION":
                    {
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(0, "ID"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(1, "PARENTID"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(2, "CHILDID"));
                        return new ADDR_OBJ_DIVISION_DataReader(xmlTextreader);
                    }

                case "_ADDR_OBJ_PARAMS":
                    {
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(0, "ID"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(1, "OBJECTID"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(2, "TYPEID"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(3, "VALUE"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(4, "UPDATEDATE"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(5, "STARTDATE"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(6, "ENDDATE"));
                        return new ADDR_OBJ_PARAMS_DataReader(xmlTextreader);
                    }

                case "_ADDR_OBJ_TYPES":
                    {
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(0, "ID"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(1, "LEVEL"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(2, "NAME"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(3, "SHORTNAME"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(4, "DESC"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(5, "UPDATEDATE"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(6, "STARTDATE"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(7, "ENDDATE"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(8, "ISACTIVE"));
                        return new ADDR_OBJ_TYPES_DataReader(xmlTextreader);
                    }

                case "_ADDR_OBJ":
                    {
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(0, "ID"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(1, "OBJECTID"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(2, "OBJECTGUID"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(3, "NAME"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(4, "TYPENAME"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(5, "LEVEL"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(6, "OPERTYPEID"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(7, "UPDATEDATE"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(8, "STARTDATE"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(9, "ENDDATE"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(10, "ISACTUAL"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(11, "ISACTIVE"));
                        return new ADDR_OBJ_DataReader(xmlTextreader);
                    }

                case "_ADM_HIERARCHY":
                    {
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(0, "ID"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(1, "OBJECTID"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(2, "PARENTOBJID"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(3, "REGIONCODE"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(4, "AREACODE"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(5, "CITYCODE"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(6, "PLACECODE"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(7, "PLANCODE"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(8, "STREETCODE"));
                        return new ADM_HIERARCHY_DataReader(xmlTextreader);
                    }

                case "_HOUSES_PARAMS":
                    {
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(0, "ID"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(1, "OBJECTID"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(2, "TYPEID"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(3, "VALUE"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(4, "UPDATEDATE"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(5, "STARTDATE"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(6, "ENDDATE"));
                        // Houses parameters reuse the address-object parameter reader. The mapping
                        // has the same seven columns in the same order.
                        return new ADDR_OBJ_PARAMS_DataReader(xmlTextreader);
                    }

                case "_ADDHOUSE_TYPES":
                    {
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(0, "ID"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(1, "NAME"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(2, "SHORTNAME"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(3, "DESC"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(4, "ISACTIVE"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(5, "UPDATEDATE"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(6, "STARTDATE"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(7, "ENDDATE"));
                        return new ADDHOUSE_TYPES_DataReader(xmlTextreader);
                    }

                case "_HOUSE_TYPES":
                    {
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(0, "ID"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(1, "NAME"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(2, "SHORTNAME"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(3, "DESC"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(4, "ISACTIVE"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(5, "UPDATEDATE"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(6, "STARTDATE"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(7, "ENDDATE"));
                        return new HOUSE_TYPES_DataReader(xmlTextreader);
                    }

                case "_HOUSES":
                    {
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(0, "ID"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(1, "OBJECTID"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(2, "OBJECTGUID"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(3, "HOUSENUM"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(4, "ADDNUM1"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(5, "ADDNUM2"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(6, "HOUSETYPE"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(7, "ADDTYPE1"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(8, "ADDTYPE2"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(9, "OPERTYPEID"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(10, "UPDATEDATE"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(11, "STARTDATE"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(12, "ENDDATE"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(13, "ISACTUAL"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(14, "ISACTIVE"));
                        return new HOUSES_DataReader(xmlTextreader);
                    }

                case "_MUN_HIERARCHY":
                    {
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(0, "ID"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(1, "OBJECTID"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(2, "PARENTOBJID"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(3, "OKTMO"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(4, "UPDATEDATE"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(5, "STARTDATE"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(6, "ENDDATE"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(7, "ISACTIVE"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(8, "PATH"));
                        return new MUN_HIERARCHY_DataReader(xmlTextreader);
                    }

                case "_OBJECT_LEVELS":
                    {
                        // This entity starts with LEVEL and has no ID column, which is why
                        // MergeGar merges it on LEVEL.
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(0, "LEVEL"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(1, "NAME"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(2, "SHORTNAME"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(3, "STARTDATE"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(4, "ENDDATE"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(5, "UPDATEDATE"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(6, "ISACTIVE"));
                        return new OBJECT_LEVELS_DataReader(xmlTextreader);
                    }

                case "_OPERATION_TYPES":
                    {
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(0, "ID"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(1, "NAME"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(2, "SHORTNAME"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(3, "DESC"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(4, "UPDATEDATE"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(5, "STARTDATE"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(6, "ENDDATE"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(7, "ISACTIVE"));
                        return new OPERATION_TYPES_DataReader(xmlTextreader);
                    }

                case "_PARAM_TYPES":
                    {
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(0, "ID"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(1, "NAME"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(2, "CODE"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(3, "DESC"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(4, "UPDATEDATE"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(5, "STARTDATE"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(6, "ENDDATE"));
                        sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(7, "ISACTIVE"));
                        return new PARAM_TYPES_DataReader(xmlTextreader);
                    }

                // Every key from GetGarDictionary has a case. Any other name stops the load with
                // its own name as the message.
                default: throw new NotImplementedException(name);
            }
        }

        /// <summary>
        /// Column mappings for the NORMDOC reader. The five ordinals must follow the field order of
        /// NormDocDataReader.
        /// </summary>
        private void SqlBulkCopyAddNormDoc(SqlBulkCopy sqlBulkCopy)
        {
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(0, "NormDocID"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(1, "DocName"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(2, "DocDate"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(3, "DocNum"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(4, "DocType"));
        }

        /// <summary>
        /// Maps the 22 STEAD reader ordinals to target columns. The bulk copy matches names to the
        /// table's columns, so these names must exist in T_STEAD and T_DEL_STEAD.
        /// </summary>
        private void SqlBulkCopyAddStead(SqlBulkCopy sqlBulkCopy)
        {
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(0, "STEADGUID"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(1, "NUMBER"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(2, "REGIONCODE"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(3, "POSTALCODE"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(4, "IFNSFL"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(5, "TERRIFNSFL"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(6, "TERRIFNSUL"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(7, "OKATO"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(8, "UPDATEDATE"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(9, "PARENTGUID"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(10, "STEADID"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(11, "PREVID"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(12, "OPERSTATUS"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(13, "STARTDATE"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(14, "ENDDATE"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(15, "NEXTID"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(16, "OKTMO"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(17, "LIVESTATUS"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(18, "CADNUM"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(19, "DIVTYPE"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(20, "NORMDOC"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(21, "IFNSUL"));
        }

        /// <summary>
        /// Maps the 23 HOUSE reader ordinals. The column names must exist in both the plain and the
        /// DEL_ house tables.
        /// </summary>
        private void SqlBulkCopyAddHouse(SqlBulkCopy sqlBulkCopy)
        {
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(0, "HouseID"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(1, "HouseGUID"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(2, "AOGUID"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(3, "HouseNum"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(4, "BUILDNUM"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(5, "StrucNum"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(6, "StrStatus"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(7, "ESTSTATUS"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(8, "StatStatus"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(9, "IFNSFL"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(10, "IFNSUL"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(11, "TERRIFNSFL"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(12, "TERRIFNSUL"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(13, "OKATO"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(14, "OKTMO"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(15, "PostalCode"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(16, "StartDate"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(17, "UpdateDate"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(18, "Counter"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(19, "NormDOC"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(20, "CadNum"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(21, "DIVTYPE"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(22, "EndDate"));
        }

        /// <summary>
        /// Maps the 17 ROOM reader ordinals to room table columns, used for both regular and DEL
        /// files.
        /// </summary>
        private void SqlBulkCopyAddRoom(SqlBulkCopy sqlBulkCopy)
        {
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(0, "RoomID"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(1, "RoomGUID"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(2, "HouseGUID"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(3, "REGIONCODE"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(4, "FLATNUMBER"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(5, "FLATTYPE"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(6, "ROOMNUMBER"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(7, "ROOMTYPE"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(8, "CadNum"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(9, "POSTALCODE"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(10, "UPDATEDATE"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(11, "PREVID"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(12, "NEXTID"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(13, "StartDate"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(14, "EndDate"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(15, "LiveStatus"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(16, "Normdoc"));
        }

        /// <summary>
        /// Maps the 37 ADDROBJ reader ordinals, from AOID at 0 to NORMDOC at 36, to address-object
        /// table columns.
        /// </summary>
        private void SqlBulkCopyAddAddrObj(SqlBulkCopy sqlBulkCopy)
        {
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(0, "AOID"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(1, "AOGUID"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(2, "PARENTGUID"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(3, "PREVID"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(4, "NEXTID"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(5, "FORMALNAME"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(6, "OFFNAME"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(7, "SHORTNAME"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(8, "AOLEVEL"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(9, "REGIONCODE"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(10, "AREACODE"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(11, "AUTOCODE"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(12, "CITYCODE"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(13, "CTARCODE"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(14, "PLACECODE"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(15, "PLANCODE"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(16, "STREETCODE"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(17, "EXTRCODE"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(18, "SEXTCODE"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(19, "PLAINCODE"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(20, "CODE"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(21, "CURRSTATUS"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(22, "ACTSTATUS"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(23, "LIVESTATUS"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(24, "CENTSTATUS"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(25, "OPERSTATUS"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(26, "IFNSFL"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(27, "TERRIFNSFL"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(28, "IFNSUL"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(29, "TERRIFNSUL"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(30, "OKATO"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(31, "OKTMO"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(32, "POSTALCODE"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(33, "STARTDATE"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(34, "ENDDATE"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(35, "UPDATEDATE"));
            sqlBulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping(36, "NORMDOC"));
        }
    }
}
