/*
 * Runs the "ExpertiseResultTat" import for an uploaded PROCESS_IMPORT_OBJECT in two stages that
 * share state through process data. ImportPrepare splits the upload into LoadFileData entries and
 * runs the FLK check on what DataLoadUtils.LoadFiles returns. It stores the entry list under
 * process.Name + "_load_files" and returns false with the FLK result when the check fails.
 * ImportExecute reads that list back, runs each entry's own stored procedure in bulk mode, and
 * then checks all collected load errors at once. The process output ends up as either the FLK
 * result or a QueueResult for the load history record.
 */
using IXRARIX.Entities;
using RaldaVia.Common;
using IXRARIX.Entities.Common_Classes;
using System.Collections.Generic;
using System.Linq;

namespace IXRARIX.Server.Handlers.ImportDataHandlers
{
    internal class ExpertiseResultTatProcessHandler : ImportDataHandler
    {
        public override List<ProcessKey> GetProcessKeys()
        {
            var keyList = base.GetProcessKeys();
            keyList.Add(new ProcessKey("ExpertiseResultTat", "IES.PROCESS_IMPORT_OBJECT"));
            return keyList;
        }

        internal override bool ImportPrepare(RaldaVia.Common.Process process, ProcessOutput processOutput, LOAD_HISTORY lh)
        {
            var pio = (PROCESS_IMPORT_OBJECT)process.Object;
            byte[] content = base.GetContent(pio);
            process.SetProcesStatus(0, "Загрузка результатов отбора на экспертизу");
            process.SetProcesStatus(10, "Проведение ФЛК контроля...");
            var LoadErrors = new Dictionary<string, string>();
            var loadFiles = new List<LoadFileData>();
            // LoadFiles fills loadFiles with the per-file XML and procedure names; its returned
            // dictionary is what the FLK check below inspects.
            var urlDictionary = DataLoadUtils.LoadFiles(pio.Filename.Value, content, loadFiles, LoadErrors, string.Empty, pio, null, null);
            // флк контроль
            var encoding = process.GetParameter("FlkFileOutputEncodingParam") as System.Text.Encoding ?? IesConst.Encoding.Windows1251;
            // A null result counts as a pass, so only an explicit Success == false stops the
            // import.
            var loadResult = DataLoadUtils.FLKProcessing(null, lh, encoding, urlDictionary);
            if (loadResult != null && !loadResult.Success)
            {
                processOutput[process] = loadResult;
                return false;
            }
            // ImportExecute reads the list from this exact key, so both stages must see the same
            // process.Name.
            process.SetDataValue(process.Name + "_load_files", loadFiles);
            return true;
        }

        internal override void ImportExecute(RaldaVia.Common.Process process, ProcessOutput processOutput, LOAD_HISTORY lh)
        {
            process.SetProcesStatus(30, "Загрузка RF файла...");
            // The cast expects the List<LoadFileData> that ImportPrepare stored for this process
            // name.
            var loadFiles = (List<LoadFileData>)process.GetDataValue(process.Name + "_load_files");
            var sender = base.GetStatusSender(process);
            var pio = (PROCESS_IMPORT_OBJECT)process.Object;
            var LoadErrors = new Dictionary<string, string>();
            // One error dictionary is shared across all entries, so the single FLK check after the
            // loop covers every file.
            foreach (var loadFile in loadFiles)
            {
                var parameters = new List<System.Data.IDbDataParameter>();
                // Each entry's XML text is sent as an AnsiString "xml" parameter to the procedure
                // that the entry names.
                parameters.Add(GEst.Parsing.Parser.Current.CreateParameter("xml", loadFile._xml, System.Data.DbType.AnsiString));
                DataLoadUtils.DBLoadRun(new DataLoadUtils.DBLoadRunOptions
                {
                    Procedure = loadFile._procedureName,
                    IsBulkMode = true,
                    Parameters = parameters.ToDictionary(p => p.ParameterName, p => p),
                    LoadErrors = LoadErrors,
                    FileName = pio.Filename.Value,
                    DataName = "IES.NSI_UPDATE",
                    Pio = pio,
                    StatusSender = sender
                });
            }
            var encoding = process.GetParameter("FlkFileOutputEncodingParam") as System.Text.Encoding ?? IesConst.Encoding.Windows1251; // загрузка
            // The check runs once over the accumulated errors; a null result is treated as
            // success.
            var loadResult = DataLoadUtils.FLKProcessing(null, lh, encoding, LoadErrors);
            if (loadResult != null && !loadResult.Success)
            {
                processOutput[process] = loadResult;
            }
            else
            {
                // Success output references the load history record, and only this branch reports
                // 100%.
                processOutput[process] = new QueueResult(lh.KernelId);
                process.SetProcesStatus(100, "Готово...");
            }
        }
    }
}
