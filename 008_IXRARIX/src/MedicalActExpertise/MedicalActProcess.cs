/*
 * Builds medical acts for a request entity when the process code is "CreateMedicalActProcess". It
 * reads the selected grouping records and turns their expressions into grouping items, then loads
 * the request with its cases, acts and main acts. Each qualifying case of the resolved act type
 * goes into an act keyed by type, an optional account and the grouping text. That act is either an
 * open act with the same key or a newly numbered one, and the case's sum is added to it. When
 * settings ask for it, GetOrCreateMainAct supplies one main act that new acts point to. All
 * inserts, updates and status procedure calls are queued on one transactional process and run
 * together at the end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using RaldaVia.Common;
using RaldaVia.Exceptions;

namespace MedicalActExpertise
{
    /// <summary>
    /// Процесс создания акта
    /// </summary>
	class MedicalActProcess : ProcessHandler
	{
		/// <summary>
		/// Does nothing unless the program code matches and the entity is a MedicalAct. The request
		/// itself is not saved here, only the acts, main act and cases that follow from it.
		/// </summary>
		public override void Execute(Process process, ProcessOutput procOut)
		{
			if (process.ProgramCode == "CreateMedicalActProcess")
			{
				if (process.Entity is MedicalAct step)
				{
					// list holds the parsed grouping items in record order. expressionTerm
					// collects every condition those items reference, so the cases can be loaded
					// with the fields the items later evaluate.
					List<GroupingItem> list = new List<GroupingItem>();
					ConditionSet expressionTerm = new ConditionSet();
					// Without a List<Guid> under "Grouping", no records are queried and list stays
					// empty. Each case key then ends in "_" followed by empty grouping text.
					List<Guid> list2 = process.Attributes["Grouping"] as List<Guid>;
					ExecutionPlan plan = null;
					if (list2 != null)
					{
						EntityQuery query = new EntityQuery("IES.MEDICAL_ACT_GROUPING");
						query.Fields.Add(GroupingRecord.NameField);
						query.Fields.Add(GroupingRecord.ExpressionField);
						// Ordering by name fixes the order in which the parts of the grouping text
						// are joined, so the same selection builds the same key on each run.
						query.OrderBy(GroupingRecord.NameField);
						ExpertiseCommand value = new ExpertiseCommand(list2.Count);
						foreach (Guid item in list2)
						{
							value.Add(new ValueConstant(item));
						}
						// Keeps only the records whose id is one of the given Guids.
						FilterClause value2 = new FilterClause(new ConditionGroup(GroupingRecord.IdField), value, FilterOperator.In);
						query.Filter = value2;
						plan = query.Run();
					}
					if (plan != null && plan.Count > 0)
					{
						foreach (GroupingRecord record in plan)
						{
							MessageList conditions = new MessageList();
							GroupingItem groupingItem = GroupingItem.Parse(record.Expression.Value);
							groupingItem.CollectConditions(conditions);
							// A grouping expression that yields no conditions aborts the whole run
							// with the record name, before anything is loaded or saved.
							if (conditions.Count != 0)
							{
								foreach (ConditionGroup condition in conditions.Items)
								{
									expressionTerm.Add(condition);
								}
								list.Add(groupingItem);
							}
							else
							{
								throw new Exception(string.Format("Ошибка! Проверьте условие группировки ({0})", record.Name));
							}
						}
					}
					// Takes the first cached insurance settings item. Its GroupByAccount and
					// UseMainAct flags steer key building and main act handling below.
					InsuranceSource.InsuranceSettings settings = ((RecordCacheBase<string, InsuranceSource.InsuranceSettings>)SettingsCache.EmptyCast).GetItems()[0];
					MessageList loadConditions = new MessageList();
					// Each grouping condition is prefixed with CasesLink because grouping items
					// are evaluated against a case, not against the request.
					foreach (ConditionGroup condition in expressionTerm)
					{
						loadConditions.Add(new ConditionGroup(MedicalAct.CasesLink, condition));
					}
					// These name the fields read later: notes and expertise to copy into new acts,
					// act type, closed flag, grouping, sum and account to find reusable acts, and
					// the case flags, sums and act links used to filter and total cases.
					loadConditions.Add(new ConditionGroup(MedicalAct.NoteField));
					loadConditions.Add(new ConditionGroup(MedicalAct.ExtraNoteField));
					loadConditions.Add(new ConditionGroup(MedicalAct.ExpertiseLink, Expertise.IdField));
					loadConditions.Add(new ConditionGroup(MedicalAct.ExpertiseLink, Expertise.TypeField));
					loadConditions.Add(new ConditionGroup(MedicalAct.PlanLink, ExpertisePlan.ExpertiseLink, Expertise.IdField));
					loadConditions.Add(new ConditionGroup(MedicalAct.PlanLink, ExpertisePlan.ExpertiseLink, Expertise.TypeField));
					loadConditions.Add(new ConditionGroup(MedicalAct.MainActsLink, MainMedicalAct.TypeField));
					loadConditions.Add(new ConditionGroup(MedicalAct.MainActsLink, MainMedicalAct.ClosedField));
					loadConditions.Add(new ConditionGroup(MedicalAct.ActsLink, MedicalActRequestTypes.MedicalAct.TypeField));
					loadConditions.Add(new ConditionGroup(MedicalAct.ActsLink, MedicalActRequestTypes.MedicalAct.GroupingField));
					loadConditions.Add(new ConditionGroup(MedicalAct.ActsLink, MedicalActRequestTypes.MedicalAct.ClosedField));
					loadConditions.Add(new ConditionGroup(MedicalAct.ActsLink, MedicalActRequestTypes.MedicalAct.SumField));
					loadConditions.Add(new ConditionGroup(MedicalAct.ActsLink, MedicalActRequestTypes.MedicalAct.AccountLink, MedicalActResultTypes.AccountEntity.NumberField));
					loadConditions.Add(new ConditionGroup(MedicalAct.ActsLink, MedicalActRequestTypes.MedicalAct.MainActLink));
					loadConditions.Add(new ConditionGroup(MedicalAct.CasesLink, CaseData.MeeFlagField));
					loadConditions.Add(new ConditionGroup(MedicalAct.CasesLink, CaseData.EkmpFlagField));
					loadConditions.Add(new ConditionGroup(MedicalAct.CasesLink, CaseData.MekFlagField));
					loadConditions.Add(new ConditionGroup(MedicalAct.CasesLink, CaseData.EkmpDefectsField));
					loadConditions.Add(new ConditionGroup(MedicalAct.CasesLink, CaseData.MekSumField));
					loadConditions.Add(new ConditionGroup(MedicalAct.CasesLink, CaseData.MeeSumField));
					loadConditions.Add(new ConditionGroup(MedicalAct.CasesLink, CaseData.EkmpSumField));
					loadConditions.Add(new ConditionGroup(MedicalAct.CasesLink, CaseData.MeeActField));
					loadConditions.Add(new ConditionGroup(MedicalAct.CasesLink, CaseData.EkmpActField));
					loadConditions.Add(new ConditionGroup(MedicalAct.CasesLink, CaseData.MekActField));
					loadConditions.Add(new ConditionGroup(MedicalAct.CasesLink, CaseData.AccountLink));
					// The deeper account paths are loaded only when grouping by account, since
					// only then is a case's account read through its result or its first act.
					if (!settings.GroupByAccount.IsNull && settings.GroupByAccount.Value)
					{
						loadConditions.Add(new ConditionGroup(MedicalAct.CasesLink, CaseData.AccountLink, ActGroup.ResultLink, ActResult.AccountLink, MedicalActResultTypes.AccountEntity.NumberField));
						loadConditions.Add(new ConditionGroup(MedicalAct.CasesLink, CaseData.AccountLink, ActGroup.ActsLink, Act.ResultLink, ActResult.AccountLink, MedicalActResultTypes.AccountEntity.NumberField));
					}
					step.LoadConditions = loadConditions;
					step.Load(true, true, IsolationLevel.ReadUncommitted);
					// The type comes from the MedicalActType attribute first, then the request's
					// expertise type, then the plan's expertise type. -1 means none was found.
					// Values 0, 1 and 2 select the MEK, MEE and EKMP flags, sums and act links
					// used below.
					int num = (process.Attributes["MedicalActType"] as int?)
						?? (step.GetValue(new ConditionGroup(MedicalAct.ExpertiseLink, Expertise.TypeField)) as int?)
						?? (step.GetValue(new ConditionGroup(MedicalAct.PlanLink, ExpertisePlan.ExpertiseLink, Expertise.TypeField)) as int?)
						?? -1;
					if (num < 0)
					{
						throw new ClientInformationException("Не удалось определить тип экспертизы", "Создание акта", AdoNetExceptionType.ProcessingBeforeRead, null, null);
					}
					// existingActs maps a group key to the act that gathers its cases. hashSet
					// collects only acts that receive at least one case, and only those acts are
					// saved.
					SortedList<string, MedicalActRequestTypes.MedicalAct> existingActs = new SortedList<string, MedicalActRequestTypes.MedicalAct>();
					HashSet<MedicalActRequestTypes.MedicalAct> hashSet = new HashSet<MedicalActRequestTypes.MedicalAct>();
					foreach (MedicalActRequestTypes.MedicalAct child in step.Acts)
					{
						// Only open acts of the resolved type can be reused; an act whose closed
						// flag is unset is skipped as well.
						if (child.Type.Value != num || child.IsClosed.IsNull || child.IsClosed.Value)
						{
							continue;
						}
						MedicalActResultTypes.AccountEntity childAccount = child.Account;
						string accountText;
						if (childAccount == null)
						{
							accountText = null;
						}
						else
						{
							accountText = childAccount.ToString();
						}
						// The key must have the same shape as the one built for each case further
						// down, type, account text (only when grouping by account) and grouping joined
						// by "_", or an open act will not be found again and a second act is created
						// for the same group.
						string key = !settings.GroupByAccount.IsNull && settings.GroupByAccount.Value
							? string.Format("{0}_{1}_{2}", num, accountText, child.Grouping.IsNull ? string.Empty : child.Grouping.Value)
							: string.Format("{0}_{1}", num, child.Grouping.IsNull ? string.Empty : child.Grouping.Value);
						// When two open acts share a key, the first one in Acts is kept.
						if (!existingActs.ContainsKey(key))
						{
							existingActs.Add(key, child);
						}
					}
					// text2 holds one Number shared by every act created in this run. The first
					// new act draws it from the "<name>_T<year>" counter and later new acts reuse
					// it. For example, three new acts all get the same Number, while each gets its
					// own TypeNumber, TotalNumber and YearNumber.
					string text2 = string.Empty;
					// All saves are collected as subprocesses of this transactional process and
					// run together at the end.
					Process blankProcess = new Process("BLANK_PROCESS");
					blankProcess.IsTransactional = true;
					MainMedicalAct mainAct = null;
					// With UseMainAct off, mainAct stays null and new acts get no main act.
					if (!settings.UseMainAct.IsNull && settings.UseMainAct.Value)
					{
						mainAct = GetOrCreateMainAct(step, num);
					}
					// procedures holds the status calls so they can be queued after the act and
					// case saves. caseActs records which act each case joins, and these links are
					// applied only once all acts are settled.
					LinkedList<Process> procedures = new LinkedList<Process>();
					Dictionary<CaseData, MedicalActRequestTypes.MedicalAct> caseActs = new Dictionary<CaseData, MedicalActRequestTypes.MedicalAct>();
					foreach (CaseData item2 in step.Cases)
					{
						// A case qualifies only if its type's flag is set and it is not already
						// linked to an act of that type. For type 2, EKMP defects also qualify a
						// case.
						if (num == 1 && (item2.MeeFlag.IsNull || !item2.MeeFlag.Value))
						{
							continue;
						}
						if (num == 2 && (item2.EkmpFlag.IsNull || !item2.EkmpFlag.Value) && item2.EkmpDefects.Count == 0)
						{
							continue;
						}
						if (num == 0 && (item2.MekFlag.IsNull || !item2.MekFlag.Value))
						{
							continue;
						}
						if (num == 1 && item2.MeeAct != null)
						{
							continue;
						}
						if (num == 2 && item2.EkmpAct != null)
						{
							continue;
						}
						if (num == 0 && item2.MekAct != null)
						{
							continue;
						}
						string text3 = string.Empty;
						MedicalActResultTypes.AccountEntity account = null;
						// The account comes from the case account's result, or else from its first
						// act's result. If neither exists it stays null, Convert.ToString gives an
						// empty string and the key prefix becomes, for example, "1_".
						if (!settings.GroupByAccount.IsNull && settings.GroupByAccount.Value)
						{
							if (item2.Account.Result != null)
							{
								account = item2.Account.Result.Account;
							}
							else if (item2.Account.Acts.Count > 0)
							{
								account = item2.Account.Acts[0].Result.Account;
							}
							text3 = string.Format("{0}_{1}", num, Convert.ToString(account));
						}
						else
						{
							text3 = string.Format("{0}", num);
						}
						string text4 = string.Empty;
						// Each grouping item's value for the case is joined with ", ". For
						// example, items yielding "A" and "B" for type 1 without account grouping
						// give text4 "A, B" and key "1_A, B". With account "X" the key becomes
						// "1_X_A, B".
						foreach (GroupingItem item3 in list)
						{
							object obj4 = item3.Evaluate(item2, null);
							string text5 = string.Empty;
							// Reference values contribute their inner value; a null result aborts
							// the whole run.
							if (obj4 is ReferenceValue referenceValue)
							{
								text5 = Convert.ToString(referenceValue.Value);
							}
							else if (obj4 != null)
							{
								text5 = Convert.ToString(obj4);
							}
							else
							{
								throw new Exception("Ошибка! Проверьте настройки группировки");
							}
							text4 = string.Concat(text4, text4 == string.Empty ? string.Empty : ", ", text5);
						}
						text3 = string.Concat(text3, "_", text4);
						// A missing key gets a new act, which is added to existingActs so later
						// cases with the same key join it.
						if (!existingActs.TryGetValue(text3, out MedicalActRequestTypes.MedicalAct value3))
						{
							value3 = (MedicalActRequestTypes.MedicalAct)EntityFactory.Create("IES.MEDICAL_ACT", true);
							value3.Request = step;
							value3.Type.Value = num;
							// The new act starts at zero so that case sums can be added to it
							// below.
							value3.Sum.Value = 0m;
							// The plan's expertise takes precedence over the request's own
							// expertise.
							if (step.Plan != null && step.Plan.Expertise != null)
							{
								value3.Expertise = (Expertise)step.Plan.Expertise.CreateReference();
							}
							else if (step.Expertise != null)
							{
								value3.Expertise = (Expertise)step.Expertise.CreateReference();
							}
							if (!step.Note.IsNull)
							{
								value3.Note.Value = step.Note.Value;
							}
							if (!step.ExtraNote.IsNull)
							{
								value3.ExtraNote.Value = step.ExtraNote.Value;
							}
							string logicalName;
							// The logical name selects the counter family; any type other than 1
							// and 2 uses "MEK".
							switch (num)
							{
							case 2:
								logicalName = "EKMP";
								break;
							case 1:
								logicalName = "MEE";
								break;
							default:
								logicalName = "MEK";
								break;
							}
							// Each GetNext draws the next value of a named counter: per type,
							// overall, per type and year, and, when an expertise is set, per
							// expertise code and year.
							int serialNumber = SerialNumbers.GetNext("IES.MEDICAL_ACT", logicalName);
							value3.TypeNumber.Value = serialNumber.ToString();
							serialNumber = SerialNumbers.GetNext("IES.MEDICAL_ACT", "ALL");
							value3.TotalNumber.Value = serialNumber.ToString();
							serialNumber = SerialNumbers.GetNext("IES.MEDICAL_ACT", string.Concat(logicalName, DateTime.Now.Year.ToString()));
							value3.YearNumber.Value = serialNumber.ToString();
							if (value3.Expertise != null)
							{
								serialNumber = SerialNumbers.GetNext("IES.MEDICAL_ACT", string.Format("{0}{1}", value3.Expertise.Code.Value, DateTime.Now.Year));
								value3.ExpertiseNumber.Value = serialNumber.ToString();
							}
							if (string.IsNullOrEmpty(text2))
							{
								serialNumber = SerialNumbers.GetNext("IES.MEDICAL_ACT", string.Concat(logicalName, "_T", DateTime.Now.Year.ToString()));
								text2 = serialNumber.ToString();
							}
							value3.Number.Value = text2;
							value3.Creator = UserContext.Current;
							value3.Account = account;
							if (mainAct != null)
							{
								value3.MainAct = mainAct;
							}
							// Stores the grouping text so that a later run rebuilds the same key
							// for this act.
							value3.Grouping.Value = text4;
							existingActs.Add(text3, value3);
						}
						// The case's type-specific sum is added to the act's current sum, so a
						// reused act keeps its earlier total and grows. A type outside 0 to 2 adds
						// nothing and links no case.
						if (num == 1)
						{
							caseActs.Add(item2, value3);
							PaymentLine sum = value3.Sum;
							sum.Value = sum.Value + (decimal)item2.GetNumber(CaseData.MeeSumField);
						}
						else if (num == 2)
						{
							caseActs.Add(item2, value3);
							PaymentLine sum = value3.Sum;
							sum.Value = sum.Value + (decimal)item2.GetNumber(CaseData.EkmpSumField);
						}
						else if (num == 0)
						{
							caseActs.Add(item2, value3);
							PaymentLine sum = value3.Sum;
							sum.Value = sum.Value + (decimal)item2.GetNumber(CaseData.MekSumField);
						}
						// The HashSet keeps each act once, however many cases it receives.
						hashSet.Add(value3);
						Hashtable hashtable = new Hashtable();
						// Queues one sp_SetExpertiseStatus call per qualifying case, passing the
						// case's account as text.
						hashtable.Add("SchetSluchAccomplished", Convert.ToString(item2.Account));
						procedures.AddLast(StoredProcedures.CreateCall("sp_SetExpertiseStatus", hashtable));
					}
					// The main act is inserted only when it is new and at least one act is saved.
					// It is queued ahead of the acts that reference it.
					if (hashSet.Count > 0 && mainAct != null && mainAct.IsNew)
					{
						blankProcess.AddSubprocess(mainAct.CreateInsertProcess());
					}
					// New acts are inserted, and reused acts are updated with their new sums.
					foreach (MedicalActRequestTypes.MedicalAct act in hashSet)
					{
						if (act.IsNew)
						{
							blankProcess.AddSubprocess(act.CreateInsertProcess());
						}
						else
						{
							blankProcess.AddSubprocess(act.CreateUpdateProcess());
						}
					}
					// Cases are linked to their acts only now, and their updates are queued after
					// the act subprocesses.
					foreach (KeyValuePair<CaseData, MedicalActRequestTypes.MedicalAct> pair in caseActs)
					{
						if (num == 1)
						{
							pair.Key.MeeAct = pair.Value;
						}
						else if (num == 2)
						{
							pair.Key.EkmpAct = pair.Value;
						}
						else if (num == 0)
						{
							pair.Key.MekAct = pair.Value;
						}
						blankProcess.AddSubprocess(pair.Key.CreateUpdateProcess());
					}
					// Status calls are queued last, after all act and case saves.
					foreach (Process procedure in procedures)
					{
						blankProcess.AddSubprocess(procedure);
					}
					// Runs everything that was queued; no act or case is saved before this call.
					blankProcess.Run();
				}
			}
		}

		/// <summary>
		/// Returns the first main act of the request whose type matches. If that act is closed, it
		/// throws instead of searching further. With no match it creates a new, unsaved main act,
		/// numbers it from the IES.MAIN_MEDICAL_ACT counters and copies the request's notes and
		/// expertise into it, leaving Execute to insert it.
		/// </summary>
		private MainMedicalAct GetOrCreateMainAct(MedicalAct step, int actType)
		{
			MainMedicalAct mainAct = null;
			foreach (MainMedicalAct item in step.MainActs)
			{
				if (item.Type.Value == actType)
				{
					mainAct = item;
					if (mainAct.IsClosed.IsNull || !mainAct.IsClosed.Value)
					{
						break;
					}
					throw new Exception("Переформирование акта невозможно! Существует закрытый акт.");
				}
			}
			if (mainAct == null)
			{
				string logicalName;
				switch (actType)
				{
				case 2:
					logicalName = "EKMP";
					break;
				case 1:
					logicalName = "MEE";
					break;
				default:
					logicalName = "MEK";
					break;
				}
				mainAct = (MainMedicalAct)EntityFactory.Create("IES.MAIN_MEDICAL_ACT", true);
				int serialNumber = SerialNumbers.GetNext("IES.MAIN_MEDICAL_ACT", logicalName);
				mainAct.TypeNumber.Value = serialNumber.ToString();
				serialNumber = SerialNumbers.GetNext("IES.MAIN_MEDICAL_ACT", "ALL");
				mainAct.TotalNumber.Value = serialNumber.ToString();
				serialNumber = SerialNumbers.GetNext("IES.MAIN_MEDICAL_ACT", string.Concat(logicalName, DateTime.Now.Year.ToString()));
				mainAct.YearNumber.Value = serialNumber.ToString();
				mainAct.Type.Value = actType;
				mainAct.Request = (MedicalAct)step.CreateReference();
				if (!step.Note.IsNull)
				{
					mainAct.Note.Value = step.Note.Value;
				}
				if (!step.ExtraNote.IsNull)
				{
					mainAct.ExtraNote.Value = step.ExtraNote.Value;
				}
				if (step.Plan != null && step.Plan.Expertise != null)
				{
					mainAct.Expertise = (Expertise)step.Plan.Expertise.CreateReference();
				}
				else if (step.Expertise != null)
				{
					mainAct.Expertise = (Expertise)step.Expertise.CreateReference();
				}
			}
			return mainAct;
		}
	}
}
