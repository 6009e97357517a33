/*
 * Holds company settings records in a keyed store and derives lookups from them. The constructor
 * sets the store path and publishes the holder as Instance, and CreateDefinition lists the related
 * columns loaded with each record. SettingsSnapshot reads MIN_CBRF rates and splits them into two
 * lists by type code. FindSetting picks a record for a code, either by company code or by its
 * first two characters against an insurer OKATO, and ResolveDate chooses a request item's date
 * from the first record's date mode. A custom "RefreshLpuSettingsHolder" action reloads the store.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RaldaVia.Common;
using CompanySettingsModel;
using App.Company;
using HealthInsurer.Registry;
using Tfoms.Reporting;
using Integration.Queues;
using QueueSignatureModels;
using MinCbrfRates;
using Dictionaries.CbrfTypes;
using MedicalRequests2;

namespace App.CompanySettings
{
    public partial class CompanySettingsHolder : SettingsStore<string, CompanySettings2>
    {
        public partial class SettingsSnapshot
        {
            public SettingsSnapshot()
            {
                // Both lists exist before the query runs, so a snapshot with no matching rates
                // still exposes empty lists rather than nulls.
                MinRatesType1 = new List<SettingEntry>();
                MinRatesType2 = new List<SettingEntry>();
                List<SettingEntry> firstTypeRates = MinRatesType1;
                List<SettingEntry> secondTypeRates = MinRatesType2;
                // The filter targets the MIN_CBRF entity; the column appends below decide which
                // fields each returned rate carries.
                ReasonFilter filter = new ReasonFilter("IXRARIX.MIN_CBRF");
                Runtime2.MemberAppender.Append(Runtime2.FilterColumnsReader.GetColumns(filter), MinCbrf.DateBeginColumn);
                Runtime2.MemberAppender.Append(Runtime2.FilterColumnsReader.GetColumns(filter), MinCbrf.PriceColumn);
                // The type's code is loaded through the type reference because the split below
                // compares that code, not the reference itself.
                Runtime2.PropertyAdder.Add(Runtime2.FilterColumnsReader.GetColumns(filter), new ColumnSet(new ParameterValue[] { MinCbrf.CbrfTypeColumn, CbrfType.CodeKey }));
                ((IExpressionHolder)filter).Order = new FilterSet();
                // Ordering by start date gives each list the same start-date order as the query
                // result.
                Runtime2.OrderAppender.Append(((IExpressionHolder)filter).Order, MinCbrf.DateBeginColumn);
                foreach (MinCbrf rate in Runtime2.QueryRunner.Run(filter))
                {
                    SettingEntry entry = new SettingEntry();
                    entry.StartDate = Runtime2.DateConverter.ToDate(Runtime2.MinCbrfReader.GetDateBegin(rate));
                    entry.Price = Runtime2.DecimalConverter.ToDecimal(Runtime2.MinCbrfReader.GetPrice(rate));
                    // Rows are routed by type code "1" or "2". A row with any other code, for
                    // example "3", reaches neither branch and is dropped.
                    if (Runtime2.TextComparer.AreEqual(Runtime2.StringFormatter.Format(Runtime2.CbrfTypeKeyReader.GetKey(Runtime2.MinCbrfReader.GetCbrfType(rate))), "1")) { firstTypeRates.Add(entry); }
                    else if (Runtime2.TextComparer.AreEqual(Runtime2.StringFormatter.Format(Runtime2.CbrfTypeKeyReader.GetKey(Runtime2.MinCbrfReader.GetCbrfType(rate))), "2")) { secondTypeRates.Add(entry); }
                }
            }
        }
        /// <summary>
        /// Returns null while _snapshot is unset, which includes every point after Reset until a
        /// new snapshot is assigned.
        /// </summary>
        public SettingsSnapshot Snapshot { get { return _snapshot?.GetValue(); } }
        /// <summary>
        /// Instance is overwritten on each construction, so the most recently built holder is the
        /// one published.
        /// </summary>
        public CompanySettingsHolder() { Runtime2.HolderInitializer.Initialize(this, ""); _PATH = "IXRARIX.COMPANY_SETTINGS"; _HEIGHT = Runtime2.ValueReader.Read(Runtime2.DefaultValueProvider.Get()); Instance = this; }
        /// <summary>
        /// Clearing _snapshot after the base reset keeps Snapshot from serving rates derived from
        /// the discarded data.
        /// </summary>
        protected override void Reset() { base.Reset(); _snapshot = null; }
        protected override ValidationResult CreateDefinition()
        {
            ValidationResult _out = base.CreateDefinition();
            // Starts from the base definition and adds related paths. Each ColumnSet walks from
            // the settings record through a reference to the attributes loaded with it.
            Runtime2.MemberAppender.Append(_out, KeyAttributeInfo.AllAttributes);
            Runtime2.PropertyAdder.Add(_out, new ColumnSet(new ParameterValue[] { CompanySettings2.CompanyKey, KeyAttributeInfo.AllAttributes }));
            // The insurer code and its territorial OKATO are loaded here because FindSetting reads
            // the insurer OKATO for kind-1 keys.
            Runtime2.PropertyAdder.Add(_out, new ColumnSet(new ParameterValue[] { CompanySettings2.CompanyKey, Company2.SmoKey, SmoRecord.smoCodeKey }));
            Runtime2.PropertyAdder.Add(_out, new ColumnSet(new ParameterValue[] { CompanySettings2.CompanyKey, Company2.SmoKey, SmoRecord.tfOkatoKey }));
            Runtime2.PropertyAdder.Add(_out, new ColumnSet(new ParameterValue[] { CompanySettings2.CompanyKey, Company2.TfomsKey, TerritorialFundRecord.okatoKey }));
            Runtime2.PropertyAdder.Add(_out, new ColumnSet(new ParameterValue[] { CompanySettings2.CompanyStopListSettingsKey, KeyAttributeInfo.AllAttributes }));
            Runtime2.PropertyAdder.Add(_out, new ColumnSet(new ParameterValue[] { CompanySettings2.CompanyDictionaryServicesKey, KeyAttributeInfo.AllAttributes }));
            Runtime2.PropertyAdder.Add(_out, new ColumnSet(new ParameterValue[] { CompanySettings2.ServiceLinksKey, KeyAttributeInfo.AllAttributes }));
            Runtime2.PropertyAdder.Add(_out, new ColumnSet(new ParameterValue[] { CompanySettings2.IntegrationQueuesKey, KeyAttributeInfo.AllAttributes }));
            // The queue path is narrowed by entity name, so RABBIT_QUEUE and FOLDER_QUEUE entries
            // each get their own attributes and queue options.
            Runtime2.PropertyAdder.Add(_out, new ColumnSet(new ParameterValue[] { CompanySettings2.IntegrationQueuesKey, new EntityNameRef("IXRARIX.RABBIT_QUEUE"), KeyAttributeInfo.AllAttributes }));
            Runtime2.PropertyAdder.Add(_out, new ColumnSet(new ParameterValue[] { CompanySettings2.IntegrationQueuesKey, new EntityNameRef("IXRARIX.RABBIT_QUEUE"), QueueOptions.SettingsKey, KeyAttributeInfo.AllAttributes }));
            Runtime2.PropertyAdder.Add(_out, new ColumnSet(new ParameterValue[] { CompanySettings2.IntegrationQueuesKey, new EntityNameRef("IXRARIX.FOLDER_QUEUE"), KeyAttributeInfo.AllAttributes }));
            Runtime2.PropertyAdder.Add(_out, new ColumnSet(new ParameterValue[] { CompanySettings2.IntegrationQueuesKey, IntegrationQueue.QueueResponsesDescriptor, KeyAttributeInfo.AllAttributes }));
            Runtime2.PropertyAdder.Add(_out, new ColumnSet(new ParameterValue[] { CompanySettings2.IntegrationQueuesKey, IntegrationQueue.QueueSignaturesDescriptor, QueueSignature.NameKey }));
            Runtime2.PropertyAdder.Add(_out, new ColumnSet(new ParameterValue[] { CompanySettings2.IntegrationQueuesKey, IntegrationQueue.QueueSignaturesDescriptor, QueueSignature.DataKey }));
            Runtime2.PropertyAdder.Add(_out, new ColumnSet(new ParameterValue[] { CompanySettings2.DeleteSchetOptionsKey, KeyAttributeInfo.AllAttributes }));
            return _out;
        }
        /// <summary>
        /// The store key is built from the record's key path, composed and then normalized, so
        /// records with equal normalized paths share one key.
        /// </summary>
        protected override string BuildKey(CompanySettings2 settings) { return Runtime2.KeyNormalizer.Normalize(Runtime2.KeyComposer.Compose(Runtime2.KeyPathReader.GetPath(Runtime2.SettingsKeyReader.GetKey(settings))).ToString()); }
        /// <summary>
        /// Adds the refresh action to the defaults with no extra argument. HandleProcess recognises
        /// it by the same name.
        /// </summary>
        public override List<ActionRule> GetActions() { List<ActionRule> _out = Runtime2.ActionDefaults.GetDefaultActions(this); _out.Add(new ActionRule("RefreshLpuSettingsHolder", (string)null)); return _out; }
        /// <summary>
        /// Only an exact action-name match triggers the refresh; every other process goes to the
        /// default handler.
        /// </summary>
        public override void HandleProcess(Process process, ProcessOutput output) { if (Runtime2.TextComparer.AreEqual(Runtime2.ProcessReader.GetActionName(process), "RefreshLpuSettingsHolder")) Runtime2.StoreRefresher.Refresh(this); else Runtime2.ProcessDispatcher.HandleDefault(this, process, output); }
        /// <summary>
        /// Scans records in store order and returns the first match, or null. Kind 0 compares the
        /// company code with the whole code. Kind 1 compares the insurer OKATO with the code's
        /// first two characters, so code "45001" matches OKATO "45". Other kinds never match.
        /// </summary>
        public CompanySettings2 FindSetting(string code) { foreach (CompanySettings2 settings in base.GetItems()) { switch (Runtime2.IntConverter.ToInt(Runtime2.KeyKindReader.GetKind(Runtime2.SettingsKeyReader.GetKey(settings)))) { case 0: if (Runtime2.CompanyRefReader.GetCompany(Runtime2.SettingsKeyReader.GetKey(settings)) != null && Runtime2.TextComparer.AreEqual(Runtime2.StringFormatter.Format(Runtime2.CompanyCodeReader.GetCode(Runtime2.CompanyRefReader.GetCompany(Runtime2.SettingsKeyReader.GetKey(settings)))), code)) { return settings; } break; case 1: if (Runtime2.SmoRefReader.GetSmo(Runtime2.SettingsKeyReader.GetKey(settings)) != null && Runtime2.TextComparer.AreEqual(Runtime2.StringFormatter.Format(Runtime2.SmoOkatoReader.GetOkato(Runtime2.SmoRefReader.GetSmo(Runtime2.SettingsKeyReader.GetKey(settings)))), Runtime2.TextSlicer.Substring(code, 0, 2))) { return settings; } break; } } return null; }
        /// <summary>
        /// Reads the date mode from the first stored record only. It starts from the request's date
        /// and replaces it for mode 1 with the details start date, and for mode 2 with the manual
        /// date when that is not empty. Any other mode, or mode 2 with an empty manual date, keeps
        /// the request date.
        /// </summary>
        public DateTime ResolveDate(MedicalRequestItem item)
        {
            CompanySettings2 _C = base.GetItems()[0];
            DateTime _out = Runtime2.DateConverter.ToDate(Runtime2.RequestDateReader.GetDate(Runtime2.RequestItemReader.GetRequest(item)));
            if (Runtime2.IntConverter.ToInt(Runtime2.SettingsReader.GetDateMode(_C)).Equals(0)) { _out = Runtime2.DateConverter.ToDate(Runtime2.RequestDateReader.GetDate(Runtime2.RequestItemReader.GetRequest(item))); }
            else if (Runtime2.IntConverter.ToInt(Runtime2.SettingsReader.GetDateMode(_C)).Equals(1)) { _out = Runtime2.DateConverter.ToDate(Runtime2.RequestDetailsReader.GetStartDate(Runtime2.RequestItemReader.GetDetails(item))); }
            else if (Runtime2.IntConverter.ToInt(Runtime2.SettingsReader.GetDateMode(_C)).Equals(2) && !Runtime2.TextChecker.IsEmpty(Runtime2.RequestDetailsReader.GetManualDate(Runtime2.RequestItemReader.GetDetails(item)))) { _out = Runtime2.DateConverter.ToDate(Runtime2.RequestDetailsReader.GetManualDate(Runtime2.RequestItemReader.GetDetails(item))); }
            return _out;
        }
    }
}
