/*
 * Builds one invoice case in the billing period from a target record and copies the target's data
 * and child records onto it. It does nothing when the target already has any invoice. After
 * choosing the case's act group, ExportInvoice copies scalar fields and reference links, then
 * copies each child collection. Every copied child is re-pointed from its source parent to the
 * newly created parent: the KSG with its KSLP entries and criteria, referrals, consultations,
 * diagnoses, sanctions, and services with their drugs and devices. Each created object's Oid goes
 * to process.Track right after creation. Last, a positive billing amount with a linked service
 * item adds one zero-amount sanction to the case.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

using RaldaVia;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Expressions;
using RaldaVia.WebApi;
using RaldaVia.SDProcessing;

using IXRARIX.Entities;

using FOMS.Algorithms;
using FOMS.Commons;
using FOMS.DotNetX;

namespace Billing3
{
    internal partial class InvoiceExporter : ExporterBase
    {
        /// <summary>
        /// The group argument may be null, in which case the group is resolved from the target;
        /// period, process, source and target are dereferenced without checks, so callers must pass
        /// them non-null.
        /// </summary>
        public static void ExportInvoice(BillingPeriod period, Process process, SourceRecord source, TargetRecord target, ActGroup group)
        {
            // Any existing invoice on the target, even one, makes the method return before
            // anything is created or tracked, so no partial case is left behind.
            if (target.Invoices.Count > 0)
            {
                return;
            }

            // The case is created inside the period under the type name IES.MTR_SCHET_SLUCH and
            // cast to InvoiceCase; the cast throws if the period returns another type.
            InvoiceCase invoiceCase = (InvoiceCase)period.New("IES.MTR_SCHET_SLUCH", true);

            invoiceCase.Source = source;
            invoiceCase.Target = target;
            // A caller-supplied group takes precedence; only when it is null is ActGroup.Resolve
            // asked for one from the period, process and target.Group. The group must be set here
            // because sanctions copied later and the final added sanction both reuse
            // invoiceCase.Group.
            if (group != null)
            {
                invoiceCase.Group = group;
            }
            else
            {
                invoiceCase.Group = ActGroup.Resolve(period, process, target.Group, false);
            }
            process.Track(invoiceCase.Oid);

            // Fields such as CaseId, HistoryNumber, the three diagnoses, DoctorId, SpecialtyCode
            // and TicketNumber are copied unconditionally, while most others are guarded by IsNull
            // so a null source value leaves the case's field as it was when created.
            invoiceCase.CaseId.Value = target.CaseId.Value;
            invoiceCase.Patient = target.Patient;
            invoiceCase.Organization = target.Organization;
            invoiceCase.Department = target.Department;
            invoiceCase.Profile = target.Profile;

            if (!target.CareType.IsNull)
            {
                invoiceCase.CareType.Value = target.CareType.Value;
            }

            invoiceCase.Specialty = target.Specialty;

            // IsBilled becomes 1 only when the target's account holds an item matching both the
            // IES.OMS_SCHET context key and Invoice.Filter; with no match the flag is not touched.
            if (target.Account.Items.Find(new ConditionGroup(new Condition[] { new ContextKey("IES.OMS_SCHET"), Invoice.Filter })) != null)
            {
                invoiceCase.IsBilled.Value = 1;
            }

            if (!target.DateBegin.IsNull)
            {
                invoiceCase.DateBegin.Value = target.DateBegin.Value;
            }

            invoiceCase.HistoryNumber.Value = target.HistoryNumber.Value;

            if (!target.DateEnd.IsNull)
            {
                invoiceCase.DateEnd.Value = target.DateEnd.Value;
            }
            if (!target.DateService.IsNull)
            {
                invoiceCase.DateService.Value = target.DateService.Value;
            }
            if (!target.Result.IsNull)
            {
                invoiceCase.Result.Value = target.Result.Value;
            }

            invoiceCase.Diagnosis.Value = target.Diagnosis.Value;
            invoiceCase.DiagnosisSecondary.Value = target.DiagnosisSecondary.Value;
            invoiceCase.DiagnosisComplication.Value = target.DiagnosisComplication.Value;

            if (!target.Outcome.IsNull)
            {
                invoiceCase.Outcome.Value = target.Outcome.Value;
            }

            invoiceCase.DoctorId.Value = target.DoctorId.Value;
            invoiceCase.SpecialtyCode.Value = target.SpecialtyCode.Value;

            if (!target.Purpose.IsNull)
            {
                invoiceCase.Purpose.Value = target.Purpose.Value;
            }

            // These assignments share the same referenced objects (physician, payment method, care
            // form) rather than creating new records for them.
            invoiceCase.Physician = target.Physician;
            invoiceCase.PaymentMethod = target.PaymentMethod;
            invoiceCase.CareForm = target.CareForm;

            if (!target.Comment.IsNull)
            {
                invoiceCase.Comment.Value = target.Comment.Value;
            }
            if (!target.Tariff.IsNull)
            {
                invoiceCase.Tariff.Value = target.Tariff.Value;
            }
            if (!target.AmountBilled.IsNull)
            {
                invoiceCase.AmountBilled.Value = target.AmountBilled.Value;
            }
            if (!target.Quantity.IsNull)
            {
                invoiceCase.Quantity.Value = target.Quantity.Value;
            }
            if (!target.BedDays.IsNull)
            {
                invoiceCase.BedDays.Value = target.BedDays.Value;
            }
            if (!target.AmountAccepted.IsNull)
            {
                invoiceCase.AmountAccepted.Value = target.AmountAccepted.Value;
            }

            invoiceCase.TicketNumber.Value = target.TicketNumber.Value;
            invoiceCase.ReferralOrganization = target.ReferralOrganization;

            if (!target.Rehabilitation.IsNull)
            {
                invoiceCase.Rehabilitation.Value = target.Rehabilitation.Value;
            }

            // One enumerator variable is reused for every collection below; each loop's finally
            // disposes it before the next assignment, so no two of these enumerators are open at
            // once.
            KsgRecord ksg;
            IEnumerator<ActEntry> iEnum;
            // The KSG block runs only when the target has a KSG; its KSLP entries and criteria
            // hang off the new ksg record, not off invoiceCase.
            if (target.Ksg != null)
            {
                ksg = (KsgRecord)period.New("IES.KSG", true);
                ksg.InvoiceCase = invoiceCase;
                process.Track(ksg.Oid);

                if (!target.Ksg.Code.IsNull)
                {
                    ksg.Code.Value = target.Ksg.Code.Value;
                }
                if (!target.Ksg.IsSubgroup.IsNull)
                {
                    ksg.IsSubgroup.Value = target.Ksg.IsSubgroup.Value;
                }
                if (!target.Ksg.Version.IsNull)
                {
                    ksg.Version.Value = target.Ksg.Version.Value;
                }

                // Kpg, PrimaryKsg and SecondaryKsg are reference links copied as they stand,
                // without null checks, unlike the coefficient fields around them.
                ksg.Kpg = target.Ksg.Kpg;

                if (!target.Ksg.BaseRate.IsNull)
                {
                    ksg.BaseRate.Value = target.Ksg.BaseRate.Value;
                }
                if (!target.Ksg.CostCoefficient.IsNull)
                {
                    ksg.CostCoefficient.Value = target.Ksg.CostCoefficient.Value;
                }
                if (!target.Ksg.LevelCoefficient.IsNull)
                {
                    ksg.LevelCoefficient.Value = target.Ksg.LevelCoefficient.Value;
                }
                if (!target.Ksg.ManagementCoefficient.IsNull)
                {
                    ksg.ManagementCoefficient.Value = target.Ksg.ManagementCoefficient.Value;
                }
                if (!target.Ksg.DifficultyCoefficient.IsNull)
                {
                    ksg.DifficultyCoefficient.Value = target.Ksg.DifficultyCoefficient.Value;
                }

                ksg.PrimaryKsg = target.Ksg.PrimaryKsg;
                ksg.SecondaryKsg = target.Ksg.SecondaryKsg;

                if (!target.Ksg.UsesKslp.IsNull)
                {
                    ksg.UsesKslp.Value = target.Ksg.UsesKslp.Value;
                }
                if (!target.Ksg.KslpTotal.IsNull)
                {
                    ksg.KslpTotal.Value = target.Ksg.KslpTotal.Value;
                }

                // Each KSLP entry is copied into the period under IES.KSLP with a fresh
                // MessageList(CompareOperator.None), then its Ksg link is re-pointed to the new
                // ksg so the copy belongs to the exported KSG instead of the source one.
                iEnum = target.Ksg.KSLP_COLLECTION.GetEnumerator();
                try
                {
                    while (iEnum.MoveNext())
                    {
                        KslpEntry dest = (KslpEntry)iEnum.Current.Copy(
                          new MessageList(CompareOperator.None),
                          period, 0, "IES.KSLP", false);

                        dest.Ksg = ksg;

                        process.Track(dest.Oid);
                    }
                }
                finally
                {
                    // The finally block disposes the enumerator even when Copy or the cast throws
                    // partway through, leaving already copied entries tracked.
                    if (iEnum != null)
                    {
                        iEnum.Dispose();
                    }
                }
                iEnum = target.Ksg.KSG_CRIT_COLLECTION.GetEnumerator();
                try
                {
                    while (iEnum.MoveNext())
                    {
                        KsgCriterion dest = (KsgCriterion)iEnum.Current.Copy(
                          new MessageList(CompareOperator.None),
                          period, 0, "IES.KSG_CRIT", false);

                        dest.Ksg = ksg;

                        process.Track(dest.Oid);
                    }
                }
                finally
                {
                    if (iEnum != null)
                    {
                        iEnum.Dispose();
                    }
                }
            }

            // Payment-side amounts follow the same rule: a null amount on the target leaves the
            // case's amount unset.
            if (!target.AmountPaid.IsNull)
            {
                invoiceCase.AmountPaid.Value = target.AmountPaid.Value;
            }
            if (!target.AmountSanctioned.IsNull)
            {
                invoiceCase.AmountSanctioned.Value = target.AmountSanctioned.Value;
            }
            if (!target.AmountRefused.IsNull)
            {
                invoiceCase.AmountRefused.Value = target.AmountRefused.Value;
            }
            if (!target.AmountCorrected.IsNull)
            {
                invoiceCase.AmountCorrected.Value = target.AmountCorrected.Value;
            }
            if (!target.AmountTotal.IsNull)
            {
                invoiceCase.AmountTotal.Value = target.AmountTotal.Value;
            }

            if (target.Referral != null)
            {
                // A single referral is copied through Referral.Copy with the period and process,
                // not through the per-entry Copy used for the collections below.
                invoiceCase.Referral = Referral.Copy(period, process, target.Referral);
            }

            // The next collections share one pattern: copy each entry into the period under its
            // own type name, attach it to invoiceCase, and track it. An empty collection simply
            // produces no records.
            iEnum = target.SCHET_USL_NAPR_COLLECTION.GetEnumerator();
            try
            {
                while (iEnum.MoveNext())
                {
                    ServiceReferral dest = (ServiceReferral)iEnum.Current.Copy(
                      new MessageList(CompareOperator.None),
                      period, 0, "IES.SCHET_USL_NAPR", false);

                    dest.InvoiceCase = invoiceCase;

                    process.Track(dest.Oid);
                }
            }
            finally
            {
                if (iEnum != null)
                {
                    iEnum.Dispose();
                }
            }

            iEnum = target.SCHET_SLUCH_CONS_COLLECTION.GetEnumerator();
            try
            {
                while (iEnum.MoveNext())
                {
                    Consultation dest = (Consultation)iEnum.Current.Copy(
                      new MessageList(CompareOperator.None),
                      period, 0, "IES.SCHET_SLUCH_CONS", false);

                    dest.InvoiceCase = invoiceCase;

                    process.Track(dest.Oid);
                }
            }
            finally
            {
                if (iEnum != null)
                {
                    iEnum.Dispose();
                }
            }

            iEnum = target.SCHET_SLUCH_DS_COLLECTION.GetEnumerator();
            try
            {
                while (iEnum.MoveNext())
                {
                    CaseDiagnosis dest = (CaseDiagnosis)iEnum.Current.Copy(
                      new MessageList(CompareOperator.None),
                      period, 0, "IES.SCHET_SLUCH_DS", false);

                    dest.InvoiceCase = invoiceCase;

                    process.Track(dest.Oid);
                }
            }
            finally
            {
                if (iEnum != null)
                {
                    iEnum.Dispose();
                }
            }

            iEnum = target.SCHET_SLUCH_SANK_COLLECTION.GetEnumerator();
            try
            {
                while (iEnum.MoveNext())
                {
                    CaseSanction dest = (CaseSanction)iEnum.Current.Copy(
                      new MessageList(CompareOperator.None),
                      period, 0, "IES.SCHET_SLUCH_SANK", false);

                    dest.InvoiceCase = invoiceCase;
                    // Sanctions also take the case's group, which was resolved or supplied at the
                    // top of the method.
                    dest.Group = invoiceCase.Group;

                    process.Track(dest.Oid);
                }
            }
            finally
            {
                if (iEnum != null)
                {
                    iEnum.Dispose();
                }
            }

            iEnum = target.MTR_SCHET_USL_COLLECTION.GetEnumerator();
            try
            {
                while (iEnum.MoveNext())
                {
                    // The entry is cast to ServiceSource so its nested drug and device collections
                    // can be reached after copying.
                    ServiceSource current = (ServiceSource)iEnum.Current;
                    ServiceRecord dest = (ServiceRecord)current.Copy(
                      new MessageList(CompareOperator.None),
                      period, 0, "IES.MTR_SCHET_USL", false);

                    dest.InvoiceCase = invoiceCase;

                    process.Track(dest.Oid);

                    // A second enumerator, mrE, keeps the outer service enumerator alive while the
                    // nested drugs are copied; each drug is linked to the copied service dest, not
                    // to the case.
                    IEnumerator<ActEntry> mrE = current.MR_USL_N_COLLECTION.GetEnumerator();
                    try
                    {
                        while (mrE.MoveNext())
                        {
                            DrugEntry dest2 = (DrugEntry)mrE.Current.Copy(
                              new MessageList(CompareOperator.None),
                              period, 0, "IES.MR_USL_N", false);

                            dest2.Service = dest;

                            process.Track(dest2.Oid);
                        }
                    }
                    finally
                    {
                        if (mrE != null)
                        {
                            mrE.Dispose();
                        }
                    }

                    // mrE is reassigned only after the previous finally has disposed it; medical
                    // devices are linked to the same copied service.
                    mrE = current.SCHET_USL_MED_DEV_COLLECTION.GetEnumerator();
                    try
                    {
                        while (mrE.MoveNext())
                        {
                            MedicalDevice dest2 = (MedicalDevice)mrE.Current.Copy(
                              new MessageList(CompareOperator.None),
                              period, 0, "IES.SCHET_USL_MED_DEV", false);

                            dest2.Service = dest;

                            process.Track(dest2.Oid);
                        }
                    }
                    finally
                    {
                        if (mrE != null)
                        {
                            mrE.Dispose();
                        }
                    }
                }
            }
            finally
            {
                if (iEnum != null)
                {
                    iEnum.Dispose();
                }
            }

            // All three checks must pass: for example, a billing amount of 150.00 continues, while
            // 0, a negative amount, a null amount or a missing Billing skips the extra sanction
            // entirely.
            if ((target.Billing != null) && (!target.Billing.Amount.IsNull) && (target.Billing.Amount.Value > decimal.Zero))
            {
                // FirstOrDefault returns the first service item satisfying
                // AmountPredicates.HasLinkedRecord, or null when none does; the Cast throws if any
                // visited item is not a ServiceItem.
                ServiceItem serviceItem = target.Billing.Services.Cast<ServiceItem>().FirstOrDefault(AmountPredicates.HasLinkedRecord);

                if (serviceItem != null)
                {
                    // This sanction is created through Session.New rather than period.New, with
                    // the same type name used for copied sanctions. It gets the case's group, a
                    // zero amount, the linked record's Fields as its reason, sanction type value 1
                    // from IES.SANK_TYPES, and Complete set to 1.
                    CaseSanction memSANK = (CaseSanction)Session.New("IES.SCHET_SLUCH_SANK", true);

                    memSANK.Group = invoiceCase.Group;
                    memSANK.InvoiceCase = invoiceCase;
                    memSANK.Amount.Value = decimal.Zero;
                    memSANK.Reason = serviceItem.LinkedRecord.Fields;
                    memSANK.SanctionType = (SanctionType)Session.GetValueWithCheck("IES.SANK_TYPES", 1);

                    memSANK.Complete.Value = 1;

                    process.Track(memSANK.Oid);
                }
            }
        }
    }
}
