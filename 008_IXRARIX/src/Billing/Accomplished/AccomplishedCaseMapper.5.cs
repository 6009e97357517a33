/*
 * Copies an oncology case record and its nested child rows into newly inserted rows of the given
 * DataContext, logging each new row to the process. FillSluchOnk creates the case row, carries
 * over reference fields and set numeric values, copies protocol and diagnosis rows generically,
 * and hands each service row to FillUslOnk. FillUslOnk builds a service row the same way and then
 * rebuilds its drug rows and their date rows by hand. Each copied child is re-linked to the new
 * parent, so the result is a separate tree from the source.
 */
#region

using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.SDProcessing;
using RaldaVia.Server;
using RaldaVia.Tools;
using IXRARIX.Entities;

#endregion

namespace Billing.Accomplished
{
    internal class AccomplishedCaseMapper : ProcessCore.ProcessHandlerBase
    {
        private static readonly HandlerKey handlerName = new HandlerKey("IES", "CreateMtrSchetOutProcessHandler");

        private static readonly ValueCache<string> stringCache = new ValueCache<string>();

        public static SCHET_SLUCH_ONK FillSluchOnk(DataContext context, Process process, SCHET_SLUCH_ONK source)
        {
            // The cast relies on the named table producing a SCHET_SLUCH_ONK row. The row is
            // logged straight after insertion, before any field is filled.
            SCHET_SLUCH_ONK target = (SCHET_SLUCH_ONK) context.Insert("IES.SCHET_SLUCH_ONK", true);
            process.AddLogLine(target.ToString());

            // The null-conditional keeps a missing source reference as null on the target instead
            // of throwing. A present reference is converted to the target's reference type.
            target.PR_CONS = source.PR_CONS?.Retyped<N018_ONK_REAS>(null);
            target.STAD = source.STAD?.Retyped<N002_STADIUM>(null);
            target.PER_TYPE = source.PER_TYPE?.Retyped<N005_METASTASIS>(null);
            target.TNM_PTADD = source.TNM_PTADD?.Retyped<N004_NODUS>(null);
            target.TNM_T = source.TNM_T?.Retyped<N003_TUMOR>(null);

            // Each value is copied only when the source has one. An unset source value leaves the
            // target field as Insert created it.
            if (!source.M_VAL.IsNull())
            {
                target.M_VAL.Value = source.M_VAL.AsDecimal();
            }
            if (!source.ST_DISS.IsNull())
            {
                target.ST_DISS.Value = source.ST_DISS.AsXmlDecimal();
            }
            if (!source.ST_DISS_SPEC.IsNull())
            {
                target.ST_DISS_SPEC.Value = source.ST_DISS_SPEC.AsXmlDecimal();
            }
            if (!source.M_VAL_ADD.IsNull())
            {
                target.M_VAL_ADD.Value = source.M_VAL_ADD.AsDecimal();
            }
            if (!source.ML_M.IsNull())
            {
                target.ML_M.Value = source.ML_M.AsXmlDecimal();
            }
            if (!source.M_VAL_SUM.IsNull())
            {
                target.M_VAL_SUM.Value = source.M_VAL_SUM.AsDecimal();
            }
            foreach (SCHET_SLUCH_ONK_PROT prot in source.ONK_PROT_ROWS)
            {
                // The generic copy goes into the named table and skips the excluded path segment.
                // ONK_PROT is then pointed at the new case, so the copy belongs to target and not
                // to source.
                SCHET_SLUCH_ONK_PROT protCopy = (SCHET_SLUCH_ONK_PROT) prot.Copy(new AttributeList(ExpressionRoot.PathSegment.Exclude), context, 0,
                    "IES.SCHET_SLUCH_ONK_PROT", false);
                protCopy.ONK_PROT = target;
                process.AddLogLine(protCopy.ToString());
            }
            foreach (SCHET_SLUCH_ONK_DIAG diag in source.ONK_DIAG_ROWS)
            {
                // Diagnosis rows follow the same copy-then-relink pattern as protocol rows, but
                // their parent link is ONK_SL.
                SCHET_SLUCH_ONK_DIAG diagCopy = (SCHET_SLUCH_ONK_DIAG) diag.Copy(new AttributeList(ExpressionRoot.PathSegment.Exclude), context, 0,
                    "IES.SCHET_SLUCH_ONK_DIAG", false);
                diagCopy.ONK_SL = target;
                process.AddLogLine(diagCopy.ToString());
            }
            foreach (SCHET_USL_ONK uslOnk in source.USL_ONK_ROWS)
            {
                // The returned service row, with its drug and date rows already attached, is
                // linked to the new case here.
                FillUslOnk(context, process, uslOnk).ONK_SL = target;
            }
            return target;
        }

        public static SCHET_USL_ONK FillUslOnk(DataContext context, Process process, SCHET_USL_ONK source)
        {
            SCHET_USL_ONK target = (SCHET_USL_ONK) context.Insert("IES.SCHET_USL_ONK", true);
            process.AddLogLine(target.ToString());

            if (!source.USL_OK.IsNull())
            {
                target.USL_OK.Value = source.USL_OK.AsInt32();
            }
            target.TREAT_TYPE = source.TREAT_TYPE?.Retyped<N013_TREAT_TYPE>(null);
            target.SURG_TYPE = source.SURG_TYPE?.Retyped<N014_SURG_TREAT>(null);
            target.DRUG_LINE = source.DRUG_LINE?.Retyped<N015_DRUG_THERAPY_LINES>(null);
            target.DRUG_TERM = source.DRUG_TERM?.Retyped<N016_DRUG_THERAPY_CYCLES>(null);
            target.RT_TYPE = source.RT_TYPE?.Retyped<N017_RADIATION_THERAPY_TYPES>(null);

            if (!source.SANK_IT.IsNull())
            {
                target.SANK_IT.Value = source.SANK_IT.AsXmlDecimal();
            }
            foreach (SCHET_USL_ONK_LEK_PR lekPr in source.LEK_PR_ROWS)
            {
                // Drug rows are built field by field, so only the parent link, PPTR and DOP_KR
                // reach the new row.
                var lekPrCopy = (SCHET_USL_ONK_LEK_PR)context.Insert("IES.SCHET_USL_ONK_LEK_PR", true);
                lekPrCopy.USL_ONK = target;
                lekPrCopy.PPTR = lekPr.PPTR?.Retyped<N020_ONK_LEKP>(null);
                lekPrCopy.DOP_KR = lekPr.DOP_KR?.Retyped<V024_DOP_KR>(null);
                process.AddLogLine(lekPrCopy.ToString());
                foreach (SCHET_USL_ONK_LEK_PR_DATE date in lekPr.DATE_ROWS)
                {
                    // For example, a drug row with two dates yields one new drug row and two new
                    // date rows, and all three are logged.
                    var dateCopy = (SCHET_USL_ONK_LEK_PR_DATE)context.Insert("IES.SCHET_USL_ONK_LEK_PR_DATE", true);
                    dateCopy.SCHET_USL_ONK_LEK_PR = lekPrCopy;
                    dateCopy.ONK_DATE_LP.Value = date.ONK_DATE_LP.AsXmlDate();
                    process.AddLogLine(dateCopy.ToString());
                }
            }
            return target;
        }
    }
}
