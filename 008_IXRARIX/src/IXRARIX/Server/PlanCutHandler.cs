/*
 * Runs two processes on a plan-cut dictionary record and guards the deletion of such records. For
 * the preliminary cut, Prepare reads the plan sections and builds one query over fact items that
 * match the record's cut filter. It walks the rows in a fixed sort order, grouping them by RestKey
 * into RestValueCalcList objects that decide which items are cut, and stores the resulting
 * PLAN_CUT_ITEM list on the process; Execute then replaces the stored cut items and runs a
 * preparation procedure. For the final cut, Prepare stores a scripts generator built from the
 * calculation dates, which Execute runs before a calculation procedure. Prepare hands data to
 * Execute only through process data values.
 */
using GEst.Common;
using GEst.Common.UI;
using GEst.Description;
using GEst.Expression;
using GEst.Processes;
using GEst.Processes.LowLevel;
using IXRARIX.Entities;
using IXRARIX.Entities.PlanFact;
using IXRARIX.Entities.Processes;
using IXRARIX.Processes;
using IXRARIX.Processes.PlanFact;
using IXRARIX.Server.Handlers.PlanCut;
using IXRARIX.Server.Holders.PlanFactCalculation;
using System.Collections;
using System.Collections.Immutable;
using System.Data;
using RaldaVia.Common;
using RaldaVia.Server;
using Math = System.Math;
using RaldaVia.Exceptions;
using Lexem = GEst.Expression.Lexem;
using MessageBoxIcon = GEst.Common.UI.MessageBoxIcon;
using Process = RaldaVia.Common.Process;
using Step = GEst.Expression.Step;
using Path = GEst.Expression.Path;

namespace IXRARIX.Server
{
    /// <summary>
    /// Registered under Key and depends on the plan-section holder, which must be resolved in
    /// Initialize before Prepare can read sections.
    /// </summary>
    class PlanCutHandler : BaseHandler
    {
        public static ComponentKey Key = new ComponentKey("IES", "PlanCutHandler");
        /// <summary>
        /// Set in Initialize and used by the preliminary cut to list plan sections.
        /// </summary>
        private ComponentInfo _planSectionHolder;

        public static string DefaultF014DenyReasonOsn = "1.6.2.";
        public static int DefaultF014DenyReasonKod = 273;

        /// <summary>
        /// Working state for one preliminary cut run, shared by the query building and the row loop
        /// so that column positions and key order stay the same in both.
        /// </summary>
        private sealed class RestsProvider
        {
            /// <summary>
            /// Holds either just the highest non-value section level, or that level plus the level
            /// of the cut section; the last entry is the level used for every RestKey.
            /// </summary>
            public int[] restLevelsToCheck;
            /// <summary>
            /// Path, section level and the current row's value for each grouping key; the values
            /// are overwritten for every row before the RestKey is built.
            /// </summary>
            public List<(Path key, int level, object value)> keys;
            /// <summary>
            /// One mapper per value-classification section, in section order; each MapPath is the
            /// section alias followed by the resolved link name.
            /// </summary>
            public List<Mapper> parameterLinksMap;
            /// <summary>
            /// Maps a level and attribute name to a mapper whose Index is that attribute's column
            /// position in the query's value list.
            /// </summary>
            public Dictionary<(int Level, string AttributeName), Mapper> attributesMap;

            /// <summary>
            /// One calculation group per distinct RestKey met while iterating rows.
            /// </summary>
            public Dictionary<RestKey, RestValueCalcList> rvcGroups;
        }

        #region BaseHandler Members
        /// <summary>
        /// Declares the plan-section holder as a reference so that Initialize can look it up.
        /// </summary>
        public override IList<ComponentKey> GetReferences()
        {
            IList<ComponentKey> refs = base.GetReferences();
            refs.Add(PlanSectionHolder.Key);
            return refs;
        }

        public override void Initialize(ComponentInfo info)
        {
            base.Initialize(info);
            // Kept for Prepare, which reads the plan sections through it.
            _planSectionHolder = info.Provider.GetComponentInfo(PlanSectionHolder.Key);
        }

        public override List<ProcessKey> GetNotifyKeys()
        {
            List<ProcessKey> keys = base.GetNotifyKeys();
            // Subscribes to deletes of plan-cut records so that Notify can refuse them or drop
            // their items.
            keys.Add(new ProcessKey("KERNEL_DELETE", "IES.PLAN_CUT_DICTIONARY"));
            return keys;
        }

        public override List<ProcessKey> GetProcessKeys()
        {
            List<ProcessKey> keys = base.GetProcessKeys();
            // The two process names handled by Prepare and Execute below.
            keys.Add(new ProcessKey("PlanPreferedCutProcess", "IES.PLAN_CUT_DICTIONARY"));
            keys.Add(new ProcessKey("PlanFinalCutProcess", "IES.PLAN_CUT_DICTIONARY"));
            return keys;
        }

        public override void Notify(NotifyStage stage, Process process, ProcessOutput processOutput)
        {
            switch (stage)
            {
                case NotifyStage.Processed:
                    switch (process.Name)
                    {
                        case "KERNEL_DELETE":
                            if (process.Object is PLAN_CUT_DICTIONARY planCut)
                            {
                                // Re-reads only the status from storage, so the check uses the
                                // stored value and not what the client sent.
                                planCut.FetchAttributes = new PathsCollection(PLAN_CUT_DICTIONARY.sichStatus);
                                planCut.Fetch(true);
                                // A record with status 2 cannot be deleted; the exception leaves
                                // the method before base.Notify runs.
                                if (planCut.Status.Value == 2)
                                    throw new RaldaVia.Exceptions.ClientInformationException("Удаление настройки среза после закрытия запрещено!", "Удаление записи настройки среза");

                                // isfull is true here, while the preliminary cut's Execute passes
                                // false to the same procedure.
                                Hashtable ht = new Hashtable {
                                    { "planCutDictionaryId", planCut.PlanCutDictionaryID.Value },
                                    { "isfull", true },
                                };
                                ExecStoredProcedureProcess.Run("sp_DropPlanCutItems", ht);
                            }
                            break;
                    }
                    break;
            }

            // Reached for every stage and process name, including the unhandled ones.
            base.Notify(stage, process, processOutput);
        }

        public override void Prepare(Process process, ProcessOutput processOutput)
        {
            using (var tokenProvider = new ProcessTokenProvider(process))
            {
                switch (process.Name)
                {
                    case "PlanPreferedCutProcess":
                        {
                            var wr = new RestsProvider();

                            PLAN_CUT_DICTIONARY pcd = (PLAN_CUT_DICTIONARY)process.Object;
                            // Adds the sorting lexems, status, exclusion filter and cut-section
                            // level to the fetch, since all of them are read below.
                            pcd.FetchAttributes.Add(PLAN_CUT_DICTIONARY.siaSortingLexem);
                            pcd.FetchAttributes.Add(PLAN_CUT_DICTIONARY.sichStatus);
                            pcd.FetchAttributes.Add(PLAN_CUT_DICTIONARY.siaExclusionFilter);
                            pcd.FetchAttributes.Add(new Path(PLAN_CUT_DICTIONARY.sipCutPlanSection, PLAN_SECTION.siaSectionLevel));
                            pcd.Fetch(fetchLookUps: true, isolationLevel: IsolationLevel.Snapshot);

                            // A record already finally cut is not cut again; a message is added
                            // and nothing is queued on the process.
                            if (pcd.Status.Value == (int)PlanCutStatus.Final)
                            {
                                ClientUtils.appendMessageBox(processOutput, "Предварительный срез", "Уже произведён фактический срез объемов");
                                return;
                            }

                            // Ends as the highest level among non-value sections, or stays
                            // int.MinValue if every section is a value classification.
                            var max = int.MinValue;
                            // Stays true unless at least one value section has value-control
                            // parameters.
                            var all = true;

                            wr.parameterLinksMap = new List<Mapper>();
                            var sections = _planSectionHolder.Get<PlanSectionHolder>().GetPlanSections();
                            foreach (var section in sections)
                            {
                                tokenProvider.Token.ThrowIfCancellationRequested();

                                // Value-classification sections add parameter-link mappers; every
                                // other section only raises max.
                                if (section.ClassificationType.Value == (int)ClassificationType.Value)
                                {
                                    var hasValueControlParameters = section.GetAttribute(PLAN_SECTION.siaHasValueControlParameters) as bool?;
                                    if (hasValueControlParameters == true)
                                        all = false;

                                    var tableName = section.Entities.FullName;

                                    // Resolves the classification-setting link for the section's
                                    // table; the mapper's path goes from the section alias to that
                                    // link.
                                    var mapperTag = ResolveClassificationSettingLink.Run(tableName);
                                    wr.parameterLinksMap.Add(new Mapper(tableName,
                                        new Path(new StepString(section.SectionAlias.Value), new StepString(mapperTag.LinkName))));
                                }
                                else
                                    max = Math.Max(max, section.SectionLevel.Value);
                            }

                            // With no value section flagged for control there is nothing to check,
                            // so a message is shown and the run stops.
                            if (all)
                            {
                                ClientUtils.appendMessageBox(processOutput, "Предварительный срез", "Отсутствуют настройки параметров для проведения контроля объемов");
                                return;
                            }

                            // The same query object is first run as a row count and later reused
                            // with the full value list, so both see the same cut filter.
                            var qv = new QueryValue
                            {
                                EntityName = SCHET_ITEM_FAKT.FullName,
                                Condition = pcd.CreateCutFilter(),
                                IsolationLevel = IsolationLevel.Snapshot,
                            };

                            process.SetProcesStatus(0, "Запрос случаев...");

                            qv.Value = new Count();
                            var count = qv.Run();
                            // A missing count is treated as zero, and with no matching rows the
                            // run stops before the status is changed.
                            var rows = count[0, 0] as int?;
                            var rowsCount = rows.GetValueOrDefault();
                            if (rowsCount == 0)
                                return;

                            // By default rests are checked only at the max level.
                            wr.restLevelsToCheck = new[] { max };

                            // The first key is the fact item's plan classification, at level max;
                            // its value is filled from each row.
                            wr.keys = new List<(Path key, int level, object value)>(1)
                            {
                                (new Path(SCHET_ITEM_FAKT.sipItemFact, ITEM_FACT.sipPlanClassificationNoFk), max, default),
                            };

                            // When a cut section is set at a level other than max, structural
                            // sections are added in ascending level up to and including it. For
                            // example, with structural levels 1, 2 and 3 and the cut section at
                            // level 2, keys for levels 1 and 2 are added and the checked levels
                            // become {max, 2}.
                            if (pcd.CutPlanSection != null && pcd.CutPlanSection.SectionLevel.Value != max)
                            {
                                int lastLevel = max;
                                foreach (var section in sections.Where(ps => ps.ClassificationType.Value == (int)PlanSectionType.Structural)
                                    .OrderBy(ps => ps.SectionLevel.Value))
                                {
                                    var path = new Path(new StepString(section.SectionAlias.Value));
                                    wr.keys.Add((path, section.SectionLevel.Value, default));
                                    lastLevel = section.SectionLevel.Value;

                                    if (GEst.Common.BaseObject.Equals(section, pcd.CutPlanSection))
                                        break;
                                }
                                wr.restLevelsToCheck = new[] { max, lastLevel };
                            }

                            // The value list starts with the exclusion-filter lexems for the keys,
                            // followed by the parameter value lexems; SchetItemFactRow reads its
                            // columns in this same order.
                            LexemList excludingCondition = new LexemList();
                            foreach (var lex in SchetItemFactRow.GetValueLexems(pcd.ExclusionFilter.Value, wr.keys.Select(k => k.key)))
                            {
                                ILexem arg = lex;
                                excludingCondition.Add(arg);
                            }

                            foreach (var lex in SchetItemFactRow.GetParameterValueLexems(wr.keys.Count, wr.parameterLinksMap))
                            {
                                ILexem arg = lex;
                                excludingCondition.Add(arg);
                            }

                            // values is the same list instance, so the columns added below come
                            // after the filter and parameter columns.
                            LexemList values = excludingCondition;

                            var pid = GEst.Common.BaseObject.GetObjectDescription(ITEM_PLAN.FullName);
                            var iid = GEst.Common.BaseObject.GetObjectDescription(ITEM_FACT.FullName);

                            // Each mapper's Index is taken as values.Count just before its column
                            // is appended, so it points at that column.
                            wr.attributesMap = new Dictionary<(int Level, string AttributeName), Mapper>();

                            // Тарификационные критерии
                            var p = new Path(SCHET_ITEM_FAKT.sipItemFact, ITEM_FACT.sipPlanClassificationNoFk, PLAN_CLASSIFICATION.silItemPlan);
                            // For each tariff criterion on the fact item, the plan value attribute
                            // with the same name is looked for; if one is found it is mapped at
                            // level max and read through the classification's plan item.
                            foreach (var attr in iid.GetPlanFactAttributes(PlanFactFieldType.TariffCriterion))
                            {
                                tokenProvider.Token.ThrowIfCancellationRequested();
                                var plAttr = pid.GetPlanFactAttributes(attr.Name, true, PlanFactFieldType.Value).FirstOrDefault();
                                if (plAttr != null)
                                {
                                    wr.attributesMap.Add((max, attr.Name), new Mapper(attr.Name, p) { Index = values.Count });
                                    values.Add(new Path(p, new StepString(plAttr.Name)));
                                }
                            }

                            // Starts at 1, so only the cut-section level is handled here;
                            // restLevelsToCheck has a second entry only when a cut section is set.
                            for (int i = 1; pcd.CutPlanSection != null && i < wr.restLevelsToCheck.Length; i++)
                            {
                                tokenProvider.Token.ThrowIfCancellationRequested();

                                var criteria = new Criteria();
                                // Matches PLAN_CLASSIFICATION rows whose key paths equal those of
                                // the outer row's classification; OwnerQueryLevel = 1 points each
                                // path at the outer query. Only keys at or below the checked level
                                // are used.
                                foreach (var (path, level0, _) in wr.keys.Where(k => k.level <= wr.restLevelsToCheck[i]))
                                {
                                    tokenProvider.Token.ThrowIfCancellationRequested();
                                    criteria.Add(new Criterion(path,
                                        new Path(SCHET_ITEM_FAKT.sipItemFact, ITEM_FACT.sipPlanClassificationNoFk, path) { OwnerQueryLevel = 1 }));
                                }

                                // With no key at or below the level there is nothing to correlate,
                                // so no section columns are added.
                                if (criteria.Count > 0)
                                {
                                    foreach (var field in iid.GetSectionAttributes(pcd.CutPlanSection.PlanSectionID.Value, PlanFactFieldType.SectionTariffCriterion))
                                    {
                                        tokenProvider.Token.ThrowIfCancellationRequested();

                                        var fieldName = field.Custom["FieldName"];
                                        var plField = pid.GetSectionAttributes(pcd.CutPlanSection.PlanSectionID.Value, fieldName, true, PlanFactFieldType.SectionValue).FirstOrDefault();
                                        if (plField != null)
                                        {
                                            // Each section tariff criterion that has a matching
                                            // section value on the plan side becomes an IsNull
                                            // column. The item's own plan value is used when
                                            // present; otherwise the first value found by the
                                            // structural keys is taken.
                                            wr.attributesMap.Add((wr.restLevelsToCheck[i], fieldName), new Mapper(fieldName, p) { Index = values.Count });
                                            var subQv = new QueryValue("IES.PLAN_CLASSIFICATION", criteria)
                                            {
                                                Top = 1,
                                                Value = new Path(PLAN_CLASSIFICATION.silItemPlan, new StepString(plField.Name)),
                                            };
                                            values.Add(new IsNull(new Path(p, new StepString(plField.Name)), subQv));
                                        }
                                    }
                                }
                            }
                            // Replaces the Count used earlier with the full column list.
                            qv.Value = values;

                            // Rows come ordered by classification, then by each parameter link's
                            // priority and alias, then by the user's sorting. The row loop cuts in
                            // sequence, so this order decides which items are cut first.
                            qv.AddLexemToOrderBy(new Path(SCHET_ITEM_FAKT.sipItemFact, ITEM_FACT.sipPlanClassificationNoFk));
                            foreach (var mapper in wr.parameterLinksMap)
                            {
                                tokenProvider.Token.ThrowIfCancellationRequested();
                                qv.AddLexemToOrderBy(new Path(mapper.MapPath, CLASSIFICATION_SETTING.siaPriority));
                                qv.AddLexemToOrderBy(mapper.MapPath[0]);
                            }

                            // The stored sorting list alternates a lexem and a bool flag, which is
                            // passed as the second argument of AddLexemToOrderBy, so it must hold
                            // complete pairs.
                            LexemList sortingLexems = (LexemList)LexemProcessor.ParseXml(pcd.SortingLexem.Value);
                            for (int i = 0; i < sortingLexems.Count; i = i + 2)
                            {
                                tokenProvider.Token.ThrowIfCancellationRequested();
                                qv.AddLexemToOrderBy(sortingLexems[i], (bool)sortingLexems[i + 1].Evaluate(null, null));
                            }

                            int num = 0;

                            wr.rvcGroups = new Dictionary<RestKey, RestValueCalcList>();
                            // Maps each cut group ID to the RestKeys its rows have appeared under
                            // so far, letting a cut in one group affect the others.
                            var additionalInfo = new Dictionary<Guid, HashSet<RestKey>>();

                            using (var i1 = new QueryValueIterator(qv, withRowCount: true))
                            {
                                foreach (var row in i1.Iterate(r => new SchetItemFactRow(r, wr.keys.Count, wr.parameterLinksMap, wr.attributesMap)))
                                {
                                    tokenProvider.Token.ThrowIfCancellationRequested();

                                    // Copies the row's key values into the shared key list before
                                    // the RestKey for this row is built.
                                    for (int i = 0; i < wr.keys.Count; i++)
                                    {
                                        tokenProvider.Token.ThrowIfCancellationRequested();

                                        wr.keys[i] = (wr.keys[i].key, wr.keys[i].level, row.Keys[i]);
                                    }

                                    // The RestKey level is the last checked level: the cut-section
                                    // level when one applies, otherwise max.
                                    var key = new RestKey(wr.restLevelsToCheck.Last(), wr.keys);
                                    if (!wr.rvcGroups.TryGetValue(key, out var rvcGroup))
                                    {
                                        rvcGroup = new RestValueCalcList(pcd.PlanCutDictionaryID.Value, wr.parameterLinksMap, wr.attributesMap);
                                        wr.rvcGroups.Add(key, rvcGroup);
                                    }

                                    // If the row's cut group has already been cut under another
                                    // RestKey, this row is cut in its group without checking
                                    // rests; otherwise each rest unwrapped from the row is tried.
                                    if (additionalInfo.TryGetValue(row.CutGroupID, out var row0) && row0.Where(k => !k.Equals(key)).Any(k => wr.rvcGroups[k].IsCut(row.CutGroupID)))
                                        rvcGroup.Cut(row.CutGroupID);
                                    else
                                    {
                                        // Shared by all rests of this one row and passed into each
                                        // Cut call.
                                        var processedRests = new HashSet<RestFieldByLevel>();
                                        foreach (var (rest, doCutInvalidated, recoveryLevel, sum) in row.UnwrapRests(wr.restLevelsToCheck, key))
                                        {
                                            tokenProvider.Token.ThrowIfCancellationRequested();
                                            // Cutting for a rest is allowed only when
                                            // doCutInvalidated holds and the item is excluded
                                            // neither by the filter nor by the user. A true result
                                            // invalidates the cut group in every group it has been
                                            // seen under, its current one included when it was
                                            // seen there before.
                                            if (rvcGroup.Cut(
                                                new KernelId(GEst.Common.BaseObject.GetObjectDescription(row.Entity), row.ID),
                                                rest, recoveryLevel, row.FactValue, doCutInvalidated && !row.IsItemExcludedByFilter && !row.IsItemExcludedByUser,
                                                sum, processedRests, row.CutGroupID))
                                            {
                                                if (row0 != null)
                                                {
                                                    foreach (var rvck in row0)
                                                    {
                                                        wr.rvcGroups[rvck].Invalidate(row.CutGroupID);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // Progress runs from 20 to 60: with 200 rows, the 101st row
                                    // reports 20 + 100 * 40 / 200 = 40. The message shows num
                                    // after the increment.
                                    process.SetProcesStatus(20 + num++ * 40 / rowsCount, $"Анализ случаев: {num} из {rowsCount}");

                                    // The row's key is recorded only after processing, so the
                                    // check above looks only at keys from earlier rows.
                                    if (row0 == null)
                                        additionalInfo.Add(row.CutGroupID, new HashSet<RestKey> { key });
                                    else
                                        row0.Add(key);
                                }
                            }

                            // After all rows are seen, each group restores invalidated entries
                            // using its own group condition and the shared query, keys and levels.
                            foreach (var rvkp in wr.rvcGroups)
                            {
                                tokenProvider.Token.ThrowIfCancellationRequested();
                                rvkp.Value.RestoreInvalidated(rvkp.Key.GetGroupCondition(), qv, wr.keys, wr.restLevelsToCheck);
                            }

                            process.SetProcesStatus(60, "Сохранение результатов...");

                            // A transaction and stored items are set up only when at least one
                            // group exists; one Apartment is shared by the items of all groups.
                            var needTransaction = wr.rvcGroups.Count > 0;
                            if (needTransaction)
                            {
                                process.NeedTransaction = needTransaction;
                                Apartment apartement = new Apartment();

                                var items = wr.rvcGroups.Values.SelectMany(g => g.GetCutItems(apartement)).ToList();

                                // Execute reads this list back under the same key.
                                process.SetDataValue(PLAN_CUT_ITEM.FullName, items);
                            }


                            // Marked preliminary even when no groups were formed, and the update
                            // is added to the process rather than run here.
                            pcd.Status.Value = (int)PlanCutStatus.Preferred;
                            process.Add(KernelUpdateProcess.Create(pcd));


                        }
                        break;
                    case "PlanFinalCutProcess":
                        // The status message is set before the record is fetched.
                        process.SetProcesStatus(0, "Проверка возможности проведения финального среза...");

                        {
                            var pcd = (PLAN_CUT_DICTIONARY)process.Object;
                            // Period year and period value are fetched because the scripts
                            // generator needs both.
                            pcd.FetchAttributes.Add(new Path(PLAN_CUT_DICTIONARY.sipFactCalcSetting, FACT_CALC_SETTING.siaPeriodYear));
                            pcd.FetchAttributes.Add(new Path(PLAN_CUT_DICTIONARY.sipFactCalcSetting, FACT_CALC_SETTING.sichPeriodValue));
                            pcd.FetchAttributes.Add(PLAN_CUT_DICTIONARY.sichStatus);
                            pcd.Fetch(fetchLookUps: true, isolationLevel: IsolationLevel.Snapshot);

                            process.SetProcesStatus(5, "Запрос элементов среза...");

                            // Calculation dates come from the fact items linked to this record's
                            // cut items; if they cannot be found, no generator is stored and
                            // Execute does nothing.
                            var qv = new QueryValue(PLAN_CUT_ITEM.FullName, new Criterion(new Path(PLAN_CUT_ITEM.sipPlanCutDictionary), new ConstOperand(pcd.PrimaryKey)));
                            var calculationDates = new DatesQueryGenerator(qv, new Path(PLAN_CUT_ITEM.sipSchetItemFakt));
                            if (!calculationDates.TryGetCalculationDates(out var startDate, out var endDate))
                                return;

                            process.SetProcesStatus(40, "Расчёт сумм плана с учётом среза...");

                            // A period value below 13 goes to monthes; larger values go to
                            // monthes1 minus 12. For example, 14 gives monthes = 0 and monthes1 =
                            // 2.
                            int monthes = 0;
                            int monthes1 = 0;
                            if (pcd.FactCalcSetting.PeriodValue.Value < 13)
                                monthes = pcd.FactCalcSetting.PeriodValue.Value;
                            else
                                monthes1 = pcd.FactCalcSetting.PeriodValue.Value - 12;

                            // Stored for Execute, which builds and runs the cut script from it.
                            process.SetDataValue("CLASSIFICATION_SCRIPTS_GENERATOR", PlanFactCalculationHolder.CurrentHolder.GetScriptsGenerator(startDate, endDate, pcd.FactCalcSetting.PeriodYear.Value, monthes, monthes1));
                            process.NeedTransaction = true;
                        }
                        break;
                }
            }
        }

        public override void Execute(Process process, ProcessOutput processOutput)
        {
            using (var tokenProvider = new ProcessTokenProvider(process))
            {
                switch (process.Name)
                {
                    case "PlanPreferedCutProcess":
                        {
                            {
                                // Drops the record's existing items with isfull false, before the
                                // new ones are inserted; this happens whether or not Prepare
                                // stored any items.
                                Hashtable ht = new Hashtable
                                {
                                    { "planCutDictionaryId", ((PLAN_CUT_DICTIONARY)process.Object).PrimaryKey },
                                    { "isfull", false },
                                };
                                ExecStoredProcedureProcess.Run("sp_DropPlanCutItems", ht);
                            }

                            // Null when Prepare stopped early or formed no groups.
                            List<PLAN_CUT_ITEM> items = (List<PLAN_CUT_ITEM>)process.GetDataValue(PLAN_CUT_ITEM.FullName);
                            if (items != null)
                            {
                                const int basePerc = 60;
                                int num = 0;
                                int count = items.Count;
                                foreach (var item in items)
                                {
                                    tokenProvider.Token.ThrowIfCancellationRequested();
                                    KernelInsertProcess.Create(item).Run();
                                    // Progress runs from 60 to 100: with 50 items, the 26th
                                    // reports 60 + 25 * 40 / 50 = 80. count is at least one inside
                                    // the loop, so the division is never by zero.
                                    process.SetProcesStatus(basePerc + num++ * (100 - basePerc) / count, $"Сохранение записей предварительного среза: {num} из {count}");
                                }
                            }

                            Hashtable ht0 = new Hashtable
                            {
                                { "planCutDictionaryId", ((PLAN_CUT_DICTIONARY)process.Object).PrimaryKey },
                            };
                            // Runs after the inserts whether or not any items were saved.
                            ExecStoredProcedureProcess.Run("sp_PlanCutPrepare", ht0);
                        }
                        break;
                    case "PlanFinalCutProcess":
                        {
                            var sg = (PlanFactScriptsGenerator)process.GetDataValue("CLASSIFICATION_SCRIPTS_GENERATOR");
                            // Null when Prepare found no calculation dates, in which case the
                            // record stays unfinished.
                            if (sg == null)
                                break;
                            // The generated script runs first, then the calculation procedure, and
                            // only then is the record marked final.
                            ExecuteRawSqlCommandProcess.Run(sg.GenPlanCutScript(), sg.GetSqlParameters());

                            process.SetProcesStatus(80, "Отказ случаев...");
                            Hashtable opts = new Hashtable();
                            var pcd = (PLAN_CUT_DICTIONARY)process.Object;
                            opts.Add("PlanCutDictionary", pcd.PrimaryKey);
                            ExecStoredProcedureProcess.Run("sp_PlanCutCalculation", opts);

                            process.SetProcesStatus(99, "Завершение работ...");
                            pcd.Status.Value = (int)PlanCutStatus.Final;
                            // Run at once here, unlike the preliminary cut, where the update is
                            // added to the process.
                            KernelUpdateProcess.Create(pcd).Run();

                            ClientUtils.appendMessageBox(processOutput, "Фактический срез", "Срез завершён!", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        break;
                    default:
                        // Every other process name is left to the base handler.
                        base.Execute(process, processOutput);
                        break;
                }
            }
        }
        #endregion
    }
}
