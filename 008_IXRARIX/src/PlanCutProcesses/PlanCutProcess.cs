/*
 * Runs a two-stage plan cut for a PLAN_CUT_DICTIONARY object: a preliminary cut groups
 * SCHET_ITEM_FAKT rows by plan classification into fact_case objects and turns them into
 * PLAN_CUT_ITEM records, and a final cut builds a classification script generator from the period
 * of those items. RunCut prepares the data and CompleteCut persists it. The two pass work through
 * pProcess.SetArg/Arg under the keys "IES.PLAN_CUT_ITEM" and "CLASSIFICATION_SCRIPTS_GENERATOR",
 * so CompleteCut depends on RunCut having run for the same process. Dictionary status becomes 1
 * after a preliminary cut and 2 after the final cut, and status 2 blocks both deletion and a new
 * preliminary cut.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using GEst.Expression;
using IXRARIX.Entities;
using IXRARIX.Processes.PlanCutDictionary;
using IXRARIX.Processes.PlanFact;
using RaldaVia.Common;
using RaldaVia.Exceptions;
using RaldaVia.Expressions;
using RaldaVia.Expressions.Lexems;

namespace PlanCutProcesses
{
	internal class PlanCutProcess : CutProcessBase
	{
		/// <summary>
		/// Appends KERNEL_DELETE for IES.PLAN_CUT_DICTIONARY to the base list; HandleAction reacts
		/// to that process name when it closes.
		/// </summary>
		public override List<ProcessDescriptor> GetProcessControlLists()
		{
			List<ProcessDescriptor> locks = base.GetProcessControlLists();
			locks.Add(new ProcessDescriptor("KERNEL_DELETE", "IES.PLAN_CUT_DICTIONARY"));
			return locks;
		}

		/// <summary>
		/// Adds the two cut process names that RunCut and CompleteCut branch on; any other name in
		/// CompleteCut falls through to the base class.
		/// </summary>
		public override List<ProcessDescriptor> GetCutProcesses()
		{
			List<ProcessDescriptor> res = base.GetCutProcesses();
			res.Add(new ProcessDescriptor("PlanPreferedCutProcess", "IES.PLAN_CUT_DICTIONARY"));
			res.Add(new ProcessDescriptor("PlanFinalCutProcess", "IES.PLAN_CUT_DICTIONARY"));
			return res;
		}

		public override void HandleAction(ProcessEventType eventType, Process pProcess, ProcessOutput pOutput)
		{
			// Reloads only the status so the check below sees the stored value rather than
			// whatever the in-memory object holds.
			if (eventType == ProcessEventType.Closed && pProcess.GetName() == "KERNEL_DELETE")
			{
				var d = pProcess.GetObject() as PLAN_CUT_DICTIONARY;
				if (d != null)
				{
					d.SetLoadPlan(new LoadPlan(PLAN_CUT_DICTIONARY.sichStatus));
					d.Load(true);

					// Status 2 is written by the final cut in CompleteCut; the throw stops the
					// deletion before the items are dropped or the base handler runs.
					if (Convert.ToInt32(d.GetStatus()) == 2)
					{
						throw new ClientInformationException("Удаление настройки среза после закрытия запрещено!",
							"Удаление записи настройки среза", MessageType.Warning);
					}

					// Drops the dictionary's plan cut items before the base handler runs.
					var spName = "sp_DropPlanCutItems";
					var spArgs = new Hashtable();
					spArgs.Add("planCutDictionaryId", (Guid)d.GetPlanCutDictionaryId());
					helper_database.ExecRawSQLOnce(spName, spArgs);
				}
			}

			// Runs for every event, including events that are not deletions of a dictionary.
			base.HandleAction(eventType, pProcess, pOutput);
		}

		public override void RunCut(Process pProcess, ProcessOutput pOut)
		{
			var processName = pProcess.GetName();
			if (processName == "PlanPreferedCutProcess")
			{
				GlobalObjectManager.RecordLifelog(pProcess, 0, "Ожидание завершения выполнения другого процесса");
				List<string> errors;
				// A true result ends the cut with no output; otherwise any collected errors abort
				// it with a single comma-joined message.
				if (PlanCutHelper.WaitForRunningCuts(PlanCutSync.Lock, pProcess, pOut, out errors))
				{
					return;
				}

				if (errors.Count > 0)
				{
					pOut.AddMessage("Предварительный срез", string.Join(", ", errors.ToArray()), MessageButtons.None, MessageType.Error);
					return;
				}

				var d = (PLAN_CUT_DICTIONARY)pProcess.GetObject();
				// Adds the fields the checks and the query below read to the load plan, then loads
				// them under snapshot isolation.
				d.GetLoadPlan().Add(new Path(new CoefficientFunction[] { PLAN_CUT_DICTIONARY.sipFactCalcSetting, FACT_CALC_SETTING.sicFactRecalcInfos }));
				d.GetLoadPlan().Add(PLAN_CUT_DICTIONARY.siaSortingLexem);
				d.GetLoadPlan().Add(PLAN_CUT_DICTIONARY.sichOverflowType);
				d.GetLoadPlan().Add(PLAN_CUT_DICTIONARY.sichStatus);
				d.GetLoadPlan().Add(PLAN_CUT_DICTIONARY.siaExclusionFilter);
				d.Load(false, true, IsolationLevel.Snapshot);

				if (Convert.ToInt32(d.GetStatus()) == 2)
				{
					pOut.AddMessage("Предварительный срез", "Уже произведён фактический срез объемов", MessageButtons.None, MessageType.Error);
					return;
				}

				// Any pending fact recalculation entry blocks the cut.
				if (d.GetFactCalcSetting().GetFactRecalcInfos().Count > 0)
				{
					pOut.AddMessage("Предварительный срез", "Есть записи требующие пересчёт факта!", MessageButtons.None, MessageType.Error);
					return;
				}

				// Stays true unless at least one section with status 1 has
				// HasValueControlParameters set; a missing or null attribute counts as false.
				bool needSearchHasValueControlParameters = true;
				List<CSContainer> csContainers = new List<CSContainer>();
				foreach (PLAN_SECTION section in ((IValueHolder<string, PLAN_SECTION>)PlanSectionCache.Sections).GetValues())
				{
					if (Convert.ToInt32(section.GetStatus()) == 1)
					{
						bool? hasValueControlParameters = section.GetAttributeValue(PLAN_SECTION.siaHasValueControlParameters) as bool?;
						if (hasValueControlParameters.GetValueOrDefault())
							needSearchHasValueControlParameters = false;

						// Each status-1 section yields a container named by its trimmed section
						// code, with a path running from the section's root attribute through the
						// link name parsed from that code.
						var fieldName = section.GetSectionCode().Trim();
						var linkKey = LinkAttributeKey.Parse(fieldName);
						var p = new Path(new CoefficientFunction[]
						{
							new PathAttribute(section.GetRootAttribute().ToString()),
							new PathAttribute(linkKey.LinkName)
						});
						csContainers.Add(new CSContainer(fieldName, p));
					}
				}

				if (needSearchHasValueControlParameters)
				{
					pOut.AddMessage("Предварительный срез", "Отсутствуют настройки параметров для проведения контроля объемов", MessageButtons.None, MessageType.Error);
					return;
				}

				var itemFaktClassDic = MetaModel.DicSchemaClasses["IES.ITEM_FACT"];

				// Keyed by each active ITEM_FACT code. All entries share one path and differ only
				// in the "Rest" attribute read later; a duplicate code makes Add throw.
				var rootPaths = new Dictionary<string, CSContainer>();
				foreach (IDictionaryItem f in ((IEnumerable)itemFaktClassDic.GetOrLazyLoadObjects()).OfType<IDictionaryItem>().Where(item => item.IsActive()))
				{
					var p = new Path(new CoefficientFunction[] { SCHET_ITEM_FAKT.sipItemFact, ITEM_FACT.sipPlanClassificationNoFk, PLAN_CLASSIFICATION.silItemPlan });
					rootPaths.Add(f.GetCode(), new CSContainer(f.GetCode(), p));
				}

				var query = new Definition();
				query.SetClassName("IES.SCHET_ITEM_FAKT");
				query.WhereCondition = d.GetHierarchyResultLexem(true);
				query.IsolationLevel = IsolationLevel.Snapshot;
				GlobalObjectManager.RecordLifelog(pProcess, 0, "Запрос случаев...");
				// This first run only counts the matching rows. A count of zero ends the cut
				// before status or counters change.
				query.Select = new CountLexem();

				int count = (helper_database.Execute(query).GetValue(0, 0) as int?).GetValueOrDefault();
				if (count == 0)
				{
					return;
				}

				// Column layout the reader relies on: 0 id, 1 plan classification, 2 value, 3
				// accomplished id, 4 exclusion flag. Next come three columns per section
				// container, then one Rest column per root path.
				var paths = new LexemList();
				paths.Add(new Path(SCHET_ITEM_FAKT.siaSchetItemFaktID));
				paths.Add(new Path(new CoefficientFunction[] { SCHET_ITEM_FAKT.sipItemFact, ITEM_FACT.sipPlanClassificationNoFk }));
				paths.Add(new Path(SCHET_ITEM_FAKT.siaValue));
				paths.Add(new Path(new CoefficientFunction[] { SCHET_ITEM_FAKT.sipSchetSluch, SCHET_SLUCH.sipSchetSluchAccomplished }));
				if (string.IsNullOrEmpty(d.GetExclusionFilter()))
				{
					// Without an exclusion filter, column 4 is the constant false, so no row is
					// excluded.
					paths.Add(new Constant(false));
				}
				else
				{
					// Correlated subquery: the inner row must equal the outer row (index 1) and
					// match the parsed filter. Top 1 selecting true yields true on a match and no
					// value otherwise, which the reader treats as false.
					var exclusionFilter = new AndOperation();
					var innerId = SCHET_ITEM_FAKT.siaSchetItemFaktID;
					var outerId = new Path(SCHET_ITEM_FAKT.siaSchetItemFaktID);
					outerId.SetIndex(1);
					exclusionFilter.Add(new EqualsOperation(innerId, outerId));
					exclusionFilter.Add(ExpressionParser.Parse(d.GetExclusionFilter().ToString()));

					var exists = new Definition("IES.SCHET_ITEM_FAKT", exclusionFilter);
					exists.Top = 1;
					exists.Select = new Constant(true);
					paths.Add(exists);
				}

				for (int i = 0; i < csContainers.Count; i++)
				{
					// Index marks where this container's three columns start: field name,
					// value-control flag, then deny reason.
					csContainers[i].Index = paths.Count;
					paths.Add(new Path(new CoefficientFunction[] { csContainers[i].Path, CLASSIFICATION_SETTING.siaFieldName }));
					paths.Add(new Path(new CoefficientFunction[] { csContainers[i].Path, CLASSIFICATION_SETTING.siaIsValueControlParameter }));

					AndOperation denyFilter = AndOperation.Create(
						F014_DENY_REASON.siaKod.IsEqualTo(new Constant(273)),
						F014_DENY_REASON.siaOsn.IsEqualTo(new Constant("1.6.2.")));
					var denyReason = new Definition("IES.F014_DENY_REASON", denyFilter);
					denyReason.Top = 1;
					denyReason.Select = F014_DENY_REASON.siaF014DenyReasonID;
					denyReason.AddOrder(F014_DENY_REASON.siaDATEBEG, true);
					denyReason.AddOrder(F014_DENY_REASON.siaF014DenyReasonID);

					// When the setting has no deny reason, the first F014_DENY_REASON matching the
					// code and basis constants is used, ordered by DATEBEG and then id.
					paths.Add(new Coalesce(
						new Path(new CoefficientFunction[] { csContainers[i].Path, CLASSIFICATION_SETTING.sipF014DenyReason }),
						denyReason));
				}

				foreach (var cg in rootPaths.Values)
				{
					cg.Index = paths.Count;
					paths.Add(new Path(new CoefficientFunction[] { cg.Path, new PathAttribute(cg.Name + "Rest") }));
				}

				query.Select = paths;
				// Ordering by plan classification first keeps the rows of one classification
				// together; the sorting lexem adds further keys after it.
				query.AddOrder(new Path(new CoefficientFunction[] { SCHET_ITEM_FAKT.sipItemFact, ITEM_FACT.sipPlanClassificationNoFk }));

				// The parsed list alternates an expression with a boolean order flag, so i steps
				// by two. For example, [A, true, B, false] adds order A and then order B.
				var sorting = (LexemList)ExpressionParser.Parse(d.GetSortingLexem().ToString());
				for (int i = 0; i < sorting.Count; i += 2)
				{
					query.AddOrder(sorting[i], (bool)sorting[i + 1].Evaluate(null, null));
				}

				int analyzed = 0;
				var result = new Dictionary<Guid, fact_case>();
				var lastCaseByAccomplished = new Dictionary<Guid, fact_case>();
				using (var command = new QueryCommand(query, null))
				using (IDataReader reader = command.ExecuteReader(null))
				{
					while (reader.Read())
					{
						var record = new object[reader.FieldCount];
						reader.GetValues(record);
						var schetItemFaktId = (Guid)record[0];
						var planClassificationId = (Guid)record[1];
						decimal value = (record[2] as decimal?).GetValueOrDefault();
						var accomplishedId = (Guid)record[3];
						bool isExcluded = (record[4] as bool?).GetValueOrDefault();

						// result keeps one fact_case per plan classification, created the first
						// time it is seen, using the dictionary's overflow type and id.
						fact_case current;
						if (!result.TryGetValue(planClassificationId, out current))
						{
							current = new fact_case((OverflowType)Convert.ToInt32(d.GetOverflowType()),
								(Guid)d.GetPlanCutDictionaryId(), planClassificationId);
							result.Add(planClassificationId, current);
						}

						fact_case previous;
						// If this accomplished case was last handled under the same classification
						// and still belongs to it, the row only adds the case. Otherwise items are
						// added for each section.
						if (lastCaseByAccomplished.TryGetValue(accomplishedId, out previous)
							&& previous.PlanClassificationId == planClassificationId
							&& previous.ContainsCase(accomplishedId))
						{
							current.AddCase(accomplishedId);
						}
						else
						{
							var processedFields = new HashSet<string>();
							foreach (var container in csContainers)
							{
								string fieldName = record[container.Index] as string;
								if (fieldName != null)
								{
									bool isValueControlParameter = (bool)record[container.Index + 1];
									int? denyReasonId = record[container.Index + 2] as int?;
									// The lookup throws if a section's field name is not among the
									// active ITEM_FACT codes.
									CSContainer rest = rootPaths[fieldName];
									decimal restValue = (record[rest.Index] as decimal?).GetValueOrDefault();
									// Excluded rows pass the value-control flag as false. When
									// AddItem returns true, the case is removed from the fact_case
									// that last held it.
									if (current.AddItem(schetItemFaktId, fieldName, denyReasonId, value,
											isValueControlParameter && !isExcluded, restValue, processedFields, accomplishedId)
										&& previous != null)
									{
										previous.RemoveCase(accomplishedId);
									}
								}
							}
						}

						analyzed++;
						// Progress runs from 20 toward 60. For example, with count 200 and
						// analyzed 100, the value is 20 + 4000/200 = 40.
						GlobalObjectManager.RecordLifelog(pProcess, 20 + analyzed * 40 / count,
							string.Format("Анализ случаев: {0} из {1}", analyzed, count));
						// Updated after every row, so the next row with the same accomplished id
						// sees which fact_case holds it.
						lastCaseByAccomplished[accomplishedId] = current;
					}
				}

				// SaveCaseCutInfo runs for every fact_case in result, keyed by its plan
				// classification id, with the built query and the section containers.
				foreach (var r in result)
				{
					PlanCutHelper.SaveCaseCutInfo(r.Value, r.Key, query, csContainers);
				}

				GlobalObjectManager.RecordLifelog(pProcess, 60, "Сохранение результатов...");
				// The item list is stored only when at least one classification was found;
				// CompleteCut skips saving when the argument is absent.
				bool save = result.Count > 0;
				if (save)
				{
					pProcess.SetProcessed(save);
					var context = new CutItemContext();
					List<PLAN_CUT_ITEM> list = result.Values.SelectMany(item => item.GetPlanCutItems(context)).ToList();
					pProcess.SetArg("IES.PLAN_CUT_ITEM", list);
				}

				// Status 1 marks the preliminary cut as done, even when no items were produced.
				d.SetStatus(1);
				PlanCutHelper.RecalcCutCounters(pProcess, d);
			}
			else if (processName == "PlanFinalCutProcess")
			{
				GlobalObjectManager.RecordLifelog(pProcess, 0, "Проверка возможности проведения финального среза...");
				List<string> errors;
				if (PlanCutHelper.WaitForRunningCuts(PlanCutSync.Lock, pProcess, pOut, out errors))
				{
					return;
				}

				if (errors.Count > 0)
				{
					pOut.AddMessage("Фактический срез", string.Join(", ", errors.ToArray()), MessageButtons.None, MessageType.Error);
					return;
				}

				var d = (PLAN_CUT_DICTIONARY)pProcess.GetObject();
				d.GetLoadPlan().Add(new Path(new CoefficientFunction[] { PLAN_CUT_DICTIONARY.sipFactCalcSetting, FACT_CALC_SETTING.sicFactRecalcInfos }));
				d.GetLoadPlan().Add(new Path(new CoefficientFunction[] { PLAN_CUT_DICTIONARY.sipFactCalcSetting, FACT_CALC_SETTING.siaPeriodYear }));
				d.GetLoadPlan().Add(new Path(new CoefficientFunction[] { PLAN_CUT_DICTIONARY.sipFactCalcSetting, FACT_CALC_SETTING.sichPeriodValue }));
				d.GetLoadPlan().Add(PLAN_CUT_DICTIONARY.sichStatus);
				d.Load(false, true, IsolationLevel.Snapshot);

				if (d.GetFactCalcSetting().GetFactRecalcInfos().Count > 0)
				{
					pOut.AddMessage("Фактический срез", "Есть записи требующие пересчёт факта!", MessageButtons.None, MessageType.Error);
					return;
				}

				// Selects the earliest DATE_1 and the latest DATE_2 over the cases of this
				// dictionary's cut items; the one-row result is read at (0,0) and (0,1).
				GlobalObjectManager.RecordLifelog(pProcess, 5, "Запрос элементов среза...");
				var itemsQuery = new Definition("IES.PLAN_CUT_ITEM",
					new EqualsOperation(new Path(PLAN_CUT_ITEM.sipPlanCutDictionary), new Constant(d.GetId())));
				itemsQuery.IsolationLevel = IsolationLevel.Snapshot;

				var dates = new LexemList();
				dates.Add(new MinAggregate(new Path(new CoefficientFunction[] { PLAN_CUT_ITEM.sipSchetItemFakt, SCHET_ITEM_FAKT.sipSchetSluch, SCHET_SLUCH.siaDATE_1 })));
				dates.Add(new MaxAggregate(new Path(new CoefficientFunction[] { PLAN_CUT_ITEM.sipSchetItemFakt, SCHET_ITEM_FAKT.sipSchetSluch, SCHET_SLUCH.siaDATE_2 })));
				itemsQuery.Select = dates;

				ResultSet period = helper_database.Execute(itemsQuery);
				GlobalObjectManager.RecordLifelog(pProcess, 40, "Расчёт сумм плана с учётом среза...");

				int month = 0;
				int quarter = 0;
				// Values below 13 are months; larger values become quarters, so 14 gives quarter
				// 2. Whichever of month or quarter is not set stays 0.
				if (Convert.ToInt32(d.GetFactCalcSetting().GetPeriodValue()) < 13)
				{
					month = Convert.ToInt32(d.GetFactCalcSetting().GetPeriodValue());
				}
				else
				{
					quarter = Convert.ToInt32(d.GetFactCalcSetting().GetPeriodValue()) - 12;
				}

				// Stored for CompleteCut, which executes the generator's script.
				pProcess.SetArg("CLASSIFICATION_SCRIPTS_GENERATOR", ClassificationScriptsGenerator.Create(
					period.GetValue(0, 0) as DateTime?,
					period.GetValue(0, 1) as DateTime?,
					Convert.ToInt32(d.GetFactCalcSetting().GetPeriodYear()),
					month,
					quarter));
				pProcess.SetProcessed(true);
			}
		}

		public override void CompleteCut(Process pProcess, ProcessOutput pOutput)
		{
			string procName = pProcess.GetName();
			if (procName == "PlanPreferedCutProcess")
			{
				// Existing items are dropped first, so saving the new list replaces them instead
				// of adding to them.
				string spName = "sp_DropPlanCutItems";
				var spArgs = new Hashtable();
				spArgs.Add("planCutDictionaryId", ((PLAN_CUT_DICTIONARY)pProcess.GetObject()).GetId());
				helper_database.ExecRawSQLOnce(spName, spArgs);

				var records = (List<PLAN_CUT_ITEM>)pProcess.Arg("IES.PLAN_CUT_ITEM");
				if (records != null)
				{
					int current = 0;
					int count = records.Count;
					foreach (PLAN_CUT_ITEM item in records)
					{
						helper_database.SaveObject(item);

						// The percentage uses current before the increment, so the first item
						// reports 60, while the message counts from 1.
						GlobalObjectManager.RecordLifelog(pProcess, 60 + (current++) * 40 / count,
							string.Format(
								"Сохранение записей предварительного среза: {0} из {1}",
								current, count));
					}
				}

				// Runs only after every new item is saved.
				spName = "sp_PlanCutPrepare";
				spArgs = new Hashtable();
				spArgs.Add("planCutDictionaryId", ((PLAN_CUT_DICTIONARY)pProcess.GetObject()).GetId());
				helper_database.ExecRawSQLOnce(spName, spArgs);
			}
			else if (procName == "PlanFinalCutProcess")
			{
				// Reads the generator stored by RunCut; its script runs before
				// sp_PlanCutCalculation.
				var generator = (ClassificationScriptsGenerator)pProcess.Arg("CLASSIFICATION_SCRIPTS_GENERATOR");
				helper_database.ExecScript(generator.Script, generator.Parameters);

				GlobalObjectManager.RecordLifelog(pProcess, 80, "Отказ случаев...");
				var spArgs = new Hashtable();
				var d = (PLAN_CUT_DICTIONARY)pProcess.GetObject();
				spArgs.Add("PlanCutDictionary", d.GetId());
				helper_database.ExecRawSQLOnce("sp_PlanCutCalculation", spArgs);

				GlobalObjectManager.RecordLifelog(pProcess, 99, "Завершение работ...");
				// Persists status 2, which from then on blocks deletion and a new preliminary cut.
				d.SetStatus(2);
				helper_database.SaveObject(d);

				pOutput.AddMessage("Фактический срез", "Срез завершён!", MessageButtons.None, MessageType.Information);
			}
			else
			{
				base.CompleteCut(pProcess, pOutput);
			}
		}
	}
}
