/*
 * Runs the plan-cut processes for a cut dictionary record: a preliminary cut that analyses fact
 * cases per organization and stages plan cut items, a final cut that prepares classification
 * scripts, and a guarded delete. Each cut takes two calls. RunPreliminaryCut does the checks and
 * computation and leaves its result in the process data under a string key. CompleteCut reads that
 * key back and writes through stored procedures and save commands. The dictionary's state field
 * records progress: the preliminary cut sets it to 1 and the final cut sets it to 2, and a record
 * in state 2 is refused both deletion and a new preliminary cut.
 */
namespace PlanCutting {
    using Accounting;
    using Actions;
    using Acts;
    using App.PlanCutting;
    using Billing;
    using Calculation;
    using Classification;
    using Classifiers;
    using Commands;
    using Conditions;
    using Diagnostics;
    using Dictionaries;
    using Entities;
    using Filters;
    using Metadata;
    using Notifications;
    using Organizations;
    using PlanFactCalculation;
    using Planning;
    using Plugins;
    using Processing;
    using Queries;
    using References;
    using Registers;
    using Support;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using RaldaVia.Common;
    using RaldaVia.Exceptions;

    internal class PlanCutProcessor : ServerPluginBase {
        /// <summary>
        /// Adds the kernel delete action for the cut dictionary entity to the base delete actions,
        /// so ExecuteDeleteStep receives it under that name.
        /// </summary>
        public override List<ActionDescriptor> GetDeleteProcesses() {
            List<ActionDescriptor> list = AppServices.ActionCatalog.GetBaseDeleteProcesses(this);
            list.Add(new ActionDescriptor("KERNEL_DELETE", "IES.PLAN_CUT_DICTIONARY"));
            return list;
        }

        /// <summary>
        /// Registers the two cut processes. RunPreliminaryCut and CompleteCut branch on exactly
        /// these two names.
        /// </summary>
        public override List<ActionDescriptor> GetCutProcesses() {
            List<ActionDescriptor> list = AppServices.ActionCatalog.GetBaseCutProcesses(this);
            list.Add(new ActionDescriptor("PlanPreferedCutProcess", "IES.PLAN_CUT_DICTIONARY"));
            list.Add(new ActionDescriptor("PlanFinalCutProcess", "IES.PLAN_CUT_DICTIONARY"));
            return list;
        }

        public override void ExecuteDeleteStep(ProcessStage operation, Process p, ProcessOutput output) {
            // Only the Delete stage of the kernel delete is intercepted. Every other stage or
            // process goes straight to the base step at the end.
            if (operation == ProcessStage.Delete && AppServices.TextMatcher.AreEqual(AppServices.ProcessNames.GetName(p), "KERNEL_DELETE")) {
                CutDictionary cutDictionary = AppServices.ProcessTargets.GetTarget(p) as CutDictionary;
                if (cutDictionary != null) {
                    // Selects the plan period column and refreshes the record, so the state check
                    // below reads freshly loaded values.
                    AppServices.RecordColumns.Select(cutDictionary, new MessageList(CutDictionary.PlanPeriod));
                    AppServices.RecordRefresh.Refresh(cutDictionary, true);
                    // State 2 is set by the final cut in CompleteCut. The exception ("deleting a
                    // cut setting after closing is forbidden") aborts the delete before the stored
                    // procedure or the base step runs.
                    if (AppServices.FieldValues.GetInt(AppServices.CutDictionaryFields.GetState(cutDictionary)) == 2) {
                        throw new ClientInformationException("Удаление настройки среза после закрытия запрещено!", "Удаление записи настройки среза", enMessageLevel.Error, null, null);
                    }
                    // Drops the plan cut items belonging to this dictionary before the base step
                    // deletes the record itself.
                    string s = "sp_DropPlanCutItems";
                    Hashtable hashtable = new Hashtable();
                    AppServices.ParameterTables.Add(hashtable, "planCutDictionaryId", AppServices.IdConverter.ToGuid(AppServices.IdFields.Get(cutDictionary)));
                    AppServices.StoredProcedures.Execute(s, hashtable);
                }
            }
            // Runs for every stage and process, after the item drop in the kernel delete case.
            AppServices.DeleteStepBase.Invoke(this, operation, p, output);
        }

        /// <summary>
        /// Computes for both cuts but writes nothing to the database itself. The inserts and
        /// procedure calls for both happen later in CompleteCut. Any process name other than the
        /// two cut names returns at once.
        /// </summary>
        public override void RunPreliminaryCut(Process p, ProcessOutput o) {
            string s = AppServices.ProcessNames.GetName(p);
            if (!AppServices.TextMatcher.AreEqual(s, "PlanPreferedCutProcess")) {
                if (!AppServices.TextMatcher.AreEqual(s, "PlanFinalCutProcess")) {
                    return;
                }
            } else {
                AppServices.ProgressReporter.Report(p, 0, "Ожидание завершения выполнения другого процесса");
                List<string> z;
                // Waits for other processes on the shared plan-fact lock. A true result ends the
                // run. A non-empty list of names in z is reported as a warning and also ends it.
                if (AppServices.ProcessLocks.WaitForOthers(PlanFactCalculationHolder.SyncRoot, p, o, out z)) {
                    return;
                }
                if (z.Count > 0) {
                    AppServices.OutputMessages.Add(o, "Предварительный срез", AppServices.TextJoiner.Join(", ", z.ToArray()), enMessageKind.Default, enMessageLevel.Warning);
                    return;
                }
                CutDictionary pLAN_CUT_DICTIONARY = (CutDictionary)AppServices.ProcessTargets.GetTarget(p);
                // Loads the dictionary with the not-closed condition and the name, type and period
                // columns in snapshot isolation. The state, cut type and period used below all
                // come from this read.
                AppServices.LoadOptions.AddCondition(AppServices.RecordOptions.Get(pLAN_CUT_DICTIONARY), new ConditionGroup(new Condition[] { CutDictionary.Record, CutConditions.NotClosed }));
                AppServices.LoadColumns.Add(AppServices.RecordOptions.Get(pLAN_CUT_DICTIONARY), CutDictionary.CutName);
                AppServices.LoadColumns.Add(AppServices.RecordOptions.Get(pLAN_CUT_DICTIONARY), CutDictionary.CutType);
                AppServices.LoadColumns.Add(AppServices.RecordOptions.Get(pLAN_CUT_DICTIONARY), CutDictionary.PlanPeriod);
                AppServices.RecordLoader.Load(pLAN_CUT_DICTIONARY, false, true, IsolationLevel.Snapshot);
                // State 2 means the final cut is already done, so the preliminary cut is refused.
                if (AppServices.FieldValues.GetInt(AppServices.CutDictionaryFields.GetState(pLAN_CUT_DICTIONARY)) == 2) {
                    AppServices.OutputMessages.Add(o, "Предварительный срез", "Уже произведён фактический срез объемов", enMessageKind.Default, enMessageLevel.Warning);
                    return;
                }
                // Any fact record still pending recalculation for the plan period blocks the cut.
                if (AppServices.Counter.Count(AppServices.FactRecalculation.GetPending(AppServices.CutDictionaryPeriods.GetPlanPeriod(pLAN_CUT_DICTIONARY))) > 0) {
                    AppServices.OutputMessages.Add(o, "Предварительный срез", "Есть записи требующие пересчёт факта!", enMessageKind.Default, enMessageLevel.Warning);
                    return;
                }
                // The flag stays true unless at least one kind-1 volume parameter has
                // UseForVolumeControl set; a null value counts as false. Every kind-1 parameter
                // still gets a column slot, whether or not it is used for volume control.
                bool flag = true;
                List<ColumnSlot> list = new List<ColumnSlot>();
                foreach (VolumeParam value in Caches.VolumeParamCache.Items.GetValues()) {
                    if (AppServices.FieldValues.GetInt(AppServices.VolumeParamFields.GetKind(value)) == 1) {
                        bool? useForVolumeControl = AppServices.RecordValues.Get(value, VolumeParam.UseForVolumeControl) as bool?;
                        if (useForVolumeControl.GetValueOrDefault()) {
                            flag = false;
                        }
                        // Each slot's expression is the parameter code followed by the mapped
                        // column path of its property.
                        string propertyName = AppServices.PropertyNames.Get(AppServices.VolumeParamColumns.GetColumn(value));
                        ColumnMapping columnMapping = AppServices.ColumnMappings.Find(propertyName);
                        list.Add(new ColumnSlot(propertyName, new ConditionGroup(new Condition[] { new ParamName(AppServices.StringConverter.From(AppServices.VolumeParamCodes.GetCode(value))), new ParamName(columnMapping.Path) })));
                    }
                }
                if (flag) {
                    AppServices.OutputMessages.Add(o, "Предварительный срез", "Отсутствуют настройки параметров для проведения контроля объемов", enMessageKind.Default, enMessageLevel.Warning);
                    return;
                }
                EntityTypeInfo itemFactType = AppServices.EntityTypes.Get("IES.ITEM_FACT");
                // Holds one rest slot per active item fact, keyed by its code; a KSG code read
                // from the query is later looked up here. A duplicate code makes Dictionary.Add
                // throw.
                Dictionary<string, ColumnSlot> dictionary = new Dictionary<string, ColumnSlot>();
                foreach (ItemFact item in AppServices.RecordCaches.GetAll(itemFactType).OfType<ItemFact>().Where(m => AppServices.ItemFactFilters.IsActive(m))) {
                    ConditionGroup restColumn = new ConditionGroup(new Condition[] { SchetItemFact.Schet, Schet.Organization, Organization.Balances });
                    dictionary.Add(AppServices.ItemFactCodes.Get(item), new ColumnSlot(AppServices.ItemFactCodes.Get(item), restColumn));
                }

                // First runs the query with a count output over the cases that the dictionary's
                // filter selects. A zero count ends the run without changing the state. Otherwise
                // the count becomes the progress denominator below.
                SelectQuery selectQuery = new SelectQuery();
                AppServices.QuerySources.Set(selectQuery, "IES.SCHET_ITEM_FAKT");
                selectQuery.Filter = AppServices.CutFilters.Build(pLAN_CUT_DICTIONARY, true);
                selectQuery.IsolationLevel = IsolationLevel.Snapshot;
                AppServices.ProgressReporter.Report(p, 0, "Запрос случаев...");
                selectQuery.Output = new CountOutput();
                int? count = AppServices.ValueStores.GetValue(AppServices.QueryRunner.Execute(selectQuery), 0, 0) as int?;
                int num = count.GetValueOrDefault();
                if (num == 0) {
                    return;
                }
                // Fixed columns 0 to 3 are case id, organization, amount and act id, which the
                // reader loop casts by position.
                ExpertiseCommand columns = new ExpertiseCommand();
                AppServices.OutputColumns.Add(columns, new ConditionGroup(SchetItemFact.Id));
                AppServices.OutputColumns.Add(columns, new ConditionGroup(new Condition[] { SchetItemFact.Schet, Schet.Organization }));
                AppServices.OutputColumns.Add(columns, new ConditionGroup(SchetItemFact.Amount));
                AppServices.OutputColumns.Add(columns, new ConditionGroup(new Condition[] { SchetItemFact.Act, Act.Id }));
                // Each volume slot records its start index and then takes two columns: the KSG
                // code at Index and the adult-exception flag at Index + 1. With two slots, the
                // first gets columns 4 and 5 and the second gets 6 and 7.
                for (int i = 0; i < list.Count; i++) {
                    list[i].Index = AppServices.ColumnCounter.Count(columns);
                    AppServices.OutputColumns.Add(columns, new ConditionGroup(new Condition[] { list[i].Expression, KsgRef.Code }));
                    AppServices.OutputColumns.Add(columns, new ConditionGroup(new Condition[] { list[i].Expression, KsgRef.AdultException }));
                }

                // Rest slots follow, one column each, reading the organization's balance property
                // named by the code plus Rest. With two volume slots, the first rest slot lands at
                // index 8.
                foreach (ColumnSlot item2 in dictionary.Values) {
                    item2.Index = AppServices.ColumnCounter.Count(columns);
                    AppServices.OutputColumns.Add(columns, new ConditionGroup(new Condition[] { item2.Expression, new ParamName(AppServices.ParamNames.Combine(item2.Name, "Rest")) }));
                }

                selectQuery.Output = columns;
                AppServices.QueryGroups.Add(selectQuery, new ConditionGroup(new Condition[] { SchetItemFact.Schet, Schet.Organization }));
                // The sort order string parses into a flat list of alternating items, an order
                // expression followed by its direction flag, so the loop steps by two.
                ExpertiseCommand conditionsList = (ExpertiseCommand)AppServices.CommandParser.Parse(AppServices.StringConverter.From(AppServices.CutDictionaryOrders.GetSortOrder(pLAN_CUT_DICTIONARY)));
                for (int j = 0; j < AppServices.ColumnCounter.Count(conditionsList); j += 2) {
                    AppServices.QueryOrders.Add(selectQuery, AppServices.CommandItems.Get(conditionsList, j), (bool)AppServices.BoolConverter.ToBool(AppServices.CommandItems.Get(conditionsList, j + 1), null, null));
                }

                int num2 = 0;
                // dictionary2 holds one item source per organization. dictionary3 maps each act id
                // to the source of the last row that had it, so a later case of the same act can
                // be related to that earlier source.
                Dictionary<Guid, PlanCutItemSource> dictionary2 = new Dictionary<Guid, PlanCutItemSource>();
                Dictionary<Guid, PlanCutItemSource> dictionary3 = new Dictionary<Guid, PlanCutItemSource>();
                using (SelectQueryDataReader selectQueryDataReader = new SelectQueryDataReader(selectQuery)) {
                    using (IDataReader dataReader = AppServices.DataReaders.Open(selectQueryDataReader)) {
                        while (AppServices.ReaderSteps.Read(dataReader)) {
                            // The array is sized to the reader's field count and matches the
                            // column indexes assigned above.
                            object[] array = new object[AppServices.ReaderFields.GetCount(dataReader)];
                            AppServices.ReaderValues.GetValues(dataReader, array);
                            Guid guid = (Guid)array[0];
                            Guid guid2 = (Guid)array[1];
                            // A null amount is taken as 0.
                            decimal num3 = (array[2] as decimal?).GetValueOrDefault();
                            Guid guid3 = (Guid)array[3];
                            // The first case of an organization creates that organization's
                            // source, using the dictionary's cut type and id.
                            if (!dictionary2.TryGetValue(guid2, out var value2)) {
                                value2 = new PlanCutItemSource((CutType)AppServices.FieldValues.GetInt(AppServices.CutDictionaryFields.GetCutType(pLAN_CUT_DICTIONARY)), AppServices.IdConverter.ToGuid(AppServices.IdFields.Get(pLAN_CUT_DICTIONARY)), guid2);
                                dictionary2.Add(guid2, value2);
                            }

                            // The act is moved to the current source, with no volume slot
                            // evaluated for this case, only when three things hold: the act was
                            // seen before, the earlier source's PreviousGroupId equals this
                            // organization, and that source contains the act.
                            if (dictionary3.TryGetValue(guid3, out var value3) && AppServices.GuidComparer.AreEqual(value3.PreviousGroupId, guid2) && AppServices.PlanCutActs.Contains(value3, guid3)) {
                                AppServices.PlanCutActMoves.Add(value2, guid3);
                            } else {
                                // One hash set is shared by all slots of this row and passed to
                                // every TryAdd call.
                                HashSet<string> hashSet = new HashSet<string>();
                                foreach (ColumnSlot item3 in list) {
                                    string ksgCode = array[item3.Index] as string;
                                    // A case with no KSG code in this slot is skipped.
                                    if (ksgCode == null) {
                                        continue;
                                    }
                                    bool belongAdultException = (bool)array[item3.Index + 1];
                                    // The KSG code must be the code of an active item fact;
                                    // otherwise the indexer throws KeyNotFoundException.
                                    ColumnSlot restSlot = dictionary[ksgCode];
                                    decimal totalCost = (array[restSlot.Index] as decimal?).GetValueOrDefault();
                                    // When TryAdd accepts the case and the act was seen in an
                                    // earlier row, the act's move record is removed from that
                                    // earlier source.
                                    if (AppServices.PlanCutFacts.TryAdd(value2, guid, ksgCode, num3, belongAdultException, totalCost, hashSet, guid3) && value3 != null) {
                                        AppServices.PlanCutActMoves.Remove(value3, guid3);
                                    }
                                }
                            }

                            // Progress runs from 20 toward 60 over the counted cases. With num 200
                            // and num2 100 it reports 20 + 4000 / 200 = 40. After reporting, the
                            // act is recorded against this row's source.
                            AppServices.ProgressReporter.Report(p, 20 + num2 * 40 / num, AppServices.Formatter.Format("Анализ случаев: {0} из {1}", num2, num));
                            num2++;
                            dictionary3[guid3] = value2;
                        }
                    }
                }

                foreach (KeyValuePair<Guid, PlanCutItemSource> item4 in dictionary2) {
                    // Each source is completed with its organization id, the query and the volume
                    // slots, once all rows are read.
                    AppServices.PlanCutSources.Complete(item4.Value, item4.Key, selectQuery, list);
                }

                AppServices.ProgressReporter.Report(p, 60, "Сохранение результатов...");
                // Items are staged only when at least one organization produced a source.
                // CompleteCut reads them back under the same key. The items from all sources share
                // one new BillingPeriod.
                bool flag2 = dictionary2.Count > 0;
                if (flag2) {
                    AppServices.ProcessResults.SetHasChanges(p, flag2);
                    BillingPeriod billingPeriod = new BillingPeriod();
                    List<PlanCutItem> collection = dictionary2.Values.SelectMany(a => AppServices.PlanCutItems.Create(a, billingPeriod)).ToList();
                    AppServices.ProcessData.Set(p, "IES.PLAN_CUT_ITEM", collection);
                }

                // State 1 marks the preliminary cut as done. The update is queued on the process
                // rather than executed here, and it is queued even when no source was produced.
                AppServices.FieldValueSetter.Set(AppServices.CutDictionaryFields.GetState(pLAN_CUT_DICTIONARY), 1);
                AppServices.ProcessCommands.Add(p, AppServices.SaveCommands.ForUpdate(pLAN_CUT_DICTIONARY));
                return;
            }

            AppServices.ProgressReporter.Report(p, 0, "Проверка возможности проведения финального среза...");
            List<string> z2;
            // The final cut waits on the same lock and reports waiting processes the same way as
            // the preliminary branch.
            if (AppServices.ProcessLocks.WaitForOthers(PlanFactCalculationHolder.SyncRoot, p, o, out z2)) {
                return;
            }
            if (z2.Count > 0) {
                AppServices.OutputMessages.Add(o, "Фактический срез", AppServices.TextJoiner.Join(", ", z2.ToArray()), enMessageKind.Default, enMessageLevel.Warning);
                return;
            }

            CutDictionary cutDictionary = (CutDictionary)AppServices.ProcessTargets.GetTarget(p);
            // The load adds the not-closed, prepared and has-period conditions before reading the
            // plan period in snapshot isolation.
            AppServices.LoadOptions.AddCondition(AppServices.RecordOptions.Get(cutDictionary), new ConditionGroup(new Condition[] { CutDictionary.Record, CutConditions.NotClosed }));
            AppServices.LoadOptions.AddCondition(AppServices.RecordOptions.Get(cutDictionary), new ConditionGroup(new Condition[] { CutDictionary.Record, CutConditions.Prepared }));
            AppServices.LoadOptions.AddCondition(AppServices.RecordOptions.Get(cutDictionary), new ConditionGroup(new Condition[] { CutDictionary.Record, CutConditions.HasPeriod }));
            AppServices.LoadColumns.Add(AppServices.RecordOptions.Get(cutDictionary), CutDictionary.PlanPeriod);
            AppServices.RecordLoader.Load(cutDictionary, false, true, IsolationLevel.Snapshot);
            if (AppServices.Counter.Count(AppServices.FactRecalculation.GetPending(AppServices.CutDictionaryPeriods.GetPlanPeriod(cutDictionary))) > 0) {
                AppServices.OutputMessages.Add(o, "Фактический срез", "Есть записи требующие пересчёт факта!", enMessageKind.Default, enMessageLevel.Warning);
                return;
            }
            AppServices.ProgressReporter.Report(p, 5, "Запрос элементов среза...");
            // Selects the earliest act begin date and the latest act end date over the plan cut
            // items linked to this dictionary.
            SelectQuery selectQuery2 = new SelectQuery("IES.PLAN_CUT_ITEM", new FilterClause(new ConditionGroup(PlanCutItem.PlanCutDictionary), new ValueCondition(AppServices.RecordKeys.GetId(cutDictionary))));
            selectQuery2.IsolationLevel = IsolationLevel.Snapshot;
            ExpertiseCommand columns2 = new ExpertiseCommand();
            AppServices.OutputColumns.Add(columns2, new MinAggregate(new ConditionGroup(new Condition[] { PlanCutItem.SchetItemFact, SchetItemFact.Act, Act.DateBegin })));
            AppServices.OutputColumns.Add(columns2, new MaxAggregate(new ConditionGroup(new Condition[] { PlanCutItem.SchetItemFact, SchetItemFact.Act, Act.DateEnd })));
            selectQuery2.Output = columns2;
            ValueStore valueStore = AppServices.QueryRunner.Execute(selectQuery2);
            AppServices.ProgressReporter.Report(p, 40, "Расчёт сумм плана с учётом среза...");
            int num4 = 0;
            // The period's month value splits in two. Values below 13 go to num4 and obj stays 0;
            // larger values go to obj as value minus 12 and num4 stays 0. Month 5 gives num4 5 and
            // obj 0; value 14 gives num4 0 and obj 2.
            int obj = 0;
            if (AppServices.FieldValues.GetInt(AppServices.PeriodMonths.Get(AppServices.CutDictionaryPeriods.GetPlanPeriod(cutDictionary))) < 13) {
                num4 = AppServices.FieldValues.GetInt(AppServices.PeriodMonths.Get(AppServices.CutDictionaryPeriods.GetPlanPeriod(cutDictionary)));
            } else {
                obj = AppServices.FieldValues.GetInt(AppServices.PeriodMonths.Get(AppServices.CutDictionaryPeriods.GetPlanPeriod(cutDictionary))) - 12;
            }

            // The generator is built from the min and max dates (null when the stored value is not
            // a DateTime), the period year and the two numbers. CompleteCut reads it back under
            // the same key.
            AppServices.ProcessData.Set(p, "CLASSIFICATION_SCRIPTS_GENERATOR", AppServices.ClassificationScripts.Create(AppServices.ValueStores.GetValue(valueStore, 0, 0) as DateTime?, AppServices.ValueStores.GetValue(valueStore, 0, 1) as DateTime?, AppServices.YearConverter.ToInt(AppServices.PeriodYears.Get(AppServices.CutDictionaryPeriods.GetPlanPeriod(cutDictionary))), num4, obj));
            AppServices.ProcessResults.SetHasChanges(p, true);
        }

        /// <summary>
        /// Performs the writes for whichever cut RunPreliminaryCut prepared. Other process names go
        /// to the base completion.
        /// </summary>
        public override void CompleteCut(Process p, ProcessOutput o) {
            string s = AppServices.ProcessNames.GetName(p);
            if (!AppServices.TextMatcher.AreEqual(s, "PlanPreferedCutProcess")) {
                if (!AppServices.TextMatcher.AreEqual(s, "PlanFinalCutProcess")) {
                    AppServices.CompletionBase.Invoke(this, p, o);
                    return;
                }

                ClassificationScriptsGenerator cLASSIFICATION_SCRIPTS_GENERATOR = (ClassificationScriptsGenerator)AppServices.ProcessLookup.Get(p, "CLASSIFICATION_SCRIPTS_GENERATOR");
                // Runs the generator's scripts with its parameters. The calculation procedure for
                // this dictionary follows.
                AppServices.ScriptRunner.Run(AppServices.GeneratorScripts.Get(cLASSIFICATION_SCRIPTS_GENERATOR), AppServices.GeneratorParameters.Get(cLASSIFICATION_SCRIPTS_GENERATOR));
                AppServices.ProgressReporter.Report(p, 80, "Отказ случаев...");
                Hashtable hashtable3 = new Hashtable();
                CutDictionary pLAN_CUT_DICTIONARY = (CutDictionary)AppServices.ProcessTargets.GetTarget(p);
                AppServices.ParameterTables.Add(hashtable3, "PlanCutDictionary", AppServices.RecordKeys.GetId(pLAN_CUT_DICTIONARY));
                AppServices.StoredProcedures.Execute("sp_PlanCutCalculation", hashtable3);
                AppServices.ProgressReporter.Report(p, 99, "Завершение работ...");
                // State 2 closes the cut. Unlike the preliminary branch, the update is executed at
                // once rather than queued.
                AppServices.FieldValueSetter.Set(AppServices.CutDictionaryFields.GetState(pLAN_CUT_DICTIONARY), 2);
                AppServices.Persistence.Execute(AppServices.SaveCommands.ForUpdate(pLAN_CUT_DICTIONARY));
                AppServices.OutputMessages.Add(o, "Фактический срез", "Срез завершён!", enMessageKind.Default, enMessageLevel.Debug);
            } else {
                // Existing items for the dictionary are dropped first, so a repeated preliminary
                // cut replaces earlier items instead of adding to them.
                string nameProp = "sp_DropPlanCutItems";
                Hashtable hashtable = new Hashtable();
                AppServices.ParameterTables.Add(hashtable, "planCutDictionaryId", AppServices.RecordKeys.GetId((CutDictionary)AppServices.ProcessTargets.GetTarget(p)));
                AppServices.StoredProcedures.Execute(nameProp, hashtable);
                List<PlanCutItem> list = (List<PlanCutItem>)AppServices.ProcessLookup.Get(p, "IES.PLAN_CUT_ITEM");
                // A null list skips the inserts. An empty list never enters the loop body, so
                // count is never used as a zero divisor.
                if (list != null) {
                    int num = 0;
                    int count = list.Count;
                    foreach (PlanCutItem item in list) {
                        AppServices.Persistence.Execute(AppServices.SaveCommands.ForInsert(item));
                        // num is incremented after the percent is computed. Progress therefore
                        // spans 60 up to just under 100, while the message shows 1 of N through N
                        // of N.
                        AppServices.ProgressReporter.Report(p, 60 + num++ * 40 / count, AppServices.Formatter.Format("Сохранение записей предварительного среза: {0} из {1}", num, count));
                    }
                }

                // The prepare procedure runs after the inserts, and runs even when no items were
                // inserted.
                string s2 = "sp_PlanCutPrepare";
                Hashtable hashtable2 = new Hashtable();
                AppServices.ParameterTables.Add(hashtable2, "planCutDictionaryId", AppServices.RecordKeys.GetId((CutDictionary)AppServices.ProcessTargets.GetTarget(p)));
                AppServices.StoredProcedures.Execute(s2, hashtable2);
            }
        }
    }
}
