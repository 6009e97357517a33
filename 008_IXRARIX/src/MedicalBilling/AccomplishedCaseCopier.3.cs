/*
 * Copies a SCHET_SLUCH_ONK record and everything beneath it into the ImportContext. CopyCase
 * creates the new record and copies its references and set scalar fields. It then copies the
 * protocol and diagnosis rows and hands each SCHET_USL_ONK to CopyServiceItem. CopyServiceItem
 * rebuilds the LEK_PR rows and their DATE rows the same way. Each created entity gets a
 * p.Journal.Create entry, and each child is linked to its new parent, never to the source parent.
 */
using IXRARIX.Entities;
using RaldaVia.Common;

namespace MedicalBilling
{
    internal class AccomplishedCaseCopier : ValidationCore.ProcessBase
    {
        private static readonly KeyedLockManager<string> Locks = new KeyedLockManager<string>();

        /// <summary>
        /// Returns the new record with its full subtree attached. The entry for the record is
        /// journaled right after creation, before any field is filled.
        /// </summary>
        public static SCHET_SLUCH_ONK CopyCase(ImportContext db, Process p, SCHET_SLUCH_ONK parentNode)
        {
            SCHET_SLUCH_ONK node = (SCHET_SLUCH_ONK)db.Create("IES.SCHET_SLUCH_ONK", true);
            p.Journal.Create(node.ToInfoString());

            // Each reference is handled the same way: null on the parent stays null, and anything
            // else goes through EntityConverter.Clone with a null second argument.
            node.N018_ONK_REAS_ID = parentNode.N018_ONK_REAS_ID == null ? null : EntityConverter.Clone<N018_ONK_REAS>(parentNode.N018_ONK_REAS_ID, null);

            node.N002_STADIUM_ID = parentNode.N002_STADIUM_ID == null ? null : EntityConverter.Clone<N002_STADIUM>(parentNode.N002_STADIUM_ID, null);

            node.N005_METASTASIS_ID = parentNode.N005_METASTASIS_ID == null ? null : EntityConverter.Clone<N005_METASTASIS>(parentNode.N005_METASTASIS_ID, null);

            node.N004_NODUS_ID = parentNode.N004_NODUS_ID == null ? null : EntityConverter.Clone<N004_NODUS>(parentNode.N004_NODUS_ID, null);

            node.N003_TUMOR_ID = parentNode.N003_TUMOR_ID == null ? null : EntityConverter.Clone<N003_TUMOR>(parentNode.N003_TUMOR_ID, null);

            // Scalars are copied only when the parent's value is set. Otherwise the new record
            // keeps whatever value db.Create gave it.
            if(!parentNode.SOD.IsNull){
                node.SOD.Value = parentNode.SOD.Value;
            }
            if(!parentNode.K_FR.IsNull){
                node.K_FR.Value = parentNode.K_FR.Value;
            }
            if(!parentNode.MTSTZ.IsNull){
                node.MTSTZ.Value = parentNode.MTSTZ.Value;
            }
            if(!parentNode.WEI.IsNull){
                node.WEI.Value = parentNode.WEI.Value;
            }
            if(!parentNode.HEI.IsNull){
                node.HEI.Value = parentNode.HEI.Value;
            }
            if(!parentNode.BSA.IsNull){
                node.BSA.Value = parentNode.BSA.Value;
            }
            // Protocol rows are copied with all columns into the same db. SCHET_SLUCH_ONK_ID is
            // then pointed at the new record, so the copy hangs off node instead of parentNode.
            foreach (SCHET_SLUCH_ONK_PROT parentNodeNestedNode in parentNode.SCHET_SLUCH_ONK_PROT){
                SCHET_SLUCH_ONK_PROT ParseSCHET_SLUCH_ONK_PROTInstance = (SCHET_SLUCH_ONK_PROT)parentNodeNestedNode.Copy(new ColumnSet(FieldReference.All), db, 0, "IES.SCHET_SLUCH_ONK_PROT", false);
                ParseSCHET_SLUCH_ONK_PROTInstance.SCHET_SLUCH_ONK_ID = node;
                p.Journal.Create(ParseSCHET_SLUCH_ONK_PROTInstance.ToInfoString());
            }
            foreach (SCHET_SLUCH_ONK_DIAG parentNodeNestedNode in parentNode.SCHET_SLUCH_ONK_DIAG){
                SCHET_SLUCH_ONK_DIAG ParseSCHET_SLUCH_ONK_DIAGInstance = (SCHET_SLUCH_ONK_DIAG)parentNodeNestedNode.Copy(new ColumnSet(FieldReference.All), db, 0, "IES.SCHET_SLUCH_ONK_DIAG", false);
                ParseSCHET_SLUCH_ONK_DIAGInstance.SCHET_SLUCH_ONK_ID = node;
                p.Journal.Create(ParseSCHET_SLUCH_ONK_DIAGInstance.ToInfoString());
            }
            // CopyServiceItem takes no case argument, so the link to node is set here on its
            // return value. That happens after the item's own journal entry is already written.
            foreach (SCHET_USL_ONK parentNodeNestedNode in parentNode.SCHET_USL_ONK){
                CopyServiceItem(db, p, parentNodeNestedNode).SCHET_SLUCH_ONK_ID = node;
            }
            return node;
        }
        /// <summary>
        /// Rebuilds one SCHET_USL_ONK under db: references are cloned and set scalars copied, as in
        /// CopyCase. Each LEK_PR child and its DATE rows are re-created, and the unlinked item is
        /// returned for the caller to attach.
        /// </summary>
        public static SCHET_USL_ONK CopyServiceItem(ImportContext db, Process p, SCHET_USL_ONK parentNode)
        {
            SCHET_USL_ONK node = (SCHET_USL_ONK)db.Create("IES.SCHET_USL_ONK", true);
            p.Journal.Create(node.ToInfoString());

            if(!parentNode.ONK_USL_PROV.IsNull){
                node.ONK_USL_PROV.Value = parentNode.ONK_USL_PROV.Value;
            }
            node.N013_TREAT_TYPE_ID = parentNode.N013_TREAT_TYPE_ID == null ? null : EntityConverter.Clone<N013_TREAT_TYPE>(parentNode.N013_TREAT_TYPE_ID, null);

            node.N014_SURG_TREAT_ID = parentNode.N014_SURG_TREAT_ID == null ? null : EntityConverter.Clone<N014_SURG_TREAT>(parentNode.N014_SURG_TREAT_ID, null);

            node.N015_DRUG_THERAPY_LINES_ID = parentNode.N015_DRUG_THERAPY_LINES_ID == null ? null : EntityConverter.Clone<N015_DRUG_THERAPY_LINES>(parentNode.N015_DRUG_THERAPY_LINES_ID, null);

            node.N016_DRUG_THERAPY_CYCLES_ID = parentNode.N016_DRUG_THERAPY_CYCLES_ID == null ? null : EntityConverter.Clone<N016_DRUG_THERAPY_CYCLES>(parentNode.N016_DRUG_THERAPY_CYCLES_ID, null);

            node.N017_RADIATION_THERAPY_TYPES_ID = parentNode.N017_RADIATION_THERAPY_TYPES_ID == null ? null : EntityConverter.Clone<N017_RADIATION_THERAPY_TYPES>(parentNode.N017_RADIATION_THERAPY_TYPES_ID, null);

            if(!parentNode.PPTR.IsNull){
                node.PPTR.Value = parentNode.PPTR.Value;
            }
            // LEK_PR rows are built field by field through db.Create, not through Copy. Only the
            // two references and the DATE children carry over.
            foreach (SCHET_USL_ONK_LEK_PR parentNodeNestedNode in parentNode.SCHET_USL_ONK_LEK_PR){
                SCHET_USL_ONK_LEK_PR node_1 = (SCHET_USL_ONK_LEK_PR)db.Create("IES.SCHET_USL_ONK_LEK_PR", true);
                node_1.SCHET_USL_ONK_ID = node;
                node_1.N020_ONK_LEKP_ID = parentNodeNestedNode.N020_ONK_LEKP_ID == null ? null : EntityConverter.Clone<N020_ONK_LEKP>(parentNodeNestedNode.N020_ONK_LEKP_ID, null);

                node_1.V024_DOP_KR_ID = parentNodeNestedNode.V024_DOP_KR_ID == null ? null : EntityConverter.Clone<V024_DOP_KR>(parentNodeNestedNode.V024_DOP_KR_ID, null);

                // This row is journaled after its link and references are set. The item and case
                // records, by contrast, are journaled immediately after creation.
                p.Journal.Create(node_1.ToInfoString());
                foreach (SCHET_USL_ONK_LEK_PR_DATE parentParentNodeNestedNode in parentNodeNestedNode.SCHET_USL_ONK_LEK_PR_DATE){
                    SCHET_USL_ONK_LEK_PR_DATE node_2 = (SCHET_USL_ONK_LEK_PR_DATE)db.Create("IES.SCHET_USL_ONK_LEK_PR_DATE", true);
                    node_2.SCHET_USL_ONK_LEK_PR_ID = node_1;
                    // DATE_INJ is copied without the IsNull check used for the other scalars.
                    node_2.DATE_INJ.Value = parentParentNodeNestedNode.DATE_INJ.Value;
                    p.Journal.Create(node_2.ToInfoString());
                }
            }
            return node;
        }
    }
}
