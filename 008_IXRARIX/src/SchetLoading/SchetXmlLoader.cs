/*
 * Loads an account's files into the database inside one transaction, then runs the account's queue
 * step and, if old versions were replaced, starts a full plan-fact process for each one.
 * Single-file settings run the load command once per file; multi-file settings bulk-copy all files
 * to a temporary database and run one import query over them. The account is marked as loading
 * through BeginSchetLoad for the whole run and released in finally.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using IXRARIX.Entities;
using ProcessCore;
using RaldaVia.Common;
using RaldaVia.Common.Logging;
using RaldaVia.DataModelsEntities;

namespace SchetLoading
{		
	internal class SchetXmlLoader : ProcessHandlerBase
	{
		/// <summary>
		/// Установка типов параметров процесса
		/// </summary>
		/// <returns></returns>
		public override List<ProcessDescriptor> GetProcessItems()
		{
			List<ProcessDescriptor> result = base.GetProcessItems();

			result.Add(new ProcessDescriptor("SchetLoadXmlProcess", null));

			return result;
		}
		public override void Prepare(Process process, ProcessOutput output)
		{
			process.InitAsync(true);
		}

		/// <summary>
		/// Процесс запущен и выполняется в основном потоке
		/// </summary>
		/// <param name="process"></param>
		/// <param name="output"></param>
		public override void ExecuteSchetXmlLoad(Process process, ProcessOutput output)
		{
			var cancellationToken = new CancellationToken();

			SchetLoadSettings processParams = process.ProcessParams as SchetLoadSettings;

			if (processParams != null)
			{
				// Paired with EndSchetLoad in finally, so the load mark is released on success, on
				// the early return after a failed queue step, and on an exception.
				PlanFactResultHolder.Current.BeginSchetLoad(processParams.SchetId);
				//Начало транзакции
				try
				{
					// The same transaction is passed to every command below, including the bulk
					// copy.
					IDbTransaction transaction = ConnectionManager.Current().BeginTransaction(ref cancellationToken);

					int workTime = 0;

					if (!LoadSchetSettings.IsMultiFile(processParams))
					{
						foreach (IXRARIX.Entities.LoadFileData loadFileData in processParams.FileData)
						{
							// Each file gets a fresh context naming the account, the file name,
							// the account type and the current user.
							var loadContext = new Dictionary<string, object>();
							loadContext.Add("SchetID", processParams.SchetId);
							loadContext.Add("xml", loadFileData.FileName);
							loadContext.Add("type", Schet.GetType(processParams.SchetId));
							// With no current user, the worker is written as DBNull.
							loadContext.Add("Worker", User.Current == null ? DBNull.Value : (object)User.Current.Id);

							processParams.LoadProgress?.Invoke(20 + workTime * 40, String.Format("Загрузка {0}", Schet.GetFullFileName(Schet.GetAction(processParams.SchetId), workTime)));


							CommandBase.Execute(RaldaVia.DataModelsEntities.DB.GetCommand(transaction), transaction,
								loadFileData.ReadFile(), false, loadContext, processParams.SqlScriptFiles,
								processParams.SqlFileNames, Schet.GetAction(processParams.SchetId), processParams.IsLogging, processParams.Action, processParams.LoadProgress);
						}
					}
					else
					{
						processParams.LoadProgress?.Invoke(20 + workTime * 30, String.Format("Загрузка {0}", Schet.GetFullFileName(Schet.GetAction(processParams.SchetId), workTime)));

						//Загружаем все данные в таблицу на сервер
						string connectionString = ConnectionManager.ServerConnectionSettings.GetValue("TEMP_LOAD_DB") ?? "tempdb";
						RaldaVia.SqlBulk.CommandBase.Execute(processParams.FileData.GetFileNames(), transaction, connectionString);

						workTime++;
						processParams.LoadProgress?.Invoke(60, "Обработка данных...");
						var loadContext = new Dictionary<string, object>();
						loadContext.Add("SchetID", processParams.SchetId);

						loadContext.Add("type", Schet.GetType(processParams.SchetId));
						loadContext.Add("Worker", User.Current == null ? DBNull.Value : (object)User.Current.Id);


						// One import query built from the settings processes all bulk-copied data;
						// the multi-file flag passed here repeats the branch's check, so it is
						// true.
						CommandBase.Execute(RaldaVia.DataModelsEntities.DB.GetCommand(transaction), transaction,
							LoadSchetSettings.GetQueryForTableDataImport(processParams), LoadSchetSettings.IsMultiFile(processParams), loadContext, processParams.SqlScriptFiles,
							processParams.SqlFileNames, Schet.GetAction(processParams.SchetId), processParams.IsLogging, processParams.Action,
							processParams.LoadProgress);

					}

					// A failed queue result is sent out and ends the run before any old versions
					// are removed.
					var queueResult = new QueueProcess(Schet.GetAction(processParams.SchetId), processParams.ConnectionString).DoWork(processParams.SqlScriptFiles);
					if (queueResult != null && !queueResult.Success)
					{
						output.AddOutput(process, queueResult);
						return;
					}

					if (processParams.DeletedSchetIds != null)
					{
						processParams.LoadProgress?.Invoke(70,
							String.Format("Удаление старых версий счета реестра...", Schet.GetFullFileName(Schet.GetAction(processParams.SchetId), workTime)));

						foreach (Guid schetId in processParams.DeletedSchetIds)
						{
							RaldaVia.Tools.Logger.Write(String.Format("Счёт удалён: {0}", schetId), "Критерии удаления", LogLevel.Warning);
							// Each deleted id flags pending account changes and starts a plan-fact
							// process, with IsFull set to 1, on the current worker.
							PlanFactResultHolder.Current.PendingSchetChanges = true;
							Process deletedSchetProcess = PlanFactBaseClass.StartProcessIncludePlanFact(Schet.ToSchet(Schet.GetType(processParams.SchetId), schetId));

							deletedSchetProcess["Params"] = new Hashtable { { "IsFull", 1 } };
							Process.WorkerCurrent.Start(deletedSchetProcess);
						}
						
					}
					// Reached only when the queue step did not fail; reports success to the
					// caller.
					output.AddOutput(process, new IXRARIX.Entities.QueueResult() { Success = true });
				}
				finally
				{
					PlanFactResultHolder.Current.EndSchetLoad(processParams.SchetId);
				}
			}
		}
	}


}
