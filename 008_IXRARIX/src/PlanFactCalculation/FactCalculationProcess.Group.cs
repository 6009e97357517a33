/*
 * Builds the SQL batches that roll individual plan and fact entries up into totals per
 * classification. BuildGroupingScript loads the grouping dictionary items through LoadSectionItems
 * and turns each item into a GroupItemParameter. It then emits a script whose provider-prefixed pN
 * placeholders follow that list's order, so the caller must bind values in the same order.
 * BuildConnectScript takes the same list and emits a longer batch that creates missing
 * classification and target rows, links source rows to them and refreshes their sums.
 * ForEachSettingAttribute writes the per-setting column lists, in the same order in every clause.
 * Each batch creates and drops its own #grouped temp table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using IXRARIX.Entities;
using IXRARIX.Server.Common;
using RaldaVia.Common;
using RaldaVia.Common.Logging;
using RaldaVia.DataManagement.Expressions;
using RaldaVia.Entities;
using RaldaVia.Server.Config;

namespace PlanFactCalculation
{
    partial class FactCalculationProcess
    {
        /// <summary>
        /// Returns text only and runs no SQL. The out list must be kept and bound as p0, p1 and
        /// onward, in its own order, when the script runs. A null dateFrom or dateTo falls back to
        /// the current time, which only affects which dictionary rows the settings' period
        /// conditions admit. A month or quarter above zero limits the sums to periods up to and
        /// including that value, and zero for both sums the whole year.
        /// </summary>
        internal static string BuildGroupingScript(DateTime? dateFrom, DateTime? dateTo, int year, int month, int quarter, out List<GroupItemParameter> parameters)
        {
            DateTime now = DateTime.Now;
            DateTime periodBegin = dateFrom ?? now;
            DateTime periodEnd = dateTo ?? now;
            // Every section setting is passed, but in Grouping mode LoadSectionItems keeps only
            // the settings whose Kind is 1.
            FactCalcSetting[] settings = FactCalcSettingHolder.Instance.SectionSettings.Values.ToArray();
            var sectionItems = LoadSectionItems(periodBegin, periodEnd, SettingsLoadMode.Grouping, settings, out var usedAttributes);

            var planClassificationEntity = da.EntityHolder["IES.PLAN_CLASSIFICATION"];
            var itemPlanEntity = da.EntityHolder["IES.ITEM_PLAN"];
            var itemFactEntity = da.EntityHolder["IES.ITEM_FACT"];
            var schetItemFaktEntity = da.EntityHolder["IES.SCHET_ITEM_FAKT"];
            var itemPlanModificationEntity = da.EntityHolder["IES.ITEM_PLAN_MODIFICATION"];
            var planCutItemEntity = da.EntityHolder["IES.PLAN_CUT_ITEM"];
            var valueAttribute = schetItemFaktEntity.Attributes["Value"];

            // One parameter per dictionary item, taken in the enumeration order of sectionItems
            // and then in the order each query returned its items. Its position is its placeholder
            // number: if section A holds one item and section B holds two, A's item is p0 and B's
            // items are p1 and p2.
            parameters = new List<GroupItemParameter>();
            foreach (var section in sectionItems)
            {
                foreach (var item in section.Value)
                {
                    parameters.Add(new GroupItemParameter(schetItemFaktEntity.Attributes[section.Key.Name], item.Name, item.Value.GetValue()));
                }
            }

            // The outer select into #grouped gives, for each parameter, SumKey as the fact total
            // and SumKeyRest as the plan modification total minus that fact total, with nulls read
            // as 0. Each loop line ends in a comma, so the Remove after the loop drops the last
            // one.
            StringBuilder joinItemFactSelect = new StringBuilder();
            joinItemFactSelect.Append("select pc." + planClassificationEntity.PrimaryKey.AttributeInfo.Name + ",");
            foreach (var item in parameters)
            {
                joinItemFactSelect.AppendLine();
                joinItemFactSelect.AppendLine($"        ISNULL(SUM(sif.{item.SumKey}), 0) {item.SumKey},");
                joinItemFactSelect.Append($"        ISNULL(SUM(ipm.{item.SumKey}Rest), 0) - ISNULL(SUM(sif.{item.SumKey}), 0) {item.SumKey}Rest,");
            }
            joinItemFactSelect.Remove(joinItemFactSelect.Length - 1, 1);
            joinItemFactSelect.AppendLine();
            joinItemFactSelect.AppendLine("into #grouped");
            joinItemFactSelect.AppendLine("from " + planClassificationEntity.EntityInfo.Table.FullName + " pc");
            // ITEM_PLAN rows join by their classification, so a classification contributes one row
            // per plan item.
            joinItemFactSelect.AppendLine($"join {itemPlanEntity.EntityInfo.Table.FullName} p on p.{itemPlanEntity.Attributes["PlanClassificationNoFk"].AttributeInfo.Name} = pc.{planClassificationEntity.PrimaryKey.AttributeInfo.Name}");
            joinItemFactSelect.AppendLine("outer apply ");
            joinItemFactSelect.AppendLine("    (");
            joinItemFactSelect.Append("        select ");
            // index restarts at 0 in both outer apply blocks, so the plan sum and the fact sum for
            // one parameter compare against the same placeholder.
            int index = 0;
            string prefix = DataBase.Provider.ParameterPrefix;
            // Each SumKeyRest here adds the modification values whose PeriodKey column equals that
            // parameter's bound value.
            foreach (var item in parameters)
            {
                joinItemFactSelect.AppendLine();
                joinItemFactSelect.Append($"               SUM(case when ipm.{item.PeriodKey} = {prefix}p{index++} then ipm.{valueAttribute.AttributeInfo.Name} else 0 end) {item.SumKey}Rest,");
            }
            joinItemFactSelect.Remove(joinItemFactSelect.Length - 1, 1);
            joinItemFactSelect.AppendLine();
            joinItemFactSelect.AppendLine("        from " + itemPlanModificationEntity.EntityInfo.Table.FullName + " ipm");
            joinItemFactSelect.AppendLine($"        where ipm.{itemPlanModificationEntity.Attributes["ItemPlan"].AttributeInfo.Name} = p.{itemPlanEntity.PrimaryKey.AttributeInfo.Name}");
            // The year must match exactly. A month or quarter above zero is an upper bound, so
            // month 3 takes months 1 to 3. These integers are written into the text rather than
            // bound.
            joinItemFactSelect.AppendLine($"            and ipm.{itemPlanModificationEntity.Attributes["PeriodYear"].AttributeInfo.Name} = {year}");
            if (month > 0)
            {
                joinItemFactSelect.AppendLine($"            and ipm.{itemPlanModificationEntity.Attributes["PlanMonth"].AttributeInfo.Name} <= {month}");
            }
            if (quarter > 0)
            {
                joinItemFactSelect.AppendLine($"            and ipm.{itemPlanModificationEntity.Attributes["PlanQuarter"].AttributeInfo.Name} <= {quarter}");
            }
            joinItemFactSelect.AppendLine("    ) ipm");
            // Fact rows join on the same classification as the plan rows, and the later group by
            // collapses the result per classification, plan item and fact item.
            joinItemFactSelect.AppendLine($"join {itemFactEntity.EntityInfo.Table.FullName} f on f.{itemFactEntity.Attributes["PlanClassificationNoFk"].AttributeInfo.Name} = pc.{planClassificationEntity.PrimaryKey.AttributeInfo.Name}");
            joinItemFactSelect.AppendLine("outer apply ");
            joinItemFactSelect.AppendLine("    (");
            joinItemFactSelect.Append("        select ");
            index = 0;
            prefix = DataBase.Provider.ParameterPrefix;
            foreach (var item in parameters)
            {
                joinItemFactSelect.AppendLine();
                joinItemFactSelect.Append($"               SUM(case when sif.{item.PeriodKey} = {prefix}p{index++} then sif.{valueAttribute.AttributeInfo.Name} else 0 end) {item.SumKey},");
            }
            joinItemFactSelect.Remove(joinItemFactSelect.Length - 1, 1);
            joinItemFactSelect.AppendLine();
            joinItemFactSelect.AppendLine("        from " + schetItemFaktEntity.EntityInfo.Table.FullName + " sif");
            joinItemFactSelect.AppendLine($"        where sif.{schetItemFaktEntity.Attributes["ItemFact"].AttributeInfo.Name} = f.{itemFactEntity.PrimaryKey.AttributeInfo.Name}");
            // Only entries with IsMek equal to 0 count. Any entry referenced from PLAN_CUT_ITEM is
            // left out by the not exists check.
            joinItemFactSelect.AppendLine($"            and sif.{schetItemFaktEntity.Attributes["IsMek"].AttributeInfo.Name} = 0");
            joinItemFactSelect.AppendLine($"            and sif.{schetItemFaktEntity.Attributes["PeriodYear"].AttributeInfo.Name} = {year}");
            if (month > 0)
            {
                joinItemFactSelect.AppendLine($"            and sif.{schetItemFaktEntity.Attributes["PlanMonth"].AttributeInfo.Name} <= {month}");
            }
            if (quarter > 0)
            {
                joinItemFactSelect.AppendLine($"            and sif.{schetItemFaktEntity.Attributes["PlanQuarter"].AttributeInfo.Name} <= {quarter}");
            }
            joinItemFactSelect.AppendLine("            and not exists (");
            joinItemFactSelect.AppendLine("                            select *");
            joinItemFactSelect.AppendLine("                            from " + planCutItemEntity.EntityInfo.Table.FullName + " pci");
            joinItemFactSelect.AppendLine("                            where pci." + planCutItemEntity.Attributes["SchetItemFakt"].AttributeInfo.Name + " = sif." + schetItemFaktEntity.PrimaryKey.AttributeInfo.Name);
            joinItemFactSelect.AppendLine("                        )");
            joinItemFactSelect.AppendLine("    ) sif");
            joinItemFactSelect.Append("group by pc.PlanClassificationID, p.ItemPlanID, f.ItemFactID");
            joinItemFactSelect.AppendLine(";");

            // Copies each SumKey and SumKeyRest from #grouped onto ITEM_PLAN rows matched by
            // classification. The temp table is then dropped, so the same session can run the
            // batch again.
            joinItemFactSelect.AppendLine("update p");
            joinItemFactSelect.Append("set");
            foreach (var item in parameters)
            {
                joinItemFactSelect.AppendLine();
                joinItemFactSelect.AppendLine($"    p.{item.SumKey} = g.{item.SumKey},");
                joinItemFactSelect.Append($"    p.{item.SumKey}Rest = g.{item.SumKey}Rest,");
            }
            joinItemFactSelect.Remove(joinItemFactSelect.Length - 1, 1);
            joinItemFactSelect.AppendLine();
            joinItemFactSelect.AppendLine("from " + itemPlanEntity.EntityInfo.Table.FullName + " p");
            joinItemFactSelect.AppendLine($"join #grouped g on g.{planClassificationEntity.PrimaryKey.AttributeInfo.Name} = p.{itemPlanEntity.Attributes["PlanClassificationNoFk"].AttributeInfo.Name}");
            joinItemFactSelect.AppendLine();
            joinItemFactSelect.AppendLine("drop table #grouped;");

            string cmdText = joinItemFactSelect.ToString();
            // The script is written to the debug log only when Owner's LogGroupingSqlScript
            // setting is true, and that setting defaults to false.
            if (Config.GetValue(Owner, "LogGroupingSqlScript", false))
            {
                Log.Record(cmdText, Owner.GetType().Log(), LogLevel.Debug);
            }
            return cmdText;
        }

        /// <summary>
        /// Queries one dictionary per admitted setting and returns its rows as SectionItem lists
        /// keyed by the setting's KeyAttribute. Full mode admits every setting, and Grouping mode
        /// admits only Kind 1 settings, because &amp;&amp; binds tighter than ||. usedAttributes
        /// collects the attributes of each setting's Condition and of every loaded item. If a key
        /// is already in the result, Dictionary.Add throws.
        /// </summary>
        private static Dictionary<SettingKey, List<SectionItem>> LoadSectionItems(DateTime dateFrom, DateTime dateTo, SettingsLoadMode mode, IEnumerable<FactCalcSetting> settings, out AttributeSet usedAttributes)
        {
            usedAttributes = new AttributeSet();
            var sectionItems = new Dictionary<SettingKey, List<SectionItem>>();
            foreach (var setting in settings)
            {
                if (mode == SettingsLoadMode.Full || mode == SettingsLoadMode.Grouping && setting.Kind == 1)
                {
                    IDataEntity dictionaryEntity = da.EntityHolder[setting.DictionaryName];
                    // The dictionary's display field names each item. It is selected, used for
                    // sorting and used to drop rows with an empty name.
                    var nameKey = new SettingKey(EntityMetadata.Get(dictionaryEntity.EntityName).DisplayField);
                    var selectExpressions = new ExpressionList();
                    if (!string.IsNullOrEmpty(setting.SelectExpression))
                    {
                        selectExpressions = ExpressionList.Parse(setting.SelectExpression);
                    }
                    var conditions = new ConditionList();
                    Expression itemCondition = null;
                    // Condition is not sent to the database. It is parsed once and handed to every
                    // SectionItem built from this dictionary, and its attributes are recorded for
                    // the caller.
                    if (!string.IsNullOrEmpty(setting.Condition))
                    {
                        itemCondition = Expression.Parse(setting.Condition);
                        itemCondition.CollectAttributes(usedAttributes);
                    }
                    // PeriodCondition is wrapped, with dateFrom and dateTo as constant arguments,
                    // into a function expression that becomes the only entry in conditions.
                    // Without it, conditions stays empty and is passed to DataQuery as null.
                    if (!string.IsNullOrEmpty(setting.PeriodCondition))
                    {
                        var periodExpression = Expression.Parse(setting.PeriodCondition);
                        var periodCondition = new ConditionList();
                        periodCondition.Add(periodExpression);
                        var periodArguments = new Expression[3];
                        periodArguments[0] = periodCondition;
                        periodArguments[1] = new ConstantExpression(dateFrom);
                        periodArguments[2] = new ConstantExpression(dateTo);
                        conditions.Add(new FunctionExpression(new ExpressionArguments(periodArguments)));
                    }
                    // Every query selects the primary key and the display field. The
                    // SelectExpression columns are added only in Full mode, so rows read in
                    // Grouping mode carry just those two values.
                    var selectList = new ExpressionArguments(new Expression[] { new SettingKey(dictionaryEntity.PrimaryKey.AttributeInfo.Name), nameKey });
                    if (mode == SettingsLoadMode.Full)
                    {
                        foreach (var expression in selectExpressions)
                        {
                            selectList.Add(expression);
                        }
                    }
                    if (conditions.Count == 0)
                    {
                        conditions = null;
                    }
                    var query = new DataQuery(dictionaryEntity.EntityName, conditions);
                    query.IsolationLevel = IsolationLevel.Snapshot;
                    query.Select = selectList;
                    query.OrderBy(new FieldExpression(new Expression[] { nameKey, FieldModifiers.Ascending }));
                    query.Where(new FieldExpression(new Expression[] { nameKey, FieldModifiers.NotEmpty }), true);

                    var items = new List<SectionItem>();
                    using (var command = new DataQueryCommand(query))
                    using (IDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // If a row fails to become a SectionItem, the failure is logged and
                            // the exception rethrown, so one bad row aborts the whole load.
                            try
                            {
                                var item = new SectionItem(reader, itemCondition, setting.Kind == 1, setting.IsGroupingFlag);
                                usedAttributes.AddRange(item.Attributes);
                                items.Add(item);
                            }
                            catch (Exception error)
                            {
                                Log.Record(string.Format("Произошла ошибка при чтении настроек записи справочника {0}|{1}:\r\n{2}", reader.GetValue(3), reader.GetValue(4), error), "PlanFactCalculationHolder", LogLevel.Debug);
                                throw;
                            }
                        }
                    }
                    sectionItems.Add(new SettingKey(setting.KeyAttribute), items);
                }
            }
            return sectionItems;
        }

        /// <summary>
        /// Emits a batch that attaches unlinked source rows to target rows and keeps the target
        /// sums current. A source row must have every IsGroupingFlag setting's attribute non-null,
        /// and those attributes are matched as they are. Other settings are matched after ISNULL
        /// replaces a null with the setting's default. Column names come from
        /// classificationEntity's attributes and are used for the source, classification and temp
        /// table aliases alike. Placeholders follow the order of parameters, as in
        /// BuildGroupingScript.
        /// </summary>
        private static string BuildConnectScript(FactCalcSetting[] settings, int year, int month, int quarter, bool markForUpdate, IDataEntity classificationEntity, IDataEntity targetEntity, IDataEntity sourceEntity, EntityAttribute linkAttribute, List<GroupItemParameter> parameters)
        {
            var sb = new StringBuilder();
            var valueAttribute = sourceEntity.Attributes["Value"];
            var flaggedSettings = settings.Where(a => a.IsGroupingFlag).ToArray();
            var otherSettings = settings.Where(a => !a.IsGroupingFlag).ToArray();
            // With markForUpdate, each target row that already has linked source rows in the year,
            // and up to the month or quarter, gets NeedValuesUpdate = 1. The recalculation step
            // below then rebuilds its sums from scratch instead of adding increments.
            if (markForUpdate)
            {
                sb.AppendLine(string.Format("update {0}\r\nset {1} = 1\r\nwhere exists\r\n    ( select *\r\n    from {2} pm\r\n    where pm.{3} = {4}\r\n        and {5} = {6}",
                    targetEntity.EntityInfo.Table.FullName,
                    targetEntity.Attributes["NeedValuesUpdate"].AttributeInfo.Name,
                    sourceEntity.EntityInfo.Table.FullName,
                    linkAttribute.AttributeInfo.Name,
                    targetEntity.PrimaryKey.AttributeInfo.ColumnName,
                    sourceEntity.Attributes["PeriodYear"].AttributeInfo.Name,
                    year));
                if (month > 0)
                {
                    sb.AppendLine(string.Format("        and pm.{0} <= {1}", sourceEntity.Attributes["PlanMonth"].AttributeInfo.Name, month));
                }
                if (quarter > 0)
                {
                    sb.AppendLine(string.Format("        and pm.{0} <= {1}", sourceEntity.Attributes["PlanQuarter"].AttributeInfo.Name, quarter));
                }
                sb.AppendLine("    );");
                sb.AppendLine();
            }
            // #grouped keeps the existing classification and target keys, which are null when the
            // left joins find nothing. Next to them it holds newly generated identifiers, which
            // are used only in that case.
            sb.AppendLine("select pc." + classificationEntity.PrimaryKey.AttributeInfo.Name +
                ",\r\n       NEWID() New" + classificationEntity.PrimaryKey.AttributeInfo.ColumnName +
                ",\r\n       p." + targetEntity.PrimaryKey.AttributeInfo.Name +
                ",\r\n       NEWID() New" + targetEntity.PrimaryKey.AttributeInfo.ColumnName + ",");
            int index = 0;
            string prefix = DataBase.Provider.ParameterPrefix;
            foreach (var item in parameters)
            {
                sb.AppendLine($"       SUM(case when si.{item.PeriodKey} = {prefix}p{index++} then si.{valueAttribute.AttributeInfo.Name} else 0 end) {item.SumKey},");
            }
            sb.Append("       ");
            ForEachSettingAttribute(flaggedSettings, classificationEntity, () => sb.Append(", "), (attribute, defaultValue) => sb.Append("si." + attribute.AttributeInfo.Name));
            // The ", " between the flagged list and the other list is written only when other
            // settings exist, since ForEachSettingAttribute places separators only between its own
            // items.
            if (otherSettings.Length != 0)
            {
                sb.Append(", ");
                ForEachSettingAttribute(otherSettings, classificationEntity, () => sb.Append(", "), (attribute, defaultValue) => sb.Append("ISNULL(si." + attribute.AttributeInfo.Name + ", " + defaultValue + ") " + attribute.AttributeInfo.Name));
            }
            sb.AppendLine();
            sb.AppendLine("into #grouped");
            sb.AppendLine("from " + sourceEntity.EntityInfo.Table.FullName + " si");
            sb.AppendLine("       left join " + classificationEntity.EntityInfo.Table.FullName + " pc on ");
            ForEachSettingAttribute(flaggedSettings, classificationEntity, () => sb.AppendLine(" and"), (attribute, defaultValue) => sb.Append("                                       pc." + attribute.AttributeInfo.Name + " = si." + attribute.AttributeInfo.Name));
            if (otherSettings.Length != 0)
            {
                sb.AppendLine(" and");
                ForEachSettingAttribute(otherSettings, classificationEntity, () => sb.AppendLine(" and"), (attribute, defaultValue) => sb.Append("                                       pc." + attribute.AttributeInfo.Name + " = ISNULL(si." + attribute.AttributeInfo.Name + ", " + defaultValue + ")"));
            }
            sb.AppendLine();
            sb.AppendLine("        left join " + targetEntity.EntityInfo.Table.FullName + " p on p." + targetEntity.Attributes["PlanClassificationNoFk"].AttributeInfo.Name + " = pc." + classificationEntity.PrimaryKey.AttributeInfo.Name);
            // Only source rows that have every flagged attribute set and no link yet are grouped.
            // IsMek = 0 is required only for IES.SCHET_ITEM_FAKT sources. Unlike the recalculation
            // below, month and quarter must match exactly here.
            sb.AppendLine("where");
            ForEachSettingAttribute(flaggedSettings, classificationEntity, () => sb.AppendLine(" and"), (attribute, defaultValue) => sb.Append("    si." + attribute.AttributeInfo.Name + " is not null"));
            sb.AppendLine(" and si." + linkAttribute.AttributeInfo.Name + " is null");
            if (sourceEntity.EntityName == "IES.SCHET_ITEM_FAKT")
            {
                sb.AppendLine("    and si." + sourceEntity.Attributes["IsMek"].AttributeInfo.Name + " = 0");
            }
            sb.AppendLine(string.Format("    and si.{0} = {1}", sourceEntity.Attributes["PeriodYear"].AttributeInfo.Name, year));
            if (month > 0)
            {
                sb.AppendLine(string.Format("    and si.{0} = {1}", sourceEntity.Attributes["PlanMonth"].AttributeInfo.Name, month));
            }
            if (quarter > 0)
            {
                sb.AppendLine(string.Format("    and si.{0} = {1}", sourceEntity.Attributes["PlanQuarter"].AttributeInfo.Name, quarter));
            }
            sb.Append("group by ");
            // Groups by every setting's raw attribute plus both existing keys, so each distinct
            // combination yields one #grouped row with its own new identifiers.
            ForEachSettingAttribute(settings, classificationEntity, () => sb.Append(", "), (attribute, defaultValue) => sb.Append("si." + attribute.AttributeInfo.Name));
            sb.Append(", pc." + classificationEntity.PrimaryKey.AttributeInfo.Name);
            sb.Append(", p." + targetEntity.PrimaryKey.AttributeInfo.Name);
            sb.AppendLine(";");
            sb.AppendLine();

            // Classifications are inserted first, only for rows whose join found none, so that the
            // target inserts below can reference them.
            sb.AppendLine("INSERT INTO " + classificationEntity.EntityInfo.Table.FullName + " (");
            sb.Append(classificationEntity.PrimaryKey.AttributeInfo.Name + ", ");
            ForEachSettingAttribute(flaggedSettings, classificationEntity, () => sb.Append(", "), (attribute, defaultValue) => sb.Append(attribute.AttributeInfo.Name ?? ""));
            if (otherSettings.Length != 0)
            {
                sb.Append(", ");
                ForEachSettingAttribute(otherSettings, classificationEntity, () => sb.Append(", "), (attribute, defaultValue) => sb.Append(attribute.AttributeInfo.Name ?? ""));
            }
            sb.Append(") SELECT g.New" + classificationEntity.PrimaryKey.AttributeInfo.ColumnName + ", ");
            ForEachSettingAttribute(flaggedSettings, classificationEntity, () => sb.Append(", "), (attribute, defaultValue) => sb.Append(attribute.AttributeInfo.Name ?? ""));
            if (otherSettings.Length != 0)
            {
                sb.Append(", ");
                ForEachSettingAttribute(otherSettings, classificationEntity, () => sb.Append(", "), (attribute, defaultValue) => sb.Append("ISNULL(" + attribute.AttributeInfo.Name + ", " + defaultValue + ")"));
            }
            sb.AppendLine();
            sb.AppendLine("from #grouped g");
            sb.AppendLine("where g." + classificationEntity.PrimaryKey.AttributeInfo.Name + " is null;");
            sb.AppendLine();

            // New target rows take the group sums directly. They reference the existing
            // classification when there was one, otherwise the classification just inserted.
            sb.AppendLine("INSERT INTO " + targetEntity.EntityInfo.Table.FullName);
            sb.Append("(" + targetEntity.PrimaryKey.AttributeInfo.Name + ", ");
            foreach (var item in parameters)
            {
                sb.Append(item.SumKey + ", ");
            }
            sb.AppendLine(targetEntity.Attributes["PlanClassificationNoFk"].AttributeInfo.Name + ")");
            sb.AppendLine("SELECT");
            sb.Append("           g.New" + targetEntity.PrimaryKey.AttributeInfo.ColumnName + ", ");
            foreach (var item in parameters)
            {
                sb.Append("g." + item.SumKey + ", ");
            }
            sb.AppendLine("ISNULL(g." + classificationEntity.PrimaryKey.AttributeInfo.Name + ", g.New" + classificationEntity.PrimaryKey.AttributeInfo.ColumnName + ")");
            sb.AppendLine("from #grouped g");
            sb.AppendLine("where g." + targetEntity.PrimaryKey.AttributeInfo.Name + " is null;");
            sb.AppendLine();

            // Existing targets that are not marked for update get the group sums added: a target
            // holding 100 that receives a group summing 30 ends at 130. Marked targets are skipped
            // because the recalculation step overwrites them.
            sb.AppendLine("update p");
            sb.Append("set ");
            foreach (var item in parameters)
            {
                sb.Append($"p.{item.SumKey} = p.{item.SumKey} + g.{item.SumKey}, ");
            }
            sb.Remove(sb.Length - 2, 2);
            sb.AppendLine();
            sb.AppendLine("from " + targetEntity.EntityInfo.Table.FullName + " p");
            sb.AppendLine("join #grouped g on g." + targetEntity.PrimaryKey.AttributeInfo.Name + " = p." + targetEntity.PrimaryKey.AttributeInfo.Name);
            sb.AppendLine("where g." + targetEntity.PrimaryKey.AttributeInfo.Name + " is not null and p." + targetEntity.Attributes["NeedValuesUpdate"].AttributeInfo.Name + " = 0;");
            sb.AppendLine();

            // Each source row in the year and exact period is pointed at its group's existing
            // target or at the new one, matched on the same setting columns used to build
            // #grouped. This must follow the inserts so that the new keys exist.
            sb.AppendLine("update si");
            sb.AppendLine("set si." + linkAttribute.AttributeInfo.Name + " = ISNULL(g." + targetEntity.PrimaryKey.AttributeInfo.Name + ", g.New" + targetEntity.PrimaryKey.AttributeInfo.ColumnName + ")");
            sb.AppendLine("from " + sourceEntity.EntityInfo.Table.FullName + " si");
            sb.AppendLine("    join #grouped g on");
            ForEachSettingAttribute(flaggedSettings, classificationEntity, () => sb.AppendLine(" and"), (attribute, defaultValue) => sb.Append("               g." + attribute.AttributeInfo.Name + " = si." + attribute.AttributeInfo.Name));
            if (otherSettings.Length != 0)
            {
                sb.AppendLine(" and");
                ForEachSettingAttribute(otherSettings, classificationEntity, () => sb.AppendLine(" and"), (attribute, defaultValue) => sb.Append("               g." + attribute.AttributeInfo.Name + " = ISNULL(si." + attribute.AttributeInfo.Name + ", " + defaultValue + ")"));
            }
            sb.AppendLine();
            sb.Append(string.Format("where si.{0} = {1}", sourceEntity.Attributes["PeriodYear"].AttributeInfo.Name, year));
            if (month > 0)
            {
                sb.Append(string.Format(" and {0} = {1}", sourceEntity.Attributes["PlanMonth"].AttributeInfo.Name, month));
            }
            if (quarter > 0)
            {
                sb.Append(string.Format(" and {0} = {1}", sourceEntity.Attributes["PlanQuarter"].AttributeInfo.Name, quarter));
            }
            sb.AppendLine(";");
            sb.AppendLine();

            // Targets marked with NeedValuesUpdate are rebuilt from all linked source rows up to
            // the month or quarter, then unmarked. A SumKey containing Rest is its own sum minus
            // the column whose name is the SumKey without its last four characters. For example,
            // AmountRest becomes the sum for AmountRest minus p.Amount.
            sb.AppendLine("update p");
            sb.Append("set ");
            foreach (var item in parameters)
            {
                if (!item.SumKey.Contains("Rest"))
                {
                    sb.Append($"p.{item.SumKey} = ISNULL(s.{item.SumKey}, 0), ");
                }
                else
                {
                    sb.Append($"p.{item.SumKey} = ISNULL(s.{item.SumKey}, 0) - p.{item.SumKey.Substring(0, item.SumKey.Length - 4)}, ");
                }
            }
            sb.AppendLine("p." + targetEntity.Attributes["NeedValuesUpdate"].AttributeInfo.Name + " = 0");
            sb.AppendLine("from " + targetEntity.EntityInfo.Table.FullName + " p");
            sb.AppendLine("    outer apply (");
            sb.AppendLine("        select ");
            index = 0;
            foreach (var item in parameters)
            {
                sb.AppendLine($"        SUM(case when si.{item.PeriodKey} = {prefix}p{index++} then si.{valueAttribute.AttributeInfo.Name} else 0 end) {item.SumKey},");
            }
            sb.AppendLine("        si." + linkAttribute.AttributeInfo.Name);
            sb.AppendLine("        from " + sourceEntity.EntityInfo.Table.FullName + " si");
            sb.AppendLine(string.Format("        where si.{0} = p.{1}\r\n                and {2} = {3}",
                linkAttribute.AttributeInfo.Name,
                targetEntity.PrimaryKey.AttributeInfo.Name,
                sourceEntity.Attributes["PeriodYear"].AttributeInfo.Name,
                year));
            if (sourceEntity.EntityName == "IES.SCHET_ITEM_FAKT")
            {
                sb.AppendLine("                and " + sourceEntity.Attributes["IsMek"].AttributeInfo.Name + " = 0");
            }
            if (month > 0)
            {
                sb.AppendLine(string.Format("                and {0} <= {1}", sourceEntity.Attributes["PlanMonth"].AttributeInfo.Name, month));
            }
            if (quarter > 0)
            {
                sb.AppendLine(string.Format("                and {0} <= {1}", sourceEntity.Attributes["PlanQuarter"].AttributeInfo.Name, quarter));
            }
            sb.AppendLine("        group by si." + linkAttribute.AttributeInfo.Name);
            sb.AppendLine("    ) s");
            sb.AppendLine("where p." + targetEntity.Attributes["NeedValuesUpdate"].AttributeInfo.Name + " = 1;");
            sb.AppendLine();
            // Deletes every target row that no source row links to. It runs after linking, so
            // targets created in this batch are kept.
            sb.AppendLine("delete g" + "\r\n" +
                "from " + targetEntity.EntityInfo.Table.FullName + " g" + "\r\n" +
                "where not exists" + "\r\n" +
                "    (" + "\r\n" +
                "        select *" + "\r\n" +
                "        from " + sourceEntity.EntityInfo.Table.FullName + " si" + "\r\n" +
                "        where si." + linkAttribute.AttributeInfo.Name + " = g." + targetEntity.PrimaryKey.AttributeInfo.Name + "\r\n" +
                "    );");
            sb.AppendLine();
            sb.AppendLine("drop table #grouped;");

            string cmdText = sb.ToString();
            if (Config.GetValue(Owner, "LogGroupingSqlScript", false))
            {
                Log.Record(cmdText, Owner.GetType().Log(), LogLevel.Debug);
            }
            return cmdText;
        }

        /// <summary>
        /// Calls action once for each setting whose KeyAttribute names a column attribute of
        /// entity, in settings order, and calls separator before each such call except the first.
        /// Settings whose attribute is missing or is not a column are skipped without a separator,
        /// and separator may be null. The default value passed to action comes from the setting's
        /// GetDefaultValue, given the data type of the primary key of the entity that owns the
        /// column.
        /// </summary>
        private static void ForEachSettingAttribute(FactCalcSetting[] settings, IDataEntity entity, Action separator, Action<ColumnAttribute, string> action)
        {
            bool first = true;
            EntityAttribute attribute;
            foreach (var setting in settings)
            {
                if (entity.Attributes.TryGetValue(setting.KeyAttribute, out attribute))
                {
                    var column = attribute as ColumnAttribute;
                    if (column != null)
                    {
                        if (!first && separator != null)
                            separator();
                        action(column, setting.GetDefaultValue(column.Entity.PrimaryKey.DataType));
                        first = false;
                    }
                }
            }
        }
    }
}
