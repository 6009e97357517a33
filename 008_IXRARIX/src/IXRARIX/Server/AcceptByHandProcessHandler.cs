/*
 * Performs four manual actions (AcceptByHand, UnAcceptByHand, ChangeReasonByHand and
 * AddReasonByHand) on SCHET_ACT_ITEM, SCHET_SLUCH or SCHET_SLUCH_ACCOMPLISHED objects, moving
 * records into or out of a SCHET_ACT and shifting amounts between paid and sanction fields. At the
 * BeforePrepare stage, Notify reloads the target object from the database and rejects actions that
 * no longer apply. It then stores the linked act item, SCHET_SLUCH, SCHET_SLUCH_ACCOMPLISHED and
 * SCHET in a StructSchetData data value. Prepare unboxes that value, so the BeforePrepare
 * notification must come first. Prepare then holds SchetReestrProcessHandler.SchetBDLocker for the
 * SCHET's key, fetches what its branch needs, and queues every write on one transactional process.
 * It runs that process and returns a refresh notification as the output, and it releases the lock
 * in a finally block.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GEst.Common;
using GEst.Description;
using GEst.Expression;
using GEst.Processes;
using GEst.Processes.LowLevel;
using IXRARIX.Entities;
using RaldaVia.Common;
using RaldaVia.Exceptions;
using RaldaVia.Extensions.BaseObject;
using RaldaVia.Extensions.Lexem;
using Path = GEst.Expression.Path;
using Step = GEst.Expression.Step;

namespace IXRARIX.Server
{
	class AcceptByHandProcessHandler : BaseHandler
	{
		/// <summary>
		/// Returns twelve keys: each of the four action names paired with each of the three entity
		/// names, so every combination is routed to Prepare.
		/// </summary>
		public override List<ProcessKey> GetProcessKeys()
		{
			List<ProcessKey> result = new List<ProcessKey>();
			result.Add(new ProcessKey("AcceptByHand", "IES.SCHET_ACT_ITEM"));
			result.Add(new ProcessKey("UnAcceptByHand", "IES.SCHET_ACT_ITEM"));
			result.Add(new ProcessKey("ChangeReasonByHand", "IES.SCHET_ACT_ITEM"));
			result.Add(new ProcessKey("AddReasonByHand", "IES.SCHET_ACT_ITEM"));
			result.Add(new ProcessKey("AcceptByHand", "IES.SCHET_SLUCH"));
			result.Add(new ProcessKey("UnAcceptByHand", "IES.SCHET_SLUCH"));
			result.Add(new ProcessKey("ChangeReasonByHand", "IES.SCHET_SLUCH"));
			result.Add(new ProcessKey("AddReasonByHand", "IES.SCHET_SLUCH"));
			result.Add(new ProcessKey("AcceptByHand", "IES.SCHET_SLUCH_ACCOMPLISHED"));
			result.Add(new ProcessKey("UnAcceptByHand", "IES.SCHET_SLUCH_ACCOMPLISHED"));
			result.Add(new ProcessKey("ChangeReasonByHand", "IES.SCHET_SLUCH_ACCOMPLISHED"));
			result.Add(new ProcessKey("AddReasonByHand", "IES.SCHET_SLUCH_ACCOMPLISHED"));
			return result;
		}

		/// <summary>
		/// Adds the same twelve combinations to the base notify keys, so Notify sees every action
		/// this handler prepares and can validate it and fill StructSchetData first.
		/// </summary>
		public override List<ProcessKey> GetNotifyKeys()
		{
			List<ProcessKey> result = base.GetNotifyKeys();

			result.Add(new ProcessKey("AcceptByHand", "IES.SCHET_ACT_ITEM"));
			result.Add(new ProcessKey("UnAcceptByHand", "IES.SCHET_ACT_ITEM"));
			result.Add(new ProcessKey("ChangeReasonByHand", "IES.SCHET_ACT_ITEM"));
			result.Add(new ProcessKey("AddReasonByHand", "IES.SCHET_ACT_ITEM"));
			result.Add(new ProcessKey("AcceptByHand", "IES.SCHET_SLUCH"));
			result.Add(new ProcessKey("UnAcceptByHand", "IES.SCHET_SLUCH"));
			result.Add(new ProcessKey("ChangeReasonByHand", "IES.SCHET_SLUCH"));
			result.Add(new ProcessKey("AddReasonByHand", "IES.SCHET_SLUCH"));
			result.Add(new ProcessKey("AcceptByHand", "IES.SCHET_SLUCH_ACCOMPLISHED"));
			result.Add(new ProcessKey("UnAcceptByHand", "IES.SCHET_SLUCH_ACCOMPLISHED"));
			result.Add(new ProcessKey("ChangeReasonByHand", "IES.SCHET_SLUCH_ACCOMPLISHED"));
			result.Add(new ProcessKey("AddReasonByHand", "IES.SCHET_SLUCH_ACCOMPLISHED"));
			return result;
		}

		/// <summary>
		/// Dispatches on process.Name after resolving the objects from StructSchetData. Each branch
		/// only queues steps on process2, and nothing queued is written until process2.Run near the
		/// end of the try block.
		/// </summary>
		public override void Prepare(Process process, ProcessOutput processOutput)
		{
			IXRARIX.Entities.SCHET schet;
			IXRARIX.Entities.SCHET_ACT_ITEM schetActItem;
			SCHET_SLUCH schetSluch = null;
			QueryResult slIds = null;
			SCHET_SLUCH_ACCOMPLISHED schetSluchAccomplished;
			// Collects every insert, update, delete and stored-procedure step for the action so
			// they run together as one unit, with a transaction requested.
			Process process2 = new Process("BLANK_PROCESS");
			process2.DisableMoving = true;
			process2.DisableSorting = true;
			process2.NeedTransaction = true;

			// The unboxing cast throws if Notify did not store StructSchetData at BeforePrepare.
			StructSchetData structSchetData = ((StructSchetData)process.GetDataValue("StructSchetData"));
			// The SCHET_ACT_ITEM and SCHET_SLUCH branches take the same four fields, because
			// Notify already derived them from whichever object started the process.
			if (process.Object is SCHET_ACT_ITEM)
			{
				schetActItem = structSchetData.sai;
				schetSluch = structSchetData.ss;
				schetSluchAccomplished = structSchetData.ssa;
				schet = structSchetData.s;
			}
			else if (process.Object is SCHET_SLUCH)
			{
				schetActItem = structSchetData.sai;
				schetSluch = structSchetData.ss;
				schetSluchAccomplished = structSchetData.ssa;
				schet = structSchetData.s;
			}
			else if (process.Object is SCHET_SLUCH_ACCOMPLISHED)
			{
				// Started from a SCHET_SLUCH_ACCOMPLISHED, Notify leaves sai and ss null. The act
				// item and the optional subset of SCHET_SLUCH rows (slIds) come from process
				// parameters instead, and schetSluch stays null.
				schetSluchAccomplished = structSchetData.ssa;
				schet = structSchetData.s;
				slIds = ((QueryResult)process.GetParameterValue("IES.SCHET_SLUCH"));
				schetActItem = (SCHET_ACT_ITEM)process.GetParameterValue("IES.SCHET_ACT_ITEM");
			}
			else
			{
				// Thrown before the lock is taken, so there is nothing to release.
				throw new NotImplementedException($"Выполнение процесса {process.Name} по объекту {process.Object?.GetType()} не реализовано");
			}
			try
			{
				// Serializes work per SCHET, keyed by its Guid primary key. The matching Set is in
				// the finally block, so a ClientInformationException thrown by any branch still
				// frees the key.
				SchetReestrProcessHandler.SchetBDLocker.Wait(schet.PrimaryKey.GetT<Guid>());
				if (process.Name == "UnAcceptByHand")
				{
					// Replaces any previous fetch list so that only the sums and act totals used
					// by the recalculation below are read.
					schet.FetchAttributes = new PathsCollection();
					schet.FetchAttributes.Add(new Path(SCHET.siaSUMMAP));
					schet.FetchAttributes.Add(new Path(SCHET.siaSANK_MEK));
					schet.FetchAttributes.Add(new Path(SCHET.silSchetAct, SCHET_ACT.siaTotalCost));
					schet.FetchAttributes.Add(new Path(SCHET.silSchetAct, SCHET_ACT.siaPayOut));
					schet.Fetch();
					if (schetActItem != null)
					{
						schetActItem.FetchAttributes = new PathsCollection();
						schetActItem.FetchAttributes.Add(new Path(SCHET_ACT_ITEM.silItemAcceptedByHand));
						schetActItem.FetchAttributes.Add(new Path(SCHET_ACT_ITEM.silItemUnacceptedByHand));
						schetActItem.Fetch();
					}
					schetSluchAccomplished.FetchAttributes = new PathsCollection();
					schetSluchAccomplished.FetchAttributes.Add(new Path(SCHET_SLUCH_ACCOMPLISHED.siaIDCASE));
					schetSluchAccomplished.FetchAttributes.Add(new Path(SCHET_SLUCH_ACCOMPLISHED.siaSUMV));
					schetSluchAccomplished.FetchAttributes.Add(new Path(SCHET_SLUCH_ACCOMPLISHED.siaSUMP));
					schetSluchAccomplished.FetchAttributes.Add(new Path(SCHET_SLUCH_ACCOMPLISHED.siaSANK_MEK));
					schetSluchAccomplished.FetchAttributes.Add(new Path(SCHET_SLUCH_ACCOMPLISHED.siaSANK_MEE));
					schetSluchAccomplished.FetchAttributes.Add(new Path(SCHET_SLUCH_ACCOMPLISHED.siaSANK_EKMP));
					schetSluchAccomplished.FetchAttributes.Add(new Path(SCHET_SLUCH_ACCOMPLISHED.siaSANK_IT));
					schetSluchAccomplished.FetchAttributes.Add(new Path(SCHET_SLUCH_ACCOMPLISHED.sipSchetZap));
					schetSluchAccomplished.FetchAttributes.Add(new Path(SCHET_SLUCH_ACCOMPLISHED.sicSchetActItems, SCHET_ACT_ITEM.siaIsAddToAct));
					schetSluchAccomplished.FetchAttributes.Add(new Path(SCHET_SLUCH_ACCOMPLISHED.sicSchetActItems, SCHET_ACT_ITEM.silItemUnacceptedByHand));
					schetSluchAccomplished.FetchAttributes.Add(new Path(SCHET_SLUCH_ACCOMPLISHED.sicSchetActItems, SCHET_ACT_ITEM.silItemAcceptedByHand));
					schetSluchAccomplished.FetchAttributes.Add(new Path(SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.siaSL_ID));
					schetSluchAccomplished.FetchAttributes.Add(new Path(SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.siaSUMV));
					schetSluchAccomplished.FetchAttributes.Add(new Path(SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.siaSUMP));
					schetSluchAccomplished.FetchAttributes.Add(new Path(SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.siaSANK_MEK));
					schetSluchAccomplished.FetchAttributes.Add(new Path(SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.siaSANK_IT));
					schetSluchAccomplished.FetchAttributes.Add(new Path(SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.silSchetActItem, SCHET_ACT_ITEM.silItemAcceptedByHand));
					// The MTR_SCHET paths load the SCHET_RESULTS links cleared in the MTR_SCHET_IN
					// and MTR_SCHET_CORRECT blocks. The MTR_SCHET_LPU path loads the MtrSchetSluch
					// links used to remove outgoing copies.
					if (schet is MTR_SCHET)
					{
						schetSluchAccomplished.FetchAttributes.Add(
							new Path(SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs,	new StepAs("IES.MTR_SCHET_SLUCH"),
								MTR_SCHET_SLUCH.silSchetResultsSluchMain, SCHET_RESULTS.sipSchetSluchAccepted)
						);
						schetSluchAccomplished.FetchAttributes.Add(
							new Path(SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs,	new StepAs("IES.MTR_SCHET_SLUCH"),
								MTR_SCHET_SLUCH.silSchetResults, SCHET_RESULTS.sipSchetSluchAccepted)
						);
					}
					if (schet is MTR_SCHET_LPU)
					{
						schetSluchAccomplished.FetchAttributes.Add(
							new Path(SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, new StepAs("IES.OMS_SCHET_SLUCH"),
								OMS_SCHET_SLUCH.sipMtrSchetSluch)
						);
					}
					schetSluchAccomplished.Fetch();
					var act = schet.SchetAct;
					var expertiseError = (EXPERTISE_ERROR) process.GetParameterValue("IES.EXPERTISE_ERROR");
					// Single act item path: marks the item as added to the act, removes its
					// accepted-by-hand record, and creates or reuses its unaccepted-by-hand record
					// stamped with the current time, user and worker.
					if (schetActItem != null)
					{
						schetActItem.IsAddToAct.Value = true;
						process2.Add(KernelUpdateProcess.Create(schetActItem));
						if (schetActItem.ItemAcceptedByHand != null)
							process2.Add(KernelDeleteProcess.Create(schetActItem.ItemAcceptedByHand));
						if (schetActItem.ItemUnacceptedByHand == null)
						{
							schetActItem.ItemUnacceptedByHand = (ITEM_UNACCEPTED_BY_HAND) schetActItem.Apartment.GetInstance("IES.ITEM_UNACCEPTED_BY_HAND", true);
							process2.Add(KernelInsertProcess.Create(schetActItem.ItemUnacceptedByHand));
						}
						else
						{
							process2.Add(KernelUpdateProcess.Create(schetActItem.ItemUnacceptedByHand));
						}
						schetActItem.ItemUnacceptedByHand.UnAcceptedDate.Value = DateTime.Now;
						schetActItem.ItemUnacceptedByHand.Users = LocalConfiguration.CurrentUser;
						schetActItem.ItemUnacceptedByHand.Worker = LocalConfiguration.CurrentWorker;
						process2.Add(KernelUpdateProcess.Create(schetActItem));
						// The expertise error parameter is optional; when present, a new
						// ACT_ITEM_ERROR child records it against this item.
						if (expertiseError != null)
						{
							ACT_ITEM_ERROR actItemError = (ACT_ITEM_ERROR) schetActItem.ActItemErrors.AddNewChild();
							actItemError.ExpertiseError = expertiseError.GetTheSame();
							process2.Add(KernelInsertProcess.Create(actItemError));
						}
					}
					else
					{
						// No act item was given, so the act must exist to hold new items. One is
						// created with a number from SCHET_ACT.GenerateNumber(schet.DataIndex) and
						// queued for insertion.
						if (act == null)
						{
							act = SCHET_ACT.GetInstance(true, schetSluchAccomplished.Apartment);
							act.Number.Value = SCHET_ACT.GenerateNumber(schet.DataIndex);
							act.Schet = schet;
							process2.Add(KernelInsertProcess.Create(act));
						}
						foreach(SCHET_SLUCH sl in schetSluchAccomplished.SchetSluchs)
						{
							// When slIds came from the parameters, only the listed SCHET_SLUCH
							// rows are handled; a null slIds means all rows of the
							// SCHET_SLUCH_ACCOMPLISHED.
							if (slIds != null && !slIds.Contains(sl)) continue;
							SCHET_ACT_ITEM saiTmp;
							// Each handled SCHET_SLUCH gets an act item: a new one is tied to the
							// act, the SCHET_SLUCH_ACCOMPLISHED and the SCHET_SLUCH, or the
							// existing one is flagged and has its accepted-by-hand record deleted.
							if (sl.SchetActItem == null)
							{
								saiTmp = (SCHET_ACT_ITEM)sl.Apartment.GetInstance("IES.SCHET_ACT_ITEM", true);
								saiTmp.IsAddToAct.Value = true;
								saiTmp.SchetAct = act;
								saiTmp.SchetSluchAccomplished = schetSluchAccomplished.GetTheSame();
								saiTmp.SchetSluch = sl.GetTheSame();
								process2.Add(KernelInsertProcess.Create(saiTmp));
							}
							else
							{
								saiTmp = sl.SchetActItem;
								saiTmp.IsAddToAct.Value = true;
								if (saiTmp.ItemAcceptedByHand != null)
									process2.Add(KernelDeleteProcess.Create(saiTmp.ItemAcceptedByHand));
								process2.Add(KernelUpdateProcess.Create(saiTmp));
							}

							// A new unaccepted-by-hand record is inserted for every SCHET_SLUCH
							// handled in this loop.
							var itemByHand =
								(ITEM_UNACCEPTED_BY_HAND) saiTmp.Apartment.GetInstance("IES.ITEM_UNACCEPTED_BY_HAND",
									true);
							itemByHand.UnAcceptedDate.Value = DateTime.Now;
							itemByHand.Users = LocalConfiguration.CurrentUser;
							itemByHand.Worker = LocalConfiguration.CurrentWorker;
							itemByHand.SchetActItem = saiTmp.GetTheSame();
							process2.Add(KernelInsertProcess.Create(itemByHand));

							// With no single SCHET_SLUCH chosen (schetSluch null), the error goes
							// on every handled row; otherwise only on the row equal to schetSluch.
							if (expertiseError != null &&
							    (schetSluch == null || schetSluch.EqualsTo(sl)))
							{
								ACT_ITEM_ERROR actItemError = (ACT_ITEM_ERROR) saiTmp.ActItemErrors.AddNewChild();
								actItemError.ExpertiseError = expertiseError.GetTheSame();
								process2.Add(KernelInsertProcess.Create(actItemError));
							}
						}
					}
					// Clears the accepted link on the SCHET_RESULTS, so the SCHET_SLUCH is no
					// longer recorded as accepted. MTR_SCHET_IN uses SchetResultsSluchMain and
					// MTR_SCHET_CORRECT uses SchetResults. The foreach casts each row to
					// MTR_SCHET_SLUCH and throws InvalidCastException for any other type.
					if (schet.DataName == "IES.MTR_SCHET_IN")
					{
						foreach (MTR_SCHET_SLUCH sl in schetSluchAccomplished.SchetSluchs)
						{
							if (sl.SchetResultsSluchMain != null && sl.SchetResultsSluchMain.SchetSluchAccepted != null)
							{
								var schetSluchResults = sl.SchetResultsSluchMain;
								schetSluchResults.SchetSluchAccepted = null; //Строгая очередность удаления
								process2.Add(KernelUpdateProcess.Create(schetSluchResults));
							}
						}
					}
					else if (schet.DataName == "IES.MTR_SCHET_CORRECT")
					{
						foreach (MTR_SCHET_SLUCH sl in schetSluchAccomplished.SchetSluchs)
						{
							if (sl.SchetResults != null && sl.SchetResults.SchetSluchAccepted != null)
							{
								var schetSluchResults = sl.SchetResults;
								schetSluchResults.SchetSluchAccepted = null; //Строгая очередность удаления
								process2.Add(KernelUpdateProcess.Create(schetSluchResults));
							}
						}
					}
					//Удаление подчиненного случая
					if (schet is MTR_SCHET_LPU)
					{
						// For an MTR_SCHET_LPU, each OMS_SCHET_SLUCH that has an MTR_SCHET_SLUCH
						// copy has that copy removed, together with its whole
						// SCHET_SLUCH_ACCOMPLISHED and its SCHET_ZAP.
						foreach(OMS_SCHET_SLUCH omsSchetSluch in schetSluchAccomplished.SchetSluchs)
						{
							if(omsSchetSluch.MtrSchetSluch == null)continue;

							// A separate instance is fetched with the parent SCHET sums and zap
							// list, plus every sibling row's services, diagnoses, sanctions and
							// KsgKpg, so that all children can be deleted.
							MTR_SCHET_SLUCH mtrSchetSluch = omsSchetSluch.MtrSchetSluch.GetTheSame<MTR_SCHET_SLUCH>();
							mtrSchetSluch.FetchAttributes = new PathsCollection();
							mtrSchetSluch.FetchAttributes.Add(new Path(SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet, SCHET.siaSUMMAV));
							mtrSchetSluch.FetchAttributes.Add(new Path(SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet, SCHET.siaSUMMAP));
							mtrSchetSluch.FetchAttributes.Add(new Path(SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet, SCHET.siaSANK_MEK));
							mtrSchetSluch.FetchAttributes.Add(new Path(SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet, SCHET.siaSANK_MEE));
							mtrSchetSluch.FetchAttributes.Add(new Path(SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet, SCHET.siaSANK_EKMP));
							mtrSchetSluch.FetchAttributes.Add(new Path(SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet, SCHET.sicSchetZaps));
							mtrSchetSluch.FetchAttributes.Add(new Path(SCHET_SLUCH.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.sicSchetUsls));
							mtrSchetSluch.FetchAttributes.Add(new Path(SCHET_SLUCH.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.sicSchetSluchDss));
							mtrSchetSluch.FetchAttributes.Add(new Path(SCHET_SLUCH.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.sicSchetSluchSanks));
							mtrSchetSluch.FetchAttributes.Add(new Path(SCHET_SLUCH.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.silKsgKpg));
							mtrSchetSluch.Fetch();

							//Удаление дополнительных исх счетов
							SCHET_SLUCH_ACCOMPLISHED mtrSch = mtrSchetSluch.SchetSluchAccomplished;
							// Children are queued for deletion before their parent SCHET_SLUCH,
							// the parents before the SCHET_SLUCH_ACCOMPLISHED, and that before the
							// SCHET_ZAP.
							foreach(SCHET_SLUCH mtrSchS in mtrSch.SchetSluchs)
							{
								foreach(SCHET_USL item in mtrSchS.SchetUsls)
									process2.Add(KernelDeleteProcess.Create(item));
								foreach (SCHET_SLUCH_DS item in mtrSchS.SchetSluchDss)
									process2.Add(KernelDeleteProcess.Create(item));
								foreach (SCHET_SLUCH_SANK item in mtrSchS.SchetSluchSanks)
									process2.Add(KernelDeleteProcess.Create(item));
								if(mtrSchS.KsgKpg != null)
									process2.Add(KernelDeleteProcess.Create(mtrSchS.KsgKpg));
								process2.Add(KernelDeleteProcess.Create(mtrSchS));
							}
							process2.Add(KernelDeleteProcess.Create(mtrSch));
							process2.Add(KernelDeleteProcess.Create(mtrSchetSluch.SchetZap));

							// Fetch(false) reads the zap count of the outgoing SCHET that held the
							// deleted SCHET_ZAP.
							var mtrSchetOut = (MTR_SCHET_OUT)mtrSchetSluch.SchetZap.Schet;
							mtrSchetOut.FetchAttributes.Add(new Path(SCHET.sicSchetZaps));
							mtrSchetOut.Fetch(false);
							// Any zap count above one keeps the MTR_SCHET_OUT and lowers its
							// totals by this SCHET_SLUCH_ACCOMPLISHED's sums. A count of one or
							// less deletes the whole MTR_SCHET_OUT instead.
							if (mtrSchetOut.SchetZaps.Count > 1)
							{
								// Uses SUMV and SUMP before they are zeroed further down; nulls
								// count as 0. For example, SUMMAV 5000 minus SUMV 1200 gives 3800.
								mtrSchetOut.SUMMAV.Value = (mtrSchetOut.SUMMAV.IsNull ? 0 : mtrSchetOut.SUMMAV.Value) - (schetSluchAccomplished.SUMV.IsNull ? 0 : schetSluchAccomplished.SUMV.Value);
								mtrSchetOut.SUMMAP.Value = (mtrSchetOut.SUMMAP.IsNull ? 0 : mtrSchetOut.SUMMAP.Value) - (schetSluchAccomplished.SUMP.IsNull ? 0 : schetSluchAccomplished.SUMP.Value);
								mtrSchetOut.SANK_MEK.Value = (mtrSchetOut.SANK_MEK.IsNull ? 0 : mtrSchetOut.SANK_MEK.Value) - (schetSluchAccomplished.SANK_MEK.IsNull ? 0 : schetSluchAccomplished.SANK_MEK.Value);
								mtrSchetOut.SANK_MEE.Value = (mtrSchetOut.SANK_MEE.IsNull ? 0 : mtrSchetOut.SANK_MEE.Value) - (schetSluchAccomplished.SANK_MEE.IsNull ? 0 : schetSluchAccomplished.SANK_MEE.Value);
								mtrSchetOut.SANK_EKMP.Value = (mtrSchetOut.SANK_EKMP.IsNull ? 0 : mtrSchetOut.SANK_EKMP.Value) - (schetSluchAccomplished.SANK_EKMP.IsNull ? 0 : schetSluchAccomplished.SANK_EKMP.Value);
								process2.Add(KernelUpdateProcess.Create(mtrSchetOut));

								//Удаляем сроки отправки исх.счётов
								Hashtable parameters = new Hashtable();
								parameters["MtrSchetLpuId"] = schet.SchetID.Value;
								parameters["MtrSchetOutId"] = mtrSchetOut.SchetID.Value;

								// The stored procedure receives both SCHET IDs, the MTR_SCHET_LPU
								// one and the MTR_SCHET_OUT one.
								process2.Add(ExecStoredProcedureProcess.Create("sp_DeleteFreeMTRIds", parameters));
							}
							else
							{
								process2.Add(KernelDeleteProcess.Create(mtrSchetOut));
							}

						}
					}
					//Корректировка 
					schet.SUMMAP.Value = (schet.SUMMAP.IsNull ? 0 : schet.SUMMAP.Value) - (schetSluchAccomplished.SUMP.IsNull ? 0 :schetSluchAccomplished.SUMP.Value); //пересчёт р-ов
					schet.SANK_MEK.Value = (schet.SANK_MEK.IsNull ? 0 : schet.SANK_MEK.Value) + (schetSluchAccomplished.SUMP.IsNull ? 0 : schetSluchAccomplished.SUMP.Value); //пересчёт р-ов
					process2.Add(KernelUpdateProcess.Create(schet));
					//Корректировка случая
					foreach (SCHET_SLUCH sl in schetSluchAccomplished.SchetSluchs)
					{
						// Moves each row's whole paid amount into sanctions. For example, SUMP 400
						// becomes SANK_MEK 400 and SANK_IT 400, with SUMP 0 and OPLATA Rejected; a
						// null SUMP gives sanctions of 0.
						sl.SANK_MEK.Value = sl.SANK_IT.Value = sl.SUMP.IsNull ? 0 : sl.SUMP.Value;
						sl.SUMP.Value = 0;
						sl.OPLATA.Value = (int)SCHET_SLUCH.Pay.Rejected;
						process2.Add(KernelUpdateProcess.Create(sl));
					}
					// SANK_MEK now holds the former SUMP, and the act update below relies on that
					// value.
					schetSluchAccomplished.SANK_MEK.Value = schetSluchAccomplished.SANK_IT.Value = schetSluchAccomplished.SUMP.IsNull ? 0 : schetSluchAccomplished.SUMP.Value; //пересчёт р-ов
					schetSluchAccomplished.SUMP.Value = 0;
					schetSluchAccomplished.OPLATA.Value = (int)SCHET_SLUCH_ACCOMPLISHED.PayAccomplished.Rejected;
					process2.Add(KernelUpdateProcess.Create(schetSluchAccomplished));

					// New totals are read from act and written to a separate instance from
					// GetTheSame, with its new flag dropped. For example, PayOut 2000 and
					// TotalCost 500 with SANK_MEK 300 give 1700 and 800.
					SCHET_ACT updatedAct = act.GetTheSame();
					updatedAct.DropIsNewFlag();
					updatedAct.PayOut.Value = (act.PayOut.IsNull ? 0 : act.PayOut.Value) - (schetSluchAccomplished.SANK_MEK.IsNull ? 0 : schetSluchAccomplished.SANK_MEK.Value);
					updatedAct.TotalCost.Value = (act.TotalCost.IsNull ? 0 : act.TotalCost.Value) + (schetSluchAccomplished.SANK_MEK.IsNull ? 0 : schetSluchAccomplished.SANK_MEK.Value);
					process2.Add(KernelUpdateProcess.Create(updatedAct));
				}
				else if (process.Name == "AcceptByHand")
				{
					// The extra paths feed later steps: ALRITOCheckStatus picks the outgoing-copy
					// branch, and SchetMain scopes the MTR_SCHET_CORRECT query.
					schet.FetchAttributes = new PathsCollection();
					schet.FetchAttributes.Add(new Path(SCHET.siaVERSION));
					schet.FetchAttributes.Add(new Path(SCHET.sichMONTH));
					schet.FetchAttributes.Add(new Path(SCHET.siaYEAR));
					schet.FetchAttributes.Add(new Path(SCHET.siaSUMMAV));
					schet.FetchAttributes.Add(new Path(SCHET.siaSUMMAP));
					schet.FetchAttributes.Add(new Path(SCHET.siaSANK_MEK));
					schet.FetchAttributes.Add(new Path(SCHET.sipSchetMain));

					schet.FetchAttributes.Add(new Path(SCHET.silSchetAct, SCHET_ACT.siaPayOut));
					schet.FetchAttributes.Add(new Path(SCHET.silSchetAct, SCHET_ACT.siaTotalCost));
					schet.FetchAttributes.Add(new Path(new StepAs("IES.OMS_SCHET"), OMS_SCHET.sipCODE_MO, F003_MO.siaIsSelfMtr));
					schet.FetchAttributes.Add(new Path(new StepAs("IES.OMS_SCHET"), OMS_SCHET.sipCODE_MO, F003_MO.sipV006MedicalTerms, V006_MEDICAL_TERMS.siaIDUMP));
					schet.FetchAttributes.Add(new Path(new StepAs("IES.MTR_SCHET_LPU"), MTR_SCHET_LPU.sichALRITOCheckStatus));

					schet.Fetch();

					schetSluchAccomplished.FetchAttributes = new PathsCollection();
					schetSluchAccomplished.FetchAttributes.Add(new Path(SCHET_SLUCH_ACCOMPLISHED.siaIDCASE));
					schetSluchAccomplished.FetchAttributes.Add(new Path(SCHET_SLUCH_ACCOMPLISHED.siaSUMV));
					schetSluchAccomplished.FetchAttributes.Add(new Path(SCHET_SLUCH_ACCOMPLISHED.siaSUMP));
					schetSluchAccomplished.FetchAttributes.Add(new Path(SCHET_SLUCH_ACCOMPLISHED.siaSANK_MEK));
					schetSluchAccomplished.FetchAttributes.Add(new Path(SCHET_SLUCH_ACCOMPLISHED.siaSANK_IT));
					schetSluchAccomplished.FetchAttributes.Add(new Path(SCHET_SLUCH_ACCOMPLISHED.sipSchetZap));
					schetSluchAccomplished.FetchAttributes.Add(new Path(SCHET_SLUCH_ACCOMPLISHED.sicSchetActItems, SCHET_ACT_ITEM.siaIsAddToAct));
					schetSluchAccomplished.FetchAttributes.Add(new Path(SCHET_SLUCH_ACCOMPLISHED.sicSchetActItems, SCHET_ACT_ITEM.silItemUnacceptedByHand));
					schetSluchAccomplished.FetchAttributes.Add(new Path(SCHET_SLUCH_ACCOMPLISHED.sicSchetActItems, SCHET_ACT_ITEM.silItemAcceptedByHand));
					schetSluchAccomplished.FetchAttributes.Add(new Path(SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.siaSL_ID));
					schetSluchAccomplished.FetchAttributes.Add(new Path(SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.siaSUMV));
					schetSluchAccomplished.FetchAttributes.Add(new Path(SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.siaSUMP));
					schetSluchAccomplished.FetchAttributes.Add(new Path(SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.siaSANK_MEK));
					schetSluchAccomplished.FetchAttributes.Add(new Path(SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.siaSANK_IT));
					schetSluchAccomplished.FetchAttributes.Add(new Path(SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, new StepAs("IES.MTR_SCHET_SLUCH"), MTR_SCHET_SLUCH.silSchetResultsSluchMain));
					schetSluchAccomplished.Fetch();
					// isMainAct stays true unless another act item of the same
					// SCHET_SLUCH_ACCOMPLISHED is still flagged IsAddToAct. For example, accepting
					// one of two flagged items updates only that item's records and leaves all
					// sums alone.
					bool isMainAct = true;
					if (schetActItem != null)
					{
						foreach (SCHET_ACT_ITEM sl in schetSluchAccomplished.SchetActItems)
						{
							if (!sl.Equals(schetActItem) && sl.IsAddToAct.Value)
							{
								isMainAct = false;
								break;
							}
						}
					}

					// With schetActItem set, only that item is handled; otherwise every act item
					// of the SCHET_SLUCH_ACCOMPLISHED is. Each one loses its unaccepted-by-hand
					// record, gets a new or updated accepted-by-hand record, and has IsAddToAct
					// cleared.
					foreach(SCHET_ACT_ITEM sl in schetSluchAccomplished.SchetActItems)
					{
						if (schetActItem != null && !schetActItem.Equals(sl))continue;

						if(sl.ItemUnacceptedByHand != null)
							process2.Add(KernelDeleteProcess.Create(sl.ItemUnacceptedByHand));
						if (sl.ItemAcceptedByHand == null)
						{
							sl.ItemAcceptedByHand = (ITEM_ACCEPTED_BY_HAND) sl.Apartment.GetInstance(
								"IES.ITEM_ACCEPTED_BY_HAND", true);
							process2.Add(KernelInsertProcess.Create(sl.ItemAcceptedByHand));
						}
						else
						{
							process2.Add(KernelUpdateProcess.Create(sl.ItemAcceptedByHand));
						}

						sl.ItemAcceptedByHand.AcceptedDate.Value = DateTime.Now;
						sl.ItemAcceptedByHand.Users = LocalConfiguration.CurrentUser;
						sl.ItemAcceptedByHand.Worker = LocalConfiguration.CurrentWorker;
						sl.IsAddToAct.Value = false;
						process2.Add(KernelUpdateProcess.Create(sl));
					}

					if (isMainAct)
					{
						// Reverses the sanction. With SUMMAP 700, SANK_MEK 300 and a SANK_MEK of
						// 300 on the SCHET_SLUCH_ACCOMPLISHED, the SCHET gets SUMMAP 1000 and
						// SANK_MEK 0.
						schet.SUMMAP.Value = (schet.SUMMAP.IsNull ? 0 : schet.SUMMAP.Value) + (schetSluchAccomplished.SANK_MEK.IsNull ? 0 : schetSluchAccomplished.SANK_MEK.Value); //пересчёт р-ов
						schet.SANK_MEK.Value = (schet.SANK_MEK.IsNull ? 0 : schet.SANK_MEK.Value) - (schetSluchAccomplished.SANK_MEK.IsNull ? 0 : schetSluchAccomplished.SANK_MEK.Value); //пересчёт р-ов
						process2.Add(KernelUpdateProcess.Create(schet));

						// SUMP is rebuilt from SANK_MEK, so a null SANK_MEK leaves SUMP 0 and the
						// OPLATA test below picks Rejected.
						schetSluchAccomplished.SUMP.Value = schetSluchAccomplished.SANK_MEK.IsNull ? 0 : schetSluchAccomplished.SANK_MEK.Value;
						schetSluchAccomplished.SANK_IT.Value = 0m;
						schetSluchAccomplished.SANK_MEK.Value = 0m;
						// Equal to SUMV gives Full, zero gives Rejected, and anything else gives
						// Partial. For example, SUMP 300 with SUMV 500 is Partial.
						if (schetSluchAccomplished.SUMP.Value == schetSluchAccomplished.SUMV.Value)
						{
							schetSluchAccomplished.OPLATA.Value = (int)SCHET_SLUCH_ACCOMPLISHED.PayAccomplished.Full;
						}
						else if (schetSluchAccomplished.SUMP.Value == 0)
						{
							schetSluchAccomplished.OPLATA.Value = (int)SCHET_SLUCH_ACCOMPLISHED.PayAccomplished.Rejected;
						}
						else
						{
							schetSluchAccomplished.OPLATA.Value = (int)SCHET_SLUCH_ACCOMPLISHED.PayAccomplished.Partial;
						}

						process2.Add(KernelUpdateProcess.Create(schetSluchAccomplished));

						// Each SCHET_SLUCH is recalculated the same way from its own SANK_MEK and
						// SUMV.
						foreach (SCHET_SLUCH sl in schetSluchAccomplished.SchetSluchs)
						{
							sl.SUMP.Value = sl.SANK_MEK.IsNull ? 0 : sl.SANK_MEK.Value;
							sl.SANK_IT.Value = 0m;
							sl.SANK_MEK.Value = 0m;
							if (sl.SUMP.Value == sl.SUMV.Value)
							{
								sl.OPLATA.Value = (int)SCHET_SLUCH.Pay.Full;
							}
							else if (sl.SUMP.Value == 0)
							{
								sl.OPLATA.Value = (int)SCHET_SLUCH.Pay.Rejected;
							}
							else
							{
								sl.OPLATA.Value = (int)SCHET_SLUCH.Pay.Partial;
							}
							process2.Add(KernelUpdateProcess.Create(sl));
						}

						SCHET_ACT act = schet.SchetAct;
						// Uses the SUMP set just above. For example, PayOut 1700 and TotalCost 800
						// with SUMP 300 give 2000 and 500.
						act.PayOut.Value = (act.PayOut.IsNull ? 0 : act.PayOut.Value) + (schetSluchAccomplished.SUMP.IsNull ? 0 : schetSluchAccomplished.SUMP.Value);
						act.TotalCost.Value = (act.TotalCost.IsNull ? 0 : act.TotalCost.Value) - (schetSluchAccomplished.SUMP.IsNull ? 0 : schetSluchAccomplished.SUMP.Value);
						process2.Add(KernelUpdateProcess.Create(act));

						//******Реестр*********
						MTR_SCHET_LPU omsSchet = schet as MTR_SCHET_LPU;
						// Only MTR_SCHET_LPU invoices with ALRITOCheckStatus equal to 1 copy the
						// record into an outgoing invoice. Incoming and correction invoices are
						// handled only when this branch is not taken.
						if (omsSchet != null && omsSchet.ALRITOCheckStatus.Value == 1)
						{
							// Loads the full SCHET_ZAP tree, meaning all SCHET_SLUCH rows,
							// services, oncology data, KSG data, sanctions and region fields,
							// because CopyZap below duplicates it into an outgoing SCHET.
							OMS_SCHET_ZAP omsZap = (OMS_SCHET_ZAP) schetSluchAccomplished.SchetZap;
							omsZap.FetchAttributes.Add(new Path(Step.All));
							omsZap.FetchAttributes.Add(new Path(SCHET_ZAP.sicSchetSluchs, Step.All));
							omsZap.FetchAttributes.Add(new Path(SCHET_ZAP.sipSchet, new StepAs("IES.OMS_SCHET"), OMS_SCHET.sipDISP));
							// для контроля года и месяца исх.счёта
							omsZap.FetchAttributes.Add(new Path(SCHET_ZAP.sipSchet, SCHET.siaNSCHET));
							omsZap.FetchAttributes.Add(new Path(SCHET_ZAP.sipSchet, SCHET.siaDSCHET));
							omsZap.FetchAttributes.Add(new Path(SCHET_ZAP.sipSchet, SCHET.siaYEAR));
							omsZap.FetchAttributes.Add(new Path(SCHET_ZAP.sipSchet, SCHET.sichMONTH));

							omsZap.FetchAttributes.Add(new Path(SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.silKsgKpg, new StepAll()));
							omsZap.FetchAttributes.Add(new Path(SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.silKsgKpg, KSG.sicKslps, new StepAll()));
							omsZap.FetchAttributes.Add(new Path(SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.silKsgKpg, KSG.sicKsgCrits, new StepAll()));

							omsZap.FetchAttributes.Add(new Path(SCHET_ZAP.silSchetSluchAccomplished, Step.All));
							omsZap.FetchAttributes.Add(new Path(SCHET_ZAP.silSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchSanks));

							omsZap.FetchAttributes.Add(new Path(SCHET_ZAP.sicSchetSluchs, new StepAs("IES.OMS_SCHET_SLUCH"), Step.All));
							omsZap.FetchAttributes.Add(new Path(SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.sicSchetUsls, Step.All));

							omsZap.FetchAttributes.Add(new Path(SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.silSchetSluchOnk, Step.All));
							omsZap.FetchAttributes.Add(new Path(SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.silSchetSluchOnk, SCHET_SLUCH_ONK.sicSchetSluchOnkDiags, Step.All));
							omsZap.FetchAttributes.Add(new Path(SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.silSchetSluchOnk, SCHET_SLUCH_ONK.sicSchetSluchOnkProts, Step.All));
							omsZap.FetchAttributes.Add(new Path(SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.silSchetSluchOnk, SCHET_SLUCH_ONK.sicSchetUslOnks, Step.All));
							omsZap.FetchAttributes.Add(new Path(SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.silSchetSluchOnk, SCHET_SLUCH_ONK.sicSchetUslOnks, SCHET_USL_ONK.sicSchetUslOnkLekPrs, Step.All));
							omsZap.FetchAttributes.Add(new Path(SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.silSchetSluchOnk, SCHET_SLUCH_ONK.sicSchetUslOnks, SCHET_USL_ONK.sicSchetUslOnkLekPrs, SCHET_USL_ONK_LEK_PR.sicSchetUslOnkLekPrDates, Step.All));

							omsZap.FetchAttributes.Add(new Path(SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.sicSchetUsls, new StepAs("IES.OMS_SCHET_USL"), Step.All));

							omsZap.FetchAttributes.Add(new Path(SCHET_ZAP.sipSMO, F002_SMO.siaTF_OKATO));
							omsZap.FetchAttributes.Add(new Path(SCHET_ZAP.sipSMO, F002_SMO.sipF001Tfoms, F001_TFOMS.siaTF_OKATO));

							omsZap.FetchAttributes.Add(new Path(new StepAs("IES.OMS_SCHET_ZAP"), SCHET_ZAP.siaENP));
							omsZap.FetchAttributes.Add(new Path(new StepAs("IES.OMS_SCHET_ZAP"), OMS_SCHET_ZAP.siaSMO_OK));
							omsZap.FetchAttributes.Add(new Path(SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.sicSchetSluchDss, Step.All));
							omsZap.FetchAttributes.Add(new Path(SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.sicSchetSluchSanks, Step.All));
							omsZap.FetchAttributes.Add(new Path(SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.sicSchetSluchConss, Step.All));
							omsZap.FetchAttributes.Add(new Path(SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.sicSchetUslNaprs, Step.All));
							omsZap.FetchAttributes.Add(new Path(SCHET_ZAP.sipVPOLIS, F008_OMS_TYPE.siaIDDOC));
							omsZap.FetchAttributes.Add(new Path(SCHET_ZAP.sipFrzlPolicyItem, FRZL_POLICY_ITEM.siaOkato));
							omsZap.FetchAttributes.Add(new Path(SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.silSchetActItem, SCHET_ACT_ITEM.siaFineSum));
							omsZap.FetchAttributes.Add(new Path(SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.silSchetActItem, SCHET_ACT_ITEM.siaRetentionSum));
							omsZap.FetchAttributes.Add(new Path(SCHET_ZAP.sicSchetSluchs, SCHET_SLUCH.silSchetActItem, SCHET_ACT_ITEM.sicActItemErrors, ACT_ITEM_ERROR.sipExpertiseError, EXPERTISE_ERROR.sipF014DenyReason));
							omsZap.Fetch(false);

							//Проверки
							if ((omsZap.FrzlPolicyItem == null || omsZap.FrzlPolicyItem.Okato.IsNull)
								&& omsZap.SMO == null
								&& omsZap.ST_OKATO.IsNull
								&& omsZap.SMO_OK.IsNull)
								throw new ClientInformationException("Принятия вручную невозможно, неизвестно куда расскасировать!", "Принятие вручную");

							//Спинок ссылок на исх.счета
							Dictionary<OutSchet, MTR_SCHET_OUT> openedOutDict = DataLoadUtils.GetOpenedOutDict();
							MTR_SCHET_OUT mtrSchetOut;

							// A true result means a new MTR_SCHET_OUT was produced and must be
							// inserted. A null out value means none fits, and the action is
							// refused.
							if (DataLoadUtils.GetMtrSchetOut(omsZap, omsSchet, openedOutDict, out mtrSchetOut))
							{
								process2.Add(KernelInsertProcess.Create(mtrSchetOut));
							}
							if (mtrSchetOut == null)
							{
								throw new ClientInformationException("Принятия вручную невозможно, неизвестно куда расскасировать!", "Принятие вручную");
							}
							// process2 is passed in, so the copy of the SCHET_ZAP is written by
							// the same Run as everything else.
							MTR_SCHET_ZAP mtrZap = CreateMtrSchetOutProcessHandler.CopyZap(omsZap.Apartment, omsZap, mtrSchetOut, process2);

							// A link between the MTR_SCHET_LPU and the MTR_SCHET_OUT is created
							// only together with a newly made MTR_SCHET_OUT.
							if (mtrSchetOut.IsNew)
							{
								MTR_SCHET_OUT_LINK link = (MTR_SCHET_OUT_LINK)MTR_SCHET_OUT_LINK.GetInstance("IES.MTR_SCHET_OUT_LINK", true);
								link.MtrSchetLpu = omsSchet;
								link.MtrSchetOut = mtrSchetOut;
								process2.Add(KernelInsertProcess.Create(link));
							}

							//Пересчитаем сумму исх.счёта
							mtrSchetOut.FetchAttributes = new PathsCollection();
							mtrSchetOut.FetchAttributes.Add(SCHET.siaSUMMAV);
							mtrSchetOut.FetchAttributes.Add(SCHET.siaSUMMAP);
							mtrSchetOut.Fetch();
							mtrSchetOut.SUMMAV.Value = (mtrSchetOut.SUMMAV.IsNull ? 0 : mtrSchetOut.SUMMAV.Value) + (schetSluchAccomplished.SUMV.IsNull ? 0 : schetSluchAccomplished.SUMV.Value);
							mtrSchetOut.SUMMAP.Value = (mtrSchetOut.SUMMAP.IsNull ? 0 : mtrSchetOut.SUMMAP.Value) + (schetSluchAccomplished.SUMP.IsNull ? 0 : schetSluchAccomplished.SUMP.Value);
							if (!mtrSchetOut.IsNew)
							{
								process2.Add(KernelUpdateProcess.Create(mtrSchetOut));
							}
						}
						//*******************

						else if (schet.DataName == "IES.MTR_SCHET_IN")
						{
							// For each MTR_SCHET_SLUCH, an existing main SCHET_RESULTS gets this
							// row as its accepted one. Otherwise a new SCHET_RESULTS is inserted
							// with this row as both main and accepted and with the SCHET as
							// MtrSchetIn.
							foreach (MTR_SCHET_SLUCH sl in schetSluchAccomplished.SchetSluchs)
							{
								if (sl.SchetResultsSluchMain != null)
								{
									SCHET_RESULTS results = sl.SchetResultsSluchMain.GetTheSame<SCHET_RESULTS>();
									results.SchetSluchAccepted = sl.GetTheSame<MTR_SCHET_SLUCH>();
									process2.Add(KernelUpdateProcess.Create(results));
								}
								else
								{
									SCHET_RESULTS schetResults = (SCHET_RESULTS) SCHET_RESULTS.GetInstance("IES.SCHET_RESULTS", true);
									schetResults.SchetSluchMain = sl.GetTheSame<MTR_SCHET_SLUCH>();
									schetResults.MtrSchetIn = (MTR_SCHET_IN) schet.GetTheSame<SCHET>();
									schetResults.SchetSluchAccepted = sl.GetTheSame<MTR_SCHET_SLUCH>();
									process2.Add(KernelInsertProcess.Create(schetResults));
								}
							}
						}
						else if (schet.DataName == "IES.MTR_SCHET_CORRECT")
						{
							foreach (SCHET_SLUCH sl in schetSluchAccomplished.SchetSluchs)
							{
								// Looks for the SCHET_RESULTS whose main SCHET_SLUCH belongs to a
								// SCHET_SLUCH_ACCOMPLISHED with the same IDCASE and to SchetMain's
								// SchetID, with SL_ID equal to this row's or given as a null
								// operand. No match aborts the action; otherwise the first match
								// gets this row as accepted.
								Query query = new Query("IES.SCHET_RESULTS");
								query.ReturnAttributes.Add(new StepAll());
								Criteria conditions = new Criteria();
								conditions.Add(new Criterion(new Path(SCHET_RESULTS.sipSchetSluchMain,
									SCHET_SLUCH.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaIDCASE),
									new ConstOperand(schetSluchAccomplished.IDCASE.Value)));
								Criteria criteria1 = new Criteria(ConditionType.Or);
								criteria1.Add(new Criterion(new Path(SCHET_RESULTS.sipSchetSluchMain, SCHET_SLUCH.siaSL_ID), new ConstOperand(sl.SL_ID.Value)));
								criteria1.Add(new Criterion(new Path(SCHET_RESULTS.sipSchetSluchMain, SCHET_SLUCH.siaSL_ID), new ConstOperand(null)));
								conditions.Add(criteria1);
								conditions.Add(new Criterion(new Path(SCHET_RESULTS.sipSchetSluchMain, SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet, SCHET.siaSchetID),
									new ConstOperand(schet.SchetMain.SchetID.Value)));
								query.Condition = conditions;
								QueryResult results = query.Run();
								if(results.Count==0)
								{
									throw new ClientInformationException("Принятия вручную невозможно, не найден случай в основном счёте!", "Принятие вручную");
								}
								SCHET_RESULTS schetResults = (SCHET_RESULTS)results[0];
								schetResults.SchetSluchAccepted = (MTR_SCHET_SLUCH)sl.GetTheSame<SCHET_SLUCH>();
								process2.Add(KernelUpdateProcess.Create(schetResults));
							}
						}
					}
				}
				else if (process.Name == "ChangeReasonByHand")
				{
					// Requires an act item; all of its ACT_ITEM_ERROR rows are deleted and
					// replaced by a single error built from the parameter, with a change-reason
					// record stamped with the current time, user and worker.
					var expertiseError = (EXPERTISE_ERROR)process.GetParameterValue("IES.EXPERTISE_ERROR");
					if (schetActItem == null)
					{
						throw new ClientInformationException("Не выбран элемент акта", "Изменение причины вручную");
					}
					schetActItem.FetchAttributes.Add(new Path(SCHET_ACT_ITEM.sicActItemErrors));
					schetActItem.FetchAttributes.Add(new Path(SCHET_ACT_ITEM.silItemChangeReasonByHand));
					schetActItem.Fetch();

					foreach (var err in schetActItem.ActItemErrors)
					{
						process2.Add(KernelDeleteProcess.Create(err));
					}
					if (schetActItem.ItemChangeReasonByHand == null)
					{
						schetActItem.ItemChangeReasonByHand = (ITEM_CHANGE_REASON_BY_HAND)schetActItem.Apartment.GetInstance("IES.ITEM_CHANGE_REASON_BY_HAND", true);
						process2.Add(KernelInsertProcess.Create(schetActItem.ItemChangeReasonByHand));
					}
					else
					{
						process2.Add(KernelUpdateProcess.Create(schetActItem.ItemChangeReasonByHand));
					}

					schetActItem.ItemChangeReasonByHand.ChangeReasonDate.Value = DateTime.Now;
					schetActItem.ItemChangeReasonByHand.Users = LocalConfiguration.CurrentUser;
					schetActItem.ItemChangeReasonByHand.Worker = LocalConfiguration.CurrentWorker;
					ACT_ITEM_ERROR actItemError = (ACT_ITEM_ERROR)schetActItem.Apartment.GetInstance("IES.ACT_ITEM_ERROR", true);
					actItemError.ExpertiseError = expertiseError.GetTheSame();
					actItemError.SchetActItem = schetActItem.GetTheSame();
					process2.Add(KernelInsertProcess.Create(actItemError));
				}
				else if (process.Name == "AddReasonByHand")
				{
					// Keeps the existing ACT_ITEM_ERROR rows and adds one more from the parameter.
					// The add-reason record is created or updated to hold the same expertise
					// error.
					if (schetActItem == null)
					{
						throw new ClientInformationException("Не выбран элемент акта", "Дополнение причины вручную");
					}
					schetActItem.FetchAttributes.Add(new Path(SCHET_ACT_ITEM.silItemAddReasonByHand));
					schetActItem.Fetch();

					var expertiseError = (EXPERTISE_ERROR) process.GetParameterValue("IES.EXPERTISE_ERROR");
					if (schetActItem.ItemAddReasonByHand == null)
					{
						schetActItem.ItemAddReasonByHand = (ITEM_ADD_REASON_BY_HAND) schetActItem.Apartment.GetInstance(
							"IES.ITEM_ADD_REASON_BY_HAND", true);
						process2.Add(KernelInsertProcess.Create(schetActItem.ItemAddReasonByHand));
					}
					else
					{
						process2.Add(KernelUpdateProcess.Create(schetActItem.ItemAddReasonByHand));
					}

					schetActItem.ItemAddReasonByHand.ExpertiseError = expertiseError.GetTheSame();
					schetActItem.ItemAddReasonByHand.AddReasonDate.Value = DateTime.Now;
					schetActItem.ItemAddReasonByHand.Users = LocalConfiguration.CurrentUser;
					schetActItem.ItemAddReasonByHand.Worker = LocalConfiguration.CurrentWorker;
					ACT_ITEM_ERROR actItemError =
						(ACT_ITEM_ERROR) schetActItem.Apartment.GetInstance("IES.ACT_ITEM_ERROR", true);
					actItemError.ExpertiseError = expertiseError.GetTheSame();
					actItemError.SchetActItem = schetActItem.GetTheSame();
					process2.Add(KernelInsertProcess.Create(actItemError));
				}
				// All queued steps run here, still under the lock. The output then tells clients
				// to refresh the object that started the process.
				process2.Run();
				processOutput[process] = CreateRefreshProcess((BaseObject)process.Object);
			}
			finally
			{
				SchetReestrProcessHandler.SchetBDLocker.Set(schet.PrimaryKey.GetT<Guid>());
			}
		}

		public static ComponentKey Key = new ComponentKey("IES", "AcceptByHandProcessHandler");

		/// <summary>
		/// At BeforePrepare, reloads the starting object with the paths the checks need and fills
		/// StructSchetData from it. At any other stage the struct is stored with all fields null.
		/// </summary>
		public override void Notify(NotifyStage stage, Process process, ProcessOutput processOutput)
		{
			StructSchetData ssd = new StructSchetData();
			if (stage == NotifyStage.BeforePrepare)
			{
				// Each collection fetches the act item flag and the SCHET's CorrectSchets (through
				// the MTR_SCHET_IN step) for its entity type. The later checks read these two
				// values.
				var pathsSAI = new PathsCollection()
				{
					new Path(SCHET_ACT_ITEM.sipSchetSluchAccomplished),
					new Path(SCHET_ACT_ITEM.sipSchetSluch, SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet),
					new Path(SCHET_ACT_ITEM.siaIsAddToAct),
					new Path(SCHET_ACT_ITEM.sipSchetAct, SCHET_ACT.sipSchet, new StepAs("IES.MTR_SCHET_IN"),
						SCHET.sicCorrectSchets),
				};
				var pathsSS = new PathsCollection()
				{
					new Path(SCHET_SLUCH.sipSchetSluchAccomplished),
					new Path(SCHET_SLUCH.silSchetActItem, SCHET_ACT_ITEM.siaIsAddToAct),
					new Path(SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet,
						new StepAs("IES.MTR_SCHET_IN"), SCHET.sicCorrectSchets),
				};
				PathsCollection pathsSSA = new PathsCollection()
				{
					new Path(SCHET_SLUCH_ACCOMPLISHED.sipSchetZap, SCHET_ZAP.sipSchet,
						new StepAs("IES.MTR_SCHET_IN"), SCHET.sicCorrectSchets),
					new Path(SCHET_SLUCH_ACCOMPLISHED.sicSchetActItems, SCHET_ACT_ITEM.siaIsAddToAct),
				};
				var obj = process.Object as SCHET_SLUCH;
				if (obj != null)
				{
					obj = (SCHET_SLUCH) GetObject(obj, "IES.SCHET_SLUCH", SCHET_SLUCH.siaSchetSluchID.Equality(new ConstOperand(obj.SchetSluchID.Value)), pathsSS);
					ssd.ss = obj;
					ssd.sai = obj.SchetActItem;
					ssd.ssa = obj.SchetSluchAccomplished;
					ssd.s = obj.SchetZap.Schet;
					ssd.sai = obj.SchetActItem;
				}
				else
				{
					var obj1 = process.Object as SCHET_ACT_ITEM;
					if (obj1 != null)
					{
						// From a SCHET_ACT_ITEM, the SCHET is reached through its SCHET_ACT. From
						// a SCHET_SLUCH or a SCHET_SLUCH_ACCOMPLISHED, it is reached through
						// SchetZap.
						obj1 = (SCHET_ACT_ITEM) GetObject(obj1, "IES.SCHET_ACT_ITEM",
							SCHET_ACT_ITEM.siaSchetActItemID.Equality(new ConstOperand(obj1.SchetActItemID.Value)), pathsSAI);
						ssd.ss = obj1.SchetSluch;
						ssd.sai = obj1;
						ssd.ssa = obj1.SchetSluchAccomplished;
						ssd.s = obj1.SchetAct.Schet;
						ssd.sai = obj1;
					}
					else
					{
						var obj2 = process.Object as SCHET_SLUCH_ACCOMPLISHED;
						if (obj2 != null)
						{
							obj2 = (SCHET_SLUCH_ACCOMPLISHED) GetObject(obj2, "IES.SCHET_SLUCH_ACCOMPLISHED",
								SCHET_SLUCH_ACCOMPLISHED.siaSchetSluchAccomplishedID.Equality(new ConstOperand(obj2.SchetSluchAccomplishedID.Value)), pathsSSA);
							ssd.ssa = obj2;
							ssd.s = obj2.SchetZap.Schet;
						}
					}
				}
				// UnAcceptByHand is refused when the item is already flagged IsAddToAct or the
				// SCHET has any correcting SCHET. AcceptByHand is refused in the same SCHET case,
				// or when the flag is set and false; a null flag passes both checks.
				if (process.Name == "UnAcceptByHand")
				{
					if (ssd.sai != null && !ssd.sai.IsAddToAct.IsNull && ssd.sai.IsAddToAct.Value)
					{
						throw new ClientInformationException("Случай уже отклонен, обновите список", "Ручное редактирование акта");
					}

					if (ssd.s != null && ssd.s.CorrectSchets.Count > 0)
					{
						throw new ClientInformationException("Нельзя редактировать акт к этому счету, у него имеются исправленные счета", "Отказ вручную");
					}
				}
				else if (process.Name == "AcceptByHand")
				{
					if (ssd.s != null && ssd.s.CorrectSchets.Count > 0)
					{
						throw new ClientInformationException("Нельзя редактировать акт к этому счету, у него имеются исправленные счета", "Принятие вручную");
					}

					if (ssd.sai != null && !ssd.sai.IsAddToAct.IsNull && !ssd.sai.IsAddToAct.Value)
					{
						throw new ClientInformationException("Случай уже отклонен, обновите список", "Принятие вручную");
					}
				}
			}

			process.SetDataValue("StructSchetData", ssd);
			base.Notify(stage, process, processOutput);
		}

		/// <summary>
		/// Совершает получение объекта из СУБД , причем игнорируется Apartment.
		/// </summary>
		/// <param name="entity">Объект предметной области с установленными атрибутами.</param>
		/// <param name="returnAttributes">Коллекция атрибутов для возвращения.</param>
		/// <param name="entityName">Имя сущности.</param>
		/// <param name="conditions">Условие выборки.</param>
		/// <returns>Возвращает считанный объект.</returns>
		private BaseObject GetObject(BaseObject entity, string entityName, Criterion conditions, PathsCollection returnAttributes)
		{
			// Top 1 with a key equality criterion returns at most one row. entity is used only to
			// describe the missing object in the exception message.
			Query query = new Query() { EntityName = entityName };
			query.Condition = conditions;
			query.Top = 1;
			query.ReturnAttributes = returnAttributes;
			QueryResult result = query.Run();
			if (result.Count == 0)
			{
				throw new Exception(String.Format("Объект '{0}' не найден в БД, либо был удален ({1}|{2}).",
					entity.Description.Description, entity.DataName, entity.PrimaryKey));
			}
			return result.ToList().First();
		}

		/// <summary>
		/// Builds a KERNEL_UPDATE entry keyed by the primary key owner's name, holding the object's
		/// key. new Guid throws FormatException if PrimaryKeyAsString is not a Guid string.
		/// </summary>
		private Process CreateRefreshProcess(BaseObject bo)
		{
			IValueAttributeDescription pkDescr = ObjectDescriptionHelper.CurrentSet.GetObjectDescription(bo.Description.Name).PrimaryKey;
			KernelProcess ret = new KernelProcess();
			KernelObjects kos = new KernelObjects();
			KernelObject ko = new KernelObject(pkDescr);
			ko.Add(new Guid(bo.PrimaryKeyAsString));
			kos.Add(pkDescr.Owner.Name, ko);
			ret.Add("KERNEL_UPDATE", kos);
			return NotifyObjectsChangedProcess.Create(ret);
		}

		/// <summary>
		/// Carries objects from Notify to Prepare through the process data value. Which fields are
		/// filled depends on the starting object type, and sai and ss stay null for a
		/// SCHET_SLUCH_ACCOMPLISHED.
		/// </summary>
		private struct StructSchetData
		{
			public SCHET_ACT_ITEM sai;
			public SCHET_SLUCH ss;
			public SCHET_SLUCH_ACCOMPLISHED ssa;
			public IXRARIX.Entities.SCHET s;
		}
	}
}
