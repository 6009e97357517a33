/*
 * Loads an RfSchet file in two stages. ImportPrepare builds an unsaved RF_SCHET_FILE from the
 * incoming content, splits the content into per-procedure XML fragments through
 * DataLoadUtils.LoadFiles and runs format checks (FLK) on them. Only version 1.0 files that pass
 * go on, with the fragments and the file entity handed over through process data keyed by the
 * process name. ImportExecute saves the new file, feeds every fragment to its stored procedure and
 * runs FLK on the collected database errors. On success it deletes an earlier file of the same
 * name and returns the new one.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using GEst.Expression;
using GEst.Parsing;
using IXRARIX.Entities;
using IXRARIX.Entities.Common_Classes;
using GEst.Common;
using GEst.Common.Fields;
using RaldaVia.Common;
using RaldaVia.Entities;

namespace IXRARIX.Server.Handlers.ImportDataHandlers;

internal class RfSchetProcessHandler : ImportDataHandler
{
    public override List<ProcessKey> GetProcessKeys()
    {
        List<ProcessKey> result = base.GetProcessKeys();
        result.Add(new ProcessKey("RfSchet", "IES.PROCESS_IMPORT_OBJECT"));
        return result;
    }

    /// <summary>Проверки перед загрузкой</summary>
    /// <returns>false - остановить загрузку</returns>
    internal override bool ImportPrepare(Process process, ProcessOutput processOutput, LOAD_HISTORY lh)
    {
        PROCESS_IMPORT_OBJECT pio = (PROCESS_IMPORT_OBJECT)process.Object;

        byte[] content = GetContent(pio);
        //файл для загрузки
        RF_SCHET_FILE file = (RF_SCHET_FILE)RF_SCHET_FILE.GetInstance("IES.RF_SCHET_FILE", true);
        file.SetContent(pio.GetContent(false));

        file.Name.Value = pio.Filename.Value;

        process.SetProcesStatus(10, "Проведение ФЛК контроля...");

        //Список файлов для FLK
        List<LoadFileData> loadFileDatas = new List<LoadFileData>();
        Dictionary<string, string> schetData = new Dictionary<string, string>();
        // LoadFiles fills loadFileDatas and schetData and returns the errors it found; schetData
        // is read for its VERSION value below.
        Dictionary<string, string> errorsList = DataLoadUtils.LoadFiles(pio.Filename.Value, content, loadFileDatas, schetData, file.DataName, pio);

        //Кодировка входного файла
        Encoding charSet = process.GetParameter("FlkFileOutputEncodingParam") as Encoding ?? IesConst.Encoding.Windows1251;

        // A null result counts as success, the same as one with Success set.
        QueueResult result = DataLoadUtils.FLKProcessing(string.Empty, lh, charSet, errorsList);

        // если есть ошибки ФЛК контроля
        if (result != null && !result.Success)
        {
            processOutput[process] = result;
            return false;
        }

        string schetVersion = "1.0";

        if (schetData["VERSION"] != null)
        {
            schetVersion = schetData["VERSION"];
        }

        // Any version other than 1.0 ends the load here with status 100 and no entry in
        // processOutput.
        if (schetVersion == "1.0")
        {
            // ImportExecute finds the prepared data by these process-name keys, so the suffixes
            // must match on both sides.
            process.SetDataValue(process.Name + "_load_files", loadFileDatas);
            process.SetDataValue(process.Name + "_RF_SCHET_FILE", file);
            process.SetDataValue(process.Name + "_schet_data", schetData);
            return true;
        }
        process.SetProcesStatus(100, "Готово...");
        return false;
    }

    /// <summary>Загрузка</summary>
    internal override void ImportExecute(Process process, ProcessOutput processOutput, LOAD_HISTORY lh)
    {
        Action<int, string> statusSender = GetStatusSender(process);

        PROCESS_IMPORT_OBJECT pio = (PROCESS_IMPORT_OBJECT)process.Object;
        // These casts rely on ImportPrepare having stored the values and returned true.
        List<LoadFileData> loadFileDatas = (List<LoadFileData>)process.GetDataValue(process.Name + "_load_files");
        RF_SCHET_FILE file = (RF_SCHET_FILE)process.GetDataValue(process.Name + "_RF_SCHET_FILE");

        //Поиск файлов с тем же именем и их удаление
        Query query = new Query("IES.RF_SCHET_FILE");
        Criteria criteria = new Criteria();
        criteria.Add(new Criterion(new Path(RF_SCHET_FILE.siaFileName), new ConstOperand(pio.Filename.Value)));
        query.Condition = criteria;

        // Only the file ID is fetched and at most one match is taken. The uncommitted read does
        // not wait on locks held by other transactions.
        query.ReturnAttributes.Add(FILE.siaFileID);
        query.IsolationLevel = IsolationLevel.ReadUncommitted;
        query.Top = 1;

        QueryResult result = query.Run();

        RF_SCHET_FILE existFile = null;
        if (result.Count != 0)
        {
            existFile = (RF_SCHET_FILE)result[0];
            // The old file is deleted only after the new one is saved and its rows load without
            // format-check errors, so a failed load keeps the old version.
        }

        file.FileName.Value = pio.Filename.Value;
        file.Date.Value = DateTime.Now;
        // The new file is saved before the loop because its FileID is passed to every stored
        // procedure.
        file.Save();

        // One error dictionary is shared by all procedure runs, so the FLK step below sees the
        // errors of every fragment together.
        Dictionary<string, string> loadErrors = new Dictionary<string, string>();

        foreach (LoadFileData loadFileData in loadFileDatas)
        {
            List<IDbDataParameter> parameters = new List<IDbDataParameter>();
            parameters.Add(Parser.Current.CreateParameter(file.FileID.Description, "FileID", file.FileID.Value));
            // The fragment is sent as a non-Unicode string. ToDictionary below keys parameters by
            // name, so the two names must stay distinct.
            parameters.Add(Parser.Current.CreateParameter("xml", loadFileData._xml, DbType.AnsiString));

            DataLoadUtils.DBLoadRunOptions dbLoadRunOptions = new DataLoadUtils.DBLoadRunOptions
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
            DataLoadUtils.DBLoadRun(dbLoadRunOptions);
        }

        //ФЛК для БД

        Encoding charSet = process.GetParameter("FlkFileOutputEncodingParam") as Encoding ?? IesConst.Encoding.Windows1251;

        QueueResult flkResult = DataLoadUtils.FLKProcessing(string.Empty, lh, charSet, loadErrors);

        // если есть ошибки ФЛК контроля
        if (flkResult != null && !flkResult.Success)
        {
            // On FLK errors the newly saved file stays as it is and the status is not set to 100.
            processOutput[process] = flkResult;
        }
        else
        {
            if (existFile != null)
            {
                existFile.Delete();
            }
            // The output carries the saved file entity itself.
            processOutput[process] = new QueueResult(lh.KernelId) { obj = file };
            process.SetProcesStatus(100, "Готово...");
        }
    }
}
