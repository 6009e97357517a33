/*
 * Builds and runs one query over the plan classification dataset. Each returned row holds the
 * section values, each position's fact and plan amounts, and five correlated totals of plan and
 * account items for the configured period. Column objects record the index of each of their values
 * in the attribute list, so the same indices address the returned arrays. When group-by section
 * ids are supplied, only those sections are output and they become the grouping keys; otherwise
 * every eligible section is output and no grouping is set. The filled list of rows and column
 * descriptions is handed to the output.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ConditionGroups;
using EntityModel;
using FieldConditions;
using GEst.Common;
using GEst.Expression;
using IXRARIX.Entities;
using IXRARIX.Entities.PlanFact;
using IXRARIX.Processes;
using IXRARIX.Processes.PlanFact;
using LogicalOperators;
using ProcessCore;
using RaldaVia.Common;
using RaldaVia.DataModels.Expressions.Nodes;
using RaldaVia.Tools;

#nullable enable

namespace PlanCutPreview
{		
	public class PlanCutPreviewProcess : ProcessHandlerBase
	{
		/// <summary>
		/// Установка типов параметров процесса
		/// </summary>
		/// <returns></returns>
		public override List<ProcessDescriptor> GetProcessItems()
		{
			List<ProcessDescriptor> result = base.GetProcessItems();

			result.Add(new("PlanCutPreviewProcess", null));

			return result;
		}

		/// <summary>
		/// Процесс запущен и выполняется в основном потоке
		/// </summary>
		/// <param name="process"></param>
		/// <param name="output"></param>
		public override void ExecutePlanCutPreview(Process process, ProcessOutput output)
		{
			//база настроек - FACT_CALC_SETTING
			if (ClassHelper.IsInstance(process.ProcessParams, "PlanCutPreviewProcess"))
			{
				// A null group-by array means no grouping; otherwise it lists the section FactIDs
				// to keep.
				var groupBy = (string[])process["GroupByParameter"];
				var factCalcItemId = (Guid)process["FactCalcItemIdParameter"];

				bool isLoadAll = groupBy != null;

				// The setting supplies the year and the month or quarter that filter every
				// subselect below.
				var fact_calc_setting = IXRARIX.Entities.FactCalcSettingHolder.CurrentHolder.Find(factCalcItemId);

				#region Secion/Position columns there will be used
				//Ниже вычисляются колонки, которые по мнению пользователя надо будет позже вывести 

				List<PlanColumn> resultPlanColumns = new List<PlanColumn>();
				// allPlanColumns gets every eligible section and position whether or not it is
				// grouped, while resultPlanColumns gets only those that become query attributes.
				List<PlanColumn> allPlanColumns = new List<PlanColumn>();
				AttributeList attrList_ = new AttributeList();
				AttributeList attrList_Load = isLoadAll ? new AttributeList() : null;

				// This is the correlation: for each kept section, its field must equal the same
				// field one level out (Depth 1), which ties each subselect to the current outer
				// row.
				var w1 = new ConditionGroup();

				foreach (var section in DatasetHelper.GetDataset("IES.PLAN_CLASSIFICATION").Attributes)
				{
					// ColumnIndex is read before the path is appended, so for a kept section it is
					// that path's own position; for example, after two kept sections it is 2.
					PlanSection planSection = new PlanSection()
					{
						ColumnID = section.FactID,
						ColumnName = section.LinkName,
						ColumnIndex = attrList_.Count,
						SQLDataType = "PlanSection"
					};

					// Only main-dataset sections that are not nested in another section are
					// eligible.
					if (section.isMainDatasetSection && !section.isSectionInSection)
					{
						allPlanColumns.Add(planSection);

						if (!isLoadAll || groupBy.Contains(section.FactID))
						{
							resultPlanColumns.Add(planSection);
							GEst.Expression.Path path = new GEst.Expression.Path(
								new CompoundNode(section.FactID),
								DataModel.SystemNodes.ActiveDatasetRef);

							attrList_.Add(path);
							if (isLoadAll)
							{
								attrList_Load.Add(path);
								// The grouping gets both the path and the bare field node for each
								// kept section.
								attrList_Load.Add(new CompoundNode(section.FactID));
							}
							w1.Add(
								BinaryCondition.Equal(
									new CompoundNode(section.FactID),
									new GEst.Expression.Path(new CompoundNode(section.FactID)) { Depth = 1 }));
						}
					}
					
				}
				#endregion

				#region Item_FACT_Position Columns there will be used

				foreach (var itemFactDO in DatasetHelper.GetDataset("IES.ITEM_FACT").Attributes)
				{
					if (DatasetHelper.IsItemFact(itemFactDO) && itemFactDO.FactType == DataType.Position)
					{
						PlanPosition planPosition = new PlanPosition()
						{
							ColumnID = itemFactDO.FactID,
							ColumnName = itemFactDO.LinkName,
							FactColumnIndex = attrList_.Count,
							SQLDataType = "PlanPosition"
						};
						resultPlanColumns.Add(planPosition);
						allPlanColumns.Add(planPosition);

						var lexem = this.CreateLexem(new GEst.Expression.Path(PLAN_CLASSIFICATION.silItemFact, new CompoundNode(itemFactDO.FactID)));
						// When grouping, the value is added through OrLogicalNode, as every later
						// subselect attribute is; without grouping, the bare lexem is added.
						attrList_.Add(isLoadAll ? new RaldaVia.DataModels.Expressions.LogicalOperation.OrLogicalNode(lexem) : (EntityField)lexem);
					}
				}

				// A second pass places all fact values before the plan values. With two kept
				// sections and two positions, the facts get indices 2 and 3, the first position's
				// plan total and rest get 4 and 5, and the second position's get 6 and 7.
				foreach (PlanPosition p in resultPlanColumns.OfType<PlanPosition>())
				{
					p.PlanColumnIndex = attrList_.Count;

					var itemLexem = this.CreateLexem(new GEst.Expression.Path(PLAN_CLASSIFICATION.silItemPlan, new CompoundNode(p.Id)));
					var restLexem = this.CreateLexem(new GEst.Expression.Path(PLAN_CLASSIFICATION.silItemPlan, new CompoundNode(p.Id + "Rest")));

					// The plan column is the item plan value plus its matching Rest value.
					var resultFolder = new ADD(itemLexem, restLexem);

					attrList_.Add(isLoadAll ? new RaldaVia.DataModels.Expressions.LogicalOperation.OrLogicalNode(resultFolder) : (EntityField)resultFolder);

					p.RestColumnIndex = attrList_.Count;

					attrList_.Add(isLoadAll ? new RaldaVia.DataModels.Expressions.LogicalOperation.OrLogicalNode(restLexem) : (EntityField)restLexem);
				}
				#endregion

				var allWheres = new ConditionGroup();
				allWheres.Add(BinaryCondition.Equal(ITEM_PLAN_MODIFICATION.siaPeriodYear, new ConstantValue(fact_calc_setting.PeriodYear)));

				// Months 1 to 12 filter by plan month; larger values mean a quarter, so 14 filters
				// quarter 2.
				if (fact_calc_setting.PeriodMonth < 13)
					allWheres.Add(BinaryCondition.Equal(ITEM_PLAN_MODIFICATION.sichPlanMonth, new ConstantValue(fact_calc_setting.PeriodMonth)));
				else
					allWheres.Add(BinaryCondition.Equal(ITEM_PLAN_MODIFICATION.sichPlanQuarter, new ConstantValue(fact_calc_setting.PeriodMonth - 12)));

				// Only sections with PlanMonth equal to 1 feed the position match.
				var source = PlanFactMedicalResultHolder.Current.SectionsDictionary.Values.Where(z => z.PlanMonth == 1);
				foreach (var planColumn in resultPlanColumns.OfType<PlanPosition>())
				{
					var wheres_ = allWheres.And(w1);
					// w2 is an OR: a row matches when any such section's classification setting
					// field name equals this position's Id.
					var w2 = new ConditionGroup(LogicalOperator.Or);
					foreach (PLAN_SECTION section in source)
					{
						LinkAttributeKey linkKey = SectionMedicalHelper.GetLinkAttributeKey(section.LinkMainKey());
						w2.Add(BinaryCondition.Equal(
							new GEst.Expression.Path(new CompoundNode(section.Code.ToString()), new CompoundNode(linkKey.LinkName), CLASSIFICATION_SETTING.siaFieldName),
							new ConstantValue(planColumn.Id)));
					}
					wheres_.Add(w2);

					var select1 = new RaldaVia.Expressions.Select("IES.ITEM_PLAN_MODIFICATION", wheres_);
					select1.Attributes = new RaldaVia.DataModels.Expressions.LogicalOperation.OrLogicalNode(ITEM_PLAN_MODIFICATION.siaValue);
					// Each value index is taken just before its lexem is appended, so it names
					// that lexem's position.
					planColumn.PlanValueIndex = attrList_.Count;
					attrList_.Add(this.CreateLexem(select1));

					var select2 = new RaldaVia.Expressions.Select("IES.SCHET_ITEM_FAKT", wheres_);
					select2.Attributes = new RaldaVia.DataModels.Expressions.LogicalOperation.OrLogicalNode(SCHET_ITEM_FAKT.siaValue);
					planColumn.FactValueIndex = attrList_.Count;
					attrList_.Add(this.CreateLexem(select2));

					// The last three totals split account items into MEK-flagged ones, non-MEK
					// ones with a plan cut item, and non-MEK ones without one.
					var mekCondition = BinaryCondition.Equal(new CompoundNode(SCHET_ITEM_FAKT.siaIsMek), new ConstantValue(true));
					var select3 = new RaldaVia.Expressions.Select("IES.SCHET_ITEM_FAKT", wheres_.And(mekCondition));
					select3.Attributes = new RaldaVia.DataModels.Expressions.LogicalOperation.OrLogicalNode(SCHET_ITEM_FAKT.siaValue);
					planColumn.MekFactIndex = attrList_.Count;
					attrList_.Add(this.CreateLexem(select3));

					var cutCondition = BinaryCondition.Equal(new CompoundNode(SCHET_ITEM_FAKT.siaIsMek), new ConstantValue(false))
						.And(BinaryCondition.NotEqual(new CompoundNode(SCHET_ITEM_FAKT.silPlanCutItem), new ConstantValue(null)));
					var select4 = new RaldaVia.Expressions.Select("IES.SCHET_ITEM_FAKT", wheres_.And(cutCondition));
					select4.Attributes = new RaldaVia.DataModels.Expressions.LogicalOperation.OrLogicalNode(SCHET_ITEM_FAKT.siaValue);
					planColumn.CutFactIndex = attrList_.Count;
					attrList_.Add(this.CreateLexem(select4));

					var notCutCondition = BinaryCondition.Equal(new CompoundNode(SCHET_ITEM_FAKT.siaIsMek), new ConstantValue(false))
						.And(BinaryCondition.Equal(new CompoundNode(SCHET_ITEM_FAKT.silPlanCutItem), new ConstantValue(null)));
					var select5 = new RaldaVia.Expressions.Select("IES.SCHET_ITEM_FAKT", wheres_.And(notCutCondition));
					select5.Attributes = new RaldaVia.DataModels.Expressions.LogicalOperation.OrLogicalNode(SCHET_ITEM_FAKT.siaValue);
					planColumn.NotCutFactIndex = attrList_.Count;
					attrList_.Add(this.CreateLexem(select5));
				}

				var resultingPlanFactList = new PlanFactList();
				resultingPlanFactList.OutputReportColumns(resultPlanColumns);
				resultingPlanFactList.OutputAllColumns(allPlanColumns);

				// The outer query joins from the plan classification dataset with no filter;
				// GroupBy stays null when no group-by ids were given.
				RaldaVia.Expressions.Select select = new RaldaVia.Expressions.Select();
				select.SetJoin("IES.PLAN_CLASSIFICATION");
				((ExtendedQuery)select).Where = null;
				select.Attributes = attrList_;
				select.GroupBy = attrList_Load;
				resultingPlanFactList.AddRange(select.GetDataArrays());
				output.AddOutput(process, resultingPlanFactList);
			}
		}
	}
}
