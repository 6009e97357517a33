/*
 * Builds the plan-cut preview: one query over IES.PLAN_CLASSIFICATION whose select list grows
 * column by column, with each column's position stored on a PlanColumn so the result rows can be
 * read back. Visible plan sections come first, then numeric fact measures, then plan minus rest
 * and rest for each position, then five filtered sums from the agreed plan and fact tables.
 * Without a GroupByParameter values are read raw; with one, value columns are wrapped in Sum and
 * the chosen sections form the GROUP BY. The period filter comes from the FACT_CALC_SETTING looked
 * up by FactCalcItemIdParameter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GEst.Common;
using GEst.Expression;
using IXRARIX.Entities;
using IXRARIX.Entities.PlanFact;
using IXRARIX.Processes.PlanFact;
using RaldaVia.Common;

namespace PlanCutPreview
{
    public class PlanCutPreviewProcess : ValidationCore.ProcessBase
	{
		/// <summary>
		/// Appends an entry named PlanCutPreviewProcess to the base list, the same name Execute
		/// checks before doing any work.
		/// </summary>
		public override List<ActionDescriptor> GetProcessEntries()
		{
			List<ActionDescriptor> result = base.GetProcessEntries();
				result.Add(new ActionDescriptor("PlanCutPreviewProcess", null));
				return result;
		}


		/// <summary>
		/// Преобразует выражение, получив результат которого данные необходимо сгруппировать по периоду, как выражение
		/// группирующее данные по годам
		/// </summary>
        Lexem GetYearExpression(Lexem lexem)
        {
        	// Only builds a Mul node of the given lexem and the constant 0.1; nothing is evaluated
        	// here.
        	return new Mul(lexem
	           								               , new ConstantValue(0.1M)
	           								              )
	                   ;
        }		

		public override void Execute(Process process, ProcessOutput dataset)
		{
			// Any other process name falls through and produces no output.
			if(process.Name == "PlanCutPreviewProcess")
			{
				string[] groupBy = (String[])process.GetParameter("GroupByParameter");
				Guid factCalcItemId = (Guid)process.GetParameter("FactCalcItemIdParameter");
				FACT_CALC_SETTING factCalcSetting = FactCalcSettingHolder.CurrentHolder.GetSetting(factCalcItemId);

				// Only a null parameter turns grouping off; an empty array keeps grouping on but
				// lets no section pass the Contains test.
				bool useGroupBy = groupBy != null;

				List<PlanColumn> sections = new List<PlanColumn>();
				List<PlanColumn> geometrySections = new List<PlanColumn>();

				SortOrder planSectionSelectAttr = new SortOrder();
				SortOrder planSectionGroupByAttr = useGroupBy ? new SortOrder() : null ;

				//формируем фильтр, который должен отбирать записи, на основе которых сформированы отдельные запис в вывод
				//действует он на записи, согласованных плановых факт-показателей
				ConditionGroup filter = new ConditionGroup();

				//обход разделов реализуем через классификации плана
				foreach(MemberDescriptor section in EntityTypes.Get("IES.PLAN_CLASSIFICATION").GetMembers())
				{
					// ColumnIndex is the select count at this moment, before any column for this
					// section is added.
					PlanSection value = new PlanSection
					{
						Key = section.Key,
						Name = section.Name,
						ColumnIndex = planSectionSelectAttr.Count,
						Type = "PlanSection"
					};

					// Every visible dimension goes into geometrySections, but only sections
					// passing the group-by test get a select column and a filter condition.
					if(section.IsDimension && !section.IsHidden)
					{
						geometrySections.Add(value);
						if(!useGroupBy || groupBy.Contains(section.Key))
						{
							sections.Add(value);
							Path sectionPath = new Path(new PathSegment[] { new Link(section.Key), CalcContext.Entity });
							planSectionSelectAttr.Add(sectionPath);
							if(useGroupBy)
							{
								// Both the path through the section's entity and the bare link are
								// grouped, so the section path selected here stays valid under
								// aggregation.
								planSectionGroupByAttr.Add(sectionPath);
								planSectionGroupByAttr.Add(new Link(section.Key));
							}
							Link sectionLink = new Link(section.Key);
							Path parentPath = new Path(new Link(section.Key))
							{
								ParentLevel = 1
							};
							// Each condition equates the section link with the same link at
							// ParentLevel 1; this combined filter is later joined into every
							// subquery of the position loop.
							filter.Add(FieldCondition.Equal(sectionLink, parentPath));
						}
					}
				}

				//вычисляем факт-показатели, значения которых необходимо вывести
				foreach(MemberDescriptor fact in EntityTypes.Get("IES.ITEM_FACT").GetMembers())
				{
					// Only numeric measures become PlanPosition columns.
					if(fact.IsMeasure && fact.DataType == DataType.Numeric)
					{
						PlanPosition val = new PlanPosition
						{
							Key = fact.Key,
							Name = fact.Name,
							ItemFactColumnIndex = planSectionSelectAttr.Count,
							Type = "PlanPosition",
						};
						sections.Add(val);
						geometrySections.Add(val);

						Lexem itemFactPath = ToLexem(new Path(new PathSegment[] { PLAN_CLASSIFICATION.silItemFact, new Link(fact.Key) }));

						PathSegment filterExpression;

						if(!useGroupBy)
						{
							filterExpression = itemFactPath;
						}
						else
						{
							filterExpression= new Sum(itemFactPath);
						}
						// Each fact column lands at the index saved in ItemFactColumnIndex just
						// above.
						planSectionSelectAttr.Add(filterExpression);
					}
				}

				//для каждой позиции плана выводим значение позиции за вычетом остатка и сам остаток
				foreach(PlanPosition val in sections.OfType<PlanPosition>())
				{
					// Indices depend on add order; with two selected sections (0, 1) and one fact
					// (2), this position gets PlanColumnIndex 3 and RestColumnIndex 4.
					val.PlanColumnIndex = planSectionSelectAttr.Count;
					Lexem planItemIdExpression = ToLexem(new Path(new PathSegment[] { PLAN_CLASSIFICATION.silItemPlan, new Link(val.idPlanItem) }));
					Lexem restExpression = ToLexem(new Path(new PathSegment[] { PLAN_CLASSIFICATION.silItemPlan, new Link(val.idPlanItem + "Rest") }));
					// The subtraction builds an expression node: plan value of the item minus its
					// "Rest" attribute.
					Lexem firstSource = planItemIdExpression - restExpression;

					PathSegment firstColumn;
					if(!useGroupBy)
					{
						firstColumn = firstSource;
					}
					else
					{
						firstColumn = new Sum(firstSource);
					}
					planSectionSelectAttr.Add(firstColumn);

					// Read after the first column is added, so the rest column always sits right
					// after the plan-minus-rest column.
					val.RestColumnIndex = planSectionSelectAttr.Count;
					PathSegment restColumn;
					if(!useGroupBy)
					{
						restColumn = restExpression;
					}
					else
					{
						restColumn = new Sum(restExpression);
					}
					planSectionSelectAttr.Add(restColumn);
				}

				//1. фильтруем запись согласованного плана по году записи метода раскроя
				ConditionGroup planModificationFilter = new ConditionGroup();
				planModificationFilter.Add(FieldCondition.Equal(ITEM_PLAN_MODIFICATION.siaPeriodYear
									                                            , new ConstantValue(factCalcSetting.PeriodDate.Year)
									                                            ));
				// Period numbers below 13 are months; larger ones are quarters, so period 14
				// filters on quarter 2.
				if(Convert.ToInt32(factCalcSetting.PeriodNumber)<13)
				{
					//2. номер периода до 12 включительно задает месяц
					planModificationFilter.Add(FieldCondition.Equal(ITEM_PLAN_MODIFICATION.sichPlanMonth
									                                            , new ConstantValue(Convert.ToInt32(factCalcSetting.PeriodNumber))
									                                            ));
				}
				else
				{
					//2. номер периода больше 12 задает квартал, номер квартала получаем вычитанием 12
					planModificationFilter.Add(FieldCondition.Equal(ITEM_PLAN_MODIFICATION.sichPlanQuarter
									                                            , new ConstantValue(Convert.ToInt32(factCalcSetting.PeriodNumber)-12)
									                                            ));
				}

				// Only level 1 plan sections take part in the position match below.
				IEnumerable<PLAN_SECTION> selectSections= EntityCache.PlanSections.GetValues().Where(param=> Convert.ToInt32(param.Level) == 1);

				foreach(PlanPosition val in sections.OfType<PlanPosition>())
				{
					//вычисляем отдельно фильтр согласованного плана. его необходимо модифицировать для отдельного атрибута согласованного плана
					ConditionGroup itemModificationFilter = planModificationFilter & filter;
					// The Or group means a record qualifies when the position's plan item matches
					// the linked field in any one of the level 1 sections.
					ConditionGroup sectionConditions = new ConditionGroup(ComparisonKind.Or);

					foreach(PLAN_SECTION planSection in selectSections)
					{
						//обходим атрибуты раздела, на которые ссылается показатель
						// и задаем в фильтре, что атрибут должен совпадать с позицией плана
						LinkAttributeKey key= planSection.Classification.Setting.GetLinkAttributeKey();
						// The path goes from the section's classification through its link
						// attribute to the setting's field name, compared with the position's
						// idPlanItem.
						sectionConditions.Add(FieldCondition.Equal(new Path(new PathSegment[] { new Link(planSection.ClassificationId.ToString()), new Link(key.LinkName), CLASSIFICATION_SETTING.siaFieldName })
								                                           , new ConstantValue(val.idPlanItem)
								                                          ));
					}
					itemModificationFilter.Add(sectionConditions);

					//запись согласованного плана
					QueryRequest itemModification = new QueryRequest("IES.ITEM_PLAN_MODIFICATION", itemModificationFilter)
					{
						Select = new Sum(ITEM_PLAN_MODIFICATION.siaValue),
					};
					// Continuing the example above, these five subquery columns take indices 5 to
					// 9 in the order modification, fact, cut-operation, cut-linked and own.
					val.ModificationColumnIndex = planSectionSelectAttr.Count;
					planSectionSelectAttr.Add(ToLexem(itemModification));

					//запись согласованного факт-показателя
					QueryRequest schetItemFact= new QueryRequest("IES.SCHET_ITEM_FAKT", itemModificationFilter)
					{
						Select = new Sum(SCHET_ITEM_FAKT.siaValue),
					};
					val.SchetFactColumnIndex = planSectionSelectAttr.Count;
					planSectionSelectAttr.Add(ToLexem(schetItemFact));

					//записи факт-показателя, созданные операцией раскроя
					FieldCondition isMekCondition = FieldCondition.Equal(new Link(SCHET_ITEM_FAKT.siaIsMek), new ConstantValue(true));
					QueryRequest schetItemFactMek= new QueryRequest("IES.SCHET_ITEM_FAKT", itemModificationFilter & isMekCondition)
					{
						Select = new Sum(SCHET_ITEM_FAKT.siaValue),
					};
					val.MekColumnIndex = planSectionSelectAttr.Count;
					planSectionSelectAttr.Add(ToLexem(schetItemFactMek));

					//записи факт-показателя, привязанные к позиции раскроя
					ConditionGroup planCutFilter = FieldCondition.Equal(new Link(SCHET_ITEM_FAKT.siaIsMek), new ConstantValue(false))
					                               & FieldCondition.NotEqual(new Link(SCHET_ITEM_FAKT.silPlanCutItem), new ConstantValue(null));
					QueryRequest schetItemFactPlanCut= new QueryRequest("IES.SCHET_ITEM_FAKT", itemModificationFilter & planCutFilter)
					{
						Select = new Sum(SCHET_ITEM_FAKT.siaValue),
					};
					val.CutColumnIndex = planSectionSelectAttr.Count;
					planSectionSelectAttr.Add(ToLexem(schetItemFactPlanCut));

					//записи факт-показателя без позиции раскроя
					ConditionGroup ownFilter = FieldCondition.Equal(new Link(SCHET_ITEM_FAKT.siaIsMek), new ConstantValue(false))
					                           & FieldCondition.Equal(new Link(SCHET_ITEM_FAKT.silPlanCutItem), new ConstantValue(null));
					QueryRequest schetItemFactOwn= new QueryRequest("IES.SCHET_ITEM_FAKT", itemModificationFilter & ownFilter)
					{
						Select = new Sum(SCHET_ITEM_FAKT.siaValue),
					};
					val.OwnColumnIndex = planSectionSelectAttr.Count;
					planSectionSelectAttr.Add(ToLexem(schetItemFactOwn));
				}

				//записи для подтаблиц разборки наполняем в структуре
				PlanFactList columsList =new PlanFactList
				{
					Columns = sections,
					AllColumns = geometrySections
				};

				// Condition is null, so rows are limited only by GroupBy and the conditions inside
				// the select expressions.
				QueryRequest planSections = new QueryRequest
				{
					EntityName = "IES.PLAN_CLASSIFICATION",
					Condition = null,
					Select = planSectionSelectAttr,
					GroupBy = planSectionGroupByAttr
				};

				// The query runs here; every column index stored above must match its position in
				// planSectionSelectAttr for the rows to be read correctly.
				columsList.AddRange(planSections.GetRows());

				// The filled list is passed to the output together with the process that produced
				// it.
				dataset.AddPlanFactList(process, columsList);
			}
		}
	}
}
