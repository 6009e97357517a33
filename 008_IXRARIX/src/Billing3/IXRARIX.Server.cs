/*
 * Copies an oncology case from a source record into new entries of a billing period, registering
 * each new entry with the given process as it is made. BuildOncologyCase copies the case's own
 * fields, then its protocols and diagnostics, and hands each service to BuildOncologyService. That
 * method copies the service, then its drugs and each drug's injection dates. Each child copy is
 * pointed at its new parent, not at the source's. A static constructor builds one string-keyed
 * record locker that the whole type shares, and a nested class holds two small predicates over
 * entries.
 */
namespace Billing3
{
    using Process = RaldaVia.Common.Process;

    internal partial class InvoiceExporter : BaseProcessClass
    {
        /// <summary>
        /// Runs once, before the type is first used, so every instance and static method sees the
        /// same locker.
        /// </summary>
        static InvoiceExporter()
        {
            entryLocks = new RecordLocker<string>();
        }

        public static IesSchetSluchOnk BuildOncologyCase(BillingPeriod period, Process process, IesSchetSluchOnk source)
        {
            IesSchetSluchOnk result = (IesSchetSluchOnk)period.CreateEntry("IES.SCHET_SLUCH_ONK", true);
            // The new case is registered right after it is created, before any field is filled in.
            process.AddEntry(result.ToEntry());
            // With the null-conditional operator, a missing reference in the source leaves the
            // result's reference null instead of throwing.
            result.TreatmentReason = (TreatmentReason)source.TreatmentReason?.Copy();
            result.CancerStage = (CancerStage)source.CancerStage?.Copy();
            result.TumorStage = (TumorStage)source.TumorStage?.Copy();
            result.NodeStage = (NodeStage)source.NodeStage?.Copy();
            result.MetastasisStage = (MetastasisStage)source.MetastasisStage?.Copy();
            // Scalars are copied only when the source has a value, so otherwise the result keeps
            // whatever CreateEntry gave it.
            if (!source.TotalDose.IsNull)
            {
                result.TotalDose.Value = source.TotalDose.Value;
            }

            if (!source.FractionCount.IsNull)
            {
                result.FractionCount.Value = source.FractionCount.Value;
            }

            if (!source.MetastasisFlag.IsNull)
            {
                result.MetastasisFlag.Value = source.MetastasisFlag.Value;
            }

            if (!source.Weight.IsNull)
            {
                result.Weight.Value = source.Weight.Value;
            }

            if (!source.Height.IsNull)
            {
                result.Height.Value = source.Height.Value;
            }

            if (!source.BodySurfaceArea.IsNull)
            {
                result.BodySurfaceArea.Value = source.BodySurfaceArea.Value;
            }

            foreach (IesOnkProt protocol in source.Protocols)
            {
                // Each protocol is copied with CopyTo into the period under its own type name,
                // with a fresh message list, and is then relinked to the new case.
                IesOnkProt copy = (IesOnkProt)protocol.CopyTo(new MessageList(CompareOperator.None), period, 0, "IES.SCHET_SLUCH_ONK_PROT", false);
                copy.OncologyCase = result;
                process.AddEntry(copy.ToEntry());
            }

            foreach (IesOnkDiag diagnostic in source.Diagnostics)
            {
                IesOnkDiag copy = (IesOnkDiag)diagnostic.CopyTo(new MessageList(CompareOperator.None), period, 0, "IES.SCHET_SLUCH_ONK_DIAG", false);
                copy.OncologyCase = result;
                process.AddEntry(copy.ToEntry());
            }

            foreach (IesSchetUslOnk service in source.Services)
            {
                // The service is built and registered first, and its back-link to the new case is
                // set afterwards.
                BuildOncologyService(period, process, service).OncologyCase = result;
            }

            return result;
        }

        public static IesSchetUslOnk BuildOncologyService(BillingPeriod period, Process process, IesSchetUslOnk source)
        {
            IesSchetUslOnk result = (IesSchetUslOnk)period.CreateEntry("IES.SCHET_USL_ONK", true);
            process.AddEntry(result.ToEntry());
            if (!source.PlanNumber.IsNull)
            {
                result.PlanNumber.Value = source.PlanNumber.Value;
            }

            result.ServiceType = (ServiceType)source.ServiceType?.Copy();
            result.SurgeryType = (SurgeryType)source.SurgeryType?.Copy();
            result.DrugLine = (DrugLine)source.DrugLine?.Copy();
            result.DrugCycle = (DrugCycle)source.DrugCycle?.Copy();
            result.RadiationType = (RadiationType)source.RadiationType?.Copy();
            if (!source.RepeatCount.IsNull)
            {
                result.RepeatCount.Value = source.RepeatCount.Value;
            }

            foreach (SchetUslOnkLekPr drug in source.Drugs)
            {
                // Each drug entry is created, linked and registered before its dates, so every
                // date copy can point at that drug copy.
                SchetUslOnkLekPr drugCopy = (SchetUslOnkLekPr)period.CreateEntry("IES.SCHET_USL_ONK_LEK_PR", true);
                drugCopy.OncologyService = result;
                drugCopy.Regimen = (Regimen)drug.Regimen?.Copy();
                drugCopy.Medication = (Medication)drug.Medication?.Copy();
                process.AddEntry(drugCopy.ToEntry());
                foreach (SchetUslOnkLekPrDate date in drug.InjectionDates)
                {
                    SchetUslOnkLekPrDate dateCopy = (SchetUslOnkLekPrDate)period.CreateEntry("IES.SCHET_USL_ONK_LEK_PR_DATE", true);
                    dateCopy.Drug = drugCopy;
                    // Unlike the other scalars, the date is assigned with no null check.
                    dateCopy.Date.Value = date.Date.Value;
                    process.AddEntry(dateCopy.ToEntry());
                }
            }

            return result;
        }

        private sealed class AmountPredicates
        {
            internal bool HasPositiveSum(ActEntry entry)
            {
                // The cast throws if the entry is not a ChargeEntry, and a zero sum returns false.
                return ((ChargeEntry)entry).Sum.Value > decimal.Zero;
            }

            internal bool HasLinkedRecord(ServiceItem item)
            {
                return item.LinkedRecord.Value != null;
            }
        }
    }
}
