/*
 * Copies one source act into a new export record inside the invoice's session, and queues every
 * insert and update on the given process batch. The new target record is created and linked to the
 * invoice and the act group. Its scalar fields and reference links are then copied from the
 * source. If the source has a group, a group record is also built, with copies of that group's
 * factors and criteria. The refusal flag decides how the payment amounts and sanctions are carried
 * over. Referrals, consultations, diagnoses, services, items, notes and entries are then either
 * copied under the target or re-pointed to it.
 */
using System.Collections.Generic;
using Billing.Acts;
using Billing.ActGroups;
using Billing.CaseEntries;
using Billing.CaseItems;
using Billing.CaseNotes;
using Billing.Cases;
using Billing.Conditions;
using Billing.Consultations;
using Billing.Core;
using Billing.Departments;
using Billing.Diagnoses;
using Billing.Entries;
using Billing.Filters;
using Billing.Forms;
using Billing.GroupCodes;
using Billing.GroupFactors;
using Billing.GroupRefs;
using Billing.Groups;
using Billing.Criteria;
using Billing.InvoiceRecords;
using Billing.Invoices;
using Billing.Kinds;
using Billing.Messages;
using Billing.Operators;
using Billing.Outcomes;
using Billing.PaymentMethods;
using Billing.Payments;
using Billing.Practitioners;
using Billing.Profiles;
using Billing.Referrals;
using Billing.Sanctions;
using Billing.ServiceCodes;
using Billing.Services;
using Billing.SourceServices;
using Billing.Specialties;
using Billing.Targets;

#nullable disable
namespace Billing3
{
    /// <summary>
    /// Holds a single static export routine that builds on ExporterBase and reaches all data
    /// through the AppServices accessors.
    /// </summary>
    internal class InvoiceExporter : ExporterBase
    {
        /// <summary>
        /// Builds one target record from the given source act and queues its inserts and updates on
        /// the process batch. The record is linked to the invoice and to the group. When refusal is
        /// true, the case amounts are rebuilt from the source's sixth to eighth amounts instead of
        /// being copied, and sanctions are copied rather than moved.
        /// </summary>
        public static void ExportInvoice(RaldaVia.Common.Process process, InvoiceHeader invoice, Act source, ActGroup group, bool refusal = false)
        {
            // The target is created in the invoice's own session. Every record made later in this
            // method, whether created or copied, uses that same session, so all of them belong to
            // one unit of work.
            var target = (TargetRecord)AppServices.EntityFactory.Create(((ActEntry)invoice).Session, "IES.OMS_SCHET_SLUCH", true);
            // The invoice and the group are attached through Links.Attach before they are
            // assigned, so the links point at attached instances rather than the caller's objects.
            AppServices.CaseInvoiceLink.Set(target, (InvoiceRecord)AppServices.Links.Attach(invoice));
            AppServices.CaseGroupLink.Set(target, (ActGroup)AppServices.Links.Attach(group));
            // Only a source that is an InvoiceCase and has an original case gets the original
            // link. For any other Act, or when no original exists, the link is left unset.
            if (source is InvoiceCase sourceCase && AppServices.OriginalOfCase.Get(sourceCase) != null)
            {
                AppServices.CaseOriginalLink.Set(target, (InvoiceCase)AppServices.Links.Attach(AppServices.OriginalOfCase.Get(sourceCase)));
            }
            // The insert for the target is queued at this point, before any field is copied. The
            // rest of the method only sets values on the target and adds more commands to the same
            // batch.
            AppServices.Batch.Add(process, AppServices.Commands.Insert(target));
            // Text fields are copied without an emptiness check, so an empty source text is
            // written through to the target. Numeric, date and amount fields below are copied only
            // when the source value is not empty, which leaves the target's default in place
            // otherwise.
            AppServices.TextSetter.Set(AppServices.CaseTexts.First(target), AppServices.TextGetter.Get(AppServices.CaseTexts.First(source)));

            // Each reference follows the same pattern: a null source reference sets the target
            // link to null, and a non-null one is attached with AttachEntry before it is assigned.
            // The same rule applies to kind, profile and form just below.
            var condition = AppServices.ConditionOfAct.Get(source);
            AppServices.ConditionLink.Set(target, (CaseCondition)(condition != null ? AppServices.Links.AttachEntry(condition) : null));
            var kind = AppServices.KindOfAct.Get(source);
            AppServices.KindLink.Set(target, (CaseKind)(kind != null ? AppServices.Links.AttachEntry(kind) : null));
            var profile = AppServices.ProfileOfAct.Get(source);
            AppServices.ProfileLink.Set(target, (CareProfile)(profile != null ? AppServices.Links.AttachEntry(profile) : null));
            var form = AppServices.FormOfAct.Get(source);
            AppServices.FormLink.Set(target, (CaseForm)(form != null ? AppServices.Links.AttachEntry(form) : null));

            // This guard recurs for every int, date, number and amount field. An empty source
            // value is skipped instead of being written as an empty value onto the target.
            if (!AppServices.Values.IsEmpty(AppServices.CaseInts.First(source)))
                AppServices.IntSetter.Set(AppServices.CaseInts.First(target), AppServices.IntGetter.Get(AppServices.CaseInts.First(source)));

            var outcome = AppServices.OutcomeOfAct.Get(source);
            AppServices.OutcomeLink.Set(target, (CaseOutcome)(outcome != null ? AppServices.Links.AttachEntry(outcome) : null));

            if (!AppServices.Values.IsEmpty(AppServices.CaseDates.First(source)))
                AppServices.DateSetter.Set(AppServices.CaseDates.First(target), AppServices.DateGetter.Get(AppServices.CaseDates.First(source)));
            // The second text is copied unconditionally, between the first and second date copies.
            // The order of field copies is kept as written and has no dependencies between steps.
            AppServices.TextSetter.Set(AppServices.CaseTexts.Second(target), AppServices.TextGetter.Get(AppServices.CaseTexts.Second(source)));
            if (!AppServices.Values.IsEmpty(AppServices.CaseDates.Second(source)))
                AppServices.DateSetter.Set(AppServices.CaseDates.Second(target), AppServices.DateGetter.Get(AppServices.CaseDates.Second(source)));
            if (!AppServices.Values.IsEmpty(AppServices.CaseDates.Third(source)))
                AppServices.DateSetter.Set(AppServices.CaseDates.Third(target), AppServices.DateGetter.Get(AppServices.CaseDates.Third(source)));
            if (!AppServices.Values.IsEmpty(AppServices.CaseNumbers.First(source)))
                AppServices.NumberSetter.Set(AppServices.CaseNumbers.First(target), AppServices.NumberGetter.Get(AppServices.CaseNumbers.First(source)));
            AppServices.TextSetter.Set(AppServices.CaseTexts.Third(target), AppServices.TextGetter.Get(AppServices.CaseTexts.Third(source)));
            AppServices.TextSetter.Set(AppServices.CaseTexts.Fourth(target), AppServices.TextGetter.Get(AppServices.CaseTexts.Fourth(source)));
            AppServices.TextSetter.Set(AppServices.CaseTexts.Fifth(target), AppServices.TextGetter.Get(AppServices.CaseTexts.Fifth(source)));
            if (!AppServices.Values.IsEmpty(AppServices.CaseInts.Second(source)))
                AppServices.IntSetter.Set(AppServices.CaseInts.Second(target), AppServices.IntGetter.Get(AppServices.CaseInts.Second(source)));
            AppServices.TextSetter.Set(AppServices.CaseTexts.Sixth(target), AppServices.TextGetter.Get(AppServices.CaseTexts.Sixth(source)));
            AppServices.TextSetter.Set(AppServices.CaseTexts.Seventh(target), AppServices.TextGetter.Get(AppServices.CaseTexts.Seventh(source)));
            if (!AppServices.Values.IsEmpty(AppServices.CaseNumbers.Second(source)))
                AppServices.NumberSetter.Set(AppServices.CaseNumbers.Second(target), AppServices.NumberGetter.Get(AppServices.CaseNumbers.Second(source)));

            var specialty = AppServices.SpecialtyOfAct.Get(source);
            AppServices.SpecialtyLink.Set(target, (Specialty)(specialty != null ? AppServices.Links.AttachEntry(specialty) : null));
            var department = AppServices.DepartmentOfAct.Get(source);
            AppServices.DepartmentLink.Set(target, (Department)(department != null ? AppServices.Links.AttachEntry(department) : null));
            var practitioner = AppServices.PractitionerOfAct.Get(source);
            AppServices.PractitionerLink.Set(target, (Practitioner)(practitioner != null ? AppServices.Links.AttachEntry(practitioner) : null));

            // The eighth text is the only text field that is guarded by an emptiness check. All
            // the other text fields are copied unconditionally.
            if (!AppServices.Values.IsEmpty(AppServices.CaseTexts.Eighth(source)))
                AppServices.TextSetter.Set(AppServices.CaseTexts.Eighth(target), AppServices.TextGetter.Get(AppServices.CaseTexts.Eighth(source)));
            if (!AppServices.Values.IsEmpty(AppServices.CaseAmounts.First(source)))
                AppServices.MoneySetter.Set(AppServices.CaseAmounts.First(target), AppServices.MoneyGetter.Get(AppServices.CaseAmounts.First(source)));
            if (!AppServices.Values.IsEmpty(AppServices.CaseAmounts.Second(source)))
                AppServices.MoneySetter.Set(AppServices.CaseAmounts.Second(target), AppServices.MoneyGetter.Get(AppServices.CaseAmounts.Second(source)));
            if (!AppServices.Values.IsEmpty(AppServices.CaseInts.Third(source)))
                AppServices.IntSetter.Set(AppServices.CaseInts.Third(target), AppServices.IntGetter.Get(AppServices.CaseInts.Third(source)));
            if (!AppServices.Values.IsEmpty(AppServices.CaseAmounts.Third(source)))
                AppServices.MoneySetter.Set(AppServices.CaseAmounts.Third(target), AppServices.MoneyGetter.Get(AppServices.CaseAmounts.Third(source)));
            AppServices.TextSetter.Set(AppServices.CaseTexts.Ninth(target), AppServices.TextGetter.Get(AppServices.CaseTexts.Ninth(source)));

            // The payment method link follows the same null-or-attach pattern as the other
            // references. After it, the third number is copied only when it is present in the
            // source.
            var paymentMethod = AppServices.PaymentMethodOfAct.Get(source);
            AppServices.PaymentMethodLink.Set(target, (PaymentMethod)(paymentMethod != null ? AppServices.Links.AttachEntry(paymentMethod) : null));
            if (!AppServices.Values.IsEmpty(AppServices.CaseNumbers.Third(source)))
                AppServices.NumberSetter.Set(AppServices.CaseNumbers.Third(target), AppServices.NumberGetter.Get(AppServices.CaseNumbers.Third(source)));

            // These locals are declared once and reused. items holds each child enumerator in
            // turn, and related is assigned only after the amounts are handled.
            Act related;
            CaseGroup caseGroup;
            IEnumerator<ActEntry> items;
            // A group record is built only when the source act has a group. GroupOfAct.Get(source)
            // is called again for each field read inside this block rather than being cached.
            if (AppServices.GroupOfAct.Get(source) != null)
            {
                // The group record is created in the invoice session and linked back to the
                // target. Its insert is queued before its fields are filled, in the same way as
                // the target.
                caseGroup = (CaseGroup)AppServices.EntityFactory.Create(((ActEntry)invoice).Session, "IES.KSG", true);
                AppServices.GroupCaseLink.Set(caseGroup, (TargetRecord)AppServices.Links.Attach(target));
                AppServices.Batch.Add(process, AppServices.Commands.Insert(caseGroup));
                // The group's text, number and first flag are copied only when they are present on
                // the source group. The same applies to all of the group's amounts and its second
                // flag below.
                if (!AppServices.Values.IsEmpty(AppServices.GroupTexts.First(AppServices.GroupOfAct.Get(source))))
                    AppServices.TextSetter.Set(AppServices.GroupTexts.First(caseGroup), AppServices.TextGetter.Get(AppServices.GroupTexts.First(AppServices.GroupOfAct.Get(source))));
                if (!AppServices.Values.IsEmpty(AppServices.GroupNumbers.First(AppServices.GroupOfAct.Get(source))))
                    AppServices.NumberSetter.Set(AppServices.GroupNumbers.First(caseGroup), AppServices.NumberGetter.Get(AppServices.GroupNumbers.First(AppServices.GroupOfAct.Get(source))));
                if (!AppServices.Values.IsEmpty(AppServices.GroupFlags.First(AppServices.GroupOfAct.Get(source))))
                    AppServices.FlagSetter.Set(AppServices.GroupFlags.First(caseGroup), AppServices.FlagGetter.Get(AppServices.GroupFlags.First(AppServices.GroupOfAct.Get(source))));

                // The group code reference is attached when it is present and set to null
                // otherwise.
                var groupCode = AppServices.GroupCodeOfGroup.Get(AppServices.GroupOfAct.Get(source));
                AppServices.GroupCodeLink.Set(caseGroup, (GroupCode)(groupCode != null ? AppServices.Links.AttachEntry(groupCode) : null));

                if (!AppServices.Values.IsEmpty(AppServices.GroupAmounts.First(AppServices.GroupOfAct.Get(source))))
                    AppServices.MoneySetter.Set(AppServices.GroupAmounts.First(caseGroup), AppServices.MoneyGetter.Get(AppServices.GroupAmounts.First(AppServices.GroupOfAct.Get(source))));
                if (!AppServices.Values.IsEmpty(AppServices.GroupAmounts.Second(AppServices.GroupOfAct.Get(source))))
                    AppServices.MoneySetter.Set(AppServices.GroupAmounts.Second(caseGroup), AppServices.MoneyGetter.Get(AppServices.GroupAmounts.Second(AppServices.GroupOfAct.Get(source))));
                if (!AppServices.Values.IsEmpty(AppServices.GroupAmounts.Third(AppServices.GroupOfAct.Get(source))))
                    AppServices.MoneySetter.Set(AppServices.GroupAmounts.Third(caseGroup), AppServices.MoneyGetter.Get(AppServices.GroupAmounts.Third(AppServices.GroupOfAct.Get(source))));
                if (!AppServices.Values.IsEmpty(AppServices.GroupAmounts.Fourth(AppServices.GroupOfAct.Get(source))))
                    AppServices.MoneySetter.Set(AppServices.GroupAmounts.Fourth(caseGroup), AppServices.MoneyGetter.Get(AppServices.GroupAmounts.Fourth(AppServices.GroupOfAct.Get(source))));
                if (!AppServices.Values.IsEmpty(AppServices.GroupAmounts.Fifth(AppServices.GroupOfAct.Get(source))))
                    AppServices.MoneySetter.Set(AppServices.GroupAmounts.Fifth(caseGroup), AppServices.MoneyGetter.Get(AppServices.GroupAmounts.Fifth(AppServices.GroupOfAct.Get(source))));

                // The first and second group references are handled separately through SetFirst
                // and SetSecond. Each one is null when the source group has no such reference.
                var firstRef = AppServices.GroupRefsOfGroup.First(AppServices.GroupOfAct.Get(source));
                AppServices.GroupRefLinks.SetFirst(caseGroup, (GroupRef)(firstRef != null ? AppServices.Links.AttachEntry(firstRef) : null));
                var secondRef = AppServices.GroupRefsOfGroup.Second(AppServices.GroupOfAct.Get(source));
                AppServices.GroupRefLinks.SetSecond(caseGroup, (GroupRef)(secondRef != null ? AppServices.Links.AttachEntry(secondRef) : null));

                if (!AppServices.Values.IsEmpty(AppServices.GroupFlags.Second(AppServices.GroupOfAct.Get(source))))
                    AppServices.FlagSetter.Set(AppServices.GroupFlags.Second(caseGroup), AppServices.FlagGetter.Get(AppServices.GroupFlags.Second(AppServices.GroupOfAct.Get(source))));
                if (!AppServices.Values.IsEmpty(AppServices.GroupAmounts.Sixth(AppServices.GroupOfAct.Get(source))))
                    AppServices.MoneySetter.Set(AppServices.GroupAmounts.Sixth(caseGroup), AppServices.MoneyGetter.Get(AppServices.GroupAmounts.Sixth(AppServices.GroupOfAct.Get(source))));

                // Each factor of the source group is copied into the invoice session, then
                // re-linked to the new group record and queued for insert. The originals stay
                // attached to the source group.
                items = AppServices.Sequences.Open(AppServices.GroupChildren.Factors(AppServices.GroupOfAct.Get(source)));
                try
                {
                    while (AppServices.Cursor.MoveNext(items))
                    {
                        // A fresh MessageList is passed to every Copy call, so messages from one
                        // copied row never accumulate into the next.
                        var factor = (GroupFactor)AppServices.Copier.Copy((GroupFactor)items.Current, new MessageList(CompareOperator.None), ((ActEntry)invoice).Session, 0, "IES.KSLP", false);
                        AppServices.FactorGroupLink.Set(factor, caseGroup);
                        AppServices.Batch.Add(process, AppServices.Commands.Insert(factor));
                    }
                }
                finally
                {
                    // The finally block disposes the enumerator even if a copy or an insert throws
                    // partway through. Every child loop below repeats this guard for the items
                    // variable it reuses.
                    if (items != null)
                        AppServices.Cleanup.Dispose(items);
                }

                // Criteria are handled exactly like the factors: copied into the invoice session,
                // linked to the new group record, and queued for insert.
                items = AppServices.Sequences.Open(AppServices.GroupChildren.Criteria(AppServices.GroupOfAct.Get(source)));
                try
                {
                    while (AppServices.Cursor.MoveNext(items))
                    {
                        var criterion = (GroupCriterion)AppServices.Copier.Copy((GroupCriterion)items.Current, new MessageList(CompareOperator.None), ((ActEntry)invoice).Session, 0, "IES.KSG_CRIT", false);
                        AppServices.CriterionGroupLink.Set(criterion, caseGroup);
                        AppServices.Batch.Add(process, AppServices.Commands.Insert(criterion));
                    }
                }
                finally
                {
                    if (items != null)
                        AppServices.Cleanup.Dispose(items);
                }
            }

            // On refusal, the target's fourth amount becomes a running total that starts at zero.
            // Each present source amount among the sixth, seventh and eighth is added to that
            // total and also copied to the matching target field.
            if (refusal)
            {
                // The fourth and fifth amounts are reset to zero before summing. This keeps the
                // totals from building on any value that was already there. The source's ninth
                // amount is not copied in this branch.
                AppServices.MoneySetter.Set(AppServices.CaseAmounts.Fourth(target), decimal.Zero);
                AppServices.MoneySetter.Set(AppServices.CaseAmounts.Fifth(target), decimal.Zero);
                // On refusal, the fourth int of the target is set to 2, no matter what the source
                // holds in that field.
                AppServices.IntSetter.Set(AppServices.CaseInts.Fourth(target), 2);
                // The fourth amount is read back on each step and increased by the amount being
                // added. Example: sixth 100, seventh empty, eighth 25 gives fourth = 0 + 100 + 25
                // = 125, with fifth left at 0.
                if (!AppServices.Values.IsEmpty(AppServices.CaseAmounts.Sixth(source)))
                {
                    PaymentLine total = AppServices.CaseAmounts.Fourth(target);
                    AppServices.MoneySetter.Set(total, AppServices.MoneyMath.Add(AppServices.MoneyGetter.Get(total), AppServices.MoneyGetter.Get(AppServices.CaseAmounts.Sixth(source))));
                    AppServices.MoneySetter.Set(AppServices.CaseAmounts.Sixth(target), AppServices.MoneyGetter.Get(AppServices.CaseAmounts.Sixth(source)));
                }
                // The seventh amount, when present, is added into the same running total in the
                // fourth amount and copied across as it stands.
                if (!AppServices.Values.IsEmpty(AppServices.CaseAmounts.Seventh(source)))
                {
                    PaymentLine total = AppServices.CaseAmounts.Fourth(target);
                    AppServices.MoneySetter.Set(total, AppServices.MoneyMath.Add(AppServices.MoneyGetter.Get(total), AppServices.MoneyGetter.Get(AppServices.CaseAmounts.Seventh(source))));
                    AppServices.MoneySetter.Set(AppServices.CaseAmounts.Seventh(target), AppServices.MoneyGetter.Get(AppServices.CaseAmounts.Seventh(source)));
                }
                // The eighth amount, when present, is the last one added to the total and is
                // copied across as it stands.
                if (!AppServices.Values.IsEmpty(AppServices.CaseAmounts.Eighth(source)))
                {
                    PaymentLine total = AppServices.CaseAmounts.Fourth(target);
                    AppServices.MoneySetter.Set(total, AppServices.MoneyMath.Add(AppServices.MoneyGetter.Get(total), AppServices.MoneyGetter.Get(AppServices.CaseAmounts.Eighth(source))));
                    AppServices.MoneySetter.Set(AppServices.CaseAmounts.Eighth(target), AppServices.MoneyGetter.Get(AppServices.CaseAmounts.Eighth(source)));
                }
            }
            else
            {
                // Without refusal, the fourth to ninth amounts are copied one to one. Each is
                // copied only when it is present on the source, and nothing is added together.
                if (!AppServices.Values.IsEmpty(AppServices.CaseAmounts.Fourth(source)))
                    AppServices.MoneySetter.Set(AppServices.CaseAmounts.Fourth(target), AppServices.MoneyGetter.Get(AppServices.CaseAmounts.Fourth(source)));
                if (!AppServices.Values.IsEmpty(AppServices.CaseAmounts.Fifth(source)))
                    AppServices.MoneySetter.Set(AppServices.CaseAmounts.Fifth(target), AppServices.MoneyGetter.Get(AppServices.CaseAmounts.Fifth(source)));
                if (!AppServices.Values.IsEmpty(AppServices.CaseAmounts.Sixth(source)))
                    AppServices.MoneySetter.Set(AppServices.CaseAmounts.Sixth(target), AppServices.MoneyGetter.Get(AppServices.CaseAmounts.Sixth(source)));
                if (!AppServices.Values.IsEmpty(AppServices.CaseAmounts.Seventh(source)))
                    AppServices.MoneySetter.Set(AppServices.CaseAmounts.Seventh(target), AppServices.MoneyGetter.Get(AppServices.CaseAmounts.Seventh(source)));
                if (!AppServices.Values.IsEmpty(AppServices.CaseAmounts.Eighth(source)))
                    AppServices.MoneySetter.Set(AppServices.CaseAmounts.Eighth(target), AppServices.MoneyGetter.Get(AppServices.CaseAmounts.Eighth(source)));
                // The ninth amount is copied only in this branch; the refusal branch skips it.
                if (!AppServices.Values.IsEmpty(AppServices.CaseAmounts.Ninth(source)))
                    AppServices.MoneySetter.Set(AppServices.CaseAmounts.Ninth(target), AppServices.MoneyGetter.Get(AppServices.CaseAmounts.Ninth(source)));
            }

            // The fourth date is copied after the amounts, using the same emptiness guard as the
            // other dates.
            if (!AppServices.Values.IsEmpty(AppServices.CaseDates.Fourth(source)))
                AppServices.DateSetter.Set(AppServices.CaseDates.Fourth(target), AppServices.DateGetter.Get(AppServices.CaseDates.Fourth(source)));

            // The related act is first looked up from the source using
            // InvoiceCase.SourceCondition. If that lookup finds nothing, the source's own related
            // act is used when it has one. If neither exists, the link stays unset.
            related = (TargetRecord)AppServices.ActLookup.Find(source, new ConditionGroup(InvoiceCase.SourceCondition));
            if (related != null)
                AppServices.RelatedActLink.Set(target, (Act)AppServices.Links.Attach(related));
            else if (AppServices.RelatedActOfAct.Get(source) != null)
                AppServices.RelatedActLink.Set(target, (Act)AppServices.Links.Attach(AppServices.RelatedActOfAct.Get(source)));

            // A document linked to the source is copied into the invoice session through
            // DocumentCopier, with the process passed in, rather than being attached to the target
            // by reference.
            if (AppServices.DocumentOfAct.Get(source) != null)
                AppServices.DocumentLink.Set(target, AppServices.DocumentCopier.Copy(((ActEntry)invoice).Session, process, AppServices.DocumentOfAct.Get(source)));

            // Referrals are duplicated: each copy is linked to the target and inserted, and the
            // source's referrals are left as they are.
            items = AppServices.Sequences.Open(AppServices.ActChildren.Referrals(source));
            try
            {
                while (AppServices.Cursor.MoveNext(items))
                {
                    var referral = (ServiceReferral)AppServices.Copier.Copy((ServiceReferral)items.Current, new MessageList(CompareOperator.None), ((ActEntry)invoice).Session, 0, "IES.SCHET_USL_NAPR", false);
                    AppServices.ReferralCaseLink.Set(referral, target);
                    AppServices.Batch.Add(process, AppServices.Commands.Insert(referral));
                }
            }
            finally
            {
                if (items != null)
                    AppServices.Cleanup.Dispose(items);
            }

            // Consultations are duplicated in the same way: each copy is linked to the target and
            // queued for insert.
            items = AppServices.Sequences.Open(AppServices.ActChildren.Consultations(source));
            try
            {
                while (AppServices.Cursor.MoveNext(items))
                {
                    var consultation = (Consultation)AppServices.Copier.Copy((Consultation)items.Current, new MessageList(CompareOperator.None), ((ActEntry)invoice).Session, 0, "IES.SCHET_SLUCH_CONS", false);
                    AppServices.ConsultationCaseLink.Set(consultation, target);
                    AppServices.Batch.Add(process, AppServices.Commands.Insert(consultation));
                }
            }
            finally
            {
                if (items != null)
                    AppServices.Cleanup.Dispose(items);
            }

            // Diagnoses are duplicated in the same way and queued for insert under the target.
            items = AppServices.Sequences.Open(AppServices.ActChildren.Diagnoses(source));
            try
            {
                while (AppServices.Cursor.MoveNext(items))
                {
                    var diagnosis = (CaseDiagnosis)AppServices.Copier.Copy((CaseDiagnosis)items.Current, new MessageList(CompareOperator.None), ((ActEntry)invoice).Session, 0, "IES.SCHET_SLUCH_DS", false);
                    AppServices.DiagnosisCaseLink.Set(diagnosis, target);
                    AppServices.Batch.Add(process, AppServices.Commands.Insert(diagnosis));
                }
            }
            finally
            {
                if (items != null)
                    AppServices.Cleanup.Dispose(items);
            }

            // The handling of sanctions depends on refusal. On refusal, each sanction is copied as
            // a new row. Otherwise the existing sanction is re-pointed to the target and updated.
            items = AppServices.Sequences.Open(AppServices.ActChildren.Sanctions(source));
            try
            {
                while (AppServices.Cursor.MoveNext(items))
                {
                    var sanction = (Sanction)items.Current;
                    // The copy's group link comes from the group read back from the target record,
                    // not from the group parameter.
                    if (refusal)
                    {
                        var copy = (Sanction)AppServices.Copier.Copy(sanction, new MessageList(CompareOperator.None), ((ActEntry)invoice).Session, 0, "IES.SCHET_SLUCH_SANK", false);
                        AppServices.SanctionCaseLink.Set(copy, (Act)AppServices.Links.Attach(target));
                        AppServices.SanctionGroupLink.Set(copy, (ActGroup)AppServices.Links.Attach(AppServices.GroupOfRecord.Get(target)));
                        AppServices.Batch.Add(process, AppServices.Commands.Insert(copy));
                    }
                    else
                    {
                        // Without refusal, the existing sanction is attached and moved. Its group
                        // and case links now point to the target, and an update is queued instead
                        // of an insert.
                        var moved = (Sanction)AppServices.Links.Attach(sanction);
                        AppServices.SanctionGroupLink.Set(moved, (ActGroup)AppServices.Links.Attach(AppServices.GroupOfRecord.Get(target)));
                        AppServices.SanctionCaseLink.Set(moved, (Act)AppServices.Links.Attach(target));
                        AppServices.Batch.Add(process, AppServices.Commands.Update(moved));
                    }
                }
            }
            finally
            {
                if (items != null)
                    AppServices.Cleanup.Dispose(items);
            }

            // Each source service becomes a brand-new invoice service built field by field, rather
            // than being produced by the generic Copier.
            items = AppServices.Sequences.Open(AppServices.ActChildren.Services(source));
            try
            {
                while (AppServices.Cursor.MoveNext(items))
                {
                    var sourceService = (SourceService)items.Current;
                    // The service is created in the invoice session and linked to the target
                    // before any of its fields are set.
                    var service = (InvoiceService)AppServices.EntityFactory.Create(((ActEntry)invoice).Session, "IES.OMS_SCHET_USL", true);
                    AppServices.ServiceCaseLink.Set(service, target);
                    // The first service text is read through FieldReader with
                    // SourceService.KeyCondition, while every other text uses TextGetter. The
                    // service's dates, amounts and int field are copied only when present, and its
                    // other texts are copied unconditionally.
                    AppServices.TextSetter.Set(AppServices.ServiceTexts.First(service), AppServices.FieldReader.Read(sourceService, new ConditionGroup(SourceService.KeyCondition)));
                    AppServices.TextSetter.Set(AppServices.ServiceTexts.Second(service), AppServices.TextGetter.Get(AppServices.ServiceTexts.Second(sourceService)));
                    AppServices.TextSetter.Set(AppServices.ServiceTexts.Third(service), AppServices.TextGetter.Get(AppServices.ServiceTexts.Third(sourceService)));
                    if (!AppServices.Values.IsEmpty(AppServices.ServiceDates.First(sourceService)))
                        AppServices.DateSetter.Set(AppServices.ServiceDates.First(service), AppServices.DateGetter.Get(AppServices.ServiceDates.First(sourceService)));
                    if (!AppServices.Values.IsEmpty(AppServices.ServiceDates.Second(sourceService)))
                        AppServices.DateSetter.Set(AppServices.ServiceDates.Second(service), AppServices.DateGetter.Get(AppServices.ServiceDates.Second(sourceService)));
                    AppServices.TextSetter.Set(AppServices.ServiceTexts.Fourth(service), AppServices.TextGetter.Get(AppServices.ServiceTexts.Fourth(sourceService)));
                    if (!AppServices.Values.IsEmpty(AppServices.ServiceAmounts.First(sourceService)))
                        AppServices.MoneySetter.Set(AppServices.ServiceAmounts.First(service), AppServices.MoneyGetter.Get(AppServices.ServiceAmounts.First(sourceService)));
                    if (!AppServices.Values.IsEmpty(AppServices.ServiceAmounts.Second(sourceService)))
                        AppServices.MoneySetter.Set(AppServices.ServiceAmounts.Second(service), AppServices.MoneyGetter.Get(AppServices.ServiceAmounts.Second(sourceService)));
                    if (!AppServices.Values.IsEmpty(AppServices.ServiceAmounts.Third(sourceService)))
                        AppServices.MoneySetter.Set(AppServices.ServiceAmounts.Third(service), AppServices.MoneyGetter.Get(AppServices.ServiceAmounts.Third(sourceService)));
                    AppServices.TextSetter.Set(AppServices.ServiceTexts.Fifth(service), AppServices.TextGetter.Get(AppServices.ServiceTexts.Fifth(sourceService)));
                    AppServices.TextSetter.Set(AppServices.ServiceTexts.Sixth(service), AppServices.TextGetter.Get(AppServices.ServiceTexts.Sixth(sourceService)));
                    AppServices.TextSetter.Set(AppServices.ServiceTexts.Seventh(service), AppServices.TextGetter.Get(AppServices.ServiceTexts.Seventh(sourceService)));

                    // The service's profile, specialty, department, practitioner and code
                    // references each use the same null-or-attach rule as the case-level
                    // references.
                    var serviceProfile = AppServices.ProfileOfService.Get(sourceService);
                    AppServices.ServiceProfileLink.Set(service, (CareProfile)(serviceProfile != null ? AppServices.Links.AttachEntry(serviceProfile) : null));
                    var serviceSpecialty = AppServices.SpecialtyOfService.Get(sourceService);
                    AppServices.ServiceSpecialtyLink.Set(service, (Specialty)(serviceSpecialty != null ? AppServices.Links.AttachEntry(serviceSpecialty) : null));
                    var serviceDepartment = AppServices.DepartmentOfService.Get(sourceService);
                    AppServices.ServiceDepartmentLink.Set(service, (Department)(serviceDepartment != null ? AppServices.Links.AttachEntry(serviceDepartment) : null));
                    var servicePractitioner = AppServices.PractitionerOfService.Get(sourceService);
                    AppServices.ServicePractitionerLink.Set(service, (Practitioner)(servicePractitioner != null ? AppServices.Links.AttachEntry(servicePractitioner) : null));
                    var serviceCode = AppServices.CodeOfService.Get(sourceService);
                    AppServices.ServiceCodeLink.Set(service, (ServiceCode)(serviceCode != null ? AppServices.Links.AttachEntry(serviceCode) : null));

                    // The service insert is queued only after all of its fields and links are set.
                    // This is unlike the target and group records, whose inserts are queued first.
                    if (!AppServices.Values.IsEmpty(AppServices.ServiceInts.First(sourceService)))
                        AppServices.IntSetter.Set(AppServices.ServiceInts.First(service), AppServices.IntGetter.Get(AppServices.ServiceInts.First(sourceService)));
                    AppServices.Batch.Add(process, AppServices.Commands.Insert(service));
                }
            }
            finally
            {
                if (items != null)
                    AppServices.Cleanup.Dispose(items);
            }

            // Items are not copied. Each existing item is re-linked to the target and an update is
            // queued, so it moves away from the source.
            items = AppServices.Sequences.Open(AppServices.ActChildren.Items(source));
            try
            {
                while (AppServices.Cursor.MoveNext(items))
                {
                    var item = (CaseItem)items.Current;
                    AppServices.ItemCaseLink.Set(item, (Act)AppServices.Links.Attach(target));
                    AppServices.Batch.Add(process, AppServices.Commands.Update(item));
                }
            }
            finally
            {
                if (items != null)
                    AppServices.Cleanup.Dispose(items);
            }

            // Notes are moved the same way: each one is re-linked to the target and updated in
            // place.
            items = AppServices.Sequences.Open(AppServices.ActChildren.Notes(source));
            try
            {
                while (AppServices.Cursor.MoveNext(items))
                {
                    var note = (CaseNote)items.Current;
                    AppServices.NoteCaseLink.Set(note, (Act)AppServices.Links.Attach(target));
                    AppServices.Batch.Add(process, AppServices.Commands.Update(note));
                }
            }
            finally
            {
                if (items != null)
                    AppServices.Cleanup.Dispose(items);
            }

            // Entries are moved in place as well. Each one gets both a case link and a group link
            // pointing at the target side.
            items = AppServices.Sequences.Open(AppServices.ActChildren.Entries(source));
            try
            {
                while (AppServices.Cursor.MoveNext(items))
                {
                    var entry = (CaseEntry)items.Current;
                    AppServices.EntryCaseLink.Set(entry, (Act)AppServices.Links.Attach(target));
                    // The entry's group link comes from the group read back from the target
                    // record, which is the same source the sanction handling uses.
                    AppServices.EntryGroupLink.Set(entry, (ActGroup)AppServices.Links.Attach(AppServices.GroupOfRecord.Get(target)));
                    AppServices.Batch.Add(process, AppServices.Commands.Update(entry));
                }
            }
            finally
            {
                if (items != null)
                    AppServices.Cleanup.Dispose(items);
            }
        }
    }
}
