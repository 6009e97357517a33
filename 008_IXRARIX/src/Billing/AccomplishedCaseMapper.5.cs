/*
 * Copies an oncology case record, together with its nested child records, into new entities
 * created through the export context. CreateCaseRecord builds the new case and re-resolves its
 * reference fields. It copies the scalar values that are set, clones the protocol and diagnosis
 * children, and passes each service child to CreateServiceRecord. CreateServiceRecord treats a
 * service the same way and builds its drug records and their date entries field by field. Each new
 * entity's key goes to Base.Adding with the same process, and each child's Parent is set to its
 * new owner.
 */
using IXRARIX.Entities;
using RaldaVia.Common;

namespace Billing
{
    /// <summary>
    /// Онкология для выгрузки
    /// </summary>
    internal class AccomplishedCaseMapper : ExportStepBase
    {
        internal static StringList<string> KnownKeys = new StringList<string>();

        /// <summary>
        /// Выгрузка случаев онкологии
        /// </summary>
        /// <param name="context">Контекст выгрузки</param>
        /// <param name="process">Процесс</param>
        /// <param name="case">Случай</param>
        public static SCHET_SLUCH_ONK CreateCaseRecord(ExportContext context, Process process, SCHET_SLUCH_ONK @case)
        {
            // The type name passed to CreateImpl must match the cast, or the cast throws.
            SCHET_SLUCH_ONK result = (SCHET_SLUCH_ONK)context.CreateImpl("IES.SCHET_SLUCH_ONK", true);

            // The new case's key is registered before any child is created, so the process
            // receives the parent ahead of its children.
            Base.Adding(process, result.GetPk());

            // Each reference is resolved again through GetFkQ only when the source reference is
            // set. A null source reference leaves the new field null.
            result.IDSL = @case.IDSL == null ? null : (N018_ONK_REAS)Extensions.GetFkQ(@case.IDSL, null);
            result.IDSTAD = @case.IDSTAD == null ? null : (N002_STADIUM)Extensions.GetFkQ(@case.IDSTAD, null);
            result.IDMTSTZ = @case.IDMTSTZ == null ? null : (N005_METASTASIS)Extensions.GetFkQ(@case.IDMTSTZ, null);
            result.IDNODUS = @case.IDNODUS == null ? null : (N004_NODUS)Extensions.GetFkQ(@case.IDNODUS, null);
            result.IDtumor = @case.IDtumor == null ? null : (N003_TUMOR)Extensions.GetFkQ(@case.IDtumor, null);
            // A scalar is copied only when the source holds a non-empty value. Otherwise the new
            // record keeps whatever value CreateImpl gave it.
            if (!@case.PflexOD.IsNullOrEmpty())
            {
                result.PflexOD.Value = @case.PflexOD.Value;
            }
            if (!@case.PflexOKGS.IsNullOrEmpty())
            {
                result.PflexOKGS.Value = @case.PflexOKGS.Value;
            }
            if (!@case.PdiffervisuKOD.IsNullOrEmpty())
            {
                result.PdiffervisuKOD.Value = @case.PdiffervisuKOD.Value;
            }
            if (!@case.PdiffervisuKOS.IsNullOrEmpty())
            {
                result.PdiffervisuKOS.Value = @case.PdiffervisuKOS.Value;
            }
            if (!@case.PskalpKOD.IsNullOrEmpty())
            {
                result.PskalpKOD.Value = @case.PskalpKOD.Value;
            }
            if (!@case.PfrakcKOS.IsNullOrEmpty())
            {
                result.PfrakcKOS.Value = @case.PfrakcKOS.Value;
            }

            // Protocol children are cloned with the generic CopyImpl using standard mapping. Each
            // clone is then attached to the new case and its key is registered.
            foreach (SCHET_SLUCH_ONK_PROT proto in @case.GetRefQ<SCHET_SLUCH_ONK_PROT>())
            {
                SCHET_SLUCH_ONK_PROT copy = (SCHET_SLUCH_ONK_PROT)Extensions.CopyImpl(proto, new EntityMapping(EntityMeta.MappingKind.Standard), context, 0, "IES.SCHET_SLUCH_ONK_PROT", false);
                copy.Parent = result;
                Base.Adding(process, copy.GetPk());
            }

            foreach (SCHET_SLUCH_ONK_DIAG diag in @case.GetRefQ<SCHET_SLUCH_ONK_DIAG>())
            {
                SCHET_SLUCH_ONK_DIAG copy = (SCHET_SLUCH_ONK_DIAG)Extensions.CopyImpl(diag, new EntityMapping(EntityMeta.MappingKind.Standard), context, 0, "IES.SCHET_SLUCH_ONK_DIAG", false);
                copy.Parent = result;
                Base.Adding(process, copy.GetPk());
            }

            // CreateServiceRecord registers the keys of the service and its descendants itself, so
            // only Parent is assigned here.
            foreach (SCHET_USL_ONK usl in @case.GetRefQ<SCHET_USL_ONK>()) CreateServiceRecord(context, process, usl).Parent = result;

            return result;
        }

        /// <summary>
        /// Экспорт посещения
        /// </summary>
        /// <param name="context">Контекст выгрузки</param>
        /// <param name="process">Процесс</param>
        /// <param name="case">Случай</param>
        public static SCHET_USL_ONK CreateServiceRecord(ExportContext context, Process process, SCHET_USL_ONK @case)
        {
            // Same pattern as the case: create the record, register its key, then copy references
            // and set scalars.
            SCHET_USL_ONK result = (SCHET_USL_ONK)context.CreateImpl("IES.SCHET_USL_ONK", true);

            Base.Adding(process, result.GetPk());

            if (!@case.NPL.IsNullOrEmpty())
            {
                result.NPL.Value = @case.NPL.Value;
            }

            result.CODE_USL = @case.CODE_USL == null ? null : (N013_TREAT_TYPE)Extensions.GetFkQ(@case.CODE_USL, null);
            result.IDHIRURG = @case.IDHIRURG == null ? null : (N014_SURG_TREAT)Extensions.GetFkQ(@case.IDHIRURG, null);
            result.IDLEK = @case.IDLEK == null ? null : (N015_DRUG_THERAPY_LINES)Extensions.GetFkQ(@case.IDLEK, null);
            result.IDLUC = @case.IDLUC == null ? null : (N016_DRUG_THERAPY_CYCLES)Extensions.GetFkQ(@case.IDLUC, null);
            result.IDLUCH = @case.IDLUCH == null ? null : (N017_RADIATION_THERAPY_TYPES)Extensions.GetFkQ(@case.IDLUCH, null);
            if (!@case.PPOKAZSINT.IsNullOrEmpty())
            {
                result.PPOKAZSINT.Value = @case.PPOKAZSINT.Value;
            }

            foreach (SCHET_USL_ONK_LEK_PR item in @case.GetRefQ<SCHET_USL_ONK_LEK_PR>())
            {
                // Drug records are built by hand rather than cloned. Only REGNUM and RULE are
                // carried over, and Parent is set before the key is registered.
                SCHET_USL_ONK_LEK_PR recursed = (SCHET_USL_ONK_LEK_PR)context.CreateImpl("IES.SCHET_USL_ONK_LEK_PR", true);

                recursed.Parent = result;

                recursed.REGNUM = item.REGNUM == null ? null : (N020_ONK_LEKP)Extensions.GetFkQ(item.REGNUM, null);
                recursed.RULE = item.RULE == null ? null : (V024_DOP_KR)Extensions.GetFkQ(item.RULE, null);

                Base.Adding(process, recursed.GetPk());

                // Each drug record's date entries are recreated under the new drug record. APPLIED
                // is copied without the emptiness check used for the other scalars.
                foreach (SCHET_USL_ONK_LEK_PR_DATE t in item.GetRefQ<SCHET_USL_ONK_LEK_PR_DATE>())
                {
                    SCHET_USL_ONK_LEK_PR_DATE target = (SCHET_USL_ONK_LEK_PR_DATE)context.CreateImpl("IES.SCHET_USL_ONK_LEK_PR_DATE", true);
                    target.Parent = recursed;
                    target.APPLIED.Value = t.APPLIED.Value;

                    Base.Adding(process, target.GetPk());
                }
            }

            // The returned service still has no parent; the caller assigns it.
            return result;
        }
    }
}
