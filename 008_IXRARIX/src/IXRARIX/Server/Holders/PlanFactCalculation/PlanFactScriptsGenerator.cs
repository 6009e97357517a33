/*
 * Builds SQL script text for the current dialect. The script regroups plan and fact amounts by
 * plan classification sections, for one year and an optional month or quarter. Create picks the MS
 * SQL or PostgreSQL subclass, which supplies SQL fragments and several update steps that the
 * shared builders here call in a fixed order. The constructor turns the classifier dictionary into
 * an ordered ParameterInfo list. Every SUM(case ...) column names its bound value as the prefix
 * plus p0, p1 and so on in that list order, and GetSqlParameters creates the matching parameters.
 * GenFactGroupingScript, GenPlanGroupingScript and GenPlanCutScript each fill a grouped temp
 * table, act on it and drop it at the end.
 */
using GEst.Common;
using GEst.Description;
using GEst.Expression;
using GEst.Parsing;
using IXRARIX.Entities;
using IXRARIX.Processes.PlanFact;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using TAbstractValueItem = IXRARIX.Entities.SCHET_ITEM_FAKT;
using TItemPlan = IXRARIX.Entities.ITEM_PLAN;
using TItemFact = IXRARIX.Entities.ITEM_FACT;
using TItemPlanModification = IXRARIX.Entities.ITEM_PLAN_MODIFICATION;
using SchetItemFaktOd = IXRARIX.Entities.SCHET_ITEM_FAKT;
using BaseItemPlanModificationOd = IXRARIX.Entities.ITEM_PLAN_MODIFICATION;
using PlanCutItemOd = IXRARIX.Entities.PLAN_CUT_ITEM;

namespace IXRARIX.Server.Holders.PlanFactCalculation
{
    /// <summary>
    /// Holds the classification, fact item and plan item object descriptions shared by the script
    /// builders. Subclasses provide the SQL parameters that their generated scripts refer to.
    /// </summary>
    internal abstract class ScriptsGenerator
    {
        protected readonly IObjectDescription ClassificationOd = BaseObject.GetObjectDescription("IES.PLAN_CLASSIFICATION");
        protected readonly IObjectDescription ItemFactOd = BaseObject.GetObjectDescription("IES.ITEM_FACT");
        protected readonly IObjectDescription ItemPlanOd = BaseObject.GetObjectDescription("IES.ITEM_PLAN");
        protected ScriptsGenerator()
        {
        }

        /// <summary>
        /// Values bound to the parameter markers written into the generated SQL text.
        /// </summary>
        public abstract IEnumerable<IDbDataParameter> GetSqlParameters();
    }

    /// <summary>
    /// Shared script builder; the abstract members below carry the dialect-specific SQL text and
    /// steps.
    /// </summary>
    internal abstract class PlanFactScriptsGenerator : ScriptsGenerator
    {
        /// <summary>
        /// Sections are split by IsRequired. Required ones are matched on plain column values and
        /// filtered to non-null. Nullable ones are wrapped in ISNULL with the section placeholder.
        /// </summary>
        protected readonly PLAN_SECTION[] _required;
        protected readonly PLAN_SECTION[] _nullable;
        /// <summary>
        /// _year is always applied as an equality. _month and _quarter add a filter only when
        /// greater than zero, and both can apply together.
        /// </summary>
        protected readonly int _year;
        protected readonly int _month;
        protected readonly int _quarter;

        /// <summary>
        /// The constructor always overwrites this initial value with its argument. Its flags choose
        /// inclusive or exclusive period comparison in getPeriodSign.
        /// </summary>
        protected readonly InclusivePeriod _inclusivePeriod = InclusivePeriod.ItemFactSI | InclusivePeriod.ItemPlanModification;
        /// <summary>
        /// When set, generateGrouping first marks the matching items as needing a values update.
        /// </summary>
        protected readonly bool _force;

        /// <summary>
        /// Order matters: an entry's position in this list is the N in its pN parameter name.
        /// </summary>
        protected readonly List<ParameterInfo> _sqlParameterInfos;
        protected const string REST_POSTFIX = "Rest";

        protected readonly IObjectDescription _schetItemFactOd = BaseObject.GetObjectDescription("IES.SCHET_ITEM_FAKT");
        protected readonly IObjectDescription _planModificationOd = BaseObject.GetObjectDescription("IES.ITEM_PLAN_MODIFICATION");

        public PlanFactScriptsGenerator(PLAN_SECTION[] sections, int year, int month, int quarter, InclusivePeriod inclusivePeriod, bool force, Dictionary<StepString, List<Classifier>> parameters)
        {
            _required = sections.Where(p => p.IsRequired.Value).ToArray();
            _nullable = sections.Where(p => !p.IsRequired.Value).ToArray();
            _year = year;
            _month = month;
            _quarter = quarter;
            _inclusivePeriod = inclusivePeriod;
            _force = force;

            // For each classifier under each key, three values are taken. The SCHET_ITEM_FAKT
            // attribute named by the key becomes the column compared with the parameter, the
            // classifier's FieldName becomes the output column, and its object id becomes the
            // parameter value. Example: one key with two classifiers adds two entries, later p0
            // and p1.
            _sqlParameterInfos = new List<ParameterInfo>();
            foreach (var item in parameters)
            {
                foreach (var param in item.Value)
                {
                    _sqlParameterInfos.Add(new ParameterInfo(_schetItemFactOd.Attributes[item.Key.Name], param.FieldName, param.ObjectKey.ObjectId));
                }
            }
        }

        public override IEnumerable<IDbDataParameter> GetSqlParameters()
        {
            // The lambda captures the counter, which advances as the sequence is enumerated. So
            // the first entry becomes p0 and the second p1, matching the numbering that each
            // script block restarts from zero.
            var i = 0;
            return _sqlParameterInfos.Select(pi => Parser.Current.CreateParameter($"p{i++}", pi.Id));
        }


        /// <summary>
        /// Regroups unlinked SCHET_ITEM_FAKT rows into ITEM_FACT items, linked through the ItemFact
        /// attribute, with output columns named by the classifier FieldName values.
        /// </summary>
        public string GenFactGroupingScript()
        {
            var itemFactAd = _schetItemFactOd.Attributes["ItemFact"];
            return generateGrouping(ItemFactOd, _schetItemFactOd, itemFactAd, _sqlParameterInfos);
        }
        public string GenPlanGroupingScript()
        {
            // The copies keep the same Parent and Id in the same order, so pN still points at the
            // same bound value. Only the output column gains the Rest suffix, so a field Amount
            // becomes AmountRest.
            var planSqlParams = new List<ParameterInfo>();
            foreach (var item in _sqlParameterInfos)
            {
                planSqlParams.Add(new ParameterInfo(item.Parent, $"{item.Field}Rest", item.Id));
            }
            // Plan modifications are regrouped into ITEM_PLAN items through the ItemPlan
            // attribute.
            var itemPlanAd = _planModificationOd.Attributes["ItemPlan"];
            return generateGrouping(ItemPlanOd, _planModificationOd, itemPlanAd, planSqlParams);
        }


        /// <summary>
        /// Builds one multi-statement script. It optionally flags items, then groups unlinked sub
        /// rows by section values into the temp table and creates missing classification rows and
        /// items from it. The subclass then updates values, links rows and flags changed sums;
        /// finally items left with no sub rows are deleted and the temp table is dropped. itemAd is
        /// the sub item's reference to the item, and a sub row with it null is not yet assigned to
        /// any item.
        /// </summary>
        protected virtual string generateGrouping(IObjectDescription itemOd, IObjectDescription subItemOd, IAttributeDescription itemAd, List<ParameterInfo> sqlParams)
        {
            var groupFactScript = new StringBuilder();

            // 1. проверка указания новых планов по новым классификаторам (если force - установка признака необходимости обновления )
            var valueAd = subItemOd.Attributes[nameof(TAbstractValueItem.Value)];
            // The flagged items are those with at least one sub row in the year and period,
            // compared with the inclusive or exclusive sign that getPeriodSign gives for the sub
            // item type.
            if (_force)
            {
                // The exists subquery is closed once, after the optional month and quarter
                // filters.
                string g = getPeriodSign(subItemOd, "<=");
                groupFactScript.AppendLine(
$@"update {itemOd.MappingInfo.DefaultTable.Name}
set {itemOd.Attributes[nameof(TItemPlan.NeedValuesUpdate)].MappingInfo.WrappedName} = {TRUE}
where exists
    ( select *
    from {subItemOd.MappingInfo.DefaultTable.Name} pm
    where pm.{itemAd.MappingInfo.WrappedName} = {itemOd.PrimaryKey.MappingInfo.Name}
        and {subItemOd.Attributes[nameof(TItemPlanModification.PeriodYear)].MappingInfo.WrappedName} = {_year}");

                if (_month > 0)
                {
                    groupFactScript.AppendLine(
$@"        and pm.{subItemOd.Attributes[nameof(TItemPlanModification.PlanMonth)].MappingInfo.WrappedName} {g} {_month}");
                }

                if (_quarter > 0)
                {
                    groupFactScript.AppendLine(
$@"        and pm.{subItemOd.Attributes[nameof(TItemPlanModification.PlanQuarter)].MappingInfo.WrappedName} {g} {_quarter}");
                }

                groupFactScript.AppendLine(
$@"    );");
                groupFactScript.AppendLine();
            }
            // PRE_TEMP_TABLE_CREATE and INTO_GROUPED frame the grouped select, so each dialect
            // decides how its rows land in GROUPED_TEMP_TABLE. NEWID yields a fresh key per group,
            // used later only for groups that have no classification or item yet.
            groupFactScript.AppendLine(
PRE_TEMP_TABLE_CREATE);
            // 2. вставить группировку факта в таблицу для новых групп
            groupFactScript.AppendLine(
$@"select pc.{ClassificationOd.PrimaryKey.MappingInfo.WrappedName},
	{NEWID} New{ClassificationOd.PrimaryKey.MappingInfo.Name},
       p.{itemOd.PrimaryKey.MappingInfo.WrappedName},
		{NEWID} New{itemOd.PrimaryKey.MappingInfo.Name},");
            // Numbering restarts at zero here so the pN markers line up with GetSqlParameters.
            // Each column sums Value only over rows whose Parent column equals that parameter,
            // giving one total per classifier within the group.
            var i = 0;
            var pref = Parser.Current.GetParameterPrefix();
            foreach (var item in sqlParams)
            {
                groupFactScript.AppendLine(
$@"       SUM(case when si.{item.Parent} = {pref}p{i++} then si.{valueAd.MappingInfo.WrappedName} else 0 end) {item.Field},");
            }
            groupFactScript.Append(
@"       ");
            // Required and nullable sections are written in separate passes, and the nullable pass
            // only adds its leading ", " after a written required column, so the select list keeps
            // valid commas for any mix of sections.
            var selectStart = groupFactScript.Length;
            generateForSections(_required, ClassificationOd, () => groupFactScript.Append(", "),
                                                             (pa, ph) => groupFactScript.Append($"si.{pa.MappingInfo.WrappedName}"));

            if (_nullable.Length > 0)
            {
                if (groupFactScript.Length > selectStart)
                {
                    groupFactScript.Append(", ");
                }
                // Nullable sections are selected as ISNULL(column, placeholder) under the column's
                // own name, so null values are stored and compared as the placeholder.
                generateForSections(_nullable, ClassificationOd, () => groupFactScript.Append(", "),
                                                                 (pa, ph) => groupFactScript.Append($"{ISNULL}(si.{pa.MappingInfo.WrappedName}, {ph}) {pa.MappingInfo.WrappedName}"));
            }
            groupFactScript.AppendLine();
            groupFactScript.AppendLine(
INTO_GROUPED);
            groupFactScript.AppendLine(
$@"from {subItemOd.MappingInfo.DefaultTable.Name} si");
            // The left joins keep groups with no matching classification or item. Their pc and p
            // keys come out null, which steps 3 and 4 use to detect new groups.
            groupFactScript.AppendLine(
$@"       left join {ClassificationOd.MappingInfo.DefaultTable.Name} pc on ");
            var joinStart = groupFactScript.Length;
            generateForSections(_required, ClassificationOd, () => groupFactScript.AppendLine(" and"),
                                                             (pa, ph) => groupFactScript.Append($"                                       pc.{pa.MappingInfo.WrappedName} = si.{pa.MappingInfo.WrappedName}"));
            if (_nullable.Length > 0)
            {
                if (groupFactScript.Length > joinStart)
                {
                    groupFactScript.AppendLine(" and");
                }
                // Classification rows written in step 3 store the placeholder for nullable
                // sections. Comparing against ISNULL(si.column, placeholder) lets a null value
                // match them, which a plain equality with null would not.
                generateForSections(_nullable, ClassificationOd, () => groupFactScript.AppendLine(" and"),
                                                                 (pa, ph) => groupFactScript.Append($"                                       pc.{pa.MappingInfo.WrappedName} = {ISNULL}(si.{pa.MappingInfo.WrappedName}, {ph})"));
            }
            groupFactScript.AppendLine();

            groupFactScript.AppendLine(
$@"        left join {itemOd.MappingInfo.DefaultTable.Name} p on p.{itemOd.Attributes[nameof(TItemPlan.PlanClassificationNoFk)].MappingInfo.WrappedName} = pc.{ClassificationOd.PrimaryKey.MappingInfo.WrappedName}");
            groupFactScript.AppendLine(
$@"where");
            // If no required section was written, three spaces replace the " and", so the item
            // condition starts the where clause. With one required section A the text reads "si.A
            // is not null and si.<item> is null".
            var whereStart = groupFactScript.Length;
            generateForSections(_required, ClassificationOd, () => groupFactScript.AppendLine(" and"),
                                                             (pa, ph) => groupFactScript.Append($"    si.{pa.MappingInfo.WrappedName} is not null"));
            var whereJoin = groupFactScript.Length > whereStart ? " and" : "   ";
            groupFactScript.AppendLine(
$@"{whereJoin} si.{itemAd.MappingInfo.WrappedName} is null");
            // The IsMek filter is added only when grouping SCHET_ITEM_FAKT rows; plan
            // modifications get no such condition.
            if (subItemOd.Name == "IES.SCHET_ITEM_FAKT")
            {
                groupFactScript.AppendLine(
$@"    and si.{subItemOd.Attributes["IsMek"].MappingInfo.WrappedName} = {FALSE}");
            }

            // These filters use a fixed "<=" for month and quarter, independent of
            // _inclusivePeriod. For example, month 6 takes months 1 to 6 of _year.
            groupFactScript.AppendLine(
$@"    and si.{subItemOd.Attributes[nameof(TItemPlanModification.PeriodYear)].MappingInfo.WrappedName} = {_year}");
            if (_month > 0)
            {
                groupFactScript.AppendLine(
$@"    and si.{subItemOd.Attributes[nameof(TItemPlanModification.PlanMonth)].MappingInfo.WrappedName} <= {_month}");
            }

            if (_quarter > 0)
            {
                groupFactScript.AppendLine(
$@"    and si.{subItemOd.Attributes[nameof(TItemPlanModification.PlanQuarter)].MappingInfo.WrappedName} <= {_quarter}");
            }



            groupFactScript.Append(
$@"group by ");
            // Grouping by all written sections plus the found classification and item keys gives
            // one temp row per distinct section combination.
            generateForSections(_required.Concat(_nullable), ClassificationOd, () => groupFactScript.Append(", "),
                                                 (pa, ph) => groupFactScript.Append($"si.{pa.MappingInfo.WrappedName}"));
            groupFactScript.Append($", pc.{ClassificationOd.PrimaryKey.MappingInfo.WrappedName}");
            groupFactScript.Append($", p.{itemOd.PrimaryKey.MappingInfo.WrappedName}");
            groupFactScript.AppendLine(";");
            groupFactScript.AppendLine();

            // 3. вставить новые группы факта в исходную таблицу
            groupFactScript.AppendLine(
$@"INSERT INTO {ClassificationOd.MappingInfo.DefaultTable.Name} (");
            groupFactScript.Append(
$@"{ClassificationOd.PrimaryKey.MappingInfo.WrappedName}, ");
            // Step 3: groups whose classification key is null get a new classification row keyed
            // by their New column value. Required and nullable columns follow the same comma rule
            // as the select list.
            var insertStart = groupFactScript.Length;
            generateForSections(_required, ClassificationOd, () => groupFactScript.Append(", "),
                                                             (pa, ph) => groupFactScript.Append($"{pa.MappingInfo.WrappedName}"));

            if (_nullable.Length > 0)
            {
                if (groupFactScript.Length > insertStart)
                {
                    groupFactScript.Append(", ");
                }
                generateForSections(_nullable, ClassificationOd, () => groupFactScript.Append(", "),
                                                                 (pa, ph) => groupFactScript.Append($"{pa.MappingInfo.WrappedName}"));
            }
            groupFactScript.Append($") SELECT g.New{ClassificationOd.PrimaryKey.MappingInfo.Name}, ");
            var insertSelectStart = groupFactScript.Length;
            generateForSections(_required, ClassificationOd, () => groupFactScript.Append(", "),
                                                             (pa, ph) => groupFactScript.Append($"{pa.MappingInfo.WrappedName}"));

            if (_nullable.Length > 0)
            {
                if (groupFactScript.Length > insertSelectStart)
                {
                    groupFactScript.Append(", ");
                }
                generateForSections(_nullable, ClassificationOd, () => groupFactScript.Append(", "),
                                                                 (pa, ph) => groupFactScript.Append($"{ISNULL}({pa.MappingInfo.WrappedName}, {ph})"));
            }
            groupFactScript.AppendLine();
            groupFactScript.AppendLine(
$@"from {GROUPED_TEMP_TABLE} g");
            groupFactScript.AppendLine(
$@"where g.{ClassificationOd.PrimaryKey.MappingInfo.WrappedName} is null;");

            // 4. вставить новые элементы плана с новыми классификаторами и правильный суммами
            groupFactScript.AppendLine();
            // Step 4: groups with no item get a new item keyed by their New value, carrying the
            // per-classifier sums. It points at the existing classification or, when that key is
            // null, at the one just created in step 3, so step 3 must run first.
            groupFactScript.AppendLine(
$@"INSERT INTO {itemOd.MappingInfo.DefaultTable.Name}");
            groupFactScript.Append(
$@"({itemOd.PrimaryKey.MappingInfo.WrappedName}, ");
            // This loop and the one in the select below run over sqlParams in the same order, so
            // each Field column receives its own sum.
            foreach (var attr in sqlParams)
            {
                groupFactScript.Append($"{attr.Field}, ");
            }
            groupFactScript.AppendLine(
$@"{itemOd.Attributes[nameof(TItemPlan.PlanClassificationNoFk)].MappingInfo.WrappedName})");
            groupFactScript.AppendLine(
$@"SELECT");
            groupFactScript.Append(
$@"           g.New{itemOd.PrimaryKey.MappingInfo.Name}, ");
            foreach (var attr in sqlParams)
            {
                groupFactScript.Append($"g.{attr.Field}, ");
            }
            groupFactScript.AppendLine(
@$"{ISNULL}(g.{ClassificationOd.PrimaryKey.MappingInfo.WrappedName}, g.New{ClassificationOd.PrimaryKey.MappingInfo.Name})");
            groupFactScript.AppendLine(
$@"from {GROUPED_TEMP_TABLE} g");
            groupFactScript.AppendLine(
$@"where g.{itemOd.PrimaryKey.MappingInfo.WrappedName} is null;");

            // 5. update value
            UpdateExistsingItems(itemOd, sqlParams, groupFactScript);

            // 6. обновление существующих фактов с новыми группами
            LinkGroupsWithSchetItemFakt(itemOd, subItemOd, itemAd, groupFactScript);

            // 7.1 проставить признак пересчёта суммы пакетам, где изменились суммы
            UpdateNeedValueUpdateItems(itemOd, subItemOd, sqlParams, groupFactScript, valueAd);

            // 7. удаление устаревших пакетов плана
            groupFactScript.AppendLine();
            // Step 7 removes every item with no sub row pointing at it through itemAd. Items
            // inserted in step 4 have no linked sub rows until the linking step writes them, so
            // this delete has to stay after that step.
            groupFactScript.AppendLine(
$@"delete from {itemOd.MappingInfo.DefaultTable.Name}
where not exists
    (
        select *
        from {subItemOd.MappingInfo.DefaultTable.Name} si
        where si.{itemAd.MappingInfo.WrappedName} = {itemOd.PrimaryKey.MappingInfo.WrappedName}
    );");
            // 7. удаление временной таблицы
            groupFactScript.AppendLine();
            // All earlier statements read GROUPED_TEMP_TABLE, so the drop stays last.
            groupFactScript.AppendLine(
$@"drop table {GROUPED_TEMP_TABLE};");

            return groupFactScript.ToString();
        }

        /// <summary>
        /// Walks the sections, keeping only those whose alias names a parent attribute of the
        /// classification description. Others are skipped with no output and do not count as first.
        /// The separator runs only between written items, so callers compare the builder length
        /// before and after to learn whether anything was written. Example: sections A, B and C,
        /// where B has no parent attribute, produce generator(A), separator, generator(C).
        /// </summary>
        protected static void generateForSections(IEnumerable<PLAN_SECTION> sections, IObjectDescription planClassificationOd, Action separator, Action<IParentAttributeDescription, string> generator)
        {
            var first = true;
            foreach (var section in sections)
            {
                if (planClassificationOd.Attributes.TryGetValue(section.SectionAlias.Value, out IAttributeDescription attribute)
                        && attribute is IParentAttributeDescription ad)
                {
                    if (!first)
                    {
                        separator?.Invoke();
                    }
                    // The placeholder is built from the type of the referenced object's primary
                    // key, so it fits the column it replaces.
                    generator(ad, section.WrappedPlaceholder(((IAttributeDescription)ad.RelatedObjectDescription.PrimaryKey).Type));
                    first = false;
                }
            }
        }

        /// <summary>
        /// Dialect subclasses supply steps 5, 6 and 7.1 of generateGrouping. These append to the
        /// same builder and run before the temp table is dropped.
        /// </summary>
        protected abstract void UpdateExistsingItems(IObjectDescription itemOd, List<ParameterInfo> sqlParams, StringBuilder groupFactScript);
        protected abstract void UpdateNeedValueUpdateItems(IObjectDescription itemOd, IObjectDescription subItemOd, List<ParameterInfo> sqlParams, StringBuilder groupFactScript, IAttributeDescription valueAd);
        protected abstract void LinkGroupsWithSchetItemFakt(IObjectDescription itemOd, IObjectDescription subItemOd, IAttributeDescription itemAd, StringBuilder groupFactScript);
        /// <summary>
        /// SQL fragments for the current dialect: an expression yielding a new key, the boolean
        /// literals, the temp table name, the text around the grouped select list, and the
        /// null-replacement function name.
        /// </summary>
        protected abstract string NEWID { get; }
        protected abstract string TRUE { get; }
        protected abstract string FALSE { get; }
        protected abstract string GROUPED_TEMP_TABLE { get; }
        protected abstract string PRE_TEMP_TABLE_CREATE { get; }
        protected abstract string INTO_GROUPED { get; }
        protected abstract string ISNULL { get; }


        // script for plan cut creation (shpz = shpz + sif)
        // get sums of shpz, posts of sif, logic differs between msSql and postgreSql
        public string GenPlanCutScript()
        {
            // Sums fact amounts and remaining plan amounts per classification, plan item and fact
            // item into the temp table, then lets the subclass apply them through
            // UpdateExistingPlanItem.
            var planCutItemOd = BaseObject.GetObjectDescription("IES.PLAN_CUT_ITEM");
            var valueAd = _schetItemFactOd.Attributes[nameof(TAbstractValueItem.Value)];

            // 3. перенести сведения в таблицу планов на сокращение
            var script = new StringBuilder();

            script.Append(
PRE_TEMP_TABLE_CREATE);
            script.Append(
$@"select pc.{ClassificationOd.PrimaryKey.MappingInfo.WrappedName},");

            // Each classifier gets two columns: the fact sum, and the rest, which is the plan
            // modification sum minus the fact sum. Example: plan modifications of 100 and facts of
            // 30 give 30 and 70. With no fact rows, ISNULL turns the sum into 0 and the rest stays
            // 100.
            foreach (var item in _sqlParameterInfos)
            {
                script.AppendLine();
                script.AppendLine(
$@"        {ISNULL}(SUM(sif.{item.Field}), 0) {item.Field},");
                script.Append(
$@"        {ISNULL}(SUM(ipm.{item.Field}Rest), 0) - {ISNULL}(SUM(sif.{item.Field}), 0) {item.Field}Rest,");
            }
            // Drops the trailing comma of the last column; with no classifiers it drops the one
            // after the classification key.
            script.Remove(script.Length - 1, 1);

            script.AppendLine();
            script.AppendLine(
INTO_GROUPED);
            script.AppendLine(
$@"from {ClassificationOd.MappingInfo.DefaultTable.Name} pc");
            // The plan item join is an inner join, so a classification without a plan item gives
            // no row. Fact items are joined with a left join, and facts already cut are excluded.
            appendPlanOuterApply(valueAd, script);
            appendFactOuterApply(false, planCutItemOd, valueAd, script);

            // Gives one row per combination of classification, plan item and fact item.
            script.Append(
@"group by pc.PlanClassificationID, p.ItemPlanID, f.ItemFactID");
            script.AppendLine(";");


            // The dialect-specific update runs while the temp table still exists.
            UpdateExistingPlanItem(script);

            // 3. удаление временной таблицы
            script.AppendLine();
            script.AppendLine(
$@"drop table {GROUPED_TEMP_TABLE};");

            return script.ToString();
        }

        /// <summary>
        /// Appends a join of ITEM_FACT items to the classification and a correlated subquery,
        /// aliased sif, that sums each item's SCHET_ITEM_FAKT values per classifier. With all false
        /// the join is a left join and rows already recorded in a plan cut are left out. With all
        /// true the join is inner and no such filter is added.
        /// </summary>
        protected void appendFactOuterApply(bool all, IObjectDescription planCutItemOd, IAttributeDescription valueAd, StringBuilder script)
        {
            if (!all)
            {
                script.Append("left ");
            }
            script.AppendLine($"join {ItemFactOd.MappingInfo.DefaultTable.Name} f on f.{ItemFactOd.Attributes[nameof(TItemFact.PlanClassificationNoFk)].MappingInfo.WrappedName} = pc.{ClassificationOd.PrimaryKey.MappingInfo.WrappedName}");
            // PreOuterApply and PostOuterApply frame the subquery in the dialect's syntax for a
            // per-row subquery.
            PreOuterApply(script);
            script.AppendLine("    (");
            script.Append($"        select ");
            var i = 0;
            var pref = Parser.Current.GetParameterPrefix();
            // The counter restarts at zero so the pN names match GetSqlParameters. Each SUM ends
            // with a comma, and the Remove below cuts it from the last one.
            foreach (var item in _sqlParameterInfos)
            {
                script.AppendLine();
                script.Append(
$@"               SUM(case when sif.{item.Parent} = {pref}p{i++} then sif.{valueAd.MappingInfo.WrappedName} else 0 end) {item.Field},");
            }
            script.Remove(script.Length - 1, 1);
            script.AppendLine();
            script.AppendLine(
$@"        from {_schetItemFactOd.MappingInfo.DefaultTable.Name} sif");
            // Takes only rows linked to the current fact item, with IsMek equal to the literal 0,
            // in _year and up to the month or quarter with the sign from getPeriodSign.
            script.AppendLine($"        where sif.{_schetItemFactOd.Attributes[nameof(SchetItemFaktOd.ItemFact)].MappingInfo.WrappedName} = f.{ItemFactOd.PrimaryKey.MappingInfo.WrappedName}");
            script.AppendLine(
$@"            and sif.{_schetItemFactOd.Attributes[nameof(SchetItemFaktOd.IsMek)].MappingInfo.WrappedName} = 0");
            script.AppendLine(
$@"            and sif.{_schetItemFactOd.Attributes[nameof(BaseItemPlanModificationOd.PeriodYear)].MappingInfo.WrappedName} = {_year}");

            var sign = getPeriodSign(_schetItemFactOd, "<=");

            if (_month > 0)
            {
                script.AppendLine(
$@"            and sif.{_schetItemFactOd.Attributes[nameof(BaseItemPlanModificationOd.PlanMonth)].MappingInfo.WrappedName} {sign} {_month}");

            }

            if (_quarter > 0)
            {
                script.AppendLine(
$@"            and sif.{_schetItemFactOd.Attributes[nameof(BaseItemPlanModificationOd.PlanQuarter)].MappingInfo.WrappedName} {sign} {_quarter}");
            }

            // Excludes a fact row when any SCHET_ITEM_FAKT row with the same ObjectID already has
            // a PLAN_CUT_ITEM with reason ProperCut or Expired. That amount is then not summed
            // again into a new cut.
            if (!all)
            {
                script.AppendLine(
@"            and not exists (");
                script.AppendLine(
@"                            select *");
                script.AppendLine(
$@"                            from {planCutItemOd.MappingInfo.DefaultTable.Name} pci");
                script.AppendLine(
$@"                            join {_schetItemFactOd.MappingInfo.DefaultTable.Name} sif1 on sif1.{_schetItemFactOd.PrimaryKey.MappingInfo.WrappedName} = pci.{planCutItemOd.Attributes[nameof(PlanCutItemOd.SchetItemFakt)].MappingInfo.WrappedName}");
                script.AppendLine(
$@"                            where sif1.{_schetItemFactOd.Attributes[nameof(SchetItemFaktOd.ObjectID)].MappingInfo.WrappedName} = sif.{_schetItemFactOd.Attributes[nameof(SchetItemFaktOd.ObjectID)].MappingInfo.WrappedName}");
                script.AppendLine(
$@"                            and pci.{planCutItemOd.Attributes[nameof(PlanCutItemOd.CutReason)].MappingInfo.WrappedName} in ({(int)PlanCutReason.ProperCut}, {(int)PlanCutReason.Expired})");
                script.AppendLine(
@"                        )");
            }


            // Grouping by the fact item gives at most one summed row per item for the outer query.
            script.AppendLine(
$@"        group by sif.{_schetItemFactOd.Attributes[nameof(SchetItemFaktOd.ItemFact)].MappingInfo.WrappedName}");
            script.AppendLine("    ) sif");
            PostOuterApply(script);
        }
        protected abstract void PreOuterApply(StringBuilder script);
        protected abstract void PostOuterApply(StringBuilder script);

        /// <summary>
        /// Same shape as appendFactOuterApply, for plan items. It adds an inner join of ITEM_PLAN
        /// to the classification and a subquery, aliased ipm, that sums ITEM_PLAN_MODIFICATION
        /// values per classifier into Rest columns. The subquery is filtered by _year and by month
        /// or quarter with the sign for plan modifications.
        /// </summary>
        protected void appendPlanOuterApply(IAttributeDescription valueAd, StringBuilder script)
        {
            script.AppendLine(
$@"join {ItemPlanOd.MappingInfo.DefaultTable.Name} p on p.{ItemPlanOd.Attributes[nameof(TItemPlan.PlanClassificationNoFk)].MappingInfo.WrappedName} = pc.{ClassificationOd.PrimaryKey.MappingInfo.WrappedName}");
            PreOuterApply(script);
            script.AppendLine("    (");
            script.Append($"        select ");
            var i = 0;
            var pref = Parser.Current.GetParameterPrefix();
            foreach (var item in _sqlParameterInfos)
            {
                script.AppendLine();
                script.Append(
$@"               SUM(case when ipm.{item.Parent} = {pref}p{i++} then ipm.{valueAd.MappingInfo.WrappedName} else 0 end) {item.Field}Rest,");
            }
            script.Remove(script.Length - 1, 1);
            script.AppendLine();
            script.AppendLine(
$@"        from {_planModificationOd.MappingInfo.DefaultTable.Name} ipm");
            script.AppendLine($"        where ipm.{_planModificationOd.Attributes[nameof(BaseItemPlanModificationOd.ItemPlan)].MappingInfo.WrappedName} = p.{ItemPlanOd.PrimaryKey.MappingInfo.WrappedName}");
            script.AppendLine(
$@"            and ipm.{_planModificationOd.Attributes[nameof(BaseItemPlanModificationOd.PeriodYear)].MappingInfo.WrappedName} = {_year}");

            var sign = getPeriodSign(_planModificationOd, "<=");

            if (_month > 0)
            {
                script.AppendLine(
$@"            and ipm.{_planModificationOd.Attributes[nameof(BaseItemPlanModificationOd.PlanMonth)].MappingInfo.WrappedName} {sign} {_month}");

            }
            if (_quarter > 0)
            {
                script.AppendLine(
$@"            and ipm.{_planModificationOd.Attributes[nameof(BaseItemPlanModificationOd.PlanQuarter)].MappingInfo.WrappedName} {sign} {_quarter}");
            }
            script.AppendLine(
$@"        group by ipm.{_planModificationOd.Attributes[nameof(BaseItemPlanModificationOd.ItemPlan)].MappingInfo.WrappedName}");
            script.AppendLine("    ) ipm");
            PostOuterApply(script);
        }

        /// <summary>
        /// Returns "&lt;=" when the _inclusivePeriod flag for the given description is set and
        /// "&lt;" otherwise; any other description gets defaultSign. The check compares object
        /// references with the two description fields. Example: with only ItemFactSI set and month
        /// 6, fact rows take months up to 6 and plan modifications months up to 5.
        /// </summary>
        protected string getPeriodSign(IObjectDescription objectDescription, string defaultSign)
        {
            if (objectDescription == _planModificationOd)
            {
                return (_inclusivePeriod & InclusivePeriod.ItemPlanModification) > 0 ? "<=" : "<";
            }
            else if (objectDescription == _schetItemFactOd)
            {
                return (_inclusivePeriod & InclusivePeriod.ItemFactSI) > 0 ? "<=" : "<";
            }
            return defaultSign;
        }

        /// <summary>
        /// Dialect step that runs after the plan cut temp table is filled and before it is dropped.
        /// </summary>
        protected abstract void UpdateExistingPlanItem(StringBuilder script);

        /// <summary>
        /// Chooses the subclass by Parser.CurrentDialect; any dialect other than MSSQL2000 or
        /// POSTGRE throws NotImplementedException.
        /// </summary>
        internal static PlanFactScriptsGenerator Create(PLAN_SECTION[] sections, int year, int month, int quarter, InclusivePeriod inclusivePeriod, bool force, Dictionary<StepString, List<Classifier>> parameters)
        {
            PlanFactScriptsGenerator generator = null;
            switch (Parser.CurrentDialect)
            {
                case "MSSQL2000":
                    generator = new MsPlanFactScriptsGenerator(sections, year, month, quarter, inclusivePeriod, force, parameters);
                    break;
                case "POSTGRE":
                    generator = new PgPlanFactScriptsGenerator(sections, year, month, quarter, inclusivePeriod, force, parameters);
                    break;
                default:
                    throw new NotImplementedException();
            }
            return generator;
        }
    }
}
