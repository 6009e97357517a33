/*
 * Turns one case record into a new outgoing record for a billing period and attaches it to an
 * account. Most scalar fields are copied directly from the case. Some fields need more work: the
 * policy data is chosen from the case or from its linked policy depending on an option flag, and
 * the care-kind field is chosen through a chain of fallbacks. Linked organization, profile and
 * specialty entities are copied, and the patient is cloned. Each act entry of the case is then
 * exported under the new record. The record is registered with the process log, optionally tied to
 * an act group, linked to the account and added to the account's record list.
 */
using System.Collections.Generic;
using RaldaVia.Common;

namespace Billing3 {
    /// <summary>
    /// Derives from Reporting.ReportBase, and the one member here is static, so it needs no
    /// instance state from the base.
    /// </summary>
    internal class InvoiceExporter : Reporting.ReportBase {
        /// <summary>
        /// Returns null for skipped cases; otherwise it returns the record after it has been
        /// attached to the account. Callers must handle the null result.
        /// </summary>
        public static
            Records.OutRecord
            BuildAccountOutRecord(
                Periods.BillingPeriod period,
                Cases.CaseRecord source,
                MedicalActResultTypes.AccountEntity account,
                Process process) {
            // The skip filter is checked before anything is created, so a skipped case produces no
            // record, no process-log entry and no entries.
            if (!AppServices.CaseFilter.IsSkipped(source)) {
                // Source options come from the first element of the cached option values and are
                // read only for the use-policy-data flag in the policy branch below.
                InsuranceSource.SourceOptions options =
                    ((Caching.RecordCacheBase<string, InsuranceSource.SourceOptions>) Caches.CacheRegistry.EmptyCast).GetValues()[0];
                // Creates the outgoing entity within the given period; every later step writes
                // into this object.
                Sources.SourceRecord record = (Sources.SourceRecord) AppServices.EntityFactory.Create(period,
                    "IES.MTR_SCHET_OUT_ZAP", true);
                // Registers the new record's key with the process right after creation, before any
                // fields are filled.
                AppServices.ProcessLog.Register(process, AppServices.EntityInfo.GetKey(record));
                // Number, series and MO code are copied unconditionally, including when they are
                // empty on the case.
                AppServices.TextFields.Set(AppServices.RecordFields.Number(record),
                    AppServices.TextValues.Get(AppServices.RecordFields.Number(source)));
                AppServices.TextFields.Set(AppServices.RecordFields.Series(record),
                    AppServices.TextValues.Get(AppServices.RecordFields.Series(source)));
                AppServices.TextFields.Set(AppServices.RecordFields.MoCode(record),
                    AppServices.TextValues.Get(AppServices.RecordFields.MoCode(source)));
                // The organization is copied rather than shared, and the copy is made only when a
                // lookup hit exists, so a missing organization assigns null.
                Organizations.MedicalOrganization organization = AppServices.MoLookup.Find(source);
                Organizations.MedicalOrganization organizationCopy = organization == null
                    ? null
                    : (Organizations.MedicalOrganization) AppServices.EntityCopies.Copy(organization);
                AppServices.MoAssignment.Set(record, organizationCopy);
                // The start date, card number, visit date and end date are copied only when
                // non-empty on the case, so an empty source leaves the new record's field at
                // whatever the factory set.
                if (!AppServices.FieldChecks.IsEmpty(AppServices.RecordDates.StartDate(source))) {
                    AppServices.DateFields.Set(AppServices.RecordDates.StartDate(record),
                        AppServices.DateValues.Get(AppServices.RecordDates.StartDate(source)));
                }
                if (!AppServices.FieldChecks.IsEmpty(AppServices.RecordFields.CardNumber(source))) {
                    AppServices.TextFields.Set(AppServices.RecordFields.CardNumber(record),
                        AppServices.TextValues.Get(AppServices.RecordFields.CardNumber(source)));
                }
                if (!AppServices.FieldChecks.IsEmpty(AppServices.RecordDates.VisitDate(source))) {
                    AppServices.DateFields.Set(AppServices.RecordDates.VisitDate(record),
                        AppServices.DateValues.Get(AppServices.RecordDates.VisitDate(source)));
                }
                if (!AppServices.FieldChecks.IsEmpty(AppServices.RecordDates.EndDate(source))) {
                    AppServices.DateFields.Set(AppServices.RecordDates.EndDate(record),
                        AppServices.DateValues.Get(AppServices.RecordDates.EndDate(source)));
                }
                // Result, defect fields, responsible MO and payer fields below are copied
                // unconditionally; only the quantity goes through an integer conversion.
                AppServices.TextFields.Set(AppServices.RecordFields.Result(record),
                    AppServices.TextValues.Get(AppServices.RecordFields.Result(source)));
                AppServices.TextFields.Set(AppServices.RecordFields.DefectCode(record),
                    AppServices.TextValues.Get(AppServices.RecordFields.DefectCode(source)));
                AppServices.TextFields.Set(AppServices.RecordFields.DefectReason(record),
                    AppServices.TextValues.Get(AppServices.RecordFields.DefectReason(source)));
                AppServices.TextFields.Set(AppServices.RecordFields.DefectComment(record),
                    AppServices.TextValues.Get(AppServices.RecordFields.DefectComment(source)));
                AppServices.TextFields.Set(AppServices.RecordFields.DefectGroup(record),
                    AppServices.TextValues.Get(AppServices.RecordFields.DefectGroup(source)));
                // Quantity is read from the case, converted with ToInt32 and written as an integer
                // value.
                AppServices.IntValues.Set(AppServices.RecordCounters.Quantity(record),
                    AppServices.Conversion.ToInt32(AppServices.RecordCounters.Quantity(source)));
                AppServices.TextFields.Set(AppServices.RecordFields.ResponsibleMo(record),
                    AppServices.TextValues.Get(AppServices.RecordFields.ResponsibleMo(source)));
                AppServices.TextFields.Set(AppServices.RecordFields.PayerCode(record),
                    AppServices.TextValues.Get(AppServices.RecordFields.PayerCode(source)));
                AppServices.TextFields.Set(AppServices.RecordFields.PayerName(record),
                    AppServices.TextValues.Get(AppServices.RecordFields.PayerName(source)));
                AppServices.TextFields.Set(AppServices.RecordFields.PayerInn(record),
                    AppServices.TextValues.Get(AppServices.RecordFields.PayerInn(source)));
                AppServices.TextFields.Set(AppServices.RecordFields.PayerKpp(record),
                    AppServices.TextValues.Get(AppServices.RecordFields.PayerKpp(source)));
                AppServices.TextFields.Set(AppServices.RecordFields.PayerOkato(record),
                    AppServices.TextValues.Get(AppServices.RecordFields.PayerOkato(source)));
                // Falls back to the case's own policy fields when the use-policy-data option is
                // off, when there is no linked policy, or when that policy lacks a number or kind.
                // Example: option on, but the policy has an empty kind, so this branch runs.
                if (!AppServices.Flags.IsOn(AppServices.OptionValues.UsePolicyData(options)) ||
                    AppServices.PolicyData.GetPolicy(source) == null ||
                    AppServices.FieldChecks.IsEmpty(AppServices.PolicyFields.Number(AppServices.PolicyData.GetPolicy(source))) ||
                    AppServices.FieldChecks.IsEmpty(AppServices.PolicyFields.Kind(AppServices.PolicyData.GetPolicy(source)))) {
                    // Policy type and series/number are taken from the case itself, with the type
                    // copied when present.
                    PolicyKinds.PolicyType policyType = AppServices.PolicyTypeLinks.GetPolicyType(source);
                    PolicyKinds.PolicyType policyTypeCopy = policyType == null
                        ? null
                        : (PolicyKinds.PolicyType) AppServices.EntityCopies.Copy(policyType);
                    AppServices.PolicyTypeAssignment.Set(record, policyTypeCopy);
                    AppServices.TextFields.Set(AppServices.RecordFields.PolicySeries(record),
                        AppServices.TextValues.Get(AppServices.RecordFields.PolicySeries(source)));
                    AppServices.TextFields.Set(AppServices.RecordFields.PolicyNumber(record),
                        AppServices.TextValues.Get(AppServices.RecordFields.PolicyNumber(source)));
                }
                else if (TextMatcher.IsMatch(AppServices.TextValues.Get(AppServices.PolicyFields.Kind(AppServices.PolicyData.GetPolicy(source))), "C")) {
                    // Kind "C": lookup type 1 is assigned, and both series and number come from
                    // the linked policy.
                    AppServices.PolicyTypeAssignment.Set(record, (PolicyKinds.PolicyType) AppServices.Lookups.Find("IES.F008_OMS_TYPE", 1));
                    AppServices.TextFields.Set(AppServices.RecordFields.PolicySeries(record),
                        AppServices.TextValues.Get(AppServices.PolicyFields.Series(AppServices.PolicyData.GetPolicy(source))));
                    AppServices.TextFields.Set(AppServices.RecordFields.PolicyNumber(record),
                        AppServices.TextValues.Get(AppServices.PolicyFields.Number(AppServices.PolicyData.GetPolicy(source))));
                }
                else if (TextMatcher.IsMatch(AppServices.TextValues.Get(AppServices.PolicyFields.Kind(AppServices.PolicyData.GetPolicy(source))), "В") &&
                         AppServices.TextValues.Get(AppServices.PolicyFields.Number(AppServices.PolicyData.GetPolicy(source))).Length == 9) {
                    // Kind "В" with a number exactly 9 characters long, for example "123456789":
                    // lookup type 2 is assigned and only the number is set, so the series is not
                    // written here. A "В" policy with any other length falls to the last branch.
                    AppServices.PolicyTypeAssignment.Set(record, (PolicyKinds.PolicyType) AppServices.Lookups.Find("IES.F008_OMS_TYPE", 2));
                    AppServices.TextFields.Set(AppServices.RecordFields.PolicyNumber(record),
                        AppServices.TextValues.Get(AppServices.PolicyFields.Number(AppServices.PolicyData.GetPolicy(source))));
                }
                else if (TextMatcher.IsMatch(AppServices.TextValues.Get(AppServices.PolicyFields.Kind(AppServices.PolicyData.GetPolicy(source))), "П") ||
                         TextMatcher.IsMatch(AppServices.TextValues.Get(AppServices.PolicyFields.Kind(AppServices.PolicyData.GetPolicy(source))), "Э") ||
                         TextMatcher.IsMatch(AppServices.TextValues.Get(AppServices.PolicyFields.Kind(AppServices.PolicyData.GetPolicy(source))), "К")) {
                    // Kinds "П", "Э" or "К": lookup type 3 is assigned, and the policy number is
                    // taken from the policy's Code field, not its Number; the series is not
                    // written.
                    AppServices.PolicyTypeAssignment.Set(record, (PolicyKinds.PolicyType) AppServices.Lookups.Find("IES.F008_OMS_TYPE", 3));
                    AppServices.TextFields.Set(AppServices.RecordFields.PolicyNumber(record),
                        AppServices.TextValues.Get(AppServices.PolicyFields.Code(AppServices.PolicyData.GetPolicy(source))));
                }
                else {
                    // Any other kind falls back to the same case-based copy as the first branch.
                    PolicyKinds.PolicyType sourcePolicyType = AppServices.PolicyTypeLinks.GetPolicyType(source);
                    PolicyKinds.PolicyType sourcePolicyTypeCopy = sourcePolicyType == null
                        ? null
                        : (PolicyKinds.PolicyType) AppServices.EntityCopies.Copy(sourcePolicyType);
                    AppServices.PolicyTypeAssignment.Set(record, sourcePolicyTypeCopy);
                    AppServices.TextFields.Set(AppServices.RecordFields.PolicySeries(record),
                        AppServices.TextValues.Get(AppServices.RecordFields.PolicySeries(source)));
                    AppServices.TextFields.Set(AppServices.RecordFields.PolicyNumber(record),
                        AppServices.TextValues.Get(AppServices.RecordFields.PolicyNumber(source)));
                }
                // Profile and specialty both come from profile links and are copied only when
                // non-null before being assigned.
                Profiles.ServiceProfile profile = AppServices.ProfileLinks.GetProfile(source);
                Profiles.ServiceProfile profileCopy =
                    profile == null ? null : (Profiles.ServiceProfile) AppServices.EntityCopies.Copy(profile);
                AppServices.ProfileAssignment.SetProfile(record, profileCopy);
                Profiles.ServiceProfile specialty = AppServices.ProfileLinks.GetSpecialty(source);
                Profiles.ServiceProfile specialtyCopy = specialty == null
                    ? null
                    : (Profiles.ServiceProfile) AppServices.EntityCopies.Copy(specialty);
                AppServices.ProfileAssignment.SetSpecialty(record, specialtyCopy);
                // The care kind is chosen by priority: the detailed case's kind, then the policy
                // code, then the case's policy number, else an empty string. A source must parse
                // to a value above 0 to be used, so a kind of "0" falls through to the next
                // choice.
                CaseKinds.DetailedCase detailedCase = source as CaseKinds.DetailedCase;
                if (detailedCase != null
                    &&
                    !AppServices.FieldChecks.IsEmpty(AppServices.DetailedCaseFields.Kind(detailedCase))
                    &&
                    AppServices.Parsing.ToInt(
                        AppServices.TextValues.Get(
                            AppServices.DetailedCaseFields.Kind(detailedCase))) >
                    0) {
                    AppServices.TextFields.Set(AppServices.ExtraFields.CareKind(record),
                        AppServices.TextValues.Get(
                            AppServices.DetailedCaseFields.Kind(detailedCase)));
                }
                else if (AppServices.PolicyData.GetPolicy(source) != null
                         &&
                         !AppServices.FieldChecks.IsEmpty(
                             AppServices.PolicyFields.Code(
                                 AppServices.PolicyData.GetPolicy(source)))
                         && AppServices.Parsing.ToInt(
                             AppServices.TextValues.Get(
                                 AppServices.PolicyFields.Code(
                                     AppServices.PolicyData.GetPolicy(source)))) > 0) {
                    // Used only when the case is not a detailed case with a positive kind, and the
                    // linked policy has a code that parses above 0.
                    AppServices.TextFields.Set(AppServices.ExtraFields.CareKind(record),
                        AppServices.TextValues.Get(
                            AppServices.PolicyFields.Code(
                                AppServices.PolicyData.GetPolicy(source))));
                }
                else if (AppServices.PolicyTypeLinks.GetPolicyType(source) != null &&
                         AppServices.Conversion.ToInt32(
                             AppServices.PolicyTypeCodes.GetCode(
                                 AppServices.PolicyTypeLinks.GetPolicyType(source))) == 3
                         &&
                         !AppServices.FieldChecks.IsEmpty(
                             AppServices.RecordFields.PolicyNumber(source))
                         && AppServices.Parsing.ToInt(
                             AppServices.TextValues.Get(
                                 AppServices.RecordFields.PolicyNumber(source))) ==
                         16) {
                    // Requires the case's policy type to have code 3 and the case's policy number
                    // to parse to exactly 16; the number text is then stored as the care kind.
                    AppServices.TextFields.Set(AppServices.ExtraFields.CareKind(record),
                        AppServices.TextValues.Get(
                            AppServices.RecordFields.PolicyNumber(source)));
                }
                else {
                    // Explicitly writes an empty string so the field is always set on this path.
                    AppServices.TextFields.Set(AppServices.ExtraFields.CareKind(record), "");
                }
                // The patient is cloned rather than copied, and only when a patient is linked;
                // otherwise the patient stays unassigned.
                if (AppServices.PatientLinks.GetPatient(source) != null) {
                    AppServices.PatientAssignment.SetPatient(record,
                        (Patients.PatientInfo) AppServices.EntityCopies.Clone(AppServices.PatientLinks.GetPatient(source)));
                }
                // The four sums use the CaseRecord field identifiers for both reading the case and
                // writing the record.
                AppServices.AmountWriter.Set(record, Cases.CaseRecord.TariffSum, AppServices.AmountReader.Get(source, Cases.CaseRecord.TariffSum));
                AppServices.AmountWriter.Set(record, Cases.CaseRecord.InvoicedSum, AppServices.AmountReader.Get(source, Cases.CaseRecord.InvoicedSum));
                AppServices.AmountWriter.Set(record, Cases.CaseRecord.AcceptedSum, AppServices.AmountReader.Get(source, Cases.CaseRecord.AcceptedSum));
                AppServices.AmountWriter.Set(record, Cases.CaseRecord.PaidSum, AppServices.AmountReader.Get(source, Cases.CaseRecord.PaidSum));
                // Stays null when the case has no group source; AddEntry below then receives null
                // for the group.
                Groups.ActGroup group = null;
                if (AppServices.GroupLinks.GetGroupSource(source) != null) {
                    // The group is loaded before the entries are exported, so each entry can be
                    // added with the group already in hand.
                    group = AppServices.ActGroups.Load(period, process, AppServices.GroupLinks.GetGroupSource(source), false);
                    // The group gets a clone of the record as it stands now, before the entries
                    // are added and the account is linked.
                    AppServices.GroupRecords.SetRecord(group, (Sources.SourceRecord) AppServices.EntityCopies.Clone(record));
                    AppServices.GroupAccounts.SetAccount(group, Casting.TypeCast.To<MedicalActResultTypes.AccountEntity>(account));
                }
                // Entries are walked through an explicit enumerator so the finally block can
                // dispose it even if AddEntry throws.
                IEnumerator<Entries.ActEntry> entries = AppServices.Sequences.GetEnumerator(AppServices.CaseEntries.GetEntries(source));
                try {
                    while (AppServices.Enumerators.MoveNext(entries)) {
                        // The explicit cast throws InvalidCastException for any entry that is not
                        // a TargetRecord, which stops the export partway through.
                        Targets.TargetRecord target = (Targets.TargetRecord) entries.Current;
                        AppServices.EntryExport.AddEntry(period, process, record, target, group);
                    }
                }
                finally {
                    // Guards against a null enumerator before disposing it.
                    if (entries != null) {
                        AppServices.Disposal.Dispose(entries);
                    }
                }
                // The account link is set only after all entries have been exported.
                AppServices.AccountLinks.SetAccount(record, Casting.TypeCast.To<MedicalActResultTypes.AccountEntity>(account));
                // The record is added to the account's record list last, so the account only holds
                // the record once it is fully built.
                AppServices.RecordLists.Add(AppServices.AccountRecords.GetRecords(account), record);
                return record;

            }
            else {
                // Skipped cases return null with no side effects.
                return null;
            }

        }

    }
}
