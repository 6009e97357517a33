/*
 * Opens or closes a medical act, or a main act together with all of its child acts, and moves the
 * act's deductions into the related accomplished cases, their individual cases and their bills.
 * RunProcess handles both entity types that GetProcessBindings binds. For a MEDICAL_ACT it loads
 * the whole act graph at once, checks the current open/closed flag, and then works through each
 * request item. For each item it picks the bill, optionally pairs the case with its MTR
 * counterpart, and recalculates sanctions and accepted sums through the helpers in the partial
 * class. Every changed case, bill and act is registered with the process through AddDocument.
 */
using System;
using System.Collections.Generic;
using System.Data;
using RaldaVia.Common;
using RaldaVia.Exceptions;
using IXRARIX.Entities;

namespace MedicalActs
{
	internal partial class OpenOrCloseMedicalActHandler : ProcessCore.ProcessHandlerBase
	{
		static OpenOrCloseMedicalActHandler()
		{
			// Created once per type in the static constructor, so every instance shares this
			// handler key.
			handlerKey = new HandlerKey("IES", "OpenOrCloseMedicalActProcessHandler");
		}

		/// <summary>
		/// Binds the same process name to two entity types. These are the two cases that the
		/// branches of RunProcess test for with "is MEDICAL_ACT" and "is MAIN_MEDICAL_ACT".
		/// </summary>
		public override List<ProcessModel.ProcessDescriptor> GetProcessBindings()
		{
			var result = new List<ProcessModel.ProcessDescriptor>();
			result.Add(new ProcessModel.ProcessDescriptor("OpenOrCloseMedicalActProcess", "IES.MEDICAL_ACT"));
			result.Add(new ProcessModel.ProcessDescriptor("OpenOrCloseMedicalActProcess", "IES.MAIN_MEDICAL_ACT"));
			return result;
		}

		public override void RunProcess(RaldaVia.Common.Process depending, RaldaVia.Common.ProcessOutput outputProcess)
		{
			// Runs only for OpenOrCloseMedicalActProcess on a single act. Any other process name
			// or object type falls through both branches and does nothing.
			if (depending.ProcessTypeDef.Name == "OpenOrCloseMedicalActProcess" && depending.DependingObjects is MEDICAL_ACT)
			{
				MEDICAL_ACT act = (MEDICAL_ACT)depending.DependingObjects;
				var action = (string)depending.GetParameterValue("Action");
				DateTime confirmDate = (DateTime)depending.GetParameterValue("ConfirmDate");
				var lightCloseOrOpenMedicalActFeature = (bool)depending.GetParameterValue("LightCloseOrOpenMedicalActFeature");

				// A ConfirmDate of DateTime.MinValue means "not given", and the current time
				// becomes the close date instead.
				if (confirmDate == DateTime.MinValue)
				{
					confirmDate = DateTime.Now;
				}

				// Only these two Action values do any work. Any other value leaves the act
				// untouched and adds no documents.
				if (action == "CloseMedicalActProcess" || action == "OpenMedicalActProcess")
				{
					// Lists every path that the loop and the helpers read, from the act through
					// its request items, errors, experts, accomplished cases, individual cases,
					// sanctions and bills. The single act.Load below then brings them all in.
					var selectList = new AttributeList();
					selectList.Add(ExpressionRoot.PathSegment.AllAttributes);
					selectList.Add(MEDICAL_ACT.sipSchet);
					selectList.Add(MEDICAL_ACT.siaIsConfirm);

					selectList.Add(new GEst.Expression.Path(MEDICAL_ACT.sipSchet, SCHET.sichSchetKind));
					selectList.Add(new GEst.Expression.Path(MEDICAL_ACT.sipMedicalRequest, MEDICAL_REQUEST.siaDescription));
					selectList.Add(new GEst.Expression.Path(MEDICAL_ACT.sicMedicalRequestItems, ExpressionRoot.PathSegment.AllAttributes));
					selectList.Add(new GEst.Expression.Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sicMDEKMPFacts, MEDICAL_REQUEST_ITEM_FACT.sipMedicalRequestExpert, MEDICAL_REQUEST_EXPERT.sipF004Expert, F004_EXPERT.siaN_EXPERT));
					selectList.Add(new GEst.Expression.Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipMedicalRequest, MEDICAL_REQUEST.sipF006ControlType));
					selectList.Add(new GEst.Expression.Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipMedicalRequest, MEDICAL_REQUEST.sipExpert, F004_EXPERT.siaSNILS));
					selectList.Add(new GEst.Expression.Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipMedicalRequest, MEDICAL_REQUEST.sipExpert, F004_EXPERT.siaN_EXPERT));
					selectList.Add(new GEst.Expression.Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipMedicalRequest, MEDICAL_REQUEST.sipMedicalExpertise, MEDICAL_EXPERTISE.sipF006ControlType));
					selectList.Add(new GEst.Expression.Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipMedicalRequest, MEDICAL_REQUEST.sipMedicalExpertise, MEDICAL_EXPERTISE.sichGeneratedBy));
					selectList.Add(new GEst.Expression.Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipExpert, F004_EXPERT.siaSNILS));
					selectList.Add(new GEst.Expression.Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipExpert, F004_EXPERT.siaN_EXPERT));
					selectList.Add(new GEst.Expression.Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sicMedicalErrors, MEDICAL_ERROR.siaIsMainError));
					selectList.Add(new GEst.Expression.Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sicMedicalErrors, MEDICAL_ERROR.sicSchetSluchSanks));
					selectList.Add(new GEst.Expression.Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sicMedicalErrors, MEDICAL_ERROR.sichSanctionType));
					selectList.Add(new GEst.Expression.Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sicMedicalErrors, MEDICAL_ERROR.sipDenyReason, F014_DENY_REASON.siaCode));
					selectList.Add(new GEst.Expression.Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sicMedicalErrors, MEDICAL_ERROR.sipSchetSluch, SCHET_SLUCH.siaSANK_MEE));
					selectList.Add(new GEst.Expression.Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sicMedicalErrors, MEDICAL_ERROR.sipSchetSluch, SCHET_SLUCH.siaSANK_EKMP));
					selectList.Add(new GEst.Expression.Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sicMedicalErrors, MEDICAL_ERROR.sipSchetSluch, SCHET_SLUCH.siaSANK_IT));
					selectList.Add(new GEst.Expression.Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sicMedicalErrors, MEDICAL_ERROR.sipSchetSluch, SCHET_SLUCH.siaSUMV));
					selectList.Add(new GEst.Expression.Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sicMedicalErrors, MEDICAL_ERROR.sipSchetSluch, SCHET_SLUCH.siaSUMP));
					selectList.Add(new GEst.Expression.Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sicMedicalErrors, MEDICAL_ERROR.sipSchetSluch, SCHET_SLUCH.siaSANK_MEK_POVT));
					selectList.Add(new GEst.Expression.Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sicMedicalErrors, MEDICAL_ERROR.sipSchetSluch, SCHET_SLUCH.sichOPLATA));
					selectList.Add(new GEst.Expression.Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaSUMV));
					selectList.Add(new GEst.Expression.Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaSUMP));
					selectList.Add(new GEst.Expression.Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaSANK_IT));
					selectList.Add(new GEst.Expression.Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaSANK_MEK));
					selectList.Add(new GEst.Expression.Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaSANK_MEE));
					selectList.Add(new GEst.Expression.Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaSANK_EKMP));
					selectList.Add(new GEst.Expression.Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaSANK_MEK_POVT));
					selectList.Add(new GEst.Expression.Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaIDCASE));
					selectList.Add(new GEst.Expression.Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sichOPLATA));
					selectList.Add(new GEst.Expression.Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sichMedicalExpertiseStatus));
					selectList.Add(new GEst.Expression.Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sipSchetZap, SCHET_ZAP.sipSchet, SCHET.sichSchetKind));
					// The path passes through an entity reference to MTR_SCHET_OUT so that
					// RealType is loaded when the bill is of that type. It is read later by the
					// RealType check on outgoing bills.
					selectList.Add(new GEst.Expression.Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sipSchetZap, SCHET_ZAP.sipSchet, new EntityTypeLookup.EntityReference("IES.MTR_SCHET_OUT"), MTR_SCHET_OUT.sichRealType));
					selectList.Add(new GEst.Expression.Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet, SCHET.sichSchetKind));
					selectList.Add(new GEst.Expression.Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet, new EntityTypeLookup.EntityReference("IES.MTR_SCHET_OUT"), MTR_SCHET_OUT.sichRealType));
					selectList.Add(new GEst.Expression.Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.siaSUMP));
					selectList.Add(new GEst.Expression.Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.siaSANK_IT));
					selectList.Add(new GEst.Expression.Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.siaSANK_MEK_POVT));
					selectList.Add(new GEst.Expression.Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.sichOPLATA));
					// These paths follow an OMS case to its MTR counterpart case. They supply the
					// closed-registry check in the loop and the pairing of accomplished cases.
					selectList.Add(new GEst.Expression.Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, new EntityTypeLookup.EntityReference("IES.OMS_SCHET_SLUCH"), OMS_SCHET_SLUCH.sipMtrSchetSluch, SCHET_SLUCH.siaSUMV));
					selectList.Add(new GEst.Expression.Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, new EntityTypeLookup.EntityReference("IES.OMS_SCHET_SLUCH"), OMS_SCHET_SLUCH.sipMtrSchetSluch, SCHET_SLUCH.siaSUMP));
					selectList.Add(new GEst.Expression.Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, new EntityTypeLookup.EntityReference("IES.OMS_SCHET_SLUCH"), OMS_SCHET_SLUCH.sipMtrSchetSluch, SCHET_SLUCH.siaSANK_MEK));
					selectList.Add(new GEst.Expression.Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, new EntityTypeLookup.EntityReference("IES.OMS_SCHET_SLUCH"), OMS_SCHET_SLUCH.sipMtrSchetSluch, SCHET_SLUCH.siaSANK_MEE));
					selectList.Add(new GEst.Expression.Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, new EntityTypeLookup.EntityReference("IES.OMS_SCHET_SLUCH"), OMS_SCHET_SLUCH.sipMtrSchetSluch, SCHET_SLUCH.siaSANK_EKMP));
					selectList.Add(new GEst.Expression.Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, new EntityTypeLookup.EntityReference("IES.OMS_SCHET_SLUCH"), OMS_SCHET_SLUCH.sipMtrSchetSluch, SCHET_SLUCH.siaSANK_MEK_POVT));
					selectList.Add(new GEst.Expression.Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, new EntityTypeLookup.EntityReference("IES.OMS_SCHET_SLUCH"), OMS_SCHET_SLUCH.sipMtrSchetSluch, SCHET_SLUCH.siaIDCASE));
					selectList.Add(new GEst.Expression.Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, new EntityTypeLookup.EntityReference("IES.OMS_SCHET_SLUCH"), OMS_SCHET_SLUCH.sipMtrSchetSluch, SCHET_SLUCH.siaSANK_IT));
					selectList.Add(new GEst.Expression.Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, new EntityTypeLookup.EntityReference("IES.OMS_SCHET_SLUCH"), OMS_SCHET_SLUCH.sipMtrSchetSluch, SCHET_SLUCH.sichOPLATA));
					selectList.Add(new GEst.Expression.Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, new EntityTypeLookup.EntityReference("IES.OMS_SCHET_SLUCH"), OMS_SCHET_SLUCH.sipMtrSchetSluch, SCHET_SLUCH.sipSchetSluchAccomplished));
					selectList.Add(new GEst.Expression.Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, new EntityTypeLookup.EntityReference("IES.OMS_SCHET_SLUCH"), OMS_SCHET_SLUCH.sipMtrSchetSluch, SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet, SCHET.silReestrCloseInfo, REESTR_CLOSE_INFO.siaCloseDate));
					selectList.Add(new GEst.Expression.Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchSanks, SCHET_SLUCH_SANK.sicSchetSluchSankExps));
					selectList.Add(new GEst.Expression.Path(MEDICAL_ACT.sicMedicalRequestItems, MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchSanks, SCHET_SLUCH_SANK.silMedicalActSanks, MEDICAL_ACT_SANKS.sipMedicalAct));
					act.Load(selectList);
					// The act is locked after it has been loaded and before any of its fields
					// change.
					act.Lock(true, true, System.Data.IsolationLevel.ReadUncommitted);

					string exceptionCaption = string.Empty;
					// Both branches leave early when the act is already in the requested state, so
					// repeating the same action changes nothing. The caption chosen here heads
					// every error thrown further on.
					if (action == "CloseMedicalActProcess")
					{
						if (!act.IsClosed.IsNull && act.IsClosed.Value)
						{
							return;
						}

						act.IsClosed.Value = true;
						// The close date is set here, before the loop, because AddF006F018Sank
						// copies act.CloseDate into each new sanction record as its ActDate.
						act.CloseDate.Value = confirmDate;
						exceptionCaption = "Ошибка закрытия акта";
					}
					else if (action == "OpenMedicalActProcess")
					{
						// A null IsClosed counts as open, so an open request on such an act
						// returns at once.
						if (act.IsClosed.IsNull || !act.IsClosed.Value)
						{
							return;
						}

						act.IsClosed.Value = false;
						act.CloseDate.IsNull = true;
						exceptionCaption = "Ошибка открытия акта";
					}

					var medicalRequestItems = (IEnumerable<Evaluation.EntityItem>)act.GetValue(MEDICAL_ACT.sicMedicalRequestItems);
					// Takes the first entry of the company settings map. Its flags control
					// pairing, payment updates and sanction deduction for every item in the loop.
					COMPANY_SETTINGS currentCompanySettings = ((SettingsRuntime.SettingsMap<string, COMPANY_SETTINGS>)CompanySettingsHolder.CurrentHolder).GetAll()[0];
					// simplifyAktMode is true when the SimplifyAktMode setting is null or false.
					// When true, the refused-cost check below runs on close.
					bool simplifyAktMode = currentCompanySettings.SimplifyAktMode.IsNull || !currentCompanySettings.SimplifyAktMode.Value;
					// Collects bills in a set so that a bill shared by several items is added to
					// the process only once, after the loop.
					var schetSet = new HashSet<SCHET>();

					foreach (MEDICAL_REQUEST_ITEM item in medicalRequestItems)
					{
						// Unless the light feature is on, the act is rejected as a whole if any
						// case of this item is an OMS case whose MTR counterpart sits in a bill
						// that has registry close info.
						if (!lightCloseOrOpenMedicalActFeature)
						{
							// выдаем ошибку если случай в закрытом счете
							foreach (SCHET_SLUCH schetSluch in item.SchetSluchAccomplished.SchetSluchs)
							{
								if (schetSluch.GetValue(new GEst.Expression.Path(new EntityTypeLookup.EntityReference("IES.OMS_SCHET_SLUCH"), OMS_SCHET_SLUCH.sipMtrSchetSluch, SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet, SCHET.silReestrCloseInfo)) != null)
								{
									throw new ClientInformationException("В акте присутствуют случаи раскассированные в закрытые счета на другие территории", exceptionCaption, ClientErrorKind.Error);
								}
							}
						}

						// The bill comes from the accomplished case's own record. If it has none,
						// the bill of its first individual case is used instead.
						SCHET mainSchetAsMaster = null;
						SCHET_SLUCH_ACCOMPLISHED ssa = item.SchetSluchAccomplished;
						SCHET_SLUCH_ACCOMPLISHED pairedssa = null;
						if (ssa.SchetZap != null)
						{
							mainSchetAsMaster = ssa.SchetZap.Schet;
						}
						else if (ssa.SchetSluchs.Count > 0)
						{
							mainSchetAsMaster = ((SCHET_SLUCH)ssa.SchetSluchs[0]).SchetZap.Schet;
						}

						// Adds the bill's sanction totals and SUMMAP to its selected attributes,
						// then reloads it. AddF006AfterError reads these values through SumA.
						mainSchetAsMaster.SelectedAttributes.Add(SCHET.siaSANK_EKMP);
						mainSchetAsMaster.SelectedAttributes.Add(SCHET.siaSANK_MEE);
						mainSchetAsMaster.SelectedAttributes.Add(SCHET.siaSANK_MEK);
						mainSchetAsMaster.SelectedAttributes.Add(SCHET.siaSANK_MEK_POVT);
						mainSchetAsMaster.SelectedAttributes.Add(SCHET.siaSUMMAP);
						mainSchetAsMaster.Load(false);

						// For an MTR_SCHET_LPU bill whose first case is an OMS case with an MTR
						// counterpart, the counterpart's accomplished case becomes pairedssa, but
						// only when PairMtrCases is set. It is loaded with the same sums and
						// sanctions so that later steps can mirror every change onto it.
						if (mainSchetAsMaster is MTR_SCHET_LPU)
						{
							OMS_SCHET_SLUCH omssch = ssa.SchetSluchs[0] as OMS_SCHET_SLUCH;
							if (omssch != null && omssch.MtrSchetSluch != null && currentCompanySettings.PairMtrCases.Value)
							{
								pairedssa = omssch.MtrSchetSluch.SchetSluchAccomplished;
								pairedssa.SelectedAttributes.Add(new GEst.Expression.Path(SCHET_SLUCH_ACCOMPLISHED.sipSchetZap, SCHET_ZAP.sipSchet, SCHET.siaSANK_EKMP));
								pairedssa.SelectedAttributes.Add(new GEst.Expression.Path(SCHET_SLUCH_ACCOMPLISHED.sipSchetZap, SCHET_ZAP.sipSchet, SCHET.siaSANK_MEE));
								pairedssa.SelectedAttributes.Add(new GEst.Expression.Path(SCHET_SLUCH_ACCOMPLISHED.sipSchetZap, SCHET_ZAP.sipSchet, SCHET.siaSANK_MEK));
								pairedssa.SelectedAttributes.Add(new GEst.Expression.Path(SCHET_SLUCH_ACCOMPLISHED.sipSchetZap, SCHET_ZAP.sipSchet, SCHET.siaSANK_MEK_POVT));
								pairedssa.SelectedAttributes.Add(new GEst.Expression.Path(SCHET_SLUCH_ACCOMPLISHED.sipSchetZap, SCHET_ZAP.sipSchet, SCHET.siaSUMMAP));
								pairedssa.SelectedAttributes.Add(new GEst.Expression.Path(SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.siaSUMP));
								pairedssa.SelectedAttributes.Add(new GEst.Expression.Path(SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.siaSANK_IT));
								pairedssa.SelectedAttributes.Add(new GEst.Expression.Path(SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.siaSANK_MEK_POVT));
								pairedssa.SelectedAttributes.Add(new GEst.Expression.Path((ExpressionRoot.PathSegment)SCHET_SLUCH_ACCOMPLISHED.sichOPLATA));
								pairedssa.SelectedAttributes.Add(new GEst.Expression.Path((ExpressionRoot.PathSegment)SCHET_SLUCH_ACCOMPLISHED.siaSUMV));
								pairedssa.SelectedAttributes.Add(new GEst.Expression.Path((ExpressionRoot.PathSegment)SCHET_SLUCH_ACCOMPLISHED.siaSUMP));
								pairedssa.SelectedAttributes.Add(new GEst.Expression.Path((ExpressionRoot.PathSegment)SCHET_SLUCH_ACCOMPLISHED.siaSANK_IT));
								pairedssa.SelectedAttributes.Add(new GEst.Expression.Path((ExpressionRoot.PathSegment)SCHET_SLUCH_ACCOMPLISHED.siaSANK_MEK_POVT));
								pairedssa.SelectedAttributes.Add(new GEst.Expression.Path((ExpressionRoot.PathSegment)SCHET_SLUCH_ACCOMPLISHED.sichOPLATA));
								pairedssa.SelectedAttributes.Add(new GEst.Expression.Path(SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchSanks, SCHET_SLUCH_SANK.sicSchetSluchSankExps));
								pairedssa.SelectedAttributes.Add(new GEst.Expression.Path(SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchSanks, SCHET_SLUCH_SANK.silMedicalActSanks, MEDICAL_ACT_SANKS.sipMedicalAct));
								pairedssa.Load(false);
							}
						}

						// adjustMee is false only for OMS bills when UpdateOmsPayment is off. It
						// controls the SumP recalculation in ProcessF006CalcSank,
						// ProcessF006CalcCompleted's payment update, and the Oplata update below.
						bool adjustMee = !(mainSchetAsMaster is OMS_SCHET) || currentCompanySettings.UpdateOmsPayment.Value;
						bool isClaimAct = false;
						// Claim acts skip all sum recalculation and bill adjustment further on.
						// Only the sanction records and control results still change.
						if (!act.ActKind.Code.IsNull)
						{
							isClaimAct = act.ActKind.Code.Value.Equals("Claim");
						}

						var expertiseType = (ExpertiseHelper.ExpertiseType)act.ExpertiseType.Value;
						// costSlice is the request-item relation that holds the refused cost for
						// this act's expertise type. It is used both in the test below and in
						// ProcessF006CalcSank.
						ExpressionRoot.PathSegment costSlice = ExpertiseHelper.GetExpertiseCostRelation(expertiseType);

						// обработка закрытия / открытия
						if (action == "CloseMedicalActProcess"
							&& (item.GetValue(costSlice) != null
								|| act.ExpertiseType.Value != 0
								&& !item.ControlTypeCode.IsNull
								&& item.ControlTypeCode.Value == act.ExpertiseType.Value - 1
								&& item.DeductionSum.Value > decimal.Zero))
						{
							// Reached only on close, when the item has a cost value for this
							// expertise type, or when the type is non-zero, the item's control
							// code equals type minus one and DeductionSum is positive. For
							// example, with type 2, control code 1 and DeductionSum 50, this
							// branch runs. Everything else, including every open, takes the else
							// branch.
							if (simplifyAktMode)
							{
								object refusedCostValue = item.GetValue(costSlice);
								// If the refused cost is larger than the case's accepted sum, the
								// close is rejected. For example, a cost of 120 against a SumP of
								// 100 throws, naming the case's IDCASE.
								if (refusedCostValue is decimal refused_cost)
								{
									if (refused_cost > ssa.SumP.Value)
									{
										throw new ClientInformationException("В случае сумма принятая к оплате меньше Удержания по акту." +
											"(Законченный случай номер " + item.SchetSluchAccomplished.GetValue(SCHET_SLUCH_ACCOMPLISHED.siaIDCASE) + ")", exceptionCaption, ClientErrorKind.Error);
									}
								}
							}

							if (!isClaimAct)
							{
								if (act.ExpertiseType.Value != 0)
								{
									// The final false means close mode, so the expertise cost is
									// added to the sanction slice of the accomplished case, its
									// paired case and its main-error case.
									ProcessF006CalcSank(item, ssa, pairedssa, false, adjustMee, expertiseType);
								}
								else
								{
									// Expertise type 0 goes through the MEK path instead. That
									// path works on each accomplished case separately, so the
									// paired case gets its own call.
									ProcessF006CalcCompleted(depending, item, ssa, currentCompanySettings.DeductSanctions.Value, adjustMee, false);
									if (pairedssa != null)
									{
										ProcessF006CalcCompleted(depending, item, pairedssa, currentCompanySettings.DeductSanctions.Value, adjustMee, false);
									}
								}
							}

							// Sanction records are created only for OMS and MTR_SCHET_OUT bills.
							// Other bill types get sums recalculated but no sanction records.
							if (mainSchetAsMaster is OMS_SCHET)
							{
								ProcessF006TreatmentCompletionResult(act, mainSchetAsMaster, item, ssa, pairedssa, expertiseType);
							}
							else if (mainSchetAsMaster is MTR_SCHET_OUT)
							{
								// An outgoing MTR bill with RealType 0 blocks the close unless the
								// light feature is on.
								if ((int)mainSchetAsMaster.GetValue(new GEst.Expression.Path(new EntityTypeLookup.EntityReference("IES.MTR_SCHET_OUT"), MTR_SCHET_OUT.sichRealType)) == 0 && !lightCloseOrOpenMedicalActFeature)
								{
									throw new ClientInformationException("Случай уже перемещен в исходящий счет. (Случай номер " + item.SchetSluchAccomplished.GetValue(SCHET_SLUCH_ACCOMPLISHED.siaIDCASE) + ")", exceptionCaption, ClientErrorKind.Error);
								}

								ProcessF006TreatmentCompletionResult(act, mainSchetAsMaster, item, ssa, pairedssa, expertiseType);
							}
						}
						else
						{
							if (!isClaimAct)
							{
								if (act.ExpertiseType.Value != 0)
								{
									// Open mode. The expertise cost is subtracted back from the
									// same slices that the close added it to.
									ProcessF006CalcSank(item, ssa, pairedssa, true, adjustMee, expertiseType);
								}
								else
								{
									// As in the close branch, isOpenMode is passed as false here,
									// so ProcessF006CalcCompleted takes its close-mode path.
									ProcessF006CalcCompleted(depending, item, ssa, currentCompanySettings.DeductSanctions.Value, adjustMee, false);
									if (pairedssa != null)
									{
										ProcessF006CalcCompleted(depending, item, pairedssa, currentCompanySettings.DeductSanctions.Value, adjustMee, false);
									}
								}
							}

							if (mainSchetAsMaster is OMS_SCHET)
							{
								// Removes the sanction records that this act created on the
								// accomplished case, and on its pair when there is one.
								AdjustSanksAccomplished(ssa, act);
								if (pairedssa != null)
								{
									AdjustSanksAccomplished(pairedssa, act);
								}
							}
							else if (mainSchetAsMaster is MTR_SCHET_OUT)
							{
								AdjustSanksAccomplished(ssa, act);
								// Outgoing MTR cases get ControlResult 0 here. On close they get 1
								// after the payment update below.
								ssa.ControlResult.Value = 0;
							}
						}

						if (adjustMee)
						{
							// Payment state follows the sums. For example, SumP 100 and SumV 100
							// give 1, SumP 0 gives 2, and SumP 40 against SumV 100 gives 3.
							if (ssa.SumP.Value == ssa.SumV.Value)
							{
								ssa.Oplata.Value = 1;
							}
							else if (ssa.SumP.Value == decimal.Zero)
							{
								ssa.Oplata.Value = 2;
							}
							else
							{
								ssa.Oplata.Value = 3;
							}
						}

						if (pairedssa != null)
						{
							// The paired case always takes the same payment state as the main case
							// and is added to the process here.
							pairedssa.Oplata.Value = ssa.Oplata.Value;
							depending.AddDocument(pairedssa.Document);
						}

						if (mainSchetAsMaster is MTR_SCHET_OUT && action == "CloseMedicalActProcess")
						{
							ssa.ControlResult.Value = 1;
						}

						if (!isClaimAct)
						{
							// The three refused costs default to zero when they are null. The sign
							// is -1 on close and +1 on open, which is the opposite of isOpenMode's
							// sign inside ProcessF006CalcSank.
							decimal refusedSumM = SumA(item, MEDICAL_REQUEST_ITEM.siaMEKcost);
							decimal refusedSumT = SumA(item, MEDICAL_REQUEST_ITEM.siaMEEcost);
							decimal refusedSumA = SumA(item, MEDICAL_REQUEST_ITEM.siaEKMPcost);
							int sgn = action == "CloseMedicalActProcess" ? -1 : 1;

							// Applies the refused sums to the bill totals. The paired bill, when
							// there is one, gets the same amounts and is collected as well.
							AddF006AfterError(
								mainSchetAsMaster,
								refusedSumM,
								refusedSumT,
								refusedSumA,
								sgn,
								currentCompanySettings.DeductSanctions.Value);
							schetSet.Add(mainSchetAsMaster);

							if (pairedssa != null && pairedssa.SchetZap != null)
							{
								SCHET pairedSchet = pairedssa.SchetZap.Schet;
								AddF006AfterError(
									pairedSchet,
									refusedSumM,
									refusedSumT,
									refusedSumA,
									sgn,
									currentCompanySettings.DeductSanctions.Value);
								schetSet.Add(pairedSchet);
							}
						}
					}

					// The act's document is added only when the act actually changed. The early
					// returns above add nothing at all.
					if (act.HasChanges(true))
					{
						depending.AddDocument(act.Document);
					}

					// Each bill is added once here, after every item has adjusted it.
					foreach (SCHET item1 in schetSet)
					{
						depending.AddDocument(item1.Document);
					}
				}
			}
			else if (depending.ProcessTypeDef.Name == "OpenOrCloseMedicalActProcess" && depending.DependingObjects is MAIN_MEDICAL_ACT)
			{
				// Handles a main act by running the single-act action on each of its child acts.
				// It then sets the main act's own flag and date to match.
				var action = (string)depending.GetParameterValue("Action");
				DateTime confirmDate = (DateTime)depending.GetParameterValue("ConfirmDate");
				var lightCloseOrOpenMedicalActFeature = (bool)depending.GetParameterValue("LightCloseOrOpenMedicalActFeature");

				if (confirmDate == DateTime.MinValue)
				{
					confirmDate = DateTime.Now;
				}

				MAIN_MEDICAL_ACT mact = (MAIN_MEDICAL_ACT)depending.DependingObjects;
				// Loads the list of child acts before it is iterated.
				mact.SelectedAttributes.Add(MAIN_MEDICAL_ACT.sicMedicalActs);
				mact.Load();
				if (action == "OpenMedicalActProcess")
				{
					foreach (MEDICAL_ACT item in mact.MedicalActs)
					{
						// Open calls the single-act RunProcess overload with DateTime.MinValue as
						// the date. Each resulting document is added to this process.
						depending.AddDocument(RunProcess(
							item,
							"OpenMedicalActProcess",
							DateTime.MinValue,
							lightCloseOrOpenMedicalActFeature));
					}

					mact.IsClosed.Value = false;
					mact.CloseDate.IsNull = true;
				}
				else
				{
					foreach (MEDICAL_ACT item in mact.MedicalActs)
					{
						depending.AddDocument(
							RunProcess(
								item,
								"CloseMedicalActProcess",
								confirmDate,
								lightCloseOrOpenMedicalActFeature));
					}

					// On close the children get confirmDate, and the main act records the same
					// date. The main act's document is added last, after all of its children.
					mact.IsClosed.Value = true;
					mact.CloseDate.Value = confirmDate;
				}

				depending.AddDocument(mact.Document);
			}
		}
	}
}
