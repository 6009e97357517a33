/*
 * Builds one claim case from a source case. The new MTR_SCHET_SLUCH row is created under the given
 * record and tied to an accomplished case. Scalar fields are copied onto it, and the source's
 * child rows (KSG with its coefficients, referrals, consultations, diagnoses, sanctions, services
 * and their sub-rows) are cloned and reparented to the new objects. Each created row's OBJECTID is
 * passed to process.transferRow right after it is linked. A final step may add one more sanction
 * built from the source's act item error.
 */
using System;
using System.Linq;
using GEst.Expression;
using RaldaVia.Expressions;
using RaldaVia.Entities;
using IXRARIX.Entities;
using RaldaVia.Common;
using RaldaVia.Tools;
using RaldaVia.Server;
using BillingServices;

namespace MedicalBilling
{
    internal partial class AccomplishedCaseCopier : ValidationCore.ProcessBase
    {
        /// <summary>
        /// ssz becomes the new case's parent record and _s the source that is copied. ss, if not
        /// null, is used as the accomplished case; otherwise one is looked up from _s.
        /// </summary>
        public static void BuildClaimCase(ImportContext context, Process process, MTR_SCHET_OUT_ZAP ssz, OMS_SCHET_SLUCH _s, SCHET_SLUCH_ACCOMPLISHED ss)
        {
            // The cast value decides whether anything happens: for 0 or a negative value the copy
            // proceeds, while 1 or more returns at once and creates no rows.
            if ((int)_s.intSCHET_USL_N > 0) return;
            MTR_SCHET_SLUCH _m = (MTR_SCHET_SLUCH)context.AddNewEntity("IES.MTR_SCHET_SLUCH", true);
            _m.MTR_SCHET_OUT_ZAP = ssz;
            _m.MTR_SCHET_TMP = _s;
            // When ss is null, the accomplished case comes from GetSCHET_SLUCH_ACCOMPLISHED,
            // called with the source's own accomplished case and false.
            if (ss != null)
                _m.SCHET_SLUCH_ACCOMPLISHED = ss;
            else
                _m.SCHET_SLUCH_ACCOMPLISHED = SCHET_SLUCH_ACCOMPLISHED.GetSCHET_SLUCH_ACCOMPLISHED(context, process, _s.SCHET_SLUCH_ACCOMPLISHED, false);

            // transferRow is called once the row exists and its links are set, before any field
            // below is copied.
            process.transferRow(_m.OBJECTID);
            _m.NHISTORY = _s.NHISTORY;
            _m.V018_VMP_TYPE = _s.V018_VMP_TYPE;
            _m.V019_VMP_METHOD = _s.V019_VMP_METHOD;
            _m.V002_PROFILE = _s.V002_PROFILE;
            _m.V020_BED_PROFILE = _s.V020_BED_PROFILE;
            // Null-guarded copies leave the target's current value when the source is null.
            // Unguarded ones, such as the next line, always overwrite, even with null.
            if (_s.SI_USLOVIE != null)
                _m.SI_USLOVIE = _s.SI_USLOVIE;
            _m.V025_KPC = _s.V025_KPC;
            // SI_SCHETEMP_1 is set to 1 only when the bill reached through _s.NEXT.SCHET yields a
            // non-null item for the OMS_SCHET.sipDISP path. Otherwise it is left untouched.
            if (StorageService.ItemFirstOrDefault(_s.NEXT.SCHET, new Path(new PathSegment[] { new EntityPathSegment("IES.OMS_SCHET"), OMS_SCHET.sipDISP })) != null)
                _m.SI_SCHETEMP_1 = 1;
            if (_s.DATE_1 != null)
                _m.DATE_1 = _s.DATE_1;
            _m._SOE_ = _s._SOE_;
            if (_s.DATE_2 != null)
                _m.DATE_2 = _s.DATE_2;
            if (_s.NPR_DATE != null)
                _m.NPR_DATE = _s.NPR_DATE;
            if (_s.DET != null)
                _m.DET = _s.DET;
            _m.USL_OK = _s.USL_OK;
            _m.SI_SCHETEMP_35 = _s.SI_SCHETEMP_35;
            _m.METOD_HMP = _s.METOD_HMP;
            if (_s.P_PER != null)
                _m.P_PER = _s.P_PER;
            _m.DOCTOR_SNILS = _s.DOCTOR_SNILS;
            _m.P_CEL = _s.P_CEL;
            if (_s.KD != null)
                _m.KD = _s.KD;
            _m.V004_SPECIALITY = _s.V004_SPECIALITY;
            _m.V015_MEDSPEC = _s.V015_MEDSPEC;
            _m.V021_MED_SPEC = _s.V021_MED_SPEC;
            // IsNullOrEmpty means an empty OTD string is also skipped, not only null.
            if (!string.IsNullOrEmpty(_s.OTD))
                _m.OTD = _s.OTD;
            if (_s.ED_COL != null)
                _m.ED_COL = _s.ED_COL;
            if (_s.TARIF != null)
                _m.TARIF = _s.TARIF;
            if (_s.SUM_M != null)
                _m.SUM_M = _s.SUM_M;
            if (_s.P_OTK != null)
                _m.P_OTK = _s.P_OTK;
            if (_s.SUMP != null)
                _m.SUMP = _s.SUMP;
            _m.IDSP = _s.IDSP;
            _m.V027_C_ZAB = _s.V027_C_ZAB;
            if (_s.IDDOKT != null)
                _m.IDDOKT = _s.IDDOKT;
            // The KSG block runs only when the source has a KSG service. The new KSG row is linked
            // to the new case before transferRow is called.
            if (_s.SCHET_SLUCH_KSGBaseService != null)
            {
                var sk = (KSG)context.AddNewEntity("IES.KSG", true);

                sk.MTR_SCHET_SLUCH = _m;
                process.transferRow(sk.OBJECTID);

                if (!string.IsNullOrEmpty(_s.SCHET_SLUCH_KSGBaseService.N_KSG))
                    sk.N_KSG = _s.SCHET_SLUCH_KSGBaseService.N_KSG;

                if (_s.SCHET_SLUCH_KSGBaseService.VER_KSG != null)
                    sk.VER_KSG = _s.SCHET_SLUCH_KSGBaseService.VER_KSG;

                if (_s.SCHET_SLUCH_KSGBaseService.N_KPG != null)
                    sk.N_KPG = _s.SCHET_SLUCH_KSGBaseService.N_KPG;

                sk.V026_KPG = _s.SCHET_SLUCH_KSGBaseService.V026_KPG;

                if (_s.SCHET_SLUCH_KSGBaseService.KOEF_Z != null)
                    sk.KOEF_Z = _s.SCHET_SLUCH_KSGBaseService.KOEF_Z;
                if (_s.SCHET_SLUCH_KSGBaseService.KOEF_UP != null)
                    sk.KOEF_UP = _s.SCHET_SLUCH_KSGBaseService.KOEF_UP;
                if (_s.SCHET_SLUCH_KSGBaseService.BZTSZ != null)
                    sk.BZTSZ = _s.SCHET_SLUCH_KSGBaseService.BZTSZ;
                if (_s.SCHET_SLUCH_KSGBaseService.KOEF_D_ZP != null)
                    sk.KOEF_D_ZP = _s.SCHET_SLUCH_KSGBaseService.KOEF_D_ZP;
                if (_s.SCHET_SLUCH_KSGBaseService.KOEF_U != null)
                    sk.KOEF_U = _s.SCHET_SLUCH_KSGBaseService.KOEF_U;

                // The source names differ here: DKK1 goes to S_KOEF and DKK2 to S_KOEF1, both
                // copied without a null check.
                sk.S_KOEF = _s.SCHET_SLUCH_KSGBaseService.DKK1;
                sk.S_KOEF1 = _s.SCHET_SLUCH_KSGBaseService.DKK2;

                if (_s.SCHET_SLUCH_KSGBaseService.KSG_PG != null)
                    sk.KSG_PG = _s.SCHET_SLUCH_KSGBaseService.KSG_PG;

                if (_s.SCHET_SLUCH_KSGBaseService.CRIT != null)
                    sk.CRIT = _s.SCHET_SLUCH_KSGBaseService.CRIT;

                // Each KSLP is synchronized with all columns into a new IES.KSLP row, then pointed
                // at the new KSG instead of its original parent.
                foreach (KSLP SLK in _s.SCHET_SLUCH_KSGBaseService.SL_K)
                {
                    var ks = (KSLP)SLK.SynchronizeEntity(new ColumnSet(FieldReference.All), context, 0, "IES.KSLP", false);
                    ks.KSG_KPG = sk;
                    process.transferRow(ks.OBJECTID);
                }

                foreach (KSG_CRIT SL_KOEF in _s.SCHET_SLUCH_KSGBaseService.SL_KOEF)
                {
                    var ks = (KSG_CRIT)SL_KOEF.SynchronizeEntity(new ColumnSet(FieldReference.All), context, 0, "IES.KSG_CRIT", false);
                    ks.KSG_KPG = sk;
                    process.transferRow(ks.OBJECTID);
                }
            }

            if (_s.FOR_POM != null)
                _m.FOR_POM = _s.FOR_POM;
            if (_s.T_FIN != null)
                _m.T_FIN = _s.T_FIN;
            if (_s.CODE_MES1 != null)
                _m.CODE_MES1 = _s.CODE_MES1;
            if (_s.CODE_MES2 != null)
                _m.CODE_MES2 = _s.CODE_MES2;
            if (_s.SI_SCHETEMP_40 != null)
                _m.SI_SCHETEMP_40 = _s.SI_SCHETEMP_40;
            if (_s.NAM_SMOService != null)
                _m.NAME_SMO = AddDictSMO(context, process, _s.NAM_SMOService);
            // Every child collection below follows the same order: synchronize with all columns,
            // reparent to the new case or service, then call transferRow with the new OBJECTID.
            foreach (SCHET_USL_NAPR su in _s.SCHET_USL_NAPR)
            {
                SCHET_USL_NAPR schetusl = (SCHET_USL_NAPR)su.SynchronizeEntity(new ColumnSet(FieldReference.All), context, 0, "IES.SCHET_USL_NAPR", false);
                schetusl.MTR_SCHET_SLUCH = _m;
                process.transferRow(schetusl.OBJECTID);
            }
            foreach (SCHET_SLUCH_CONS ssc in _s.SCHET_SLUCH_CONS)
            {
                var e = (SCHET_SLUCH_CONS)ssc.SynchronizeEntity(new ColumnSet(FieldReference.All), context, 0, "IES.SCHET_SLUCH_CONS", false);
                e.MTR_SCHET_SLUCH = _m;
                process.transferRow(e.OBJECTID);
            }

            foreach (SCHET_SLUCH_DS ssd in _s.SCHET_SLUCH_DS)
            {
                var e = (SCHET_SLUCH_DS)ssd.SynchronizeEntity(new ColumnSet(FieldReference.All), context, 0, "IES.SCHET_SLUCH_DS", false);
                e.MTR_SCHET_SLUCH = _m;
                process.transferRow(e.OBJECTID);
            }
            // Besides their case, sanction rows also get the accomplished case chosen above, so
            // both links match the new case.
            foreach (SCHET_SLUCH_SANK ssss in _s.SCHET_SLUCH_SANK)
            {
                var e = (SCHET_SLUCH_SANK)ssss.SynchronizeEntity(new ColumnSet(FieldReference.All), context, 0, "IES.SCHET_SLUCH_SANK", false);
                e.MTR_SCHET_SLUCH = _m;
                e.SCHET_SLUCH_ACCOMPLISHED = _m.SCHET_SLUCH_ACCOMPLISHED;
                process.transferRow(e.OBJECTID);
            }
            // Services become MTR_SCHET_USL rows. Their own children are reparented to the new
            // service _u, not to the case.
            foreach (SCHET_USL su in _s.SCHET_USL)
            {
                MTR_SCHET_USL _u = (MTR_SCHET_USL)su.SynchronizeEntity(new ColumnSet(FieldReference.All), context, 0, "IES.MTR_SCHET_USL", false);
                _u.MTR_SCHET_SLUCH = _m;
                process.transferRow(_u.OBJECTID);

                foreach (MR_USL_N MO in su.MR_USL_N)
                {
                    MR_USL_N _mro = (MR_USL_N)MO.SynchronizeEntity(new ColumnSet(FieldReference.All), context, 0, "IES.MR_USL_N", false);
                    _mro.SCHET_USL = _u;
                    process.transferRow(_mro.OBJECTID);
                }
                foreach (SCHET_USL_MED_DEV smd in su.SCHET_USL_MED_DEV)
                {
                    SCHET_USL_MED_DEV _umd = (SCHET_USL_MED_DEV)smd.SynchronizeEntity(new ColumnSet(FieldReference.All), context, 0, "IES.SCHET_USL_MED_DEV", false);
                    _umd.MTR_SCHET_USL = _u;
                    process.transferRow(_umd.OBJECTID);
                }
            }

            // The extra sanction is considered only when the error service exists and SUMPFEFACT
            // is non-null and positive. For example, a value of 0 skips the whole block.
            if (_s.ACT_ITEM_ERRORService != null && _s.ACT_ITEM_ERRORService.SUMPFEFACT != null && (decimal)_s.ACT_ITEM_ERRORService.SUMPFEFACT > Decimal.Zero)
            {
                // Only the first error that matches CaseRules.HasActItemError is used. If none
                // matches, no sanction is added.
                ACT_ITEM_ERROR _ItemError = _s.ACT_ITEM_ERRORService.ACT_ITEM_ERROR.Cast<ACT_ITEM_ERROR>().FirstOrDefault(CaseRules.HasActItemError);

                if (_ItemError != null)
                {
                    // This row is created through EntityFactory.AddNewEntity, unlike the other
                    // rows here, which are made through context.AddNewEntity or SynchronizeEntity.
                    var ss1 = (SCHET_SLUCH_SANK)EntityFactory.AddNewEntity("IES.SCHET_SLUCH_SANK", true);
                    ss1.SCHET_SLUCH_ACCOMPLISHED = _m.SCHET_SLUCH_ACCOMPLISHED;
                    ss1.MTR_SCHET_SLUCH = _m;
                    // The sum is fixed at zero, and the deny reason is taken from the matched
                    // error's code. SANK_TYPE is the IES.SANK_TYPES entity whose index field
                    // equals 1.
                    ss1.SANK_SUMP = Decimal.Zero;
                    ss1.SANK_F014_DENY_REASON = _ItemError.CODE_ERR.F014_DENY_REASON;
                    ss1.SANK_TYPE = (SANK_TYPES)EntityFactory.GetEntityByIndexField("IES.SANK_TYPES", (object)1);
                    ss1.EXPECT = 1;
                    process.transferRow(ss1.OBJECTID);
                }
            }
        }
    }
}
