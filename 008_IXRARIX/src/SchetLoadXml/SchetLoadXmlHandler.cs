/*
 * Loads the parsed data of a schet into the database inside one transaction, commits the transfer,
 * then deletes the versions listed in IsUpdate. ExecuteProcess takes a SchetXmlLoadHolder from the
 * process object and holds a lock on its SchetID throughout. It then chooses between two paths. A
 * temp load sends all data as one XML string to a read procedure and builds the import from the
 * holder's storage name. The other path imports each data item into its own table. Progress goes
 * through the holder's Progress callback, and a successful run returns a QueueResult over
 * SchetStorage.
 */
using IXRARIX.Entities;
using IXRARIX.Entities.Validation;
using IXRARIX.Server.Handlers.SchetLoadXml;
using System;
using System.Collections.Generic;
using RaldaVia.Common;
using RaldaVia.Common.CashedProcess;
using RaldaVia.Common.CommonExceptions;
using RaldaVia.Common.Logging;
using RaldaVia.Linq;
using RaldaVia.Exceptions;
using RaldaVia.Diagrams;
using System.Threading;

namespace SchetLoadXml
{
	class SchetLoadXmlHandler : ProcessCore.ProcessHandlerBase
	{
		#region Process task description
		public override List<ProcessModel.ProcessDescriptor> GetProcessDescriptors()
		{
			List<ProcessModel.ProcessDescriptor> res = base.GetProcessDescriptors();
			res.Add(new ProcessModel.ProcessDescriptor("SchetLoadXmlProcess", null));
			return res;
		}
		#endregion

		public override void StartProcess(Process process, ProcessOutput output)
		{
			// Checking the status is the only work done when the process starts.
			process.CheckStatus(true);
		}

		public override void ExecuteProcess(Process process, ProcessOutput output)
		{
			SchetXmlLoadHolder schetLoadHolder = process.Object as SchetXmlLoadHolder;
			// A process object of any other type makes the process do nothing and add no result.
			if (schetLoadHolder != null)
			{
				// The lock is released in the finally block, so it is freed even when loading,
				// committing or deleting throws.
				IesSchetProcesses.SchetActions.SchetXmlLocks.SetLock(schetLoadHolder.SchetID);
				try
				{
                    // открываем транзакцию
                    CancellationToken token = default(CancellationToken);
                    var transaction = DatabaseManager.StartTransaction(ref token);

                    // File index used for progress and file names; on the temp path it starts at
                    // 0, giving 20 + 0 * 30 = 20%, and is incremented once after the read
                    // procedure.
                    int percentEnd = 0;

					// загрузка через Процедуру
					if (schetLoadHolder.IsTempLoad())
					{
                        schetLoadHolder.Progress?.Invoke(20 + percentEnd * 30, $"Загрузка {SchetFileNameHolder.GetOriginalFileName(schetLoadHolder.SchetID, percentEnd)}");
                        // The read procedure targets the database named by the TEMP_LOAD_DB
                        // setting, falling back to tempdb when the setting is missing.
                        var dbName = OMSConfigurationSection.Configuration.GetSettingString("TEMP_LOAD_DB") ?? "tempdb";
                        var xmlString = ConvertSchetDataHelper.ConvertSchetDataToXMlString(schetLoadHolder.Data);
                        // All data items go to the read procedure as a single XML string, inside
                        // the same transaction as the import that follows.
                        DatabaseManager.ExecReadXMLProcedure(xmlString, transaction, dbName);
                        percentEnd++;
                        schetLoadHolder.Progress?.Invoke(60, "Обработка данных...");
                        Dictionary<string, object> vals = new Dictionary<string, object>();
                        vals.Add("SchetID", schetLoadHolder.SchetID);
                        vals.Add("type", SchetLoadServices.GetSchetTypeBySchetID(schetLoadHolder.SchetID));
                        // DBNull is passed when there is no current user or no application worker
                        // group, so the Worker key is always present.
                        vals.Add("Worker", User.Current == null || UserGroup.ApplicationWorker == null ? DBNull.Value : (object)UserGroup.ApplicationWorker.ID);


                        // The temp path imports once from the holder's storage name, with the temp
                        // flag taken from IsTempLoad, which is true here.
                        ImportDatabaseServices.ExecImportBuilding(
                            DatabaseManager.GetCommand(transaction),
                            transaction,
                            schetLoadHolder.GetStorageName(),
                            schetLoadHolder.IsTempLoad(),
                            vals,
                            schetLoadHolder.UserDataSet,
                            schetLoadHolder.AccountID,
                            schetLoadHolder.SchetID,
                            schetLoadHolder.IsAccountExists(),
                            schetLoadHolder.ProgressBar,
                            schetLoadHolder.Progress
                        );
                    }
                    else
                    {
                        // Each data item is converted to XML separately and imported into the
                        // table derived from that item, with the temp flag false.
                        foreach (var schetData in schetLoadHolder.Data)
                        {
                            Dictionary<string, object> vals = new Dictionary<string, object>();
                            vals.Add("SchetID", schetLoadHolder.SchetID);
                            vals.Add("xml", ConvertSchetDataHelper.ConvertSchetDataToXML(schetData));
                            vals.Add("type", SchetLoadServices.GetSchetTypeBySchetID(schetLoadHolder.SchetID));
                            vals.Add("Worker", User.Current == null || UserGroup.ApplicationWorker == null ? DBNull.Value : (object)UserGroup.ApplicationWorker.ID);

                            schetLoadHolder.Progress?.Invoke(20 + percentEnd * 40, $"Загрузка {SchetFileNameHolder.GetOriginalFileName(schetLoadHolder.SchetID, percentEnd)}");

                            ImportDatabaseServices.ExecImportBuilding(
                                DatabaseManager.GetCommand(transaction),
                                transaction,
                                ConvertSchetDataHelper.GetTableName(schetData),
                                false,
                                vals,
                                schetLoadHolder.UserDataSet,
                                schetLoadHolder.AccountID,
                                schetLoadHolder.SchetID,
                                schetLoadHolder.IsAccountExists(),
                                schetLoadHolder.ProgressBar,
                                schetLoadHolder.Progress
                            );
                        }
                    }

                    // закрытие транзакции
                    var _result = TransactionExecutor.DoExecPut(
                                SchetLoadServices.CommitTransferSchetLoadTransaction(schetLoadHolder.SchetID, schetLoadHolder.IsReload),
                                schetLoadHolder.SchetStorage,
                                schetLoadHolder.UserDataSet
                            );

                    // The commit transfer is built from SchetID and IsReload and run against
                    // SchetStorage. A failed result throws before any old version is deleted,
                    // while a null result is treated as success.
                    if (_result != null && !_result.Success)
                    {
                        throw new QueueResultException(_result, null, "Обнаружены ошибки при загрузке через процедуру");
                    }
                    // Each ID in IsUpdate is deleted by its own process, only after the new data
                    // has been committed.
                    if (schetLoadHolder.IsUpdate != null)
                    {
                        schetLoadHolder.Progress?.Invoke(70,
                            string.Format("Удаление старых версий счета реестра...",
                                SchetFileNameHolder.GetOriginalFileName(schetLoadHolder.SchetID, percentEnd))
                        );
                        foreach (var schetId in schetLoadHolder.IsUpdate)
                        {
                            Log.AddEntry("Счёт удалён: " + schetId, "Критерии удаления", LogLevel.Warning);
                            DatabaseManager.SetModified(
                                schetLoadHolder.SchetStorage
                            );
                            // The schet to delete is looked up using the type of the newly loaded
                            // SchetID.
                            Process deleteProcess = SchetProcessBuilder
                                .CreateDeleteSchetProcess(
                                    SchetLoadServices.GetSchetByID(
                                        SchetLoadServices.GetSchetTypeBySchetID(schetLoadHolder.SchetID),
                                        schetId
                                    )
                                );
                            deleteProcess.SetParam("Params",
                                    new System.Collections.Hashtable()
                                    {
                                        { "IsFull", 1 }
                                    });
                            // Each delete runs inline, while the lock on the new SchetID is still
                            // held.
                            deleteProcess.Execute();
                        }
                    }
                    // Success is reported only when every step above completed without throwing.
                    output.AddResult(process, new QueueResult(schetLoadHolder.SchetStorage)
                    { Success = true });
                }
				finally
				{
					IesSchetProcesses.SchetActions.SchetXmlLocks.UnLock(schetLoadHolder.SchetID);
				}
			}
		}
	}
}
