/*
 * Imports federal reference dictionaries from an uploaded file according to a stored NSI_UPDATE
 * setting. ImportPrepare finds that setting either by matching the file name or by the id in
 * OuterID. It unpacks ZIP or OMS archives into a name-to-bytes map and stores the map and the
 * setting in process data; when the setting's entity keeps history, it hands both to a separate
 * history import process and runs that instead. ImportExecute reads them back under the same
 * process.Name keys and picks a load path for each entry by its extension: XML through the
 * setting's procedure, optionally via bulk load, and DBF, CSV, XLS or XLSX through a converter
 * into an import table followed by the procedure. Errors from all entries are collected into one
 * answer, and the setting with its new update date is saved at the end.
 */
using GEst.Common;
using GEst.Expression;
using GEst.Processes;
using GEst.Parsing;
using System.Collections.Generic;
using System.Collections;
using RaldaVia.Common;
using IXRARIX.Entities;
using IXRARIX.Entities.Common_Classes;
using System.Linq;
using System.Xml;
using System.Data;
using System;
using System.IO;
using System.Text;
using RaldaVia.Tools;
using File = System.IO.File;
using Path = System.IO.Path;
using IXRARIX.Entities.Processes;
using IXRARIX.Entities.RequiredAttributeContexts;
using IXRARIX.Processes.Load;
using RaldaVia.Server.Holders;
using IXRARIX.Processes;

namespace IXRARIX.Server.Handlers.ImportDataHandlers
{
    /// <summary>
    /// Импорт федеральных справочников
    /// </summary>
    class DownloadFederalReferenceProcessHandler : ImportDataHandler
    {
        /// <summary>
        /// Source of temporary file paths, used when an XML document is saved for bulk loading; it
        /// is filled in Initialize.
        /// </summary>
        private ComponentInfo _tempFileHolder;
        /// <summary>
        /// Name of a custom attribute on an entity description; a non-empty value is one of the two
        /// conditions for historical loading.
        /// </summary>
        private const string HistoryEntity = "HistoryEntity";

        public override void Initialize(ComponentInfo info)
        {
            base.Initialize(info);
            _tempFileHolder = info.Provider.GetComponentInfo(TempFileHolder.Key);
        }

        public override List<ProcessKey> GetProcessKeys()
        {
            List<ProcessKey> result = base.GetProcessKeys();
            result.Add(new ProcessKey("DownloadFederalReference", "IES.PROCESS_IMPORT_OBJECT"));
            return result;
        }

        /// <summary>
        /// Declares TempFileHolder as a dependency, matching the component looked up in Initialize.
        /// </summary>
        public override IList<ComponentKey> GetReferences()
        {
            IList<ComponentKey> references = base.GetReferences();
            references.Add(TempFileHolder.Key);
            return references;
        }

        internal override bool ImportPrepare(Process process, ProcessOutput processOutput, LOAD_HISTORY lh)
        {
            PROCESS_IMPORT_OBJECT pio = (PROCESS_IMPORT_OBJECT)process.Object;

            Dictionary<string, string> loadErrors = new Dictionary<string, string>();
            // dictionary_name is the file name without its extension and is used for the name
            // lookup and in error file names; ext is upper-cased so the comparisons below ignore
            // case.
            string dictionary_name = Path.GetFileNameWithoutExtension(pio.Filename.Value);
            string ext = Path.GetExtension(pio.Filename.Value).ToUpper();

            QueueResult answer = new QueueResult(lh.KernelId);

            NSI_UPDATE nu = null;
            var attrs = BaseObject.GetRequiredAttributes("IES.NSI_UPDATE", new ImportAttributesContext());
            // LoadFrom 1 looks the setting up by file name and 0 by the id in OuterID; any other
            // value throws.
            if (pio.LoadFrom.Value == 1)
            {
                Query q = new Query("IES.NSI_UPDATE");
                q.ReturnAttributes = attrs;
                // The file's base name is compared, with the EquallyAdvanced operator, against
                // each stored DictionaryName followed by '%'.
                q.Condition = new Criterion(
                    new ConstOperand(dictionary_name), new MathOperator
                    {
                        Sign = "+",
                        Operand1 = new GEst.Expression.Path(NSI_UPDATE.siaDictionaryName),
                        Operand2 = new ConstOperand("%")
                    }, CriterionOperator.EquallyAdvanced);
                // Top 2 is enough to tell one match from several: two rows give the ambiguity
                // error, one row becomes the setting, and no row gives the not-found error.
                q.Top = 2;
                QueryResult qr = q.Run();
                if (qr.Count > 0)
                {
                    if (qr.Count > 1)
                    {
                        loadErrors = DataLoadUtils.ExceptionToFlk(
                            "Найдено несколько записей с настройками обновлений для наименования " + dictionary_name,
                            DataLoadUtils.GetFLKfileName("IES.NSI_UPDATE", dictionary_name, pio));
                    }
                    else
                    {
                        nu = (NSI_UPDATE)qr[0];
                        // Only this branch puts the setting into the answer; the OuterID branch
                        // leaves answer.obj empty.
                        answer.obj = nu;
                    }
                }
                else
                {
                    loadErrors = DataLoadUtils.ExceptionToFlk(
                        "Не найдена запись с настройками обновлений для наименования " + dictionary_name,
                        DataLoadUtils.GetFLKfileName("IES.NSI_UPDATE", dictionary_name, pio));
                }
            }
            else if (pio.LoadFrom.Value == 0)
            {
                Query q = new Query("IES.NSI_UPDATE");
                q.ReturnAttributes = attrs;
                // Guid.Parse throws if OuterID is not a valid Guid. A missing record produces an
                // error report.
                q.Condition = new Criterion(NSI_UPDATE.siaNsiUpdateID, new ConstOperand(Guid.Parse(pio.OuterID.Value)));
                q.Top = 1;
                QueryResult qr = q.Run();
                if (qr.Count > 0)
                {
                    nu = (NSI_UPDATE)qr[0];
                }
                else
                {
                    loadErrors = DataLoadUtils.ExceptionToFlk(
                        "Не найдена запись с настройками обновлений для идентификатора " + pio.OuterID.Value,
                        DataLoadUtils.GetFLKfileName("IES.NSI_UPDATE", dictionary_name, pio));
                }
            }
            else
            {
                throw new NotImplementedException("Не реализовано обновление справочников через раббит и почту");
            }

            // Any lookup error is reported as the process result and stops the import before the
            // content is read.
            if (loadErrors.Count > 0)
            {
                processOutput[process] = FillAnswer(answer, loadErrors);
                return false;
            }

            var content = GetContent(pio);

            Dictionary<string, byte[]> archiv = new Dictionary<string, byte[]>();
            // ZIP and OMS uploads are unpacked, and each entry is read back from its extracted
            // path; Add throws if two entries share a key. Any other file becomes a single entry
            // under the uploaded name.
            if (ext.Equals(".ZIP", StringComparison.InvariantCulture) || ext.Equals(".OMS", StringComparison.InvariantCulture))
            {
                var ufr = UnZipFilesProcess.Run(content);
                foreach (var x in ufr)
                {
                    archiv.Add(x.Key, System.IO.File.ReadAllBytes(x.Value));
                }
            }
            else
            {
                archiv.Add(pio.Filename.Value, content);
            }

            // nu cannot be null here, because every path above that leaves it null also adds an
            // error and returns.
            var t = nu.Entities != null ? BaseObject.GetObjectDescription(nu.Entities.EntName.Value) : null;
            // Historical loading needs both a non-empty HistoryEntity value on the entity
            // description and a non-empty PathToHash; without linked Entities, t is null and the
            // result is false.
            bool historicalData = !string.IsNullOrEmpty(t?.Custom[HistoryEntity]) && !string.IsNullOrEmpty(nu?.PathToHash.Value);

            // For historical data the archive and setting are stored on a new
            // ImportHistoryDictionaryProcess, which is then run here; otherwise they go into this
            // process for ImportExecute.
            var ccc = historicalData ? ImportHistoryDictionaryProcess.Create(pio) : process;

            ccc.SetDataValue(ccc.Name + "_NSI_UPDATE_archiv", archiv);
            ccc.SetDataValue(ccc.Name + "_NSI_UPDATE", nu);

            if (historicalData)
            {
                ccc.Run();
                // Returns false, as the error paths do, after the history process has run.
                return false;
            }

            return true;
        }

        internal override void ImportExecute(Process process, ProcessOutput processOutput, LOAD_HISTORY lh)
        {
            NSI_UPDATE nu = (NSI_UPDATE)process.GetDataValue(process.Name + "_NSI_UPDATE");

            Dictionary<string, byte[]> archiv = (Dictionary<string, byte[]>)process.GetDataValue(process.Name + "_NSI_UPDATE_archiv");
            PROCESS_IMPORT_OBJECT pio = (PROCESS_IMPORT_OBJECT) process.Object;
            Action<int, string> statusSender = GetStatusSender(process);

            Dictionary<string, string> loadErrors = new Dictionary<string, string>();
            QueueResult answer = new QueueResult(lh.KernelId);

            // Set before loading, but persisted only by nu.Save at the end, so it is lost if an
            // XML FLK failure returns first.
            nu.UpdateDate.Value = DateTime.Now;

            string procedure_name = nu.ProcedureName.Value;
            // Without a stored code page, the system default encoding is used for tabular files.
            int srcEncoding = nu.Encoding.IsNull ? Encoding.Default.CodePage : nu.Encoding.Value;

            Dictionary<string, ILexem> pars_from_user = process.GetParameterValue("FederalUQOParameters") as Dictionary<string, ILexem>;

            List<IDbDataParameter> query_params = new List<IDbDataParameter>();
            // Each stored parameter value is deserialized into an expression, has its user query
            // operands filled from FederalUQOParameters, and is evaluated once; the same list is
            // appended to every file's parameters.
            foreach (BaseObject entity in nu.NsiUpdateParameters)
            {
                NSI_UPDATE_PARAMETERS param = (NSI_UPDATE_PARAMETERS)entity;
                ILexem lex = XmlHRSerializer.ReadString(param.ParamValue.Value);
                UserQueryOperand.ImportResolvedUserQueries(lex, pars_from_user);
                query_params.Add(Parser.Current.CreateParameter(param.ParamName.Value, lex.Evaluate()));
            }

            // Bit 2 of ImportSetting selects loading into history. For example, a setting of 3
            // gives 3 & 2 = 2, which is true, while 1 gives 0, which is false.
            bool isLoadToHistory = (pio.ImportRecord.ImportSetting.Value & 2) != 0;
            
            process.SetProcesStatus(0, "Загрузка справочника " + procedure_name);
            foreach (var file in archiv)
            {
                // pars is rebuilt for each entry, so FileName or TableName from one file does not
                // carry over to the next.
                List<IDbDataParameter> pars = new List<IDbDataParameter>();
                string file_name = Path.GetFileNameWithoutExtension(file.Key);
                string ext = Path.GetExtension(file.Key).ToUpper();
                string tempfile = null;

                switch (ext)
                {
                    case ".XML":
                        // The XSD check and the XML-specific steps run only for an XML setting
                        // with an XSD path and a non-empty pio.FilePath; otherwise the entry
                        // breaks out to the generic call after the switch.
                        if ((nu is NSI_UPDATE_XML xml) && !xml.XsdPath.IsNull && !string.IsNullOrEmpty(pio.FilePath.Value))
                        {
                            var xsd_errors = DataLoadUtils.CheckFileByXsdAndCollectErrors(xml.XsdPath.Value, file.Value);
                            XmlDocument doc = new XmlDocument();
                            // With no resolver, external references in the document are not
                            // resolved while it loads.
                            doc.XmlResolver = null;
                            // The document is read from this archive entry's bytes.
                            using (var ms = new MemoryStream(file.Value))
                            {
                                doc.Load(ms);
                            }
                            // The entry name is passed as tempfile only when loading to history;
                            // otherwise null is passed.
                            if (isLoadToHistory)
                            {
                                tempfile = file.Key;
                            }
                            DataLoadUtils.LoadDocAndCreateFlkFile1lvl(file_name, "IES.NSI_UPDATE", loadErrors, pio, xsd_errors, tempfile);
                            // An FLK error in one XML file ends the whole import at once: later
                            // entries are skipped and nu is not saved.
                            if (loadErrors.Count > 0)
                            {
                                processOutput[process] = FillAnswer(answer, loadErrors);
                                return;
                            }
                            // если данные в виде готового xml документа, то пытаемся использовать xml парсинг
                            if (nu.IsBulkLoad.Value && !xml.XmlBulkPath.IsNull)
                            {
                                // Bulk path: the parsed document is written to a temporary file
                                // and bulk loaded into VCIMPORT by XmlBulkPath. The procedure then
                                // runs in bulk mode with FileName and the user parameters, but
                                // without the Xml content.
                                pars.Add(Parser.Current.CreateParameter("FileName", file_name, DbType.AnsiString));
                                pars.AddRange(query_params);
                                List<FileToSQLItem> l = new List<FileToSQLItem>();
                                string st = _tempFileHolder.Get<TempFileHolder>().GetFile();
                                doc.Save(st);
                                l.Add(new XMLFileToSQLItem(st, null, xml.XmlBulkPath.Value, file.Key));
                                BulkLoadFilesToDbProcess.Run(l, "VCIMPORT");
                                DataLoadUtils.DBLoadRun(
                                    new DataLoadUtils.DBLoadRunOptions()
                                    {
                                        Procedure = procedure_name,
                                        IsBulkMode = true,
                                        Parameters = pars.ToDictionary(p => p.ParameterName),
                                        LoadErrors = loadErrors,
                                        FileName = file_name,
                                        DataName = "IES.NSI_UPDATE",
                                        Pio = pio,
                                        StatusSender = statusSender
                                    });
                                // continue skips the generic non-bulk call after the switch.
                                continue;
                            }
                        }
                        break;
                    case ".DBF":
                    case ".CSV":
                    case ".XLS":
                    case ".XLSX":
                        // Tabular files go through a converter. The database defaults to VCIMPORT
                        // and the schema to dbo when the setting leaves them null, and column type
                        // detection stays off unless an Excel setting turns it on.
                        ConverterParam cp = new ConverterParam
                        {
                            IsBulkLoad = nu.IsBulkLoad.Value,
                            DetectColumnTypes = false,
                            DefaultEncoding = Encoding.GetEncoding(srcEncoding),
                            SQLDbName = nu.SQLDbName.Value ?? "VCIMPORT",
                            SQLSchemaName = nu.SQLSchemaName.Value ?? "dbo",
                            DropExistingTables = nu.DropExistingTables.Value,
                            FileNameColumn = nu.FileNameColumn?.Value
                        };
                        // SkipRowCount is copied only when it is set, leaving the converter's own
                        // value otherwise.
                        if (!nu.SkipRowCount.IsNull)
                        {
                            cp.SkipRowCount = nu.SkipRowCount.Value;
                        }
                        if (nu is NSI_UPDATE_EXCEL xls)
                        {
                            cp.IsFirstRowAsColumnNames = xls.IsFirstRowAsColumnNames.Value;
                            cp.DetectColumnTypes = xls.DetectColumnTypes.Value;
                        }
                        // The target table is DestinationTable, or the dictionary name when that
                        // is empty; the same name is passed to the procedure as TableName.
                        string destination_table = nu.DestinationTable.IsEmpty
                            ? nu.DictionaryName.Value
                            : nu.DestinationTable.Value;
                        FileToSQLItem fts = new FileToSQLItem(null, destination_table, file.Key);
                        // A blank process gets two steps, added in this order: the format loader
                        // for this single file, then the setting's procedure. It then runs them.
                        Process pr = new Process("BLANK_PROCESS");
                        pr.DisableSorting = true;
                        pr.DisableMoving = true;
                        pars.Add(Parser.Current.CreateParameter("TableName", destination_table, DbType.AnsiString));
                        pars.AddRange(query_params);
                        switch (ext)
                        {
                            case ".DBF":
                                pr.Add(
                                    DBFLoadProcess.Create(
                                        new DBFConverterParam(cp),
                                        new[] { (fts, file.Value) }));
                                break;
                            case ".CSV":
                                pr.Add(
                                    CSVLoadProcess.Create(
                                        new CSVConverterParam(cp),
                                        new[] { (fts, file.Value) }));
                                break;
                            case ".XLS":
                                pr.Add(
                                    XLSLoadProcess.Create(
                                        new XLSConverterParam(cp),
                                        new[] { (fts, file.Value) }));
                                break;
                            case ".XLSX":
                                pr.Add(
                                    XLSXLoadProcess.Create(
                                        new XLSConverterParam(cp),
                                        new[] { (fts, file.Value) }));
                                break;
                        }
                        pr.Add(
                            ExecStoredProcedureProcess.Create(nu.ProcedureName.Value, pars.ToDictionary(p => p.ParameterName)));
                        pr.Run();
                        continue;
                    // Entries with any other extension are skipped without an error.
                    default:
                        continue;
                }
                // Generic call for XML entries not handled above: the raw bytes go as binary Xml,
                // together with FileName and the user parameters.
                pars.Add(Parser.Current.CreateParameter("FileName", file_name, DbType.AnsiString));
                pars.Add(Parser.Current.CreateParameter("Xml", file.Value, DbType.Binary));
                pars.AddRange(query_params);
                DataLoadUtils.DBLoadRun(
                    new DataLoadUtils.DBLoadRunOptions()
                    {
                        Procedure = procedure_name,
                        IsBulkMode = false,
                        Parameters = pars.ToDictionary(p => p.ParameterName),
                        LoadErrors = loadErrors,
                        FileName = file_name,
                        DataName = "IES.NSI_UPDATE",
                        Pio = pio,
                        StatusSender = statusSender
                    });
            }

            // Reached after all entries. Errors from procedure calls do not stop the loop; they
            // are gathered and added to the answer here, and nu is saved either way.
            nu.Save();
            process.SetProcesStatus(100, "Готово...");

            if (loadErrors.Count > 0)
            {
                FillAnswer(answer, loadErrors);
            }
            processOutput[process] = answer;
        }
    }
}
