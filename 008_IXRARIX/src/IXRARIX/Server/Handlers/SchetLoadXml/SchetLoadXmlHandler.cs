/*
 * Loads data files into a record set identified by SchetID and records the outcome as a queue
 * result. Prepare copies bulk files into a temporary database before any transaction and asks for
 * one. Execute runs stored procedures under a per-SchetID lock, either one per file or a single
 * main procedure for bulk data. It then runs FLK checks on the collected errors and deletes older
 * SCHET versions. A successful QueueResult is written only if no step throws.
 */
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using GEst.Common;
using GEst.Server.Processing;
using IXRARIX.Entities;
using IXRARIX.Processes;
using RaldaVia.Common;

namespace IXRARIX.Server.Handlers.SchetLoadXml
{
    class SchetLoadXmlHandler : BaseHandler
    {
        /// <summary>
        /// Key under which this handler is registered for queued processes.
        /// </summary>
        public const string ProcessName = "SchetLoadXmlProcess";

        public override List<ProcessKey> GetProcessKeys()
        {
            // Keeps whatever keys the base handler provides and appends this handler's own.
            var result = base.GetProcessKeys();
            result.Add(new ProcessKey(ProcessName));
            return result;
        }

        public override void Prepare(Process process, ProcessOutput processOutput)
        {
            // Process objects of any other type are ignored here and in Execute.
            SchetLoadData data = process.Object as SchetLoadData;
            if (data != null)
            {
                if (data.IsBulk)
                {
                    data.StatusSender?.Invoke(20, $"Загрузка {DataLoadUtils.GetProcessCaption(data.Schet.DataName, 0)}");
                    // The target database comes from the TEMP_LOAD_DB app setting, falling back to
                    // tempdb when it is missing.
                    string dbName = ConfigurationManager.AppSettings["TEMP_LOAD_DB"] ?? "tempdb";
                    BulkLoadFilesToDbProcess.Run(DataLoadUtils.LoadFileDatasToSQLItems(data.LoadFiles), dbName);
                }
                // Set for every SchetLoadData, bulk or not, so the load procedures and deletions
                // run inside a transaction.
                process.NeedTransaction = true;
            }
        }

        public override void Execute(Process process, ProcessOutput processOutput)
        {
            SchetLoadData data = process.Object as SchetLoadData;
            if (data != null)
            {
                // Serialises loads for the same SchetID; the matching Set in finally releases it
                // even when a procedure or FLK check throws.
                SchetReestrProcessHandler.SchetBDLocker.Wait(data.Schet.SchetID.Value);
                try
                {
                    ServerProcessor.GetTransaction(out var token);
                    int i = 0;
                    if (!data.IsBulk)
                    {
                        foreach (var file in data.LoadFiles)
                        {
                            var parameters = new Dictionary<string, object>();
                            parameters.Add("SchetID", data.Schet.PrimaryKey);
                            parameters.Add("xml", file._xml);
                            parameters.Add("type", data.Schet.DataIndex);
                            // Passes DBNull when either the current user or the current worker is
                            // missing, otherwise the worker's key.
                            parameters.Add("Worker", LocalConfiguration.CurrentUser == null || LocalConfiguration.CurrentWorker == null ? System.DBNull.Value : LocalConfiguration.CurrentWorker.PrimaryKey);
                            // Progress is reported as 20 + i * 40, so with i at 0 this is 20.
                            data.StatusSender?.Invoke(20 + i * 40, $"Загрузка {DataLoadUtils.GetProcessCaption(data.Schet.DataName, i)}");
                            DataLoadUtils.DBLoadRun(file._procedureName, false, parameters, data.LoadErrors, data.FileName, data.Schet.DataName, data.ProcessImportObject, data.StatusSender);
                        }
                    }
                    else
                    {
                        // Raises i to 1, so the progress below is 60 and the caption index later
                        // is 1.
                        i++;
                        data.StatusSender?.Invoke(i * 40 + 20, "Обработка данных...");
                        var parameters = new Dictionary<string, object>();
                        parameters.Add("SchetID", data.Schet.PrimaryKey);
                        parameters.Add("type", data.Schet.DataIndex);
                        parameters.Add("Worker", LocalConfiguration.CurrentUser == null || LocalConfiguration.CurrentWorker == null ? System.DBNull.Value : LocalConfiguration.CurrentWorker.PrimaryKey);
                        // Only the main procedure runs here; it works on the rows copied by
                        // Prepare rather than on per-file XML.
                        DataLoadUtils.DBLoadRun(data.MainProcedure, data.IsBulk, parameters, data.LoadErrors, data.FileName, data.Schet.DataName, data.ProcessImportObject, data.StatusSender);
                    }

                    // Checks the errors gathered by the procedure runs; a failed result aborts
                    // with a QueueResultException that carries it.
                    var flk = DataLoadUtils.FLKProcessing(DataLoadUtils.GetPartOfPathSchet(data.Schet.DataName, data.SchetData), data.SchetLoadHistory, data.LoadErrors);
                    if (flk != null && !flk.Success)
                        throw new QueueResultException(flk, null, "Обнаружены ошибки при загрузке через процедуру");

                    if (data.OldSchetIds != null)
                    {
                        data.StatusSender?.Invoke(70, string.Format("Удаление старых версий счета реестра...", DataLoadUtils.GetProcessCaption(data.Schet.DataName, i)));
                        foreach (var item in data.OldSchetIds)
                        {
                            TraceWrapper.WriteLine($"Счёт удалён: {item}", "Критерии удаления");
                            // Marks the load history as a reload once any older version is
                            // present.
                            data.SchetLoadHistory.IsReloaded.Value = true;
                            var p = GEst.Processes.LowLevel.KernelDeleteProcess.Create((SCHET)BaseObject.GetInstance(data.Schet.DataIndex, item));
                            // IsFull = 1 requests a full deletion of each older SCHET instance.
                            p.SetParameterValue("Params", new Hashtable { { "IsFull", 1 } });
                            p.Run();
                        }
                    }

                    // The result is keyed by the load history's KernelId and is reached only when
                    // every earlier step succeeded.
                    processOutput[process] = new QueueResult(data.SchetLoadHistory.KernelId)
                    {
                        Success = true
                    };
                }
                finally
                {
                    SchetReestrProcessHandler.SchetBDLocker.Set(data.Schet.SchetID.Value);
                }
            }
        }
    }
}
