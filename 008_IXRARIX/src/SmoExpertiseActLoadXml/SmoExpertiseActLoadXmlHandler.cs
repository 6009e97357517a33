/*
 * Loads the parsed data of an SMO expertise act into the database in one transaction and commits
 * the transfer. It follows the same two paths as the schet loader, but keyed by ActID and without
 * a type parameter. For a non-temp load, each data item is converted to XML and imported into its
 * own table. For a temp load, all items go as one XML string to a read procedure, followed by a
 * single import from the holder's storage name. A successful commit returns a QueueResult over
 * SchetStorage.
 */
using IXRARIX.Entities;
using IXRARIX.Server.Handlers.SchetLoadXml;
using System;
using System.Collections.Generic;
using RaldaVia.Common;
using RaldaVia.Common.CashedProcess;
using RaldaVia.Common.CommonExceptions;
using RaldaVia.Common.Logging;
using RaldaVia.Linq;
using RaldaVia.Exceptions;
using System.Threading;

namespace SmoExpertiseActLoadXml
{
	class SmoExpertiseActLoadXmlHandler : ProcessCore.ProcessHandlerBase
	{
		#region Process task description
		public override List<ProcessModel.ProcessDescriptor> GetProcessDescriptors()
		{
			List<ProcessModel.ProcessDescriptor> res = base.GetProcessDescriptors();
			res.Add(new ProcessModel.ProcessDescriptor("SmoExpertiseActLoadXmlProcess", null));
			return res;
		}
		#endregion

		public override void StartProcess(Process process, ProcessOutput output)
		{
			process.CheckStatus(true);
		}

		public override void ExecuteProcess(Process process, ProcessOutput output)
		{
            #region Variables

            SmoExpertiseActLoadHolder loadHolder = process.Object as SmoExpertiseActLoadHolder;
            // This default token cannot be cancelled unless StartTransaction replaces it through
            // the ref parameter.
            CancellationToken token = default(CancellationToken);
            #endregion

            // Any other process object leaves the transaction unopened and the output empty.
            if (loadHolder != null)
			{
                var transaction = DatabaseManager.StartTransaction(ref token);

				// Progress offset: 20% for the first file; the temp path increments it once after
				// the read procedure.
				int percentEnd = 0;

				// загрузка через Процедуру
				if (!loadHolder.IsTempLoad())
				{
                    #region Convert XML data to StringXML

                    // Each item is imported into the table derived from it, with the act ID passed
                    // as ActID alongside the item's XML.
                    foreach (var schetData in loadHolder.Data)
                    {
                        Dictionary<string, object> vals = new Dictionary<string, object>();
                        vals.Add("ActID", loadHolder.SchetID);
                        vals.Add("xml", ConvertSchetDataHelper.ConvertSchetDataToXML(schetData));
                        // DBNull stands in when there is no current user or no application worker
                        // group.
                        vals.Add("Worker", User.Current == null || UserGroup.ApplicationWorker == null ? DBNull.Value : (object)UserGroup.ApplicationWorker.ID);

                        loadHolder.Progress?.Invoke(20 + percentEnd * 40, $"Загрузка {SchetFileNameHolder.GetOriginalFileName(loadHolder.SchetID, percentEnd)}");

                        ImportDatabaseServices.ExecImportBuilding(
                            DatabaseManager.GetCommand(transaction),
                            transaction,
                            ConvertSchetDataHelper.GetTableName(schetData),
                            false,
                            vals,
                            loadHolder.UserDataSet,
                            loadHolder.AccountID,
                            loadHolder.SchetID,
                            loadHolder.IsAccountExists(),
                            loadHolder.ProgressBar,
                            loadHolder.Progress
                        );
                    }
                    #endregion
                    #region IsTempLoad = TRUE

                }
                else
                {
                    loadHolder.Progress?.Invoke(20 + percentEnd * 30, $"Загрузка {SchetFileNameHolder.GetOriginalFileName(loadHolder.SchetID, percentEnd)}");

                    // TEMP_LOAD_DB selects the database for the read procedure; tempdb is used
                    // when the setting is missing.
                    var dbName = OMSConfigurationSection.Configuration.GetSettingString("TEMP_LOAD_DB") ?? "tempdb";
                    var xmlString = ConvertSchetDataHelper.ConvertSchetDataToXMlString(loadHolder.Data);
                    DatabaseManager.ExecReadXMLProcedure(xmlString, transaction, dbName);
                    percentEnd++;
                    loadHolder.Progress?.Invoke(60, "Обработка данных...");
                    Dictionary<string, object> vals = new Dictionary<string, object>();
                    vals.Add("ActID", loadHolder.SchetID);
                    vals.Add("Worker", User.Current == null || UserGroup.ApplicationWorker == null ? DBNull.Value : (object)UserGroup.ApplicationWorker.ID);


                    // Imports once from GetStorageName with the temp flag true, after the read
                    // procedure has loaded the XML in the same transaction.
                    ImportDatabaseServices.ExecImportBuilding(
                        DatabaseManager.GetCommand(transaction),
                        transaction,
                        loadHolder.GetStorageName(),
                        loadHolder.IsTempLoad(),
                        vals,
                        loadHolder.UserDataSet,
                        loadHolder.AccountID,
                        loadHolder.SchetID,
                        loadHolder.IsAccountExists(),
                        loadHolder.ProgressBar,
                        loadHolder.Progress
                    );
                }

                #endregion

                // закрытие транзакции
                var result = TransactionExecutor.DoExecPut(
                    SchetLoadServices.CommitTransferSchetLoadTransaction(loadHolder.SchetID, loadHolder.IsReload),
                    loadHolder.SchetStorage,
                    loadHolder.UserDataSet
                );
                // A null result counts as success; a failed one throws QueueResultException, so no
                // success result is added.
                if (result != null && !result.Success)
                {
                    throw new QueueResultException(result, null, "Обнаружены ошибки при загрузке через процедуру");
                }

                output.AddResult(process, new QueueResult(loadHolder.SchetStorage)
                { Success = true });
			}
		}
	}
}
