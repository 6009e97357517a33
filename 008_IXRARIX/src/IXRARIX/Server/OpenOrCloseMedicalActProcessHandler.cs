/*
 * Opens or closes medical acts, either a single MEDICAL_ACT or every act under a MAIN_MEDICAL_ACT,
 * and reworks the sanction amounts, payment status and invoice totals tied to them. For a single
 * act, Prepare loads the act's whole related tree in one snapshot fetch and flips its confirm flag
 * and date. It then walks each request item: it shifts sanction sums on the accomplished case (and
 * on a linked outgoing case when transfer applies), creates or deletes sanction records, and moves
 * the invoice header totals by the item costs. The helpers add their insert and update steps to
 * one shared transactional process, which Prepare runs once after the loop. Closing adds the item
 * costs and opening takes the same costs back, so the two paths mirror each other. For a main act,
 * Prepare queues one child process per act and saves the main act after them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using RaldaVia.Common;
using RaldaVia.Exceptions;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Common.UI;
using GEst.Entities;
using GEst.Expression;
using GEst.Processes;
using GEst.Processes.LowLevel;
using RaldaVia.Extensions.BaseObject;
using IXRARIX.Entities;
using IXRARIX.Processes;

namespace IXRARIX.Server
{
	class OpenOrCloseMedicalActProcessHandler : BaseHandler
	{
		/// <summary>
		/// The same process name is registered for two object types, so Prepare has to branch on
		/// the runtime type of process.Object.
		/// </summary>
		public override List<ProcessKey> GetProcessKeys()
		{
			List<ProcessKey> keys = new List<ProcessKey>();
			keys.Add(new ProcessKey("OpenOrCloseMedicalActProcess", "IES.MEDICAL_ACT"));
			keys.Add(new ProcessKey("OpenOrCloseMedicalActProcess", "IES.MAIN_MEDICAL_ACT"));

			return keys;
		}

		/// <summary>
		/// Only the two registered object types are handled; any other name or object type falls
		/// through both branches and does nothing. Action, ConfirmDate and
		/// LightCloseOrOpenMedicalActFeature are read with hard casts, so a missing value fails at
		/// the cast, while DeleteOutSchet is read with "as" and may be null.
		/// </summary>
		public override void Prepare(RaldaVia.Common.Process process, ProcessOutput processOutput)
		{
			#region OpenOrCloseMedicalActProcess (для одного акта)
			// Single-act branch: everything below is prepared in memory and only committed when
			// the collected process runs at the end of this block.
			if (process.Name == "OpenOrCloseMedicalActProcess" && process.Object is MEDICAL_ACT)
			{
				// получаем кастованный объект
				MEDICAL_ACT act = (MEDICAL_ACT)process.Object;
				// получаем имя действия - открыть или закрыть
				string action = (string)process.GetParameterValue("Action");
				// получаем дату закрытия
				DateTime confirmDate = (DateTime)process.GetParameterValue("ConfirmDate");
				// флаг облегченного открытия/закрытия
				bool lightCloseOrOpenMedicalActFeature = (bool)process.GetParameterValue("LightCloseOrOpenMedicalActFeature");
				//удаление случаев из исходящего счета, если осталось больше нет случаев в акте.
				bool? needDeleteOutSchet = process.GetParameterValue("DeleteOutSchet") as bool?; 

				// если дата не заполнена, то устанавливаем текущую дату
				if (confirmDate == DateTime.MinValue)
				{
					// DateTime.MinValue marks a date that was not supplied. The main-act branch
					// relies on this by passing MinValue when it opens its child acts.
					confirmDate = DateTime.Now;
				}

				// Any other action value skips the block silently; nothing is changed or saved.
				if (action == "CloseMedicalActProcess" || action == "OpenMedicalActProcess")
				{
					#region Загрузка экспертизы и привязанных данных
					// указываем подгружаемые аттрибуты
					PathsCollection act_attributes = new PathsCollection();
					// These paths name the related attributes that the loop below reads, so they
					// arrive with the act in its single snapshot fetch.
					act_attributes.Add(MEDICAL_ACT.siaDateConfirm);
					act_attributes.Add(MEDICAL_ACT.siaNumber);
					act_attributes.Add(MEDICAL_ACT.siaIsConfirm);
					act_attributes.Add(MEDICAL_ACT.sichMedicalActType);
					act_attributes.Add(MEDICAL_ACT.sipMainMedicalAct);
					act_attributes.Add(new Path(MEDICAL_ACT.sipSchet, SCHET.sichSchetKind));
					act_attributes.Add(new Path(MEDICAL_ACT.sipMedicalRequest, MEDICAL_REQUEST.siaDescription));
					act_attributes.Add(new Path(MEDICAL_ACT.sicMtrSchetOutLinks, MTR_SCHET_OUT_LINK.sipMtrSchetOut, SCHET.sichStatus));
					act_attributes.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, Step.All));
					act_attributes.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.siaMEKcost));
					act_attributes.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.siaMEEcost));
					act_attributes.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.siaEKMPcost));
					act_attributes.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSmoActItem, SMO_ACT_ITEM.siaSTRAFE));
					act_attributes.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sicMDEKMPFacts,
					    MEDICAL_REQUEST_ITEM_FACT.sipMedicalRequestExpert, MEDICAL_REQUEST_EXPERT.sipF004Expert, F004_EXPERT.siaN_EXPERT));
					act_attributes.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipMedicalRequest, MEDICAL_REQUEST.sipF006ControlType));
					act_attributes.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipMedicalRequest, MEDICAL_REQUEST.sipExpert, F004_EXPERT.siaSNILS));
					act_attributes.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipMedicalRequest, MEDICAL_REQUEST.sipExpert, F004_EXPERT.siaN_EXPERT));
					act_attributes.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipMedicalRequest, MEDICAL_REQUEST.sipF042Expert, F042_TREKMP.sipN_EXPERT));
					act_attributes.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipMedicalRequest, MEDICAL_REQUEST.sipMedicalExpertise, MEDICAL_EXPERTISE.sipF006ControlType));
					act_attributes.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipExpert, F004_EXPERT.siaSNILS));
					act_attributes.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipExpert, F004_EXPERT.siaN_EXPERT));
					act_attributes.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sicMedicalErrors, MEDICAL_ERROR.siaIsMainError));
					act_attributes.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sicMedicalErrors, MEDICAL_ERROR.sicSchetSluchSanks));
					act_attributes.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sicMedicalErrors, MEDICAL_ERROR.sichSanctionType));
					act_attributes.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sicMedicalErrors, MEDICAL_ERROR.sipDenyReason, F014_DENY_REASON.siaCode));
					act_attributes.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sicMedicalErrors, MEDICAL_ERROR.sipSchetSluch, SCHET_SLUCH.siaSANK_MEE));
					act_attributes.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sicMedicalErrors, MEDICAL_ERROR.sipSchetSluch, SCHET_SLUCH.siaSANK_EKMP));
					act_attributes.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sicMedicalErrors, MEDICAL_ERROR.sipSchetSluch, SCHET_SLUCH.siaSANK_IT));
					act_attributes.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sicMedicalErrors, MEDICAL_ERROR.sipSchetSluch, SCHET_SLUCH.siaSUMV));
					act_attributes.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sicMedicalErrors, MEDICAL_ERROR.sipSchetSluch, SCHET_SLUCH.siaSUMP));
					act_attributes.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sicMedicalErrors, MEDICAL_ERROR.sipSchetSluch, SCHET_SLUCH.siaSANK_MEK_POVT));
					act_attributes.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sicMedicalErrors, MEDICAL_ERROR.sipSchetSluch, SCHET_SLUCH.sichOPLATA));
					act_attributes.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sicMedicalErrors, MEDICAL_ERROR.sipSchetSluch,
					    new StepAs("IES.OMS_SCHET_SLUCH"), OMS_SCHET_SLUCH.sipMtrSchetSluch));
					act_attributes.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaSUMV));
					act_attributes.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaSUMP));
					act_attributes.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaSANK_IT));
					act_attributes.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaSANK_MEK));
					act_attributes.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaSANK_MEE));
					act_attributes.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaSANK_EKMP));
					act_attributes.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaSANK_MEK_POVT));
					act_attributes.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaIDCASE));
					act_attributes.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sichOPLATA));
					act_attributes.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sipSchetZap, SCHET_ZAP.sipSchet, SCHET.sichSchetKind));
					act_attributes.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sipSchetZap, SCHET_ZAP.sipSchet, new StepAs("IES.MTR_SCHET_OUT"), MTR_SCHET_OUT.sichRealType));
					act_attributes.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet, SCHET.sichSchetKind));
					act_attributes.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet, new StepAs("IES.MTR_SCHET_OUT"), MTR_SCHET_OUT.sichRealType));
					act_attributes.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.siaSUMP));
					act_attributes.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.siaSANK_IT));
					act_attributes.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.siaSANK_MEK_POVT));
					act_attributes.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.sichOPLATA));
					act_attributes.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs,
					    new StepAs("IES.OMS_SCHET_SLUCH"), OMS_SCHET_SLUCH.sipMtrSchetSluch, SCHET_SLUCH.siaSUMV));
					act_attributes.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs,
					    new StepAs("IES.OMS_SCHET_SLUCH"), OMS_SCHET_SLUCH.sipMtrSchetSluch, SCHET_SLUCH.siaSUMP));
					act_attributes.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs,
					    new StepAs("IES.OMS_SCHET_SLUCH"), OMS_SCHET_SLUCH.sipMtrSchetSluch, SCHET_SLUCH.siaSANK_MEK));
					act_attributes.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs,
					    new StepAs("IES.OMS_SCHET_SLUCH"), OMS_SCHET_SLUCH.sipMtrSchetSluch, SCHET_SLUCH.siaSANK_MEE));
					act_attributes.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs,
					    new StepAs("IES.OMS_SCHET_SLUCH"), OMS_SCHET_SLUCH.sipMtrSchetSluch, SCHET_SLUCH.siaSANK_EKMP));
					act_attributes.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs,
					    new StepAs("IES.OMS_SCHET_SLUCH"), OMS_SCHET_SLUCH.sipMtrSchetSluch, SCHET_SLUCH.siaSANK_MEK_POVT));
					act_attributes.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs,
					    new StepAs("IES.OMS_SCHET_SLUCH"), OMS_SCHET_SLUCH.sipMtrSchetSluch, SCHET_SLUCH.siaIDCASE));
					act_attributes.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs,
					    new StepAs("IES.OMS_SCHET_SLUCH"), OMS_SCHET_SLUCH.sipMtrSchetSluch, SCHET_SLUCH.siaSANK_IT));
					act_attributes.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs,
					    new StepAs("IES.OMS_SCHET_SLUCH"), OMS_SCHET_SLUCH.sipMtrSchetSluch, SCHET_SLUCH.sichOPLATA));
					act_attributes.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs,
					    new StepAs("IES.OMS_SCHET_SLUCH"), OMS_SCHET_SLUCH.sipMtrSchetSluch, SCHET_SLUCH.sipSchetSluchAccomplished));
					// The close-date path is needed only by the closed-register check in the loop,
					// which light mode skips, so it is not loaded in that mode.
					if (!lightCloseOrOpenMedicalActFeature)
					{
						act_attributes.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs,
						    new StepAs("IES.OMS_SCHET_SLUCH"), OMS_SCHET_SLUCH.sipMtrSchetSluch, SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet, SCHET.silReestrCloseInfo, REESTR_CLOSE_INFO.siaCloseDate));
					}
					act_attributes.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchSanks, SCHET_SLUCH_SANK.sicSchetSluchSankExps));
					act_attributes.Add(new Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchSanks, SCHET_SLUCH_SANK.silMedicalActSanks, MEDICAL_ACT_SANKS.sipMedicalAct));
					// подгружаем аттрибуты
					act.FetchAttributes = act_attributes;
					// подгружаем данные
					act.Fetch(asDefinition: true, asAssigned:true, isolationLevel:IsolationLevel.Snapshot);
					#endregion

					// An act that belongs to a main act may only change status when FromMain is
					// true, which the main-act branch supplies for its children. FromMain is
					// hard-cast, so it must be present whenever the act has a main act.
					if (act.MainMedicalAct != null && !(bool)process.GetParameterValue("FromMain"))
					{
						throw new ClientInformationException("Нельзя менять статус медицинского акта в обход сводного!",
							"Ошибка выполнения операции", MessageBoxIcon.Error);
					}

					// Becomes the caption of the errors raised inside the loop; one of the two
					// branches below always sets it.
					string message = string.Empty;

					if (action == "CloseMedicalActProcess")
					{
						// Returning on an act that is already closed keeps a repeated close from
						// adding the item costs to the sanctions a second time.
						if (act.IsConfirm.Value) return;

						// устанавливаем признак закрытия
						act.IsConfirm.Value = true;
						// устанавливаем дату закрытия
						act.DateConfirm.Value = confirmDate;
						// From here on DateConfirm holds the confirm date, and
						// createSchetSluchSank copies it into each new sanction.
						message = "Ошибка закрытия акта";
					}
					else if (action == "OpenMedicalActProcess")
					{
						// Outgoing invoice links either block the open or are removed, when
						// DeleteOutSchet is true. This happens before the already-open check
						// below.
						if (needDeleteOutSchet.HasValue && needDeleteOutSchet.Value)
							act.MtrSchetOutLinks.RemoveAll();
						else if (act.MtrSchetOutLinks.Count > 0)
							throw new ClientInformationException("В акте присутствуют исходящие счета! Воспользуйтесь другой командой.", "Ошибка выполнения операции", MessageBoxIcon.Error);

						// Opening an act that is already open returns here, so opening is
						// idempotent in the same way as closing.
						if (!act.IsConfirm.Value) return;

						// устанавливаем признак закрытия
						act.IsConfirm.Value = false;
						// обнуляем дату закрытия
						act.DateConfirm.IsNull = true;
						message = "Ошибка открытия акта";
					}

					ChildList requestItems = (ChildList)act.GetAttribute(MEDICAL_ACT.sicMedicalRequestItems);

					// The sum check on close runs only when the company setting IsSoulFinance is
					// false.
					bool isFineReduceSanksSum = !CompanySettingsProcess.GetBoolParamValue("IsSoulFinance");

					//Список счетов, подлежащих перерасчету
					HashSet<SCHET> recalculateSchetHeaderList = new HashSet<SCHET>();

					// One blank process collects every update and insert made by the loop and the
					// helpers. It needs a transaction and runs once at the end of the block. It
					// also passes DeleteOutSchet on to its sub-steps.
					Process calculateSluchProcess = new Process("BLANK_PROCESS");
					calculateSluchProcess.DisableSorting = true;
					calculateSluchProcess.DisableMoving = true;
					calculateSluchProcess.NeedTransaction = true;
					calculateSluchProcess.SetParameterValue("DeleteOutSchet", needDeleteOutSchet);

					foreach (MEDICAL_REQUEST_ITEM mri in requestItems)
					{
						#region облегченная непроведенная метода
						// In full mode, any case whose linked case sits in an invoice with close
						// info aborts the whole operation. Because nothing has run yet, the
						// in-memory changes made for earlier items are not saved.
						if (!lightCloseOrOpenMedicalActFeature)
						{
							foreach (SCHET_SLUCH ss in mri.SchetSluchAccomplished.SchetSluchs)
							{
								if (ss.GetAttribute(new Path(new StepAs("IES.OMS_SCHET_SLUCH"), OMS_SCHET_SLUCH.sipMtrSchetSluch, SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet, SCHET.silReestrCloseInfo)) != null)
								{
									throw new ClientInformationException("В акте присутствуют случаи раскассированные в закрытые счета на другие территории",
										message, MessageBoxIcon.Error);
								}
							}
						}
						#endregion

						// счет для которого надо оформить санкцию
						SCHET schet = null;
						// законченный случай для которой надо оформить санкцию
						SCHET_SLUCH_ACCOMPLISHED ssa = mri.SchetSluchAccomplished;
						// законченный случай для которого надо оформить санкцию(если есть, дополнительный)
						SCHET_SLUCH_ACCOMPLISHED ssaOut = null;
						// SUMV and SUMP must both be set, because they enter the SUMP, SANK_IT and
						// OPLATA arithmetic below.
						if (ssa.SUMV.IsNull)
						{
							throw new ClientInformationException($"В акте с идентификатором {act.MedicalActID.Value} обнаружен законченный случай с пустой {SCHET_SLUCH_ACCOMPLISHED.siaSUMV}: {ssa.SchetSluchAccomplishedID.Value}",
								"Ошибка выполнения операции", MessageBoxIcon.Error);
						}
						if (ssa.SUMP.IsNull)
						{
							throw new ClientInformationException($"В акте с идентификатором {act.MedicalActID.Value} обнаружен законченный случай с пустой {SCHET_SLUCH_ACCOMPLISHED.siaSUMP}: {ssa.SchetSluchAccomplishedID.Value}",
								"Ошибка выполнения операции", MessageBoxIcon.Error);
						}
						// The invoice comes from the case's own record or from its first
						// SCHET_SLUCH. An accomplished case needs one of the two, because schet is
						// dereferenced right after.
						if (ssa.SchetZap != null)
						{
							schet = ssa.SchetZap.Schet;
						}
						else if (ssa.SchetSluchs.Count > 0)
						{
							schet = ((SCHET_SLUCH)ssa.SchetSluchs[0]).SchetZap.Schet;
						}

						// дополняем аттрибуты
						schet.FetchAttributes.Add(SCHET.siaSANK_EKMP);
						schet.FetchAttributes.Add(SCHET.siaSANK_MEE);
						schet.FetchAttributes.Add(SCHET.siaSANK_MEK);
						schet.FetchAttributes.Add(SCHET.siaSANK_MEK_POVT);
						schet.FetchAttributes.Add(SCHET.siaSUMMAP);
						// подгружаем данные
						schet.Fetch(asDefinition: false, asAssigned: true, isolationLevel: IsolationLevel.Snapshot);

						#region расчет случая выполненного исходящеего счета

						// Short-circuiting means SchetSluchs[0] is indexed only for MTR_SCHET_LPU
						// invoices. Transfer also needs the first case to be an OMS case with a
						// linked case, and the company setting IsTransferToMtr must be on.
						bool isTransferToMtr = schet is MTR_SCHET_LPU && ssa.SchetSluchs[0] is OMS_SCHET_SLUCH && ((OMS_SCHET_SLUCH)ssa.SchetSluchs[0]).MtrSchetSluch != null;
						isTransferToMtr = isTransferToMtr && CompanySettingsProcess.GetBoolParamValue("IsTransferToMtr");
						if (isTransferToMtr)
						{
							// ssaOut is the accomplished case of the linked case. Its fetch loads
							// the fields that calculateAccomplished, createExpertSanks and
							// removeExpertSanks read or copy onto it.
							ssaOut = ((OMS_SCHET_SLUCH)ssa.SchetSluchs[0]).MtrSchetSluch.SchetSluchAccomplished; 
							ssaOut.FetchAttributes.Add(new Path(SCHET_SLUCH_ACCOMPLISHED.sipSchetZap, SCHET_ZAP.sipSchet, SCHET.siaSANK_EKMP));
							ssaOut.FetchAttributes.Add(new Path(SCHET_SLUCH_ACCOMPLISHED.sipSchetZap, SCHET_ZAP.sipSchet, SCHET.siaSANK_MEE));
							ssaOut.FetchAttributes.Add(new Path(SCHET_SLUCH_ACCOMPLISHED.sipSchetZap, SCHET_ZAP.sipSchet, SCHET.siaSANK_MEK));
							ssaOut.FetchAttributes.Add(new Path(SCHET_SLUCH_ACCOMPLISHED.sipSchetZap, SCHET_ZAP.sipSchet, SCHET.siaSANK_MEK_POVT));
							ssaOut.FetchAttributes.Add(new Path(SCHET_SLUCH_ACCOMPLISHED.sipSchetZap, SCHET_ZAP.sipSchet, SCHET.siaSUMMAP));

							ssaOut.FetchAttributes.Add(new Path(SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.siaSUMP));
							ssaOut.FetchAttributes.Add(new Path(SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.siaSANK_IT));
							ssaOut.FetchAttributes.Add(new Path(SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.siaSANK_MEK_POVT));
							ssaOut.FetchAttributes.Add(new Path(SCHET_SLUCH_ACCOMPLISHED.sichOPLATA));

							ssaOut.FetchAttributes.Add(new Path(SCHET_SLUCH_ACCOMPLISHED.siaSUMV));
							ssaOut.FetchAttributes.Add(new Path(SCHET_SLUCH_ACCOMPLISHED.siaSUMP));
							ssaOut.FetchAttributes.Add(new Path(SCHET_SLUCH_ACCOMPLISHED.siaSANK_IT));
							ssaOut.FetchAttributes.Add(new Path(SCHET_SLUCH_ACCOMPLISHED.siaSANK_MEK_POVT));
							ssaOut.FetchAttributes.Add(new Path(SCHET_SLUCH_ACCOMPLISHED.sichOPLATA));

							ssaOut.FetchAttributes.Add(new Path(SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchSanks, SCHET_SLUCH_SANK.sicSchetSluchSankExps));
							ssaOut.FetchAttributes.Add(new Path(SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchSanks, SCHET_SLUCH_SANK.silMedicalActSanks, MEDICAL_ACT_SANKS.sipMedicalAct));
							// подгружаем данные
							ssaOut.Fetch(asDefinition: false, asAssigned: true, isolationLevel: IsolationLevel.Snapshot);
						}
						#endregion

						// true for any invoice that is not an OMS_SCHET; for an OMS_SCHET it
						// follows IsRecalcOplataMedicalExpertise. It gates both the SUMP
						// recomputation in calculateAccomplished and the OPLATA update below.
						bool oplataNeedRecalculate = !(schet is OMS_SCHET) || CompanySettingsProcess.GetBoolParamValue("IsRecalcOplataMedicalExpertise");
						bool isClaimAct = false;

						// The comparison is exact and case-sensitive. Claim acts skip
						// calculateAccomplished and the header totals but still create or remove
						// sanctions and update OPLATA.
						if (!act.MedicalRequest.Description.IsNull)
						{
							isClaimAct = act.MedicalRequest.Description.Value.Equals("Claim");
						}

						// The same setting turns on OPLATA changes in calculateSluchsMEK on close
						// and SUMMAP changes in calculateSchetHeader.
						bool recalculateMtrSchetsHeaderByMek = CompanySettingsProcess.GetBoolParamValue("RecalculateMtrSchetsHeaderByMek");
						
						// The act type is cast to the expertise enum, so its stored values must
						// match that enum.
						Step costStep = ExpertiseHelper.ExpertiseStepsMap.CostStep((ExpertiseHelper.ExpertiseType)act.MedicalActType.Value);

						// The close branch is taken when the item has a cost at the type's cost
						// step, or when a non-zero act type equals FineType plus one with a
						// positive FineSum. For example, act type 2, FineType 1 and FineSum 500
						// qualify even with no cost. Every open, and any close item meeting
						// neither condition, takes the else branch.
						if (action == "CloseMedicalActProcess" && (mri.GetAttribute(costStep) != null || act.MedicalActType.Value != 0 && !mri.FineType.IsNull && mri.FineType.Value == act.MedicalActType.Value - 1 && mri.FineSum.Value > 0))
						{
							//Проверка для случаев с кодом снижения а таким счетом считаем сумму снижения от 0 до 2. В новой методике снижение за КЭ
							if (isFineReduceSanksSum)
							{
								// The check applies only when the cost is a boxed decimal.
								// Example: cost 1200 against SUMP 1000 throws; a cost of 1000
								// passes.
								if (mri.GetAttribute(costStep) is decimal costExpertiseSum && costExpertiseSum > ssa.SUMP.Value)
									throw new ClientInformationException("В случае сумма принятая к оплате меньше Удержания по акту.(Законченный случай номер " + mri.SchetSluchAccomplished.GetAttributeAsString(SCHET_SLUCH_ACCOMPLISHED.siaIDCASE) + ")", message, MessageBoxIcon.Error);
							}

							// On close, changeOplataEnabled is tied to
							// RecalculateMtrSchetsHeaderByMek; the else branch omits it, so it
							// defaults to false there.
							if (!isClaimAct)
								calculateAccomplished(calculateSluchProcess, mri, ssa, ssaOut, false, oplataNeedRecalculate, (ExpertiseHelper.ExpertiseType)act.MedicalActType.Value, recalculateMtrSchetsHeaderByMek);

							// An invoice that is neither OMS_SCHET nor MTR_SCHET_OUT gets no
							// sanction records on close. An outgoing invoice whose real type is 0
							// blocks the close unless light mode is on.
							if (schet is OMS_SCHET)
							{
								createExpertSanks(calculateSluchProcess, act, schet, mri, ssa, ssaOut, (ExpertiseHelper.ExpertiseType)act.MedicalActType.Value);
							}
							else if (schet is MTR_SCHET_OUT)
							{
								// The hard cast to int needs the real type to be present on the
								// outgoing invoice.
								int schetStatus = (int)schet.GetAttribute(new Path(new StepAs("IES.MTR_SCHET_OUT"), MTR_SCHET_OUT.sichRealType));
								if (schetStatus == 0 && !lightCloseOrOpenMedicalActFeature)
								{
									throw new ClientInformationException("Случай уже перемещен в исходящий счет. (Случай номер " + mri.SchetSluchAccomplished.GetAttributeAsString(SCHET_SLUCH_ACCOMPLISHED.siaIDCASE) + ")", message, MessageBoxIcon.Error);
								}

								createExpertSanks(calculateSluchProcess, act, schet, mri, ssa, ssaOut, (ExpertiseHelper.ExpertiseType)act.MedicalActType.Value);
							}
						}
						else
						{
							if (!isClaimAct)
								calculateAccomplished(calculateSluchProcess, mri, ssa, ssaOut, true, oplataNeedRecalculate, (ExpertiseHelper.ExpertiseType)act.MedicalActType.Value);

							if (schet is OMS_SCHET)
							{
								// For OMS invoices, sanctions linked to this act are removed from
								// the case and from its transferred twin; outgoing invoices only
								// have their own case cleaned.
								removeExpertSanks(ssa, act);

								if (ssaOut != null)
								{
									removeExpertSanks(ssaOut, act);
								}
							}
							else if (schet is MTR_SCHET_OUT)
							{
								removeExpertSanks(ssa, act);

								//Нужно обнулить признак измененного случая, чтобы все корректно посчиталось
								ssa.Corrected.Value = 0;
							}
						}

						//Если включен параметр для перерасчета оплаты по случаю
						if (oplataNeedRecalculate)
						{
							// Derived from the final SUMP and SUMV. Example: SUMV 1000 with SUMP
							// 1000 gives 1, SUMP 0 gives 2, SUMP 700 gives 3. Equality is tested
							// first, so SUMV 0 with SUMP 0 gives 1.
							if (ssa.SUMP.Value == ssa.SUMV.Value)
							{
								// оплачен полностью
								ssa.OPLATA.Value = 1;
							}
							else if (ssa.SUMP.Value == 0)
							{
								// к оплате не предъявлен
								ssa.OPLATA.Value = 2;
							}
							else
							{
								// частичная оплата
								ssa.OPLATA.Value = 3;
							}
						}


						// Queued after OPLATA is set. The transferred twin copies OPLATA even when
						// oplataNeedRecalculate is false.
						calculateSluchProcess.Add(KernelUpdateProcess.Create(ssa));

						if (ssaOut != null)
						{
							ssaOut.OPLATA.Value = ssa.OPLATA.Value;
							calculateSluchProcess.Add(KernelUpdateProcess.Create(ssaOut));
						}

						if (schet is MTR_SCHET_OUT && action == "CloseMedicalActProcess")
						{
							// Closing against an outgoing invoice marks the case as corrected;
							// opening resets it to 0 in the else branch above.
							ssa.Corrected.Value = 1;
						}

						if(!isClaimAct)
                        {
							// Missing costs count as 0. The sign is -1 on close and +1 on open;
							// calculateSchetHeader subtracts cost times sign from the sanctions,
							// so closing raises them.
							decimal mekCost = valueOf(mri, MEDICAL_REQUEST_ITEM.siaMEKcost);
							decimal meeCost = valueOf(mri, MEDICAL_REQUEST_ITEM.siaMEEcost);
							decimal ekmpCost = valueOf(mri, MEDICAL_REQUEST_ITEM.siaEKMPcost);

							int sign = action == "CloseMedicalActProcess" ? -1 : +1;

							calculateSchetHeader(schet, mekCost, meeCost, ekmpCost, sign, recalculateMtrSchetsHeaderByMek);
							// The set holds each invoice once, as SCHET equality defines it, so
							// each header is queued for update only once after the loop.
							recalculateSchetHeaderList.Add(schet);

							if (ssaOut != null && ssaOut.SchetZap != null)
							{
								SCHET outSchet = ssaOut.SchetZap.Schet;
								calculateSchetHeader(outSchet, mekCost, meeCost, ekmpCost, sign, recalculateMtrSchetsHeaderByMek);
								recalculateSchetHeaderList.Add(outSchet);
							}
						}
					}

					// сохраняем если были изменения
					if (act.IsModified(true))
					{
						// The act save is queued after all case updates and before the invoice
						// headers.
						calculateSluchProcess.Add(SaveProcess.Create(act));
					}

					foreach (SCHET s in recalculateSchetHeaderList)
					{
						calculateSluchProcess.Add(KernelUpdateProcess.Create(s));
					}

					// Runs every queued insert and update, in the order they were added, within
					// the transaction requested above.
					calculateSluchProcess.Run();
				}
			}
			#endregion
			#region OpenOrCloseMedicalActProcess (для сводного акта)
			else if (process.Name == "OpenOrCloseMedicalActProcess" && process.Object is MAIN_MEDICAL_ACT)
			{
				// Main-act branch: the same hard-cast parameters are read, but FromMain is not,
				// and the children are driven from here.
				string action = (string)process.GetParameterValue("Action");
				DateTime confirmDate = (DateTime)process.GetParameterValue("ConfirmDate");

				// флаг облегченного закрытия медицинского акта
				bool lightCloseOrOpenMedicalActFeature = (bool)process.GetParameterValue("LightCloseOrOpenMedicalActFeature");
				//При отмене закрытия сводного акта выбор - удалить из сч
				var fDeleteOutSchet = process.GetParameterValue("DeleteOutSchet") as bool?;

				// A missing or null DeleteOutSchet means the outgoing links are kept, so a child
				// act that has any blocks the open.
				bool needDeleteOutSchet = fDeleteOutSchet != null && fDeleteOutSchet.GetValueOrDefault();
				
				// если дата не заполнена, то устанавливаем текущую дату
				if (confirmDate == DateTime.MinValue)
				{
					confirmDate = DateTime.Now;
				}

				MAIN_MEDICAL_ACT mma = (MAIN_MEDICAL_ACT)process.Object;
				mma.FetchAttributes.Add(MAIN_MEDICAL_ACT.sicMedicalActs);
				// Loads the child act collection that both loops walk.
				mma.Fetch();

				// Unlike the single-act branch, any action other than opening closes the main act
				// and all its children.
				if (action == "OpenMedicalActProcess")
				{
					foreach (MEDICAL_ACT act in mma.MedicalActs)
					{
						// Each child gets its own process added to the outer one, so the
						// single-act branch handles it, with MinValue as its date. The main act's
						// flags are set and its save is queued after all children.
						process.Add(OpenOrCloseMedicalActProcess.Create(act, "OpenMedicalActProcess", DateTime.MinValue, lightCloseOrOpenMedicalActFeature, true, needDeleteOutSchet));
					}

					mma.IsConfirm.Value = false;
					mma.DateConfirm.IsNull = true;
				}
				else
				{
					foreach (MEDICAL_ACT act in mma.MedicalActs)
					{
						// On close, every child receives the main act's confirm date, and outgoing
						// links are never deleted.
						process.Add(OpenOrCloseMedicalActProcess.Create(act, "CloseMedicalActProcess", confirmDate, lightCloseOrOpenMedicalActFeature, true, false));
					}

					mma.IsConfirm.Value = true;
					mma.DateConfirm.Value = confirmDate;
				}
				process.Add(SaveProcess.Create(mma));
			}
			#endregion
		}

		/// <summary>
		/// Creates sanctions for each error of this expertise type that points at a case. When
		/// transfer applies, it also creates a twin sanction on ssaOut for the linked case. Errors
		/// of other types still count in MedicalErrors, so an item with only such errors gets no
		/// sanction at all. An item with no errors whose type flag is true gets one sanction with
		/// no error or case.
		/// </summary>
		private static void createExpertSanks(Process process, MEDICAL_ACT act, SCHET s, MEDICAL_REQUEST_ITEM mri,
		    SCHET_SLUCH_ACCOMPLISHED ssa, SCHET_SLUCH_ACCOMPLISHED ssaOut, ExpertiseHelper.ExpertiseType type)
		{
			foreach (MEDICAL_ERROR me in mri.MedicalErrors)
			{
				if (me.SanctionType.Value == (int)type && me.SchetSluch != null)
				{
					// создаём санкцию для случая
					createSchetSluchSank(process, mri, ssa, act, me, me.SchetSluch, s, type);

					// создаём санкцию для случая раскассированного
					if (ssaOut != null && s is MTR_SCHET_LPU 
										&& me.SchetSluch is OMS_SCHET_SLUCH omsSs && omsSs.MtrSchetSluch != null)
					{
						createSchetSluchSank(process, mri, ssaOut, act, me, omsSs.MtrSchetSluch, s, type);
					}
				}
			}

			if (mri.MedicalErrors.Count == 0 && mri.GetAttribute(ExpertiseHelper.ExpertiseStepsMap.FlagStep(type)) as bool? == true)
			{
				// создаём санкцию для случая без привязки к зсл, без привязки к зэрр
				createSchetSluchSank(process, mri, ssa, act, null, null, s, type);
			}
		}

		/// <summary>
		/// Deletes only the sanctions linked to this act through MEDICAL_ACT_SANKS, so sanctions
		/// from other acts stay. The expert rows are removed before the sanction itself. The list is
		/// copied first, as a deleted sanction leaves it.
		/// </summary>
		private static void removeExpertSanks(SCHET_SLUCH_ACCOMPLISHED ssa, MEDICAL_ACT act)
		{
			// Both arguments are required; the callers pass the current act and a case already
			// fetched with its sanctions.
			if (act == null)
			{
				throw new ArgumentNullException("act", "Акт пустой!");
			}

			if (ssa == null)
			{
				throw new ArgumentNullException("ssa", "Законченный случай пустой!");
			}

			foreach (SCHET_SLUCH_SANK sss in ssa.SchetSluchSanks.ToList())
			{
				// A sanction with no MEDICAL_ACT_SANKS link compares unequal to the non-null act
				// and is left in place.
				if (BaseObject.Equals(sss.MedicalActSanks?.MedicalAct, act))
				{
					sss.SchetSluchSankExps.RemoveAll();
					sss.MedicalActSanks.Delete();
					sss.Delete();
				}
			}
		}

		/// <summary>
		/// Shifts the type's sanction field on the accomplished case by the item cost: sign +1 on
		/// close, -1 on open. Example: a field of 200 with cost 300 becomes 500 on close and goes
		/// back to 200 on open. It then rebuilds SUMP, when enabled, and SANK_IT. Finally it
		/// recalculates either every case (MEK) or only the main error's case.
		/// </summary>
		private static void calculateAccomplished(Process process, MEDICAL_REQUEST_ITEM mri, SCHET_SLUCH_ACCOMPLISHED ssa, SCHET_SLUCH_ACCOMPLISHED ssaOut, bool open, bool changeSumpEnabled, ExpertiseHelper.ExpertiseType type, 
			bool changeOplataEnabled = false)
		{
			int sign = open ? -1 : 1;

			decimal mekCost = valueOf(mri, ExpertiseHelper.ExpertiseStepsMap.CostStep(type));

			// пересчитываем случай
			StepString step = ExpertiseHelper.ExpertiseStepsMap.AccomplishedSankStep(type);
			ssa.SetAttribute(step, valueOf(ssa, step) + mekCost * sign);
			if (changeSumpEnabled)
			{
				// Example: SUMV 1000, EKMP 0, MEE 200, MEK_POVT 0 gives SUMP 800. SANK_MEK plays
				// no part in SUMP or SANK_IT here.
				ssa.SUMP.Value = ssa.SUMV.Value - valueOf(ssa, SCHET_SLUCH_ACCOMPLISHED.siaSANK_EKMP) 
				                                - valueOf(ssa, SCHET_SLUCH_ACCOMPLISHED.siaSANK_MEE) 
				                                - valueOf(ssa, SCHET_SLUCH_ACCOMPLISHED.siaSANK_MEK_POVT);
			}
			// Rebuilt whether or not SUMP is, so it always reflects the three sanction fields
			// after the shift.
			ssa.SANK_IT.Value = valueOf(ssa, SCHET_SLUCH_ACCOMPLISHED.siaSANK_EKMP) 
			                    + valueOf(ssa, SCHET_SLUCH_ACCOMPLISHED.siaSANK_MEE) + valueOf(ssa, SCHET_SLUCH_ACCOMPLISHED.siaSANK_MEK_POVT);

			// переносим суммы в законченный случай раскассированного
			if (ssaOut != null)
			{
				// The twin copies the step value, SUMP and SANK_IT from ssa instead of recomputing
				// them, so both end with equal values.
				ssaOut.SetAttribute(step, ssa.GetAttribute(step));
				ssaOut.SUMP.Value = ssa.SUMP.Value;
				ssaOut.SANK_IT.Value = ssa.SANK_IT.Value;
			}

			if (type == ExpertiseHelper.ExpertiseType.ExpertiseMek)
			{
				// пересчитываем поля Тарифа законченного случая по МЭК
				// пересчитываем поля Тарифа записей ссылающихся на законченный случай
				calculateSluchsMEK(process, ssa, changeSumpEnabled, changeOplataEnabled, open);

				if (ssaOut != null)
				{
					// пересчитываем поля Тарифа законченного случая для раскассированного по МЭК
					// пересчитываем поля Тарифа записей ссылающихся на законченный случай
					calculateSluchsMEK(process, ssaOut, changeSumpEnabled, changeOplataEnabled, open);
				}
			}
			else
			{
				// потсанкция
				// ищем основную ошибку
				MEDICAL_ERROR me = mri.MedicalErrors.FirstOrDefault(me => ((MEDICAL_ERROR)me).IsMainError.Value &&
				                                                          ((MEDICAL_ERROR)me).SanctionType.Value == (int)type) as MEDICAL_ERROR;

				// Only the first main error of this type is used. Its case's SUMP leaves out
				// SANK_MEK_POVT, and its SANK_IT is EKMP plus MEE only.
				if (me != null && me.SchetSluch != null)
				{
					// пересчитываем законченный случай
					me.SchetSluch.SetAttribute(step, valueOf(me.SchetSluch, step) + mekCost * sign);
					if (changeSumpEnabled)
					{
						me.SchetSluch.SUMP.Value = me.SchetSluch.SUMV.Value - valueOf(me.SchetSluch, SCHET_SLUCH.siaSANK_MEE) - valueOf(me.SchetSluch, SCHET_SLUCH.siaSANK_EKMP);
					}
					me.SchetSluch.SANK_IT.Value = valueOf(me.SchetSluch, SCHET_SLUCH.siaSANK_EKMP) + valueOf(me.SchetSluch, SCHET_SLUCH.siaSANK_MEE);
					
					// пересчитываем выполненный случай для раскассированного
					if (ssaOut != null && me.SchetSluch is OMS_SCHET_SLUCH omsSs && omsSs.MtrSchetSluch != null)
					{
						// The linked case must be in the twin's own list. GetSuchObject then
						// returns that list's instance, so the change lands on the object fetched
						// with ssaOut, which is then queued.
						if (!ssaOut.SchetSluchs.Contains(omsSs.MtrSchetSluch))
						{
							throw new ClientInformationException("В акте присутствуют нарушения со случаями, содержащие записи в основных исходящих счетах отличные от отказанных!",
								"Ошибка акта", MessageBoxIcon.Error);
						}

						SCHET_SLUCH sluch = (SCHET_SLUCH)ssaOut.SchetSluchs.GetSuchObject(omsSs.MtrSchetSluch);
						sluch.SetAttribute(step, me.SchetSluch.GetAttribute(step));
						sluch.SUMP.Value = me.SchetSluch.SUMP.Value;

						process.Add(KernelUpdateProcess.Create(sluch));
					}
				}
			}
		}

		/// <summary>
		/// Moves each case's whole SUMP into MEK_POVT and SANK_IT on close, and back on open,
		/// queuing each case. Example: SUMP 450 on close gives MEK_POVT 450, SANK_IT 450 and SUMP
		/// 0; open restores SUMP 450 and zeroes both. The round trip restores SUMP only if SUMP
		/// changes were enabled both times.
		/// </summary>
		private static void calculateSluchsMEK(Process process, SCHET_SLUCH_ACCOMPLISHED ssa, bool changeSumpEnabled, bool changeOplataEnabled, bool open)
		{
			// пересчитываем поля Тарифа записей ссылающихся на законченный случай
			foreach (SCHET_SLUCH ss in ssa.SchetSluchs)
			{
				if (open)
				{
					if (changeSumpEnabled)
					{
						// Read before MEK_POVT is zeroed below; a null value restores 0.
						ss.SUMP.Value = ss.SANK_MEK_POVT.IsNull ? 0 : ss.SANK_MEK_POVT.Value;
						if (changeOplataEnabled)
						{
							ss.OPLATA.Value = 1;
						}
					}
					ss.SANK_MEK_POVT.Value = 0;
					ss.SANK_IT.Value = 0;
				}
				else
				{
					// Takes SUMP before it is zeroed, so the order of these assignments matters.
					ss.SANK_MEK_POVT.Value = ss.SUMP.Value;
					ss.SANK_IT.Value = ss.SUMP.Value;
					if (changeSumpEnabled)
					{
						ss.SUMP.Value = 0;
						if (changeOplataEnabled)
						{
							ss.OPLATA.Value = 2;
						}
					}
				}
				process.Add(KernelUpdateProcess.Create(ss));
			}
		}
		
		/// <summary>
		/// Example: close (sign -1) with MEK 100, MEE 0, EKMP 50 raises SANK_MEK_POVT by 100 and
		/// SANK_EKMP by 50, and, when enabled, lowers SUMMAP by 150. Open reverses each change.
		/// Null header fields count as 0.
		/// </summary>
		private static void calculateSchetHeader(SCHET schet, decimal mekCost, decimal meeCost, decimal ekmpCost, int sign, bool sumpRecalc)
		{
			if(sumpRecalc)
            {
				schet.SUMMAP.Value = valueOf(schet, SCHET.siaSUMMAP) + (mekCost + meeCost + ekmpCost) * sign;
			}
			schet.SANK_MEK_POVT.Value = valueOf(schet, SCHET.siaSANK_MEK_POVT) - mekCost * sign;
			schet.SANK_MEE.Value = valueOf(schet, SCHET.siaSANK_MEE) - meeCost * sign;
			schet.SANK_EKMP.Value = valueOf(schet, SCHET.siaSANK_EKMP) - ekmpCost * sign;
		}

		/// <summary>
		/// Builds one sanction row for the case plus a MEDICAL_ACT_SANKS row tying it to the act,
		/// which removeExpertSanks later matches on. It also adds expert rows. The inserts are
		/// queued before the fields are filled; they run when Prepare runs the process.
		/// </summary>
		private static void createSchetSluchSank(Process process, MEDICAL_REQUEST_ITEM mri, SCHET_SLUCH_ACCOMPLISHED ssa, MEDICAL_ACT act, MEDICAL_ERROR me, SCHET_SLUCH ss, SCHET s, 
			ExpertiseHelper.ExpertiseType type)
		{
			// создаём позицию санкции
			SCHET_SLUCH_SANK sss = SCHET_SLUCH_SANK.GetInstance(true, ssa.Apartment);
			process.Add(KernelInsertProcess.Create(sss));

			sss.SchetSluchAccomplished = ssa.GetTheSame<SCHET_SLUCH_ACCOMPLISHED>();
			// The code is the id assigned to the new sanction at creation.
			sss.S_CODE.Value = sss.SchetSluchSankID.Value.ToString();
			// The control type comes from the request, or from its expertise when the request has
			// none.
			sss.S_TIP_F006 = mri.MedicalRequest.F006ControlType.GetTheSame<F006_CONTROL_TYPE>() ?? mri.MedicalRequest.MedicalExpertise.F006ControlType.GetTheSame<F006_CONTROL_TYPE>();
			if (mri.SmoActItem != null && !mri.SmoActItem.STRAFE.IsNull)
			{
				sss.Fine.Value = mri.SmoActItem.STRAFE.Value;
			}

			// Only a main error carries the item cost and IS_SANK true. Other errors and the
			// error-less sanction get 0 and false.
			if (me != null && me.IsMainError.Value)
			{
				sss.SetAttribute(SCHET_SLUCH_SANK.siaS_SUM, mri.GetAttribute(ExpertiseHelper.ExpertiseStepsMap.CostStep(type)));
				sss.IS_SANK.Value = true;
			}
			else
			{
				sss.S_SUM.Value = 0;
				sss.IS_SANK.Value = false;
			}

			if (me != null)
			{
				sss.MedicalError = me.GetTheSame<MEDICAL_ERROR>();
				sss.S_OSN = me.DenyReason.GetTheSame<F014_DENY_REASON>();
			}

			// Set to 3 only for outgoing invoices of kind 1; every other invoice gets 1.
			if (s is MTR_SCHET_OUT && s.SchetKind.Value == 1)
			{
				sss.S_IST.Value = 3;
			}
			else
			{
				sss.S_IST.Value = 1;
			}

			MEDICAL_ACT_SANKS mas = MEDICAL_ACT_SANKS.GetInstance(true, ssa.Apartment);
			process.Add(KernelInsertProcess.Create(mas));

			mas.MedicalAct = act.GetTheSame<MEDICAL_ACT>();
			mas.SchetSluchSanks = sss.GetTheSame<SCHET_SLUCH_SANK>();
			
			// On close, DateConfirm was set before the loop, so the sanction carries the act's
			// confirm date.
			sss.DATE_ACT.Value = act.DateConfirm.Value;
			sss.NUM_ACT.Value = act.Number.Value;
			if (ss != null)
				sss.SchetSluch = ss.GetTheSame<SCHET_SLUCH>();

			//экспертиза мэкмп. добавляем привязку на эксперта
			//создание не жадной экспертизы в приоритете
			if (type == IXRARIX.Entities.ExpertiseHelper.ExpertiseType.ExpertiseMekmp && mri.MDEKMPFacts.Count() > 0)
			{
				foreach (MEDICAL_REQUEST_ITEM_FACT item in mri.MDEKMPFacts)
				{
					var schetSluchSankExp = SCHET_SLUCH_SANK_EXP.GetInstance(true, sss.Apartment);

					var experts = (F004_EXPERT)item.MedicalRequestExpert.GetAttribute(MEDICAL_REQUEST_EXPERT.sipF004Expert);

					if (experts != null)
						schetSluchSankExp.F004Expert.Value = experts.N_EXPERT.Value;

					schetSluchSankExp.SchetSluchSank = sss.GetTheSame<SCHET_SLUCH_SANK>();

					process.Add(KernelInsertProcess.Create(schetSluchSankExp));
				}
			}
			else
			{
				// Otherwise the item's expert wins over the request's. With neither present, no
				// expert row is created.
				var expert = (F004_EXPERT)mri.GetAttribute(MEDICAL_REQUEST_ITEM.sipExpert) ?? (F004_EXPERT)mri.MedicalRequest.GetAttribute(MEDICAL_REQUEST.sipExpert);

				if (expert != null)
				{
					// указываем эксперта
					sss.EXPERT.Value = expert.SNILS.Value;

					SCHET_SLUCH_SANK_EXP schetSluchSankExp = SCHET_SLUCH_SANK_EXP.GetInstance(true, sss.Apartment);
					process.Add(KernelInsertProcess.Create(schetSluchSankExp));

					schetSluchSankExp.SchetSluchSank = sss.GetTheSame<SCHET_SLUCH_SANK>();
					schetSluchSankExp.F004Expert.Value = expert.N_EXPERT.Value;
				}
			}
		}

		/// <summary>
		/// Returns 0 when the object is null, the attribute is null or the value is not a decimal.
		/// Example: a null SANK_MEE reads as 0, so the sums above never propagate nulls.
		/// </summary>
		private static decimal valueOf(BaseObject bo, StepString step)
		{
			return bo?.GetAttribute(step) as decimal? ?? 0;
		}

		#region Поля класса

		/// <summary>
		/// Type ключ для поиска данного компонента
		/// </summary>
		public static ComponentKey Key = new ComponentKey("IES", "OpenOrCloseMedicalActProcessHandler");
		#endregion
	}
}
