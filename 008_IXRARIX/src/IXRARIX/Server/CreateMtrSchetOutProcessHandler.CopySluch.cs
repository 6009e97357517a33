/*
 * Copies one OMS invoice case into a new MTR case attached to an outgoing MTR record, and queues
 * every created object as a KernelInsertProcess on process p. Dictionary references are re-taken
 * with GetTheSame, and most scalar fields are copied only when the source is not null. Child rows
 * are copied with Utils.CopyObject and then re-pointed to their new parent: KSG with its KSLP and
 * criteria, referrals, consultations, diagnoses, sanctions with expertises, and services with
 * their MR_USL_N and medical devices. When a medical act is passed, the sums are zeroed and only
 * the sanctions tied to that act are copied and relinked to it. A final zero-sum sanction may be
 * added from the case's act item.
 */
using System;
using System.Linq;
using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Expression;
using GEst.Processes.LowLevel;
using IXRARIX.Entities;
using IXRARIX.Entities.Holders;
using RaldaVia.Extensions.BaseObject;

namespace IXRARIX.Server
{
	/// <summary>
	/// Класс CreateMtrSchetOutProcessHandler 
	/// </summary>
	internal partial class CreateMtrSchetOutProcessHandler: BaseHandler
	{
		public static void CopySluch(Apartment ap, RaldaVia.Common.Process p, MTR_SCHET_OUT_ZAP mtrzap, OMS_SCHET_SLUCH sluch, SCHET_SLUCH_ACCOMPLISHED mtrAccomplishedSS, MEDICAL_ACT medicalAct = null)
		{
			// A case that already has MTR copies is skipped unless a medical act is given. For
			// example, Count 1 with medicalAct null returns with nothing queued, while the same
			// case with an act gets another copy.
			if (sluch.MtrSchetSluchs.Count > 0 && medicalAct == null)
			{
				return;
			}
			MTR_SCHET_SLUCH mtrSluch = (MTR_SCHET_SLUCH)ap.GetInstance("IES.MTR_SCHET_SLUCH", true);
			mtrSluch.SchetZap = mtrzap.GetTheSame<MTR_SCHET_OUT_ZAP>();
			mtrSluch.OmsSchetSluch = sluch.GetTheSame();
			// A caller-supplied accomplished record is shared. Otherwise the source case's own
			// accomplished record is copied through CopyAccomplished.
			if (mtrAccomplishedSS != null)
			{
				mtrSluch.SchetSluchAccomplished = mtrAccomplishedSS.GetTheSame();
			}
			else
			{
				mtrSluch.SchetSluchAccomplished = CopyAccomplished(ap, p, sluch.SchetSluchAccomplished, false);
			}
			// The insert is queued once the links are set, and the remaining fields are then
			// filled on the same mtrSluch object.
			p.Add(KernelInsertProcess.Create(mtrSluch));
			mtrSluch.SL_ID.Value = sluch.SL_ID.Value;
			// The null-conditional leaves each reference null on the copy when the source has
			// none.
			mtrSluch.VID_HMP = sluch.VID_HMP?.GetTheSame<V018_VMP_TYPE>();
			mtrSluch.METOD_HMP = sluch.METOD_HMP?.GetTheSame<V019_VMP_METHOD>();
			mtrSluch.PROFIL = sluch.PROFIL?.GetTheSame<V002_PROFILE>();
			mtrSluch.PROFIL_K = sluch.PROFIL_K?.GetTheSame<V020_BED_PROFILE>();
			mtrSluch.PRVS = sluch.PRVS?.GetTheSame<V004_SPECIALITY>();
			mtrSluch.PRVS2 = sluch.PRVS2?.GetTheSame<V015_MEDSPEC>();
			mtrSluch.PRVS3 = sluch.PRVS3?.GetTheSame<V021_MED_SPEC>();
			mtrSluch.C_ZAB = sluch.C_ZAB?.GetTheSame<V027_C_ZAB>();
			mtrSluch.MOP = sluch.MOP?.GetTheSame<V040_APPL_PLACE>();
			mtrSluch.P_CEL = sluch.P_CEL?.GetTheSame<V025_KPC>();
			// Fields guarded by IsNull keep the new object's default when the source is empty.
			// Unguarded ones such as NHISTORY, DS0 to DS2, LPU_1, CODE_MES and COMENTSL are
			// assigned as they are.
			if (!sluch.DET.IsNull) mtrSluch.DET.Value = sluch.DET.Value;
			// DISP is not taken from the case. It is set to 1 only when the parent invoice has the
			// DISP attribute, and is otherwise left unset.
			if (sluch.SchetZap.Schet.GetAttribute(new Path(new StepAs("IES.OMS_SCHET"), OMS_SCHET.sipDISP)) != null) mtrSluch.DISP.Value = 1;
			if (!sluch.TAL_D.IsNull) mtrSluch.TAL_D.Value = sluch.TAL_D.Value;
			mtrSluch.NHISTORY.Value = sluch.NHISTORY.Value;
			if (!sluch.DATE_1.IsNull) mtrSluch.DATE_1.Value = sluch.DATE_1.Value;
			if (!sluch.DATE_2.IsNull) mtrSluch.DATE_2.Value = sluch.DATE_2.Value;
			if (!sluch.KD.IsNull) mtrSluch.KD.Value = sluch.KD.Value;
			mtrSluch.DS0.Value = sluch.DS0.Value;
			mtrSluch.DS1.Value = sluch.DS1.Value;
			mtrSluch.DS2.Value = sluch.DS2.Value;
			mtrSluch.LPU_1.Value = sluch.LPU_1.Value;
			if (!sluch.DN.IsNull) mtrSluch.DN.Value = sluch.DN.Value;
			mtrSluch.CODE_MES1.Value = sluch.CODE_MES1.Value;
			mtrSluch.CODE_MES2.Value = sluch.CODE_MES2.Value;
			if (!sluch.REAB.IsNull)
			{
				mtrSluch.REAB.Value = sluch.REAB.Value;
			}
			if (!sluch.VERS_SPEC.IsNull)
			{
				mtrSluch.VERS_SPEC.Value = sluch.VERS_SPEC.Value;
			}
			if (!sluch.ED_COL.IsNull) mtrSluch.ED_COL.Value = sluch.ED_COL.Value;
			if (!sluch.TARIF.IsNull) mtrSluch.TARIF.Value = sluch.TARIF.Value;
			// For a medical-act copy the sum is forced to 0. For example, a SUMV of 1500 becomes 0
			// with an act and stays 1500 without one. An empty source leaves it unset either way.
			if (!sluch.SUMV.IsNull)
			{
				if (medicalAct != null)
				{
					mtrSluch.SUMV.Value = 0;
				}
				else
				{
					mtrSluch.SUMV.Value = sluch.SUMV.Value;
				}
			}
			if (!sluch.EXTR.IsNull) mtrSluch.EXTR.Value = sluch.EXTR.Value;
			if (!sluch.OurPrice.IsNull) mtrSluch.OurPrice.Value = sluch.OurPrice.Value;
			mtrSluch.COMENTSL.Value = sluch.COMENTSL.Value;
			if (!sluch.DS_ONK.IsNull) mtrSluch.DS_ONK.Value = sluch.DS_ONK.Value;
			if (!sluch.PROFIL_M.IsNull) mtrSluch.PROFIL_M.Value = sluch.PROFIL_M.Value;
			// The KSG is created new and bound to the copy through GetTheSame<SCHET_SLUCH>, then
			// its fields are copied one by one under the same null rules.
			if (sluch.KsgKpg != null)
			{
				var oKsg = (KSG) ap.GetInstance("IES.KSG", true);
				oKsg.SchetSluch = mtrSluch.GetTheSame<SCHET_SLUCH>();
				p.Add(KernelInsertProcess.Create(oKsg));
				if (!sluch.KsgKpg.N_KSG.IsNull) oKsg.N_KSG.Value = sluch.KsgKpg.N_KSG.Value;
				if (!sluch.KsgKpg.VER_KSG.IsNull) oKsg.VER_KSG.Value = sluch.KsgKpg.VER_KSG.Value;
				if (!sluch.KsgKpg.KSG_PG.IsNull) oKsg.KSG_PG.Value = sluch.KsgKpg.KSG_PG.Value;
				oKsg.N_KPG = sluch.KsgKpg.N_KPG?.GetTheSame<V026_KPG>();
				if (!sluch.KsgKpg.KOEF_Z.IsNull) oKsg.KOEF_Z.Value = sluch.KsgKpg.KOEF_Z.Value;
				if (!sluch.KsgKpg.KOEF_UP.IsNull) oKsg.KOEF_UP.Value = sluch.KsgKpg.KOEF_UP.Value;
				if (!sluch.KsgKpg.BZTSZ.IsNull) oKsg.BZTSZ.Value = sluch.KsgKpg.BZTSZ.Value;
				if (!sluch.KsgKpg.KOEF_D.IsNull) oKsg.KOEF_D.Value = sluch.KsgKpg.KOEF_D.Value;
				if (!sluch.KsgKpg.KOEF_U.IsNull) oKsg.KOEF_U.Value = sluch.KsgKpg.KOEF_U.Value;
				if (!sluch.KsgKpg.KOEF_PR.IsNull) oKsg.KOEF_PR.Value = sluch.KsgKpg.KOEF_PR.Value;
				oKsg.DKK1 = sluch.KsgKpg.DKK1?.GetTheSame<V024_DOP_KR>();
				oKsg.DKK2 = sluch.KsgKpg.DKK2?.GetTheSame<V024_DOP_KR>();
				oKsg.PR_PR = sluch.KsgKpg.PR_PR?.GetTheSame<V042_ABORT_SL_PAY_REASON>();
				if (!sluch.KsgKpg.SL_K.IsNull) oKsg.SL_K.Value = sluch.KsgKpg.SL_K.Value;
				if (!sluch.KsgKpg.IT_SL.IsNull) oKsg.IT_SL.Value = sluch.KsgKpg.IT_SL.Value;
				if (!sluch.KsgKpg.GR.IsNull) oKsg.GR.Value = sluch.KsgKpg.GR.Value;
				if (!sluch.KsgKpg.K_ZP.IsNull) oKsg.K_ZP.Value = sluch.KsgKpg.K_ZP.Value;
				oKsg.NOT_ONK_SL.Value = sluch.KsgKpg.NOT_ONK_SL.Value;
				foreach (KSLP ksg in sluch.KsgKpg.Kslps)
				{
					// CopyObject with Step.All builds a new KSLP from the source. Reassigning Ksg
					// is what moves the copy from the source KSG to the new one.
					var iksg = (KSLP) Utils.CopyObject(ksg, new PathsCollection(Step.All), ap, 0, "IES.KSLP", false);
					iksg.Ksg = oKsg;
					p.Add(KernelInsertProcess.Create(iksg));
				}
				foreach (KSG_CRIT ksgCrit in sluch.KsgKpg.KsgCrits)
				{
					var iksgCrit = (KSG_CRIT) Utils.CopyObject(ksgCrit, new PathsCollection(Step.All), ap, 0, "IES.KSG_CRIT", false);
					iksgCrit.Ksg = oKsg;
					p.Add(KernelInsertProcess.Create(iksgCrit));
				}
			}
			// SUMP follows the same rule as SUMV: 0 for a medical-act copy, otherwise the source
			// value, and unset when the source is empty.
			if (!sluch.SUMP.IsNull)
			{
				if (medicalAct != null)
				{
					mtrSluch.SUMP.Value = 0;
				}
				else
				{
					mtrSluch.SUMP.Value = sluch.SUMP.Value;
				}
			}
			if (!sluch.SANK_MEK.IsNull) mtrSluch.SANK_MEK.Value = sluch.SANK_MEK.Value;
			if (!sluch.SANK_MEE.IsNull) mtrSluch.SANK_MEE.Value = sluch.SANK_MEE.Value;
			if (!sluch.SANK_EKMP.IsNull) mtrSluch.SANK_EKMP.Value = sluch.SANK_EKMP.Value;
			if (!sluch.SANK_IT.IsNull) mtrSluch.SANK_IT.Value = sluch.SANK_IT.Value;
			// The oncology part is copied through CopyOnkSluch and linked only when the source has
			// one.
			if (sluch.SchetSluchOnk != null)
			{
				mtrSluch.SchetSluchOnk = CopyOnkSluch(ap, p, sluch.SchetSluchOnk);
			}
			// Referrals, consultations and diagnoses are copied whole and re-parented to the new
			// case.
			foreach (SCHET_USL_NAPR usl in sluch.SchetUslNaprs)
			{
				var iusl = (SCHET_USL_NAPR) Utils.CopyObject(usl, new PathsCollection(Step.All), ap, 0, "IES.SCHET_USL_NAPR", false);
				iusl.SchetSluch = mtrSluch;
				p.Add(KernelInsertProcess.Create(iusl));
			}
			foreach (SCHET_SLUCH_CONS usl in sluch.SchetSluchConss)
			{
				var iusl = (SCHET_SLUCH_CONS) Utils.CopyObject(usl, new PathsCollection(Step.All), ap, 0, "IES.SCHET_SLUCH_CONS", false);
				iusl.SchetSluch = mtrSluch;
				p.Add(KernelInsertProcess.Create(iusl));
			}
			foreach (SCHET_SLUCH_DS usl in sluch.SchetSluchDss)
			{
				var iusl = (SCHET_SLUCH_DS) Utils.CopyObject(usl, new PathsCollection(Step.All), ap, 0, "IES.SCHET_SLUCH_DS", false);
				iusl.SchetSluch = mtrSluch;
				p.Add(KernelInsertProcess.Create(iusl));
			}

			foreach (SCHET_SLUCH_SANK sluchsank in sluch.SchetSluchSanks)
			{
				// With an act, only sanctions whose MedicalActSanks points to that act are copied.
				// A sanction with no MedicalActSanks yields null, never equals the act, and is
				// skipped. Without an act every sanction is copied.
				if (medicalAct != null && !BaseObject.Equals(medicalAct, sluchsank.MedicalActSanks?.MedicalAct))
				{
					continue;
				}

				var iusl = (SCHET_SLUCH_SANK) Utils.CopyObject(sluchsank, new PathsCollection(Step.All), ap, 0, "IES.SCHET_SLUCH_SANK", false);
				iusl.SchetSluch = mtrSluch;
				// The copied sanction refers to the new case's accomplished record, not to the
				// source's.
				iusl.SchetSluchAccomplished = mtrSluch.SchetSluchAccomplished.GetTheSame();

				if (medicalAct != null)
				{
					// The control type is looked up by the ID of the control type on the act's
					// request, and is only set when both the request and its type exist.
					if (medicalAct.MedicalRequest != null && medicalAct.MedicalRequest.F006ControlType != null)
					{
						iusl.S_TIP_F006 =
							(F006_CONTROL_TYPE) BaseObject.GetInstance("IES.F006_CONTROL_TYPE", medicalAct.MedicalRequest.F006ControlType
								.F006ControlTypeID.Value);
					}

					// A new link record ties the act to the copied sanction. The sanction then
					// takes its act number and confirmation date from the act, and its medical
					// error is cleared.
					MEDICAL_ACT_SANKS medicalActSanks = MEDICAL_ACT_SANKS.GetInstance(true, iusl.Apartment);
					p.Add(KernelInsertProcess.Create(medicalActSanks));
					medicalActSanks.MedicalAct = medicalAct.GetTheSame();
					medicalActSanks.SchetSluchSanks = iusl.GetTheSame();
					iusl.S_IST.Value = 7; //7 - Отрицательный результат ведомственного контроля организаций государственных и муниципальных систем здравоохранения 
					iusl.NUM_ACT.Value = medicalAct.Number.Value;
					iusl.DATE_ACT.Value = medicalAct.DateConfirm.Value;
					iusl.MedicalActSanks = medicalActSanks;
					iusl.MedicalError = null;
				}

				// The sanction is queued after the act-specific changes, and its expertise rows
				// are then copied under the new sanction.
				p.Add(KernelInsertProcess.Create(iusl));

				foreach (SCHET_SLUCH_SANK_EXP exp in sluchsank.SchetSluchSankExps)
				{
					var iexp = (SCHET_SLUCH_SANK_EXP) Utils.CopyObject(exp, new PathsCollection(Step.All), ap, 0, "IES.SCHET_SLUCH_SANK_EXP", false);
					iexp.SchetSluchSank = iusl;
					p.Add(KernelInsertProcess.Create(iexp));
				}
			}

			foreach (SCHET_USL usl in sluch.SchetUsls)
			{
				// Each service is copied as an MTR_SCHET_USL. Its MR_USL_N rows and medical
				// devices are re-pointed to the copied service, not the source one.
				var iusl = (MTR_SCHET_USL) Utils.CopyObject(usl, new PathsCollection(Step.All), ap, 0, "IES.MTR_SCHET_USL", false);
				iusl.SchetSluch = mtrSluch;
				p.Add(KernelInsertProcess.Create(iusl));
				foreach (MR_USL_N mrUslN in usl.MrUslNs)
				{
					var imrUsl = (MR_USL_N) Utils.CopyObject(mrUslN, new PathsCollection(Step.All), ap, 0, "IES.MR_USL_N", false);
					imrUsl.SchetUsl = iusl;
					p.Add(KernelInsertProcess.Create(imrUsl));
				}

				foreach (SCHET_USL_MED_DEV slUsl in usl.SchetUslMedDevs)
				{
					var islUsl = (SCHET_USL_MED_DEV) Utils.CopyObject(slUsl, new PathsCollection(Step.All), ap, 0, "IES.SCHET_USL_MED_DEV", false);
					islUsl.SchetUsl = iusl;
					p.Add(KernelInsertProcess.Create(islUsl));
				}
			}

			// A sanction is added only when the act item has a fine sum above 0. A null or 0
			// FineSum adds nothing.
			if (sluch.SchetActItem != null && !sluch.SchetActItem.FineSum.IsNull && sluch.SchetActItem.FineSum.Value > 0)
			{
				// Only the first error carrying an F014 deny reason is used. If none has one, no
				// sanction is created.
				ACT_ITEM_ERROR actItemError = sluch.SchetActItem.ActItemErrors.Cast<ACT_ITEM_ERROR>().FirstOrDefault(c => c.ExpertiseError.F014DenyReason != null);

				if (actItemError != null)
				{
					// The new sanction has a zero sum and takes its reason from that error, with
					// control type ID 1 from F006Holder and S_IST 1. It is linked to the new case
					// and its accomplished record.
					SCHET_SLUCH_SANK ssSank = (SCHET_SLUCH_SANK) BaseObject.GetInstance("IES.SCHET_SLUCH_SANK", true);
					ssSank.SchetSluchAccomplished = mtrSluch.SchetSluchAccomplished.GetTheSame();
					ssSank.SchetSluch = mtrSluch;
					ssSank.S_SUM.Value = 0;
					ssSank.S_OSN = actItemError.ExpertiseError.F014DenyReason.GetTheSame();
					ssSank.S_TIP_F006 = F006Holder.CurrentHolder.GetInstanceByIDVID(1);
					ssSank.S_IST.Value = 1;
					p.Add(KernelInsertProcess.Create(ssSank));
				}
			}
		}
	}
}
