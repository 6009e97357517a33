/*
 * Calculates plan-fact records for billed cases and then links them to planning sections. It also
 * runs a follow-up grouping step that prepares classification scripts. Each of the two process
 * types first re-runs itself under an exclusive lock through TryAcquireLock. ExecuteProcess for
 * CreateSchetItemFactsMass matches cases against section cells in parallel pages and stores the
 * new facts, warnings and errors as process attributes. FinalizeProcess reads those attributes to
 * drop old facts, insert new ones and apply late values. ReportCompletion then reports the totals
 * and starts GroupAndConnectPlanFactProcess for the same year and period, which builds script
 * settings that its own FinalizeProcess executes.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;

using RaldaVia.Common;
using RaldaVia.Common.Logging;
using RaldaVia.Entities;
using RaldaVia.Expressions;
using RaldaVia.Server;
using RaldaVia.Tools;

using GEst.Expression;

using IXRARIX.Entities;
using IXRARIX.Processes.PlanFact;

using Process = RaldaVia.Common.Process;

namespace PlanFactCalculation
{
	/// <summary>
	/// Расчёт факта по случаям и связывание записей факта с разделами планирования.
	/// </summary>
	internal partial class SchetItemFactProcess : HolderServiceBase
	{
		/// <summary>
		/// Конструктор.
		/// </summary>
		public SchetItemFactProcess()
		{
			// Initialize runs before the static Instance is assigned, so Instance only ever refers
			// to an initialized object.
			Initialize("");
			Instance = this;
		}

		/// <summary>
		/// Перечень холдеров, необходимых для работы процессов.
		/// </summary>
		public override IList<ProcessDependency> GetRequiredHolders()
		{
			// Both added holders are read through their CurrentHolder later in this class, so they
			// must be available before either process runs.
			var cacheTypes = base.GetRequiredHolders();
			cacheTypes.Add(new ProcessDependency("IES", "PlanSectionHolder"));
			cacheTypes.Add(new ProcessDependency("IES", "FactCalcSettingHolder"));
			return cacheTypes;
		}

		/// <summary>
		/// Перечень типов процессов, относящихся к данному пакету.
		/// </summary>
		public override List<ActionDescriptor> GetRequiredProcesses()
		{
			// CreateSchetItemFactsMass is bound to the fact calculation setting entity, whose
			// record becomes the process's SelfHolder. GroupAndConnectPlanFactProcess has no
			// entity and receives the year as its holder instead.
			var declaredTypes = base.GetRequiredProcesses();
			declaredTypes.Add(new ActionDescriptor("CreateSchetItemFactsMass", "IES.FACT_CALC_SETTING"));
			declaredTypes.Add(new ActionDescriptor("GroupAndConnectPlanFactProcess", null));
			return declaredTypes;
		}

		/// <summary>
		/// Dispatches on the process type name and passes other types to the base class. The cancel
		/// scope's token is what stops the parallel page loop below.
		/// </summary>
		public override void ExecuteProcess(Process process, ProcessOutput output)
		{
			using (var cancelScope = new ProcessCancelScope(process))
			{
				var type = process.GetTypeName();
				// Расчет или перерасчет факта
				if (type.EqualsIgnoreCase("CreateSchetItemFactsMass"))
				{
					Section_SetBackground(process, true);
					Section_SetProgressVisible(process, true);
					Section_SetModal(process, false);
					Section_SetPercent(process, 0, "Ожидание завершения выполнения другого процесса");
					// A true result means the process has already run in full in a locked copy, so
					// this outer call stops. In the locked copy the call returns false and its
					// problems list is the only output.
					if (TryAcquireLock(process, output, out List<string> problems))
						return;

					FACT_CALC_SETTING fcs = (FACT_CALC_SETTING)process.SelfHolder();
					// The setting is re-read from FactCalcSettingHolder by ID, so calculation uses
					// the holder's copy rather than the one passed with the process.
					fcs = FactCalcSettingHolder.CurrentHolder.Find(fcs.ID.ToString());

					Process_SetResult(process, fcs);

					// Errors start with the lock problems and are filled from many threads, hence
					// the concurrent bag. Any entry here disables the whole calculation and,
					// later, saving.
					ConcurrentBag<string> errors = new ConcurrentBag<string>(problems);
					var recalcInfo = new PropValue { Value = (string)process.GetParameter("ProcessFactRecalcInfo") };
					// Each row returned for the setting's object query adds its PlanID as an
					// error, so a single such row blocks the calculation.
					foreach (var row in ResolvePartyQuery(fcs.CreateObjectQuery(recalcInfo), null, false))
					{
						errors.Add(row.PlanID);
					}

					if (errors.Count == 0)
					{
						var prepareParameters = new Hashtable();
						prepareParameters.Add("setting", fcs.ID.ToString());
						// The preparation stored procedure is queued as a pre-process with the
						// setting ID. It is only queued when no errors were found.
						process.AddPreProcess(ProcessFactory.CreateStoredProcedureProcess("sp_FactCalcPrepare", prepareParameters));

						bool? closeSetting = process.GetParameter("CLOSE_SETTING") as bool?;
						if (closeSetting.GetValueOrDefault())
						{
							fcs.IS_CLOSED.Value = true;
							process.AddPreProcess(fcs.CreateUpdateProcess());
						}

						int processedCases = 0;
						int warningCount = 0;
						bool hasLateValues = false;
						bool? recreateParameter = process.GetParameter("RECREATE") as bool?;
						// An explicit RECREATE parameter overrides the setting's own flag.
						// FinalizeProcess resolves the flag the same way, so the two stay
						// consistent.
						bool recreate = recreateParameter ?? fcs.RECREATE.Value;
						DateTime now = Utility.CurrentDATETIME;
						var insertItems = new ConcurrentBag<SCHET_ITEM_FAKT>();
						ConditionGroup filter = fcs.CreateCaseFilter(PlanSectionHolder.CurrentHolder.GetSectionFilter());

						var schetsAttribute = process.GetParameter("SCHET_IDS") as List<Guid>;
						// An optional list of bill IDs narrows the cases to those whose record
						// belongs to one of these bills.
						if (schetsAttribute != null && schetsAttribute.Count > 0)
						{
							filter.Add(new FieldCondition(
								new Path(new PathSegment[] { SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet }),
								new ConstantValue(schetsAttribute.ToArray()),
								ConditionOperator.In));
						}
						if (!fcs.CONDITION.IsNullOrEmpty())
						{
							filter.Add(QueryParser.Parse(fcs.CONDITION.ToString()));
						}

						if (!recreate)
						{
							// When not recreating, the existing filter is wrapped in a new group.
							// The exclusion subquery is then added beside the whole original
							// filter rather than inside it.
							var outerFilter = new ConditionGroup();
							outerFilter.Add(filter);
							filter = outerFilter;

							// Исключаются случаи, по которым уже рассчитан полный факт
							var item_fakt_expr = new ConditionGroup();
							item_fakt_expr.Add(new FieldCondition(new Path(SCHET_ITEM_FAKT.siaCalcDate), new ConstantValue(now), ConditionOperator.LessOrEqual));
							item_fakt_expr.Add(new FieldCondition(new Path(SCHET_ITEM_FAKT.siaIsFull), new ConstantValue(true)));
							var existingFacts = new FrzlMessageQuery("IES.SCHET_ITEM_FAKT", new Path(SCHET_SLUCH.sicSchetItemFakts), item_fakt_expr);
							// Negating the subquery keeps only cases that have no full fact
							// calculated at or before now.
							existingFacts.IsNegated = true;
							filter.Add(existingFacts);
						}

						Section_SetPercent(process, 0, "Запрос случаев...");
						var casesQuery = new QueryRequest("IES.SCHET_SLUCH", filter);
						// A single aggregate row gives the case count plus the earliest DATE_1 and
						// the latest DATE_2. These dates bound which section settings are loaded.
						casesQuery.Select = new SortOrder(new PathSegment[]
						{
							new CountAggregate(),
							new MinAggregate(SCHET_SLUCH.siaDATE_1),
							new MaxAggregate(SCHET_SLUCH.siaDATE_2)
						});
						casesQuery.IsolationLevel = IsolationLevel.Snapshot;
						var summary = casesQuery.ExecuteTable();
						int totalCount = (int)summary[0, 0];
						// With no matching cases the method returns before FACT_ERRORS is set, and
						// FinalizeProcess then treats the missing attribute as an empty error bag.
						if (totalCount == 0)
							return;

						int pageSize = this.GetSettingValue("FactCalculationPageCount", 10000);
						// Adds one extra page to cover the remainder. For example, 25000 cases
						// with a page size of 10000 give 3 pages, and 20000 cases also give 3,
						// with the last page returning no rows.
						int pageCount = totalCount / pageSize + 1;
						DateTime? date = summary[0, 1] as DateTime?;
						// A null minimum or maximum date falls back to the current time.
						DateTime dateFrom = date ?? now;
						date = summary[0, 2] as DateTime?;
						DateTime dateTo = date ?? now;

						var plansections = PlanSectionHolder.CurrentHolder.PlanSections();
						ColumnSet sectionColumns;
						// Calculation mode loads every section. sectionColumns collects the fields
						// the cell conditions need, which are then added to each page query.
						var planGroups = PrepareSections(dateFrom, dateTo, SectionLoadMode.Calculation, plansections, out sectionColumns);
						// The stopwatch is present because this code runs in the locked copy
						// created by TryAcquireLock.
						var timer = (System.Diagnostics.Stopwatch)process.GetAttribute("LOCKED_STOPWATCH");

						Section_SetPercent(process, 20, "Анализ случаев...");
						CancellationToken cancelToken = cancelScope.Token;
						var options = new ParallelOptions();
						options.CancellationToken = cancelToken;
						// Pages run concurrently and share errors, insertItems and the counters.
						// The counters are only changed through Interlocked.
						Parallel.For(0, pageCount, options, page =>
						{
							try
							{
								var pageQuery = new EntityQuery("IES.SCHET_SLUCH", filter);
								pageQuery.PageSize = pageSize;
								// Pages are ordered by SchetSluchID, so Skip and PageSize give
								// fixed slices of the same filtered set.
								pageQuery.Skip = page * pageSize;
								pageQuery.ReadOnly = true;
								pageQuery.IsolationLevel = IsolationLevel.Snapshot;

								var columns = new ColumnSet();
								columns.Add(SCHET_SLUCH.sicSchetItemFakts);
								columns.Add(SCHET_SLUCH.siaIDCASE);
								columns.Add(SCHET_SLUCH.sichOPLATA);
								columns.Add(new Path(new PathSegment[] { SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet, SCHET.sichMONTH }));
								columns.Add(new Path(new PathSegment[] { SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet, SCHET.silReestrCloseInfo }));
								columns.AddRange(sectionColumns);
								pageQuery.SetColumns(columns);
								pageQuery.AddOrder(SCHET_SLUCH.siaSchetSluchID);

								// Blocks the worker until its page is loaded, with cancellation
								// passed to the query.
								var cases = pageQuery.ExecuteAsync(cancelToken).Result;
								var importContext = new ImportContext();
								foreach (SCHET_SLUCH schetSluch in cases)
								{
									cancelToken.ThrowIfCancellationRequested();
									ProcessedCases.Register(CaseKey.From(schetSluch.IDCASE));

									// Only cases whose bill has register close info produce facts.
									// Other cases are still counted as processed.
									if (schetSluch.SCHET_ZAP.SCHET.REESTR_CLOSE_INFO != null)
									{
										var matched = new Dictionary<NameRef, List<ClassificationCeil>>();
										foreach (NameRef sectionKey in planGroups.Keys)
										{
											cancelToken.ThrowIfCancellationRequested();
											bool hasMultiple = false;
											var sectionCeils = new List<ClassificationCeil>();
											List<ClassificationCeil> ceils = planGroups[sectionKey];
											// Cells are tried in the priority order set in
											// PrepareSections. A matching cell that is neither
											// late-value nor multiple ends the search for this
											// section. After any multiple cell matches, only
											// further multiple cells are considered.
											foreach (ClassificationCeil ceil in ceils)
											{
												cancelToken.ThrowIfCancellationRequested();
												if (!hasMultiple || ceil.IsMultiple)
												{
													var arguments = new SortOrder(ceil.Arguments);
													arguments.Insert(0, ceil.Condition);
													if ((bool)ExpressionEvaluator.Evaluate(new CallExpression(arguments), schetSluch, null))
													{
														sectionCeils.Add(ceil);
														if (!ceil.IsLateValue && !ceil.IsMultiple)
															break;
														hasMultiple |= ceil.IsMultiple;
													}
												}
											}
											// A section with no cells defaults to skipping. A
											// section that matched nothing is kept with an empty
											// list only when its first cell says not to skip
											// empty.
											bool skipEmpty = ceils.FirstOrDefault()?.SkipEmpty ?? true;
											if (sectionCeils.Count > 0 || !skipEmpty)
												matched.Add(sectionKey, sectionCeils);
										}

										// A case is full only when every loaded section appears in
										// matched; otherwise it counts as one warning.
										bool isFull = planGroups.Count == matched.Count;
										if (!isFull)
											Interlocked.Increment(ref warningCount);

										var facts = new LinkedList<SCHET_ITEM_FAKT>();
										foreach (KeyValuePair<NameRef, List<ClassificationCeil>> section in matched)
										{
											cancelToken.ThrowIfCancellationRequested();
											// The first section with matches creates one fact per
											// matched cell. Later sections then extend these
											// facts.
											if (facts.Count == 0)
											{
												foreach (ClassificationCeil ceil in section.Value)
												{
													cancelToken.ThrowIfCancellationRequested();
													SCHET_ITEM_FAKT fact = ceil.CreateFact(fcs.YEAR.Value, schetSluch, ceil.IsMultiple, importContext);
													fact.SetFieldValue(section.Key, importContext.Resolve(ceil.Reference.GetEntityName(), ceil.Reference.GetKey()));
													fact.IS_FULL.Value = isFull;
													facts.AddLast(fact);
												}
												continue;
											}

											int existingCount = facts.Count;
											for (int index = 0; index < section.Value.Count; index++)
											{
												cancelToken.ThrowIfCancellationRequested();
												ClassificationCeil ceil = section.Value[index];
												// The first cell of a later section is written into
												// every existing fact. Each further cell clones the
												// facts that existed before this section, which
												// multiplies the list. For example, 2 cells in
												// section A and 3 cells in section B give 2 facts
												// and then 6.
												if (index == 0)
												{
													foreach (SCHET_ITEM_FAKT fact in facts)
													{
														cancelToken.ThrowIfCancellationRequested();
														fact.SetFieldValue(section.Key, importContext.Resolve(ceil.Reference.GetEntityName(), ceil.Reference.GetKey()));
														ceil.FillFact(fact, schetSluch);
													}
													continue;
												}

												int position = 0;
												// Only the first existingCount nodes are copied, so
												// clones appended during this section are not cloned
												// again.
												for (LinkedListNode<SCHET_ITEM_FAKT> node = facts.First; node != null && position < existingCount; node = node.Next, position++)
												{
													cancelToken.ThrowIfCancellationRequested();
													SCHET_ITEM_FAKT source = node.Value;
													SCHET_ITEM_FAKT copy = ceil.CreateFact(fcs.YEAR.Value, schetSluch, ceil.IsMultiple, importContext);
													foreach (NameRef key in planGroups.Keys)
													{
														if (section.Key.Equals(key))
														{
															copy.SetFieldValue(key, importContext.Resolve(ceil.Reference.GetEntityName(), ceil.Reference.GetKey()));
														}
														else
														{
															// Every other section's value is copied from the
															// source fact, so clones do not share CalcContext
															// objects. Sections not yet filled stay null.
															var value = (CalcContext)source.GetFieldValue(key);
															copy.SetFieldValue(key, value == null ? null : EntityConverter.Copy<CalcContext>(value, null));
														}
													}
													copy.IS_FULL.Value = isFull;
													facts.AddLast(copy);
												}
											}
										}

										foreach (SCHET_ITEM_FAKT fact in facts)
										{
											cancelToken.ThrowIfCancellationRequested();
											insertItems.Add(fact);
											if (fact.LATE_VALUE_CALCULATION.Value) hasLateValues = true;
										}
									}

									Interlocked.Increment(ref processedCases);
									// Maps case progress onto 20–60 percent. For example, 500 of
									// 1000 cases gives 20 + 500*40/1000 = 40.
									Section_SetPercent(process, 20 + processedCases * 40 / totalCount,
										DetailedProcessCounter("Анализ случаев", warningCount, errors.Count, timer.GetTimedValue()));
								}
							}
							catch (Exception e)
							{
								errors.Add(e.ToString());
							}
						});

						Section_SetPercent(process, 60, DetailedProcessCounter("Сохранение результатов", warningCount, errors.Count, timer.GetTimedValue()));
						process.SetAttribute("FACT_WARNINGS", warningCount);
						if (insertItems.Count > 0)
						{
							Section_Lock(process, true);
							// Facts are only handed over as an attribute here; FinalizeProcess
							// inserts them.
							process.SetAttribute("INSERT_FACT_ITEMS", insertItems);
						}
						if (hasLateValues)
						{
							// Only sections that have at least one late-value cell are passed on
							// for the late-value pass.
							var lateValues = planGroups
								.Where(_ => _.Value.Any(ceil => ceil.IsLateValue))
								.ToDictionary(_ => _.Key, _ => _.Value);
							process.SetAttribute("LATE_VALUE_CALCULATION", lateValues);
						}
					}
					process.SetAttribute("FACT_ERRORS", errors);
				}
				// Связывание одинковых случаев
				else if (type.EqualsIgnoreCase("GroupAndConnectPlanFactProcess"))
				{
					// The grouping process uses the same locking scheme, and any problem in the
					// locked copy stops it.
					if (TryAcquireLock(process, output, out List<string> problems))
						return;
					if (problems.Count > 0) return;
					Section_Lock(process, true);
					var plansections = PlanSectionHolder.CurrentHolder.PlanSections();

					var expr = new ConditionGroup();
					// Selects facts not yet linked to an item fact, with each plan-section field
					// compared against null using the flag argument set to true.
					expr.Add(new FieldCondition(SCHET_ITEM_FAKT.sipItemFact, new ConstantValue(null)));
					foreach (var plan_section in plansections)
					{
						expr.Add(new FieldCondition(new NameRef(plan_section.FIELD_NAME.ToString()), new ConstantValue(null), true));
					}

					var dataQuery = new QueryRequest("IES.SCHET_ITEM_FAKT", expr);
					dataQuery.Select = new SortOrder(new PathSegment[]
					{
						new MinAggregate(new Path(new PathSegment[] { SCHET_ITEM_FAKT.sipSchetSluch, SCHET_SLUCH.siaDATE_1 })),
						new MaxAggregate(new Path(new PathSegment[] { SCHET_ITEM_FAKT.sipSchetSluch, SCHET_SLUCH.siaDATE_2 }))
					});
					dataQuery.IsolationLevel = IsolationLevel.Snapshot;
					var dt = dataQuery.ExecuteTable();

					// An empty result table ends the process before any script settings are
					// stored.
					if (dt.Count == 0) return;

					DateTime dataPeriod = Utility.CurrentDATETIME;
					DateTime? date = dt[0, 0] as DateTime?;
					DateTime minDate = date ?? dataPeriod;
					date = dt[0, 1] as DateTime?;
					DateTime maxDate = date ?? dataPeriod;

					// Grouping mode loads only sections whose SORT is 1, within the date range of
					// the selected facts.
					var planGroups = PrepareSections(minDate, maxDate, SectionLoadMode.Grouping, plansections, out ColumnSet columns);

					// The holder here is the year passed by ReportCompletion. Month and quarter
					// default to 0 when missing.
					int year = (int)process.SelfHolder();
					int? parameter = process.GetParameter("MonthParameter") as int?;
					int month = parameter.GetValueOrDefault();
					parameter = process.GetParameter("QuarterParameter") as int?;
					int quarter = parameter.GetValueOrDefault();

					// Script settings are built only for the MSSQL2000 DBMS name; any other name
					// reaches the exception below.
					if (DatabaseInfo.GetDbmsName().EqualsIgnoreCase("MSSQL2000"))
					{
						bool? needValuesUpdate = process.GetParameter("NeedValuesUpdate") as bool?;
						bool needUpdate = needValuesUpdate.GetValueOrDefault();
						parameter = process.GetParameter("InclusivePeriod") as int?;
						// With no InclusivePeriod parameter, the month period is used.
						int inclusivePeriod = parameter ?? (int)InclusivePeriod.Month;
						process.SetAttribute("CLASSIFICATION_SCRIPTS_GENERATOR",
							new ScriptGeneratorSettings(plansections, year, month, quarter, (InclusivePeriod)inclusivePeriod, needUpdate, planGroups));
						return;
					}
					throw new NotImplementedException();
				}
				else
					base.ExecuteProcess(process, output);
			}
		}

		public override void FinalizeProcess(Process process, ProcessOutput output)
		{
			var type = process.GetTypeName();
			// Расчет или пересчет факта
			if (type.EqualsIgnoreCase("CreateSchetItemFactsMass"))
			{
				// A missing attribute is treated as no errors. Any error skips dropping, inserting
				// and late values together.
				var errors = process.GetAttribute("FACT_ERRORS") as ConcurrentBag<string> ?? new ConcurrentBag<string>();
				if (errors.Count > 0)
				{
					return;
				}
				FACT_CALC_SETTING fcs = (FACT_CALC_SETTING)process.SelfHolder();

				bool? recreate = process.GetParameter("RECREATE") as bool?;
				if (recreate ?? fcs.RECREATE.Value)
				{
					var dropParameters = new Hashtable();
					dropParameters["year"] = fcs.YEAR.Value;
					// PERIOD values 1–12 are months and higher values are quarters offset by 12.
					// For example, 14 gives quarter 2 and month 0.
					if (fcs.PERIOD.Value < 13)
					{
						dropParameters["quarter"] = 0;
						dropParameters["month"] = fcs.PERIOD.Value;
					}
					else
					{
						dropParameters["quarter"] = fcs.PERIOD.Value - 12;
						dropParameters["month"] = 0;
					}
					var schetIds = process.GetParameter("SCHET_IDS") as List<Guid>;
					if (schetIds != null && schetIds.Count > 0)
					{
						var document = new XmlDocument();
						XmlNode root = document.AppendChild(document.CreateElement("ids"));
						foreach (Guid schetId in schetIds)
						{
							// The bill list is passed to the drop procedure as an XML document of
							// id elements.
							root.AppendChild(document.CreateElement("id")).InnerText = string.Format("{0}", schetId);
						}
						dropParameters["ids"] = document.OuterXml;
					}
					// Old facts are dropped before the new ones are inserted, so recreation
					// replaces them rather than adding duplicates.
					StoredProcedures.Execute("sp_DropSchetItemFacts", dropParameters);
				}

				#region SCHET_ITEM_FAKTs
				var fkts = process.GetAttribute("INSERT_FACT_ITEMS") as ConcurrentBag<SCHET_ITEM_FAKT>;
				if (fkts != null)
				{
					int pos = 0;
					int total = fkts.Count;

					int warning_count = (process.GetAttribute("FACT_WARNINGS") as int?).GetValueOrDefault();
					var locked_stopwatch = (System.Diagnostics.Stopwatch)process.GetAttribute("LOCKED_STOPWATCH");
					foreach (SCHET_ITEM_FAKT fkt in fkts)
					{
						// Each fact is inserted through its own process with history writing
						// disabled.
						var InsertedProcess = fkt.CreateInsertProcess();
						// Отключаем запись истории для SCHET_ITEM_FAKT:
						InsertedProcess.SetParameter("DisableHistoryWriting", true);

						// Запись факта:
						InsertedProcess.SudoControlledOperation();

						// Maps saving progress onto 60–100 percent of the bar.
						Section_SetPercent(process, 60 + (pos++) * 40 / total,
								DetailedProcessCounter("Сохранение записей факта", warning_count, errors.Count, locked_stopwatch.GetTimedValue()));
					}
				}
				#endregion

				#region Поздняя трудоёмкость
				var calcValues = process.GetAttribute("LATE_VALUE_CALCULATION") as Dictionary<NameRef, List<ClassificationCeil>>;
				if (calcValues != null && calcValues.Count > 0)
				{
					var item_fakts_expr = new ConditionGroup();
					item_fakts_expr.Add(new FieldCondition(SCHET_ITEM_FAKT.siaIsFull, new ConstantValue(true)));
					item_fakts_expr.Add(new FieldCondition(SCHET_ITEM_FAKT.siaPeriodYear, new ConstantValue(fcs.YEAR.Value)));
					// Restricts the query to full facts of the setting's year whose case has at
					// least one fact marked for late value calculation.
					item_fakts_expr.Add(new FrzlMessageQuery("IES.SCHET_ITEM_FAKT",
						new Path(new PathSegment[] { SCHET_ITEM_FAKT.sipSchetSluch, SCHET_SLUCH.sicSchetItemFakts }),
						new FieldCondition(SCHET_ITEM_FAKT.siaLateValueCalculation, new ConstantValue(true))));

					var schetsAttribute = process.GetParameter("SCHET_IDS") as List<Guid>;
					if (schetsAttribute != null && schetsAttribute.Count > 0)
					{
						item_fakts_expr.Add(new FieldCondition(
							new Path(new PathSegment[] { SCHET_ITEM_FAKT.sipSchetSluch, SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet }),
							new ConstantValue(schetsAttribute.ToArray()),
							ConditionOperator.In));
					}

					if (fcs.PERIOD.Value < 13)
					{
						item_fakts_expr.Add(new FieldCondition(SCHET_ITEM_FAKT.sichPlanMonth, new ConstantValue(fcs.PERIOD.Value)));
					}
					else
					{
						item_fakts_expr.Add(new FieldCondition(SCHET_ITEM_FAKT.sichPlanQuarter, new ConstantValue(fcs.PERIOD.Value - 12)));
					}

					var lateQuery = new EntityQuery("IES.SCHET_ITEM_FAKT", item_fakts_expr);
					var columns = new ColumnSet();
					// Loads each late section's field and every column used by the late-value
					// cells' expressions, so ApplyLateValue can evaluate them on the loaded fact.
					foreach (NameRef key in calcValues.Keys)
					{
						columns.Add(key);
					}
					foreach (ClassificationCeil ceil in calcValues.Values.SelectMany(_ => _))
					{
						ceil.Expression.CollectColumns(columns);
					}
					lateQuery.SetColumns(columns);

					foreach (SCHET_ITEM_FAKT item_fakt in lateQuery.Execute())
					{
						foreach (NameRef key in calcValues.Keys)
						{
							var keyValue = (CalcContext)item_fakt.GetFieldValue(key);
							// For each section, the cell whose Reference equals the fact's stored
							// reference is chosen. Facts with no value or no matching cell are
							// left unchanged for that section.
							ClassificationCeil ref_item = calcValues[key].FirstOrDefault(_ =>
							{
								ErrorItem? reference = keyValue?.GetReference();
								return reference.HasValue && _.Reference.Equals(reference.Value);
							});
							if (ref_item != null)
								ref_item.ApplyLateValue(item_fakt);
						}
						// Every loaded fact is written back, even when no cell was applied to it.
						item_fakt.CreateUpdateProcess().SudoControlledOperation();
					}
				}
				#endregion
			}
			else if (type.EqualsIgnoreCase("GroupAndConnectPlanFactProcess"))
			{
				// Здесь должны запускаться генератор классификации и обновление значений
				var settings = (ScriptGeneratorSettings)process.GetAttribute("CLASSIFICATION_SCRIPTS_GENERATOR");
				// Uses the settings stored by ExecuteProcess, running the classification script
				// first and then the value update with the same parameters.
				settings.ClassificationScript.Execute(settings.Parameters);
				settings.UpdateValuesScript.Execute(settings.Parameters);
			}
			else
				base.FinalizeProcess(process, output);
		}

		public override void ReportCompletion(Process process, ProcessOutput output)
		{
			using (var cancelScope = new ProcessCancelScope(process))
			{
				if (process.GetTypeName().EqualsIgnoreCase("CreateSchetItemFactsMass"))
				{
					var errors = process.GetAttribute("FACT_ERRORS") as ConcurrentBag<string> ?? new ConcurrentBag<string>();
					int warningCount = (process.GetAttribute("FACT_WARNINGS") as int?).GetValueOrDefault();
					var stopwatch = (System.Diagnostics.Stopwatch)process.GetAttribute("LOCKED_STOPWATCH");
					// Elapsed time is zero when the stopwatch is missing, for example when the
					// outer call returns early.
					string message = DetailedProcessCounter("Операция завершена", warningCount, errors.Count, stopwatch != null ? stopwatch.Elapsed : TimeSpan.Zero);
					// The summary is logged at Error level regardless of the outcome.
					NetMessageStatic.AddMessage(message, ServiceDescriptor.For(GetType()).LogCategory, LogLevel.Error);
					Section_SetPercent(process, 100, message);
					output.Add("WARNINGS", warningCount);
					if (errors.Count > 0)
					{
						output.Add("ERROR_LIST", errors.ToList());
						foreach (string error in errors)
						{
							NetMessageStatic.AddMessage(error, "PlanDictionaryHolder", LogLevel.Error);
						}
					}
					output.Add(process, new Process("GenerateMessageBoxOnClient", new MessageBoxData
					{
						Buttons = MessageBoxButtonSet.Ok,
						Caption = "Расчёт факта",
						Code = ErrorCode.Information,
						Text = message
					}));

					FACT_CALC_SETTING fcs = (FACT_CALC_SETTING)process.SelfHolder();
					// The grouping process gets the year as its holder and either a month or a
					// quarter (PERIOD minus 12), matching what its ExecuteProcess reads.
					var groupProcess = new Process("GroupAndConnectPlanFactProcess", fcs.YEAR.Value);
					if (fcs.PERIOD.Value < 13)
					{
						groupProcess.SetParameter("MonthParameter", fcs.PERIOD.Value);
					}
					else
					{
						groupProcess.SetParameter("QuarterParameter", fcs.PERIOD.Value - 12);
					}
					// Runs without waiting; LogTaskError only logs a faulted result.
					groupProcess.RunAsync(cancelScope.Token).ContinueWith(LogTaskError);
					return;
				}
				base.ReportCompletion(process, output);
			}
		}

		/// <summary>
		/// Попытка взять блокировку и выполнить процесс под ней.
		/// </summary>
		/// <param name="process">Процесс.</param>
		/// <param name="output">Сервисный параметр операции - контейнер для возвращаемых значений.</param>
		/// <param name="problems">Ошибки, связанные с невозможностью выполнения процесса.</param>
		/// <returns><see langword="true"/> - процесс выполнен под блокировкой.</returns>
		public bool TryAcquireLock(Process process, ProcessOutput output, out List<string> problems)
		{
			// The list is created on every path, so callers can always read it.
			problems = new List<string>();
			// A process already marked as locked skips locking and only has the section holder
			// checked. This is the path taken by the copy run below.
			if (!(process.GetAttribute("ALLREADY_LOCKED") as bool?).GetValueOrDefault())
			{
				if (this.AttemtpExclusiveLock())
				{
					var stopwatch = System.Diagnostics.Stopwatch.StartNew();
					try
					{
						// The copy is marked as locked and carries the stopwatch, then runs in
						// full. Its output is written into this call's output.
						var InsertedProcess = new Process(process);
						InsertedProcess.SetAttribute("ALLREADY_LOCKED", true);
						InsertedProcess.SetAttribute("LOCKED_STOPWATCH", stopwatch);
						RaldaVia.Common.ProcessOutput.WriteProcessInfo(output, InsertedProcess.SudoControlledOperation());
						return true;
					}
					finally
					{
						// Locks are released in the finally block, so they are released whether
						// the copy completes or throws.
						stopwatch.Stop();
						process.ReleaseLock(LockKind.Section);
						process.ReleaseLock(LockKind.Client);
						process.ReleaseLock(LockKind.Server);
						this.KeepAlgorithm();
					}
				}
				// Failure to lock is reported as a problem and the method returns false.
				problems.Add("Не удалось взять блокировку на выполнение процесса, попробуйте повторить попытку позднее");
			}

			// An empty section holder is also a problem, checked on every path that returns false.
			if (PlanSectionHolder.CurrentHolder.Count() == 0)
				problems.Add("Отсутствуют настройки разделов планирования или холдер настроек остановлен");

			return false;
		}

		#region Вспомогательные методы

		/// <summary>
		/// Готовит настройки генератора скриптов классификации
		/// </summary>
		/// <param name="dateFrom">Дата с</param>
		/// <param name="d_To">Дата по</param>
		/// <param name="yearParameter">Отчётный год</param>
		/// <param name="moParameter">Отчётный месяц</param>
		/// <param name="quaterParameter">Отчётный квартал</param>
		/// <returns>Настройки генератора скриптов</returns>
		internal static ScriptGeneratorSettings BuildClassificationScripts(DateTime? dateFrom, DateTime? d_To, int yearParameter, int moParameter, int quaterParameter)
		{
			// Missing dates fall back to the current time. The settings always use the month
			// period and no value update.
			var currentDate = Utility.CurrentDATETIME;

			DateTime dateBegin = dateFrom ?? currentDate;
			DateTime dateTo = d_To ?? currentDate;

			var plansections = PlanSectionHolder.CurrentHolder.PlanSections();

			var values = PrepareSections(dateBegin, dateTo, SectionLoadMode.Grouping, plansections, out _);

			return new ScriptGeneratorSettings(plansections, yearParameter, moParameter, quaterParameter, InclusivePeriod.Month, false, values);
		}

		/// <summary>
		/// Подготовить модели разделов к обработке
		/// </summary>
		/// <param name="dateFrom">Дата с</param>
		/// <param name="d_To">Дата по</param>
		/// <param name="mode">Режим загрузки настроек разделов</param>
		/// <param name="plansections">Коллекция разделов</param>
		/// <param name="columns">Колонки, необходимые для вычисления условий разделов</param>
		/// <returns>Настройки классификации по разделам</returns>
		private static Dictionary<NameRef, List<ClassificationCeil>> PrepareSections(
				DateTime dateFrom, DateTime d_To, SectionLoadMode mode,
				IEnumerable<PLAN_SECTION> plansections, out ColumnSet columns)
		{
			columns = new ColumnSet();
			var result = new Dictionary<NameRef, List<ClassificationCeil>>();
			foreach (var plansection in plansections)
			{
				// Calculation mode takes every section; grouping mode takes only sections whose
				// SORT is 1.
				if (mode == SectionLoadMode.Calculation || mode == SectionLoadMode.Grouping && plansection.SORT.Value == 1)
				{
					EntityDescriptor entity = EntityDescriptor.Get(plansection.PLAN_SECTION_TYPE.ENTITY_ID.Value);
					// Cells are queried through the section entity's classification link. The
					// result is keyed by the section's FIELD_NAME, which is the fact field written
					// during calculation.
					var sectionKey = new NameRef(ClassificationLinks.Get(entity.Name).LinkName);

					var resultFields = new ExpressionList();
					if (!plansection.RESULT_FIELDS.IsNullOrEmpty())
						resultFields = QueryParser.ParseList(plansection.RESULT_FIELDS.ToString());

					var expr = new ConditionGroup();
					PathSegment orderIFExpr = null;
					if (!plansection.CHECK_CONSISTENCY.IsNullOrEmpty())
					{
						// The consistency expression is parsed once per section and its columns
						// are added to the shared column set.
						orderIFExpr = QueryParser.ParseExpression(plansection.CHECK_CONSISTENCY.ToString());
						orderIFExpr.CollectColumns(columns);
					}

					if (!plansection.ASSIGN_CONDITION.IsNullOrEmpty())
					{
						PathSegment condition = QueryParser.ParseExpression(plansection.ASSIGN_CONDITION.ToString());
						var conditionGroup = new ConditionGroup();
						conditionGroup.Add(condition);
						// The assign condition is wrapped in a call together with the date range,
						// so cells are filtered for that period.
						expr.Add(new CallExpression(new SortOrder(new PathSegment[]
						{
							conditionGroup,
							new ConstantValue(dateFrom),
							new ConstantValue(d_To)
						})));
					}

					var select = new SortOrder(ClassificationColumns.Create(new NameRef(entity.KeyAttribute.Name), sectionKey));
					switch (mode)
					{
						case SectionLoadMode.Calculation:
							// Calculation mode also selects the section's result fields; grouping
							// mode instead adds a condition on the link's field name.
							foreach (PathSegment field in resultFields)
							{
								select.Add(field);
							}
							break;
						case SectionLoadMode.Grouping:
							expr.Add(new FieldCondition(
								new Path(new PathSegment[] { sectionKey, CLASSIFICATION_SETTING.siaFieldName }),
								new ConstantValue(null),
								true));
							break;
					}
					// An empty condition group becomes null, which means the query has no filter.
					if (expr.Count == 0)
						expr = null;

					var query = new QueryRequest(entity.Name, expr);
					query.IsolationLevel = IsolationLevel.Snapshot;
					query.Select = select;
					// This ordering by priority, then condition, then key decides which cell
					// matches first during calculation.
					query.AddOrder(new Path(new PathSegment[] { sectionKey, CLASSIFICATION_SETTING.siaPriority }));
					query.AddOrder(new Path(new PathSegment[] { sectionKey, CLASSIFICATION_SETTING.siaCondition }), true);
					query.AddOrder(new NameRef(entity.KeyAttribute.Name));

					List<ClassificationCeil> ffce = new List<ClassificationCeil>();

					using (var command = new QueryCommand(query, null))
					using (IDataReader dr = command.ExecuteReader(null))
					{
						while (dr.Read())
						{
							try
							{
								// The third argument is true only for sections whose SORT is 1.
								var ceil = new ClassificationCeil(dr, orderIFExpr, plansection.SORT.Value == 1, plansection.OMS.Value);
								columns.AddRange(ceil.Columns);
								ffce.Add(ceil);
							}
							catch (Exception ex)
							{
								NetMessageStatic.AddMessage(
									string.Format("Произошла ошибка при чтении настроек записи справочника {0}|{1}:\r\n{2}",
										dr.GetFieldString(3), dr.GetFieldString(4), ex), "PlanFactCalculationHolder", LogLevel.Error);
								// A cell that cannot be read is logged with fields 3 and 4 of the
								// row and rethrown, which aborts preparation for every section.
								throw;
							}
						}
					}

					result.Add(new NameRef(plansection.FIELD_NAME.ToString()), ffce);
				}
			}
			return result;
		}

		private void LogTaskError(Task<ProcessOutput> task)
		{
			// Only faulted tasks that carry an exception are logged; cancelled and successful
			// tasks are ignored.
			if (task.IsFaulted && task.Exception != null)
			{
				NetMessageStatic.AddMessage(string.Format("{0}", task.Exception), ServiceDescriptor.For(GetType()).LogCategory, LogLevel.Error);
			}
		}
		#endregion
	}
}
