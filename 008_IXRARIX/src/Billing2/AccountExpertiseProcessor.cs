/*
 * Runs medical-economic expertise (МЭК) for an account or a single act, choosing the branch by the
 * current process name. Every branch reads IES.CRITERIA_GROUP records with the same field and join
 * selection and sorts them by SortOrder. The two account branches hand the sorted plan to
 * RunExpertise. The ExpertiseSluch branch does the whole run inline: it picks lexem and
 * compiled-script criteria, prepares their resolvers on a shared case selection, loads the act,
 * and runs each criterion to collect error codes. Inserts and updates go into a queue and are
 * executed only after every criterion has succeeded, followed by account recalculation; each
 * branch appends its log text to a dated file in its finally block.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Expertise.Errors;
using IXRARIX.Server.Expertise;
using Microsoft.CSharp;
using RaldaVia.Common;
using Process = RaldaVia.Common.Process;

namespace Billing2
{
    /// <summary>
    /// Компонент осуществляющий экспертизу
    /// </summary>
    internal partial class AccountExpertiseProcessor : ProcessComponent
    {
        /// <summary>
        /// The three process-name checks are separate ifs, not else-ifs. When the card is not of
        /// the expected type, the branch does nothing and control falls through to the next name
        /// check. The first two branches return after RunExpertise; the third ends at the end of
        /// the method.
        /// </summary>
        public override void Run(Process process, ProcessOutput output)
        {
            // Whole-account branch: the criteria groups are chosen by pay kind, entity type and
            // the active flag, not by a caller-supplied list.
            if (AppServices.TextMatcher.Matches(AppServices.ProcessNames.GetName(process), "ExpertiseSchet"))
            {
                // The as-cast yields null when the process card is not an AccountEntity, and the
                // branch is then skipped.
                MedicalActResultTypes.AccountEntity account = AppServices.ProcessCards.GetCard(process) as MedicalActResultTypes.AccountEntity;
                if (account != null)
                {
                    // This local is read with a direct string cast, so a non-string value throws.
                    // Null passes the cast and leads to the non-ReestrReMek pay filter below.
                    string parentProcessName = (string)AppServices.ProcessLookup.GetLocal(process, "ParentProcessName");
                    // The log is declared outside the try so the finally block can write whatever
                    // was gathered, even when the run fails.
                    StringBuilder log = new StringBuilder();
                    try
                    {
                        // Only the first cached insurance settings record is used. An empty cache
                        // makes the [0] index throw before any query is built.
                        InsuranceSource.Settings settings = ((RecordCacheBase<string, InsuranceSource.Settings>)CacheRegistry.InsuranceSettings.EmptyCast).GetValues()[0];
                        StringBuilder startLog = new StringBuilder();
                        // startTime is stamped into startLog and passed on, so elapsed times
                        // downstream are measured from this point.
                        DateTime startTime = DateTime.Now;
                        startLog.AppendFormat("Начало проведения МЭК: {0}", startTime).AppendLine();
                        AppServices.ProcessProgress.Report(process, 0, "Подготовка фильтров для проведения МЭК");

                        EntityQuery groupQuery = new EntityQuery("IES.CRITERIA_GROUP");
                        groupQuery.RefreshData = true;

                        // The pay-kind clauses are joined with Or, so a group passes when its
                        // ExpertiseDefPay equals any one of the values added below.
                        ParameterCollection payFilter = new ParameterCollection(JoinMode.Or);
                        // A ReestrReMek parent restricts the run to groups with ExpertiseDefPay 7.
                        // Every other parent, including a null one, takes values 1, 2 and 6, and 5
                        // under the condition below.
                        if (AppServices.TextMatcher.Matches(parentProcessName, "ReestrReMek"))
                        {
                            AppServices.Parameters.Add(payFilter, new FilterClause(CaseRecord.ExpertiseDefPay, new ConstantValue(7)));
                        }
                        else
                        {
                            AppServices.Parameters.Add(payFilter, new FilterClause(CaseRecord.ExpertiseDefPay, new ConstantValue(1)));
                            AppServices.Parameters.Add(payFilter, new FilterClause(CaseRecord.ExpertiseDefPay, new ConstantValue(2)));
                            // Value 5 is added only for an Invoice that is not a
                            // DispensaryInvoice, and only when the AttachDefectLetter flag is set
                            // in the settings.
                            if (account is Invoice && !(account is DispensaryInvoice) && AppServices.Flags.IsSet(AppServices.InsuranceOptions.AttachDefectLetter(settings)))
                            {
                                AppServices.Parameters.Add(payFilter, new FilterClause(CaseRecord.ExpertiseDefPay, new ConstantValue(5)));
                            }
                            AppServices.Parameters.Add(payFilter, new FilterClause(CaseRecord.ExpertiseDefPay, new ConstantValue(6)));
                        }

                        // payFilter is added as one nested clause, so its Or grouping is kept next
                        // to the entity-type and IsActive clauses.
                        ParameterCollection filter = new ParameterCollection();
                        AppServices.Parameters.Add(filter, payFilter);
                        // The entity type is resolved by name from IES.SCHET and then to its id,
                        // so only groups configured for that entity type are read.
                        AppServices.Parameters.Add(filter, new FilterClause(CaseRecord.EntityType, new ConstantValue(AppServices.EntityTypeIds.Get(AppServices.EntityTypes.Find("IES.SCHET")))));
                        AppServices.Parameters.Add(filter, new FilterClause(CaseRecord.IsActive, new ConstantValue(true)));
                        groupQuery.Filter = filter;

                        // The same selection is built in all three branches, and the criteria code
                        // further down reads these fields and joins. A field added or removed here
                        // should be matched in the other two branches.
                        MessageList selection = new MessageList();
                        AppServices.Selection.AddField(selection, CaseRecord.Name);
                        AppServices.Selection.AddField(selection, CaseRecord.ExpertiseDefPay);
                        AppServices.Selection.AddField(selection, CaseRecord.DateBegin);
                        AppServices.Selection.AddField(selection, CaseRecord.SortOrder);
                        AppServices.Selection.AddField(selection, CaseRecord.IsActive);
                        // This join pulls in the group's condition expression, which is evaluated
                        // against the account before the group's items are used.
                        AppServices.Selection.AddJoin(selection, new ConditionGroup(new Condition[] { CaseRecord.ConditionRef, GroupCondition.Expression }));
                        AppServices.Selection.AddJoin(selection, new ConditionGroup(new Condition[] { CaseRecord.EntityType, QueryType.Name }));
                        AppServices.Selection.AddJoin(selection, new ConditionGroup(new Condition[] { CaseRecord.QueryTypeRef, QueryType.Name }));
                        AppServices.Selection.AddJoin(selection, new ConditionGroup(new Condition[] { CaseRecord.Items, CriterionItem.Code }));
                        AppServices.Selection.AddJoin(selection, new ConditionGroup(new Condition[] { CaseRecord.Items, CriterionItem.DateBegin }));
                        AppServices.Selection.AddJoin(selection, new ConditionGroup(new Condition[] { CaseRecord.Items, CriterionItem.DateEnd }));
                        AppServices.Selection.AddJoin(selection, new ConditionGroup(new Condition[] { CaseRecord.Items, CriterionItem.OrderIndex }));
                        // Script source is reached through the IES.CRITERIA_ITEM_CODE context
                        // step. The lexem attributes below use IES.CRITERIA_ITEM_LEXEM instead, so
                        // each join targets its own item kind.
                        AppServices.Selection.AddJoin(selection, new ConditionGroup(new Condition[] { CaseRecord.Items, new ContextKey("IES.CRITERIA_ITEM_CODE"), ScriptCriterion.Script }));
                        AppServices.Selection.AddJoin(selection, new ConditionGroup(new Condition[] { CaseRecord.Items, new ContextKey("IES.CRITERIA_ITEM_LEXEM"), LexemCriterion.Lexem }));
                        AppServices.Selection.AddJoin(selection, new ConditionGroup(new Condition[] { CaseRecord.Items, new ContextKey("IES.CRITERIA_ITEM_LEXEM"), LexemCriterion.ErrorCode }));
                        AppServices.Selection.AddJoin(selection, new ConditionGroup(new Condition[] { CaseRecord.Items, new ContextKey("IES.CRITERIA_ITEM_LEXEM"), LexemCriterion.Message }));
                        AppServices.Selection.AddJoin(selection, new ConditionGroup(new Condition[] { CaseRecord.Items, new ContextKey("IES.CRITERIA_ITEM_LEXEM"), LexemCriterion.LogTiming }));
                        // The error code is reached through the lexem's Error link. The code later
                        // finds the matching error record by this code.
                        AppServices.Selection.AddJoin(selection, new ConditionGroup(new Condition[] { CaseRecord.Items, new ContextKey("IES.CRITERIA_ITEM_LEXEM"), LexemCriterion.Error, ExpertiseRecord.Code }));
                        AppServices.Queries.SetSelection(groupQuery, selection);

                        // The query runs once, and the plan is sorted by SortOrder, so groups are
                        // handled in their configured order rather than the order the rows came
                        // back in.
                        ExecutionPlan plan = AppServices.Queries.Execute(groupQuery);
                        AppServices.Plans.Sort(plan, new ExpertiseCommand(new Condition[] { CaseRecord.SortOrder }));
                        // This branch passes the literal "true" as the last argument, where the
                        // by-group branch passes the caller's ReCreateActParam value.
                        RunExpertise(account, log, startLog, plan, startTime, process, output, "true");
                        return;
                    }
                    catch (Exception e)
                    {
                        // The exception is rethrown to the caller; the finally block still runs
                        // and writes the log.
                        throw e;
                    }
                    finally
                    {
                        // Logging depends on _logOptions. The text is appended to a file named by
                        // the current day as day-month-year with dashes, so every run on the same
                        // day adds to one file.
                        if (AppServices.LogOptions.IsEnabled(_logOptions))
                        {
                            // The log directory is the ExpertiseLog subfolder next to the
                            // executing assembly's file, not the process working directory.
                            string logDirectory = Assembly.GetExecutingAssembly().Location;
                            logDirectory = Path.Combine(Path.GetDirectoryName(logDirectory), "ExpertiseLog");
                            // The folder is created on first use. File.AppendAllText below creates
                            // the file itself when it is absent.
                            if (!Directory.Exists(logDirectory))
                            {
                                Directory.CreateDirectory(logDirectory);
                            }
                            File.AppendAllText(Path.Combine(logDirectory, string.Format("{0:dd-MM-yyyy}.Log", DateTime.Now)), log.ToString());
                        }
                    }
                }
            }

            // By-group branch: the caller picks the criteria groups through the CriteriaGroupsList
            // process local instead of the pay-kind filter.
            if (AppServices.TextMatcher.Matches(AppServices.ProcessNames.GetName(process), "ExpertiseSchetByGroup"))
            {
                MedicalActResultTypes.AccountEntity account = AppServices.ProcessCards.GetCard(process) as MedicalActResultTypes.AccountEntity;
                if (account != null)
                {
                    StringBuilder log = new StringBuilder();
                    // The list is read with an as-cast, so a missing or wrongly typed value
                    // becomes null. The Count call below then throws inside the try, and the log
                    // is still written.
                    IList<ActEntry> criteriaGroupsList = AppServices.ProcessLookup.GetLocal(process, "CriteriaGroupsList") as IList<ActEntry>;
                    // ReCreateActParam is null when absent or not a string. It is only passed
                    // through to RunExpertise.
                    string reCreateActParam = AppServices.ProcessLookup.GetLocal(process, "ReCreateActParam") as string;
                    AppServices.ProcessProgress.Report(process, 0, "Подготовка фильтров для проведения МЭК по группам");
                    try
                    {
                        StringBuilder startLog = new StringBuilder();
                        DateTime startTime = DateTime.Now;
                        startLog.AppendFormat("Начало проведения МЭК: {0}", startTime).AppendLine();

                        // The list becomes a Guid array for the In filter. Each entry is cast to
                        // CaseRecord and its record id converted, so a list of three groups gives
                        // a three-element Guid[]. An entry of another type throws
                        // InvalidCastException.
                        Array criteriaGroupKeys = Array.CreateInstance(typeof(Guid), criteriaGroupsList.Count);
                        for (int i = 0; i < criteriaGroupKeys.Length; i++)
                        {
                            criteriaGroupKeys.SetValue(AppServices.Guids.ToGuid(AppServices.RecordIds.Get((CaseRecord)criteriaGroupsList[i])), i);
                        }

                        EntityQuery groupQuery = new EntityQuery("IES.CRITERIA_GROUP");
                        groupQuery.RefreshData = true;
                        ParameterCollection filter = new ParameterCollection();
                        // Only the Id In filter applies here, with no pay-kind, entity-type or
                        // IsActive clauses. Inactive groups named by the caller are therefore read
                        // as well.
                        AppServices.Parameters.Add(filter, new FilterClause(CaseRecord.Id, new ConstantValue(criteriaGroupKeys), FilterOperator.In));
                        groupQuery.Filter = filter;

                        MessageList selection = new MessageList();
                        AppServices.Selection.AddField(selection, CaseRecord.Name);
                        AppServices.Selection.AddField(selection, CaseRecord.ExpertiseDefPay);
                        AppServices.Selection.AddField(selection, CaseRecord.DateBegin);
                        AppServices.Selection.AddField(selection, CaseRecord.SortOrder);
                        AppServices.Selection.AddField(selection, CaseRecord.IsActive);
                        AppServices.Selection.AddJoin(selection, new ConditionGroup(new Condition[] { CaseRecord.ConditionRef, GroupCondition.Expression }));
                        AppServices.Selection.AddJoin(selection, new ConditionGroup(new Condition[] { CaseRecord.EntityType, QueryType.Name }));
                        AppServices.Selection.AddJoin(selection, new ConditionGroup(new Condition[] { CaseRecord.QueryTypeRef, QueryType.Name }));
                        AppServices.Selection.AddJoin(selection, new ConditionGroup(new Condition[] { CaseRecord.Items, CriterionItem.Code }));
                        AppServices.Selection.AddJoin(selection, new ConditionGroup(new Condition[] { CaseRecord.Items, CriterionItem.DateBegin }));
                        AppServices.Selection.AddJoin(selection, new ConditionGroup(new Condition[] { CaseRecord.Items, CriterionItem.DateEnd }));
                        AppServices.Selection.AddJoin(selection, new ConditionGroup(new Condition[] { CaseRecord.Items, CriterionItem.OrderIndex }));
                        AppServices.Selection.AddJoin(selection, new ConditionGroup(new Condition[] { CaseRecord.Items, new ContextKey("IES.CRITERIA_ITEM_CODE"), ScriptCriterion.Script }));
                        AppServices.Selection.AddJoin(selection, new ConditionGroup(new Condition[] { CaseRecord.Items, new ContextKey("IES.CRITERIA_ITEM_LEXEM"), LexemCriterion.Lexem }));
                        AppServices.Selection.AddJoin(selection, new ConditionGroup(new Condition[] { CaseRecord.Items, new ContextKey("IES.CRITERIA_ITEM_LEXEM"), LexemCriterion.ErrorCode }));
                        AppServices.Selection.AddJoin(selection, new ConditionGroup(new Condition[] { CaseRecord.Items, new ContextKey("IES.CRITERIA_ITEM_LEXEM"), LexemCriterion.Message }));
                        AppServices.Selection.AddJoin(selection, new ConditionGroup(new Condition[] { CaseRecord.Items, new ContextKey("IES.CRITERIA_ITEM_LEXEM"), LexemCriterion.LogTiming }));
                        AppServices.Selection.AddJoin(selection, new ConditionGroup(new Condition[] { CaseRecord.Items, new ContextKey("IES.CRITERIA_ITEM_LEXEM"), LexemCriterion.Error, ExpertiseRecord.Code }));
                        AppServices.Queries.SetSelection(groupQuery, selection);

                        ExecutionPlan plan = AppServices.Queries.Execute(groupQuery);
                        AppServices.Plans.Sort(plan, new ExpertiseCommand(new Condition[] { CaseRecord.SortOrder }));
                        // RunExpertise gets the same inputs as the whole-account branch, except
                        // that the last argument comes from the caller.
                        RunExpertise(account, log, startLog, plan, startTime, process, output, reCreateActParam);
                        return;
                    }
                    catch (Exception e)
                    {
                        // The exception is rethrown; the finally block below still writes the log.
                        throw e;
                    }
                    finally
                    {
                        // Same dated log append as in the whole-account branch, so both branches
                        // share one file per day.
                        if (AppServices.LogOptions.IsEnabled(_logOptions))
                        {
                            string logDirectory = Assembly.GetExecutingAssembly().Location;
                            logDirectory = Path.Combine(Path.GetDirectoryName(logDirectory), "ExpertiseLog");
                            if (!Directory.Exists(logDirectory))
                            {
                                Directory.CreateDirectory(logDirectory);
                            }
                            File.AppendAllText(Path.Combine(logDirectory, string.Format("{0:dd-MM-yyyy}.Log", DateTime.Now)), log.ToString());
                        }
                    }
                }
            }

            // Single-act branch: the process card must be an Act, and the whole expertise, saving
            // and recalculation happen inline here.
            if (AppServices.TextMatcher.Matches(AppServices.ProcessNames.GetName(process), "ExpertiseSluch"))
            {
                Act act = AppServices.ProcessCards.GetCard(process) as Act;
                if (act != null)
                {
                    StringBuilder log = new StringBuilder();
                    // When CriteriaGroupsList is missing, the try body does nothing. No act
                    // document is created, nothing is saved or written to output, and the finally
                    // block appends an empty log.
                    IList<ActEntry> criteriaGroupsList = AppServices.ProcessLookup.GetLocal(process, "CriteriaGroupsList") as IList<ActEntry>;
                    AppServices.ProcessProgress.Report(process, 0, "Подготовка фильтров для проведения МЭК по случаю");
                    try
                    {
                        if (criteriaGroupsList != null)
                        {
                            // The owning account is resolved from the act's account link. Later
                            // steps use it for dates, settings, case lookup and recalculation.
                            MedicalActResultTypes.AccountEntity account = AppServices.Accounts.Resolve(AppServices.ActLinks.GetAccountLink(act));
                            DataSource actDocument = null;
                            // The account needs exactly one act document. One is created with zero
                            // amounts, the next sequence number and the current time when the
                            // account has none; otherwise the existing one is reused.
                            if (AppServices.AccountActs.Get(account) == null)
                            {
                                // The sequence key includes the account code, so numbering runs
                                // separately per account. An account with code A1 draws from the
                                // key "A1-IES.SCHET_ACT".
                                int number = AppServices.Sequences.Next("IES.SCHET_ACT", string.Format("{0}-{1}", AppServices.AccountCodes.Get(account), "IES.SCHET_ACT"));
                                actDocument = (DataSource)AppServices.Entities.Create(account.Session, "IES.SCHET_ACT", true);
                                AppServices.DecimalValues.Set(AppServices.ActDocumentFields.Amount(actDocument), decimal.Zero);
                                AppServices.DecimalValues.Set(AppServices.ActDocumentFields.PaidAmount(actDocument), decimal.Zero);
                                AppServices.IntValues.Set(AppServices.ActDocumentFields.Number(actDocument), number);
                                AppServices.DateValues.Set(AppServices.ActDocumentFields.Date(actDocument), DateTime.Now);
                                // The new document is attached to the account before any criterion
                                // runs. Report items created later point to it, and
                                // OnExpertiseCompleted reads its id back through the account.
                                AppServices.AccountActs.Set(account, actDocument);
                            }
                            else
                            {
                                actDocument = AppServices.AccountActs.Get(account);
                            }

                            StringBuilder startLog = new StringBuilder();
                            DateTime startTime = DateTime.Now;
                            startLog.AppendFormat("Начало проведения МЭК: {0}", startTime).AppendLine();

                            // The selected groups become a Guid array for the In filter, as in the
                            // by-group branch. Each list entry must be a CaseRecord.
                            Array criteriaGroupKeys = Array.CreateInstance(typeof(Guid), criteriaGroupsList.Count);
                            for (int i = 0; i < criteriaGroupKeys.Length; i++)
                            {
                                criteriaGroupKeys.SetValue(AppServices.Guids.ToGuid(AppServices.RecordIds.Get((CaseRecord)criteriaGroupsList[i])), i);
                            }

                            EntityQuery groupQuery = new EntityQuery("IES.CRITERIA_GROUP");
                            groupQuery.RefreshData = true;
                            ParameterCollection filter = new ParameterCollection();
                            AppServices.Parameters.Add(filter, new FilterClause(CaseRecord.Id, new ConstantValue(criteriaGroupKeys), FilterOperator.In));
                            groupQuery.Filter = filter;

                            MessageList selection = new MessageList();
                            AppServices.Selection.AddField(selection, CaseRecord.Name);
                            AppServices.Selection.AddField(selection, CaseRecord.ExpertiseDefPay);
                            AppServices.Selection.AddField(selection, CaseRecord.DateBegin);
                            AppServices.Selection.AddField(selection, CaseRecord.SortOrder);
                            AppServices.Selection.AddField(selection, CaseRecord.IsActive);
                            // Unlike the other branches, this join uses ConditionRef cast to
                            // CompareOperator on its own, without the GroupCondition.Expression
                            // step.
                            AppServices.Selection.AddJoin(selection, new ConditionGroup((CompareOperator)CaseRecord.ConditionRef));
                            AppServices.Selection.AddJoin(selection, new ConditionGroup(new Condition[] { CaseRecord.EntityType, QueryType.Name }));
                            AppServices.Selection.AddJoin(selection, new ConditionGroup(new Condition[] { CaseRecord.QueryTypeRef, QueryType.Name }));
                            AppServices.Selection.AddJoin(selection, new ConditionGroup(new Condition[] { CaseRecord.Items, CriterionItem.Code }));
                            AppServices.Selection.AddJoin(selection, new ConditionGroup(new Condition[] { CaseRecord.Items, CriterionItem.DateBegin }));
                            AppServices.Selection.AddJoin(selection, new ConditionGroup(new Condition[] { CaseRecord.Items, CriterionItem.DateEnd }));
                            AppServices.Selection.AddJoin(selection, new ConditionGroup(new Condition[] { CaseRecord.Items, CriterionItem.OrderIndex }));
                            AppServices.Selection.AddJoin(selection, new ConditionGroup(new Condition[] { CaseRecord.Items, new ContextKey("IES.CRITERIA_ITEM_CODE"), ScriptCriterion.Script }));
                            AppServices.Selection.AddJoin(selection, new ConditionGroup(new Condition[] { CaseRecord.Items, new ContextKey("IES.CRITERIA_ITEM_LEXEM"), LexemCriterion.Lexem }));
                            AppServices.Selection.AddJoin(selection, new ConditionGroup(new Condition[] { CaseRecord.Items, new ContextKey("IES.CRITERIA_ITEM_LEXEM"), LexemCriterion.ErrorCode }));
                            AppServices.Selection.AddJoin(selection, new ConditionGroup(new Condition[] { CaseRecord.Items, new ContextKey("IES.CRITERIA_ITEM_LEXEM"), LexemCriterion.Message }));
                            AppServices.Selection.AddJoin(selection, new ConditionGroup(new Condition[] { CaseRecord.Items, new ContextKey("IES.CRITERIA_ITEM_LEXEM"), LexemCriterion.LogTiming }));
                            AppServices.Selection.AddJoin(selection, new ConditionGroup(new Condition[] { CaseRecord.Items, new ContextKey("IES.CRITERIA_ITEM_LEXEM"), LexemCriterion.Error, ExpertiseRecord.Code }));
                            AppServices.Queries.SetSelection(groupQuery, selection);

                            ExecutionPlan plan = AppServices.Queries.Execute(groupQuery);
                            AppServices.Plans.Sort(plan, new ExpertiseCommand(new Condition[] { CaseRecord.SortOrder }));
                            // Records how long building and running the group query took, measured
                            // from startTime.
                            startLog.AppendFormat("Вычитка всех фильтров: {0}", DateTime.Now - startTime).AppendLine();
                            // PrepareCriteria runs on the sorted plan and the account before any
                            // group condition is evaluated below.
                            PrepareCriteria(plan, account);

                            // Criteria are regrouped by the group's GroupIndex, and SortedList
                            // makes later loops go in ascending index. Groups with indexes 2, 1
                            // and 2 give two CaseGroups: index 1 first, then index 2 holding the
                            // items of both index-2 groups in plan order.
                            SortedList<int, CaseGroup> caseGroups = new SortedList<int, CaseGroup>();
                            // caseIndex stays null when the account is neither a RegistryAccount
                            // nor a LinkedAccount. FindPaidCase then receives null.
                            SortedList<string, CaseRecord> caseIndex = null;
                            if (account is RegistryAccount)
                            {
                                // The index is seeded from CaseIndex.Build, then every case is
                                // added under "accountNumber_caseNumber", so account 15 with case
                                // 7 gives the key "15_7". SortedList.Add throws ArgumentException
                                // on a key already present, including one produced by Build.
                                caseIndex = new SortedList<string, CaseRecord>(AppServices.CaseIndex.Build(AppServices.AccountCases.Get((RegistryAccount)account)));
                                foreach (CaseRecord caseRecord in AppServices.AccountCases.Get((RegistryAccount)account))
                                {
                                    caseIndex.Add(string.Format("{0}_{1}",
                                        AppServices.Texts.Of(AppServices.AccountFields.Number(AppServices.ActLinks.GetAccount(AppServices.CaseLinks.GetAct(caseRecord)))),
                                        AppServices.Texts.Of(AppServices.ActFields.CaseNumber(AppServices.CaseLinks.GetAct(caseRecord)))), caseRecord);
                                }
                            }
                            else if (account is LinkedAccount)
                            {
                                // A linked account uses its master's cases. The master is cast to
                                // RegistryAccount, so a master of any other type throws
                                // InvalidCastException.
                                caseIndex = new SortedList<string, CaseRecord>(AppServices.CaseIndex.Build(AppServices.AccountCases.Get((RegistryAccount)AppServices.LinkedAccounts.GetMaster(account))));
                                foreach (CaseRecord caseRecord in AppServices.AccountCases.Get((RegistryAccount)AppServices.LinkedAccounts.GetMaster(account)))
                                {
                                    caseIndex.Add(string.Format("{0}_{1}",
                                        AppServices.Texts.Of(AppServices.AccountFields.Number(AppServices.ActLinks.GetAccount(AppServices.CaseLinks.GetAct(caseRecord)))),
                                        AppServices.Texts.Of(AppServices.ActFields.CaseNumber(AppServices.CaseLinks.GetAct(caseRecord)))), caseRecord);
                                }
                            }

                            // The log header is "name - code", followed by the start and query
                            // timings gathered so far.
                            log.AppendFormat("{0} - {1}: ", AppServices.Texts.Of(AppServices.AccountFields.Name(account)), AppServices.Texts.Of(AppServices.AccountFields.Code(account))).AppendLine();
                            log.Append(startLog);

                            // A group is used when it has no condition, or when its condition
                            // evaluated against the account is true. The result is cast to bool,
                            // so a null or non-bool result throws.
                            foreach (CaseRecord criteriaGroup in plan)
                            {
                                if (AppServices.GroupFields.Condition(criteriaGroup) == null || (bool)AppServices.Conditions.Evaluate(AppServices.GroupFields.Condition(criteriaGroup), account, null))
                                {
                                    // The group's own item collection is sorted in place by
                                    // OrderIndex, so the criteria in each CaseGroup keep that
                                    // order.
                                    AppServices.Collections.Sort(AppServices.GroupFields.Items(criteriaGroup), new ExpertiseCommand(new Condition[] { CriterionItem.OrderIndex }));
                                    foreach (CriterionItem item in AppServices.GroupFields.Items(criteriaGroup))
                                    {
                                        // An item whose DateBegin is later than the account's
                                        // LoadDate is skipped. DateBegin 10 against LoadDate 5
                                        // skips the item; DateBegin 5 against LoadDate 10 keeps
                                        // it. Both nullable values are read with .Value, so a
                                        // missing one throws.
                                        if (!(AppServices.ItemFields.DateBegin(item).Value > AppServices.AccountFields.LoadDate(account).Value))
                                        {
                                            if (AppServices.ItemFields.DateEnd(item).HasValue || !(AppServices.ItemFields.DateEnd(item).Value < AppServices.AccountFields.LoadDate(account).Value))
                                            {
                                                CaseGroup caseGroup;
                                                // The CaseGroup for this GroupIndex is created on
                                                // first use and reused by later items and groups
                                                // with the same index.
                                                if (!caseGroups.TryGetValue(AppServices.Numbers.ToInt(AppServices.GroupFields.GroupIndex(criteriaGroup)), out caseGroup))
                                                {
                                                    caseGroup = new CaseGroup(new List<CriteriaEntry>(), AppServices.Numbers.ToInt(AppServices.GroupFields.GroupIndex(criteriaGroup)));
                                                    caseGroups.Add(AppServices.Numbers.ToInt(AppServices.GroupFields.GroupIndex(criteriaGroup)), caseGroup);
                                                }

                                                // A lexem item gets a LexemResolver filtered by
                                                // Act.Account → AccountLink.Id against the current
                                                // account. The group's condition passes through
                                                // Entries.Detach, or null when the group has none.
                                                if (item is LexemCriterion)
                                                {
                                                    LexemResolver lexemResolver = new LexemResolver((LexemCriterion)item, new FilterClause(new ConditionGroup(new Condition[] { Act.Account, AccountLink.Id }), new TypedParameter((ActEntry)account, (string)null)), null);
                                                    GroupCondition groupCondition = AppServices.GroupFields.GroupCondition(criteriaGroup);
                                                    caseGroup.Entries.Add(new CriteriaEntry(lexemResolver, item, groupCondition == null ? null : (GroupCondition)(object)AppServices.Entries.Detach(groupCondition)));
                                                }
                                                else
                                                {
                                                    // Script items are compiled at run time. Items that
                                                    // are neither lexem nor script criteria add no
                                                    // entry.
                                                    ScriptCriterion script = item as ScriptCriterion;
                                                    if (script != null)
                                                    {
                                                        // CodeDOM compiles the script source into an
                                                        // in-memory library. A new assembly is produced for
                                                        // every script item on every run.
                                                        using (CSharpCodeProvider provider = new CSharpCodeProvider())
                                                        {
                                                            CompilerParameters parameters = new CompilerParameters();
                                                            // The script may only use types from these five
                                                            // assemblies, found through GetAssemblyPath, plus
                                                            // System and System.Xml.
                                                            parameters.ReferencedAssemblies.Add(GetAssemblyPath("IES.Server.dll"));
                                                            parameters.ReferencedAssemblies.Add(GetAssemblyPath("IES.Entities.dll"));
                                                            parameters.ReferencedAssemblies.Add(GetAssemblyPath("RaldaVia.Entities.dll"));
                                                            parameters.ReferencedAssemblies.Add(GetAssemblyPath("RaldaVia.Common.dll"));
                                                            parameters.ReferencedAssemblies.Add(GetAssemblyPath("RaldaVia.Expressions.dll"));
                                                            parameters.ReferencedAssemblies.Add("System.Xml.dll");
                                                            parameters.ReferencedAssemblies.Add("System.dll");
                                                            parameters.GenerateInMemory = true;
                                                            parameters.GenerateExecutable = false;
                                                            parameters.IncludeDebugInformation = true;

                                                            // The script's Source field is compiled as a single
                                                            // compilation unit.
                                                            CompilerResults results = provider.CompileAssemblyFromSource(parameters, new string[] { AppServices.Texts.Of(AppServices.ScriptFields.Source(script)) });
                                                            // Warnings are ignored, and only real errors stop
                                                            // the run. With two warnings and one error, the
                                                            // exception reports one error with its line, column
                                                            // and text, and it propagates out of Run.
                                                            if (results.Errors.Count > 0)
                                                            {
                                                                StringBuilder errorText = new StringBuilder();
                                                                int errorCount = 0;
                                                                foreach (CompilerError error in results.Errors)
                                                                {
                                                                    if (!error.IsWarning)
                                                                    {
                                                                        errorCount++;
                                                                        errorText.AppendLine(string.Format("Строка:{0}, позиция:{1}, ошибка:{2}", error.Line, error.Column, error.ErrorText));
                                                                    }
                                                                }
                                                                if (errorCount > 0)
                                                                {
                                                                    throw new Exception(string.Format("Ошибка компиляции. Ошибок {0}\r\n{1}", errorCount, errorText.ToString()));
                                                                }
                                                            }

                                                            // The compiled assembly must hold exactly one type
                                                            // implementing an interface named IResolver. None or
                                                            // more than one throws.
                                                            Type[] types = results.CompiledAssembly.GetTypes();
                                                            Type resolverType = null;
                                                            foreach (Type type in types)
                                                            {
                                                                // GetInterface matches by the interface name only,
                                                                // not by a specific type from a referenced assembly.
                                                                if (type.GetInterface("IResolver") != null)
                                                                {
                                                                    if (resolverType == null)
                                                                    {
                                                                        resolverType = type;
                                                                    }
                                                                    else
                                                                    {
                                                                        throw new Exception("Неопределенность в выборе типа создаваемого класса");
                                                                    }
                                                                }
                                                            }
                                                            if (resolverType == null)
                                                            {
                                                                throw new Exception("Тип создаваемого класса  не определен");
                                                            }

                                                            // Activator needs a public parameterless
                                                            // constructor. When the created object is not an
                                                            // IResolver, the as-cast gives null and the item is
                                                            // silently left out.
                                                            IResolver resolver = Activator.CreateInstance(resolverType) as IResolver;
                                                            if (resolver != null)
                                                            {
                                                                GroupCondition groupCondition = AppServices.GroupFields.GroupCondition(criteriaGroup);
                                                                caseGroup.Entries.Add(new CriteriaEntry(resolver, item, groupCondition == null ? null : (GroupCondition)(object)AppServices.Entries.Detach(groupCondition)));
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            // caseSelection is shared by all resolvers. Each Prepare call adds
                            // what its criterion needs, and the act fields are appended
                            // afterwards, so all Prepare calls must finish before the act is
                            // loaded.
                            MessageList caseSelection = new MessageList();
                            // hasCriteria is true once any entry exists. Without entries, the
                            // expertise on the account is cleared instead of run.
                            bool hasCriteria = false;
                            Stopwatch sw = new Stopwatch();
                            log.AppendLine("");
                            foreach (CaseGroup caseGroup in caseGroups.Values)
                            {
                                foreach (CriteriaEntry entry in caseGroup.Entries)
                                {
                                    hasCriteria = true;
                                    // The stopwatch covers only Prepare and is reset after every
                                    // entry, so each logged time belongs to one criterion.
                                    sw.Start();
                                    AppServices.Resolvers.Prepare(entry.Resolver, caseSelection, account);
                                    sw.Stop();
                                    LexemCriterion lexemCriterion = entry.Criterion as LexemCriterion;
                                    // Preparation time is logged only for lexem criteria whose
                                    // LogTiming value is present and set.
                                    if (lexemCriterion != null && AppServices.LexemFields.LogTiming(lexemCriterion).HasValue && AppServices.Flags.IsSet(AppServices.LexemFields.LogTiming(lexemCriterion)))
                                    {
                                        log.AppendFormat("\tКритерий \"{0}\": {1}", AppServices.Texts.Of(AppServices.CriterionFields.Name(entry.Criterion)), sw.Elapsed).AppendLine();
                                    }
                                    sw.Reset();
                                }
                            }

                            if (hasCriteria)
                            {
                                AppServices.ProcessProgress.Report(process, 10, "Подготовка случаев для проведения МЭК");
                                // Act fields, the error name join and the account link join are
                                // added after the resolvers' fields, and the combined selection
                                // loads the act.
                                AppServices.Selection.AddField(caseSelection, Act.Id);
                                AppServices.Selection.AddField(caseSelection, Act.Number);
                                AppServices.Selection.AddField(caseSelection, Act.Date);
                                AppServices.Selection.AddField(caseSelection, Act.CaseId);
                                AppServices.Selection.AddField(caseSelection, Act.Status);
                                AppServices.Selection.AddField(caseSelection, Act.Amount);
                                AppServices.Selection.AddField(caseSelection, Act.PaidAmount);
                                AppServices.Selection.AddField(caseSelection, Act.DateBegin);
                                AppServices.Selection.AddField(caseSelection, Act.DateEnd);
                                AppServices.Selection.AddJoin(caseSelection, new ConditionGroup(new Condition[] { Act.Error, ErrorLink.Record, ExpertiseRecord.Name }));
                                AppServices.Selection.AddJoin(caseSelection, new ConditionGroup(new Condition[] { Act.Account, AccountLink.Id }));
                                AppServices.ActLoader.Load(act, caseSelection);

                                sw.Start();
                                // Loading the act's cases is timed separately. The count printed
                                // in the log is the constant 1 because this branch handles one
                                // act.
                                AppServices.ActLoader.LoadCases(act, false);
                                sw.Stop();
                                log.AppendFormat("Вычитка данных для экспертизы из счета: {0}     ({1} случаев)", sw.Elapsed, 1).AppendLine();
                                sw.Reset();
                                AppServices.ProcessProgress.Report(process, 20, "Подготовка завершена.");

                                // checking gathers insert and update processes in order; nothing
                                // is saved until every criterion has run without an exception. The
                                // pool is built from the current process and 1, and is waited on
                                // after the group loop.
                                ConcurrentQueue<Process> checking = new ConcurrentQueue<Process>();
                                ProcessPool pool = new ProcessPool(process, 1);
                                // Timings are keyed by criterion id, and AddOrUpdate keeps the
                                // latest value, so two entries with one id log a single time.
                                ConcurrentDictionary<Guid, TimeSpan> timings = new ConcurrentDictionary<Guid, TimeSpan>();
                                // The CheckPaidEarlier flag comes from the first cached settings
                                // record, like the settings in the whole-account branch. An empty
                                // cache throws here.
                                bool checkPaidEarlier = AppServices.Flags.IsSet(AppServices.InsuranceOptions.CheckPaidEarlier(((RecordCacheBase<string, InsuranceSource.Settings>)CacheRegistry.InsuranceSettings.EmptyCast).GetValues()[0]));
                                ConcurrentQueue<string> exceptions = new ConcurrentQueue<string>();
                                // processedCriterion names the criterion reported if the loop
                                // fails.
                                string processedCriterion = string.Empty;
                                try
                                {
                                    // An existing report item for the act is reused. Otherwise one
                                    // is created for the first group with errors and shared by
                                    // later groups, so Comment, ShowToMo and Level come only from
                                    // the group that created it.
                                    ReportItem reportItem = AppServices.ActReports.Find(act);
                                    foreach (CaseGroup caseGroup in caseGroups.Values)
                                    {
                                        StringBuilder messages = null;
                                        // Each group gets a fresh set of (error code, message)
                                        // pairs. Tuple equality merges identical pairs, and
                                        // CriteriaRunner.Run receives the set so it can add pairs
                                        // itself.
                                        HashSet<Tuple<string, string>> exeptNumsDepartment = new HashSet<Tuple<string, string>>();
                                        foreach (CriteriaEntry entry in caseGroup.Entries)
                                        {
                                            // processedCriterion is empty while Run executes and
                                            // names this criterion only after Run returns.
                                            processedCriterion = string.Empty;
                                            List<Process> preProcessList = new List<Process>();
                                            Stopwatch stopwatchOverhead = Stopwatch.StartNew();
                                            string message;
                                            // Run reports whether the criterion fired, returns a
                                            // message, may add error pairs and may append
                                            // processes to preProcessList.
                                            bool isCondition = AppServices.CriteriaRunner.Run(entry.Resolver, act, out message, exeptNumsDepartment, preProcessList);
                                            stopwatchOverhead.Stop();
                                            // The recorded time covers only the Run call. It is
                                            // keyed by the criterion's id converted to a Guid.
                                            timings.AddOrUpdate(AppServices.Guids.ToGuid(AppServices.CriterionFields.Id(entry.Criterion)), stopwatchOverhead.Elapsed, (k, v) => stopwatchOverhead.Elapsed);
                                            processedCriterion = string.Format("{0} {1}", AppServices.Guids.ToGuid(AppServices.CriterionFields.Id(entry.Criterion)), AppServices.Texts.Of(AppServices.CriterionFields.Name(entry.Criterion)));

                                            // When a lexem criterion fires, the pair added here
                                            // uses the error code of the resolver's first lexem.
                                            // Messages are concatenated with no separator into the
                                            // group's comment text.
                                            if (isCondition)
                                            {
                                                LexemResolver lx = entry.Resolver as LexemResolver;
                                                if (lx != null)
                                                {
                                                    exeptNumsDepartment.Add(new Tuple<string, string>(AppServices.Texts.Of(AppServices.ErrorFields.Code(AppServices.Lexems.First(AppServices.Resolvers.Lexems(lx)))), message));
                                                }
                                                if (message != null)
                                                {
                                                    if (messages == null)
                                                    {
                                                        messages = new StringBuilder();
                                                    }
                                                    messages.Append(message);
                                                }
                                            }

                                            // Processes returned by a criterion are queued in
                                            // order behind everything queued earlier, and run
                                            // together at save time.
                                            if (preProcessList.Count > 0)
                                            {
                                                foreach (Process proc in preProcessList)
                                                {
                                                    checking.Enqueue(proc);
                                                }
                                            }
                                        }

                                        // In group 1, for a Bill account with CheckPaidEarlier
                                        // set, a case already paid in a different act adds the
                                        // pair "9999" with its fixed message, which then goes
                                        // through the same error lookup as any other code.
                                        if (caseGroup.GroupIndex == 1 && account is Bill && checkPaidEarlier)
                                        {
                                            CaseRecord paidCase = FindPaidCase(act, caseIndex);
                                            if (AppServices.CaseLinks.GetPaidAct(paidCase) != null && !AppServices.Ids.Same(AppServices.EntityIds.Get(AppServices.CaseLinks.GetPaidAct(paidCase)), AppServices.EntityIds.Get(act)))
                                            {
                                                exeptNumsDepartment.Add(new Tuple<string, string>("9999", "Случай оплачен ранее в другом счёте"));
                                            }
                                        }

                                        // When the group produced any error pair, the report item
                                        // (if new) and one IES.ACT_ITEM_ERROR per pair are queued
                                        // for insert.
                                        if (exeptNumsDepartment.Count > 0)
                                        {
                                            if (reportItem == null)
                                            {
                                                // The new report item links the account, the act
                                                // document and the act, is marked as expertise, and
                                                // is queued for insert before its error items.
                                                reportItem = (ReportItem)AppServices.Entities.CreateNew("IES.SCHET_ACT_ITEM", true);
                                                AppServices.Entities.SetValue(reportItem, ReportItem.Account, AppServices.Entries.Of(AppServices.ActLinks.GetAccount(act)));
                                                AppServices.Entities.SetValue(reportItem, ReportItem.ActDocument, AppServices.Entries.Of(actDocument));
                                                AppServices.Entities.SetValue(reportItem, ReportItem.Act, AppServices.Entries.Of(act));
                                                AppServices.Entities.SetValue(reportItem, ReportItem.IsExpertise, true);
                                                checking.Enqueue(AppServices.EntityProcesses.Insert(reportItem));
                                                if (messages != null)
                                                {
                                                    AppServices.TextValues.Set(AppServices.ReportFields.Comment(reportItem), messages.ToString());
                                                }
                                                // ShowToMo is true only for group index 1. Level
                                                // stores the group index, so the report item records
                                                // which group produced it.
                                                if (caseGroup.GroupIndex == 1)
                                                {
                                                    AppServices.BoolValues.Set(AppServices.ReportFields.ShowToMo(reportItem), true);
                                                }
                                                else
                                                {
                                                    AppServices.BoolValues.Set(AppServices.ReportFields.ShowToMo(reportItem), false);
                                                }
                                                AppServices.LevelValues.Set(AppServices.ReportFields.Level(reportItem), caseGroup.GroupIndex);
                                            }

                                            foreach (Tuple<string, string> error in exeptNumsDepartment)
                                            {
                                                ExpertiseRecord errorRecord = null;
                                                // The error record is looked up only when the cache
                                                // holds the code, and it is matched for the
                                                // account's LoadDate. A code that is unknown, or has
                                                // no record for that date, throws; the loop's catch
                                                // then records that exception.
                                                if (ExpertiseErrorCache.Instance.ContainsCode(error.Item1))
                                                {
                                                    errorRecord = AppServices.ErrorLookup.Find(ExpertiseErrorCache.Instance, error.Item1, new DateTime?(AppServices.AccountFields.LoadDate(account).Value));
                                                }
                                                if (errorRecord == null)
                                                {
                                                    throw new Exception(string.Concat("Критерия вернула неизвестный код ошибки ", error.Item1, " на дату загрузки счёта."));
                                                }

                                                // Each error item points to the shared report item,
                                                // links the error record, and stores the pair's
                                                // message as extended text.
                                                ServiceItem errorItem = (ServiceItem)AppServices.Entities.CreateNew("IES.ACT_ITEM_ERROR", true);
                                                AppServices.Entities.SetValue(errorItem, ServiceItem.ReportItem, AppServices.Entries.Of(reportItem));
                                                AppServices.ErrorLinks.Set(errorItem, errorRecord);
                                                AppServices.TextValues.Set(AppServices.ErrorItemFields.Extended(errorItem), error.Item2);
                                                checking.Enqueue(AppServices.EntityProcesses.Insert(errorItem));
                                            }

                                            // In group 1 with errors, for a Bill account with
                                            // CheckPaidEarlier set, the paid-invoice link on the
                                            // found case is cleared. An update is queued only if
                                            // that changed the case.
                                            if (caseGroup.GroupIndex == 1 && AppServices.Accounts.Resolve(AppServices.ActLinks.GetAccountLink(act)) is Bill && checkPaidEarlier)
                                            {
                                                CaseRecord paidCase = (CaseRecord)AppServices.Entries.Of(FindPaidCase(act, caseIndex));
                                                AppServices.CaseLinks.SetPaidInvoice(paidCase, null);
                                                if (AppServices.ChangeTracking.IsModified(paidCase))
                                                {
                                                    checking.Enqueue(AppServices.EntityProcesses.Update(paidCase));
                                                }
                                            }
                                        }
                                        else if (caseGroup.GroupIndex == 1 && account is Bill && checkPaidEarlier)
                                        {
                                            CaseRecord paidCase = FindPaidCase(act, caseIndex);
                                            if (AppServices.CaseLinks.GetPaidAct(paidCase) == null || !AppServices.Ids.Same(AppServices.EntityIds.Get(AppServices.CaseLinks.GetPaidAct(paidCase)), AppServices.EntityIds.Get(act)))
                                            {
                                                CaseRecord currentCase = (CaseRecord)AppServices.Entries.Of(paidCase);
                                                AppServices.CaseLinks.SetPaidInvoice(currentCase, (InvoiceCase)(object)AppServices.Entries.Of(act));
                                                if (AppServices.ChangeTracking.IsModified(currentCase))
                                                {
                                                    checking.Enqueue(AppServices.EntityProcesses.Update(currentCase));
                                                }
                                            }
                                        }

                                        // After each group, an update of the act is queued
                                        // whenever change tracking reports it modified.
                                        if (AppServices.ChangeTracking.IsModified(act))
                                        {
                                            checking.Enqueue(AppServices.EntityProcesses.Update(act));
                                        }
                                    }
                                    // Waits on the pool once every group has been handled.
                                    AppServices.Pools.Wait(pool);
                                }
                                catch (Exception ex)
                                {
                                    exceptions.Enqueue(string.Format("Критерия: {0}, Ошибка: {1}", processedCriterion, ex));
                                }

                                log.AppendLine("");
                                // Logs each criterion's recorded time; criteria that never ran
                                // print a name with no time. Every resolver is released here,
                                // whether the loop finished or not.
                                foreach (CaseGroup caseGroup in caseGroups.Values)
                                {
                                    foreach (CriteriaEntry entry in caseGroup.Entries)
                                    {
                                        log.AppendFormat("\tКритерий \"{0}\": ", AppServices.Texts.Of(AppServices.CriterionFields.Name(entry.Criterion)));
                                        TimeSpan elapsed;
                                        if (timings.TryGetValue(AppServices.Guids.ToGuid(AppServices.CriterionFields.Id(entry.Criterion)), out elapsed))
                                        {
                                            log.AppendFormat("{0}", elapsed).AppendLine();
                                        }
                                        AppServices.Resolvers.Release(entry.Resolver);
                                    }
                                }

                                // Stored failures are joined, separated by blank lines, and
                                // thrown. Nothing in checking is executed and the account is not
                                // recalculated.
                                if (exceptions.Count > 0)
                                {
                                    StringBuilder sexeptions = new StringBuilder();
                                    foreach (string s1 in exceptions)
                                    {
                                        sexeptions.AppendLine(s1);
                                        sexeptions.AppendLine("");
                                    }
                                    throw new Exception(sexeptions.ToString());
                                }

                                AppServices.ProcessProgress.Report(process, 100, "Экспертиза проведена. Сохранение результатов");
                                sw.Start();
                                // The account's previous expertise results are deleted first. The
                                // queued processes then run in enqueue order, so a report item is
                                // inserted before its error items.
                                AppServices.Storage.Delete(AppServices.EntityProcesses.DeleteByAccount(account));
                                AppServices.Storage.Execute(checking.ToList(), false, null);
                                sw.Stop();
                                log.AppendFormat("Сохранение результатов: {0}", sw.Elapsed).AppendLine();
                                sw.Reset();
                            }
                            else
                            {
                                // With no criteria at all, the account's expertise state is
                                // cleared instead of saving new results.
                                AppServices.AccountState.ClearExpertise(account);
                            }

                            sw.Start();
                            // The account is recalculated both after saving results and after
                            // clearing, and the time is logged.
                            AppServices.Recalculation.RecalcAccount(AppServices.Guids.ToGuid(AppServices.AccountIds.Get(account)));
                            sw.Stop();
                            log.AppendFormat("Перерасчет счета: {0}", sw.Elapsed).AppendLine();
                            sw.Reset();

                            // Completion rules get the account id and the act document id, read
                            // back through the account.
                            AppServices.Rules.OnExpertiseCompleted(AppServices.Guids.ToGuid(AppServices.AccountIds.Get(account)), AppServices.Guids.ToGuid(AppServices.ActDocumentIds.Get(AppServices.AccountActs.Get(account))));
                            log.AppendFormat("Проведение МЭК завершено: {0}  ({1})", DateTime.Now, DateTime.Now - startTime).AppendLine().AppendLine();
                            // The act document is written to the process output as the response.
                            AppServices.ResponseWriter.Write(output, process, AppServices.Entries.Of(actDocument));
                        }
                    }
                    catch (Exception e)
                    {
                        // The exception is rethrown; the finally block still appends the log
                        // gathered so far.
                        throw e;
                    }
                    finally
                    {
                        // Same dated log append as the other branches. Output from all three
                        // branches for the same day goes into one file.
                        if (AppServices.LogOptions.IsEnabled(_logOptions))
                        {
                            string logDirectory = Assembly.GetExecutingAssembly().Location;
                            logDirectory = Path.Combine(Path.GetDirectoryName(logDirectory), "ExpertiseLog");
                            if (!Directory.Exists(logDirectory))
                            {
                                Directory.CreateDirectory(logDirectory);
                            }
                            File.AppendAllText(Path.Combine(logDirectory, string.Format("{0:dd-MM-yyyy}.Log", DateTime.Now)), log.ToString());
                        }
                    }
                }
            }
        }
    }
}
