/*
 * Drives the two plan cut steps, preliminary and final, for a plan cut dictionary, and cleans up
 * its items when the dictionary is deleted. For the preliminary step, PrepareCut checks locks,
 * dictionary state, unrecalculated facts and active volume control settings. It then reads invoice
 * item facts with their volume columns, groups them into PlanCutItemData per plan case, and stores
 * the resulting PlanCutItem list in process data. For the final step, PrepareCut builds a command
 * and its parameters from the cut items' date range and the plan's period and territory.
 * CompleteCut must run after PrepareCut for the same kind, because it reads the data PrepareCut
 * stored under fixed keys and then writes it through stored procedures and saves.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using PlanFactCalculation;
using ProcessingSteps;
using RaldaVia.Common;

namespace PlanCutProcesses
{
    internal class PlanCutProcess : ProcessStepBase
    {
        private const int ActiveSettingState = 1;
        private const int PreliminaryCutState = 1;
        private const int FinalCutState = 2;

        /// <summary>
        /// Adds a KERNEL_DELETE step for the dictionary to the base cleanup steps; its completion
        /// is handled in OnActionChanged.
        /// </summary>
        public override List<ProcessStepDescriptor> GetCleanupSteps()
        {
            List<ProcessStepDescriptor> ls = base.GetCleanupSteps();
            ls.Add(new ProcessStepDescriptor("KERNEL_DELETE", "IES.PLAN_CUT_DICTIONARY"));
            return ls;
        }
        /// <summary>
        /// Appends the preliminary step, then the final step, to the base cut steps; PrepareCut and
        /// CompleteCut switch on these same kind strings.
        /// </summary>
        public override List<ProcessStepDescriptor> GetCutSteps()
        {
            List<ProcessStepDescriptor> ls = base.GetCutSteps();
            ls.Add(new ProcessStepDescriptor("PlanPreferedCutProcess", "IES.PLAN_CUT_DICTIONARY"));
            ls.Add(new ProcessStepDescriptor("PlanFinalCutProcess", "IES.PLAN_CUT_DICTIONARY"));
            return ls;
        }

        /// <summary>
        /// Only a completed KERNEL_DELETE whose target is a PlanCutDictionary is handled here;
        /// every action still reaches the base handler at the end.
        /// </summary>
        public override void OnActionChanged(ProcessAction action, RaldaVia.Common.Process process, ProcessOutput output)
        {
            if ((action == ProcessAction.Completed) && (process.Kind == "KERNEL_DELETE"))
            {
                PlanCutDictionary pcd = process.TargetObject as PlanCutDictionary;
                if (pcd != null)
                {
                    // The state attribute is loaded and the entity reloaded before State is read,
                    // so the comparison uses the stored value.
                    pcd.EnsureLoaded(new AttributePath(PlanCutDictionary.StateAttr));
                    pcd.Reload(true);
                    if (Convert.ToInt32(pcd.State) == FinalCutState)
                    {
                        process.SetResultText("");
                    }
                    // Runs for every deleted dictionary, whatever its state, keyed by the
                    // dictionary's database identifier.
                    string procedureName = "sp_DropPlanCutItems";
                    Hashtable pars = new Hashtable();
                    pars.Add("planCutDictionaryId", pcd.DataBaseIdentifier.Value);
                    DbAccess.ExecuteProcedure(procedureName, pars);
                }
            }

            base.OnActionChanged(action, process, output);
        }

        public override void PrepareCut(RaldaVia.Common.Process process, ProcessOutput output)
        {
            string k = process.Kind;
            if (k == "PlanPreferedCutProcess")
            {
                process.SetProgress(0, "Ожидание завершения выполнения другого процесса");
                List<string> ms;
                // A true result ends the step at once; otherwise any names returned in ms are
                // reported as an error and the step stops.
                if (ProcessLock.WaitForOthers(FactCalculationProcess.Owner, process, output, out ms))
                    return;
                if (ms.Count > 0)
                {
                    output.AddMessage("Предварительный срез", String.Join(", ", ms.ToArray()), MessageTarget.Default, MessageLevel.Error);
                    return;
                }
                PlanCutDictionary pcd = (PlanCutDictionary)process.TargetObject;
                // Loads the plan's unrecalculated facts, the items and the state in one snapshot
                // load; the checks below rely on all three.
                pcd.LoadOptions.AddPath(new AttributePath(new QueryElement[] { PlanCutDictionary.PlanAttr, PlanDocument.UnrecalculatedFactsAttr }));
                pcd.LoadOptions.AddAttribute(PlanCutDictionary.ItemsAttr);
                pcd.LoadOptions.AddAttribute(PlanCutDictionary.StateAttr);
                EntityLoader.Load(pcd, false, true, IsolationLevel.Snapshot);
                if (Convert.ToInt32(pcd.State) == FinalCutState)
                {
                    output.AddMessage("Предварительный срез", "Уже произведён фактический срез объемов", MessageTarget.Default, MessageLevel.Error);
                    return;
                }
                if (pcd.Plan.UnrecalculatedFacts.Count > 0)
                {
                    output.AddMessage("Предварительный срез", "Есть записи требующие пересчёт факта!", MessageTarget.Default, MessageLevel.Error);
                    return;
                }
                // Stays true unless at least one active setting has UsedInCut set, so the step
                // stops with an error when no active setting is marked for use in the cut.
                bool calculate = true;

                List<PlanCutParams> itemParams = new List<PlanCutParams>();
                var methods = new Dictionary<string, PlanCutParams>();
                // Each active setting contributes one PlanCutParams whose path is the setting's
                // attribute followed by the result attribute of the servant for its method code.
                foreach (VolumeControlSetting pcpServants in VolumeControlSettings.All.Values)
                {
                    if (Convert.ToInt32(pcpServants.State) == ActiveSettingState)
                    {
                        bool? isHas = pcpServants.GetValue(VolumeControlSetting.UsedInCutAttr) as bool?;
                        if (isHas.GetValueOrDefault())
                            calculate = false;
                        string specialMethodTerm = pcpServants.Method.Code;
                        PlanCutServant pcs = PlanCutServant.Get(specialMethodTerm);
                        itemParams.Add(new PlanCutParams(specialMethodTerm, new AttributePath(new QueryElement[] { new NamedAttribute(Convert.ToString(pcpServants.AttributeName))
                    , new NamedAttribute(pcs.ResultAttributeName)})));
                    }
                }

                if (calculate)
                {
                    output.AddMessage("Предварительный срез", "Отсутствуют настройки параметров для проведения контроля объемов", MessageTarget.Default, MessageLevel.Error);
                    return;
                }

                EntityType specAttr = MetaModel.GetEntityType("IES.ITEM_FACT");
                // Builds one entry per cut-volume value attribute of IES.ITEM_FACT, keyed by
                // attribute name; all entries share the same case, plan case and volumes path.
                foreach (var cm in specAttr.Attributes.OfType<ValueAttribute>().Where(i => i.IsCutVolume))
                {
                    AttributePath attr2 = new AttributePath(new QueryElement[] {
                InvoiceItemFact.CaseAttr
                , CaseRecord.PlanCaseAttr
                , PlanCase.VolumesAttr});
                    methods.Add(cm.Name, new PlanCutParams(cm.Name, attr2));
                }
                // The same query object first runs as a count and is then given columns and sort
                // orders for the row read.
                var query = new Query();
                query.SetEntityType("IES.SCHET_ITEM_FAKT");
                query.Transaction = pcd.GetTransaction(true);
                query.IsolationLevel = IsolationLevel.Snapshot;
                process.SetProgress(0, "Запрос случаев...");
                query.Columns = new CountSelection();

                int? r = QueryExecutor.ExecuteTable(query).GetValue(0, 0) as int?;
                int cnt = r.GetValueOrDefault();
                // With no rows, the step ends without changing the dictionary state or storing
                // items.
                if (cnt == 0)
                    return;
                // The row layout is fixed: 0 fact id, 1 plan case, 2 cost, 3 plan item id. Then
                // each setting gets a value column and a validity column starting at its
                // ColumnIndex, and each cut-volume attribute gets one "Rest" column. With two
                // settings, the settings occupy 4 to 7 and the first Rest column is 8.
                var columns = new ColumnList();
                columns.Add(new AttributePath(InvoiceItemFact.IdAttr));
                columns.Add(new AttributePath(new QueryElement[] { InvoiceItemFact.CaseAttr, CaseRecord.PlanCaseAttr }));
                columns.Add(new AttributePath(InvoiceItemFact.CostAttr));
                columns.Add(new AttributePath(new QueryElement[] { InvoiceItemFact.ItemAttr, PlanItem.IdAttr }));
                foreach (PlanCutParams itemParam in itemParams)
                {
                    itemParam.ColumnIndex = columns.Count;
                    columns.Add(new AttributePath(new QueryElement[] { itemParam.Path, VolumeRecord.ValueAttr }));
                    columns.Add(new AttributePath(new QueryElement[] { itemParam.Path, VolumeRecord.IsValidAttr }));
                }
                foreach (PlanCutParams itemParam in methods.Values)
                {
                    itemParam.ColumnIndex = columns.Count;
                    columns.Add(new AttributePath(new QueryElement[] { itemParam.Path, new NamedAttribute(itemParam.Name + "Rest") }));
                }
                query.Columns = columns;
                // The stored ordering is read as pairs: the even entry is the sort expression and
                // the odd entry evaluates to the bool passed with it, so the list must have an
                // even count.
                ColumnList ordering = (ColumnList)ExpressionSerializer.Deserialize(Convert.ToString(pcd.Ordering));
                for (int i = 0; i < ordering.Count; i = i + 2)
                {
                    query.AddSortOrder(ordering[i], (bool)ExpressionEvaluator.Evaluate(ordering[i + 1], null, null));
                }

                int counter = 0;
                // toCommit holds one PlanCutItemData per plan case; commited remembers, per plan
                // item id, the data it was last added to.
                Dictionary<Guid, PlanCutItemData> toCommit = new Dictionary<Guid, PlanCutItemData>();
                Dictionary<Guid, PlanCutItemData> commited = new Dictionary<Guid, PlanCutItemData>();
                using (var command = new QueryCommand(query))
                using (IDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        object[] slideData = new object[reader.FieldCount];
                        reader.GetValues(slideData);
                        Guid itemFactId = (Guid)slideData[0];
                        Guid caseInDictionaryId = (Guid)slideData[1];
                        decimal cost = (slideData[2] as decimal?).GetValueOrDefault();
                        Guid itemWithMethodsId = (Guid)slideData[3];

                        PlanCutItemData data1;
                        if (!toCommit.TryGetValue(caseInDictionaryId, out data1))
                        {
                            data1 = new PlanCutItemData(
                                (PlanCutKind)Convert.ToInt32(pcd.CutKind),
                                pcd.DataBaseIdentifier.Value,
                                caseInDictionaryId);
                            toCommit.Add(caseInDictionaryId, data1);
                        }

                        PlanCutItemData data2;
                        // Values are added only the first time a plan item is met for a given plan
                        // case; a repeat under the same case only links the item if that data
                        // lacks it.
                        if (!commited.TryGetValue(itemWithMethodsId, out data2) ||
                            data2.CaseId != caseInDictionaryId)
                        {
                            // One set per row is shared by all AddValue calls for that row.
                            HashSet<string> methodsSpec = new HashSet<string>();

                            foreach (PlanCutParams itemSlice in itemParams)
                            {
                                string value = slideData[itemSlice.ColumnIndex] as string;
                                bool validity = (bool)slideData[itemSlice.ColumnIndex + 1];
                                // The setting's value column must hold the name of a cut-volume
                                // attribute, since it selects which Rest column supplies the fact
                                // value.
                                PlanCutParams cutParams = methods[value];
                                decimal factValue = (slideData[cutParams.ColumnIndex] as decimal?).GetValueOrDefault();
                                data1.AddValue(itemFactId, value, cost, validity, factValue, methodsSpec, itemWithMethodsId);
                            }
                        }
                        else
                        {
                            if (!data2.HasItem(itemWithMethodsId))
                                data1.AddLinkedItem(itemWithMethodsId);
                        }

                        counter++;
                        // Progress runs from 20 toward 60 with integer division: with cnt 200, row
                        // 50 gives 20 + 2000 / 200 = 30.
                        process.SetProgress(20 + (counter * 40) / cnt, String.Format("Анализ случаев: {0} из {1}", counter, cnt));

                        // Updated on every row, so a later row for the same plan item under
                        // another case points it at that case's data.
                        commited[itemWithMethodsId] = data1;
                    }
                }

                // Completion runs after the reader is closed, once per plan case, with the query
                // and the setting parameters.
                foreach (var items in toCommit)
                {
                    items.Value.Complete(items.Key, query, itemParams);
                }

                process.SetProgress(60, "Сохранение результатов...");

                bool hasItems = toCommit.Count > 0;
                if (hasItems)
                {
                    process.SetHasChanges(hasItems);

                    ItemCreationContext context = new ItemCreationContext();
                    // One creation context is shared across all groups, and the items are
                    // flattened in toCommit's enumeration order.
                    List<PlanCutItem> items = toCommit.Values.SelectMany(a => a.CreateItems(context)).ToList();
                    process.SetData("IES.PLAN_CUT_ITEM", items);
                }

                // Reached only when rows were read; the state change is queued as process changes
                // rather than saved here.
                pcd.State.SetValue(PreliminaryCutState);
                process.AddChanges(pcd.GetChanges());
                return;
            }

            if (k != "PlanFinalCutProcess")
                return;

            process.SetProgress(0, "Проверка возможности проведения финального среза...");
            List<string> umKinds;
            // Same lock wait and error reporting as the preliminary step.
            if (ProcessLock.WaitForOthers(FactCalculationProcess.Owner, process, output, out umKinds))
                return;
            if (umKinds.Count > 0)
            {
                output.AddMessage("Фактический срез", String.Join(", ", umKinds.ToArray()), MessageTarget.Default, MessageLevel.Error);
                return;
            }
            PlanCutDictionary pcd2 = (PlanCutDictionary)process.TargetObject;
            pcd2.LoadOptions.AddPath(new AttributePath(new QueryElement[] { PlanCutDictionary.PlanAttr, PlanDocument.UnrecalculatedFactsAttr }));
            pcd2.LoadOptions.AddPath(new AttributePath(new QueryElement[] { PlanCutDictionary.PlanAttr, PlanDocument.PeriodAttr }));
            pcd2.LoadOptions.AddPath(new AttributePath(new QueryElement[] { PlanCutDictionary.PlanAttr, PlanDocument.TerritoryAttr }));
            pcd2.LoadOptions.AddAttribute(PlanCutDictionary.StateAttr);
            EntityLoader.Load(pcd2, false, true, IsolationLevel.Snapshot);
            if (pcd2.Plan.UnrecalculatedFacts.Count > 0)
            {
                output.AddMessage("Фактический срез", "Есть записи требующие пересчёт факта!", MessageTarget.Default, MessageLevel.Error);
                return;
            }
            process.SetProgress(5, "Запрос элементов среза...");
            // Reads the earliest item start date and the latest item end date over all cut items
            // of this dictionary; either value becomes null when the cell is not a DateTime.
            Query itemQuery = new Query("IES.PLAN_CUT_ITEM", new EqualsCondition(new AttributePath(PlanCutItem.DictionaryAttr), new ConstantValue(pcd2.Id)));
            itemQuery.IsolationLevel = IsolationLevel.Snapshot;
            ColumnList dc = new ColumnList();
            dc.Add(new MinAggregate(new AttributePath(new QueryElement[] { PlanCutItem.FactAttr, InvoiceItemFact.ItemAttr, PlanItem.StartDateAttr })));
            dc.Add(new MaxAggregate(new AttributePath(new QueryElement[] { PlanCutItem.FactAttr, InvoiceItemFact.ItemAttr, PlanItem.EndDateAttr })));
            itemQuery.Columns = dc;
            QueryResult result = QueryExecutor.ExecuteTable(itemQuery);
            process.SetProgress(40, "Расчёт сумм плана с учётом среза...");
            int skip = 0;
            int take = 0;
            // Periods up to 12 become skip with take 0, larger ones become take with skip 0:
            // period 3 gives skip 3, period 15 gives take 3.
            if (Convert.ToInt32(pcd2.Plan.Period) < 13)
            {
                skip = Convert.ToInt32(pcd2.Plan.Period);
            }
            else
            {
                take = Convert.ToInt32(pcd2.Plan.Period) - 12;
            }
            List<PlanCutEntity> output2;
            // Build returns the command text and fills output2 with its parameter entries; both go
            // into process data for CompleteCut.
            string key2 = PlanCutCommandBuilder.Build(result.GetValue(0, 0) as DateTime?, result.GetValue(0, 1) as DateTime?, pcd2.Plan.Territory.Code, skip, take, out output2);
            process.SetData("PREPARED_ITEM_PLAN_CUT_PARAMS", output2);
            process.SetData("PREPARED_ITEM_PLAN_CUT_COMMAND", key2);
            process.SetHasChanges(true);
        }

        public override void CompleteCut(RaldaVia.Common.Process process, ProcessOutput output)
        {
            string kind = process.Kind;
            // Existing items are dropped before the prepared ones are saved, then
            // sp_PlanCutPrepare runs for the same dictionary id.
            if (kind == "PlanPreferedCutProcess")
            {
                string procedureName2 = "sp_DropPlanCutItems";
                Hashtable knownPars3 = new Hashtable();
                knownPars3.Add("planCutDictionaryId", ((PlanCutDictionary)process.TargetObject).Id);
                DbAccess.ExecuteProcedure(procedureName2, knownPars3);
                List<PlanCutItem> itemsGrouped = (List<PlanCutItem>)process.GetData("IES.PLAN_CUT_ITEM");
                // Null when PrepareCut stored no items, in which case only the two procedures run.
                if (itemsGrouped != null)
                {
                    int position = 0;
                    int count1 = itemsGrouped.Count;
                    foreach (PlanCutItem data in itemsGrouped)
                    {
                        Database.Save(data.GetChanges());
                        // The post-increment feeds the old position to the progress value and the
                        // new one to the text: with 4 items the first shows 60 and "1 из 4", and
                        // the last shows 90.
                        process.SetProgress(60 + (position++ * 40) / count1, String.Format("Сохранение записей предварительного среза: {0} из {1}", position, count1));
                    }
                }
                string procedureName = "sp_PlanCutPrepare";
                Hashtable knownPars2 = new Hashtable();
                knownPars2.Add("planCutDictionaryId", ((PlanCutDictionary)process.TargetObject).Id);
                DbAccess.ExecuteProcedure(procedureName, knownPars2);
                return;
            }
            if (kind == "PlanFinalCutProcess")
            {
                int pParData;
                // Names each parameter p0, p1 and so on in the order the list is enumerated,
                // counting through the captured pParData.
                IDbDataParameter get(PlanCutEntity a) => DataAccess.Current.CreateParameter(String.Format("p{0}", pParData++), a.Value);

                List<PlanCutEntity> itemParams = (List<PlanCutEntity>)process.GetData("PREPARED_ITEM_PLAN_CUT_PARAMS");
                string comand = (string)process.GetData("PREPARED_ITEM_PLAN_CUT_COMMAND");
                // Must be assigned before the local function is turned into a delegate below, and
                // it restarts numbering at p0.
                pParData = 0;

                // Select is lazy, so the parameters are created and numbered while ExecuteCommand
                // enumerates them.
                DataAccess.ExecuteCommand(comand, itemParams.Select(get));

                process.SetProgress(80, "Отказ случаев...");

                Hashtable pars = new Hashtable();
                PlanCutDictionary planCutDictionary = (PlanCutDictionary)process.TargetObject;
                pars.Add("PlanCutDictionary", planCutDictionary.Id);
                // Runs after the prepared command, then the dictionary is marked final and saved,
                // which makes a later preliminary step stop with an error.
                DbAccess.ExecuteProcedure("sp_PlanCutCalculation", pars);
                process.SetProgress(99, "Завершение работ...");
                planCutDictionary.State.SetValue(FinalCutState);
                Database.Save(planCutDictionary.GetChanges());
                output.AddMessage("Фактический срез", "Срез завершён!", MessageTarget.Default, MessageLevel.Information);
                return;
            }

            // Kinds other than the two cut steps fall through to the base implementation.
            base.CompleteCut(process, output);
        }
    }
}
