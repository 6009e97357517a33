/*
 * Holds the calculation helpers that RunProcess calls for each request item. They shift an item's
 * refused costs into the sanction, accepted-sum and payment fields of accomplished cases,
 * individual cases and bills. They also create or delete the sanction records that link cases to
 * the act. A paired accomplished case, when one is passed in, receives the same values as the main
 * case. SumA reads every numeric field, so null values count as zero throughout.
 */
using System;
using System.Linq;
using RaldaVia.Common;
using RaldaVia.Exceptions;
using IXRARIX.Entities;

namespace MedicalActs
{
	internal partial class OpenOrCloseMedicalActHandler
	{
		/// <summary>
		/// Creates one sanction record for each error of this expertise type that has a case. It
		/// mirrors the record onto the paired accomplished case through the OMS case's MTR
		/// counterpart, but only for MTR_SCHET_LPU bills.
		/// </summary>
		private static void ProcessF006TreatmentCompletionResult(MEDICAL_ACT act,
			SCHET schet,
			MEDICAL_REQUEST_ITEM medicalRequestItem,
			SCHET_SLUCH_ACCOMPLISHED ssa,
			SCHET_SLUCH_ACCOMPLISHED pairedSsa,
			ExpertiseHelper.ExpertiseType expertiseType)
		{
			foreach (MEDICAL_ERROR err in medicalRequestItem.MedicalErrors)
			{
				if (err.ExpertiseType.Value == (int)expertiseType && err.SchetSluch != null)
				{
					AddF006F018Sank(medicalRequestItem, ssa, act, err, err.SchetSluch, schet, expertiseType);
					if (pairedSsa != null && schet is MTR_SCHET_LPU)
					{
						if (err.SchetSluch is OMS_SCHET_SLUCH ss2 && ss2.MtrSchetSluch != null)
						{
							AddF006F018Sank(medicalRequestItem, pairedSsa, act, err, ss2.MtrSchetSluch, schet, expertiseType);
						}
					}
				}
			}
			// This checks the count of all errors, not only those of this type. When there are
			// none at all and the item's result flag for the type is true, a single sanction
			// record is made without an error or case.
			if (medicalRequestItem.MedicalErrors.Count == 0)
			{
				if (medicalRequestItem.GetValue(ExpertiseHelper.GetMekResultTypeSlice(expertiseType)) as bool? == true)
				{
					AddF006F018Sank(medicalRequestItem, ssa, act, null, null, schet, expertiseType);
				}
			}
		}

		/// <summary>
		/// sgn is +1 on close and -1 on open. For example, closing with a current slice of 100 and
		/// a cost of 30 gives 130. SumP becomes SumV minus the EKMP and MEE sanctions, and SanIt
		/// becomes their sum.
		/// </summary>
		private static void ProcessF006CalcSank(MEDICAL_REQUEST_ITEM medicalRequestItem, SCHET_SLUCH_ACCOMPLISHED toAdjustAsMaster, SCHET_SLUCH_ACCOMPLISHED pairedToAdjustAsMaster, bool isOpenMode, bool adjustSumP, ExpertiseHelper.ExpertiseType expertiseType)
		{
			int sgn = isOpenMode ? -1 : 1;
			decimal cost = SumA(medicalRequestItem, ExpertiseHelper.GetExpertiseCostRelation(expertiseType));
			var sankSlice = ExpertiseHelper.GetSanctionSlice(expertiseType);

			toAdjustAsMaster.SetValue(sankSlice, (object)(SumA(toAdjustAsMaster, sankSlice) + cost * sgn));
			if (adjustSumP)
			{
				toAdjustAsMaster.SumP.Value = toAdjustAsMaster.SumV.Value - SumA(toAdjustAsMaster, SCHET_SLUCH_ACCOMPLISHED.siaSANK_EKMP) - SumA(toAdjustAsMaster, SCHET_SLUCH_ACCOMPLISHED.siaSANK_MEE);
			}
			toAdjustAsMaster.SanIt.Value = SumA(toAdjustAsMaster, SCHET_SLUCH_ACCOMPLISHED.siaSANK_EKMP) + SumA(toAdjustAsMaster, SCHET_SLUCH_ACCOMPLISHED.siaSANK_MEE);

			if (pairedToAdjustAsMaster != null)
			{
				// The paired case copies the main case's results rather than recomputing them, so
				// both end with identical values.
				pairedToAdjustAsMaster.SetValue(sankSlice, toAdjustAsMaster.GetValue(sankSlice));
				pairedToAdjustAsMaster.SumP.Value = toAdjustAsMaster.SumP.Value;
				pairedToAdjustAsMaster.SanIt.Value = toAdjustAsMaster.SanIt.Value;
			}

			// Only the first main error of this expertise type passes the cost on to its
			// individual case.
			MEDICAL_ERROR medicalError = medicalRequestItem.MedicalErrors
				.FirstOrDefault(x => ((MEDICAL_ERROR)x).IsMainError.Value && ((MEDICAL_ERROR)x).ExpertiseType.Value == (int)expertiseType) as MEDICAL_ERROR;

			if (medicalError != null && medicalError.SchetSluch != null)
			{
				SCHET_SLUCH ss = medicalError.SchetSluch;
				ss.SetValue(sankSlice, (object)(SumA(ss, sankSlice) + cost * sgn));
				if (adjustSumP)
				{
					ss.SumP.Value = ss.SumV.Value - SumA(ss, SCHET_SLUCH.siaSANK_MEE) - SumA(ss, SCHET_SLUCH.siaSANK_EKMP);
				}
				ss.SanIt.Value = SumA(ss, SCHET_SLUCH.siaSANK_EKMP) + SumA(ss, SCHET_SLUCH.siaSANK_MEE);

				if (pairedToAdjustAsMaster != null)
				{
					if (ss is OMS_SCHET_SLUCH omsSchetSluch && omsSchetSluch.MtrSchetSluch != null)
					{
						// The error's MTR counterpart case must belong to the paired accomplished
						// case. If it does not, the whole act is rejected.
						if (!pairedToAdjustAsMaster.SchetSluchs.Contains(omsSchetSluch.MtrSchetSluch))
						{
							throw new ClientInformationException("В акте присутствуют нарушения со случаями не из этой заявки!", "Ошибка акта", ClientErrorKind.Error);
						}
						var pairedSchetSluch = (SCHET_SLUCH)pairedToAdjustAsMaster.SchetSluchs.Find(omsSchetSluch.MtrSchetSluch);
						pairedSchetSluch.SetValue(sankSlice, ss.GetValue(sankSlice));
						pairedSchetSluch.SumP.Value = ss.SumP.Value;
					}
				}
			}
		}

		/// <summary>
		/// Deletes, from the accomplished case, every sanction record whose act link points to this
		/// act. It removes the record's experts, its act link and the record itself.
		/// </summary>
		private static void AdjustSanksAccomplished(SCHET_SLUCH_ACCOMPLISHED ssa, MEDICAL_ACT act)
		{
			if (act == null)
			{
				throw new ArgumentNullException("act", "Акт пустой!");
			}

			if (ssa == null)
			{
				throw new ArgumentNullException("ssa", "Законченный случай пустой!");
			}

			foreach (SCHET_SLUCH_SANK itemSanks in ssa.SchetSluchSanks)
			{
				MEDICAL_ACT_SANKS s = itemSanks.MedicalActSanks;
				MEDICAL_ACT sankAct = s?.MedicalAct;
				if (sankAct == act)
				{
					itemSanks.SchetSluchSankExps.DeleteAll();
					itemSanks.MedicalActSanks.Delete();
					itemSanks.Delete();
				}
			}
		}

		/// <summary>
		/// chkslu is always the item's MEK cost, whatever expertise type the act has. On close,
		/// SumP becomes SumV minus chkslu. On open, SumP goes back to SumV.
		/// </summary>
		private static void ProcessF006CalcCompleted(RaldaVia.Common.Process process, MEDICAL_REQUEST_ITEM medicalRequestItem, SCHET_SLUCH_ACCOMPLISHED toAdjustAsMaster, bool toAdjustSumP, bool toUpdatePayment, bool isOpenMode)
		{
			int sgn = isOpenMode ? -1 : 1;
			decimal chkslu = SumA(medicalRequestItem, ExpertiseHelper.GetExpertiseCostRelation(ExpertiseHelper.ExpertiseType.MEK));

			// A null SanMek or SanIt counts as zero before the cost is applied to it.
			toAdjustAsMaster.SanMek.Value = (toAdjustAsMaster.SanMek.IsNull ? decimal.Zero : toAdjustAsMaster.SanMek.Value) + chkslu * sgn;
			toAdjustAsMaster.SanIt.Value = (toAdjustAsMaster.SanIt.IsNull ? decimal.Zero : toAdjustAsMaster.SanIt.Value) + chkslu * sgn;

			if (toAdjustSumP)
			{
				toAdjustAsMaster.SumP.Value = isOpenMode ? toAdjustAsMaster.SumV.Value : toAdjustAsMaster.SumV.Value - chkslu;
			}

			foreach (SCHET_SLUCH schetSluch in toAdjustAsMaster.SchetSluchs)
			{
				if (isOpenMode)
				{
					// On open, each case's SumP is rebuilt from its SanMek (null counts as 0), and
					// then both sanctions are cleared.
					if (toAdjustSumP)
					{
						schetSluch.SumP.Value = schetSluch.SanMek.IsNull ? decimal.Zero : schetSluch.SanMek.Value;
						if (toUpdatePayment)
						{
							schetSluch.Oplata.Value = 1;
						}
					}
					schetSluch.SanMek.Value = decimal.Zero;
					schetSluch.SanIt.Value = decimal.Zero;
				}
				else
				{
					// On close each case's full accepted sum becomes its MEK sanction, so with
					// toAdjustSumP the SumP assignment below sets it to zero.
					schetSluch.SanMek.Value = schetSluch.SumP.Value;
					schetSluch.SanIt.Value = schetSluch.SumP.Value;
					if (toAdjustSumP)
					{
						schetSluch.SumP.Value = decimal.Zero;
						if (toUpdatePayment)
						{
							schetSluch.Oplata.Value = 2;
						}
					}
				}
				// Every individual case of the accomplished case is added to the process,
				// whichever mode ran.
				process.AddDocument(schetSluch.Document);
			}
		}

		/// <summary>
		/// sgn is -1 on close. For example, closing with SummaP 1000, refused sums of 100, 50 and
		/// 0, and deduction on gives SummaP 850. SanMekPovt then rises by 100 and SanMee by 50.
		/// Without adjustArray only the three sanction totals change.
		/// </summary>
		private static void AddF006AfterError(SCHET mainSchetAsMaster, decimal refusedSumM, decimal refusedSumT, decimal refusedSumA, int sgn, bool adjustArray)
		{
			if (adjustArray)
			{
				mainSchetAsMaster.SummaP.Value = SumA(mainSchetAsMaster, SCHET.siaSUMMAP) + (refusedSumM + refusedSumT + refusedSumA) * sgn;
			}
			mainSchetAsMaster.SanMekPovt.Value = SumA(mainSchetAsMaster, SCHET.siaSANK_MEK_POVT) - refusedSumM * sgn;
			mainSchetAsMaster.SanMee.Value = SumA(mainSchetAsMaster, SCHET.siaSANK_MEE) - refusedSumT * sgn;
			mainSchetAsMaster.SanEkmp.Value = SumA(mainSchetAsMaster, SCHET.siaSANK_EKMP) - refusedSumA * sgn;
		}

		private static SCHET_SLUCH_SANK AddF006F018Sank(MEDICAL_REQUEST_ITEM medicalRequestItem, SCHET_SLUCH_ACCOMPLISHED toAdjustAsMaster, MEDICAL_ACT act, MEDICAL_ERROR err, SCHET_SLUCH ss, SCHET schet, ExpertiseHelper.ExpertiseType expertiseType)
		{
			// Appends a new sanction record to the accomplished case. Its SCode is the text form
			// of its own Id.
			SCHET_SLUCH_SANK ssSank = (SCHET_SLUCH_SANK)toAdjustAsMaster.SchetSluchSanks.AddNew();

			ssSank.SCode.Value = ssSank.Id.Value.ToString();
			// Takes the control type from the medical request. If that link is null, it falls back
			// to the one from the request's expertise.
			ssSank.F006ControlType = ResultModel.EntityLink.Create<F006_CONTROL_TYPE>(medicalRequestItem.MedicalRequest.F006ControlType, null)
				?? ResultModel.EntityLink.Create<F006_CONTROL_TYPE>(medicalRequestItem.MedicalRequest.MedicalExpertise.F006ControlType, null);

			if (err != null && err.IsMainError.Value)
			{
				// Only a main error carries a sum. That sum is the accomplished case's current
				// sanction total for the type, so on close it already includes the cost added by
				// ProcessF006CalcSank. Other records get zero.
				ssSank.SetValue(SCHET_SLUCH_SANK.siaS_SUM, toAdjustAsMaster.GetValue(ExpertiseHelper.GetSanctionSlice(expertiseType)));
				ssSank.IsMain.Value = true;
			}
			else
			{
				ssSank.SSum.Value = decimal.Zero;
				ssSank.IsMain.Value = false;
			}

			if (err != null)
			{
				ssSank.MedicalError = ResultModel.EntityLink.Create<MEDICAL_ERROR>(err, null);
				ssSank.DenyReason = ResultModel.EntityLink.Create<F014_DENY_REASON>(err.DenyReason, null);
			}

			// The sanction type is 3 only for an outgoing MTR bill with RealType 1. Every other
			// bill gets 1.
			if (schet is MTR_SCHET_OUT && ((MTR_SCHET_OUT)schet).RealType.Value == 1)
			{
				ssSank.SankType.Value = 3;
			}
			else
			{
				ssSank.SankType.Value = 1;
			}

			MEDICAL_ACT_SANKS sa = MEDICAL_ACT_SANKS.CreateSchetSluchSankActs(true, ssSank.SchetSluchAccomplished);
			sa.MedicalAct = ResultModel.EntityLink.Create<MEDICAL_ACT>(act, null);
			sa.SchetSluchSank = ResultModel.EntityLink.Create<SCHET_SLUCH_SANK>(ssSank, null);

			// The act's CloseDate must be set before this call. It is copied together with the act
			// number.
			ssSank.ActDate.Value = act.CloseDate.Value;
			ssSank.ActNumber.Value = act.Number.Value;
			ssSank.MedicalActSanks = sa;
			if (ss != null)
			{
				ssSank.SchetSluch = ResultModel.EntityLink.Create<SCHET_SLUCH>(ss, null);
			}

			// EKMP items that have facts get one expert entry per fact. Otherwise the item's own
			// expert is used, falling back to the request's expert, and the record also takes that
			// expert's SNILS.
			if (expertiseType == ExpertiseHelper.ExpertiseType.EKMP && medicalRequestItem.MDEKMPFacts.Count() > 0)
			{
				foreach (MEDICAL_REQUEST_ITEM_FACT fact in medicalRequestItem.MDEKMPFacts)
				{
					((SCHET_SLUCH_SANK_EXP)ssSank.SchetSluchSankExps.AddNew()).Expert.Value = fact.MedicalRequestExpert.Expert.NExpert.Value;
				}
			}
			else
			{
				F004_EXPERT ex = medicalRequestItem.Expert ?? medicalRequestItem.MedicalRequest.Expert;
				if (ex != null)
				{
					ssSank.ExpertSnils.Value = ex.SNILS.Value;
					((SCHET_SLUCH_SANK_EXP)ssSank.SchetSluchSankExps.AddNew()).Expert.Value = ex.NExpert.Value;
				}
			}

			return ssSank;
		}

		/// <summary>
		/// Reads the value at the path b, and returns 0 when a is null or the value is not a
		/// decimal.
		/// </summary>
		private static decimal SumA(Evaluation.EntityItem a, ExpressionRoot.PathSegment b)
		{
			return ((a != null ? a.GetValueOrNull(b) : null) as decimal?) ?? 0;
		}
	}
}
