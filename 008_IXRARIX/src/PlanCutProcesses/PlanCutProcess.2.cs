/*
 * Runs the preliminary and final cuts for a plan cut dictionary and guards its deletion.
 * ExecutePlanCut gathers the data. For the preliminary cut it streams the cases matched by the
 * dictionary's filter, groups their facts by plan classification and stores the built cut items on
 * the process; for the final cut it stores a script generator built from the cut items' date range
 * and the setting's period. RollbackPlanCut then applies what was stored: it replaces the cut
 * items and runs the preparation procedure, or runs the final scripts and calculation. Status 1
 * marks a finished preliminary cut and status 2 a finished final cut, which blocks deletion and a
 * repeated preliminary cut.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GEst;
using RaldaVia.Common;
using RaldaVia.Exceptions;
using RaldaVia.Tools.Processing;
using System.Data;
using GEst.Expression;
using GEst.Expression.Condition.Predicative;
using GEst.Expression.Improved;
using GEst.Expression.Improved.Main;
using IXRARIX.Entities;
using PlanFactCalculation;

namespace PlanCutProcesses
{
    class PlanCutProcess : ValidationCore.ProcessBase
    {
        /// <summary>
        /// Adds the kernel delete action on the dictionary entity, so HandleStage receives the
        /// KERNEL_DELETE body stage for it.
        /// </summary>
        public override List<ActionDescriptor> GetKernelProcesses()
        {
            var result = base.GetKernelProcesses();
            result.Add(new ActionDescriptor("KERNEL_DELETE", "IES.PLAN_CUT_DICTIONARY"));
            return result;
        }

        /// <summary>
        /// Registers the two cut actions; their names are the ones that ExecutePlanCut and
        /// RollbackPlanCut branch on.
        /// </summary>
        public override List<ActionDescriptor> GetProcesses()
        {
            var result = base.GetProcesses();
            result.Add(new ActionDescriptor("PlanPreferedCutProcess", "IES.PLAN_CUT_DICTIONARY"));
            result.Add(new ActionDescriptor("PlanFinalCutProcess", "IES.PLAN_CUT_DICTIONARY"));
            return result;
        }

        /// <summary>
        /// Only the body stage of KERNEL_DELETE gets extra work; every stage, including that one,
        /// still goes on to the base handler afterwards.
        /// </summary>
        public override void HandleStage(ProcessStage stage, Process process, ProcessOutput processOutput)
        {
            switch (stage)
            {
                case ProcessStage.Body:
                    if (process.GetProcDefName() == "KERNEL_DELETE")
                    {

                        #region Удаление

                        var dictionary = process.GetObject() as PLAN_CUT_DICTIONARY;

                        if (dictionary != null)
                        {
                            // The lock is taken before the status is read, so the status check and
                            // the item drop act on a record locked by this call.
                            ARPermissionLockManager.Lock(dictionary, true);
                            dictionary.OrDefault(new ColumnSet(PLAN_CUT_DICTIONARY.sichStatus));

                            // Status 2 is set only after a final cut, so a finalized dictionary
                            // cannot be deleted; the exception stops the stage before the base
                            // handler runs.
                            if (dictionary.SichStatus == 2)
                            {
                                throw new ClientInformationException(
                                    "Удаление настройки среза после закрытия запрещено!",
                                    "Удаление записи настройки среза");
                            }

                            // The stored procedure removes the cut items that belong to this
                            // dictionary before the dictionary itself goes.
                            string sql = $@"sp_DropPlanCutItems";

                            Hashtable parameters = new Hashtable();
                            parameters.Add("planCutDictionaryId", dictionary.GetIdent().ToString());
                            ExecuteSqlQuery(sql, parameters);
                        }

                        #endregion
                    }

                    break;
            }

            base.HandleStage(stage, process, processOutput);
        }


        /// <summary>
        /// Both branches return early with a client message, or with nothing, when a check fails;
        /// only a full pass leaves values on the process for RollbackPlanCut to apply.
        /// </summary>
        public override void ExecutePlanCut(Process proc, ProcessOutput processOutput)
        {
            var procName = proc.GetProcDefName();
            if (procName == "PlanPreferedCutProcess")
            {
                ReportProgress(proc, 0, "Ожидание завершения выполнения другого процесса");
                // A true result ends the run with no further message; otherwise any collected info
                // strings are joined and shown as the refusal reason.
                if (SchetItemFactProcess.Instance.IsPlanContainsDictiorayChecking(proc, processOutput, out var info))
                {
                    return;
                }

                if (info.Count > 0)
                {
                    Callback.CallbackInfo(processOutput, "Предварительный срез",
                        string.Join(", ", info.ToArray()));
                    return;
                }

                PLAN_CUT_DICTIONARY dictionary = (PLAN_CUT_DICTIONARY)proc.GetObject();
                // These columns are added before the snapshot refresh so the recalc list, sorting
                // lexem, overflow type, status and exclusion filter are loaded in one read.
                dictionary.Columns.Add(new Path(PLAN_CUT_DICTIONARY.sipFactCalcSetting, FACT_CALC_SETTING.sicFactRecalcInfos));
                dictionary.Columns.Add(PLAN_CUT_DICTIONARY.siaSortingLexem);
                dictionary.Columns.Add(PLAN_CUT_DICTIONARY.sichOverflowType);
                dictionary.Columns.Add(PLAN_CUT_DICTIONARY.sichStatus);
                dictionary.Columns.Add(PLAN_CUT_DICTIONARY.siaExclusionFilter);

                dictionary.Refresh(false, true, IsolationLevel.Snapshot);

                if (dictionary.SichStatus == 2)
                {
                    Callback.CallbackInfo(processOutput, "Предварительный срез",
                        "Уже произведён фактический срез объемов");
                    return;
                }

                if (dictionary.FactCalcSetting.FactRecalcInfos.Count > 0)
                {
                    Callback.CallbackInfo(processOutput, "Предварительный срез", "Есть записи требующие пересчёт факта!");
                    return;
                }

                // Stays true unless at least one section with code 1 has its control-parameter
                // flag set; null or false flags do not count.
                bool missingControlParameters = true;
                //проверим что заполнены параметры контроля объемов
                var elements = new List<ColumnLink>();
                foreach (var section in PlanSectionCache.Instance.GetValues())
                {
                    if (section.PlanSectionCode == 1)
                    {
                        bool? ex = section.GetValue(PLAN_SECTION.siaHasValueControlParameters) as bool?;
                        if (ex == true)
                        {
                            missingControlParameters = false;
                        }

                        // Each section with code 1 gives one ColumnLink: its trimmed file name
                        // plus a path from the section's link field to the link attribute named
                        // for that file. Its Index is filled in later, when its columns are
                        // appended.
                        var s = section.PlanSectionFileName.StringAsTrimCi();
                        var linkAttributeKey = ClosePlanProcess.GetLinkAttibuteNameAndDeefinition(s);

                        elements.Add(new ColumnLink(s,
                            new Path(new ExcelLexem(section.PlanSectionLinkField.AsString()),
                                new ExcelLexem(linkAttributeKey.LinkName))));
                    }
                }

                if (missingControlParameters)
                {
                    Callback.CallbackInfo(processOutput, "Предварительный срез", "Отсутствуют настройки параметров для проведения контроля объемов");
                    return;
                }

                //Запрос случаев
                EntityDescriptor itemFactDescriptor = NsiCache.GetContainer("IES.ITEM_FACT");

                // Maps the signature of each link field of ITEM_FACT to a ColumnLink that later
                // receives a matching "Rest" column; Dictionary.Add throws if two fields share a
                // signature.
                var select = new Dictionary<string, ColumnLink>();
                foreach (var link in itemFactDescriptor.GeFields().OfType<EntityType>().Where(candidate => candidate.IsLink()))
                {
                    Path field = new Path(SCHET_ITEM_FAKT.sipItemFact, ITEM_FACT.sipPlanClassificationNoFk, PLAN_CLASSIFICATION.silItemPlan);
                    select.Add(link.GetSignature(), new ColumnLink(link.GetSignature(), field));
                }

                QueryRequest specification = new QueryRequest();
                specification.EntityName = "IES.SCHET_ITEM_FAKT";
                specification.Where = dictionary.CreateCaseFilter(true);
                specification.IsolationLevel = IsolationLevel.Snapshot;

                ReportProgress(proc, 0, "Запрос случаев...");
                // A first count-only run of the same filter gives the total for the progress bar;
                // with zero cases the method returns before the status is set.
                specification.Select = new CountAll();
                int count = (specification.Execute().GetValue(0, 0) as int?).GetValueOrDefault();
                if (count == 0)
                {
                    return;
                }

                // Column order is what the reader relies on: 0 is the fact id, 1 the plan
                // classification, 2 the value, 3 the case, 4 the after-cut-begin flag, then three
                // columns per element, then the rest columns.
                var columns = new SortOrder();
                columns.Add(new Path(SCHET_ITEM_FAKT.siaSchetItemFaktID));
                columns.Add(new Path(SCHET_ITEM_FAKT.sipItemFact, ITEM_FACT.sipPlanClassificationNoFk));
                columns.Add(new Path(SCHET_ITEM_FAKT.siaValue));
                columns.Add(new Path(SCHET_ITEM_FAKT.sipSchetSluch, SCHET_SLUCH.sipSchetSluchAccomplished));
                // With no cut begin, column 4 is constant false, so every control parameter stays
                // in force for every case.
                if (dictionary.CutBegin.IsEmpty())
                {
                    columns.Add(new ConstantValue(false));
                }
                else
                {
                    var condition = new ConditionGroup();
                    ExcelLexem idField = SCHET_ITEM_FAKT.siaSchetItemFaktID;
                    Path outerId = new Path(SCHET_ITEM_FAKT.siaSchetItemFaktID);
                    // Level 1 makes this path refer to the outer query's row, so the subquery
                    // tests whether that row meets the cut-begin start condition and yields true
                    // for it.
                    outerId.SetLevel(1);
                    condition.Add(new FieldCondition(idField, outerId));
                    condition.Add(PlanCutConditions.CaseStartedFrom(dictionary.CutBegin.AsString()));

                    var subquery = new QueryRequest("IES.SCHET_ITEM_FAKT", condition);
                    subquery.Top = 1;
                    subquery.Select = new ConstantValue(true);

                    columns.Add(subquery);
                }

                for (int i = 0; i < elements.Count; i++)
                {
                    // The element records where its three columns start: field name at Index,
                    // control flag at Index+1 and deny-reason match at Index+2.
                    elements[i].Index = columns.Count;

                    columns.Add(new Path(elements[i].Link, CLASSIFICATION_SETTING.siaFieldName));

                    columns.Add(new Path(elements[i].Link, CLASSIFICATION_SETTING.siaIsValueControlParameter));

                    // Selects one deny-reason id by the fixed code and basis, ordered by DATEBEG
                    // and then by id; the third column compares the setting's deny reason with it.
                    var f014 = Conditions.And(
                        Conditions.Equal(F014_DENY_REASON.siaKod, new ConstantValue(273)),
                        Conditions.Equal(F014_DENY_REASON.siaOsn, new ConstantValue("1.6.2.")));
                    var f014DenyReason = new QueryRequest("IES.F014_DENY_REASON", f014);
                    f014DenyReason.Top = 1;
                    f014DenyReason.Select = F014_DENY_REASON.siaF014DenyReasonID;
                    f014DenyReason.OrderBy(F014_DENY_REASON.siaDATEBEG, true);
                    f014DenyReason.OrderBy(F014_DENY_REASON.siaF014DenyReasonID);
                    columns.Add(new EqualsExpression(new Path(elements[i].Link, CLASSIFICATION_SETTING.sipF014DenyReason), f014DenyReason));
                }
                foreach (var item in select.Values)
                {
                    // Each rest column is named by the link signature plus "Rest"; the reader
                    // finds it by the field name read from an element column.
                    item.Index = columns.Count;
                    columns.Add(new Path(item.Link, new ExcelLexem(item.Name + "Rest")));
                }

                specification.Select = columns;

                // Ordering by plan classification first keeps each classification's rows together,
                // and the dictionary's own sorting applies within it.
                specification.OrderBy(new Path(SCHET_ITEM_FAKT.sipItemFact, ITEM_FACT.sipPlanClassificationNoFk));

                var sorting = (SortOrder)LexemParser.Parse(dictionary.SortingLexem.AsString());
                // The parsed lexem holds pairs, an expression and then a value that evaluates to
                // bool and is passed as the second OrderBy argument, so its item count must be
                // even.
                for (int i = 0; i < sorting.Count; i = i + 2)
                {
                    specification.OrderBy(sorting[i], (bool)sorting[i + 1].Evaluate(null, null));
                }

                int idx = 0;
                // spItems holds one PlanCutClassification per plan classification id; events
                // holds, for each case id, the classification its last row was given to.
                var spItems = new Dictionary<Guid, PlanCutClassification>();
                var events = new Dictionary<Guid, PlanCutClassification>();
                using (var executor = new QueryExecutor(specification, null))
                using (var reader = executor.ExecuteReader(null))
                {
                    while (reader.Read())
                    {
                        object[] values = new object[reader.FieldCount];
                        reader.GetValues(values);
                        Guid id = (Guid) values[0];
                        Guid planId = (Guid) values[1];
                        decimal value = values[2] as decimal? ?? 0m;
                        Guid spId = (Guid) values[3];
                        bool afterCutBegin = values[4] as bool? ?? false;

                        // A classification is created on its first row, with the dictionary's
                        // overflow type and id.
                        if (!spItems.TryGetValue(planId, out var pci))
                        {
                            pci = new PlanCutClassification((OverflowType)(int)dictionary.OverflowType,
                                dictionary.GetIdent().ToString(), planId);
                            spItems.Add(planId, pci);
                        }

                        // A case already seen under the same classification that still holds it
                        // counts as a repeat and adds no facts.
                        if (events.TryGetValue(spId, out var evt) && evt.ClassificationId == planId && evt.ContainsCase(spId))
                        {
                            pci.AddRepeatedCase(spId);
                        }
                        else
                        {
                            var fact2select = new HashSet<string>();
                            foreach (var element in elements)
                            {
                                // A null field name means no classification setting for that
                                // element, so the element is skipped.
                                if (values[element.Index] is string fieldName)
                                {
                                    var isControlParameter = (bool) values[element.Index + 1];
                                    var denyMatch = values[element.Index + 2] as int?;

                                    // Every field name read here must be a link signature in
                                    // select, or the indexer throws.
                                    var restColumn = select[fieldName];

                                    decimal rest = values[restColumn.Index] as decimal? ?? 0m;

                                    // Control parameters are enforced only for cases not matched
                                    // by the cut-begin check; when AddFact returns true, the case
                                    // is excluded from the classification that last held it.
                                    if (pci.AddFact(id, fieldName, denyMatch, value,
                                            isControlParameter && !afterCutBegin, rest, fact2select, spId) && evt != null)
                                    {
                                        evt.ExcludeCase(spId);
                                    }
                                }
                            }
                        }

                        idx++;
                        // Row analysis spans 20 to 60 percent; for example 50 of 200 rows gives 20
                        // + 2000 / 200 = 30.
                        ReportProgress(proc, 20 + ((idx * 40) / count), $"Анализ случаев: {idx} из {count}");

                        // Overwritten on every row, so the next row of the same case compares
                        // against this classification.
                        events[spId] = pci;
                    }
                }

                foreach (var classification in spItems)
                {
                    // Runs once per classification after all rows are read, with the same request
                    // and elements used for the rows.
                    classification.Value.UpdatePriceControl(classification.Key, specification, elements);
                }

                ReportProgress(proc, 60, "Сохранение результатов...");
                var psi = spItems.Count > 0;
                // Cut items are only built and kept on the process here; they are written in
                // RollbackPlanCut, which drops the old items first.
                if (psi)
                {
                    proc.SetCompletionRequired(psi);
                    var context = new ImportContext();
                    var items = spItems.Values.SelectMany(ci => ci.CreateCutItems(context)).ToList();

                    proc.SetValue("IES.PLAN_CUT_ITEM", items);
                }

                // Status 1 marks the preliminary cut as done; the dictionary is handed to the
                // process through AddItem.
                dictionary.SichStatus.SetValue(1);

                proc.AddItem(dictionary);

                return;
            }

            // Any other action name leaves the method without doing anything.
            if (procName != "PlanFinalCutProcess")
            {
                return;
            }

            ReportProgress(proc, 0, "Проверка возможности проведения финального среза...");
            if (SchetItemFactProcess.Instance.IsPlanContainsDictiorayChecking(proc, processOutput, out var backInfo))
            {
                return;
            }

            if (backInfo.Count > 0)
            {
                Callback.CallbackInfo(processOutput, "Фактический срез",
                    string.Join(", ", backInfo.ToArray()));
                return;
            }

            PLAN_CUT_DICTIONARY cutDictionary = (PLAN_CUT_DICTIONARY)proc.GetObject();
            cutDictionary.Columns.Add(new Path(PLAN_CUT_DICTIONARY.sipFactCalcSetting, FACT_CALC_SETTING.sicFactRecalcInfos));
            cutDictionary.Columns.Add(new Path(PLAN_CUT_DICTIONARY.sipFactCalcSetting, FACT_CALC_SETTING.siaPeriodYear));
            cutDictionary.Columns.Add(new Path(PLAN_CUT_DICTIONARY.sipFactCalcSetting, FACT_CALC_SETTING.sichPeriodValue));
            cutDictionary.Columns.Add(PLAN_CUT_DICTIONARY.sichStatus);
            cutDictionary.Refresh(false, true, IsolationLevel.Snapshot);

            if (cutDictionary.FactCalcSetting.FactRecalcInfos.Count > 0)
            {
                Callback.CallbackInfo(processOutput, "Фактический срез", "Есть записи требующие пересчёт факта!");
                return;
            }

            ReportProgress(proc, 5, "Запрос элементов среза...");
            // The final cut works only on the items saved by the preliminary cut, taking the
            // earliest DATE_1 and the latest DATE_2 of their cases.
            QueryRequest specification2 = new QueryRequest("IES.PLAN_CUT_ITEM",
                new FieldCondition(new Path(PLAN_CUT_ITEM.sipPlanCutDictionary), new ConstantValue(cutDictionary.GetIdent())));
            specification2.IsolationLevel = IsolationLevel.Snapshot;
            var periodColumns = new SortOrder();
            periodColumns.Add(new MinAggregate(new Path(PLAN_CUT_ITEM.sipSchetItemFakt, SCHET_ITEM_FAKT.sipSchetSluch, SCHET_SLUCH.siaDATE_1)));
            periodColumns.Add(new MaxAggregate(new Path(PLAN_CUT_ITEM.sipSchetItemFakt, SCHET_ITEM_FAKT.sipSchetSluch, SCHET_SLUCH.siaDATE_2)));
            specification2.Select = periodColumns;

            var period = specification2.Execute();

            ReportProgress(proc, 40, "Расчёт сумм плана с учётом среза...");
            int month = 0;
            int quarter = 0;
            // Values 1 to 12 are months and larger values are quarters counted after 12; for
            // example 5 gives month 5, and 14 gives quarter 2 with month 0.
            if ((int)cutDictionary.FactCalcSetting.PeriodValue < 13)
            {
                month = (int)cutDictionary.FactCalcSetting.PeriodValue;
            }
            else
            {
                quarter = (int)cutDictionary.FactCalcSetting.PeriodValue - 12;
            }

            // Empty aggregates come through as null dates; the generator is stored for
            // RollbackPlanCut, which casts it back by the same key.
            proc.SetValue("CLASSIFICATION_SCRIPTS_GENERATOR",
                ClassificationScriptsGenerator.Create(period.GetValue(0, 0) as DateTime?, period.GetValue(0, 1) as DateTime?,
                    (int)cutDictionary.FactCalcSetting.PeriodYear, month, quarter));
            proc.SetCompletionRequired(true);
        }

        public override void RollbackPlanCut(Process process, ProcessOutput processOutput)
        {
            var procName = process.GetProcDefName();
            // Old items are dropped first, then the items built by ExecutePlanCut are saved one by
            // one, and the preparation procedure runs last. With no stored list, only the drop and
            // the preparation run.
            if (procName == "PlanPreferedCutProcess")
            {
                string sql = $@"sp_DropPlanCutItems";

                Hashtable parameters = new Hashtable();
                parameters.Add("planCutDictionaryId", ((PLAN_CUT_DICTIONARY) process.GetObject()).GetIdent());
                ExecuteSqlQuery(sql, parameters);

                var list = (List<PLAN_CUT_ITEM>) process.GetValue("IES.PLAN_CUT_ITEM");
                int i = 0, l;
                if (list != null)
                {
                    i = 0;
                    l = list.Count;
                    foreach (var pci in list)
                    {
                        pci.Save();
                        // The progress uses i before its increment and the message uses it after,
                        // so with 4 items it shows 60, 70, 80, 90 with labels 1 to 4.
                        ReportProgress(process, 60 + (i++ * 40) / l, $"Сохранение записей предварительного среза: {i} из {l}");
                    }
                }
                
                string s = $@"sp_PlanCutPrepare";

                Hashtable parameters2 = new Hashtable();
                parameters2.Add("planCutDictionaryId", ((PLAN_CUT_DICTIONARY) process.GetObject()).GetIdent());
                ExecuteSqlQuery(s, parameters2);
            }
            else if (procName == "PlanFinalCutProcess")
            {
                var generator = (ClassificationScriptsGenerator) process.GetValue("CLASSIFICATION_SCRIPTS_GENERATOR");
                // The generator's scripts are recorded first, then the calculation procedure
                // handles case denial for this dictionary.
                ControlParameters.FinalRecord(generator.GetScripts(), generator.GetOneScript());

                ReportProgress(process, 80, "Отказ случаев...");

                Hashtable parameters = new Hashtable();
                var dictionary = (PLAN_CUT_DICTIONARY) process.GetObject();
                parameters.Add("PlanCutDictionary", dictionary.GetIdent());
                ExecuteSqlQuery("sp_PlanCutCalculation", parameters);

                ReportProgress(process, 99, "Завершение работ...");
                // Status 2 is saved last, after the calculation, and from then on deletion and a
                // new preliminary cut are refused.
                dictionary.SichStatus.SetValue(2);

                dictionary.Save();

                Callback.CallbackInfo(processOutput, "Фактический срез", "Срез завершён!", default, ErrorCode.Success);
            }
            else
            {
                // Other action names fall back to the base handling.
                base.RollbackPlanCut(process, processOutput);
            }
        }
    }
}
