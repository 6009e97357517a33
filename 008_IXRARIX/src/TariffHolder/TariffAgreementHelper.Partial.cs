/*
 * Keeps an in-memory table of tariff agreements from IES.TARIFF_AGREEMENT, keyed by begin date and
 * company, and answers which agreement applies to an account on a date or over a period.
 * LoadAgreements fills the table and records any load error. A periodic timer and the
 * RefreshTariffAgreement start process both feed CheckHolderState, which reports refresh, startup,
 * load or empty-table problems. HandleProcessEvent marks saves of agreements whose configuration
 * affects the holder and invalidates the holder once such a save is done. FindHolder and
 * CollectHolders read innerHashtable under the read lock.
 */
using IXRARIX.Entities;
using System;
using System.Collections.Generic;
using RaldaVia.Common;
using RaldaVia.Common.Logging;

namespace TariffHolder
{
    internal partial class TariffAgreementHolder : CompanySettingsSource<AgreementKey, TariffAgreementUnit>
    {
        public TariffAgreementHolder()
        {
            ServiceLocator.Register(this, "");
            Instance = this;
            innerHashtable = new Dictionary<AgreementKey, TariffAgreementUnit>();
            // The timer name registered here is the one CheckHolderState tests for, so each
            // periodic tick runs the state check.
            ProcessTimers.Register(TimerKind.Periodic, "CheckTariffAgreemenHolderState", null, this);
        }

        public override List<ProcessDescriptor> GetStartProcesses()
        {
            List<ProcessDescriptor> result = GetDefaultStartProcesses();
            result.Add(new ProcessDescriptor("RefreshTariffAgreement", null));
            return result;
        }

        public override List<ProcessDescriptor> GetSaveProcesses()
        {
            List<ProcessDescriptor> list = GetDefaultSaveProcesses();
            // Agreement saves go through this Save process, which HandleProcessEvent watches to
            // decide whether the holder must be invalidated.
            list.Add(new ProcessDescriptor("Save", "IES.TARIFF_AGREEMENT"));
            return list;
        }

        protected override void LoadAgreements(Dictionary<string, object> parameters)
        {
            PrepareLoad(parameters);
            var items = CreateItems(parameters, true);
            try
            {
                var sqlFilter = new EntityQuery("IES.TARIFF_AGREEMENT");
                sqlFilter.SetMapping(new EntityMapping(EntityMeta.MappingKind.Standard));
                // These paths load the section's condition and company, the groups with their
                // tariffs and lexem conditions, and the agreement coefficients with their
                // conditions in the same query, so the units built below have those relations at
                // hand.
                sqlFilter.Select.Add(new GEst.Expression.Path(new PathSegment[] { TARIFF_AGREEMENT.sipTariffSection, TARIFF_SECTION.siaCondition }));
                sqlFilter.Select.Add(new GEst.Expression.Path(new PathSegment[] { TARIFF_AGREEMENT.sipTariffSection, TARIFF_SECTION.sipCompany }));
                sqlFilter.Select.Add(new GEst.Expression.Path(new PathSegment[] { TARIFF_AGREEMENT.sicTariffGroups, EntityMeta.MappingKind.Standard }));
                sqlFilter.Select.Add(new GEst.Expression.Path(new PathSegment[] { TARIFF_AGREEMENT.sicTariffGroups, TARIFF_GROUP.sicAgreementTariffs, EntityMeta.MappingKind.Standard }));
                sqlFilter.Select.Add(new GEst.Expression.Path(new PathSegment[] { TARIFF_AGREEMENT.sicTariffGroups, TARIFF_GROUP.sicAgreementTariffs, AGREEMENT_TARIFF.sipCoefficientLexem, COEFFICIENT_LEXEM.siaCondition }));
                sqlFilter.Select.Add(new GEst.Expression.Path(new PathSegment[] { TARIFF_AGREEMENT.sicAgreementCoefficients, EntityMeta.MappingKind.Standard }));
                sqlFilter.Select.Add(new GEst.Expression.Path(new PathSegment[] { TARIFF_AGREEMENT.sicAgreementCoefficients, AGREEMENT_COEFFICIENT.sipCoefficientLexem, COEFFICIENT_LEXEM.siaCondition }));
                sqlFilter.CacheResults = true;
                // Only agreements whose configuration type equals 0 are loaded.
                sqlFilter.Where = new BinaryExpression(TARIFF_AGREEMENT.sichConfigurationType, new LiteralExpression(0));
                sqlFilter.AddOrderBy(TARIFF_AGREEMENT.siaDateBegin, true);
                foreach (EntityProxy proxy in sqlFilter.Execute())
                {
                    var tariffAgreement = (TARIFF_AGREEMENT)(object)proxy;
                    // The key takes DateBegin.Value and the section's company id, so an agreement
                    // with no begin date throws and sends the whole load into the catch; a later
                    // row with the same date and company overwrites the earlier one.
                    items[new AgreementKey(tariffAgreement.DateBegin.Value, tariffAgreement.TariffSection.Company.Id)] = new TariffAgreementUnit(tariffAgreement);
                }
                // The error is cleared only after every row is stored, so a failed load leaves a
                // message for CheckHolderState to report.
                loadError = null;
            }
            catch (Exception x)
            {
                loadError = ExceptionTools.BuildMessage("", x);
                Log.Write("On Start: " + ExceptionTools.GetFullText(x), LogSettings.Get(Application).BillingServerLog, LogLevel.Fatal);
            }
        }

        public override void CheckHolderState(Process process, ProcessOutput output)
        {
            var operName = process.Name;
            if (operName == "RefreshTariffAgreement")
            {
                // A zero delay asks the scheduler to refresh the holder at once.
                RefreshScheduler.Current.Schedule(this, TimeSpan.Zero);
            }
            else if (operName == "CheckTariffAgreemenHolderState")
            {
                // Only the first problem found is reported, in this order: refreshing, not
                // started, load error, empty table; a healthy holder adds no result.
                if (State == HolderState.Refreshing)
                {
                    output.AddResult(process, "Refresh");
                }
                else if (State != HolderState.Started)
                {
                    output.AddResult(process, "Холдер тарифов не запущен");
                }
                else if (!string.IsNullOrEmpty(loadError))
                {
                    output.AddResult(process, loadError);
                }
                else if (GetCount() == 0)
                {
                    output.AddResult(process, "Отсутствуют записи в холдере тарифов");
                }
            }
            // CompleteCheck runs for every process name, including names that neither branch
            // handles.
            CompleteCheck(process, output);
        }

        public override void HandleProcessEvent(ProcessEventKind kind, Process process, ProcessOutput output)
        {
            switch (kind)
            {
                case ProcessEventKind.BeforeDoProcess:
                    {
                        if (process.Name == "Save" && process.Entity is TARIFF_AGREEMENT tariffAgreement)
                        {
                            if (TariffRules.AffectsHolder(tariffAgreement.Configuration))
                            {
                                // The flag is stored on the process so that the OnProcessDone
                                // event of the same process can read it; a save that does not
                                // affect the holder leaves it unset and causes no invalidation.
                                process.SetValue("REQUIRE_TARIFF_HOLDER_REFRESH", true);
                            }
                        }
                        break;
                    }
                case ProcessEventKind.OnProcessDone:
                    {
                        // The pattern match treats a missing or non-boolean value as false.
                        if (process.GetValue("REQUIRE_TARIFF_HOLDER_REFRESH") is bool b && b)
                        {
                            Invalidate();
                        }
                        break;
                    }
            }
            // Every event kind, whether handled above or not, is passed on through
            // RaiseProcessEvent.
            RaiseProcessEvent(kind, process, output);
        }

        public TariffAgreementUnit FindHolder(DateTime date, SCHET account)
        {
            TariffAgreementUnit tariffAgreemanJursdictionalUnitHolder = null;
            LockRead();
            try
            {
                // The first entry in the dictionary's enumeration order that is dated on or before
                // date and applies to the account is returned; when several match, that order
                // decides which one wins, and null comes back when none match.
                foreach (var pair in innerHashtable)
                {
                    if (pair.Key.Date <= date && pair.Value.AppliesTo(account))
                    {
                        tariffAgreemanJursdictionalUnitHolder = pair.Value;
                        break;
                    }
                }
            }
            finally
            {
                UnlockRead();
            }
            return tariffAgreemanJursdictionalUnitHolder;
        }

        /// <summary>
        /// Метод получения ссылки на запись в холдере, без перезагрузки холдера.
        /// </summary>
        public List<TariffAgreementUnit> CollectHolders(DateTime dateFrom, DateTime dateTo, SCHET lsAccount)
        {
            List<TariffAgreementUnit> result = new List<TariffAgreementUnit>();
            LockRead();
            try
            {
                // Every cached agreement is attached to the account and the account is reloaded
                // before any AppliesTo call; with an empty table the account is left untouched.
                EntityMapping mapping = new EntityMapping();
                foreach (var pair in innerHashtable)
                {
                    if (pair.Value.Agreement != null)
                    {
                        mapping.Add(pair.Value.Agreement);
                    }
                }
                if (mapping.Count > 0)
                {
                    lsAccount.Attach(mapping);
                    lsAccount.Load(false, LoadMode.Default);
                }
                // Applying entries are added while dated on or before dateTo, and the scan stops
                // at the first applying entry dated on or before dateFrom. Example: entries
                // enumerated with dates 30, 20, 10 and a range of 25 to 40: 30 is added, 20 is
                // added and stops the scan, and 10 is never visited. If dateFrom is after dateTo,
                // the stopping entry is added only if it also passes the dateTo test.
                foreach (var pair in innerHashtable)
                {
                    if (pair.Value.AppliesTo(lsAccount))
                    {
                        if (pair.Key.Date <= dateTo)
                        {
                            result.Add(pair.Value);
                        }
                        if (pair.Key.Date <= dateFrom)
                        {
                            break;
                        }
                    }
                }
            }
            finally
            {
                UnlockRead();
            }
            return result;
        }
    }
}
