/*
 * Builds PostgreSQL text for the same plan/fact grouping script as the SQL Server generator.
 * gen_random_uuid, TRUE/FALSE, COALESCE and a temp table named "grouped" replace the T-SQL tokens,
 * and "drop table if exists grouped; create temp table grouped as" is put before the grouping
 * select. PostgreSQL's UPDATE ... FROM cannot update an alias listed in FROM, so each update
 * targets the real table as t0, joins a second copy of it, and ties the two by primary key in the
 * WHERE clause. SET targets are written without an alias, since PostgreSQL does not accept a table
 * qualifier on SET columns.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GEst.Common;
using GEst.Description;
using GEst.Expression;
using IXRARIX.Entities;
using IXRARIX.Processes.PlanFact;

namespace IXRARIX.Server.Holders.PlanFactCalculation
{
    internal class PgPlanFactScriptsGenerator : PlanFactScriptsGenerator
    {
        public PgPlanFactScriptsGenerator(PLAN_SECTION[] sections, int year, int month, int quarter, InclusivePeriod inclusivePeriod, bool force, Dictionary<StepString, List<Classifier>> parameters)
            : base(sections, year, month, quarter, inclusivePeriod, force, parameters)
        {
        }

        /// <summary>
        /// Adds grouped amounts onto existing items not flagged for a value update. Values are read
        /// from the joined copy p and written to t0.
        /// </summary>
        protected override void UpdateExistsingItems(IObjectDescription itemOd, List<ParameterInfo> sqlParams, StringBuilder groupFactScript)
        {
            groupFactScript.AppendLine();
            groupFactScript.AppendLine($"update {itemOd.MappingInfo.DefaultTable.Name} t0");
            groupFactScript.Append("set ");
            foreach (var parameterInfo in sqlParams)
            {
                groupFactScript.Append($"{parameterInfo.Field} = p.{parameterInfo.Field} + g.{parameterInfo.Field}, ");
            }
            // Cuts the trailing ", " of the last assignment, so sqlParams must be non-empty.
            groupFactScript.Remove(groupFactScript.Length - 2, 2);
            groupFactScript.AppendLine();
            groupFactScript.AppendLine($"from {itemOd.MappingInfo.DefaultTable.Name} p");
            groupFactScript.AppendLine($"join {GROUPED_TEMP_TABLE} g on g.{itemOd.PrimaryKey.MappingInfo.WrappedName} = p.{itemOd.PrimaryKey.MappingInfo.WrappedName}");
            groupFactScript.AppendLine($"where g.{itemOd.PrimaryKey.MappingInfo.WrappedName} is not null and p.{itemOd.Attributes["NeedValuesUpdate"].MappingInfo.WrappedName} = {FALSE}");
            // The t0 = p key match limits each write to the row the join selected. Without it
            // every t0 row would be paired with every joined row.
            groupFactScript.AppendLine($"and t0.{itemOd.PrimaryKey.MappingInfo.WrappedName} = p.{itemOd.PrimaryKey.MappingInfo.WrappedName};");
        }

        protected override void UpdateNeedValueUpdateItems(IObjectDescription itemOd, IObjectDescription subItemOd, List<ParameterInfo> sqlParams, StringBuilder groupFactScript, IAttributeDescription valueAd)
        {
            // The updated table is the fact item table for SCHET_ITEM_FAKT sub-items and the plan
            // item table otherwise. The alias f or p used in WHERE follows the same choice.
            var subOd = subItemOd.Name == $"IES.{nameof(SCHET_ITEM_FAKT)}" ? ItemFactOd : ItemPlanOd;
            var prefix = subItemOd.Name == $"IES.{nameof(SCHET_ITEM_FAKT)}" ? "f" : "p";
            var pre = subItemOd.Name == $"IES.{nameof(SCHET_ITEM_FAKT)}" ? subOd.MappingInfo.DefaultTable.Name : ItemPlanOd.MappingInfo.DefaultTable.Name;

            groupFactScript.AppendLine();
            groupFactScript.AppendLine($"update {subOd.MappingInfo.DefaultTable.Name} t0");
            groupFactScript.Append("set ");
            foreach (var parameterInfo in sqlParams)
            {
                // For a field such as CountRest: Count = sif.Count and CountRest = ipm.CountRest −
                // sif.Count, with nulls read as 0. So 10 and 3 give Count 3 and CountRest 7.
                if (parameterInfo.Field.EndsWith("Rest"))
                {
                    var originalCount = parameterInfo.Field.Substring(0, parameterInfo.Field.Length - 4);
                    groupFactScript.Append($"{originalCount} = {ISNULL}(sif.{originalCount}, 0), ");
                    groupFactScript.Append($"{parameterInfo.Field} = {ISNULL}(ipm.{parameterInfo.Field}, 0) - {ISNULL}(sif.{originalCount}, 0), ");

                    continue;
                }

                groupFactScript.Append($"{parameterInfo.Field} = {ISNULL}(sif.{parameterInfo.Field}, 0), ");
            }

            // With the Fact bit set, the flag reset closes the SET list and uses the loop's
            // trailing ", " as its separator. Otherwise that ", " is removed.
            if ((_inclusivePeriod & InclusivePeriod.Fact) == InclusivePeriod.Fact)
            {
                groupFactScript.AppendLine($"{itemOd.Attributes["NeedValuesUpdate"].MappingInfo.WrappedName} = {FALSE}");
            }
            else
            {
                groupFactScript.Remove(groupFactScript.Length - 2, 2);
            }
            groupFactScript.AppendLine($"from {ClassificationOd.MappingInfo.DefaultTable.Name} pc");
            var pciOd = BaseObject.GetObjectDescription("IES.PLAN_CUT_ITEM");

            // Which apply fragments follow depends on the sub-item type, and the sif and ipm
            // references above depend on them.
            appendFactOuterApply(subItemOd.Name == $"IES.{nameof(SCHET_ITEM_FAKT)}", pciOd, valueAd, groupFactScript);

            if (subItemOd.Name != $"IES.{nameof(SCHET_ITEM_FAKT)}")
            {
                appendPlanOuterApply(valueAd, groupFactScript);
            }

            groupFactScript.AppendLine($"where {prefix}.{itemOd.Attributes["NeedValuesUpdate"].MappingInfo.WrappedName} = {TRUE}");
            // Links t0 to the row that the FROM part selected through alias f or p, by the
            // sub-item's primary key.
            groupFactScript.AppendLine($"and t0.{subOd.PrimaryKey.MappingInfo.WrappedName} = {prefix}.{subOd.PrimaryKey.MappingInfo.WrappedName};");
        }

        protected override void LinkGroupsWithSchetItemFakt(IObjectDescription itemOd, IObjectDescription subItemOd, IAttributeDescription itemAd, StringBuilder groupFactScript)
        {
            groupFactScript.AppendLine();
            groupFactScript.AppendLine($"update {subItemOd.MappingInfo.DefaultTable.Name} t0");
            // Writes the group's existing key to the sub-item, or the New<key name> column when
            // the group has none.
            groupFactScript.AppendLine($"set {itemAd.MappingInfo.WrappedName} = {ISNULL}(g.{itemOd.PrimaryKey.MappingInfo.WrappedName}, g.New{itemOd.PrimaryKey.MappingInfo.Name})");
            groupFactScript.AppendLine($"from {subItemOd.MappingInfo.DefaultTable.Name} si");
            groupFactScript.AppendLine($"    join {GROUPED_TEMP_TABLE} g on");

            // Required classification columns must be equal in the group and the sub-item.
            generateForSections(_required, ClassificationOd, () => groupFactScript.AppendLine(" and"), (pa, ph) => groupFactScript.Append($"               g.{pa.MappingInfo.WrappedName} = si.{pa.MappingInfo.WrappedName}"));

            // The joining " and" is written only when nullable conditions follow.
            if (_nullable.Length > 0)
            {
                groupFactScript.AppendLine(" and");
                // A null sub-item column is replaced by ph before comparing, because NULL never
                // equals a value.
                generateForSections(_nullable, ClassificationOd, () => groupFactScript.AppendLine(" and"),
                                    (pa, ph) => groupFactScript.Append($"               g.{pa.MappingInfo.WrappedName} = {ISNULL}(si.{pa.MappingInfo.WrappedName}, {ph})"));
            }

            groupFactScript.AppendLine();
            // A positive _month or _quarter adds a cumulative upper bound within _year. For
            // example, _quarter 2 keeps quarters 1 and 2; 0 means no bound.
            groupFactScript.Append($"where si.{subItemOd.Attributes["PeriodYear"].MappingInfo.WrappedName} = {_year}");
            if (_month > 0)
            {
                groupFactScript.Append($" and si.{subItemOd.Attributes["PlanMonth"].MappingInfo.WrappedName} <= {_month}");
            }
            if (_quarter > 0)
            {
                groupFactScript.Append($" and si.{subItemOd.Attributes["PlanQuarter"].MappingInfo.WrappedName} <= {_quarter}");
            }
            groupFactScript.AppendLine();
            // Ties the updated table t0 to the sub-item row si chosen by the join and filters.
            groupFactScript.AppendLine($"and t0.{subItemOd.PrimaryKey.MappingInfo.WrappedName} = si.{subItemOd.PrimaryKey.MappingInfo.WrappedName}");
            groupFactScript.AppendLine(";");
        }

        protected override string NEWID => "gen_random_uuid()";

        protected override string TRUE => "TRUE";

        protected override string FALSE => "FALSE";

        protected override string GROUPED_TEMP_TABLE => "grouped";

        /// <summary>
        /// This prefix goes before the grouping select, so a leftover "grouped" table from an
        /// earlier run is dropped first.
        /// </summary>
        protected override string PRE_TEMP_TABLE_CREATE => "drop table if exists grouped;\ncreate temp table grouped as ";

        protected override string INTO_GROUPED => string.Empty;

        protected override string ISNULL => "COALESCE";

        protected override void PreOuterApply(StringBuilder script)
        {
            // A lateral left join needs a join condition, and PostOuterApply supplies "on true" to
            // close it.
            script.AppendLine("left join lateral");
        }

        protected override void PostOuterApply(StringBuilder script)
        {
            script.AppendLine("on true");
        }

        /// <summary>
        /// Copies each grouped parameter and its REST_POSTFIX twin into plan items, matched to
        /// groups through PlanClassificationNoFk.
        /// </summary>
        protected override void UpdateExistingPlanItem(StringBuilder script)
        {
            script.AppendLine($"update {ItemPlanOd.MappingInfo.DefaultTable.Name} t0");
            script.Append("set");
            foreach (var parameterInfo in _sqlParameterInfos)
            {
                script.AppendLine();
                script.AppendLine($"    {parameterInfo.Field} = g.{parameterInfo.Field},");
                script.Append($"    {parameterInfo.Field}{REST_POSTFIX} = g.{parameterInfo.Field}{REST_POSTFIX},");
            }

            // Drops the trailing comma after the last assignment, so _sqlParameterInfos must be
            // non-empty.
            script.Remove(script.Length - 1, 1);
            script.AppendLine();
            script.AppendLine($"from {ItemPlanOd.MappingInfo.DefaultTable.Name} p");
            script.AppendLine($"join {GROUPED_TEMP_TABLE} g on g.{ClassificationOd.PrimaryKey.MappingInfo.WrappedName} = p.{ItemPlanOd.Attributes["PlanClassificationNoFk"].MappingInfo.WrappedName}");
            // Matches t0 to the joined copy p by the plan item's key, so each item is updated only
            // from its own classification group.
            script.AppendLine($"where t0.{ItemPlanOd.PrimaryKey.MappingInfo.WrappedName} = p.{ItemPlanOd.PrimaryKey.MappingInfo.WrappedName};");
        }
    }
}
