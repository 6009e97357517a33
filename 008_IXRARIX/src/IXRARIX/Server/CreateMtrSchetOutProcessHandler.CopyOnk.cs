/*
 * Copies an oncology case record, with its child records, into new objects taken from the given
 * Apartment, and queues a KernelInsertProcess for each new object on the given Process.
 * CopyOnkSluch creates the case copy and its PROT and DIAG children. It hands each service record
 * to CopyUslOnk, which copies that service, its drug entries and their injection dates. Reference
 * fields are resolved through GetTheSame, and optional scalar fields are copied only when set on
 * the source. In both methods a parent's insert is queued before its children's.
 */
using IXRARIX.Entities;
using RaldaVia.Common;
using RaldaVia.Extensions.BaseObject;
using GEst.Common;
using GEst.Expression;
using GEst.Processes.LowLevel;
using GEst.Threading;

namespace IXRARIX.Server
{
    internal partial class CreateMtrSchetOutProcessHandler : BaseHandler
    {
        public static ComponentKey Key = new ComponentKey("IES", "CreateMtrSchetOutProcessHandler");

        /// <summary>
        /// A single static instance, so every user of this class shares the same locker.
        /// </summary>
        internal static Locker<string> CashLocker { get; } =
            new Locker<string>();

        /// <summary>
        /// Копируем OnkSluchSS к этой услуге.
        /// </summary>
        public static SCHET_SLUCH_ONK CopyOnkSluch(Apartment ap, Process p, SCHET_SLUCH_ONK sluchOnkSS)
        {
            var SchetSluchOnk = (SCHET_SLUCH_ONK)ap.GetInstance("IES.SCHET_SLUCH_ONK", true);
            p.Add(KernelInsertProcess.Create(SchetSluchOnk));
            // The null-conditional keeps a missing reference on the source as null on the copy, so
            // GetTheSame is only called for references that exist.
            SchetSluchOnk.DS1_T = sluchOnkSS.DS1_T?.GetTheSame<N018_ONK_REAS>(null);
            SchetSluchOnk.STAD = sluchOnkSS.STAD?.GetTheSame<N002_STADIUM>(null);
            SchetSluchOnk.ONK_M = sluchOnkSS.ONK_M?.GetTheSame<N005_METASTASIS>(null);
            SchetSluchOnk.ONK_N = sluchOnkSS.ONK_N?.GetTheSame<N004_NODUS>(null);
            SchetSluchOnk.ONK_T = sluchOnkSS.ONK_T?.GetTheSame<N003_TUMOR>(null);
            
            // Each optional field is copied only when the source holds a value, so a field left
            // unset on the source stays unset on the new record.
            if (!sluchOnkSS.SOD.IsNull)
                SchetSluchOnk.SOD.Value = sluchOnkSS.SOD.Value;
            if (!sluchOnkSS.MTSTZ.IsNull)
                SchetSluchOnk.MTSTZ.Value = sluchOnkSS.MTSTZ.Value;
            if (!sluchOnkSS.HEI.IsNull)
                SchetSluchOnk.HEI.Value = sluchOnkSS.HEI.Value;
            if (!sluchOnkSS.WEI.IsNull)
                SchetSluchOnk.WEI.Value = sluchOnkSS.WEI.Value;
            if (!sluchOnkSS.K_FR.IsNull)
                SchetSluchOnk.K_FR.Value = sluchOnkSS.K_FR.Value;
            if (!sluchOnkSS.BSA.IsNull)
                SchetSluchOnk.BSA.Value = sluchOnkSS.BSA.Value;

            foreach (var sluchOnkSSSchetSluchOnkProt in sluchOnkSS.SchetSluchOnkProts)
            {
                // Protocol rows are copied through Utils.CopyObject as IES.SCHET_SLUCH_ONK_PROT
                // objects in this apartment, then pointed at the new case before their insert is
                // queued.
                SCHET_SLUCH_ONK_PROT prot = (SCHET_SLUCH_ONK_PROT)Utils.CopyObject(
                    sluchOnkSSSchetSluchOnkProt,
                    new PathsCollection(Step.All),
                    ap,
                    0,
                    "IES.SCHET_SLUCH_ONK_PROT",
                    false);
                prot.SchetSluchOnk = SchetSluchOnk;
                p.Add(KernelInsertProcess.Create(prot));
            }

            // Diagnostic rows follow the same pattern as the protocol rows: copy, link to the new
            // case, then queue the insert.
            foreach (var sluchOnkSSSchetSluchOnkDiag in sluchOnkSS.SchetSluchOnkDiags)
            {
                SCHET_SLUCH_ONK_DIAG diag = (SCHET_SLUCH_ONK_DIAG)Utils.CopyObject(
                    sluchOnkSSSchetSluchOnkDiag,
                    new PathsCollection(Step.All),
                    ap,
                    0,
                    "IES.SCHET_SLUCH_ONK_DIAG",
                    false);
                diag.SchetSluchOnk = SchetSluchOnk;
                p.Add(KernelInsertProcess.Create(diag));
            }

            foreach (SCHET_USL_ONK sluchOnkSSSchetUslOnk in sluchOnkSS.SchetUslOnks)
            {
                // CopyUslOnk queues its own inserts, so here the copied service only needs its
                // link to the new case.
                var uslOnk = CopyUslOnk(ap,p,sluchOnkSSSchetUslOnk);
                uslOnk.SchetSluchOnk = SchetSluchOnk;
            }

            return SchetSluchOnk;
        }

        /// <summary>
        /// Копируем UslOnkSS к этой услуге.
        /// </summary>
        public static SCHET_USL_ONK CopyUslOnk(Apartment ap, Process p, SCHET_USL_ONK uslOnkSS)
        {
            var SchetUslOnk = (SCHET_USL_ONK) ap.GetInstance("IES.SCHET_USL_ONK", true);
            p.Add(KernelInsertProcess.Create(SchetUslOnk));

            // PR_CONS and PPTR are copied only when set, like the optional fields of the case.
            if (!uslOnkSS.PR_CONS.IsNull)
            {
                SchetUslOnk.PR_CONS.Value = uslOnkSS.PR_CONS.Value;
            };

            SchetUslOnk.USL_TIP = uslOnkSS.USL_TIP?.GetTheSame<N013_TREAT_TYPE>(null);
            SchetUslOnk.HIR_TIP = uslOnkSS.HIR_TIP?.GetTheSame<N014_SURG_TREAT>(null);
            SchetUslOnk.LEK_TIP_L = uslOnkSS.LEK_TIP_L?.GetTheSame<N015_DRUG_THERAPY_LINES>(null);
            SchetUslOnk.LEK_TIP_V = uslOnkSS.LEK_TIP_V?.GetTheSame<N016_DRUG_THERAPY_CYCLES>(null);
            SchetUslOnk.LUCH_TIP = uslOnkSS.LUCH_TIP?.GetTheSame<N017_RADIATION_THERAPY_TYPES>(null);

            if (!uslOnkSS.PPTR.IsNull)
            {
                SchetUslOnk.PPTR.Value = uslOnkSS.PPTR.Value;
            }
            // Drug entries are built field by field rather than through Utils.CopyObject. Each is
            // linked to the new service and its references are resolved, and only then are its
            // dates copied.
            foreach (SCHET_USL_ONK_LEK_PR lekPrSS in uslOnkSS.SchetUslOnkLekPrs)
            {
                var lekPr = (SCHET_USL_ONK_LEK_PR) ap.GetInstance("IES.SCHET_USL_ONK_LEK_PR", true);
                lekPr.SchetUslOnk = SchetUslOnk;
                lekPr.REGNUM = lekPrSS.REGNUM?.GetTheSame<N020_ONK_LEKP>(null);
                lekPr.V024DopKr = lekPrSS.V024DopKr?.GetTheSame<V024_DOP_KR>(null);
                p.Add(KernelInsertProcess.Create(lekPr));

                foreach (SCHET_USL_ONK_LEK_PR_DATE lekSSDate in lekPrSS.SchetUslOnkLekPrDates)
                {
                    // Each injection date gets its own new record, linked to the drug entry copy
                    // created just above.
                    var lekDATE = (SCHET_USL_ONK_LEK_PR_DATE) ap.GetInstance("IES.SCHET_USL_ONK_LEK_PR_DATE", true);
                    lekDATE.SchetUslOnkLekPr = lekPr;
                    lekDATE.DATE_INJ.Value = lekSSDate.DATE_INJ.Value;
                    p.Add(KernelInsertProcess.Create(lekDATE));
                }
            }

            return SchetUslOnk;
        }
    }
}
