/*
 * Imports a file for the DispDirec process in two phases. ImportPrepare runs the file through
 * LoadFiles and FLK checks. It then passes the load file list, an unsaved DISP_DIRECT_FILE holding
 * the raw content and the collected name data to ImportExecute through process data keyed by
 * process name. When the collected VERSION is 2.1, ImportExecute loads each file through its
 * stored procedure and replaces any earlier file with the same name; for other versions it only
 * saves the file record.
 */
using GEst;
using GEst.Common;
using GEst.Expression;
using GEst.Parsing;
using GEst.Processes;
using IXRARIX.Entities;
using IXRARIX.Entities.Common_Classes;
using IXRARIX.Processes;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Text;
using RaldaVia.Common;
using RaldaVia.Common.Logging;
using RaldaVia.Entities;
using RaldaVia.Expressions;
using RaldaVia.Tools;
using FileEntity = RaldaVia.Entities.FILE;

namespace IXRARIX.Server.Handlers.ImportDataHandlers
{
    internal class DispDirectProcessHandler : ImportDataHandler
    {
        public override List<ProcessKey> GetProcessKeys()
        {
            List<ProcessKey> result = base.GetProcessKeys();
            result.Add(new ProcessKey("DispDirec", "IES.PROCESS_IMPORT_OBJECT"));
            return result;
        }

        internal override bool ImportPrepare(Process process, ProcessOutput processOutput, LOAD_HISTORY lh)
        {
            PROCESS_IMPORT_OBJECT pio = (PROCESS_IMPORT_OBJECT)process.Object;

            byte[] data = GetContent(pio);

            process.SetProcesStatus(0, "Загрузка файла персональных данных");
            DISP_DIRECT_FILE dispDirectFile = (DISP_DIRECT_FILE)BaseObject.GetInstance("IES.DISP_DIRECT_FILE", true);
            dispDirectFile.Name.Value = pio.Filename.Value;

            // The record keeps pio.GetContent(), while LoadFiles works on the bytes returned by
            // GetContent(pio).
            dispDirectFile.SetContent(pio.GetContent());

            process.SetProcesStatus(10, "Проведение ФЛК контроля...");
            var partOfNames = new Dictionary<string, string>();
            var loadFiles = new List<LoadFileData>();
            // A null attachment list and a null load history are passed. The returned dictionary
            // feeds the FLK check, and partOfNames receives the common data that ImportExecute
            // later reads VERSION from.
            var res = DataLoadUtils.LoadFiles(pio.Filename.Value, data, loadFiles, partOfNames, dispDirectFile.DataName, pio, null, null);

            Encoding flkEncoding = process.GetParameter("FlkFileOutputEncodingParam") as Encoding ?? IesConst.Encoding.Windows1251;
            QueueResult flkResult = DataLoadUtils.FLKProcessing(string.Empty, lh, flkEncoding, res);

            // On FLK failure nothing is stored in process data, and the record is never saved.
            if (flkResult != null && !flkResult.Success)
            {
                processOutput[process] = flkResult;
                return false;
            }


            process.SetDataValue(process.Name + "_load_files", loadFiles);
            process.SetDataValue(process.Name + "_DISP_DIRECT_FILE", dispDirectFile);
            process.SetDataValue(process.Name + "_ddf_data", partOfNames);
            return true;
        }

        internal override void ImportExecute(Process process, ProcessOutput processOutput, LOAD_HISTORY lh)
        {
            process.SetProcesStatus(30, "Загрузка файла персональных данных...");
            PROCESS_IMPORT_OBJECT pio = (PROCESS_IMPORT_OBJECT)process.Object;
            var statusSender = GetStatusSender(process);

            var loadErrors = new Dictionary<string, string>();
            var existingFileName = false;
            var ddfVersion = "1.0";
            var loadFiles = (List<LoadFileData>)process.GetDataValue(process.Name + "_load_files");
            var dispDirectFile = (DISP_DIRECT_FILE)process.GetDataValue(process.Name + "_DISP_DIRECT_FILE");
            var partOfNames = (Dictionary<string, string>)process.GetDataValue(process.Name + "_ddf_data");
            // The indexer needs a VERSION key to be present in the data. Only a non-null value
            // replaces the 1.0 default, and any version other than 2.1 goes straight to saving the
            // record.
            if (partOfNames["VERSION"] != null)
            {
                ddfVersion = partOfNames["VERSION"];
            }
            if (ddfVersion == "2.1")
            {
                // Looks up at most one existing DISP_DIRECT_FILE with the same name, reading
                // uncommitted data. The result decides whether an older copy is deleted after a
                // successful load.
                Query qry = new Query("IES.DISP_DIRECT_FILE");
                Criteria cri = new Criteria();

                cri.Add(new Criterion(new Path(FileEntity.siaName), new ConstOperand(pio.Filename.Value)));
                qry.Condition = cri;
                qry.ReturnAttributes.Add(FileEntity.siaFileID);

                qry.IsolationLevel = IsolationLevel.ReadUncommitted;
                qry.Top = 1;
                QueryResult qr = qry.Run();

                if (qr.Count > 0)
                {
                    existingFileName = true;
                }
                // Each load file runs its own procedure with the new record's FileID as DdfID, its
                // XML and the current worker, or a null Worker when there is none. Errors are
                // collected in loadErrors.
                foreach (var item in loadFiles)
                {
                    var pars = new List<IDbDataParameter>();
                    pars.Add(Parser.Current.CreateParameter("DdfID", dispDirectFile.FileID.Value, DbType.Guid));
                    pars.Add(Parser.Current.CreateParameter("xml", item._xml, DbType.AnsiString));
                    if (LocalConfiguration.CurrentWorker != null)
                    {
                        pars.Add(Parser.Current.CreateParameter(LocalConfiguration.CurrentWorker.WorkerID.Description, "Worker", LocalConfiguration.CurrentWorker.WorkerID.Value));
                    }
                    else
                    {
                        pars.Add(Parser.Current.CreateParameter("Worker", DBNull.Value, DbType.Guid));
                    }

                    DataLoadUtils.DBLoadRun(new DataLoadUtils.DBLoadRunOptions()
                    {
                        Procedure = item._procedureName,
                        IsBulkMode = false,
                        Parameters = pars.ToDictionary(p => p.ParameterName, p => p),
                        LoadErrors = loadErrors,
                        FileName = pio.Filename.Value,
                        DataName = dispDirectFile.DataName,
                        Pio = pio,
                        StatusSender = statusSender
                    });
                }
                Encoding flkEncoding = process.GetParameter("FlkFileOutputEncodingParam") as Encoding ?? IesConst.Encoding.Windows1251;
                QueueResult flkResult = DataLoadUtils.FLKProcessing(string.Empty, lh, flkEncoding, loadErrors);

                // Errors from the procedures go through the FLK check. On failure the method
                // returns before deleting the old file or saving the record.
                if (flkResult != null && !flkResult.Success)
                {
                    processOutput[process] = flkResult;
                    return;
                }
                else
                {
                    if (existingFileName)
                    {
                        process.SetProcesStatus(70, "Удаление старой версии файла...");
                        Dictionary<string, object> dict = new Dictionary<string, object>();
                        // The old file is removed by the primary key of the row the query found,
                        // after the new rows are loaded and before the new record is saved.
                        dict.Add("FileID", qr[0].PrimaryKey);
                        ExecStoredProcedureProcess.Run("sp_PersDel_V2_1", dict);
                    }
                }
            }
            dispDirectFile.Save();
            // The success output is an empty QueueResult for the load history's kernel.
            processOutput[process] = new QueueResult(lh.KernelId);
            process.SetProcesStatus(100, "Готово...");
        }

    }
}
