/*
 * Turns one source case (OMS_SCHET_SLUCH) into a new MTR_SCHET_SLUCH record and queues that
 * record, with its dependent rows, on _processObj.mtr_schet_exp. The new record is created and
 * linked to its parent entry and an accomplished case first. Scalar and reference fields are then
 * taken from the source, followed by the optional KSG subtree, the nested referral, consultation,
 * diagnosis and sanction collections, and the services with their own children. Each child row is
 * relinked to the new parent before it is queued, so a parent always lands in the collection ahead
 * of its children. Passing a medical act changes three things: the two sums become zero, only that
 * act's sanctions are carried over, and those sanctions get extra fields and a MEDICAL_ACT_SANKS
 * link.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Entities.Expressions;
using RaldaVia.Expressions;
using RaldaVia.Expressions.Constants;
using RaldaVia.Expressions.Helpers;
using RaldaVia.Expressions.Properties;
using RaldaVia.Server;
using IXRARIX.Entities;
using IXRARIX.Entities.Holders;
using IESConsts = IXRARIX.Entities.Constants;
using RaldaVia.Application;
using System.Diagnostics;

namespace Billing.Accomplished
{
    internal partial class AccomplishedCaseMapper : ProcessCore.ProcessHandlerBase
    {
        /// <summary>
        /// Builds and queues the mapped case for one source case, or does nothing in the excluded
        /// case checked first. The optional __medical_act selects the per-act variant of the
        /// mapping, in which sums are zeroed and sanctions are filtered to that act.
        /// </summary>
        public static void BuildClaimCase(ProcessScope.Context _this, RaldaVia.Common.Process _processObj, IXRARIX.Entities.MTR_SCHET_OUT_ZAP __mtr_schet_out_zap,
            IXRARIX.Entities.OMS_SCHET_SLUCH __oms_schet_sluch, SCHET_SLUCH_ACCOMPLISHED __schet_sluch_accomplished, MEDICAL_ACT __medical_act = null)
        {
            // Counts rows reached from the case along the EMD_REQUEST…SCHET_SLUCH path. If any
            // exist and no medical act was passed, the method leaves without creating or queuing
            // anything. Such cases are therefore only mapped when a caller supplies the act.
            if (Sql.GetCount(_this, QueryHelper.SpecificForm(__oms_schet_sluch, 
                "EMD_REQUEST.EMD_REQUEST_AND_EMD.MEDICAL_ACT.BILLING_SERVICES.SURVEY.SCHET_SLUCH")) > 0 &&
                __medical_act == null)
            {
                return;
            }

            // Every child row created below points back to this instance, so it must exist before
            // any of them are built.
            MTR_SCHET_SLUCH __mtr_schet_sluch = (IXRARIX.Entities.MTR_SCHET_SLUCH)_CreateWithProcess(_this, "IES.MTR_SCHET_SLUCH", true);
            __mtr_schet_sluch.mtr_schet_out_zap = ResultModel.EntityCast.OrCast<IXRARIX.Entities.MTR_SCHET_OUT_ZAP>(__mtr_schet_out_zap, null);
            __mtr_schet_sluch.oms_schet_sluch = ResultModel.EntityCast.OrCast<IXRARIX.Entities.OMS_SCHET_SLUCH>(__oms_schet_sluch, null);
            // An accomplished case passed by the caller wins. Otherwise it is derived from the
            // source case's ID. Both sanction branches below read this link back from the new
            // record, so it has to be set before those loops run.
            if (__schet_sluch_accomplished != null)
            {
                __mtr_schet_sluch.schet_sluch_accomplished = ResultModel.EntityCast.OrCast<SCHET_SLUCH_ACCOMPLISHED>(__schet_sluch_accomplished, null);
            }
            else
            {
                __mtr_schet_sluch.schet_sluch_accomplished = RaldaVia.Entities.Expressions.Func.OMSSLUCH_TO_SCHET_SLUCH_PERFORMED(_this, _processObj, RaldaVia.Expressions.Entity.ID(__oms_schet_sluch), false);
            }
            // Queued as soon as its parent links are set and before any child row is added. This
            // keeps the parent ahead of its KSG, sanctions and services in mtr_schet_exp.
            _processObj.mtr_schet_exp.Add(RaldaVia.Expressions.Expressions.ToProcessEntityOrDefault(__mtr_schet_sluch));
            // Two field patterns follow. Fields copied without a guard (AGE, EKMP_USED, P_OTK,
            // P_PER, USL_OK, RSLT, ISHOD, TIP_OPL) get zero when the source is null. Guarded
            // fields are left unassigned when the source is null. For example, a null source AGE
            // becomes 0, while a null PODR leaves PODR untouched.
            __mtr_schet_sluch.AGE = Entity.OrDefault(__oms_schet_sluch.AGE, RaldaVia.Expressions.Constants.Int.Zero);
            // Reference fields keep null as null. Otherwise they are cast to the matching IXRARIX
            // entity type, with null as the cast fallback.
            __mtr_schet_sluch.V018_VMP_TYPE = __oms_schet_sluch.V018_VMP_TYPE == null ? null : ResultModel.EntityCast.OrCast<IXRARIX.Entities.V018_VMP_TYPE>(__oms_schet_sluch.V018_VMP_TYPE, null);
            __mtr_schet_sluch.V019_VMP_METHOD = __oms_schet_sluch.V019_VMP_METHOD == null ? null : ResultModel.EntityCast.OrCast<IXRARIX.Entities.V019_VMP_METHOD>(__oms_schet_sluch.V019_VMP_METHOD, null);
            __mtr_schet_sluch.V002_PROFILE = __oms_schet_sluch.V002_PROFILE == null ? null : ResultModel.EntityCast.OrCast<IXRARIX.Entities.V002_PROFILE>(__oms_schet_sluch.V002_PROFILE, null);
            __mtr_schet_sluch.V020_BED_PROFILE = __oms_schet_sluch.V020_BED_PROFILE == null ? null : ResultModel.EntityCast.OrCast<IXRARIX.Entities.V020_BED_PROFILE>(__oms_schet_sluch.V020_BED_PROFILE, null);
            // The null guard means a missing source date leaves DATE_IN unassigned instead of
            // writing the Minval fallback. DATE_OUT below follows the same rule.
            if (!RaldaVia.Expressions.Comparers._equ(__oms_schet_sluch.DATE_IN, null))
            {
                __mtr_schet_sluch.DATE_IN = Entity.OrDefault(__oms_schet_sluch.DATE_IN, RaldaVia.Expressions.Constants.DateTime.Minval);
            }
            __mtr_schet_sluch.V025_KPC = __oms_schet_sluch.V025_KPC == null ? null : ResultModel.EntityCast.OrCast<IXRARIX.Entities.V025_KPC>(__oms_schet_sluch.V025_KPC, null);
            // Evaluates OMS_SCHET.sipDISP on the bill reached through the case's act. Any non-null
            // result sets DISP to 1. A null result leaves DISP unassigned rather than setting it
            // to 0.
            if (Expr.Evaluate(RaldaVia.Entities.Expressions.Func.OMSSLUCH_TO_OMSSCHET_OMS_AKT(__oms_schet_sluch),
                new GEst.Expression.Path(new ExpressionCore.PathSegment[] { new EntityTypeLookup.EntityReference("IES.OMS_SCHET"), IXRARIX.Entities.OMS_SCHET.sipDISP })) != null)
            {
                __mtr_schet_sluch.DISP = 1;
            }
            if (!RaldaVia.Expressions.Comparers._equ(__oms_schet_sluch.ARENDA_PR, null))
            {
                __mtr_schet_sluch.ARENDA_PR = Entity.OrDefault(__oms_schet_sluch.ARENDA_PR, RaldaVia.Expressions.Constants.Int.Zero);
            }
            __mtr_schet_sluch.EKMP_USED = Entity.OrDefault(__oms_schet_sluch.EKMP_USED, RaldaVia.Expressions.Constants.Int.Zero);
            if (!RaldaVia.Expressions.Comparers._equ(__oms_schet_sluch.LPU_1, null))
            {
                __mtr_schet_sluch.LPU_1 = Entity.OrDefault(__oms_schet_sluch.LPU_1, RaldaVia.Expressions.Constants.Int.Zero);
            }
            if (!RaldaVia.Expressions.Comparers._equ(__oms_schet_sluch.PODR, null))
            {
                __mtr_schet_sluch.PODR = Entity.OrDefault(__oms_schet_sluch.PODR, RaldaVia.Expressions.Constants.Int.Zero);
            }
            if (!RaldaVia.Expressions.Comparers._equ(__oms_schet_sluch.P_CEL, null))
            {
                __mtr_schet_sluch.P_CEL = Entity.OrDefault(__oms_schet_sluch.P_CEL, RaldaVia.Expressions.Constants.Int.Zero);
            }
            __mtr_schet_sluch.P_OTK = Entity.OrDefault(__oms_schet_sluch.P_OTK, RaldaVia.Expressions.Constants.Int.Zero);
            __mtr_schet_sluch.P_PER = Entity.OrDefault(__oms_schet_sluch.P_PER, RaldaVia.Expressions.Constants.Int.Zero);
            __mtr_schet_sluch.USL_OK = Entity.OrDefault(__oms_schet_sluch.USL_OK, RaldaVia.Expressions.Constants.Int.Zero);
            if (!RaldaVia.Expressions.Comparers._equ(__oms_schet_sluch.DATE_OUT, null))
            {
                __mtr_schet_sluch.DATE_OUT = Entity.OrDefault(__oms_schet_sluch.DATE_OUT, RaldaVia.Expressions.Constants.DateTime.Minval);
            }
            __mtr_schet_sluch.RSLT = Entity.OrDefault(__oms_schet_sluch.RSLT, RaldaVia.Expressions.Constants.Int.Zero);
            __mtr_schet_sluch.ISHOD = Entity.OrDefault(__oms_schet_sluch.ISHOD, RaldaVia.Expressions.Constants.Int.Zero);
            if (!RaldaVia.Expressions.Comparers._equ(__oms_schet_sluch.PRVS, null))
            {
                __mtr_schet_sluch.PRVS = Entity.OrDefault(__oms_schet_sluch.PRVS, RaldaVia.Expressions.Constants.Int.Zero);
            }
            __mtr_schet_sluch.V004_SPECIALITY = __oms_schet_sluch.V004_SPECIALITY == null ? null : ResultModel.EntityCast.OrCast<IXRARIX.Entities.V004_SPECIALITY>(__oms_schet_sluch.V004_SPECIALITY, null);
            __mtr_schet_sluch.V015_MEDSPEC = __oms_schet_sluch.V015_MEDSPEC == null ? null : ResultModel.EntityCast.OrCast<IXRARIX.Entities.V015_MEDSPEC>(__oms_schet_sluch.V015_MEDSPEC, null);
            __mtr_schet_sluch.V021_MED_SPEC = __oms_schet_sluch.V021_MED_SPEC == null ? null : ResultModel.EntityCast.OrCast<IXRARIX.Entities.V021_MED_SPEC>(__oms_schet_sluch.V021_MED_SPEC, null);
            if (!RaldaVia.Expressions.Comparers._equ(__oms_schet_sluch.IDDOKT, null))
            {
                // Same guard pattern as the integer fields, but for a string, with an empty string
                // as the fallback.
                __mtr_schet_sluch.IDDOKT = Entity.OrDefault(__oms_schet_sluch.IDDOKT, RaldaVia.Expressions.Constants.Str.Empty);
            }
            if (!RaldaVia.Expressions.Comparers._equ(__oms_schet_sluch.ED_COL, null))
            {
                __mtr_schet_sluch.ED_COL = Entity.OrDefault(__oms_schet_sluch.ED_COL, RaldaVia.Expressions.Constants.Decimal.Zero);
            }
            if (!RaldaVia.Expressions.Comparers._equ(__oms_schet_sluch.TARIF, null))
            {
                __mtr_schet_sluch.TARIF = Entity.OrDefault(__oms_schet_sluch.TARIF, RaldaVia.Expressions.Constants.Decimal.Zero);
            }
            // The medical-act variant forces SUMV to zero, but only when the source value is
            // non-null. A null source leaves SUMV unassigned in both variants. For example, a
            // source of 1500 gives 0 with an act and 1500 without one.
            if (!RaldaVia.Expressions.Comparers._equ(__oms_schet_sluch.SUMV, null))
            {
                if (__medical_act != null)
                {
                    __mtr_schet_sluch.SUMV = RaldaVia.Expressions.Constants.Decimal.Zero;
                }
                else
                {
                    __mtr_schet_sluch.SUMV = Entity.OrDefault(__oms_schet_sluch.SUMV, RaldaVia.Expressions.Constants.Decimal.Zero);
                }
            }
            if (!RaldaVia.Expressions.Comparers._equ(__oms_schet_sluch.OPLATA, null))
            {
                __mtr_schet_sluch.OPLATA = Entity.OrDefault(__oms_schet_sluch.OPLATA, RaldaVia.Expressions.Constants.Decimal.Zero);
            }
            if (!RaldaVia.Expressions.Comparers._equ(__oms_schet_sluch.SUM_IZ, null))
            {
                __mtr_schet_sluch.SUM_IZ = Entity.OrDefault(__oms_schet_sluch.SUM_IZ, RaldaVia.Expressions.Constants.Decimal.Zero);
            }
            __mtr_schet_sluch.TIP_OPL = Entity.OrDefault(__oms_schet_sluch.TIP_OPL, RaldaVia.Expressions.Constants.Int.Zero);
            __mtr_schet_sluch.V027_C_ZAB = __oms_schet_sluch.V027_C_ZAB == null ? null : ResultModel.EntityCast.OrCast<IXRARIX.Entities.V027_C_ZAB>(__oms_schet_sluch.V027_C_ZAB, null);
            if (!RaldaVia.Expressions.Comparers._equ(__oms_schet_sluch.PROFIL_K, null))
            {
                __mtr_schet_sluch.PROFIL_K = Entity.OrDefault(__oms_schet_sluch.PROFIL_K, RaldaVia.Expressions.Constants.Int.Zero);
            }
            // The KSG subtree is built only when the source case has a KSG. Each field read below
            // calls KSG() again rather than holding the result in a local.
            if (Comparers._nequ(__oms_schet_sluch.KSG(), null))
            {
                // The new KSG is linked to the new record and queued before its own fields are
                // filled and before its KSLP and KSG_CRIT rows are added.
                IXRARIX.Entities.KSG __ksg = (IXRARIX.Entities.KSG)_CreateWithProcess(_this, "IES.KSG", true);
                __ksg.mtr_schet_sluch = ResultModel.EntityCast.OrCast<IXRARIX.Entities.MTR_SCHET_SLUCH>(__mtr_schet_sluch, null);
                _processObj.mtr_schet_exp.Add(RaldaVia.Expressions.Expressions.ToProcessEntityOrDefault( __ksg));
                if (!RaldaVia.Expressions.Comparers._equ(__oms_schet_sluch.KSG().SL_K, null))
                {
                    __ksg.SL_K = Entity.OrDefault(__oms_schet_sluch.KSG().SL_K, RaldaVia.Expressions.Constants.Int.Zero);
                }
                if (!RaldaVia.Expressions.Comparers._equ(__oms_schet_sluch.KSG().REFREASON, null))
                {
                    __ksg.REFREASON = Entity.OrDefault(__oms_schet_sluch.KSG().REFREASON, RaldaVia.Expressions.Constants.Int.Zero);
                }
                if (!RaldaVia.Expressions.Comparers._equ(__oms_schet_sluch.KSG().IT_SL, null))
                {
                    __ksg.IT_SL = Entity.OrDefault(__oms_schet_sluch.KSG().IT_SL, RaldaVia.Expressions.Constants.Float.Zero);
                }
                __ksg.V026_KPG = __oms_schet_sluch.KSG().V026_KPG == null ? null : ResultModel.EntityCast.OrCast<IXRARIX.Entities.V026_KPG>(__oms_schet_sluch.KSG().V026_KPG, null);
                if (!RaldaVia.Expressions.Comparers._equ(__oms_schet_sluch.KSG().N_KPG, null))
                {
                    __ksg.N_KPG = Entity.OrDefault(
                        __oms_schet_sluch.KSG().N_KPG, RaldaVia.Expressions.Constants.Decimal.Zero);
                }
                if (!RaldaVia.Expressions.Comparers._equ(__oms_schet_sluch.KSG().KOEF_Z, null))
                {
                    __ksg.KOEF_Z = Entity.OrDefault(__oms_schet_sluch.KSG().KOEF_Z, RaldaVia.Expressions.Constants.Decimal.Zero);
                }
                if (!RaldaVia.Expressions.Comparers._equ(__oms_schet_sluch.KSG().KOEF_UP, null))
                {
                    __ksg.KOEF_UP = Entity.OrDefault(__oms_schet_sluch.KSG().KOEF_UP, RaldaVia.Expressions.Constants.Decimal.Zero);
                }
                if (!RaldaVia.Expressions.Comparers._equ(__oms_schet_sluch.KSG().BZTSZ, null))
                {
                    __ksg.BZTSZ = Entity.OrDefault(__oms_schet_sluch.KSG().BZTSZ, RaldaVia.Expressions.Constants.Decimal.Zero);
                }
                if (!RaldaVia.Expressions.Comparers._equ(__oms_schet_sluch.KSG().KOEF_D, null))
                {
                    __ksg.KOEF_D = Entity.OrDefault(__oms_schet_sluch.KSG().KOEF_D, RaldaVia.Expressions.Constants.Decimal.Zero);
                }
                // Both V024_CRIT and V024_DOPKR are cast to the same V024_DOP_KR type.
                __ksg.V024_CRIT = __oms_schet_sluch.KSG().V024_CRIT == null ? null : ResultModel.EntityCast.OrCast<IXRARIX.Entities.V024_DOP_KR>(__oms_schet_sluch.KSG().V024_CRIT, null);
                __ksg.V024_DOPKR = __oms_schet_sluch.KSG().V024_DOPKR == null ? null : ResultModel.EntityCast.OrCast<IXRARIX.Entities.V024_DOP_KR>(__oms_schet_sluch.KSG().V024_DOPKR, null);
                if (!RaldaVia.Expressions.Comparers._equ(__oms_schet_sluch.KSG().SL_KOEF, null))
                {
                    __ksg.SL_KOEF = Entity.OrDefault(__oms_schet_sluch.KSG().SL_KOEF, RaldaVia.Expressions.Constants.Float.Zero);
                }
                if (!RaldaVia.Expressions.Comparers._equ(__oms_schet_sluch.KSG().CONS_SUM, null))
                {
                    __ksg.CONS_SUM = Entity.OrDefault(__oms_schet_sluch.KSG().CONS_SUM, RaldaVia.Expressions.Constants.Decimal.Zero);
                }
                // Each KSLP row of the source KSG is turned into an IES.KSLP entity through Inhgt
                // with the full attribute list. Its ksg link is then pointed at the new KSG, so it
                // is no longer tied to the source one.
                foreach (IXRARIX.Entities.KSLP __kslp in RaldaVia.Entities.Expressions.Func.KSG_TO_KSLP(__oms_schet_sluch.KSG()))
                {
                    IXRARIX.Entities.KSLP __kslp_l = (IXRARIX.Entities.KSLP)Expr.Inhgt(__kslp, new AttributeList(ExpressionRoot.PathSegment.All), _this, 0, "IES.KSLP", false);
                    __kslp_l.ksg = __ksg;
                    _processObj.mtr_schet_exp.Add(RaldaVia.Expressions.Expressions.ToProcessEntityOrDefault(__kslp_l));
                }
                // KSG_CRIT rows follow the same pattern: they are produced from the source KSG,
                // relinked to the new KSG, then queued.
                foreach (IXRARIX.Entities.KSG_CRIT __ksg_crit in RaldaVia.Entities.Expressions.Func.KSG_TO_KSGCRIT(__oms_schet_sluch.KSG()))
                {
                    IXRARIX.Entities.KSG_CRIT __ksg_crit_l = (IXRARIX.Entities.KSG_CRIT)Expr.Inhgt(__ksg_crit, new AttributeList(ExpressionRoot.PathSegment.All), _this, 0, "IES.KSG_CRIT", false);
                    __ksg_crit_l.ksg = __ksg;
                    _processObj.mtr_schet_exp.Add(RaldaVia.Expressions.Expressions.ToProcessEntityOrDefault(__ksg_crit_l));
                }
            }
            // SUMP uses the same rule as SUMV. With a medical act it is zero; without one it is
            // the source value. A null source leaves it unassigned either way.
            if (!RaldaVia.Expressions.Comparers._equ(__oms_schet_sluch.SUMP, null))
            {
                if (__medical_act != null)
                {
                    __mtr_schet_sluch.SUMP = RaldaVia.Expressions.Constants.Decimal.Zero;
                }
                else
                {
                    __mtr_schet_sluch.SUMP = Entity.OrDefault(__oms_schet_sluch.SUMP, RaldaVia.Expressions.Constants.Decimal.Zero);
                }
            }
            if (!RaldaVia.Expressions.Comparers._equ(__oms_schet_sluch.BZTSZ_ALL, null))
            {
                __mtr_schet_sluch.BZTSZ_ALL = Entity.OrDefault(__oms_schet_sluch.BZTSZ_ALL, RaldaVia.Expressions.Constants.Decimal.Zero);
            }
            if (!RaldaVia.Expressions.Comparers._equ(__oms_schet_sluch.SLUCH_CASE, null))
            {
                __mtr_schet_sluch.SLUCH_CASE = Entity.OrDefault(__oms_schet_sluch.SLUCH_CASE, RaldaVia.Expressions.Constants.Decimal.Zero);
            }
            if (!RaldaVia.Expressions.Comparers._equ(__oms_schet_sluch.P_TARIF, null))
            {
                __mtr_schet_sluch.P_TARIF = Entity.OrDefault(__oms_schet_sluch.P_TARIF, RaldaVia.Expressions.Constants.Decimal.Zero);
            }
            if (!RaldaVia.Expressions.Comparers._equ(__oms_schet_sluch.P_PREJ, null))
            {
                __mtr_schet_sluch.P_PREJ = Entity.OrDefault(__oms_schet_sluch.P_PREJ, RaldaVia.Expressions.Constants.Decimal.Zero);
            }
            // CASE_DETAILS is built through COPY_CASE_DETAILS only when the source has details.
            // Otherwise the new record's CASE_DETAILS stays unassigned.
            if (__oms_schet_sluch.CASE_DETAILS != null)
            {
                __mtr_schet_sluch.CASE_DETAILS = RaldaVia.Entities.Expressions.Func.COPY_CASE_DETAILS(_this, _processObj, __oms_schet_sluch.CASE_DETAILS);
            }
            // Referral rows are produced with Inhgt, relinked to the new record, and queued. The
            // consultation and diagnosis loops below do the same, changing only the
            // mtr_schet_sluch link.
            foreach (SCHET_USL_NAPR __schet_usl_napr in __oms_schet_sluch.SCHET_USL_NAPR)
            {
                SCHET_USL_NAPR __schet_usl_napr_l = (SCHET_USL_NAPR)Expr.Inhgt(__schet_usl_napr, new AttributeList(ExpressionRoot.PathSegment.All), _this, 0, "IES.SCHET_USL_NAPR", false);
                __schet_usl_napr_l.mtr_schet_sluch = __mtr_schet_sluch;
                _processObj.mtr_schet_exp.Add(RaldaVia.Expressions.Expressions.ToProcessEntityOrDefault(__schet_usl_napr_l));
            }
            foreach (SCHET_SLUCH_CONS __schet_sluch_cons in __oms_schet_sluch.SCHET_SLUCH_CONS)
            {
                SCHET_SLUCH_CONS __schet_sluch_cons_l = (SCHET_SLUCH_CONS)Expr.Inhgt(__schet_sluch_cons, new AttributeList(ExpressionRoot.PathSegment.All), _this, 0, "IES.SCHET_SLUCH_CONS", false);
                __schet_sluch_cons_l.mtr_schet_sluch = __mtr_schet_sluch;
                _processObj.mtr_schet_exp.Add(RaldaVia.Expressions.Expressions.ToProcessEntityOrDefault(__schet_sluch_cons_l));
            }
            foreach (SCHET_SLUCH_DS __schet_sluch_ds in __oms_schet_sluch.SCHET_SLUCH_DS)
            {
                SCHET_SLUCH_DS __schet_sluch_ds_l = (SCHET_SLUCH_DS)Expr.Inhgt(__schet_sluch_ds, new AttributeList(ExpressionRoot.PathSegment.All), _this, 0, "IES.SCHET_SLUCH_DS", false);
                __schet_sluch_ds_l.mtr_schet_sluch = __mtr_schet_sluch;
                _processObj.mtr_schet_exp.Add(RaldaVia.Expressions.Expressions.ToProcessEntityOrDefault(__schet_sluch_ds_l));
            }
            // Without a medical act, every source sanction is carried over. With one, a sanction
            // is kept only when its mapped MEDICAL_ACT_SANKS points to that same act. If the
            // mapping returns null, the ?. operator passes null into the comparison against the
            // given act.
            foreach (SCHET_SLUCH_SANK __schet_sluch_sank in __oms_schet_sluch.SCHET_SLUCH_SANK)
            {
                if (__medical_act != null)
                {
                    MEDICAL_ACT_SANKS __medical_act_sanks = RaldaVia.Entities.Expressions.Func.SCHET_SLUCH_SANK_TO_MEDICAL_ACT_SANKS(__schet_sluch_sank);
                    if (!RaldaVia.Expressions.Comparers._equ(__medical_act, __medical_act_sanks?.MEDICAL_ACT))
                    {
                        continue;
                    }
                }
                SCHET_SLUCH_SANK __schet_sluch_sank_l = (SCHET_SLUCH_SANK)Expr.Inhgt(__schet_sluch_sank, new AttributeList(ExpressionRoot.PathSegment.All), _this, 0, "IES.SCHET_SLUCH_SANK", false);
                __schet_sluch_sank_l.mtr_schet_sluch = __mtr_schet_sluch;
                // The accomplished link is set from the accomplished case chosen at the top, as
                // held on the new record. This keeps every copied sanction pointing at the same
                // accomplished case as the record it was attached to just above.
                __schet_sluch_sank_l.schet_sluch_accomplished = ResultModel.EntityCast.OrCast<SCHET_SLUCH_ACCOMPLISHED>(__mtr_schet_sluch.schet_sluch_accomplished, null);
                // Per-act adjustments. The control type is replaced only when the act has both
                // MONITORING and CONTROLLING_TYPE; otherwise the value produced by Inhgt stays. A
                // new MEDICAL_ACT_SANKS row is linked to the act and to this sanction in both
                // directions. SANK_IT is set to 7, SEVEREREJECT and B_DIAG come from the act's
                // results with empty-string fallbacks, and ISNEW_VIDASIST is cleared.
                if (__medical_act != null)
                {
                    if (__medical_act.MONITORING != null && __medical_act.MONITORING.CONTROLLING_TYPE != null)
                    {
                        __schet_sluch_sank_l.F006_CONTROL_TYPE = (IXRARIX.Entities.F006_CONTROL_TYPE)Entity.GetByKey("IES.F006_CONTROL_TYPE",
                            Entity.OrDefault(__medical_act.MONITORING.CONTROLLING_TYPE.NEWID, RaldaVia.Expressions.Constants.Int.Zero));
                    }
                    // The new link row is built from the ORG of the freshly produced sanction, not
                    // from the source sanction.
                    MEDICAL_ACT_SANKS __medical_act_sank_l = VisitMedicalActInstrSanks(true, Entity.ORG(__schet_sluch_sank_l));
                    __medical_act_sank_l.MEDICAL_ACT = ResultModel.EntityCast.OrCast<MEDICAL_ACT>(__medical_act, null);
                    __medical_act_sank_l.SCHET_SLUCH_SANK = ResultModel.EntityCast.OrCast<SCHET_SLUCH_SANK>(__schet_sluch_sank_l, null);
                    __schet_sluch_sank_l.SANK_IT = 7;
                    __schet_sluch_sank_l.SEVEREREJECT = Entity.OrDefault(__medical_act.RESEARCH_RESULT, RaldaVia.Expressions.Constants.Str.Empty);
                    __schet_sluch_sank_l.B_DIAG = Entity.OrDefault(__medical_act.CONSULTATION_RESULT, RaldaVia.Expressions.Constants.Str.Empty);
                    __schet_sluch_sank_l.MEDICAL_ACT_SANKS = __medical_act_sank_l;
                    __schet_sluch_sank_l.ISNEW_VIDASIST = null;
                }
                // The sanction is queued before its expert rows. Those rows are read from the
                // source sanction and relinked to the new one, so every one of them is carried
                // over even when per-act fields were changed above.
                _processObj.mtr_schet_exp.Add(RaldaVia.Expressions.Expressions.ToProcessEntityOrDefault(__schet_sluch_sank_l));
                foreach (IXRARIX.Entities.SCHET_SLUCH_SANK_EXP __schet_sluch_sank_exp in __schet_sluch_sank.SCHET_SLUCH_SANK_EXP)
                {
                    IXRARIX.Entities.SCHET_SLUCH_SANK_EXP __schet_sluch_sank_exp_l = (IXRARIX.Entities.SCHET_SLUCH_SANK_EXP)Expr.Inhgt(__schet_sluch_sank_exp, new AttributeList(ExpressionRoot.PathSegment.All), _this, 0, "IES.SCHET_SLUCH_SANK_EXP", false);
                    __schet_sluch_sank_exp_l.schet_sluch_sank = __schet_sluch_sank_l;
                    _processObj.mtr_schet_exp.Add(RaldaVia.Expressions.Expressions.ToProcessEntityOrDefault(__schet_sluch_sank_exp_l));
                }
            }
            // Each source service row becomes an IES.MTR_SCHET_USL entity, so the entity type
            // changes here. It is linked to the new record and queued before its MR_USL_N and
            // medical-device rows. Those rows are read from the source service and relinked to the
            // new service.
            foreach (IXRARIX.Entities.SCHET_USL __schet_usl_l in RaldaVia.Entities.Expressions.Func.OMSSLUCH_TO_SCHET_USLS(__oms_schet_sluch))
            {
                IXRARIX.Entities.MTR_SCHET_USL __mtr_schet_usl_l = (IXRARIX.Entities.MTR_SCHET_USL)Expr.Inhgt(__schet_usl_l, new AttributeList(ExpressionRoot.PathSegment.All), _this, 0, "IES.MTR_SCHET_USL", false);
                __mtr_schet_usl_l.mtr_schet_sluch = __mtr_schet_sluch;
                _processObj.mtr_schet_exp.Add(RaldaVia.Expressions.Expressions.ToProcessEntityOrDefault(__mtr_schet_usl_l));
                foreach (IXRARIX.Entities.MR_USL_N __mr_usl_n in RaldaVia.Entities.Expressions.Func.SCHET_USL_TO_MR_USL_NS(__schet_usl_l))
                {
                    IXRARIX.Entities.MR_USL_N __mr_usl_n_l = (IXRARIX.Entities.MR_USL_N)Expr.Inhgt(__mr_usl_n, new AttributeList(ExpressionRoot.PathSegment.All), _this, 0, "IES.MR_USL_N", false);
                    __mr_usl_n_l.mtr_schet_usl = __mtr_schet_usl_l;
                    _processObj.mtr_schet_exp.Add(RaldaVia.Expressions.Expressions.ToProcessEntityOrDefault(__mr_usl_n_l));
                }
                foreach (IXRARIX.Entities.SCHET_USL_MED_DEV __schet_usl_med_dev in RaldaVia.Entities.Expressions.Func.SCHET_USL_TO_SCHET_USL_MED_DEVS(__schet_usl_l))
                {
                    IXRARIX.Entities.SCHET_USL_MED_DEV __schet_usl_med_dev_l = (IXRARIX.Entities.SCHET_USL_MED_DEV)Expr.Inhgt(__schet_usl_med_dev, new AttributeList(ExpressionRoot.PathSegment.All), _this, 0, "IES.SCHET_USL_MED_DEV", false);
                    __schet_usl_med_dev_l.mtr_schet_usl = __mtr_schet_usl_l;
                    _processObj.mtr_schet_exp.Add(RaldaVia.Expressions.Expressions.ToProcessEntityOrDefault(__schet_usl_med_dev_l));
                }
            }
            // A sanction is generated only when the case has an act, that act's time is non-null,
            // and the time is below zero. For example, a time of -1 proceeds, while 0 or null
            // skips this block. OMSSLUCH_TO_OMS_AKT is called again for each of the three checks
            // and for the error lookup below.
            if (!Comparers._equ(RaldaVia.Entities.Expressions.Func.OMSSLUCH_TO_OMS_AKT(__oms_schet_sluch), null) &&
                !Comparers._equ(RaldaVia.Entities.Expressions.Func.OMS_AKT_TO_TIME(RaldaVia.Entities.Expressions.Func.OMSSLUCH_TO_OMS_AKT(__oms_schet_sluch)), null)
                && Comparers._lss(Entity.OrDefault(RaldaVia.Entities.Expressions.Func.OMS_AKT_TO_TIME(RaldaVia.Entities.Expressions.Func.OMSSLUCH_TO_OMS_AKT(__oms_schet_sluch)), RaldaVia.Expressions.Constants.Decimal.Zero), decimal.Zero))
            {
                // Takes the first of the act's item errors that HasErrorItem accepts. If none is
                // accepted, no sanction is generated.
                ACT_ITEM_ERROR __act_item_error_l = Enumerable.FirstOrDefault(
                    RaldaVia.Entities.Expressions.Func.OMS_AKT_TO_ACT_ITEM_ERRORS(
                        RaldaVia.Entities.Expressions.Func.OMSSLUCH_TO_OMS_AKT(__oms_schet_sluch)).Cast<IXRARIX.Entities.ACT_ITEM_ERROR>(),
                        HasErrorItem);
                if (__act_item_error_l != null)
                {
                    // Created with Entity.Create rather than _CreateWithProcess. It is linked to
                    // the same accomplished case and new record as the carried-over sanctions.
                    // F002_ID is zero, the deny reason is derived from the error's refusal
                    // comment, and the control type is looked up through F006Holder with the value
                    // 1. SANK_IT is set to 1. The row is added in both the per-act and default
                    // variants.
                    SCHET_SLUCH_SANK __schet_sluch_sank_l = (SCHET_SLUCH_SANK)Entity.Create("IES.SCHET_SLUCH_SANK", true);
                    __schet_sluch_sank_l.schet_sluch_accomplished = ResultModel.EntityCast.OrCast<SCHET_SLUCH_ACCOMPLISHED>(__mtr_schet_sluch.schet_sluch_accomplished, null);
                    __schet_sluch_sank_l.mtr_schet_sluch = __mtr_schet_sluch;
                    __schet_sluch_sank_l.F002_ID = 0M;
                    __schet_sluch_sank_l.F014_DENY_REASON = ResultModel.EntityCast.OrCast<IXRARIX.Entities.F014_DENY_REASON>(
                        RaldaVia.Entities.Expressions.Func.REFUSAL_COMMENT_TO_F014_DENY_REASON(
                            RaldaVia.Entities.Expressions.Func.ACT_ITEM_ERROR_TO_REFUSAL_COMMENT(__act_item_error_l)), null);
                    __schet_sluch_sank_l.F006_CONTROL_TYPE = RaldaVia.CustomFunctions.F006CONTROL_TYPE(
                        IXRARIX.Entities.Holders.F006Holder.CurrentHolder, 1);
                    __schet_sluch_sank_l.SANK_IT = 1;
                    _processObj.mtr_schet_exp.Add(RaldaVia.Expressions.Expressions.ToProcessEntityOrDefault(__schet_sluch_sank_l));
                }
            }
        }
    }
}
