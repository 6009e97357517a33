/*
 * Loads a ROD file in two stages that share state through process data keyed by the process name.
 * ImportPrepare builds a ROD_FILE, splits the content into per-procedure XML fragments and runs
 * format checks (FLK). It then looks up an earlier file this one replaces and saves the new file
 * at once. ImportExecute runs each fragment through its stored procedure with the file ID and the
 * current worker, then checks the collected errors. Only when they pass does it drop the earlier
 * file with sp_rod_file_drop_v1 and return the new one.
 */
using GEst.Common;
using GEst.Expression;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using GEst.Parsing;
using GEst.Processes;
using IXRARIX.Entities;
using IXRARIX.Entities.Common_Classes;
using RaldaVia.Common;
using RaldaVia.Entities;
using GEst.Common.Fields;

namespace IXRARIX.Server.Handlers.ImportDataHandlers;

internal class RodImportProcessHandler : ImportDataHandler
{
    public override List<ProcessKey> GetProcessKeys()
    {
        List<ProcessKey> result = base.GetProcessKeys();
        result.Add(new ProcessKey("RodImport", "IES.PROCESS_IMPORT_OBJECT"));
        return result;
    }

    /// <summary>Проверки перед загрузкой</summary>
    /// <returns>false - остановить загрузку</returns>
    internal override bool ImportPrepare(Process process, ProcessOutput processOutput, LOAD_HISTORY lh)
    {
        PROCESS_IMPORT_OBJECT pio = (PROCESS_IMPORT_OBJECT)process.Object;
        // Stays null unless an earlier file is found, and only then is the _delRodFilePK key set
        // for ImportExecute to test.
        object rodFilePK = null;
        byte[] content = GetContent(pio);
        process.SetProcesStatus(0, "Загрузка сведений о онкобольных");

        ROD_FILE file = (ROD_FILE)ROD_FILE.GetInstance("IES.ROD_FILE", true);
        file.Name.Value = pio.Filename.Value;
        file.SetContent(pio.GetContent(false));

        process.SetProcesStatus(10, "Проведение ФЛК контроля...");

        //Список файлов для FLK
        Dictionary<string, string> schetData = new Dictionary<string, string>();
        List<LoadFileData> loadFileDatas = new List<LoadFileData>();
        // Fills loadFileDatas with the fragments and schetData with header values such as VERSION,
        // YEAR and MONTH; the returned dictionary holds the errors.
        Dictionary<string, string> errorsList = DataLoadUtils.LoadFiles(pio.Filename.Value, content, loadFileDatas, schetData, file.DataName, pio);

        //Кодировка входного файла
        Encoding charSet = process.GetParameter("FlkFileOutputEncodingParam") as Encoding ?? IesConst.Encoding.Windows1251;

        QueueResult result = DataLoadUtils.FLKProcessing(string.Empty, lh, charSet, errorsList);

        // если есть ошибки ФЛК контроля
        if (result != null && !result.Success)
        {
            // FLK errors end the load before anything is saved.
            processOutput[process] = result;
            return false;
        }

        process.SetProcesStatus(30, "Загрузка файла со сведениями об онкобольных...");

        // A file without a VERSION value is treated as version 1.0.
        string rodVersion = "1.0";

        if (schetData["VERSION"] != null)
        {
            rodVersion = schetData["VERSION"];
        }

        Criteria criteria = new Criteria();

        // A version 1.1 file replaces the earlier file of the same year and month whatever its
        // name, and YEAR and MONTH must parse as integers. Other versions replace only an earlier
        // file with the same version and name.
        if (rodVersion == "1.1")
        {
            criteria.Add(new Criterion(ROD_FILE.siaVERSION, new ConstOperand(rodVersion)));
            criteria.Add(new Criterion(ROD_FILE.siaYEAR, new ConstOperand(int.Parse(schetData["YEAR"]))));
            criteria.Add(new Criterion(ROD_FILE.siaMONTH, new ConstOperand(int.Parse(schetData["MONTH"]))));
        }
        else
        {
            criteria.Add(new Criterion(ROD_FILE.siaVERSION, new ConstOperand(rodVersion)));
            criteria.Add(new Criterion(FILE.siaName, new ConstOperand(pio.Filename.Value)));
        }

        Query query = new Query("IES.ROD_FILE");
        query.Condition = criteria;

        query.ReturnAttributes.Add(FILE.siaFileID);
        query.IsolationLevel = IsolationLevel.ReadUncommitted;
        // At most one earlier file is taken. The uncommitted read does not wait on locks held by
        // other transactions.
        query.Top = 1;

        QueryResult queryResult = query.Run();

        if (queryResult.Count > 0)
        {
            // The primary key, not the fetched FileID attribute, is what the drop procedure later
            // receives.
            rodFilePK = queryResult[0].PrimaryKey;
            process.SetDataValue(process.Name + "_delRodFilePK", rodFilePK);
        }

        // Saved during preparation so that its FileID exists when the procedures run in
        // ImportExecute.
        file.Save();

        process.SetDataValue(process.Name + "_load_files", loadFileDatas);
        process.SetDataValue(process.Name + "_ROD_FILE", file);
        process.SetDataValue(process.Name + "_file_data", schetData);

        return true;
    }

    /// <summary>Загрузка</summary>
    internal override void ImportExecute(Process process, ProcessOutput processOutput, LOAD_HISTORY lh)
    {
        Action<int, string> statusSender = GetStatusSender(process);
        PROCESS_IMPORT_OBJECT pio = (PROCESS_IMPORT_OBJECT)process.Object;

        Dictionary<string, string> loadErrors = new Dictionary<string, string>();

        List<LoadFileData> loadFileDatas = (List<LoadFileData>)process.GetDataValue(process.Name + "_load_files");
        ROD_FILE file = (ROD_FILE)process.GetDataValue(process.Name + "_ROD_FILE");

        foreach (LoadFileData loadFileData in loadFileDatas)
        {
            List<IDbDataParameter> parameters = new List<IDbDataParameter>();
            parameters.Add(Parser.Current.CreateParameter(file.FileID.Description, "FileID", file.FileID.Value));
            parameters.Add(Parser.Current.CreateParameter("xml", loadFileData._xml, DbType.AnsiString));
            // Without a current worker the Worker parameter is still sent, as a Guid-typed DBNull,
            // so every procedure gets the same three parameters.
            if (LocalConfiguration.CurrentWorker != null)
                parameters.Add(Parser.Current.CreateParameter(LocalConfiguration.CurrentWorker.WorkerID.Description,
                    "Worker", LocalConfiguration.CurrentWorker.WorkerID.Value));
            else
                parameters.Add(Parser.Current.CreateParameter("Worker", DBNull.Value, DbType.Guid));

            DataLoadUtils.DBLoadRunOptions dbLoadOptions = new DataLoadUtils.DBLoadRunOptions
            {
                Procedure = loadFileData._procedureName,
                IsBulkMode = false,
                Parameters = parameters.ToDictionary((IDbDataParameter p) => p.ParameterName, (IDbDataParameter p) => p),
                LoadErrors = loadErrors,
                FileName = pio.Filename.Value,
                DataName = file.DataName,
                Pio = pio,
                StatusSender = statusSender
            };
            // Every run adds to the same loadErrors dictionary, so the FLK step below sees errors
            // from all fragments.
            DataLoadUtils.DBLoadRun(dbLoadOptions);
        }

        //ФЛК для БД

        Encoding charSet = process.GetParameter("FlkFileOutputEncodingParam") as Encoding ?? IesConst.Encoding.Windows1251;

        QueueResult result = DataLoadUtils.FLKProcessing(string.Empty, lh, charSet, loadErrors);

        // если есть ошибки ФЛК контроля
        if (result != null && !result.Success)
        {
            processOutput[process] = result;
        }
        else
        {
            object obj;
            // The key exists only when ImportPrepare found an earlier file.
            if (process.TryGetDataValue(process.Name + "_delRodFilePK", out obj))
            {
                process.SetProcesStatus(70, "Удаление старой версии файла...");
                Dictionary<string, object> parameters = new Dictionary<string, object>();
                parameters.Add("FileID", obj);

                // The old file is dropped only after the new one loaded without FLK errors, so a
                // failed load keeps it.
                ExecStoredProcedureProcess.Run("sp_rod_file_drop_v1", parameters);
            }

            processOutput[process] = new QueueResult(lh.KernelId) { obj = file };
            process.SetProcesStatus(100, "Готово...");
        }
    }

    public RodImportProcessHandler()
    {
    }
}
