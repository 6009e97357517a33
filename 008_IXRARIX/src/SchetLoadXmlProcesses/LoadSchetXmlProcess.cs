/*
 * Imports invoice-registry XML into the database as a long-running process. While holding a lock
 * keyed by the invoice id, Execute opens one transaction. It either imports each XML file directly
 * or stages the first file in a temporary database and runs a record loader over it. It then
 * checks the queued procedure results for the invoice and deletes the older versions listed in
 * NeedsDupChecks. Only after all of that does it output a successful QueueResult carrying the
 * invoice id.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using RaldaVia.Common;
using RaldaVia.Common.Logging;
using IXRARIX.Entities;
using RaldaVia.Tools;
using RaldaVia.SDProcessing.Xml;
using RaldaVia.Entities;
using IXRARIX.Entities.Holders;
using IXRARIX.Server.Handlers.SchetLoadXml;
using RaldaVia.Exceptions;
using RaldaVia.WebApi.Holders;
using RaldaVia.WebApi;
using RaldaVia.WebApi.Scoped.Holders;
using Newtonsoft.Json;
using RaldaVia.Expressions;
using RaldaVia.WebApi.Scoped;

namespace SchetLoadXmlProcesses
{
	class LoadSchetXmlProcess : ProcessBase
	{
        public override List<IXRARIX.Entities.Messaging.WorkAction> GetProcesses()
		{
			List<IXRARIX.Entities.Messaging.WorkAction> actList = base.GetProcesses();
			// Registered without an entity type, so the action is matched by name alone.
			actList.Add(new IXRARIX.Entities.Messaging.WorkAction("SchetLoadXmlProcess", null));
			return actList;
		}

        public override void OnStart(Process p, ProcessOutput pout)
        {
            // Marks the process as long-running in OnStart, before Execute does the loading.
            p.SetLongRunning(true);
        }

		public override void Execute(Process p, ProcessOutput pout)
		{
            CancellationToken cancellationToken = default;

            // Only a SchetLoadContext is processed; any other object makes Execute do nothing.
            if (p.getObjectWoNull() is SchetLoadContext schetProcess)
            {
                // Paired with the Exit in finally, so the lock for this SchetID is released even
                // when an import, the result check or a deletion throws. Enter sits outside the
                // try, so a failing Enter is never matched by an Exit.
                DenyParallelSchetXmlLoadingHolder.Locks.Enter(schetProcess.SchetID);
                try
                {
                    // Every import and staging call below shares this one transaction and its
                    // connection.
                    IDbTransaction trans = DBConnections.BeginTransaction(ref cancellationToken);
                    int i = 0;

                    if (schetProcess.temp == false)
                    {
                        foreach (LoadFileData file in schetProcess.XmlLoadDataEnumerable)
                        {
                            // Worker is DBNull when there is no current user or no current auth;
                            // otherwise it is the user's ID string.
                            Dictionary<string, object> loadParams = new Dictionary<string, object>
                            {
                                { "SchetID", schetProcess.SchetID.ToString() },
                                { "xml", file.XmlRA.Data },
                                { "type", SchetHolder.GetTypeCodeByGuid(schetProcess.SchetID) },
                                { "Worker", ((CurrentUserHolder.CurrentHolder[0] == null || AuthHolder.CurrentAuth == null) ? (object)DBNull.Value : CurrentUserHolder.CurrentHolder[0].ID.ToStringID()) }
                            };

                            // With i at 0, progress is reported as 20 together with the registry
                            // file name.
                            schetProcess.embeddableCallback?.Invoke(20 + (i * 40), $"Загрузка {schetProcess.SchetXmlFile.FILE_NAME_WP}");

                            // Each file is loaded by a SchetLoader_1 over that file, with its own
                            // XML passed in the "xml" parameter, and temp passed as false.
                            SQLUtils.SqlClassImporter(
                                trans.Connection,
                                trans,
                                new SchetLoader_1(file),
                                false,
                                loadParams,
                                schetProcess.postStepCallback,
                                schetProcess.sendEndProcessHandler,
                                schetProcess.SchetID.GetRowID(),
                                schetProcess.IsUlLoadSchet(),
                                schetProcess.ProcessID,
                                schetProcess.embeddableCallback
                            );
                        }
                    }
                    else
                    {
                        schetProcess.embeddableCallback?.Invoke(20 + (i * 30), $"Загрузка {schetProcess.SchetXmlFile.FILE_NAME_WP}");

                        // The staging database comes from the TEMP_LOAD_DB setting and falls back
                        // to "tempdb" when that is null.
                        string tempSchet = ConfigurationHolder.CurrentHolder.GetConfigurationValue("TEMP_LOAD_DB") ?? "tempdb";

                        SQLUtils.SqlClassImporter(
                            record: schetProcess.XmlLoadDataEnumerable.First(),
                            trans: trans,
                            destinationDB: tempSchet
                        );

                        i++;

                        schetProcess.embeddableCallback?.Invoke(60, $"Обработка данных...");
                        // There is no "xml" entry here because the data was already staged; the
                        // record loader reads it from there.
                        Dictionary<string, object> loadParams = new Dictionary<string, object>
                        {
                            { "SchetID", schetProcess.SchetID.ToString() },
                            { "type", SchetHolder.GetTypeCodeByGuid(schetProcess.SchetID) },
                            { "Worker", ((CurrentUserHolder.CurrentHolder[0] == null || AuthHolder.CurrentAuth == null) ? (object)DBNull.Value : CurrentUserHolder.CurrentHolder[0].ID.ToStringID()) }
                        };

                        // The second pass runs the context's record loader with temp passed as
                        // true.
                        SQLUtils.SqlClassImporter(
                            trans.Connection,
                            trans,
                            schetProcess.CreateRecordLoader(),
                            schetProcess.temp,
                            loadParams,
                            schetProcess.postStepCallback,
                            schetProcess.sendEndProcessHandler,
                            schetProcess.SchetID.GetRowID(),
                            schetProcess.IsUlLoadSchet(),
                            schetProcess.ProcessID,
                            schetProcess.embeddableCallback
                        );
                    }

                    // A null result means there is nothing to check. An unsuccessful result throws
                    // QueueResultException, which skips the deletions and the success output,
                    // though the lock is still released.
                    QueueResult questionResult = QueueResultHolder.CurrentHolder.SendQueueResultInSchet(schetProcess.SchetID, schetProcess.Caller, schetProcess.postStepCallback);
                    if (questionResult != null)
                    {
                        if (!questionResult.Success)
                            throw new QueueResultException(questionResult, null, "Обнаружены ошибки при загрузке через процедуру");
                    }
                    {
                        if (schetProcess.NeedsDupChecks != null)
                        {
                            // Each id listed in NeedsDupChecks is logged. A delete process is then
                            // created for the context's TypeCode and that id, and run
                            // synchronously with IsFull set to 1.
                            schetProcess.embeddableCallback?.Invoke(70, $"Удаление старых версий счета реестра...");
                            foreach (var sid in schetProcess.NeedsDupChecks)
                            {
                                Logger.WriteEx($"Счёт удалён: {sid}", "Критерии удаления", LogLevel.Info);
                                DBModelHolder.CurrentModelHolder.SetZeroBornZeroReceipt(schetProcess.SchetID);
                                var del = PrepareEntities.CreateProcess(schetProcess.TypeCode, sid);
                                Processes.Execute(del, new Dictionary<string, object>() { { "IsFull", 1 } });
                            }
                        }
                        // This success result, carrying the SchetID, is written only after all
                        // imports, the result check and the deletions have finished without
                        // throwing.
                        pout.SetValue(p, new QueueResult(schetProcess.SchetID) { Success = true });
                    }
                }
                finally
                {
                    DenyParallelSchetXmlLoadingHolder.Locks.Exit(schetProcess.SchetID);
                }
            }
        }
	}
}
