/*
 * Starts identification for an account passed to an "IdentificationProcess" request and tracks
 * each run as an IdentificationThread cached under the account's SchetID. ExecuteProcess picks a
 * path by the master data's type (TEMP_SCHET, MTR_SCHET_LPU or OMS_SCHET). Each path queries
 * SCHET_ZAP or ACT_ITEM_ERROR to see whether there is anything to identify. If so, it prepares
 * data with CompanySettingsHolder.MakeBasePack and/or FomsPoolDomain.LoadData and calls Identify.
 * Otherwise it moves the account on to expertise, export or result delivery. A TEMP_SCHET with an
 * OutPath does the preparation on a background thread (startThread), and failures are written to
 * the load history through LogLoadError.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using GEst.Expression;
using RaldaVia.Common;
using RaldaVia.Entities;
using IXRARIX.Entities;

namespace App.Identification
{
	/// <summary>
	/// The inherited innerHashtable maps SchetID to its running IdentificationThread.
	/// __StartDataProcessing adds to it and CancelIdentification removes from it, both while
	/// holding LocalLock.
	/// </summary>
	public class SchetIdentificationProcess : CacheBase<Guid, IdentificationThread>
	{
		/// <summary>
		/// The static constructor sets this, and every instance constructor overwrites it, so it
		/// refers to the most recently constructed instance.
		/// </summary>
		public static SchetIdentificationProcess instance;

		/// <summary>
		/// Keyed locks shared by all background identification threads. startThread uses the key
		/// "ERZGenLock" so that only one thread at a time writes the account's update date.
		/// </summary>
		private KeyedLockManager<string> namedLocks = new KeyedLockManager<string>();

		static SchetIdentificationProcess()
		{
			instance = new SchetIdentificationProcess();
		}

		public SchetIdentificationProcess()
			: base("")
		{
			instance = this;
			// Gives the cache its own dictionary; Reset replaces it the same way.
			innerHashtable = new Dictionary<Guid, IdentificationThread>();
		}

		protected override void Reset()
		{
			base.Reset();
			innerHashtable = new Dictionary<Guid, IdentificationThread>();
		}

		protected override void DisposeEntries()
		{
			foreach (KeyValuePair<Guid, IdentificationThread> entry in innerHashtable)
			{
				// Each thread is told to stop before WaitForAllProcesses is called, so the wait is
				// not spent on threads that were never signalled.
				entry.Value.Stop(HolderServiceBase.ShutDown);
			}
			this.WaitForAllProcesses();
		}

		public override void ExecuteProcess(Process templProcess, ProcessOutput templProcessOutput)
		{
			// Any other process type is passed to the base class unchanged.
			if (templProcess.Type == "IdentificationProcess")
			{
				TEMP_SCHET oTempSchet = templProcess.MasterData as TEMP_SCHET;
				if (oTempSchet != null)
				{
					COMPANY_SETTINGS company_settings = CompanySettingsHolder.CurrentHolder.GetItems()[0];
					// Without an OutPath, the work runs synchronously. If no SCHET_ZAP row
					// matches, the method falls through and does nothing for this account.
					if (templProcess.GetInputValue("OutPath") == null)
					{
						ConditionGroup schetCondition = new ConditionGroup();
						schetCondition.Add(new FieldCondition(new Path(new PathSegment[] { SCHET_ZAP.sipSchet, SCHET.siaSchetID }), new ConstantValue(oTempSchet.SchetID.Value)));
						ConditionGroup nameCondition = new ConditionGroup(ComparisonKind.Or);
						nameCondition.Add(new FieldCondition(new Path(SCHET_ZAP.siaFAM), new ConstantValue(null), true));
						nameCondition.Add(new FieldCondition(new Path(SCHET_ZAP.siaFAM_P), new ConstantValue(null), true));
						schetCondition.Add(nameCondition);

						EntityQuery zapQuery = new EntityQuery("IES.SCHET_ZAP", schetCondition);
						// Only existence matters here, so one row is enough for the Count > 0
						// test.
						zapQuery.MaxRows = 1;

						if (QueryFactory.Execute(zapQuery).Count > 0)
						{
							// IdentificationMode 3 takes the base pack plus the FomsPool load. Any
							// other mode takes only the base pack before Identify is called with
							// no output queue.
							CompanySettingsHolder.MakeBasePack(schetCondition, Convert.ToInt32(company_settings.DeliveryMode), false, false);
							if (Convert.ToInt32(company_settings.IdentificationMode) == 3)
							{
								FomsPoolDomain.LoadData(schetCondition, null, false);
							}
							Identify(oTempSchet, null, null);
							return;
						}
					}
					else
					{
						// OutPath must be a Guid in text form; anything else makes the Guid
						// constructor throw.
						Guid gOutPath = new Guid(Convert.ToString(templProcess.GetInputValue("OutPath")));
						string routingKey = Convert.ToString(templProcess.GetInputValue("RoutingKey"));

						// The cast leaves folderQueue null when the configured queue is not a
						// FOLDER_QUEUE. That null is also what the background thread later
						// receives as its output queue.
						FOLDER_QUEUE folderQueue = company_settings.GetIntegrationQueue(gOutPath) as FOLDER_QUEUE;

						// An IdentificationMode of null or 0 skips identification and goes
						// straight to expertise and result delivery.
						if (company_settings.IdentificationMode != null && Convert.ToInt32(company_settings.IdentificationMode) != 0)
						{
							ConditionGroup schetCondition = new ConditionGroup();
							schetCondition.Add(new FieldCondition(new Path(new PathSegment[] { SCHET_ZAP.sipSchet, SCHET.siaSchetID }), new ConstantValue(oTempSchet.SchetID.Value)));
							ConditionGroup nameCondition = new ConditionGroup(ComparisonKind.Or);
							nameCondition.Add(new FieldCondition(new Path(SCHET_ZAP.siaFAM), new ConstantValue(null), true));
							nameCondition.Add(new FieldCondition(new Path(SCHET_ZAP.siaFAM_P), new ConstantValue(null), true));
							schetCondition.Add(nameCondition);
							// Unlike the branch without an OutPath, this one also requires SMO to
							// match null.
							schetCondition.Add(new FieldCondition(new Path(SCHET_ZAP.sipSMO), new ConstantValue(null)));

							EntityQuery zapQuery = new EntityQuery("IES.SCHET_ZAP", schetCondition);
							zapQuery.MaxRows = 1;

							if (QueryFactory.Execute(zapQuery).Count > 0)
							{
								// The state and timestamp are saved before the thread starts. The
								// caller then returns at once while the preparation and Identify
								// run in startThread.
								oTempSchet.siSCHET_STATE = 0;
								oTempSchet.siSCHET_UPDATE = DateTime.Now;
								oTempSchet.FinalUpdate();
								Thread startupThread = new Thread(new ParameterizedThreadStart(startThread));
								startupThread.IsBackground = true;
								IdentificationContext context = new IdentificationContext();
								context.Schet = oTempSchet;
								context.RoutingKey = routingKey;
								context.SchetQuery = schetCondition;
								context.FolderQueue2 = folderQueue;
								startupThread.Start(context);
								return;
							}
						}
						// Bit 16 of ProcessMode enables expertise on this path. For example,
						// ProcessMode 20 (16 + 4) passes this test, and also the bit-4 test used
						// for MTR_SCHET_LPU.
						if ((Convert.ToInt32(company_settings.ProcessMode) & 16) == 16)
						{
							ExpertiseSchet.Start(new Process("ExpertiseSchet", oTempSchet));
						}
						// folderQueue is null when the queue for gOutPath is not a FOLDER_QUEUE;
						// a RABBIT_QUEUE then gets the result published instead.
						if (folderQueue != null)
						{
							SchetDomain.SendResult(oTempSchet, folderQueue.OutputPath.ToString(), gOutPath);
						}
						else
						{
							// The same queue ID is looked up again as a RABBIT_QUEUE. If it is
							// neither type, no result is sent.
							RABBIT_QUEUE rabbitQueue = company_settings.GetIntegrationQueue(gOutPath) as RABBIT_QUEUE;
							if (rabbitQueue != null)
							{
								RabbitPublisher.Publish(MessageKind.Result, oTempSchet, rabbitQueue, routingKey, null, "SchetResult", null);
							}
						}
						return;
					}
				}
				else
				{
					MTR_SCHET_LPU oMTR_SCHET_LPU = templProcess.MasterData as MTR_SCHET_LPU;

					if (oMTR_SCHET_LPU != null)
					{
						try
						{
							COMPANY_SETTINGS companySettings = CompanySettingsHolder.CurrentHolder.GetItems()[0];
							object routingKey = templProcess.GetInput("RoutingKey");
							object outPath = templProcess.GetInput("OutPath");
							// With no RoutingKey input, an empty string is passed on instead of
							// null.
							string routingKeyString = String.Empty;
							INTEGRATION_QUEUE outQueue = null;
							if (routingKey != null)
							{
								routingKeyString = Convert.ToString(routingKey);
							}
							ConditionGroup schetCondition;
							BaseObjectRowSet foundZaps;
							if (outPath != null)
							{
								Guid gOutPath = new Guid(Convert.ToString(templProcess.GetInput("OutPath")));
								outQueue = companySettings.GetIntegrationQueue(gOutPath);
							}
							// SchetMOID is added to the load paths before Load. GenerateFindError
							// then saves state 0 and today's date before building the condition.
							oMTR_SCHET_LPU.LoadPaths.Add(SCHET.siaSchetMOID);
							oMTR_SCHET_LPU.Load();
							schetCondition = GenerateFindError(oMTR_SCHET_LPU);
							EntityQuery zapQuery = new EntityQuery("IES.SCHET_ZAP", schetCondition);
							zapQuery.MaxRows = 1;
							foundZaps = QueryFactory.Execute(zapQuery);

							// Identification needs a non-zero MtrIdentificationMode and at least
							// one matching SCHET_ZAP row. Otherwise the account is walked through
							// states 3, then 4 and 1 when MtrExportPath is set, or 8 when it is
							// not.
							if (companySettings.MtrIdentificationMode != null && Convert.ToInt32(companySettings.MtrIdentificationMode) != 0 && foundZaps.Count > 0)
							{
								// The "as" cast yields null if the pack is not a
								// FOMS_MESSAGE_PACK. In mode 3 that value is passed into LoadData
								// and replaced by its result.
								FOMS_MESSAGE_PACK pack = CompanySettingsHolder.MakeBasePack(schetCondition, Convert.ToInt32(companySettings.DeliveryMode), true, false) as FOMS_MESSAGE_PACK;
								if (Convert.ToInt32(companySettings.MtrIdentificationMode) == 3)
								{
									pack = FomsPoolDomain.LoadData(schetCondition, pack, false) as FOMS_MESSAGE_PACK;
								}
								Identify(oMTR_SCHET_LPU, outQueue, routingKeyString);
							}
							else
							{
								oMTR_SCHET_LPU.siSCHET_STATE = 3;
								oMTR_SCHET_LPU.FinalUpdate();
								if ((Convert.ToInt32(companySettings.ProcessMode) & 4) == 4)
								{
									ExpertiseSchet.Start(new Process("ExpertiseSchet", oMTR_SCHET_LPU));
								}
								if (!String.IsNullOrEmpty(companySettings.MtrExportPath))
								{
									oMTR_SCHET_LPU.siSCHET_STATE = 4;
									oMTR_SCHET_LPU.FinalUpdate();
									MtrSchetExport.Send(MtrSchetExport.Prepare(oMTR_SCHET_LPU, null) as List<Guid>);
									oMTR_SCHET_LPU.siSCHET_STATE = 1;
									oMTR_SCHET_LPU.FinalUpdate();
								}
								else
								{
									oMTR_SCHET_LPU.siSCHET_STATE = 8;
									oMTR_SCHET_LPU.FinalUpdate();
								}
								// A null outQueue, when no OutPath was given, matches neither
								// type, so no result is delivered.
								if (outQueue is RABBIT_QUEUE)
								{
									RabbitPublisher.Publish(MessageKind.Result, oMTR_SCHET_LPU, outQueue as RABBIT_QUEUE, routingKeyString, null, "SchetResult", null);
								}
								else if (outQueue is FOLDER_QUEUE)
								{
									SchetDomain.SendResult(oMTR_SCHET_LPU, outQueue.OutputPath.ToString(), outQueue.ID.Value);
								}
							}
						}
						catch (Exception ex)
						{
							// Any failure marks the account with state 5 and records the error
							// text in its load history before the exception is rethrown.
							oMTR_SCHET_LPU.siSCHET_STATE = 5;
							oMTR_SCHET_LPU.FinalUpdate();
							LogLoadError(oMTR_SCHET_LPU.SchetID.Value, Convert.ToString(ex));
							throw ex;
						}
					}
					else
					{
						OMS_SCHET omsSchet = templProcess.MasterData as OMS_SCHET;
						if (omsSchet != null)
						{
							COMPANY_SETTINGS company_settings = CompanySettingsHolder.CurrentHolder.GetItems()[0];
							ConditionGroup errorsCondition = new ConditionGroup();
							// Walks from ACT_ITEM_ERROR up through the act item, completed case
							// and SCHET_ZAP to the account, so only errors belonging to this
							// account count.
							errorsCondition.Add(new FieldCondition(new Path(new PathSegment[] { ACT_ITEM_ERROR.sipSchetActItem, SCHET_ACT_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sipSchetZap, SCHET_ZAP.sipSchet }), new ConstantValue(omsSchet.SchetID.Value)));

							// The error codes "110", "111" and "114" are ORed together; the same
							// three codes appear below in changingCodes.
							ConditionGroup codesCondition = new ConditionGroup(ComparisonKind.Or);
							codesCondition.Add(new FieldCondition(new Path(new PathSegment[] { ACT_ITEM_ERROR.sipExpertiseError, EXPERTISE_ERROR.siaCode }), new ConstantValue("110")));
							codesCondition.Add(new FieldCondition(new Path(new PathSegment[] { ACT_ITEM_ERROR.sipExpertiseError, EXPERTISE_ERROR.siaCode }), new ConstantValue("111")));
							codesCondition.Add(new FieldCondition(new Path(new PathSegment[] { ACT_ITEM_ERROR.sipExpertiseError, EXPERTISE_ERROR.siaCode }), new ConstantValue("114")));
							errorsCondition.Add(codesCondition);

							EntityQuery qyActItemErrors = new EntityQuery("IES.ACT_ITEM_ERROR", errorsCondition);
							qyActItemErrors.MaxRows = 1;

							// If no such error exists, nothing is done for this OMS_SCHET.
							if (QueryFactory.Execute(qyActItemErrors).Count > 0)
							{
								omsSchet.siSCHET_STATE = 0;
								omsSchet.siSCHET_UPDATE = DateTime.Now;
								omsSchet.FinalUpdate();

								ConditionGroup schetCondition = new ConditionGroup();
								schetCondition.Add(new FieldCondition(new Path(new PathSegment[] { SCHET_ZAP.sipSchet, SCHET.siaSchetID }), new ConstantValue(omsSchet.SchetID.Value)));

								string[] changingCodes = new string[] { "110", "111", "114" };

								// Nested queries narrow the account's SCHET_ZAP rows through their
								// cases (sicSchetSluchs) to act item errors whose code is in
								// changingCodes. MakeBasePack therefore receives only records tied
								// to those errors.
								FrzlMessageQuery sluchQuery = new FrzlMessageQuery();
								sluchQuery.Path = new Path(SCHET_ZAP.sicSchetSluchs);
								sluchQuery.EntityName = "IES.SCHET_SLUCH";
								FrzlMessageQuery errorQuery = new FrzlMessageQuery();
								errorQuery.Path = new Path(new PathSegment[] { SCHET_SLUCH.silSchetActItem, SCHET_ACT_ITEM.sicActItemErrors });
								errorQuery.EntityName = "IES.ACT_ITEM_ERROR";
								errorQuery.Condition = new FieldCondition(new Path(new PathSegment[] { ACT_ITEM_ERROR.sipExpertiseError, EXPERTISE_ERROR.siaCode }), new ConstantValue(changingCodes), ComparisonOperator.In);
								sluchQuery.Condition = errorQuery;
								schetCondition.Add(sluchQuery);

								CompanySettingsHolder.MakeBasePack(schetCondition, Convert.ToInt32(company_settings.DeliveryMode), true, false);
								Identify(omsSchet, null, null);
								return;
							}
						}
					}
				}
			}
			else
			{
				base.ExecuteProcess(templProcess, templProcessOutput);
			}
		}

		/// <summary>
		/// Thread entry for TEMP_SCHET requests with an OutPath. SpecialProcessingFlag stays set
		/// for the whole run and is cleared in finally, even on failure.
		/// </summary>
		private void startThread(object obj)
		{
			FlagHandling.SpecialProcessingFlag = true;
			try
			{
				IdentificationContext context = (IdentificationContext)obj;
				COMPANY_SETTINGS company_settings = CompanySettingsHolder.CurrentHolder.GetItems()[0];
				try
				{
					namedLocks.Enter("ERZGenLock");
					// Uses DateTime.Today (date only), while ExecuteProcess stored DateTime.Now
					// just before starting this thread.
					context.Schet.siSCHET_UPDATE = DateTime.Today;
					context.Schet.FinalUpdate();
				}
				finally
				{
					namedLocks.Exit("ERZGenLock");
				}
				// Отправляем счет в ФОМС
				if (Convert.ToInt32(company_settings.IdentificationMode) == 1)
				{
					// Mode 1 builds only the base pack, mode 2 only loads FomsPool data, and mode
					// 3 builds the pack and hands it to LoadData. Any other non-zero mode skips
					// preparation and goes straight to Identify.
					CompanySettingsHolder.MakeBasePack(context.SchetQuery, Convert.ToInt32(company_settings.DeliveryMode), true, false);
				}
				else if (Convert.ToInt32(company_settings.IdentificationMode) == 2)
				{
					FomsPoolDomain.LoadData(context.SchetQuery, null, true);
				}
				else if (Convert.ToInt32(company_settings.IdentificationMode) == 3)
				{
					FOMS_MESSAGE_PACK pack = (FOMS_MESSAGE_PACK)CompanySettingsHolder.MakeBasePack(context.SchetQuery, Convert.ToInt32(company_settings.DeliveryMode), false, false);
					FomsPoolDomain.LoadData(context.SchetQuery, pack, true);
				}
				// Loads the MCOD of the account's CODE_MO before Identify hands the account to its
				// thread.
				context.Schet.LoadPaths.Add(new Path(new PathSegment[] { new EntityPathSegment("IES.TEMP_SCHET"), OMS_SCHET.sipCODE_MO, F003_MO.siaMCOD }));
				context.Schet.Load();
				Identify(context.Schet, context.FolderQueue2, context.RoutingKey);
			}
			catch (Exception ex)
			{
				LogServerInstance.WriteMessageInLog(Convert.ToString(ex));
				// The "as" cast keeps the catch block working even if obj was not a context.
				IdentificationContext failedContext = obj as IdentificationContext;
				if (failedContext != null && failedContext.Schet != null)
				{
					// The state-5 update has its own try, so a failure while saving still lets
					// LogLoadError run.
					try
					{
						failedContext.Schet.siSCHET_STATE = 5;
						failedContext.Schet.FinalUpdate();
					}
					catch (Exception updateEx)
					{
						LogServerInstance.WriteMessageInLog(Convert.ToString(updateEx));
					}
					LogLoadError(failedContext.Schet.SchetID.Value, Convert.ToString(ex));
				}
			}
			finally
			{
				FlagHandling.SpecialProcessingFlag = false;
			}
		}

		/// <summary>
		/// Saves state 0 and today's date to the account as a side effect, then returns the same
		/// SCHET_ZAP condition the TEMP_SCHET path builds without an OutPath.
		/// </summary>
		private static ConditionGroup GenerateFindError(MTR_SCHET_LPU schetMO)
		{
			schetMO.siSCHET_UPDATE = DateTime.Today;
			schetMO.siSCHET_STATE = 0;
			schetMO.FinalUpdate();
			ConditionGroup schetCondition = new ConditionGroup();
			schetCondition.Add(new FieldCondition(new Path(new PathSegment[] { SCHET_ZAP.sipSchet, SCHET.siaSchetID }), new ConstantValue(schetMO.SchetID.Value)));
			ConditionGroup nameCondition = new ConditionGroup(ComparisonKind.Or);
			nameCondition.Add(new FieldCondition(new Path(SCHET_ZAP.siaFAM), new ConstantValue(null), true));
			nameCondition.Add(new FieldCondition(new Path(SCHET_ZAP.siaFAM_P), new ConstantValue(null), true));
			schetCondition.Add(nameCondition);
			return schetCondition;
		}

		public override List<ActionDescriptor> GetProcesses()
		{
			List<ActionDescriptor> retVal = base.GetProcesses();
			// Registers "IdentificationProcess" against the IES.SCHET entity in the process list
			// returned by the base class.
			retVal.Add(new ActionDescriptor("IdentificationProcess", "IES.SCHET"));
			return retVal;
		}

		public void CancelIdentification(SCHET schet)
		{
			IdentificationThread dataThread = null;
			// The entry is removed under the lock, but Stop is called after releasing it, so
			// stopping a thread does not hold LocalLock. An unknown SchetID does nothing.
			LocalLock.ControlledEnter(this);
			try
			{
				if (innerHashtable.TryGetValue(schet.SchetID.Value, out dataThread))
				{
					innerHashtable.Remove(schet.SchetID.Value);
				}
			}
			finally
			{
				LocalLock.ControlledExit(this);
			}
			if (dataThread != null)
			{
				dataThread.Stop(HolderServiceBase.ShutDown);
			}
		}

		public void Identify(SCHET schet, INTEGRATION_QUEUE outQueue, string routingKey)
		{
			// Holding LocalLock makes the check-and-add in __StartDataProcessing atomic.
			LocalLock.ControlledEnter(this);
			try
			{
				__StartDataProcessing(schet, outQueue, true, routingKey);
			}
			finally
			{
				LocalLock.ControlledExit(this);
			}
		}

		private void __StartDataProcessing(SCHET schet, INTEGRATION_QUEUE outQueue, bool useDebugMode, string routingKey)
		{
			// A second request for an account that is already cached is ignored. In this file,
			// only CancelIdentification and Reset take entries out.
			if (!innerHashtable.ContainsKey(schet.SchetID.Value))
			{
				IdentificationThread thread = new IdentificationThread("SchetZapIdentificationThread", schet, outQueue, routingKey);
				innerHashtable.Add(schet.SchetID.Value, thread);
				thread.Start();
			}
		}

		#region "ошибки"

		/// <summary>
		/// Метод обновляет историю загрузки счета
		/// с информацией об ошибке
		/// </summary>
		/// <param name="schetID"></param>
		/// <param name="message"></param>
		public static void LogLoadError(Guid schetID, string message)
		{
			// MaxRows is 1, so the result holds 0 or 1 rows, and only an existing history row is
			// updated. Errors are logged and swallowed, so the callers' own error handling is not
			// interrupted.
			try
			{
				EntityQuery slh = new EntityQuery("IES.SCHET_LOAD_HISTORY");
				slh.Condition = new FieldCondition(SCHET_LOAD_HISTORY.siaSchet, new ConstantValue(schetID));
				slh.MaxRows = 1;
				slh.Fields.Add(LOAD_HISTORY.siaErrorDescription);
				slh.Fields.Add(SCHET_LOAD_HISTORY.sichLoadResult);
				BaseObjectRowSet loadHistoryResult = QueryFactory.Execute(slh);
				if (loadHistoryResult.Count == 1)
				{
					SCHET_LOAD_HISTORY tslh = (SCHET_LOAD_HISTORY)loadHistoryResult[0];
					tslh.siErrorDescription = String.Format("Ошибка после загрузки {0}", message);
					tslh.siLoadResult = 1;
					tslh.siSchetState = 1;
					tslh.FinalUpdate();
				}
			}
			catch (Exception ex)
			{
				LogServerInstance.WriteMessageInLog(String.Format("Ошибка обновление истории загрузки счета: {0}", Convert.ToString(ex)));
			}
		}

		#endregion

		/// <summary>
		/// Carries the account, routing key, folder queue and SCHET_ZAP condition from
		/// ExecuteProcess to startThread through Thread.Start's single object argument.
		/// </summary>
		private class IdentificationContext
		{
			public TEMP_SCHET Schet;
			public string RoutingKey;
			public FOLDER_QUEUE FolderQueue2;
			public ConditionGroup SchetQuery;

			public IdentificationContext()
			{
			}
		}
	}
}
