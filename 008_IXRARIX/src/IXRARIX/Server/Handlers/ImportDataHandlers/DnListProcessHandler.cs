/*
 * Loads dispensary observation register files in two steps. ImportPrepare wraps the uploaded file
 * in a DN_LIST_FILE and parses it through DataLoadUtils.LoadFiles. It then runs the FLK check on
 * the parse results and, if that passes, stores the parsed parts, the file object and the header
 * values in process data under keys built from process.Name. ImportExecute reads them back under
 * the same keys, so it depends on ImportPrepare having succeeded first. Only files whose VERSION
 * value is 2.0 are pushed to the database, with an earlier file of the same name dropped
 * afterwards; every run that passes its checks ends by saving the file object.
 */
using GEst.Common;
using GEst.Expression;
using System.Collections.Generic;
using RaldaVia.Common;
using IXRARIX.Entities;
using IXRARIX.Entities.Common_Classes;
using System.Linq;
using System.Data;
using System;
using System.IO;
using System.Text;
using GEst.Processes;
using Path = GEst.Expression.Path;
using FILE = RaldaVia.Entities.FILE;
using RaldaVia.Server.Holders;
using IXRARIX.Entities.RequiredAttributeContexts;
using IXRARIX.Entities.Processes;
using IXRARIX.Processes;
using IXRARIX.Processes.Load;
using RaldaVia.Tools;
using File = System.IO.File;
using Parser = GEst.Parsing.Parser;

namespace IXRARIX.Server.Handlers.ImportDataHandlers
{
    /// <summary>
    /// Загрузка реестров диспансерного наблюдения
    /// </summary>
    class DnListProcessHandler : ImportDataHandler
    {
        /// <summary>
        /// Registers this handler under DnList for IES.PROCESS_IMPORT_OBJECT, on top of the keys
        /// the base handler returns.
        /// </summary>
        public override List<ProcessKey> GetProcessKeys()
        {
            List<ProcessKey> result = base.GetProcessKeys();
            result.Add(new ProcessKey("DnList", "IES.PROCESS_IMPORT_OBJECT"));
            return result;
        }

        internal override bool ImportPrepare(Process process, ProcessOutput processOutput, LOAD_HISTORY lh)
        {
            PROCESS_IMPORT_OBJECT pio = (PROCESS_IMPORT_OBJECT)process.Object;
            byte[] content = GetContent(pio);

            process.SetProcesStatus(0, "Загрузка сведений о диспансерном наблюдении");
            DN_LIST_FILE dlf = (DN_LIST_FILE)BaseObject.GetInstance("IES.DN_LIST_FILE", true);
            dlf.Name.Value = pio.Filename.Value;
            dlf.SetContent(pio.GetContent(false), null);

            process.SetProcesStatus(10, "Проведение ФЛК контроля...");
            
            List<LoadFileData> loadFilesData = new List<LoadFileData>();
            Dictionary<string, string> ddf_data = new Dictionary<string, string>();
            // LoadFiles fills loadFilesData and ddf_data, which are passed in empty, and returns
            // the dictionary of results that the FLK step below checks.
            Dictionary<string, string> fileResults = DataLoadUtils.LoadFiles(pio.Filename.Value, content, loadFilesData, ddf_data, dlf.DataName, pio, null, null);

            // The encoding for FLK report files comes from the process parameter; without it
            // Windows-1251 is used.
            Encoding outputEncoding = process.GetParameter("FlkFileOutputEncodingParam") as Encoding;
            if (outputEncoding == null)
                outputEncoding = IesConst.Encoding.Windows1251;

            QueueResult flkError = DataLoadUtils.FLKProcessing(string.Empty, lh, outputEncoding, fileResults);
            // A null result or a successful one both let the import go on; only an explicit
            // failure is sent back and stops it, before anything is stored for ImportExecute.
            if ((flkError != null) && !flkError.Success)
            {
                processOutput[process] = flkError;
                return false;
            }

            // Keys are prefixed with process.Name so that ImportExecute, reading with the same
            // prefix, finds exactly these objects.
            process.SetDataValue(process.Name + "_load_files", loadFilesData);
            process.SetDataValue(process.Name + "_DN_LIST_FILE", dlf);
            process.SetDataValue(process.Name + "_ddf_data", ddf_data);
            return true;
        }

        internal override void ImportExecute(Process process, ProcessOutput processOutput, LOAD_HISTORY lh)
        {
            process.SetProcesStatus(30, "Загрузка файла о диспансерном наблюдении...");
            Dictionary<string, string> loadErrors = new Dictionary<string, string>();

            Action<int, string> statusSender = GetStatusSender(process);

            // определяем объект импорта
            PROCESS_IMPORT_OBJECT pio = (PROCESS_IMPORT_OBJECT)process.Object;
            bool versionCheck = false;

            List<LoadFileData> loadFilesData = (List<LoadFileData>)process.GetDataValue(process.Name + "_load_files");
            DN_LIST_FILE dlf = (DN_LIST_FILE)process.GetDataValue(process.Name + "_DN_LIST_FILE");            
            Dictionary<string, string> ddf_data = (Dictionary<string, string>)process.GetDataValue(process.Name + "_ddf_data");

            // A missing ddf_data, a missing VERSION key or a null value all leave the default 1.0;
            // any version other than exactly 2.0 skips the database load and only saves the file
            // object below.
            string version = "1.0";
            if (ddf_data != null && ddf_data.TryGetValue("VERSION", out string fileVersion) && fileVersion != null) { version = fileVersion; }
            if (version == "2.0")
            {
                // Looks for an already stored DN_LIST_FILE with the same file name. This runs
                // before dlf.Save, and Top 1 keeps a single match, whose key is later passed to
                // the drop procedure.
                Query query = new Query("IES.DN_LIST_FILE");
                Criteria criteria = new Criteria();
                criteria.Add(new Criterion(new Path(FILE.siaName), new ConstOperand(pio.Filename.Value)));
                query.Condition = criteria;
                query.ReturnAttributes.Add(FILE.siaFileID);
                query.IsolationLevel = IsolationLevel.ReadUncommitted;
                query.Top = 1;
                QueryResult vresult = query.Run();
                if (vresult.Count > 0)
                {
                    versionCheck = true;
                }
                foreach (var lfd in loadFilesData)
                {
                    // Each loaded part goes to its own procedure with the new file's id, its XML
                    // text and the current worker, or a null Guid when no worker is set. The
                    // dictionary is keyed by parameter name, so duplicate names would make
                    // ToDictionary throw.
                    List<IDbDataParameter> queryParams = new List<IDbDataParameter>();
                    queryParams.Add(Parser.Current.CreateParameter("DlfID", dlf.FileID.Value, DbType.Guid));
                    queryParams.Add(Parser.Current.CreateParameter("xml", lfd._xml, DbType.AnsiString));
                    if (LocalConfiguration.CurrentWorker != null)
                    {
                        queryParams.Add(Parser.Current.CreateParameter(
                            LocalConfiguration.CurrentWorker.WorkerID.Description,
                            "Worker",
                            LocalConfiguration.CurrentWorker.WorkerID.Value));
                    }
                    else
                    {
                        queryParams.Add(Parser.Current.CreateParameter("Worker", DBNull.Value, DbType.Guid));
                    }

                    DataLoadUtils.DBLoadRun(
                        new DataLoadUtils.DBLoadRunOptions()
                        {
                            Procedure = lfd._procedureName,
                            IsBulkMode = false,
                            Parameters = queryParams.ToDictionary(p => p.ParameterName),
                            LoadErrors = loadErrors,
                            FileName = pio.Filename.Value,
                            DataName = dlf.DataName,
                            Pio = pio,
                            StatusSender = statusSender
                        });
                }
                Encoding outputEncoding = process.GetParameter("FlkFileOutputEncodingParam") as Encoding;
                if (outputEncoding == null)
                    outputEncoding = IesConst.Encoding.Windows1251;

                // Errors gathered from all procedure calls are checked together; a failure returns
                // before the old version is dropped and before dlf is saved, so the earlier file
                // stays in place.
                QueueResult flkError = DataLoadUtils.FLKProcessing(string.Empty, lh, outputEncoding, loadErrors);
                if ((flkError != null) && !flkError.Success)
                {
                    processOutput[process] = flkError;
                    return;
                }
                // The old version is dropped only after the new data loaded without an FLK
                // failure. For example, a second upload of the same name loads its rows first,
                // then calls sp_dn_list_drop_v2 with the first upload's record key.
                if (versionCheck == true)
                {
                    process.SetProcesStatus(70, "Удаление старой версии файла...");
                    Dictionary<string, object> procParams = new Dictionary<string, object>();
                    procParams.Add("FileID", vresult[0].PrimaryKey);
                    ExecStoredProcedureProcess.Run("sp_dn_list_drop_v2", procParams);
                }
            }
            // Reached for every version that did not fail above, including 1.0 files that loaded
            // nothing; the saved object is then returned to the client.
            dlf.Save();

            // отправляем в клиента ответ о записанной сущности
            processOutput[process] = new QueueResult(lh.KernelId) { obj = dlf };

            process.SetProcesStatus(100, "Готово...");
        }
    }
}
