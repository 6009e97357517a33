/*
 * Builds a new OMS_SCHET_SLUCH under the given OMS_SCHET_ZAP from an existing SCHET_SLUCH, copying
 * its scalar fields, reference fields and dependent records. Nothing is written directly: every
 * new or changed object is queued on the supplied Process as an insert or update step. Child
 * collections follow two patterns: most are deep-copied with Utils.CopyObject into the record's
 * apartment and attached to the new case, while sanctions (outside part payment), expertise
 * errors, request subitems and medical errors are moved by updating their SchetSluch link. A
 * part-payment flag changes how the sums and sanction records are carried over.
 */
using System.Linq;
using IXRARIX.Processes;
using RaldaVia.Common;
using GEst.Common;
using GEst.Expression;
using GEst.Processes;
using GEst.Processes.LowLevel;
using IXRARIX.Entities;
using GEst.Common.Fields;
using RaldaVia.Entities;
using RaldaVia.Tools;
using System.Diagnostics.CodeAnalysis;
using RaldaVia.Extensions.BaseObject;
using System.Net.Sockets;

namespace IXRARIX.Server
{
    internal partial class CreateMtrSchetOutProcessHandler : BaseHandler
    {
        #region CopySluchReverse
        /// <summary>
        /// Copies one source case into mtrzap and records the work on p; accomplishedSS becomes the
        /// completion link of the new case and of every sanction and medical error re-pointed
        /// below, and isPartPayment switches the sum handling and the sanction treatment.
        /// </summary>
        public static void CopySluchReverse(RaldaVia.Common.Process p, OMS_SCHET_ZAP mtrzap, SCHET_SLUCH sluch,
                        SCHET_SLUCH_ACCOMPLISHED accomplishedSS, bool isPartPayment = false)
        {
            // Every new object is created in mtrzap's apartment, so the copy and all its children
            // live in the same unit of work as the target record.
            var newSchetSluch = (OMS_SCHET_SLUCH)mtrzap.Apartment.GetInstance("IES.OMS_SCHET_SLUCH", true);
            newSchetSluch.SchetZap = mtrzap.GetTheSame(null);
            newSchetSluch.SchetSluchAccomplished = accomplishedSS.GetTheSame(null);
            // Only an MTR_SCHET_SLUCH source can carry CorrectedSchetSluchFromAct; other case
            // types and a null link leave HoldedMtrSchetSluch unset.
            if (sluch is MTR_SCHET_SLUCH mtrSluch && mtrSluch.CorrectedSchetSluchFromAct != null)
            {
                newSchetSluch.HoldedMtrSchetSluch = mtrSluch.CorrectedSchetSluchFromAct.GetTheSame(null);
            }
            // The insert is queued before the field copying below, on the same object that the
            // following lines fill in.
            p.Add(KernelInsertProcess.Create(newSchetSluch));
            newSchetSluch.SL_ID.Value = sluch.SL_ID.Value;
            newSchetSluch.METOD_HMP = sluch.METOD_HMP?.GetTheSame(null);
            newSchetSluch.VID_HMP = sluch.VID_HMP?.GetTheSame(null);
            newSchetSluch.PROFIL = sluch.PROFIL?.GetTheSame(null);
            newSchetSluch.PROFIL_K = sluch.PROFIL_K?.GetTheSame(null);
            // Fields guarded by IsNull stay unset on the copy when the source is null; fields such
            // as NHISTORY, DS0 and CODE_MES1 are assigned without a check.
            if (!sluch.DET.IsNull) newSchetSluch.DET.Value = sluch.DET.Value;
            newSchetSluch.P_CEL = sluch.P_CEL?.GetTheSame(null);
            if (!sluch.TAL_D.IsNull) newSchetSluch.TAL_D.Value = sluch.TAL_D.Value;
            newSchetSluch.NHISTORY.Value = sluch.NHISTORY.Value;
            if (!sluch.DATE_1.IsNull) newSchetSluch.DATE_1.Value = sluch.DATE_1.Value;
            if (!sluch.DATE_2.IsNull) newSchetSluch.DATE_2.Value = sluch.DATE_2.Value;
            if (!sluch.KD.IsNull) newSchetSluch.KD.Value = sluch.KD.Value;
            newSchetSluch.DS0.Value = sluch.DS0.Value;
            newSchetSluch.DS1.Value = sluch.DS1.Value;
            newSchetSluch.DS2.Value = sluch.DS2.Value;
            if (!sluch.DN.IsNull) newSchetSluch.DN.Value = sluch.DN.Value;
            newSchetSluch.CODE_MES1.Value = sluch.CODE_MES1.Value;
            newSchetSluch.CODE_MES2.Value = sluch.CODE_MES2.Value;
            if (!sluch.REAB.IsNull) newSchetSluch.REAB.Value = sluch.REAB.Value;
            newSchetSluch.PRVS = sluch.PRVS?.GetTheSame(null);
            newSchetSluch.PRVS2 = sluch.PRVS2?.GetTheSame(null);
            newSchetSluch.PRVS3 = sluch.PRVS3?.GetTheSame(null);
            if (!sluch.VERS_SPEC.IsNull) newSchetSluch.VERS_SPEC.Value = sluch.VERS_SPEC.Value;
            if (!sluch.ED_COL.IsNull) newSchetSluch.ED_COL.Value = sluch.ED_COL.Value;
            if (!sluch.TARIF.IsNull) newSchetSluch.TARIF.Value = sluch.TARIF.Value;
            if (!sluch.EXTR.IsNull) newSchetSluch.EXTR.Value = sluch.EXTR.Value;
            if (!sluch.OurPrice.IsNull) newSchetSluch.OurPrice.Value = sluch.OurPrice.Value;
            newSchetSluch.COMENTSL.Value = sluch.COMENTSL.Value;
            newSchetSluch.C_ZAB = sluch.C_ZAB?.GetTheSame(null);
            if (!sluch.DS_ONK.IsNull) newSchetSluch.DS_ONK.Value = sluch.DS_ONK.Value;
            // A KSG row is created only when the source has a KsgKpg; it is linked to the new case
            // and its insert is queued before its fields are filled.
            if (sluch.KsgKpg != null)
            {
                var newKsg = (KSG)mtrzap.Apartment.GetInstance("IES.KSG", true);
                newKsg.SchetSluch = newSchetSluch.GetTheSame(null);
                p.Add(KernelInsertProcess.Create(newKsg));
                if (!sluch.KsgKpg.N_KSG.IsNull) newKsg.N_KSG.Value = sluch.KsgKpg.N_KSG.Value;
                if (!sluch.KsgKpg.VER_KSG.IsNull) newKsg.VER_KSG.Value = sluch.KsgKpg.VER_KSG.Value;
                if (!sluch.KsgKpg.KSG_PG.IsNull) newKsg.KSG_PG.Value = sluch.KsgKpg.KSG_PG.Value;
                newKsg.N_KPG = sluch.KsgKpg.N_KPG?.GetTheSame(null);
                if (!sluch.KsgKpg.KOEF_Z.IsNull) newKsg.KOEF_Z.Value = sluch.KsgKpg.KOEF_Z.Value;
                if (!sluch.KsgKpg.KOEF_UP.IsNull) newKsg.KOEF_UP.Value = sluch.KsgKpg.KOEF_UP.Value;
                if (!sluch.KsgKpg.BZTSZ.IsNull) newKsg.BZTSZ.Value = sluch.KsgKpg.BZTSZ.Value;
                if (!sluch.KsgKpg.KOEF_D.IsNull) newKsg.KOEF_D.Value = sluch.KsgKpg.KOEF_D.Value;
                if (!sluch.KsgKpg.KOEF_U.IsNull) newKsg.KOEF_U.Value = sluch.KsgKpg.KOEF_U.Value;
                newKsg.DKK1 = sluch.KsgKpg.DKK1?.GetTheSame(null);
                newKsg.DKK2 = sluch.KsgKpg.DKK2?.GetTheSame(null);
                if (!sluch.KsgKpg.SL_K.IsNull) newKsg.SL_K.Value = sluch.KsgKpg.SL_K.Value;
                if (!sluch.KsgKpg.IT_SL.IsNull) newKsg.IT_SL.Value = sluch.KsgKpg.IT_SL.Value;
                if (!sluch.KsgKpg.GR.IsNull) newKsg.GR.Value = sluch.KsgKpg.GR.Value;
                if (!sluch.KsgKpg.K_ZP.IsNull) newKsg.K_ZP.Value = sluch.KsgKpg.K_ZP.Value;
                newKsg.NOT_ONK_SL.Value = sluch.KsgKpg.NOT_ONK_SL.Value;
                // KSLP and KSG_CRIT children are deep-copied with all paths at level 0 and
                // attached to the new KSG object itself rather than through GetTheSame.
                foreach (KSLP item in sluch.KsgKpg.Kslps)
                {
                    var newKslp = (KSLP)IXRARIX.Entities.Utils.CopyObject(item, new PathsCollection(Step.All), mtrzap.Apartment, 0, "IES.KSLP", false);
                    newKslp.Ksg = newKsg;
                    p.Add(KernelInsertProcess.Create(newKslp));
                }
                foreach (KSG_CRIT item in sluch.KsgKpg.KsgCrits)
                {
                    var newKsgCrit = (KSG_CRIT)IXRARIX.Entities.Utils.CopyObject(item, new PathsCollection(Step.All), mtrzap.Apartment, 0, "IES.KSG_CRIT", false);
                    newKsgCrit.Ksg = newKsg;
                    p.Add(KernelInsertProcess.Create(newKsgCrit));
                }
            }
            // On part payment the paid sum is zero, OPLATA is 2, and SUMV is rebuilt from the
            // non-null sanctions; for example MEK 100, MEE null and EKMP 50 give SUMV 150 and SUMP
            // 0. SANK_IT is not copied in this branch.
            if (isPartPayment)
            {
                newSchetSluch.SUMV.Value = 0m;
                newSchetSluch.SUMP.Value = 0m;
                newSchetSluch.OPLATA.Value = 2;
                if (!sluch.SANK_MEK.IsNull)
                {
                    newSchetSluch.SUMV.Value += sluch.SANK_MEK.Value;
                    newSchetSluch.SANK_MEK.Value = sluch.SANK_MEK.Value;
                }
                if (!sluch.SANK_MEE.IsNull)
                {
                    newSchetSluch.SUMV.Value += sluch.SANK_MEE.Value;
                    newSchetSluch.SANK_MEE.Value = sluch.SANK_MEE.Value;
                }
                if (!sluch.SANK_EKMP.IsNull)
                {
                    newSchetSluch.SUMV.Value += sluch.SANK_EKMP.Value;
                    newSchetSluch.SANK_EKMP.Value = sluch.SANK_EKMP.Value;
                }
            }
            else
            {
                // Without part payment, both sums and all four sanction totals are copied as they
                // are, each only when the source value is non-null.
                if (!sluch.SUMV.IsNull) newSchetSluch.SUMV.Value = sluch.SUMV.Value;
                if (!sluch.SUMP.IsNull) newSchetSluch.SUMP.Value = sluch.SUMP.Value;
                if (!sluch.SANK_MEK.IsNull) newSchetSluch.SANK_MEK.Value = sluch.SANK_MEK.Value;
                if (!sluch.SANK_MEE.IsNull) newSchetSluch.SANK_MEE.Value = sluch.SANK_MEE.Value;
                if (!sluch.SANK_EKMP.IsNull) newSchetSluch.SANK_EKMP.Value = sluch.SANK_EKMP.Value;
                if (!sluch.SANK_IT.IsNull) newSchetSluch.SANK_IT.Value = sluch.SANK_IT.Value;
            }
            if (!sluch.HoldDate.IsNull) newSchetSluch.HoldDate.Value = sluch.HoldDate.Value;
            // The main-case link prefers the OMS case read through the sipOmsSchetSluch attribute
            // path and falls back to the source's own SchetSluchMain; if both are null the link
            // stays unset.
            var apSchetSluch = (OMS_SCHET_SLUCH)sluch.GetAttribute(new Path(MTR_SCHET_SLUCH.sipOmsSchetSluch));
            if (apSchetSluch != null) newSchetSluch.SchetSluchMain = apSchetSluch.GetTheSame(null);
            else if (sluch.SchetSluchMain != null) newSchetSluch.SchetSluchMain = sluch.SchetSluchMain.GetTheSame(null);
            if (sluch.SchetSluchOnk != null)
            {
                // The oncology sub-record is copied with CopyOnkSluch, which receives the same
                // apartment and process so its steps join this one.
                newSchetSluch.SchetSluchOnk = CopyOnkSluch(mtrzap.Apartment, p, sluch.SchetSluchOnk);
            }
            // Referrals, consultations and extra diagnoses are deep-copied in full and each copy
            // is attached to the new case before its insert is queued.
            foreach (SCHET_USL_NAPR item in sluch.SchetUslNaprs)
            {
                var newSchetUslNapr = (SCHET_USL_NAPR)IXRARIX.Entities.Utils.CopyObject(item, new PathsCollection(Step.All), mtrzap.Apartment, 0, "IES.SCHET_USL_NAPR", false);
                newSchetUslNapr.SchetSluch = newSchetSluch;
                p.Add(KernelInsertProcess.Create(newSchetUslNapr));
            }
            foreach (SCHET_SLUCH_CONS item in sluch.SchetSluchConss)
            {
                var newSchetSluchCons = (SCHET_SLUCH_CONS)IXRARIX.Entities.Utils.CopyObject(item, new PathsCollection(Step.All), mtrzap.Apartment, 0, "IES.SCHET_SLUCH_CONS", false);
                newSchetSluchCons.SchetSluch = newSchetSluch;
                p.Add(KernelInsertProcess.Create(newSchetSluchCons));
            }
            foreach (SCHET_SLUCH_DS item in sluch.SchetSluchDss)
            {
                var newSchetSluchDs = (SCHET_SLUCH_DS)IXRARIX.Entities.Utils.CopyObject(item, new PathsCollection(Step.All), mtrzap.Apartment, 0, "IES.SCHET_SLUCH_DS", false);
                newSchetSluchDs.SchetSluch = newSchetSluch;
                p.Add(KernelInsertProcess.Create(newSchetSluchDs));
            }
            // Each sanction either becomes a new record attached to the new case (part payment) or
            // the existing record is re-pointed to the new case and completion and saved as an
            // update.
            foreach (SCHET_SLUCH_SANK item in sluch.SchetSluchSanks)
            {
                // adjust cost only if part paid; otherwise, we use the original SCHET_SLUCH_SANK record
                if (isPartPayment)
                {
                    var newSchetSluchSank = (SCHET_SLUCH_SANK)IXRARIX.Entities.Utils.CopyObject(item, new PathsCollection(Step.All), mtrzap.Apartment, 0, "IES.SCHET_SLUCH_SANK", false);
                    newSchetSluchSank.SchetSluch = newSchetSluch.GetTheSame();
                    newSchetSluchSank.SchetSluchAccomplished = newSchetSluch.SchetSluchAccomplished.GetTheSame();
                    p.Add(KernelInsertProcess.Create(newSchetSluchSank));
                }
                else
                {
                    var newSchetSluchSank = item.GetTheSame();
                    newSchetSluchSank.SchetSluchAccomplished = newSchetSluch.SchetSluchAccomplished.GetTheSame();
                    newSchetSluchSank.SchetSluch = newSchetSluch.GetTheSame();
                    p.Add(KernelUpdateProcess.Create(newSchetSluchSank));
                }
            }
            // Services are rebuilt field by field as OMS_SCHET_USL instead of copied; CODE_USL is
            // read as a string through the siaCODE_USL attribute path.
            foreach (SCHET_USL item in sluch.SchetUsls)
            {
                var schetUsl = (OMS_SCHET_USL)mtrzap.Apartment.GetInstance("IES.OMS_SCHET_USL", true);
                schetUsl.SchetSluch = newSchetSluch;
                schetUsl.CODE_USL.Value = item.GetAttributeAsString(new Path(SCHET_USL.siaCODE_USL));
                schetUsl.IDSERV.Value = item.IDSERV.Value;
                schetUsl.LPU.Value = item.LPU.Value;
                if (!item.DATE_IN.IsNull) schetUsl.DATE_IN.Value = item.DATE_IN.Value;
                if (!item.DATE_OUT.IsNull) schetUsl.DATE_OUT.Value = item.DATE_OUT.Value;
                schetUsl.DS.Value = item.DS.Value;
                if (!item.KOL_USL.IsNull) schetUsl.KOL_USL.Value = item.KOL_USL.Value;
                if (!item.TARIF.IsNull) schetUsl.TARIF.Value = item.TARIF.Value;
                if (!item.SUMV_USL.IsNull) schetUsl.SUMV_USL.Value = item.SUMV_USL.Value;
                schetUsl.COMENTU.Value = item.COMENTU.Value;
                schetUsl.USL.Value = item.USL.Value;
                schetUsl.VID_VME.Value = item.VID_VME.Value;
                schetUsl.PROFIL = item.PROFIL?.GetTheSame(null);
                schetUsl.PRVS = item.PRVS?.GetTheSame(null);
                schetUsl.PRVS2 = item.PRVS2?.GetTheSame(null);
                schetUsl.PRVS3 = item.PRVS3?.GetTheSame(null);
                schetUsl.Mkb = item.Mkb?.GetTheSame(null);
                if (!item.DET.IsNull) schetUsl.DET.Value = item.DET.Value;
                // Unlike the case and KSG, the service insert is queued only after all of its
                // fields are set.
                p.Add(KernelInsertProcess.Create(schetUsl));
            }
            // Expertise errors are moved, not copied: each existing item is linked to the new case
            // and saved with an update.
            foreach (MEDICAL_EXPERTISE_ERROR item in sluch.MedicalExpertiseErrors)
            {
                item.SchetSluch = newSchetSluch.GetTheSame();
                p.Add(KernelUpdateProcess.Create(item));
            }
            // Request subitems are moved the same way, keeping their identity while their
            // SchetSluch link changes to the new case.
            foreach (MEDICAL_REQUEST_SUBITEM item in sluch.MedicalRequestSubitems)
            {
                item.SchetSluch = newSchetSluch.GetTheSame();
                p.Add(KernelUpdateProcess.Create(item));
            }
            foreach (MEDICAL_ERROR item in sluch.MedicalErrors)
            {
                item.SchetSluch = newSchetSluch.GetTheSame();
                // Medical errors also receive the completion link, matching what the sanctions get
                // above.
                item.SchetSluchAccomplished = newSchetSluch.SchetSluchAccomplished.GetTheSame();
                p.Add(KernelUpdateProcess.Create(item));
            }
        }
        #endregion
    }
}
