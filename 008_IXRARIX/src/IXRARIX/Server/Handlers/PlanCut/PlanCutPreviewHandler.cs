/*
 * Handles the "PlanCutPreviewProcess" process by building one query over IES.PLAN_CLASSIFICATION
 * and storing its rows as a PlanFactList in the process output. Prepare first walks the
 * classification attributes to pick display columns and join criteria. It then walks the
 * IES.ITEM_FACT currency attributes to add fact columns, and finally adds per-position plan and
 * rest columns plus correlated subquery sums over ITEM_PLAN_MODIFICATION and SCHET_ITEM_FAKT,
 * filtered by the period of the selected fact calc setting. Each column object records the index
 * of its lexem in totalLexems, so the order in which lexems are appended decides where each value
 * sits in a result row. Initialize must run before Prepare, because Prepare reads the plan section
 * holder that Initialize resolves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GEst.Common;
using GEst.Expression;
using RaldaVia.Common;
using System.Collections;
using RaldaVia.Extensions.Lexem;
using IXRARIX.Entities;
using GEst.Description;
using IXRARIX.Entities.PlanFact;
using IXRARIX.Processes;
using IXRARIX.Processes.PlanFact;

namespace IXRARIX.Server.Handlers.PlanCut
{
	class PlanCutPreviewHandler : BaseHandler
	{
		public static ComponentKey Key = new("IES", "PlanCutPreviewHandler");
		/// <summary>
		/// Set in Initialize from the provider and dereferenced in Prepare.
		/// </summary>
		private ComponentInfo _planSectionHolder;

		public override IList<ComponentKey> GetReferences()
		{
			var list = base.GetReferences();
			// Declares PlanSectionHolder as a dependency, so the provider can hand out its
			// ComponentInfo in Initialize.
			list.Add(PlanSectionHolder.Key);
			return list;
		}

		public override void Initialize(ComponentInfo info)
		{
			base.Initialize(info);
			_planSectionHolder = info.Provider.GetComponentInfo(PlanSectionHolder.Key);
		}

		public override List<ProcessKey> GetProcessKeys()
		{
			List<ProcessKey> list = base.GetProcessKeys();
			// Registers the only process name Prepare acts on; any other name falls through the
			// switch and leaves the output untouched.
			list.Add(new ProcessKey("PlanCutPreviewProcess"));
			return list;
		}

		/// <summary>
		/// Wraps a lexem so that a null result becomes decimal 0, so additions and sums over
		/// missing values give 0 rather than null.
		/// </summary>
		private Lexem ZeroIfNull(Lexem lx) => new IsNull(lx, new ConstOperand(0.0m));

		public override void Prepare(Process process, ProcessOutput processOutput)
		{
			string typeName = process.Name;
			switch (typeName)
			{
				case "PlanCutPreviewProcess":
					// A null GroupByParameter turns grouping off: values are then plain per-row
					// expressions and groupLexems stays null, so the query has no GROUP BY.
					var groupByParameter = (string[])process.GetParameterValue("GroupByParameter");
					Guid id = (Guid)process.GetParameterValue("FactCalcItemIdParameter");
					var fac = FactCalcSettingHolder.CurrentHolder.GetSetting(id);

					bool groupByOn = groupByParameter != null;

					var totalColumns = new List<PlanColumn>();
					var groupColumns = new List<PlanColumn>();
					var totalLexems = new LexemList();
					var groupLexems = groupByOn ? new LexemList() : null;
					var planJoinCondition = new Criteria();

					IObjectDescription descriptor = BaseObject.GetObjectDescription("IES.PLAN_CLASSIFICATION");
					//планы с грида
					foreach (var attr in descriptor.Attributes)
					{
						// DisplayNameIndex is the current count, which is where the display name
						// path appended below lands.
						var planSection = new PlanSection
						{
							Name = attr.Name,
							Description = attr.Description,
							DisplayNameIndex = totalLexems.Count,
							TypeName = "PlanSection",
						};

						// Only parent, non-calculated attributes become sections. Every such
						// section goes into groupColumns, even when excluded from grouping, so
						// AllColumns can list more sections than PlanColumns.
						if (attr.IsParent && !attr.IsCalculating)
						{
							groupColumns.Add(planSection);
							// With grouping on, only attributes named in GroupByParameter are
							// selected, grouped by and joined on.
							if (groupByOn && !groupByParameter.Contains(attr.Name)) continue;
							totalColumns.Add(planSection);
							var pathForPlanDisplayName = new Path([new StepString(attr.Name), BaseObject.SSDisplayName]);
							totalLexems.Add(pathForPlanDisplayName);

							if (groupByOn)
							{
								groupLexems.Add(pathForPlanDisplayName);
								groupLexems.Add(new StepString(attr.Name));
							}

							// Pairs each attribute with the same-named path at OwnerQueryLevel 1;
							// every per-position subquery below reuses this criterion.
							planJoinCondition.Add(new StepString(attr.Name).Equality(new Path(new StepString(attr.Name)) { OwnerQueryLevel = 1 }));
						}
					}

					IObjectDescription factDescriptor = BaseObject.GetObjectDescription("IES.ITEM_FACT"); //факты со склада
					foreach (var attr in factDescriptor.Attributes)
					{
						// Only currency value attributes of IES.ITEM_FACT become positions.
						if (!attr.IsValue || attr.Type != DataType.Currency) continue;
						var position = new PlanPosition
						{
							Name = attr.Name,
							Description = attr.Description,
							FactIndex = totalLexems.Count,
							TypeName = "PlanPosition",
						};

						totalColumns.Add(position);
						groupColumns.Add(position);

						var fieldValue = ZeroIfNull(new Path(PLAN_CLASSIFICATION.silItemFact, attr.Name.GetStepString()));
						// When grouping, the fact value is summed per group; otherwise it is taken
						// per row.
						totalLexems.Add(groupByOn ? new Sum(fieldValue) : fieldValue);
					}

					// The sequence is lazy and is enumerated twice below, once per loop. Both
					// loops reach the same PlanPosition objects, so the indices each loop sets
					// accumulate on them.
					var positions = groupColumns.OfType<PlanPosition>();

					foreach (var position in positions)
					{
						// Example: with 2 display paths and 3 positions already appended, the
						// count is 5, so the first position gets PlanIndex 5 and RestIndex 6, and
						// the second gets 7 and 8.
						position.PlanIndex = totalLexems.Count;
						var lim = ZeroIfNull(new Path(PLAN_CLASSIFICATION.silItemPlan, position.Name.GetStepString()));
						var resid = ZeroIfNull(new Path(PLAN_CLASSIFICATION.silItemPlan, (position.Name + "Rest").GetStepString()));
						// The plan column is the value plus its "Rest" counterpart read through
						// silItemPlan, each null taken as 0.
						var hole = lim.Plus(resid);

						totalLexems.Add(groupByOn ? new Sum(hole) : hole);
						position.RestIndex = totalLexems.Count;
						totalLexems.Add(groupByOn ? new Sum(resid) : resid);
					}

					var planParamsCondition = new Criteria();
					//помесячные значения: указанный месяц или квартал
					planParamsCondition.Add(ITEM_PLAN_MODIFICATION.siaPeriodYear.Equality(fac.PeriodYear.Value.GetConstOperand()));
					// PeriodValue 1–12 selects a month; larger values select quarter PeriodValue −
					// 12, for example 14 gives quarter 2. The year is always filtered.
					if (fac.PeriodValue.Value <= 12)
						planParamsCondition.Add(ITEM_PLAN_MODIFICATION.sichPlanMonth.Equality(fac.PeriodValue.Value.GetConstOperand()));
					else
						planParamsCondition.Add(ITEM_PLAN_MODIFICATION.sichPlanQuarter.Equality((fac.PeriodValue.Value - 12).GetConstOperand()));


					var planSections = _planSectionHolder.Get<PlanSectionHolder>().GetPlanSections();

					// Only sections of type AccountAndPosition take part in the position filter
					// below.
					var classificationSections = planSections.Where(v => v.ClassificationType.Value == (byte)ClassificationType.AccountAndPosition);

					foreach (var position in positions)
					{
						var expressions = planParamsCondition.And(planJoinCondition);

						// OR over sections: a row matches when any section's classification
						// setting field name equals the position's name.
						var acceptedExpression = new Criteria(ConditionType.Or); //классификаторы устанавливаемые из настроек расчета
						foreach (var section in classificationSections)
						{
							var fieldValueLink = ResolveClassificationSettingLink.Run(section.Entities.FullName); //вид классификатора
							acceptedExpression.Add(new Path(section.SectionAlias.Value.GetStepString(), fieldValueLink.LinkName.GetStepString(), CLASSIFICATION_SETTING.siaFieldName).Equality(position.Name.GetConstOperand()));
						}
						expressions.Add(acceptedExpression);

						// Sums ITEM_PLAN_MODIFICATION values for this position, period and
						// classification row; with no matching rows, ZeroIfNull turns the result
						// into 0.
						var PeriodPlanQueryValue = new QueryValue("IES.ITEM_PLAN_MODIFICATION", expressions);
						PeriodPlanQueryValue.Value = new Sum(ITEM_PLAN_MODIFICATION.siaValue);

						//план
						position.PlanPeriodIndex = totalLexems.Count;
						totalLexems.Add(ZeroIfNull(PeriodPlanQueryValue));

						// All facts for the position and period. The three subqueries below narrow
						// this set: Mek facts, non-Mek facts with a plan cut item, and non-Mek
						// facts without one.
						var factsConditions = new QueryValue("IES.SCHET_ITEM_FAKT", expressions);
						factsConditions.Value = new Sum(SCHET_ITEM_FAKT.siaValue);
						position.FactPeriodIndex = totalLexems.Count;
						totalLexems.Add(ZeroIfNull(factsConditions));

						//факты с признаком "Мек"
						var mekCondition = SCHET_ITEM_FAKT.siaIsMek.GetStepString().Equality(true.GetConstOperand());
						var periodMekFactsConditions = new QueryValue("IES.SCHET_ITEM_FAKT", expressions.And(mekCondition));
						periodMekFactsConditions.Value = new Sum(SCHET_ITEM_FAKT.siaValue);
						position.MekPeriodIndex = totalLexems.Count;
						totalLexems.Add(ZeroIfNull(periodMekFactsConditions));

						var planCutCondition = new Criteria
						{
							SCHET_ITEM_FAKT.siaIsMek.GetStepString().Equality(false.GetConstOperand()),
							SCHET_ITEM_FAKT.silPlanCutItem.GetStepString().NotEquals(new ConstOperand((ConstOperand)null))
						};
						var PeriodPlanCutQueryValue = new QueryValue("IES.SCHET_ITEM_FAKT", expressions.And(planCutCondition));
						PeriodPlanCutQueryValue.Value = new Sum(SCHET_ITEM_FAKT.siaValue);
						position.PlanCutPeriodIndex = totalLexems.Count;
						totalLexems.Add(ZeroIfNull(PeriodPlanCutQueryValue));

						var acceptedPositionCondition = new Criteria
						{
							SCHET_ITEM_FAKT.siaIsMek.GetStepString().Equality(false.GetConstOperand()),
							SCHET_ITEM_FAKT.silPlanCutItem.GetStepString().Equality(new ConstOperand((ConstOperand)null))
						};
						var PeriodAcceptedQueryValue = new QueryValue("IES.SCHET_ITEM_FAKT", expressions.And(acceptedPositionCondition));
						PeriodAcceptedQueryValue.Value = new Sum(SCHET_ITEM_FAKT.siaValue);
						position.AcceptedPeriodIndex = totalLexems.Count;
						totalLexems.Add(ZeroIfNull(PeriodAcceptedQueryValue));
					}

					// PlanColumns holds only the selected columns; AllColumns holds every section
					// and position.
					var table = new PlanFactList()
					{
						PlanColumns = totalColumns,
						AllColumns = groupColumns,
					};

					QueryValue queryValue = new QueryValue();
					queryValue.EntityName = "IES.PLAN_CLASSIFICATION";
					// No outer condition, so every PLAN_CLASSIFICATION row, or every group, yields
					// a result row.
					queryValue.Condition = null;
					queryValue.Value = totalLexems;
					queryValue.GroupBy = groupLexems;

					// Each row's values follow the order of totalLexems, which the column indices
					// set above point into.
					table.AddRange(queryValue.Run());

					processOutput[process] = table;
					break;
			}
		}
	}
}
