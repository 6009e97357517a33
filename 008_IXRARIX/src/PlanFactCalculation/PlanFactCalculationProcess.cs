/*
 * Runs the mass calculation of fact records for invoice items and then links plan to fact records.
 * ValidatePreconditions takes the process lock and re-runs a copy of the request flagged
 * ALLREADY_LOCKED with a stopwatch. The CreateSchetItemFactsMass step then optionally drops
 * existing facts for the period and saves the fact items gathered into the INSERT_FACT_ITEMS bag.
 * In RunBatch each page of cases is matched against the per-section records built by
 * MakeCheckMecSetting, and every combination of matches becomes a fact. CompleteProcess reports
 * totals and starts GroupAndConnectPlanFactProcess asynchronously.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using Common2;
using Constants;
using Core;
using RequestModels;
using Requests;
using RaldaVia.Common;
using RaldaVia.Common.Logging;
using RaldaVia.Entities;
using RaldaVia.Expressions;

namespace PlanFactCalculation
{
	using Common = RaldaVia.Common.Common;
	using Process = RaldaVia.Common.Process;

	public partial class PlanFactCalculationProcess : CalculationProcessBase
	{
		public PlanFactCalculationProcess()
			: base("")
		{
			// Each constructed instance replaces the value held in Instance, so the most recently
			// created process is the one exposed there.
			Instance = this;
		}

		public override IList<HolderReference> GetHolderDependencies()
		{
			// Extends the base dependency list, so the plan section and fact settings holders are
			// required in addition to whatever the base declares.
			var childTypes = base.GetHolderDependencies();
			childTypes.Add(new HolderReference("IES", "PlanSectionHolder"));
			childTypes.Add(new HolderReference("IES", "FactCalcSettingHolder"));
			return childTypes;
		}

		public override List<ProcessStep> GetProcessSteps()
		{
			// The first added step is bound to the IES.FACT_CALC_SETTING entity and the second to
			// no entity; both are handled by name in ExecuteProcess.
			List<ProcessStep> endPoints = base.GetProcessSteps();
			endPoints.Add(new ProcessStep("CreateSchetItemFactsMass", "IES.FACT_CALC_SETTING"));
			endPoints.Add(new ProcessStep("GroupAndConnectPlanFactProcess", null));
			return endPoints;
		}
        
		public override void ExecuteProcess(Process process, ProcessOutput output)
		{
			switch (CommonProcessing.GetPureProcessName(process))
			{
				case "CreateSchetItemFactsMass":
					// Errors collected during case analysis are checked first: if any exist the
					// step returns before dropping or saving anything, so a failed analysis leaves
					// the existing facts untouched.
					ConcurrentBag<string> errors = process.GetArgumentValue("FACT_ERRORS") as ConcurrentBag<string> ?? new ConcurrentBag<string>();
					if (errors.Count > 0)
						return;
					CalcPeriodParameter factCalcSetting = (CalcPeriodParameter)GetEsContext(process);
					//ИЗМЕНЕНИЕ 25.08.2015 (Удаление предварительных данных - по-месячно)
					if (process.GetArgumentValue("RECREATE") as bool? ?? factCalcSetting.RecreateFacts.ToBoolean())
					{
						var dropParams = new Hashtable();
						dropParams.SetValueOrException("year", factCalcSetting.Year.ToInt32());
						// Month values above 12 encode a quarter: Month 14 sends quarter 2 and
						// month 0, while Month 5 sends quarter 0 and month 5.
						if (factCalcSetting.Month.ToInt32() < 13)
						{
							dropParams.SetValueOrException("quarter", 0);
							dropParams.SetValueOrException("month", factCalcSetting.Month.ToInt32());
						}
						else
						{
							dropParams.SetValueOrException("quarter", factCalcSetting.Month.ToInt32() - 12);
							dropParams.SetValueOrException("month", 0);
						}
						DB.ExecuteProcedure("sp_DropSchetItemFacts", dropParams);
					}
					if (process.GetArgumentValue("INSERT_FACT_ITEMS") is ConcurrentBag<SchetItemFact> cpColl)
						{
							// With an empty bag the loop body never runs, so total being zero is
							// never used as a divisor.
							int i = 0, total = cpColl.Count;
							int warnings = (process.GetArgumentValue("FACT_WARNINGS") as int?).GetValueOrDefault();
							Stopwatch stopwatch = (Stopwatch)process.GetArgumentValue("LOCKED_STOPWATCH");
							foreach (Process p in cpColl)
							{
								// History writing is switched off on each item before it is
								// executed individually.
								p.SetArgumentValue("DisableHistoryWriting", true);
								DB.ExecuteProcess(p);
								// Saving occupies the 60–100 range of the progress bar: with total
								// 200 and i at 50 the progress is 60 + 50*40/200 = 70.
								Common.ReportProgress(process, 60 + (i++) * 40 / total,
									Common.BuildProgressText("Сохранение записей факта", warnings, errors.Count, stopwatch.Elapsed));
							}
						}
					break;
				case "GroupAndConnectPlanFactProcess":
					// Both procedure calls reuse the archive joining script from the same context,
					// once after the nullify script and once after the null-objects script.
					CalcContext holder = (CalcContext)process.GetArgumentValue("CLASSIFICATION_SCRIPTS_GENERATOR");
					DB.CallProcedure(holder.CreateNullifyLinkedArchivesScript(), holder.CreateArchiveJoiningScript());
					DB.CallProcedure(holder.CreateSpNllObjectsScript(), holder.CreateArchiveJoiningScript());
					break;
				default:
					base.ExecuteProcess(process, output);
					break;
			}
		}

		public override void CompleteProcess(Process process, ProcessOutput output)
		{

			if (CommonProcessing.GetPureProcessName(process) == "CreateSchetItemFactsMass")
			{
				// The stopwatch may be absent here, so elapsed time falls back to zero;
				// ExecuteProcess reads it without that check.
				ConcurrentBag<string> errors = process.GetArgumentValue("FACT_ERRORS") as ConcurrentBag<string> ?? new ConcurrentBag<string>();
				int warnings = (process.GetArgumentValue("FACT_WARNINGS") as int?).GetValueOrDefault();
				Stopwatch stopwatch = (Stopwatch)process.GetArgumentValue("LOCKED_STOPWATCH");
				string message = Common.BuildProgressText("Операция завершена", warnings, errors.Count, stopwatch == null ? TimeSpan.Zero : stopwatch.Elapsed);
				Logger.Write("Расчёт факта: " + message, this.ObjectType.GetDescriptor().Name, LogLevel.Warning);
				Common.ReportProgress(process, 100, message);
				output.SetArgumentValue("WARNINGS", warnings);
				if (errors.Count > 0)
				{
					output.SetArgumentValue("ERROR_LIST", errors.ToList());
					foreach (var error in errors)
						Logger.Write(error, "PlanDictionaryHolder", LogLevel.Warning);
				}
				//ИЗМЕНЕНИЕ 20.07.2015 (Добавлена генерация сообщения с результатами в модальном окне на клиенте)
				output.SetArgumentValue(process, new Process("GenerateMessageBoxOnClient",
					new MessageBoxParameters
					{
						MessageButton = MessageButton.OK,
						Message = message,
						MessageIcon = MessageIcon.Information,
						Caption = "Расчёт факта"
					}));

				//НАЧАЛО ИЗМЕНЕНИЯ 2014-19-02 (РАСЧЁТ ФАКТА ОТДЕЛЬНЫМ ПРОЦЕССОМ)
				var planHolder = (CalcPeriodParameter)GetEsContext(process);
				// The follow-up grouping process receives the year as its argument plus either a
				// month or a quarter, decoded from Month the same way as for the drop procedure.
				Process groupFactProc = new Process("GroupAndConnectPlanFactProcess",
					planHolder.Year.ToInt32());
				if (planHolder.Month.ToInt32() < 13)
					groupFactProc.
						SetArgumentValue("MonthParameter", planHolder.Month.ToInt32());
				else groupFactProc.
						SetArgumentValue("QuarterParameter", planHolder.Month.ToInt32() - 12);
				// The grouping runs without waiting and without cancellation; a failure only ends
				// up in the log and does not change the output already set.
				DB.ExecuteProcessAsync(groupFactProc, CancellationToken.None).
					ContinueWith(t => 
					{
						if (t.IsFaulted && t.Exception != null)
						{
							Logger.Write(string.Format("{0}", t.Exception), this.ObjectType.GetDescriptor().Name, LogLevel.Warning);
						}
					});
				//КОНЕЦ ИЗМЕНЕНИЯ
			}
			else base.CompleteProcess(process, output);
		}

		/// <summary>
		/// When not yet locked and the lock succeeds, a copy of the request is executed under the
		/// lock and its output returned with true. Locks and the instance are released in finally
		/// even if that run throws. In every other path the result is false, with errors listing a
		/// lock failure and/or missing settings.
		/// </summary>
		public bool ValidatePreconditions(Process process, ProcessOutput output, out List<string> errors)
		{
			errors = new List<string>();
			// The ALLREADY_LOCKED flag marks the nested copy, so the copy skips locking and only
			// the settings check runs for it.
			if (!(process.GetArgumentValue("ALLREADY_LOCKED") as bool? ?? false))
			{
				if (this.Lock())
				{
					Stopwatch stopwatch = Common.BeginTimeSpan();
					try
					{
						Process newProcess = new Process(process);
						newProcess.SetArgumentValue("ALLREADY_LOCKED", true);
						newProcess.SetArgumentValue("LOCKED_STOPWATCH", stopwatch);
						output.SetArgumentValue(DB.ExecuteProcess(newProcess));
						return true;
					}
					finally
					{
						stopwatch.End();
						Locker.UnLock(process, LockFlags.FilterDataChange);
						Locker.UnLock(process, LockFlags.TreeStructureChange);
						Locker.UnLock(process, LockFlags.Execution);
						this.Dispose();
					}
				}
				else errors.Add("Не удалось взять блокировку на выполнение процесса, попробуйте повторить попытку позднее");
			}

			// This check runs only when the lock branch did not return, which means either a
			// failed lock or the nested, already locked copy.
			if (FactCalcSettingHolder.UnionCalcSetting.Count() == 0)
				errors.Add("Отсутствуют настройки разделов планирования или холдер настроек остановлен");
			return false;
		}

		#region FactCalcProcessing
		/// <summary>
		/// Сформировать обертку настроек для выполнения процесса
		/// </summary>
		/// <param name="dateStart">Дата начала МЭК, по умолчанию - текущая</param>
		/// <param name="dateEnd">Дата окончания МЭК, по умолчанию - текущая</param>
		/// <param name="newPatNotPlaneKSGCheckType">по ФФОМС</param>
		/// <param name="newPatPlaneKSGCheckType">по новому справочнику</param>
		/// <param name="oldPatPlaneKSGCheckType">по старому справочнику</param>
		internal static CalcContext CreateCalcContext(DateTime? dateStart, DateTime? dateEnd, int newPatNotPlaneKSGCheckType,
			int newPatPlaneKSGCheckType, int oldPatPlaneKSGCheckType)
		{
			// Both period bounds default to the current moment when not supplied.
			DateTime date = DateTime.Now;
			DateTime dates = dateStart ?? date, datee = dateEnd ?? date;
			PlanSection[] plans = FactCalcSettingHolder.UnionCalcSetting.GetAll();
			FactLoadResult unused;
			// Only planned records are matched here, and the field cache produced alongside them
			// is discarded.
			Dictionary<FactKey, List<FactRecord>> matchingList = MakeCheckMecSetting(dates, datee, 
				FactCalcKind.Planned, plans, out unused);
			return new CalcContext(plans, newPatNotPlaneKSGCheckType, newPatPlaneKSGCheckType, oldPatPlaneKSGCheckType, false, matchingList);
		}

		/// <summary>
		/// Построить строку отчета
		/// </summary>
		/// <param name="primary">первая часть</param>
		/// <param name="matchings">количество сопоставлений записей предварительных данных со сводными</param>
		/// <param name="criticals">количество критических ошибок по предварительным данным</param>
		/// <param name="worktime">время выполнения</param>
		/// <returns>построенная строка</returns>
		private static string BuildFactCalcProgressText(string primary, int matchings, int criticals, TimeSpan worktime)
		{
			// Produces text such as "X. сопоставления - 3, время выполнения: 00:01:05" for 3
			// matchings, zero criticals and 65 seconds; zero counts are omitted from the text.
			StringBuilder sb = new StringBuilder(primary + ". ");
			if (matchings > 0 || criticals > 0)
			{
				sb.Append("");
				if (matchings > 0)
					sb.Append(string.Format("сопоставления - {0}, ", matchings));
				if (criticals > 0)
					sb.Append(string.Format("критических - {0}, ", criticals));
			} else
			{
				sb.Append("");
			}
			// The escaped colons are needed because in a TimeSpan custom format a bare colon is
			// not a literal.
			sb.Append(string.Format("время выполнения: {0:hh\\:mm\\:ss}", worktime));
			return sb.ToString();
		}

		/// <summary>
		/// Сформировать соответствия по записям для настроек обертки
		/// </summary>
		/// <param name="dates">начало МЭК</param>
		/// <param name="datee">конец МЭК</param>
		/// <param name="flag">убирать записи, не пересекающиеся с плановыми случаями и записями: 0 - неплановые записи (они всегда), 1 - плановые записи</param>
		/// <param name="plans">список настроек разделов</param>
		private static Dictionary<FactKey, List<FactRecord>> MakeCheckMecSetting(DateTime dates, DateTime datee, FactCalcKind flag, IEnumerable<PlanSection> plans, out FactLoadResult recordCache)
		{
			recordCache = new FactLoadResult();
			Dictionary<FactKey, List<FactRecord>> detailMatchingList = new Dictionary<FactKey, List<FactRecord>>();
			foreach (var planSection in plans)
			{
				// NotPlanned takes every section; Planned takes only sections whose Code equals 1.
				if (flag == FactCalcKind.NotPlanned || (flag == FactCalcKind.Planned && planSection.Code.ToInt32() == 1))
				{
					DictionaryInfo dictionary = RefLibrary.GetDictionary(planSection.ContentDictionary.Ident.ToInt32());
					FactKey planKey = new FactKey(EntityCatalog.Get(dictionary.EntityName).KeyField);
					ConditionList additionalConditions = new ConditionList();
					// The additional filter is parsed for every selected section but is added to
					// the join condition only for NotPlanned.
					if (!Refs.IsNullOrEmpty(planSection.AdditionalFilter))
					{
						additionalConditions = ConditionParser.ParseList(planSection.AdditionalFilter.ToString());
					}
					ItemBatch periodConditions = new ItemBatch();
					FilterCondition recordFilter = null;
					if (!Refs.IsNullOrEmpty(planSection.RecordFilter))
					{
						recordFilter = ConditionParser.Parse(planSection.RecordFilter.ToString());
						// Fields referenced by the record filter are collected into the shared
						// cache so the case query can load them later.
						recordFilter.CollectFields(recordCache);
					}
					if (!Refs.IsNullOrEmpty(planSection.PeriodFilter))
					{
						FilterCondition periodFilter = ConditionParser.Parse(planSection.PeriodFilter.ToString());
						ItemBatch periodBatch = new ItemBatch();
						periodBatch.Add(periodFilter);
						// The period filter is wrapped together with the start and end dates as
						// constants into a single condition group.
						periodConditions.Add(new ConditionExpression(new ConditionGroup(new FilterCondition[]
						{
							periodBatch,
							new Constant(dates),
							new Constant(datee)
						})));
					}
					ConditionGroup joinCondition = new ConditionGroup(ConditionBuilder.Equal(new FactKey(dictionary.PrimaryKey.Name), planKey));
					if (flag == FactCalcKind.NotPlanned)
					{
						foreach (FilterCondition condition in additionalConditions)
							joinCondition.Add(condition);
					}
					// An empty period batch is replaced by null so the select carries no period
					// condition at all.
					if (periodConditions.Count == 0)
						periodConditions = null;
					SelectOptions options = new SelectOptions(dictionary.EntityName, periodConditions);
					((IQueryOptions)options).IsolationLevel = IsolationLevel.Snapshot;
					options.JoinCondition = joinCondition;
					// Rows are ordered by the key's code and then by its sort order (the second
					// sort passes true); the matching loop relies on this order when a record
					// stops at its first hit.
					options.AddSort(new FilterGroup(new FilterCondition[] { planKey, DictionaryFields.CodeField }));
					options.AddSort(new FilterGroup(new FilterCondition[] { planKey, DictionaryFields.SortOrderField }), true);
					List<FactRecord> records = new List<FactRecord>();
					using (QueryReader query = new QueryReader(options))
					using (IDataReader reader = query.ExecuteReader())
					{
						while (reader.Read())
						{
							try
							{
								// The Code==1 test and CheckOtherMo are passed into each record,
								// so planned and other sections build records differently.
								FactRecord record = new FactRecord(reader, recordFilter, planSection.Code.ToInt32() == 1, planSection.CheckOtherMo.ToBoolean());
								recordCache.Merge(record.RequiredFields);
								records.Add(record);
							}
							catch (Exception ex)
							{
								// A bad row is logged with the values of columns 3 and 4 for
								// identification and then rethrown, aborting the whole build.
								Logger.Write(string.Format("Произошла ошибка при чтении настроек записи справочника {0}|{1}:\r\n{2}", reader[3], reader[4], ex),
									"PlanFactCalculationHolder", LogLevel.Warning);
								throw;
							}
						}
					}
					// Results are keyed by section key; two sections with the same key would make
					// Dictionary.Add throw.
					detailMatchingList.Add(new FactKey(planSection.Key.ToString()), records);
				}
			}
			return detailMatchingList;
		}
		#endregion

		private sealed partial class BatchWorker
		{
			internal void RunBatch(int batchIndex)
			{
				try
				{
					// Each batch reads one page of cases: with batchSize 500 and batchIndex 3 it
					// skips 1500 rows and reads rows 1500–1999.
					SelectRequest request = new SelectRequest("IES.SCHET_SLUCH", caseFilter);
					((IQueryOptions)request).PageSize = batchSize;
					((IQueryOptions)request).Skip = batchIndex * batchSize;
					request.ReadOnly = true;
					((IQueryOptions)request).IsolationLevel = IsolationLevel.Snapshot;
					// Besides the case id, dates, patient id and birth date, the fields required
					// by the record filters are merged in so evaluation does not need extra
					// queries.
					FactLoadResult loadFields = new FactLoadResult();
					loadFields.Add(CaseFields.IdField);
					loadFields.Add(CaseFields.DateBeginField);
					loadFields.Add(CaseFields.DateEndField);
					loadFields.AddPath(new FilterGroup(new FilterCondition[] { CaseFields.InvoiceField, InvoiceAttributes.PatientField, PersonFields.IdField }));
					loadFields.AddPath(new FilterGroup(new FilterCondition[] { CaseFields.InvoiceField, InvoiceAttributes.PatientField, PersonFields.BirthDateField }));
					loadFields.Merge(requiredFields);
					request.SetFields(loadFields);
					request.AddSort(CaseFields.SortKeyField);
					// The asynchronous select is awaited by blocking on Result inside the worker.
					QueryResult result = DB.SelectAsync(request, cancellationToken).Result;
					ProgressTracker tracker = new ProgressTracker();
					foreach (CaseFields caseRecord in result)
					{
						cancellationToken.ThrowIfCancellationRequested();
						caseRecord.Invoice.Patient.Load();
						// Cases without a plan are only counted toward progress and produce no
						// facts.
						if (caseRecord.Schet.Plan.Value != null)
						{
							Dictionary<FactKey, List<FactRecord>> matches = new Dictionary<FactKey, List<FactRecord>>();
							bool fullMatch;
							LinkedList<SchetItemFact> facts;
							foreach (FactKey key in matchingRecords.Keys)
							{
								cancellationToken.ThrowIfCancellationRequested();
								List<FactRecord> matched = new List<FactRecord>();
								bool optional = false;
								foreach (FactRecord record in matchingRecords[key])
								{
									cancellationToken.ThrowIfCancellationRequested();
									// Optional takes the flag of the last record examined, which
									// may be the one that ended the loop early.
									optional = record.IsOptional;
									ConditionGroup condition = new ConditionGroup(record.Conditions);
									condition.Insert(0, record.KeyCondition);
									if ((bool)ExpressionEvaluator.Evaluate(new ConditionExpression(condition), caseRecord, null))
									{
										matched.Add(record);
										if (!record.AllowMultiple)
											break;
									}
								}
								// A key with no matches is still kept, with an empty list, when
								// the record is optional, so it counts toward a full match.
								if (matched.Count > 0 || optional)
									matches.Add(key, matched);
							}
							// A full match needs an entry for every section key; anything less
							// raises the shared warning count.
							fullMatch = matchingRecords.Count == matches.Count;
							if (!fullMatch)
								Interlocked.Increment(ref warningCount);
							facts = new LinkedList<SchetItemFact>();
							foreach (KeyValuePair<FactKey, List<FactRecord>> pair in matches)
							{
								cancellationToken.ThrowIfCancellationRequested();
								// The first key with matches seeds one fact per matched record; a
								// key with an empty list adds nothing.
								if (facts.Count == 0)
								{
									foreach (FactRecord record in pair.Value)
									{
										cancellationToken.ThrowIfCancellationRequested();
										SchetItemFact fact = record.CreateFact(calcSetting.Year.ToInt32(), caseRecord, tracker);
										fact.SetLink(pair.Key, tracker.GetRecord(record.Link.GetKey(), record.Link.GetValue()));
										fact.Match.IsComplete = fullMatch;
										facts.AddLast(fact);
									}
									continue;
								}
								// Facts are combined as a cross product, and existingCount limits
								// copying to facts that existed before this key.
								int existingCount = facts.Count;
								for (int index = 0; index < pair.Value.Count; index++)
								{
									cancellationToken.ThrowIfCancellationRequested();
									FactRecord record = pair.Value[index];
									// The key's first record is applied to all existing facts in
									// place. Example: two facts from key A and three records for
									// key B give 2 facts updated, then 2 copies for each of the
									// other 2 records, 6 facts in total.
									if (index == 0)
									{
										foreach (SchetItemFact fact in facts)
										{
											cancellationToken.ThrowIfCancellationRequested();
											fact.SetLink(pair.Key, tracker.GetRecord(record.Link.GetKey(), record.Link.GetValue()));
											record.Apply(fact, caseRecord);
										}
										continue;
									}
									// A copy is a new fact built from the current record; its
									// links for other keys are cloned from the source fact.
									int position = 0;
									for (LinkedListNode<SchetItemFact> node = facts.First; node != null && position < existingCount; node = node.Next, position++)
									{
										cancellationToken.ThrowIfCancellationRequested();
										SchetItemFact source = node.Value;
										SchetItemFact copy = record.CreateFact(calcSetting.Year.ToInt32(), caseRecord, tracker);
										foreach (FactKey linkKey in matchingRecords.Keys)
										{
											if (pair.Key == linkKey)
											{
												copy.SetLink(linkKey, tracker.GetRecord(record.Link.GetKey(), record.Link.GetValue()));
											}
											else
											{
												IEntityRecord linked = (IEntityRecord)source.GetLink(linkKey);
												copy.SetLink(linkKey, linked == null ? null : ObjectCloner.Clone<IEntityRecord>(linked));
											}
										}
										copy.Match.IsComplete = fullMatch;
										facts.AddLast(copy);
									}
								}
							}
							foreach (SchetItemFact fact in facts)
								factItems.Add(fact);
						}
						// The counter is shared across batches, and analysis fills the 20–60 range
						// of the progress bar.
						Interlocked.Increment(ref processedCases);
						Common.ReportProgress(sourceProcess, 20 + processedCases * 40 / totalCases,
							Common.BuildProgressText("Анализ случаев", warningCount, errors.Count, stopwatch.Elapsed));
					}
				}
				catch (Exception ex)
				{
					// Any failure in the batch, including a cancellation, is recorded as an error
					// string, which later stops the saving step.
					errors.Add(ex.ToString());
				}
			}
		}
	}
}
