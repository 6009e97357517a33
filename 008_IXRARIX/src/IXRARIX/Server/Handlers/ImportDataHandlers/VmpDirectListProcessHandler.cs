/*
 * Imports a VMP direct list file in two stages that share state through the process's data values.
 * ImportPrepare builds a VMP_DIRECT_LIST_FILE from the upload without saving it. It parses the
 * upload into per-procedure XML pieces and header values with DataLoadUtils.LoadFiles, then stops
 * with the FLK result if checks fail, or stores the file, header values and pieces for the next
 * stage. ImportExecute reads them back and looks up an earlier list with the same file name, year,
 * month and organisation code. It then runs each piece's stored procedure, and only if FLK passes
 * does it delete the earlier list and save the new file. On failure no earlier list is removed and
 * the file is not saved.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using GEst.Common;
using GEst.Expression;
using IXRARIX.Entities;
using RaldaVia.Common;
using GEst.Parsing;
using System.Data;
using Microsoft.Data.SqlClient;
using IXRARIX.Entities.Common_Classes;
using GEst.Processes;
using RaldaVia.Entities;
using IXRARIX.Entities.Processes;

namespace IXRARIX.Server.Handlers.ImportDataHandlers
{
    class VmpDirectListProcessHandler : ImportDataHandler
    {
        public override List<ProcessKey> GetProcessKeys()
        {
            List<ProcessKey> result = base.GetProcessKeys();
            result.Add(new ProcessKey(IXRARIX.Entities.ImportProcesses.VmpDirectList.Name, PROCESS_IMPORT_OBJECT._Entity));
            return result;
        }

        internal override bool ImportPrepare(Process process, ProcessOutput processOutput, LOAD_HISTORY lh)
        {
            PROCESS_IMPORT_OBJECT pio = (PROCESS_IMPORT_OBJECT)process.Object;
            byte[] content = this.GetContent(pio);
            process.SetProcesStatus(0, "Загрузка направление ВМП...");
            VMP_DIRECT_LIST_FILE file = (VMP_DIRECT_LIST_FILE)BaseObject.GetInstance("IES.VMP_DIRECT_LIST_FILE", true);
            file.SetContent(content);
            file.Name.Value = pio.Filename.Value;
            process.SetProcesStatus(10, "Распаковка файла...");
            // If the archive has no entries, First throws InvalidOperationException before any
            // parsing happens.
            var dictFiles = UnZipFilesProcess.Run(content);
            string inFileText;
            using (StreamReader sr = new StreamReader(dictFiles.First().Value, IesConst.Encoding.Windows1251))
            {
                inFileText = sr.ReadToEnd();
            }
            List<LoadFileData> loadFiles = new List<LoadFileData>();
            var schetData = new Dictionary<string, string>();
            // LoadFiles fills loadFiles with the pieces to load and schetData with header values,
            // and returns the errors that feed FLK.
            var loadErrors = DataLoadUtils.LoadFiles(file.Name.Value, file.Content.Value, loadFiles, schetData, file.DataName, pio);
            // определяем кодировку
            Encoding encoding = process.GetParameter("FlkFileOutputEncodingParam") as Encoding ?? IesConst.Encoding.Windows1251;
            var r = DataLoadUtils.FLKProcessing(string.Empty, lh, encoding, loadErrors);
            if (r != null && !r.Success)
            {
                processOutput[process] = r;
                // Returning false leaves the data values unset, so the later stage has nothing
                // stored to read.
                return false;
            }
            // Keys are prefixed with the process name; ImportExecute reads them back with the same
            // prefix, so it depends on this method having returned true for the same process.
            process.SetDataValue(process.Name + "_VMP_DIRECT_LIST_FILE", file);
            process.SetDataValue(process.Name + "_schet_data", schetData);
            process.SetDataValue(process.Name + "_load_files", loadFiles);
            return true;
        }

        internal override void ImportExecute(Process process, ProcessOutput processOutput, LOAD_HISTORY lh)
        {
            PROCESS_IMPORT_OBJECT pio = (PROCESS_IMPORT_OBJECT)process.Object;
            Action<int, string> sendStatus = this.GetStatusSender(process);
            Dictionary<string, string> LoadErrors = new Dictionary<string, string>();
            // The three values are cast straight back to their stored types.
            VMP_DIRECT_LIST_FILE file = (VMP_DIRECT_LIST_FILE)process.GetDataValue(process.Name + "_VMP_DIRECT_LIST_FILE");
            Dictionary<string, string> schetData = (Dictionary<string, string>)process.GetDataValue(process.Name + "_schet_data");
            List<LoadFileData> loadFiles = (List<LoadFileData>)process.GetDataValue(process.Name + "_load_files");
            process.SetProcesStatus(20, "Загрузка направлений ВМП...");
            Query query = new Query("IES.VMP_DIRECT_LIST");
            Criteria criteria = new Criteria();
            // The indexer throws KeyNotFoundException if LoadFiles did not supply any of FILENAME,
            // YEAR, MONTH or S_ORG_CODE.
            criteria.Add(new Criterion(VMP_DIRECT_LIST.siaFILENAME, new ConstOperand(schetData["FILENAME"])));
            criteria.Add(new Criterion(VMP_DIRECT_LIST.siaYEAR, new ConstOperand(schetData["YEAR"])));
            criteria.Add(new Criterion(VMP_DIRECT_LIST.siaMONTH, new ConstOperand(schetData["MONTH"])));
            criteria.Add(new Criterion(VMP_DIRECT_LIST.siaS_ORG_CODE, new ConstOperand(schetData["S_ORG_CODE"])));
            query.Condition = criteria;
            // The lookup runs before the new rows are loaded, so a match found here is an earlier
            // list, not this file's own data.
            query.IsolationLevel = IsolationLevel.ReadUncommitted;
            // Only existence and one primary key are needed; with several matches, only the first
            // row returned is later deleted.
            query.Top = 1;
            QueryResult result = query.Run();

            bool existsFile = false;
            if (result.Count > 0)
            {
                existsFile = true;
            }
            foreach (var file_p in loadFiles)
            {
                List<IDbDataParameter> parameters = new List<IDbDataParameter>();
                // The file's FileID is passed to each procedure even though the file itself is
                // saved only after all pieces load and pass FLK.
                parameters.Add(Parser.Current.CreateParameter(file.FileID.Description, "FileID", file.FileID.Value));
                parameters.Add(Parser.Current.CreateParameter("xml", file_p._xml, DbType.AnsiString));
                if (LocalConfiguration.CurrentWorker != null)
                {
                    parameters.Add(Parser.Current.CreateParameter(LocalConfiguration.CurrentWorker.WorkerID.Description, "Worker", LocalConfiguration.CurrentWorker.WorkerID.Value));
                }
                else
                {
                    // Without a current worker, the Worker parameter is still sent, as a
                    // Guid-typed DBNull.
                    parameters.Add(Parser.Current.CreateParameter("Worker", DBNull.Value, DbType.Guid));
                }
                // Each piece runs its own procedure, and errors from all pieces accumulate in one
                // LoadErrors dictionary checked once below.
                DataLoadUtils.DBLoadRun(new DataLoadUtils.DBLoadRunOptions
                {
                    Procedure = file_p._procedureName,
                    IsBulkMode = false,
                    Parameters = parameters.ToDictionary(p => p.ParameterName, p => p),
                    LoadErrors = LoadErrors,
                    FileName = pio.Filename.Value,
                    DataName = file.DataName,
                    Pio = pio,
                    StatusSender = sendStatus
                });
            }

            // определяем кодировку
            Encoding encoding = process.GetParameter("FlkFileOutputEncodingParam") as Encoding ?? IesConst.Encoding.Windows1251;
            var r = DataLoadUtils.FLKProcessing(string.Empty, lh, encoding, LoadErrors);
            if (r != null && !r.Success)
            {
                // On failure, the earlier list is kept, the new file is not saved and the status
                // stays at 20.
                processOutput[process] = r;
            }
            else
            {
                if (existsFile)
                {
                    // The earlier list is deleted only after the new data has loaded and passed
                    // FLK, using the key found before loading.
                    process.SetProcesStatus(70, "Удаление старой версии файла...");
                    Dictionary<string, object> parameters = new Dictionary<string, object>();
                    parameters.Add("DirectListID", result[0].PrimaryKey);
                    ExecStoredProcedureProcess.Run("sp_VMPDirectListDelete", parameters);
                }
                // The file is saved last, after any deletion, so a run that fails FLK leaves no
                // file record behind.
                file.Save();
                process.SetProcesStatus(100, "Готово...");
                // Возвращаем что все прошло успешно
                var q = new QueueResult(lh.KernelId);
                processOutput[process] = q;
            }
        }
    }
}
