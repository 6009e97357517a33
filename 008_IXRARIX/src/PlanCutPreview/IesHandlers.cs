/*
 * Two process handlers work here. PlanCutPreviewHandler builds one query over
 * IES.PLAN_CLASSIFICATION. Its select list is a CompositeFilter of section paths, position values
 * and correlated sum subqueries. Each PlanColumn records the slot of its value in the result rows,
 * so the client can read the returned object arrays. RecalculateFactPeriodsHandler turns a list of
 * fact-setting ids into queued CreateSchetItemFactsMass processes. When recalculation is queued,
 * it also starts a per-group fact run for the current or default setting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RaldaVia.Common;
using IXRARIX.Entities;
using IXRARIX.Entities.PlanFact;
using IXRARIX.Processes.PlanFact;
using GEst.Expression;
using GEst.Common;
using ProcessCore;
using ProcessModel;
using HandlerRegistry;
using ProcessContexts;
using Filters;
using Conditions;
using ConditionNodes;
using EntityRecords;
using FieldKeys;
using ValueModel;
using FilterModel;
using ExpressionRoot;
using QueryCore;
using Evaluation;
using PathSteps;
using Aggregates;
using Messaging;
using ClientErrors;
using PlanningHolders;

namespace PlanCutPreview
{
    /// <summary>
    /// Обработчик процесса получения предпросмотра плана отсечек
    /// </summary>
    internal partial class PlanCutPreviewHandler : ProcessHandlerBase
    {
        /// <summary>
        /// Pairs the "IES" group with the handler name "PlanCutPreviewHandler" to form this
        /// handler's key.
        /// </summary>
        internal static readonly HandlerKey handlerName = new HandlerKey("IES", "PlanCutPreviewHandler");

        /// <summary>
        /// Перечень хранилищ, необходимых обработчику
        /// </summary>
        /// <returns>Перечень хранилищ, необходимых обработчику</returns>
        public override IList<HandlerKey> GetRequiredFields()
        {
            // Adds the plan-section holder to the base list, so that BindSections can resolve it.
            // ExecuteProcess later reads its Sections.
            IList<HandlerKey> handlerKeys = base.GetRequiredFields();
            handlerKeys.Add(PlanSectionHolder.holderName);

            return handlerKeys;
        }

        /// <summary>
        /// Инициализирует данные, необходимые для обработчика
        /// </summary>
        /// <param name="context">Контекст обработки</param>
        public override void BindSections(ProcessContext context)
        {
            base.BindSections(context);
            // ExecuteProcess calls holders.Get<PlanSectionHolder>(), so this binding must run
            // before any preview is executed.
            holders = context.Holders.Resolve(PlanSectionHolder.holderName);
        }

        #region Блок обработки onPreview

        /// <summary>
        /// Перечень процессов, обрабатываемых обработчиком
        /// </summary>
        public override List<ProcessDescriptor> GetProcessNames()
        {
            List<ProcessDescriptor> subscriptions = base.GetProcessNames();
            // The process name here must match the string checked in ExecuteProcess, or subscribed
            // processes will be silently ignored.
            subscriptions.Add(new ProcessDescriptor("PlanCutPreviewProcess", (string)null));
            return subscriptions;
        }

        /// <summary>
        /// Pairs the given expression with a decimal zero constant in a NestedCondition. Every
        /// numeric column goes through it, including the subquery records built further down.
        /// </summary>
        private Lexem FindFactAttribute(Lexem key)
        {
            return new NestedCondition(key, new ConstantValue(0.0m));
        }

        /// <summary>
        /// Формирует предпросмотр плана отсечек
        /// </summary>
        /// <param name="p">Процесс обработки</param>
        /// <param name="po">Результат обработки</param>
        public override void ExecuteProcess(Process p, ProcessOutput po)
        {
            // Processes with any other ident fall through with no output, and the base method is
            // not called.
            if (p.GetIdent() == "PlanCutPreviewProcess")
            {
                // A null GroupByParameter means no grouping: every non-manual section becomes a
                // column and grKey stays null. Otherwise only the listed section names become
                // columns and values are summed.
                string[] groupBy = (string[])p.GetValue("GroupByParameter");
                Guid factSettingId = (Guid)p.GetValue("FactCalcItemIdParameter");
                // The fact setting supplies the year and the month-or-quarter code for the period
                // filter below.
                FACT_CALC_SETTING factSetting = FactCalcSettingHolder.CurrentHolder[factSettingId];

                bool hasGroupKey = groupBy != null;
                List<PlanColumn> columns = new List<PlanColumn>();
                List<PlanColumn> visibleColumns = new List<PlanColumn>();

                // Формируем ключи
                CompositeFilter key = new CompositeFilter(), grKey = (hasGroupKey ? new CompositeFilter() : null);
                // Collects one equality per selected section. Each equality links a subquery's
                // section attribute to the same attribute of the outer row (Level = 1), so the
                // sums further down are per outer row.
                ConditionGroup sectionCondition = new ConditionGroup();
                foreach (FieldKey schet in Classifications.Get("IES.PLAN_CLASSIFICATION").Fields) // Атрибуты-разделы
                {
                    // Every index in this method is taken as key.Count just before the matching
                    // key.Add. It is therefore the position of that value in each returned
                    // object[] row.
                    PlanSection section = new PlanSection
                    {
                        Name = schet.Name,
                        Comm = schet.Comment,
                        ColumnIndex = key.Count,
                        InnerRoot = "PlanSection"
                    };
                    // Manual sections and non-section fields are skipped. Visible columns receive
                    // every plan section, but columns and the select list receive only the
                    // selected ones.
                    if (schet.IsSection() && !schet.IsManual()) //Если это раздел плана, добавляем в столбцы
                    {
                        visibleColumns.Add(section);
                        if (!hasGroupKey || groupBy.Contains(schet.Name))
                        {
                            columns.Add(section);
                            // Selects the Name of the item referenced by the section attribute.
                            // Exactly one slot is added per selected section.
                            Path weight = new Path(new ExpressionCore.PathSegment[] { new AttributeStep(schet.Name), EntityItem.Name });
                            key.Add(weight);
                            if (hasGroupKey)
                            {
                                // When grouping, both the item name and the section attribute
                                // itself become grouping keys. Only the name is selected.
                                grKey.Add(weight);
                                grKey.Add(new AttributeStep(schet.Name));
                            }
                            AttributeStep sectionStep = new AttributeStep(schet.Name);
                            Path outerSection = new Path((ExpressionRoot.PathSegment)new AttributeStep(schet.Name));
                            outerSection.Level = 1;
                            sectionCondition.Add(FilterCondition.Equal(sectionStep, outerSection));
                        }
                    }
                }
                // Positions come from the ITEM_FACT classification's attributes of SubQualitative
                // type. Each position adds one fact value here.
                foreach (FieldKey factAtr in Classifications.Get("IES.ITEM_FACT").Fields) //Расчётные атрибуты типа QUALITATIVE
                {
                    if (factAtr.IsAttribute() && factAtr.GetDataType() == DataType.SubQualitative) //Если это позиция плана, добавляем в столбцы
                    {
                        PlanPosition position = new PlanPosition
                        {
                            Name = factAtr.Name,
                            Comm = factAtr.Comment,
                            FactIndex = key.Count,
                            InnerRoot = "PlanPosition"
                        };
                        columns.Add(position);
                        visibleColumns.Add(position);
                        // Reads the position attribute through the silItemFact link of the plan
                        // classification row.
                        Lexem cost = FindFactAttribute(new Path(new ExpressionCore.PathSegment[] { PLAN_CLASSIFICATION.silItemFact, new AttributeStep(factAtr.Name) }));
                        // With grouping, the value is wrapped in SumAggregate so that grouped rows
                        // collapse to totals. Without grouping, the raw per-row value is selected.
                        key.Add(hasGroupKey ? (ExpressionCore.PathSegment)new SumAggregate((ExpressionCore.PathSegment)cost) : (ExpressionCore.PathSegment)cost);
                    }
                }

                // Добавляем плановые показатели и остатки по позициям плана
                foreach (PlanPosition item in columns.OfType<PlanPosition>())
                {
                    // Each position takes two more slots, plan and rest. Example with 2 selected
                    // sections and 3 positions: the sections use 0–1 and the facts use 2–4.
                    // Position 1 then gets PlanIndex 5 and RestIndex 6, position 2 gets 7 and 8,
                    // and position 3 gets 9 and 10.
                    item.PlanIndex = key.Count;
                    // Uses item.Ident rather than Name. The rest value is the attribute named
                    // Ident plus "Rest", both read via silItemPlan.
                    Lexem planned = FindFactAttribute(new Path(new ExpressionCore.PathSegment[] { PLAN_CLASSIFICATION.silItemPlan, new AttributeStep(item.Ident) }));
                    Lexem rest = FindFactAttribute(new Path(new ExpressionCore.PathSegment[] { PLAN_CLASSIFICATION.silItemPlan, new AttributeStep(item.Ident + "Rest") }));
                    // The plan column holds the planned value minus its rest. The rest itself goes
                    // into the next slot.
                    Lexem plannedWithoutRest = planned - rest;
                    key.Add(hasGroupKey ? (ExpressionCore.PathSegment)new SumAggregate((ExpressionCore.PathSegment)plannedWithoutRest) : (ExpressionCore.PathSegment)plannedWithoutRest);
                    item.RestIndex = key.Count;
                    key.Add(hasGroupKey ? (ExpressionCore.PathSegment)new SumAggregate((ExpressionCore.PathSegment)rest) : (ExpressionCore.PathSegment)rest);
                }

                // Формируем условие на период
                ConditionGroup periodCondition = new ConditionGroup();
                // The year is compared as a string constant, while the month and quarter are
                // compared as integers.
                periodCondition.Add(FilterCondition.Equal(ITEM_PLAN_MODIFICATION.siaPeriodYear, new ConstantValue(Convert.ToString(FactCalcSettingHolder.GetSettingYear(factSetting)))));
                // A code below 13 is a month number. Larger codes are quarters with 12 subtracted,
                // so 14 filters quarter 2.
                if (Convert.ToInt32(FactCalcSettingHolder.GetSettingMonth(factSetting)) < 13) // Период месяца
                {
                    periodCondition.Add(FilterCondition.Equal(ITEM_PLAN_MODIFICATION.sichPlanMonth, new ConstantValue(Convert.ToInt32(FactCalcSettingHolder.GetSettingMonth(factSetting)))));
                }
                else // Период квартала
                {
                    periodCondition.Add(FilterCondition.Equal(ITEM_PLAN_MODIFICATION.sichPlanQuarter, new ConstantValue(Convert.ToInt32(FactCalcSettingHolder.GetSettingMonth(factSetting)) - 12)));
                }
                // Only plan sections whose Version equals 1 take part in linking facts to
                // positions.
                IEnumerable<PLAN_SECTION> planMementSections = ((IEnumerable<PLAN_SECTION>)holders.Get<PlanSectionHolder>().Sections).Where(section => Convert.ToInt32(section.Version) == 1);

                // Добавляем модификации плана и суммы фактов по позициям плана
                foreach (PlanPosition item in columns.OfType<PlanPosition>())
                {
                    ConditionGroup itemCondition = periodCondition & sectionCondition;
                    // An Or group: a fact or modification matches the position if the linked
                    // classification field name equals the position's Ident through any of these
                    // sections.
                    ConditionGroup positionCondition = new ConditionGroup(ConditionType.Or);
                    foreach (PLAN_SECTION section in planMementSections)
                    {
                        // Finds the link attribute that leads from the section's dictionary class
                        // to the plan classification.
                        LinkAttributeKey lk = PLAN_CLASSIFICATION.GetLinkAttributeKeyByName(ITEM_DICTIONARY.GetClassificationByClassId(section.DictionaryClass));
                        positionCondition.Add(FilterCondition.Equal(new Path(new ExpressionCore.PathSegment[] { new AttributeStep(Convert.ToString(section.Attribute)), new AttributeStep(lk.LinkName), CLASSIFICATION_SETTING.siaFieldName }), new ConstantValue(item.Ident)));
                    }
                    itemCondition.Add(positionCondition);

                    // Each subquery uses the period, section-correlation and position filter, and
                    // selects the sum of Value. Continuing the example, position 1 takes slots
                    // 11–15 in this loop and position 2 takes 16–20.
                    EntityRecord modificationItem = new EntityRecord("IES.ITEM_PLAN_MODIFICATION", (ExpressionCore.PathSegment)itemCondition);
                    modificationItem.Select = new SumAggregate((ExpressionCore.PathSegment)ITEM_PLAN_MODIFICATION.siaValue); // Модификация плана
                    item.ModificationIndex = key.Count;
                    key.Add(FindFactAttribute(modificationItem));

                    EntityRecord summaItem = new EntityRecord("IES.SCHET_ITEM_FAKT", (ExpressionCore.PathSegment)itemCondition);
                    summaItem.Select = new SumAggregate((ExpressionCore.PathSegment)SCHET_ITEM_FAKT.siaValue); // Сумма
                    item.FactSumIndex = key.Count;
                    key.Add(FindFactAttribute(summaItem));

                    // The MEK sum counts only facts with IsMek set to true.
                    FilterCondition mekCondition = FilterCondition.Equal(new AttributeStep(SCHET_ITEM_FAKT.siaIsMek), new ConstantValue(true));
                    EntityRecord summaMekItem = new EntityRecord("IES.SCHET_ITEM_FAKT", (ExpressionCore.PathSegment)(itemCondition & mekCondition));
                    summaMekItem.Select = new SumAggregate((ExpressionCore.PathSegment)SCHET_ITEM_FAKT.siaValue); // Сумма МЭК
                    item.MekIndex = key.Count;
                    key.Add(FindFactAttribute(summaMekItem));

                    // The cut sum counts non-MEK facts that have a plan cut item assigned.
                    ConditionGroup cutCondition = FilterCondition.Equal(new AttributeStep(SCHET_ITEM_FAKT.siaIsMek), new ConstantValue(false)) & FilterCondition.NotEqual(new AttributeStep(SCHET_ITEM_FAKT.silPlanCutItem), new ConstantValue(null));
                    EntityRecord summaCutItem = new EntityRecord("IES.SCHET_ITEM_FAKT", (ExpressionCore.PathSegment)(itemCondition & cutCondition));
                    summaCutItem.Select = new SumAggregate((ExpressionCore.PathSegment)SCHET_ITEM_FAKT.siaValue); // Сумма, вошедшая в отсечки
                    item.CutIndex = key.Count;
                    key.Add(FindFactAttribute(summaCutItem));

                    // The uncut sum counts non-MEK facts without a plan cut item. Together, cut
                    // and uncut split the non-MEK part of the total fact sum.
                    ConditionGroup uncutCondition = FilterCondition.Equal(new AttributeStep(SCHET_ITEM_FAKT.siaIsMek), new ConstantValue(false)) & FilterCondition.Equal(new AttributeStep(SCHET_ITEM_FAKT.silPlanCutItem), new ConstantValue(null));
                    EntityRecord summaUncutItem = new EntityRecord("IES.SCHET_ITEM_FAKT", (ExpressionCore.PathSegment)(itemCondition & uncutCondition));
                    summaUncutItem.Select = new SumAggregate((ExpressionCore.PathSegment)SCHET_ITEM_FAKT.siaValue); // Сумма, не вошедшая в отсечки
                    item.UncutIndex = key.Count;
                    key.Add(FindFactAttribute(summaUncutItem));
                }

                // Формируем результат предпросмотра
                PlanFactList plan = new PlanFactList();
                // The columns carry the slot indices used to read each row. The visible columns
                // also list sections that were left out of the grouping.
                plan.SetColumns(columns);
                plan.SetVisibleColumns(visibleColumns);
                EntityRecord record = new EntityRecord();
                record.ClassName = "IES.PLAN_CLASSIFICATION";
                ((QueryOptions)record).Condition = null;
                // The whole select list is the key built above. Its order fixes every index stored
                // in the columns.
                record.Select = key;
                // Stays null when no grouping was requested, which leaves the query ungrouped.
                record.GroupBy = grKey;
                ((List<object[]>)plan).AddRange((IEnumerable<object[]>)record.Execute());

                // Returns the preview rows to the caller as the output data of process p.
                po.AddData(p, plan);
            }
        }
        #endregion Блок обработки onPreview
    }
}

namespace RecalculateFactPeriods
{
    /// <summary>
    /// Обработчик процесса пересчета фактов по периодам
    /// </summary>
    internal class RecalculateFactPeriodsHandler : ProcessHandlerBase
    {
        internal static readonly HandlerKey handlerName = new HandlerKey("IES", "RecalculateFactPeriodsProcessHandler");

        /// <summary>
        /// Перечень процессов, обрабатываемых обработчиком
        /// </summary>
        /// <returns>Перечень процессов, обрабатываемых обработчиком</returns>
        public override List<ProcessDescriptor> GetProcessNames()
        {
            List<ProcessDescriptor> subscriptions = base.GetProcessNames();
            subscriptions.Add(new ProcessDescriptor("RecalculateFactPeriodsProcess", (string)null));
            return subscriptions;
        }

        /// <summary>
        /// Expects the argument to be a List&lt;Guid&gt; of fact calculation setting ids. Any other
        /// argument queues nothing.
        /// </summary>
        public override void ExecuteProcess(Process p, ProcessOutput po)
        {
            if (p.GetIdent() == "RecalculateFactPeriodsProcess")
            {
                List<Guid> factCalcItemIds = p.Argument as List<Guid>;
                if (factCalcItemIds != null) {
                    for (int i = 0; i < factCalcItemIds.Count; i++)
                    {
                        // Each id becomes a CreateSchetItemFactsMass process on that
                        // IES.FACT_CALC_SETTING record. RECREATE is set to true.
                        Process builder = new Process("CreateSchetItemFactsMass", Hid.Create("IES.FACT_CALC_SETTING", factCalcItemIds[i]));
                        builder.SetValue("RECREATE", true);
                        // Queues the child as derived from p instead of running it inline.
                        Core.PutProcess(p.Derive(builder));
                    }
                }
            }
            // Runs for every process ident, not only the one handled above.
            base.ExecuteProcess(p, po);
        }

        public override void QueueRecalculation(Process p, ProcessOutput po)
        {
            FACT_CALC_SETTING setting;
            if (p.GetIdent() == "RecalculateFactPeriodsProcess")
            {
                // Tries the current setting first and falls back to the default one. If neither
                // exists, an error is reported and the method returns without calling the base
                // method.
                if (!FactCalcSettingHolder.CurrentHolder.TryGet(out setting) && !FactCalcSettingHolder.CurrentHolder.TryGetDefault(out setting))
                {
                    po.AddMessage("Пересчёт факта по указанным периодам", "Не найдена настройка факта для перегруппировки значений", MessageType.Error, ClientErrorKind.NotFound);
                    return;
                }

                // Daily settings include both period ends. All other settings include only the
                // beginning of the period.
                InclusivePeriod incPeriod = InclusivePeriod.Both;
                if (!Convert.ToBoolean(setting.IsDailyPeriod))
                {
                    incPeriod = InclusivePeriod.Begin;
                }
                GroupingFlags flags = GroupingFlags.ItemsOnly;
                PLAN_CUT_DICTIONARY planCut = setting.GetPlanCutDictionary();
                // Rest values are grouped as well only when the setting's plan cut dictionary has
                // group rank 2. Otherwise only items are grouped.
                if (planCut != null && Convert.ToInt32(planCut.GetGroupRank()) == 2)
                {
                    flags = flags | GroupingFlags.WithRest;
                }
                // Queues the per-group fact calculation produced by the setting with these flags
                // and this period mode.
                Core.PutProcess(setting.PerformFactPerGroup(flags, incPeriod));
            }
            // Reached for other idents and after a successful queueing, but not after the
            // missing-setting error.
            base.QueueRecalculation(p, po);
        }
    }
}
