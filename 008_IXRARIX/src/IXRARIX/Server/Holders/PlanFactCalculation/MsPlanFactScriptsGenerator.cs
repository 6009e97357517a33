/*
 * Builds SQL Server text for the plan/fact grouping script by overriding the dialect hooks of
 * PlanFactScriptsGenerator. The token properties supply NEWID(), 1/0 booleans, the "#grouped" temp
 * table filled by SELECT ... INTO, and ISNULL. The update methods use the T-SQL form "update alias
 * ... from table alias join ...". Each method appends to a StringBuilder it is given and relies on
 * the base class's fields (_year, _month, _quarter, _inclusivePeriod, _required, _nullable,
 * _sqlParameterInfos).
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
    internal class MsPlanFactScriptsGenerator : PlanFactScriptsGenerator
    {
        public MsPlanFactScriptsGenerator(PLAN_SECTION[] sections, int year, int month, int quarter, InclusivePeriod inclusivePeriod, bool force, Dictionary<StepString, List<Classifier>> parameters)
            : base(sections, year, month, quarter, inclusivePeriod, force, parameters)
        {
        }

        /// <summary>
        /// Adds the grouped amounts onto item rows that already exist and are not flagged for a
        /// value update. Each parameter column becomes p.X = p.X + g.X.
        /// </summary>
        protected override void UpdateExistsingItems(IObjectDescription itemOd, List<ParameterInfo> sqlParams, StringBuilder groupFactScript)
        {
            groupFactScript.AppendLine();
            groupFactScript.AppendLine($"update p");
            groupFactScript.Append("set ");
            foreach (var parameterInfo in sqlParams)
            {
                groupFactScript.Append($"p.{parameterInfo.Field} = p.{parameterInfo.Field} + g.{parameterInfo.Field}, ");
            }
            // Cuts the trailing ", " left by the loop. This requires sqlParams to have at least
            // one entry, or it would cut into "set ".
            groupFactScript.Remove(groupFactScript.Length - 2, 2);
            groupFactScript.AppendLine();
            groupFactScript.AppendLine($"from {itemOd.MappingInfo.DefaultTable.Name} p");
            groupFactScript.AppendLine($"join {GROUPED_TEMP_TABLE} g on g.{itemOd.PrimaryKey.MappingInfo.WrappedName} = p.{itemOd.PrimaryKey.MappingInfo.WrappedName}");
            // Rows whose NeedValuesUpdate is true are skipped here, because
            // UpdateNeedValueUpdateItems recomputes them.
            groupFactScript.AppendLine($"where g.{itemOd.PrimaryKey.MappingInfo.WrappedName} is not null and p.{itemOd.Attributes["NeedValuesUpdate"].MappingInfo.WrappedName} = {FALSE}");
        }

        protected override void UpdateNeedValueUpdateItems(IObjectDescription itemOd, IObjectDescription subItemOd, List<ParameterInfo> sqlParams, StringBuilder groupFactScript, IAttributeDescription valueAd)
        {
            // The alias "f" is updated for SCHET_ITEM_FAKT sub-items and "p" for every other
            // sub-item. The statement also reads sif and ipm, which must come from the fragments
            // appended below.
            var prefix = subItemOd.Name == $"IES.{nameof(SCHET_ITEM_FAKT)}" ? "f" : "p";
            groupFactScript.AppendLine();
            groupFactScript.AppendLine($"update {prefix}");
            groupFactScript.Append("set ");
            foreach (var parameterInfo in sqlParams)
            {
                if (parameterInfo.Field.EndsWith("Rest"))
                {
                    // "Rest" fields update two columns. For CountRest, Count = sif.Count and
                    // CountRest = ipm.CountRest − sif.Count, with nulls read as 0. For example,
                    // ipm.CountRest 10 and sif.Count 3 give Count 3 and CountRest 7.
                    var originalCount = parameterInfo.Field.Substring(0, parameterInfo.Field.Length - 4);
                    groupFactScript.Append($"{prefix}.{originalCount} = {ISNULL}(sif.{originalCount}, 0), ");
                    groupFactScript.Append($"{prefix}.{parameterInfo.Field} = {ISNULL}(ipm.{parameterInfo.Field}, 0) - {ISNULL}(sif.{originalCount}, 0), ");

                    continue;
                }

                groupFactScript.Append($"{prefix}.{parameterInfo.Field} = {ISNULL}(sif.{parameterInfo.Field}, 0), ");
            }

            // With the Fact bit set, clearing NeedValuesUpdate becomes the last assignment, and
            // the loop's trailing ", " serves as its separator. Without it, that trailing ", " is
            // cut instead.
            if ((_inclusivePeriod & InclusivePeriod.Fact) == InclusivePeriod.Fact)
            {
                groupFactScript.AppendLine($"{prefix}.{itemOd.Attributes["NeedValuesUpdate"].MappingInfo.WrappedName} = {FALSE}");
            }
            else
            {
                groupFactScript.Remove(groupFactScript.Length - 2, 2);
            }
            groupFactScript.AppendLine($"from {ClassificationOd.MappingInfo.DefaultTable.Name} pc");
            var pciOd = BaseObject.GetObjectDescription("IES.PLAN_CUT_ITEM");

            appendFactOuterApply(subItemOd.Name == $"IES.{nameof(SCHET_ITEM_FAKT)}", pciOd, valueAd, groupFactScript);

            // The plan outer apply, which the ipm references depend on, is added only for non-fact
            // sub-items.
            if (subItemOd.Name != $"IES.{nameof(SCHET_ITEM_FAKT)}")
            {
                appendPlanOuterApply(valueAd, groupFactScript);
            }

            groupFactScript.AppendLine($"where {prefix}.{itemOd.Attributes["NeedValuesUpdate"].MappingInfo.WrappedName} = {TRUE}");
        }

        protected override void LinkGroupsWithSchetItemFakt(IObjectDescription itemOd, IObjectDescription subItemOd, IAttributeDescription itemAd, StringBuilder groupFactScript)
        {
            groupFactScript.AppendLine();
            groupFactScript.AppendLine($"update si");
            // Uses the group's existing key, or the New<key name> column of the temp table when
            // the group has none.
            groupFactScript.AppendLine($"set si.{itemAd.MappingInfo.WrappedName} = {ISNULL}(g.{itemOd.PrimaryKey.MappingInfo.WrappedName}, g.New{itemOd.PrimaryKey.MappingInfo.Name})");
            groupFactScript.AppendLine($"from {subItemOd.MappingInfo.DefaultTable.Name} si");
            groupFactScript.AppendLine($"    join {GROUPED_TEMP_TABLE} g on");

            // Required classification columns must match exactly between the group and the
            // sub-item.
            generateForSections(_required, ClassificationOd, () => groupFactScript.AppendLine(" and"), (pa, ph) => groupFactScript.Append($"               g.{pa.MappingInfo.WrappedName} = si.{pa.MappingInfo.WrappedName}"));

            // The " and" between the two blocks is written only when nullable conditions follow.
            if (_nullable.Length > 0)
            {
                groupFactScript.AppendLine(" and");
                // A null sub-item column is replaced by the placeholder ph before comparing. A
                // plain NULL = value comparison is never true in SQL.
                generateForSections(_nullable, ClassificationOd, () => groupFactScript.AppendLine(" and"),
                                    (pa, ph) => groupFactScript.Append($"               g.{pa.MappingInfo.WrappedName} = {ISNULL}(si.{pa.MappingInfo.WrappedName}, {ph})"));
            }

            groupFactScript.AppendLine();
            // Month and quarter filters are cumulative: _month 3 keeps PlanMonth 1–3 of _year. A
            // value of 0 adds no filter.
            groupFactScript.Append($"where si.{subItemOd.Attributes["PeriodYear"].MappingInfo.WrappedName} = {_year}");
            if (_month > 0)
            {
                groupFactScript.Append($" and si.{subItemOd.Attributes["PlanMonth"].MappingInfo.WrappedName} <= {_month}");
            }
            if (_quarter > 0)
            {
                groupFactScript.Append($" and si.{subItemOd.Attributes["PlanQuarter"].MappingInfo.WrappedName} <= {_quarter}");
            }
            groupFactScript.AppendLine(";");
        }

        protected override string NEWID => "NEWID()";

        protected override string TRUE => "1";

        protected override string FALSE => "0";

        protected override string GROUPED_TEMP_TABLE => "#grouped";

        /// <summary>
        /// SQL Server creates the temp table through INTO_GROUPED, so no statement is needed before
        /// the select.
        /// </summary>
        protected override string PRE_TEMP_TABLE_CREATE => string.Empty;

        protected override string INTO_GROUPED => $"into {GROUPED_TEMP_TABLE}";

        protected override string ISNULL => "ISNULL";

        /// <summary>
        /// T-SQL "outer apply" needs no join condition, so the closing hook only ends the line.
        /// </summary>
        protected override void PreOuterApply(StringBuilder script)
        {
            script.AppendLine("outer apply");
        }

        protected override void PostOuterApply(StringBuilder script)
        {
            script.AppendLine("");
        }

        /// <summary>
        /// Copies each grouped parameter and its REST_POSTFIX twin from the temp table into the
        /// plan items of the matching classification.
        /// </summary>
        protected override void UpdateExistingPlanItem(StringBuilder script)
        {
            script.AppendLine("update p");
            script.Append("set");
            foreach (var parameterInfo in _sqlParameterInfos)
            {
                script.AppendLine();
                script.AppendLine($"    p.{parameterInfo.Field} = g.{parameterInfo.Field},");
                script.Append($"    p.{parameterInfo.Field}{REST_POSTFIX} = g.{parameterInfo.Field}{REST_POSTFIX},");
            }

            // Drops the trailing comma of the last assignment. With no parameters it would cut the
            // "t" of "set".
            script.Remove(script.Length - 1, 1);
            script.AppendLine();
            script.AppendLine($"from {ItemPlanOd.MappingInfo.DefaultTable.Name} p");
            // Plan items are matched to groups through PlanClassificationNoFk, not through their
            // own key.
            script.AppendLine($"join {GROUPED_TEMP_TABLE} g on g.{ClassificationOd.PrimaryKey.MappingInfo.WrappedName} = p.{ItemPlanOd.Attributes["PlanClassificationNoFk"].MappingInfo.WrappedName}");
        }
    }
}
