/*
 * Runs the medical expertise actions: it starts the expertise run, links accounts to an expertise
 * in bulk, cancels or deletes selections, recalculates an account's sums, marks and unmarks items
 * with error code "426", and builds re-expertise selections from insurer acts. ExecuteProcess
 * compares the process name with each action name in turn and runs only the first branch that
 * matches. Branches either queue save commands on the incoming process or fill a new process and
 * run it at once through ProcessExecutor. ExpertiseWorker.RunResolvers runs per act and writes
 * service lines, errors, timings and side processes into shared collections keyed by group id and
 * error key.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using RaldaVia.Common;
using IXRARIX.Server.Expertise;
using Expertise.Errors;

namespace App.MedicalExpertise
{
    internal partial class MedicalExpertiseHandler : ProcessHandlerBase
    {
        /// <summary>
        /// Runs once, before the type is first used. It registers the setting
        /// "ExpertiseMeeEkmpLogEnabled" with default "0" and keeps the returned value in the static
        /// LogEnabled, so all handler instances share it.
        /// </summary>
        static MedicalExpertiseHandler()
        {
            LogEnabled = AppServices.Settings.Register("ExpertiseMeeEkmpLogEnabled", "Логирование процесса проведения МЭЭ/ЭКМП", "0");
        }

        public MedicalExpertiseHandler()
        {
            // Snapshot isolation is passed to EntityLoader.LoadChildren in both cancel paths of
            // ExecuteProcess, so child entities are read with this isolation level rather than the
            // default one.
            SaveIsolation = IsolationLevel.Snapshot;
        }

        /// <summary>
        /// Starts from the base actions and appends nine names. ExecuteProcess tests these same
        /// strings, so a name added here without a matching branch there does nothing when it is
        /// run. RecalcWithChanges is the only action given an entity name.
        /// </summary>
        public override List<ActionDescriptor> GetProcessList()
        {
            List<ActionDescriptor> actions = AppServices.ActionCatalog.GetBaseActions(this);
            actions.Add(new ActionDescriptor("MedicalExpertiseProcess", null));
            actions.Add(new ActionDescriptor("MedicalExpertiseCancel", null));
            actions.Add(new ActionDescriptor("MedicalExpertiseDelete", null));
            actions.Add(new ActionDescriptor("MedicalExpertiseSelectAllReestrs", null));
            actions.Add(new ActionDescriptor("RecalcWithChanges", "IXRARIX.SCHET"));
            actions.Add(new ActionDescriptor("SelectItem", null));
            actions.Add(new ActionDescriptor("UnselectItem", null));
            actions.Add(new ActionDescriptor("NewSelection", null));
            actions.Add(new ActionDescriptor("NewSelectionMain", null));
            return actions;
        }

        /// <summary>
        /// Every branch reads the name again and compares it through TextMatcher, and a name that
        /// matches no branch leaves the method without effect. The main argument comes from
        /// ProcessArguments and named values come from ProcessLookup. The casts on both throw when
        /// the caller supplies a value of another type.
        /// </summary>
        public override void ExecuteProcess(Process process, ProcessOutput output)
        {
            if (AppServices.TextMatcher.AreEqual(AppServices.ProcessNames.GetName(process), "MedicalExpertiseProcess"))
            {
                try
                {
                    // Start returns a task and Wait blocks the caller until the whole expertise
                    // run has finished. Only AggregateException is caught and shown to the client
                    // as an error message, so exceptions of any other type reach the caller.
                    AppServices.TaskWaiter.Wait(AppServices.ExpertiseLauncher.Start(this, process, output));
                }
                catch (AggregateException ex)
                {
                    AppServices.ClientMessages.ShowError(process, "Ошибка проведения медицинской экспертизы", AppServices.ErrorFormatter.Format(ex));
                }
            }
            else if (AppServices.TextMatcher.AreEqual(AppServices.ProcessNames.GetName(process), "MedicalExpertiseSelectAllReestrs"))
            {
                // The argument must be the expertise document and "lexem" a GroupingItem. For each
                // account the query returns, a new expertise-account record is created and linked
                // to both the account and the expertise, and its insert is queued on the incoming
                // process. The inserts are therefore saved with that process, not here.
                ExpertiseDocument expertise = (ExpertiseDocument)AppServices.ProcessArguments.GetArgument(process);
                GroupingItem lexem = (GroupingItem)AppServices.ProcessLookup.GetValue(process, "lexem");
                foreach (MedicalActResultTypes.AccountEntity account in AppServices.QueryRunner.Execute(new EntityQuery("IXRARIX.SCHET", lexem)))
                {
                    ExpertiseAccount expertiseAccount = (ExpertiseAccount)AppServices.EntityFactory.Create("IXRARIX.MEDICAL_EXPERTISE_SCHET", true);
                    AppServices.AccountLinker.Link(expertiseAccount, account);
                    AppServices.ExpertiseLinker.Link(expertiseAccount, expertise);
                    AppServices.ProcessQueue.Add(process, AppServices.SaveCommands.Insert(expertiseAccount));
                }
            }
            else if (AppServices.TextMatcher.AreEqual(AppServices.ProcessNames.GetName(process), "MedicalExpertiseCancel"))
            {
                // The selection holds ExpertiseCase items when "isReexp" is true and
                // ExpertiseAccount items otherwise. The foreach casts each item, so the flag must
                // agree with what the selection contains.
                ExecutionPlan selection = (ExecutionPlan)AppServices.ProcessArguments.GetArgument(process);
                // Unboxing to bool throws when "isReexp" is missing or null, so the caller must
                // always set it for a cancel.
                if ((bool)AppServices.ProcessLookup.GetValue(process, "isReexp"))
                {
                    foreach (ExpertiseCase expertiseCase in selection)
                    {
                        // The column list has the case key, the path from service line to errors,
                        // and the request. ChildLoader loads these before LoadChildren reads the
                        // children under SaveIsolation, so the sanction check and the error
                        // deletion below see current data.
                        MessageList columns = new MessageList();
                        AppServices.ColumnLists.Add(columns, ExpertiseCase.KeyField);
                        AppServices.PathLists.Add(columns, new ConditionGroup(new Condition[] { ExpertiseCase.ServiceLineField, ServiceLine.ErrorsField }));
                        AppServices.PathLists.Add(columns, new ConditionGroup((CompareOperator)ExpertiseAccount.RequestField));
                        AppServices.ChildLoader.Load(expertiseCase, columns);
                        AppServices.EntityLoader.LoadChildren(expertiseCase, true, true, SaveIsolation);
                        // A case with a sanction is skipped entirely. For a case without one, only
                        // the errors of its service line are deleted; the case and the line stay,
                        // and the line's changes are queued on the incoming process.
                        if (AppServices.CaseSanctions.Get(expertiseCase) == null)
                        {
                            AppServices.Deleter.DeleteAll(AppServices.ServiceLineErrors.Get(AppServices.CaseServiceLine.Get(expertiseCase)));
                            AppServices.ProcessQueue.Add(process, AppServices.SaveCommands.SaveChanges(AppServices.CaseServiceLine.Get(expertiseCase)));
                        }
                    }
                }
                else
                {
                    foreach (ExpertiseAccount account in selection)
                    {
                        MessageList columns = new MessageList();
                        AppServices.ColumnLists.Add(columns, ExpertiseAccount.KeyField);
                        // This uses the same loading pattern as the case branch, but the path
                        // starts from the account's service lines, so the errors of every line of
                        // the account are loaded in one call.
                        AppServices.PathLists.Add(columns, new ConditionGroup(new Condition[] { ExpertiseAccount.ServiceLinesField, ServiceLine.ErrorsField }));
                        AppServices.PathLists.Add(columns, new ConditionGroup((CompareOperator)ExpertiseAccount.RequestField));
                        AppServices.ChildLoader.Load(account, columns);
                        AppServices.EntityLoader.LoadChildren(account, true, true, SaveIsolation);
                        // An account with a sanction is left as it is. For one without, the errors
                        // of each line are marked for deletion first, then the counter is reset,
                        // and then the lines and cases themselves are marked for deletion.
                        if (AppServices.AccountSanctions.Get(account) == null)
                        {
                            foreach (ServiceLine line in AppServices.ExpertiseAccountChildren.GetServiceLines(account))
                            {
                                AppServices.Deleter.DeleteAll(AppServices.ServiceLineErrors.Get(line));
                            }
                            // The counter is set to 0 so that it agrees with the service line and
                            // case lists, which are emptied in the next two steps.
                            AppServices.PropertySetter.SetValue(AppServices.ExpertiseAccountCounters.GetCount(account), 0);
                            AppServices.Deleter.DeleteAll(AppServices.ExpertiseAccountChildren.GetServiceLines(account));
                            AppServices.Deleter.DeleteAll(AppServices.ExpertiseAccountChildren.GetCases(account));
                            // SaveGraph saves the account together with its changed children, so
                            // the deletions and the counter reset are queued as a single save on
                            // the incoming process.
                            AppServices.ProcessQueue.Add(process, AppServices.SaveCommands.SaveGraph(account));
                        }
                    }
                }
            }
            else if (AppServices.TextMatcher.AreEqual(AppServices.ProcessNames.GetName(process), "MedicalExpertiseDelete"))
            {
                // There are four paths. With "isReexp" true, cases are dropped either from the
                // expertise or from queryResult. Otherwise accounts are dropped either from the
                // expertise or from queryResult. When both the expertise and queryResult are null
                // or empty, nothing happens. The expertise takes precedence over queryResult
                // whenever both are given.
                ExpertiseDocument expertise = (ExpertiseDocument)AppServices.ProcessArguments.GetArgument(process);
                bool isReexp = (bool)AppServices.ProcessLookup.GetValue(process, "isReexp");
                ExecutionPlan queryResult = (ExecutionPlan)AppServices.ProcessLookup.GetValue(process, "queryResult");
                ParameterCollection filters = new ParameterCollection();
                if (isReexp)
                {
                    if (expertise != null)
                    {
                        // Two filter clauses are built: one compares the expertise field with this
                        // document, and one compares the request field with a typed parameter that
                        // is constructed with null arguments.
                        AppServices.FilterLists.Add(filters, new FilterClause(new ConditionGroup((CompareOperator)ExpertiseCase.ExpertiseField), new TypedParameter((ActEntry)expertise, null)));
                        AppServices.FilterLists.Add(filters, new FilterClause(new ConditionGroup((CompareOperator)ExpertiseCase.RequestField), new TypedParameter("IXRARIX.MEDICAL_REQUEST", null, null)));
                        EntityQuery caseQuery = new EntityQuery("IXRARIX.MEDICAL_EXPERTISE_SCHET_SLUCH_ACCOMPLISHED");
                        ((FilterableQuery)caseQuery).Filters = filters;
                        // Each matching case is removed by its own call to
                        // sp_DropMedicalExpertiseSSA, with its id passed under "Id". The calls run
                        // immediately instead of being queued on the process.
                        foreach (ExpertiseCase expertiseCase in AppServices.QueryRunner.Execute(caseQuery))
                        {
                            Hashtable arguments = new Hashtable();
                            AppServices.TableWriter.Put(arguments, "Id", AppServices.EntityIds.GetId(expertiseCase));
                            AppServices.StoredProcedures.Execute("sp_DropMedicalExpertiseSSA", arguments);
                        }
                    }
                    else if (queryResult != null && AppServices.ResultCounter.Count(queryResult) > 0)
                    {
                        // Without an expertise, the cases already in queryResult are dropped one
                        // by one through the same stored procedure. The filter list built above is
                        // not used on this path.
                        foreach (ExpertiseCase expertiseCase in queryResult)
                        {
                            Hashtable arguments = new Hashtable();
                            AppServices.TableWriter.Put(arguments, "Id", AppServices.EntityIds.GetId(expertiseCase));
                            AppServices.StoredProcedures.Execute("sp_DropMedicalExpertiseSSA", arguments);
                        }
                    }
                }
                else if (expertise != null)
                {
                    // This mirrors the case filter, but it is built on the ExpertiseAccount
                    // fields, and each matching account is dropped through
                    // sp_DropMedicalExpertiseSchet. No check for existing requests is made on this
                    // path.
                    AppServices.FilterLists.Add(filters, new FilterClause(new ConditionGroup((CompareOperator)ExpertiseAccount.ExpertiseField), new TypedParameter((ActEntry)expertise, null)));
                    AppServices.FilterLists.Add(filters, new FilterClause(new ConditionGroup((CompareOperator)ExpertiseAccount.RequestField), new TypedParameter("IXRARIX.MEDICAL_REQUEST", null, null)));
                    EntityQuery accountQuery = new EntityQuery("IXRARIX.MEDICAL_EXPERTISE_SCHET");
                    ((FilterableQuery)accountQuery).Filters = filters;
                    foreach (ExpertiseAccount account in AppServices.QueryRunner.Execute(accountQuery))
                    {
                        Hashtable arguments = new Hashtable();
                        AppServices.TableWriter.Put(arguments, "Id", AppServices.EntityIds.GetId(account));
                        AppServices.StoredProcedures.Execute("sp_DropMedicalExpertiseSchet", arguments);
                    }
                }
                else if (queryResult != null && AppServices.ResultCounter.Count(queryResult) > 0)
                {
                    // Only on this path is each account checked for linked request accounts before
                    // it is dropped. Because drops run one at a time, the exception for a later
                    // account is raised after the stored procedure has already run for earlier
                    // accounts in queryResult.
                    foreach (ExpertiseAccount account in queryResult)
                    {
                        EntityQuery requestQuery = new EntityQuery("IXRARIX.MEDICAL_REQUEST_SCHET");
                        ((FilterableQuery)requestQuery).MaxRows = 1;
                        ParameterCollection requestFilters = new ParameterCollection();
                        // The filter follows MedicalRequestAccount to its expertise account and
                        // compares that account's id with the id of the current account.
                        AppServices.FilterLists.Add(requestFilters, new FilterClause(new ConditionGroup(new Condition[] { MedicalRequestAccount.ExpertiseAccountField, ExpertiseAccount.IdField }), new ValueParameter(AppServices.EntityKeys.GetIdValue(account))));
                        ((FilterableQuery)requestQuery).Filters = requestFilters;
                        if (AppServices.ResultCounter.Count(AppServices.QueryRunner.Execute(requestQuery)) > 0)
                        {
                            throw new RaldaVia.Exceptions.ClientInformationException("Удаление невозможно!\r\nСуществуют сформированные заявки.", "Удаление отобранного счёта", MessageImportance.Error, null, null);
                        }
                        Hashtable arguments = new Hashtable();
                        AppServices.TableWriter.Put(arguments, "Id", AppServices.EntityIds.GetId(account));
                        AppServices.StoredProcedures.Execute("sp_DropMedicalExpertiseSchet", arguments);
                    }
                }
            }
            else if (AppServices.TextMatcher.AreEqual(AppServices.ProcessNames.GetName(process), "RecalcWithChanges"))
            {
                // The argument must be the account's Guid. The steps are: load the account's
                // groups, recalculate entries and cases, set the group sums, save them, total the
                // acts that were touched, save those, and finally recalculate the account. Each
                // later step reads what the earlier steps saved.
                Guid accountId = (Guid)AppServices.ProcessArguments.GetArgument(process);
                // The filter walks from the group to its register, then to the register's account,
                // then to the account id, so every group under the account is loaded.
                EntityQuery groupQuery = new EntityQuery("IXRARIX.SCHET_SLUCH_ACCOMPLISHED");
                ((FilterableQuery)groupQuery).Filters = new FilterClause(new ConditionGroup(new Condition[] { ActGroup.RegisterField, AccountRegister.AccountField, MedicalActResultTypes.AccountEntity.IdField }), new ValueParameter((object)accountId));
                // The group sums, status, dates and result are loaded because the steps below read
                // or overwrite them.
                AppServices.ColumnLists.Add(AppServices.QueryColumns.Get(groupQuery), ActGroup.InvoicedSumField);
                AppServices.ColumnLists.Add(AppServices.QueryColumns.Get(groupQuery), ActGroup.PaidSumField);
                AppServices.ColumnLists.Add(AppServices.QueryColumns.Get(groupQuery), ActGroup.WithheldSumField);
                AppServices.ColumnLists.Add(AppServices.QueryColumns.Get(groupQuery), ActGroup.AcceptedSumField);
                AppServices.ColumnLists.Add(AppServices.QueryColumns.Get(groupQuery), ActGroup.StatusField);
                AppServices.ColumnLists.Add(AppServices.QueryColumns.Get(groupQuery), ActGroup.StartDateField);
                AppServices.ColumnLists.Add(AppServices.QueryColumns.Get(groupQuery), ActGroup.EndDateField);
                AppServices.ColumnLists.Add(AppServices.QueryColumns.Get(groupQuery), ActGroup.ResultField);
                // The paths below load the sums of the main case and of every case, the entries
                // with the code, name and reference values of their records, the request and
                // result sums, and the request and result acts. These are the data the entry and
                // case recalculation and the act collection read.
                AppServices.PathLists.Add(AppServices.QueryColumns.Get(groupQuery), new ConditionGroup(new Condition[] { ActGroup.MainCaseField, CaseData.WithheldSumField }));
                AppServices.PathLists.Add(AppServices.QueryColumns.Get(groupQuery), new ConditionGroup(new Condition[] { ActGroup.MainCaseField, CaseData.PaidSumField }));
                AppServices.PathLists.Add(AppServices.QueryColumns.Get(groupQuery), new ConditionGroup(new Condition[] { ActGroup.CasesField, CaseData.WithheldSumField }));
                AppServices.PathLists.Add(AppServices.QueryColumns.Get(groupQuery), new ConditionGroup(new Condition[] { ActGroup.CasesField, CaseData.PaidSumField }));
                AppServices.PathLists.Add(AppServices.QueryColumns.Get(groupQuery), new ConditionGroup(new Condition[] { ActGroup.CasesField, CaseData.PaidSumField }));
                AppServices.PathLists.Add(AppServices.QueryColumns.Get(groupQuery), new ConditionGroup(new Condition[] { ActGroup.CasesField, CaseData.PaidSumField }));
                AppServices.PathLists.Add(AppServices.QueryColumns.Get(groupQuery), new ConditionGroup(new Condition[] { ActGroup.CasesField, CaseData.EntriesField, CompareOperator.AllColumns }));
                AppServices.PathLists.Add(AppServices.QueryColumns.Get(groupQuery), new ConditionGroup(new Condition[] { ActGroup.CasesField, CaseData.EntriesField, CaseEntry.RecordField, RecordFields.CodeField }));
                AppServices.PathLists.Add(AppServices.QueryColumns.Get(groupQuery), new ConditionGroup(new Condition[] { ActGroup.CasesField, CaseData.EntriesField, CaseEntry.RecordField, RecordFields.NameField }));
                AppServices.PathLists.Add(AppServices.QueryColumns.Get(groupQuery), new ConditionGroup(new Condition[] { ActGroup.CasesField, CaseData.EntriesField, CaseEntry.RecordField, RecordFields.RefField, CompareOperator.AllColumns }));
                AppServices.PathLists.Add(AppServices.QueryColumns.Get(groupQuery), new ConditionGroup(new Condition[] { ActGroup.CasesField, CaseData.EntriesField, CaseEntry.RecordField, RecordFields.RefField, ColumnNames.ValueField, CompareOperator.AllColumns }));
                AppServices.PathLists.Add(AppServices.QueryColumns.Get(groupQuery), new ConditionGroup(new Condition[] { ActGroup.CasesField, CaseData.RequestSumField }));
                AppServices.PathLists.Add(AppServices.QueryColumns.Get(groupQuery), new ConditionGroup(new Condition[] { ActGroup.CasesField, CaseData.ResultSumField }));
                AppServices.PathLists.Add(AppServices.QueryColumns.Get(groupQuery), new ConditionGroup(new Condition[] { ActGroup.CasesField, CaseData.ActsField, MedicalAct.RequestActField }));
                AppServices.PathLists.Add(AppServices.QueryColumns.Get(groupQuery), new ConditionGroup(new Condition[] { ActGroup.CasesField, CaseData.ActsField, MedicalAct.ResultActField }));
                ExecutionPlan groups = AppServices.QueryRunner.Execute(groupQuery);
                // A separate process collects all group, case and entry updates so that they run
                // together at the ProcessExecutor call after the loop, independent of the incoming
                // process.
                Process groupProcess = new Process("BLANK_PROCESS");
                // Keyed by act id so that each request or result act shared by several cases is
                // totalled and saved only once. Dictionary.Add would throw on a repeated key,
                // which is why ContainsKey is checked first.
                Dictionary<Guid, MedicalActRequestTypes.MedicalAct> acts = new Dictionary<Guid, MedicalActRequestTypes.MedicalAct>();
                foreach (ActGroup group in groups)
                {
                    foreach (CaseData caseData in AppServices.GroupCases.GetCaseData(group))
                    {
                        foreach (CaseEntry entry in AppServices.CaseDataEntries.Get(caseData))
                        {
                            // Each entry is recalculated against its case data using the entry's
                            // status converted to PaymentStatus, and its update is always queued,
                            // whether or not the entry changed.
                            AppServices.EntryRecalculator.Recalculate(entry, caseData, (PaymentStatus)AppServices.ValueConverter.Convert(AppServices.EntryFields.GetStatus(entry)));
                            AppServices.ProcessQueue.Add(groupProcess, AppServices.SaveCommands.Update(entry));
                            // Only an entry flagged as changed is applied to its case data, so the
                            // case update is queued only when at least one of its entries changed.
                            // A case with several changed entries is queued once per changed
                            // entry.
                            if (AppServices.BoolValues.IsTrue(AppServices.EntryChanges.GetChanged(entry)))
                            {
                                AppServices.CaseRecalculator.Apply(caseData, entry, (PaymentStatus)AppServices.ValueConverter.Convert(AppServices.EntryFields.GetStatus(entry)));
                                AppServices.ProcessQueue.Add(groupProcess, AppServices.SaveCommands.Update(caseData));
                            }
                        }
                        // Both the result act and the request act of a case are collected when
                        // they are present and not yet in the dictionary. The stored value is the
                        // resolved act from EntityCache, not the reference held by the case.
                        if (AppServices.CaseActs.GetResultAct(caseData) != null && !acts.ContainsKey(AppServices.GuidValues.GetValue(AppServices.ActIds.GetId(AppServices.CaseActs.GetResultAct(caseData)))))
                        {
                            acts.Add(AppServices.GuidValues.GetValue(AppServices.ActIds.GetId(AppServices.CaseActs.GetResultAct(caseData))), (MedicalActRequestTypes.MedicalAct)AppServices.EntityCache.Resolve(AppServices.CaseActs.GetResultAct(caseData)));
                        }
                        if (AppServices.CaseActs.GetRequestAct(caseData) != null && !acts.ContainsKey(AppServices.GuidValues.GetValue(AppServices.ActIds.GetId(AppServices.CaseActs.GetRequestAct(caseData)))))
                        {
                            acts.Add(AppServices.GuidValues.GetValue(AppServices.ActIds.GetId(AppServices.CaseActs.GetRequestAct(caseData))), (MedicalActRequestTypes.MedicalAct)AppServices.EntityCache.Resolve(AppServices.CaseActs.GetRequestAct(caseData)));
                        }
                    }
                    // When the group has main case data, the group's paid and withheld sums are
                    // copied from that case, and a null value counts as zero.
                    if (AppServices.GroupData.GetCaseData(group) != null)
                    {
                        AppServices.DecimalSetter.Set(AppServices.AmountFields.GetPaidSum(group), AppServices.NullableChecks.IsNull(AppServices.CaseSums.GetPaid(AppServices.GroupData.GetCaseData(group))) ? decimal.Zero : AppServices.Decimals.ValueOf(AppServices.CaseSums.GetPaid(AppServices.GroupData.GetCaseData(group))));
                        AppServices.DecimalSetter.Set(AppServices.AmountFields.GetWithheldSum(group), AppServices.NullableChecks.IsNull(AppServices.CaseSums.GetWithheld(AppServices.GroupData.GetCaseData(group))) ? decimal.Zero : AppServices.Decimals.ValueOf(AppServices.CaseSums.GetWithheld(AppServices.GroupData.GetCaseData(group))));
                        // The accepted sum is computed as the invoiced sum minus the paid sum
                        // minus the withheld sum, all read from the group that the main case data
                        // links back to, with null paid or withheld taken as zero. For example,
                        // invoiced 1000, paid 700 and withheld null give 1000 − 700 − 0 = 300.
                        AppServices.DecimalSetter.Set(AppServices.AmountFields.GetAcceptedSum(group), AppServices.DecimalMath.Subtract(
                            AppServices.DecimalMath.Subtract(
                                AppServices.Decimals.ValueOf(AppServices.AmountFields.GetInvoicedSum(AppServices.CaseDataLinks.GetGroup(AppServices.GroupData.GetCaseData(group)))),
                                AppServices.NullableChecks.IsNull(AppServices.AmountFields.GetPaidSum(AppServices.CaseDataLinks.GetGroup(AppServices.GroupData.GetCaseData(group)))) ? decimal.Zero : AppServices.Decimals.ValueOf(AppServices.AmountFields.GetPaidSum(AppServices.CaseDataLinks.GetGroup(AppServices.GroupData.GetCaseData(group))))),
                            AppServices.NullableChecks.IsNull(AppServices.AmountFields.GetWithheldSum(AppServices.CaseDataLinks.GetGroup(AppServices.GroupData.GetCaseData(group)))) ? decimal.Zero : AppServices.Decimals.ValueOf(AppServices.AmountFields.GetWithheldSum(AppServices.CaseDataLinks.GetGroup(AppServices.GroupData.GetCaseData(group))))));
                    }
                    else
                    {
                        // Without main case data the whole invoiced sum is accepted, so paid and
                        // withheld are not changed on this path.
                        AppServices.DecimalSetter.Set(AppServices.AmountFields.GetAcceptedSum(group), AppServices.Decimals.ValueOf(AppServices.AmountFields.GetInvoicedSum(group)));
                    }
                    // Each group's update is queued whichever branch set its sums.
                    AppServices.ProcessQueue.Add(groupProcess, AppServices.SaveCommands.Update(group));
                }
                // The group, case and entry updates are run before the acts are loaded below, so
                // the case sums the acts read come after this run.
                AppServices.ProcessExecutor.Run(groupProcess);
                Process actProcess = new Process("BLANK_PROCESS");
                foreach (KeyValuePair<Guid, MedicalActRequestTypes.MedicalAct> act in acts)
                {
                    // The paths are added to the act's load columns before ActLoader.Load, so the
                    // load brings the withheld sums of the withheld cases and the paid sums of the
                    // paid cases.
                    AppServices.PathLists.Add(AppServices.LoadColumns.Get(act.Value), new ConditionGroup(new Condition[] { MedicalActRequestTypes.MedicalAct.WithheldCasesField, CaseData.WithheldSumField }));
                    AppServices.PathLists.Add(AppServices.LoadColumns.Get(act.Value), new ConditionGroup(new Condition[] { MedicalActRequestTypes.MedicalAct.PaidCasesField, CaseData.PaidSumField }));
                    AppServices.ActLoader.Load(act.Value, true, true);
                    // The total starts at zero and adds the withheld sum of each withheld case and
                    // the paid sum of each paid case. For example, withheld cases of 50 and 20 and
                    // one paid case of 100 give 170. This replaces any earlier total of the act.
                    decimal total = default(decimal);
                    foreach (CaseData withheld in AppServices.ActCases.GetWithheldCases(act.Value))
                    {
                        total = AppServices.DecimalMath.Add(total, AppServices.Decimals.ValueOf(AppServices.CaseSums.GetWithheld(withheld)));
                    }
                    foreach (CaseData paid in AppServices.ActCases.GetPaidCases(act.Value))
                    {
                        total = AppServices.DecimalMath.Add(total, AppServices.Decimals.ValueOf(AppServices.CaseSums.GetPaid(paid)));
                    }
                    AppServices.DecimalSetter.Set(AppServices.ActSums.GetTotal(act.Value), total);
                    AppServices.ProcessQueue.Add(actProcess, AppServices.SaveCommands.Update(act.Value));
                }
                // The act updates run as their own batch, after the group batch, and the account
                // recalculation comes last, after both.
                AppServices.ProcessExecutor.Run(actProcess);
                AppServices.AccountRecalculator.Recalculate(accountId);
            }
            else if (AppServices.TextMatcher.AreEqual(AppServices.ProcessNames.GetName(process), "SelectItem"))
            {
                // The code "426" must exist in the error cache before anything else is read. Every
                // error created below uses this code, and without it the method throws
                // ArgumentException.
                if (!ExpertiseErrorCache.Instance.Contains("426"))
                {
                    throw new ArgumentException("В справочнике ошибок нет ошибки c кодом 426 (принят вручную).");
                }
                ExpertiseAccount account = (ExpertiseAccount)AppServices.ProcessLookup.GetValue(process, "IXRARIX.MEDICAL_EXPERTISE_SCHET");
                string reason = (string)AppServices.ProcessLookup.GetValue(process, "reason");
                string entity = (string)AppServices.ProcessLookup.GetValue(process, "entity");
                // An empty id list returns at once, so the save process is never built or run for
                // an empty selection.
                List<Guid> itemIds = (List<Guid>)AppServices.ProcessArguments.GetArgument(process);
                if (itemIds.Count == 0)
                {
                    return;
                }
                // The group ids of all selected items are collected here. For example, two acts of
                // the same group give one group id, so existing service lines are looked up once
                // per group.
                HashSet<Guid> groupIds = new HashSet<Guid>();
                ExecutionPlan selected = null;
                // The entity value decides whether the ids are ActGroup ids or Act ids. Both
                // queries read uncommitted data, and both leave the selected rows in the variable
                // selected, which the save loop below walks through.
                if (AppServices.TextCompare.Same(entity, "IXRARIX.SCHET_SLUCH_ACCOMPLISHED"))
                {
                    EntityQuery groupQuery = new EntityQuery("IXRARIX.SCHET_SLUCH_ACCOMPLISHED");
                    AppServices.QuerySelect.SetColumns(groupQuery, new MessageList(new ConditionGroup(new Condition[] { ActGroup.ActsField, Act.GroupField })));
                    ParameterCollection groupFilters = new ParameterCollection();
                    AppServices.FilterLists.Add(groupFilters, new FilterClause(new ConditionGroup((CompareOperator)ActGroup.IdField), new ValueParameter((object)itemIds), FilterOperator.In));
                    ((FilterableQuery)groupQuery).Filters = groupFilters;
                    ((FilterableQuery)groupQuery).Isolation = IsolationLevel.ReadUncommitted;
                    selected = AppServices.QueryRunner.Execute(groupQuery);
                    foreach (ActGroup group in selected)
                    {
                        groupIds.Add((Guid)AppServices.EntityKeys.GetIdValue(group));
                    }
                }
                else
                {
                    // Only the act key and its group are loaded, since the loop below needs
                    // nothing more than each act and its group.
                    EntityQuery actQuery = new EntityQuery("IXRARIX.SCHET_SLUCH");
                    AppServices.QuerySelect.SetColumns(actQuery, new MessageList());
                    AppServices.PathLists.Add(AppServices.QueryColumns.Get(actQuery), new ConditionGroup((CompareOperator)Act.KeyField));
                    AppServices.PathLists.Add(AppServices.QueryColumns.Get(actQuery), new ConditionGroup((CompareOperator)Act.GroupField));
                    ParameterCollection actFilters = new ParameterCollection();
                    AppServices.FilterLists.Add(actFilters, new FilterClause(new ConditionGroup((CompareOperator)Act.IdField), new ValueParameter((object)itemIds), FilterOperator.In));
                    ((FilterableQuery)actQuery).Filters = actFilters;
                    ((FilterableQuery)actQuery).Isolation = IsolationLevel.ReadUncommitted;
                    selected = AppServices.QueryRunner.Execute(actQuery);
                    foreach (Act act in selected)
                    {
                        groupIds.Add((Guid)AppServices.EntityKeys.GetIdValue(AppServices.ActGroups.GetGroup(act)));
                    }
                }
                // Existing service lines are keyed "groupId;accountId". Existing errors are keyed
                // "lineId;actId;code", with an empty act part when the error has no act, so line
                // L1, act A2 and code 426 give "L1;A2;426". When keys repeat, the first row read
                // is kept.
                SortedList<string, ServiceLine> serviceLines = new SortedList<string, ServiceLine>();
                SortedList<string, ExpertiseError> errors = new SortedList<string, ExpertiseError>();
                // The query reads the service lines of the collected groups that belong to this
                // expertise account, along with each error's record code, act and reason, which
                // are what the keys below are built from.
                EntityQuery lineQuery = new EntityQuery("IXRARIX.MEDICAL_EXPERTISE_ITEM");
                AppServices.QuerySelect.SetColumns(lineQuery, new MessageList(new ConditionGroup((CompareOperator)ServiceLine.GroupField)));
                AppServices.PathLists.Add(AppServices.QueryColumns.Get(lineQuery), new ConditionGroup(new Condition[] { ServiceLine.ErrorsField, ExpertiseError.RecordField, ExpertiseRecord.CodeField }));
                AppServices.PathLists.Add(AppServices.QueryColumns.Get(lineQuery), new ConditionGroup(new Condition[] { ServiceLine.ErrorsField, ExpertiseError.ActField }));
                AppServices.PathLists.Add(AppServices.QueryColumns.Get(lineQuery), new ConditionGroup((CompareOperator)ServiceLine.AccountField));
                AppServices.PathLists.Add(AppServices.QueryColumns.Get(lineQuery), new ConditionGroup(new Condition[] { ServiceLine.ErrorsField, ExpertiseError.ReasonField }));
                ParameterCollection lineFilters = new ParameterCollection();
                AppServices.FilterLists.Add(lineFilters, new FilterClause(new ConditionGroup(new Condition[] { ServiceLine.GroupField, ActGroup.IdField }), new ValueParameter((object)groupIds.ToList()), FilterOperator.In));
                AppServices.FilterLists.Add(lineFilters, new FilterClause(new ConditionGroup((CompareOperator)ServiceLine.AccountField), new TypedParameter((ActEntry)account, null)));
                ((FilterableQuery)lineQuery).Filters = lineFilters;
                ((FilterableQuery)lineQuery).Isolation = IsolationLevel.ReadUncommitted;
                foreach (ServiceLine line in AppServices.QueryRunner.Execute(lineQuery))
                {
                    string lineKey = string.Format("{0};{1}", AppServices.EntityIds.GetId(AppServices.ServiceLineLinks.GetGroup(line)), AppServices.EntityIds.GetId(AppServices.ServiceLineOwners.GetAccount(line)));
                    if (!serviceLines.ContainsKey(lineKey))
                    {
                        serviceLines.Add(lineKey, line);
                    }
                    foreach (ExpertiseError error in AppServices.ServiceLineErrors.Get(line))
                    {
                        string errorKey = string.Format("{0};{1};{2}", AppServices.EntityIds.GetId(line), AppServices.ErrorLinks.GetAct(error) == null ? "" : AppServices.EntityIds.GetId(AppServices.ErrorLinks.GetAct(error)), AppServices.Texts.AsString(AppServices.RecordCodes.GetCode(AppServices.ErrorRecordLinks.GetRecord(error))));
                        if (!errors.ContainsKey(errorKey))
                        {
                            errors.Add(errorKey, error);
                        }
                    }
                }
                // The save process is set to be transactional, silent and to skip checks. All
                // inserts and changes are queued on it and run by one call at the end of the
                // method.
                Process saveProcess = new Process("BLANK_PROCESS");
                AppServices.ProcessOptions.SetTransactional(saveProcess, true);
                AppServices.ProcessOptions.SetSilent(saveProcess, true);
                AppServices.ProcessOptions.SetSkipChecks(saveProcess, true);
                // In group mode each entry is the group itself and act stays null. In act mode the
                // entry is the act and its group is taken from it. The act being null or not
                // chooses between the act branches and the group branches below.
                foreach (ActEntry entry in selected)
                {
                    ActGroup group = null;
                    Act act = null;
                    if (AppServices.TextCompare.Same(entity, "IXRARIX.SCHET_SLUCH_ACCOMPLISHED"))
                    {
                        group = (ActGroup)entry;
                    }
                    else
                    {
                        act = (Act)entry;
                        group = AppServices.ActGroups.GetGroup(act);
                    }
                    ServiceLine line;
                    // A new BillingPeriod is passed as the creation context for a service line
                    // made here.
                    BillingPeriod context = new BillingPeriod();
                    // When this group and account have no line yet, a new line is created, linked
                    // to both, and added to the dictionary. A second selected entry of the same
                    // group then finds it, and the line is inserted only once.
                    if (!serviceLines.TryGetValue(string.Format("{0};{1}", AppServices.EntityKeys.GetIdValue(group), AppServices.EntityKeys.GetIdValue(account)), out line))
                    {
                        line = (ServiceLine)AppServices.EntityContexts.Create(context, "IXRARIX.MEDICAL_EXPERTISE_ITEM", true);
                        AppServices.ServiceLineAccounts.SetAccount(line, account);
                        AppServices.ServiceLineGroups.SetGroup(line, group);
                        serviceLines.Add(string.Format("{0};{1}", AppServices.EntityKeys.GetIdValue(group), AppServices.EntityKeys.GetIdValue(account)), line);
                        AppServices.ProcessQueue.Add(saveProcess, AppServices.SaveCommands.Insert(line));
                    }
                    ExpertiseError error;
                    // When the line already has errors, existing "426" errors found in the
                    // dictionary are only re-selected and queued as a change, and missing ones are
                    // created. This is done for the single act in act mode, or for every act of
                    // the group in group mode.
                    if (AppServices.ItemCounter.Count(AppServices.ServiceLineErrors.Get(line)) > 0)
                    {
                        if (act != null)
                        {
                            if (!errors.TryGetValue(string.Format("{0};{1};{2}", AppServices.EntityIds.GetId(line), AppServices.EntityIds.GetId(act), "426"), out error))
                            {
                                error = (ExpertiseError)AppServices.EntityFactory.Create("IXRARIX.MEDICAL_EXPERTISE_ERROR", true);
                                AppServices.ErrorSetters.SetServiceLine(error, line);
                                AppServices.ErrorActs.SetAct(error, act);
                                AppServices.BoolSetter.Set(AppServices.ErrorFlags.GetSelected(error), true);
                                AppServices.TextSetter.Set(AppServices.ErrorComments.GetReason(error), reason);
                                // The record for "426" is looked up as of the current clock time.
                                // Each new error also gets the selected flag and the reason text
                                // that the caller passed.
                                AppServices.ErrorRecords.SetRecord(error, AppServices.ErrorLookup.Find(ExpertiseErrorCache.Instance, "426", new DateTime?(AppServices.Clock.Now())));
                                AppServices.ProcessQueue.Add(saveProcess, AppServices.SaveCommands.Insert(error));
                            }
                            else
                            {
                                AppServices.BoolSetter.Set(AppServices.ErrorFlags.GetSelected(error), true);
                                AppServices.ProcessQueue.Add(saveProcess, AppServices.SaveCommands.Modify(error));
                            }
                        }
                        else
                        {
                            foreach (Act groupAct in AppServices.GroupCases.GetActs(group))
                            {
                                if (!errors.TryGetValue(string.Format("{0};{1};{2}", AppServices.EntityIds.GetId(line), AppServices.EntityIds.GetId(groupAct), "426"), out error))
                                {
                                    error = (ExpertiseError)AppServices.EntityFactory.Create("IXRARIX.MEDICAL_EXPERTISE_ERROR", true);
                                    AppServices.ErrorSetters.SetServiceLine(error, line);
                                    AppServices.ErrorActs.SetAct(error, groupAct);
                                    AppServices.BoolSetter.Set(AppServices.ErrorFlags.GetSelected(error), true);
                                    AppServices.TextSetter.Set(AppServices.ErrorComments.GetReason(error), reason);
                                    AppServices.ErrorRecords.SetRecord(error, AppServices.ErrorLookup.Find(ExpertiseErrorCache.Instance, "426", new DateTime?(AppServices.Clock.Now())));
                                    AppServices.ProcessQueue.Add(saveProcess, AppServices.SaveCommands.Insert(error));
                                }
                                else
                                {
                                    AppServices.BoolSetter.Set(AppServices.ErrorFlags.GetSelected(error), true);
                                    AppServices.ProcessQueue.Add(saveProcess, AppServices.SaveCommands.Modify(error));
                                }
                            }
                        }
                    }
                    else if (act != null)
                    {
                        if (!errors.TryGetValue(string.Format("{0};{1};{2}", AppServices.EntityIds.GetId(AppServices.ServiceLineLinks.GetGroup(line)), AppServices.EntityIds.GetId(act), "426"), out error))
                        {
                            error = (ExpertiseError)AppServices.EntityFactory.Create("IXRARIX.MEDICAL_EXPERTISE_ERROR", true);
                            AppServices.ErrorSetters.SetServiceLine(error, line);
                            AppServices.ErrorActs.SetAct(error, act);
                            AppServices.BoolSetter.Set(AppServices.ErrorFlags.GetSelected(error), true);
                            AppServices.TextSetter.Set(AppServices.ErrorComments.GetReason(error), reason);
                            AppServices.ErrorRecords.SetRecord(error, AppServices.ErrorLookup.Find(ExpertiseErrorCache.Instance, "426", new DateTime?(AppServices.Clock.Now())));
                            AppServices.ProcessQueue.Add(saveProcess, AppServices.SaveCommands.Insert(error));
                        }
                    }
                    else
                    {
                        // When the line has no errors in group mode, a new "426" error is created
                        // for every act of the group, with no dictionary lookup.
                        foreach (Act groupAct in AppServices.GroupCases.GetActs(group))
                        {
                            error = (ExpertiseError)AppServices.EntityFactory.Create("IXRARIX.MEDICAL_EXPERTISE_ERROR", true);
                            AppServices.ErrorSetters.SetServiceLine(error, line);
                            AppServices.ErrorActs.SetAct(error, groupAct);
                            AppServices.BoolSetter.Set(AppServices.ErrorFlags.GetSelected(error), true);
                            AppServices.TextSetter.Set(AppServices.ErrorComments.GetReason(error), reason);
                            AppServices.ErrorRecords.SetRecord(error, AppServices.ErrorLookup.Find(ExpertiseErrorCache.Instance, "426", new DateTime?(AppServices.Clock.Now())));
                            AppServices.ProcessQueue.Add(saveProcess, AppServices.SaveCommands.Insert(error));
                        }
                    }
                }
                AppServices.ProcessExecutor.Run(saveProcess);
            }
            else if (AppServices.TextMatcher.AreEqual(AppServices.ProcessNames.GetName(process), "UnselectItem"))
            {
                // This reverses SelectItem: matching errors of this expertise account have their
                // selected flag set back to false and are kept, not deleted. An empty id list
                // returns with no work.
                ExpertiseAccount account = (ExpertiseAccount)AppServices.ProcessLookup.GetValue(process, "IXRARIX.MEDICAL_EXPERTISE_SCHET");
                string entity = (string)AppServices.ProcessLookup.GetValue(process, "entity");
                List<Guid> itemIds = (List<Guid>)AppServices.ProcessArguments.GetArgument(process);
                if (itemIds.Count == 0)
                {
                    return;
                }
                FilterClause selection = null;
                // Group ids are matched through the error's service line and its group. Act ids
                // are matched on the error's own act. A second clause limits the errors to service
                // lines of this expertise account.
                if (AppServices.TextCompare.Same(entity, "IXRARIX.SCHET_SLUCH_ACCOMPLISHED"))
                {
                    selection = new FilterClause(new ConditionGroup(new Condition[] { ExpertiseError.ServiceLineField, ServiceLine.GroupField, ActGroup.IdField }), new ValueParameter((object)itemIds), FilterOperator.In);
                }
                else
                {
                    selection = new FilterClause(new ConditionGroup(new Condition[] { ExpertiseError.ActField, Act.IdField }), new ValueParameter((object)itemIds), FilterOperator.In);
                }
                EntityQuery errorQuery = new EntityQuery("IXRARIX.MEDICAL_EXPERTISE_ERROR");
                ((FilterableQuery)errorQuery).Isolation = IsolationLevel.ReadUncommitted;
                MessageList columns = new MessageList();
                // Only the act column is requested, because the loop below changes the selected
                // flag alone.
                AppServices.PathLists.Add(columns, new ConditionGroup((CompareOperator)ExpertiseError.ActField));
                AppServices.QuerySelect.SetColumns(errorQuery, columns);
                ParameterCollection errorFilters = new ParameterCollection();
                AppServices.FilterLists.Add(errorFilters, selection);
                AppServices.FilterLists.Add(errorFilters, new FilterClause(new ConditionGroup(new Condition[] { ExpertiseError.ServiceLineField, ServiceLine.AccountField, ExpertiseAccount.IdField }), new ValueParameter(AppServices.EntityKeys.GetIdValue(account))));
                ((FilterableQuery)errorQuery).Filters = errorFilters;
                ExecutionPlan foundErrors = AppServices.QueryRunner.Execute(errorQuery);
                // The save process is created only when errors were found. It uses the same
                // transactional, silent, skip-checks options as SelectItem.
                if (AppServices.ResultCounter.Count(foundErrors) > 0)
                {
                    Process saveProcess = new Process("BLANK_PROCESS");
                    AppServices.ProcessOptions.SetTransactional(saveProcess, true);
                    AppServices.ProcessOptions.SetSilent(saveProcess, true);
                    AppServices.ProcessOptions.SetSkipChecks(saveProcess, true);
                    foreach (ExpertiseError error in foundErrors)
                    {
                        AppServices.BoolSetter.Set(AppServices.ErrorFlags.GetSelected(error), false);
                        AppServices.ProcessQueue.Add(saveProcess, AppServices.SaveCommands.Modify(error));
                    }
                    AppServices.ProcessExecutor.Run(saveProcess);
                }
            }
            else if (AppServices.TextMatcher.AreEqual(AppServices.ProcessNames.GetName(process), "NewSelection") && AppServices.ProcessArguments.GetArgument(process) is List<Guid>)
            {
                List<Guid> actIds = AppServices.ProcessArguments.GetArgument(process) as List<Guid>;
                string title = "Создание отбора на экспертизу из Акта СМО";
                ExpertiseFolder folder = (ExpertiseFolder)AppServices.ProcessLookup.GetValue(process, "MedicalExpertiseFolder");
                // The folder is saved before the "426" record is looked up, so it is saved even
                // when the lookup below leads to an exception.
                AppServices.FolderSaver.Save(folder, false);
                // The lookup passes no date, unlike the SelectItem lookups, which pass the current
                // time.
                ExpertiseRecord record = AppServices.ErrorLookup.Find(ExpertiseErrorCache.Instance, "426", default(DateTime?));
                if (record == null)
                {
                    throw new RaldaVia.Exceptions.ClientInformationException("Не надена ошибка экспертизы (EXPERTISE_ERROR) с кодом 426. Отбор не создан.", title, MessageImportance.Warning, null, null);
                }
                // The ids are wrapped in one command so that they can be used as the value list of
                // an In filter on the insurer act id.
                ExpertiseCommand idList = new ExpertiseCommand();
                foreach (Guid actId in actIds)
                {
                    AppServices.CommandValues.Add(idList, new ValueParameter((object)actId));
                }
                // The query loads each insurer act with the key of each item's act and the acts of
                // each item's group. A second clause compares the expertise field with a typed
                // parameter built with null arguments.
                EntityQuery actQuery = new EntityQuery();
                AppServices.QueryTargets.SetEntity(actQuery, "IXRARIX.SMO_ACT");
                AppServices.PathLists.Add(AppServices.QueryColumns.Get(actQuery), new ConditionGroup(new Condition[] { InsurerAct.ItemsField, InsurerActItem.ActField, Act.KeyField }));
                AppServices.PathLists.Add(AppServices.QueryColumns.Get(actQuery), new ConditionGroup(new Condition[] { InsurerAct.ItemsField, InsurerActItem.GroupField, ActGroup.ActsField }));
                ParameterCollection actFilters = new ParameterCollection();
                AppServices.FilterLists.Add(actFilters, new FilterClause(new ConditionGroup((CompareOperator)InsurerAct.IdField), idList, FilterOperator.In));
                AppServices.FilterLists.Add(actFilters, new FilterClause(new ConditionGroup((CompareOperator)InsurerAct.ExpertiseField), new TypedParameter("IXRARIX.MEDICAL_EXPERTISE", null, null)));
                ((FilterableQuery)actQuery).Filters = actFilters;
                ExecutionPlan acts = AppServices.QueryRunner.Execute(actQuery);
                if (AppServices.ResultCounter.Count(acts) > 0)
                {
                    // The period of the first act returned is used as the context for every entity
                    // created below, even when the acts differ.
                    BillingPeriod context = AppServices.ResultRows.Get(acts, 0).Period;
                    // One re-expertise document is created for all returned acts. It is marked as
                    // re-expertise and placed in the given folder.
                    ExpertiseDocument expertise = (ExpertiseDocument)AppServices.EntityContexts.Create(context, "IXRARIX.MEDICAL_EXPERTISE", true);
                    AppServices.BoolSetter.Set(AppServices.ExpertiseFlags.GetReExpertise(expertise), true);
                    AppServices.ExpertiseFolders.SetFolder(expertise, folder);
                    foreach (InsurerAct act in acts)
                    {
                        AppServices.ActLists.Add(AppServices.ExpertiseActs.GetActs(expertise), act);
                        foreach (InsurerActItem item in AppServices.InsurerActItems.Get(act))
                        {
                            // Each insurer act item gets a new case. Its group comes from the
                            // item's group, or else from the group of the item's act, and a new
                            // service line for that group is set on the case.
                            ExpertiseCase expertiseCase = (ExpertiseCase)AppServices.ListFactory.AddNew(AppServices.ExpertiseActs.GetCases(expertise));
                            if (AppServices.InsurerActItemGroups.GetGroup(item) != null)
                            {
                                AppServices.CaseSetters.SetGroup(expertiseCase, AppServices.InsurerActItemGroups.GetGroup(item));
                            }
                            else if (AppServices.InsurerActItemActs.GetAct(item) != null)
                            {
                                AppServices.CaseSetters.SetGroup(expertiseCase, AppServices.ActGroups.GetGroup(AppServices.InsurerActItemActs.GetAct(item)));
                            }
                            AppServices.CaseLines.SetServiceLine(expertiseCase, (ServiceLine)AppServices.EntityContexts.Create(context, "IXRARIX.MEDICAL_EXPERTISE_ITEM", true));
                            AppServices.ServiceLineGroups.SetGroup(AppServices.CaseServiceLine.Get(expertiseCase), AppServices.CaseLinks.GetGroup(expertiseCase));
                            AppServices.CaseSources.SetSourceItem(expertiseCase, (InsurerActItem)AppServices.EntityCache.Resolve(item));
                            // One error is added to the new line. Its act is the item's act, or
                            // else the only act of the group when the group has exactly one;
                            // otherwise the error is left without an act.
                            ExpertiseError error = (ExpertiseError)AppServices.ListFactory.AddNew(AppServices.ServiceLineErrors.Get(AppServices.CaseServiceLine.Get(expertiseCase)));
                            if (AppServices.InsurerActItemActs.GetAct(item) != null)
                            {
                                AppServices.ErrorActs.SetAct(error, AppServices.InsurerActItemActs.GetAct(item));
                            }
                            else if (AppServices.ItemCounter.Count(AppServices.GroupCases.GetActs(AppServices.CaseLinks.GetGroup(expertiseCase))) == 1)
                            {
                                AppServices.ErrorActs.SetAct(error, (Act)AppServices.ListItems.Get(AppServices.GroupCases.GetActs(AppServices.CaseLinks.GetGroup(expertiseCase)), 0));
                            }
                            // Every created error is selected, carries the reason "ReExpertise"
                            // and uses the "426" record checked above.
                            AppServices.BoolSetter.Set(AppServices.ErrorFlags.GetSelected(error), true);
                            AppServices.TextSetter.Set(AppServices.ErrorComments.GetReason(error), "ReExpertise");
                            AppServices.ErrorRecords.SetRecord(error, record);
                        }
                    }
                    // The whole new document graph is saved with the incoming process. The early
                    // return stops the "not found" message from also being sent.
                    AppServices.ProcessQueue.Add(process, AppServices.SaveCommands.SaveGraph(expertise));
                    AppServices.ResponseWriter.Send(output, process, new Process("GenerateMessageBoxOnClient", new MessageBoxRequest { Kind = MessageBoxKind.Ok, Title = title, Importance = MessageImportance.Information, Text = "Новые отборы созданы" }));
                    return;
                }
                // This client message is sent only when the query returned no insurer acts.
                AppServices.ResponseWriter.Send(output, process, new Process("GenerateMessageBoxOnClient", new MessageBoxRequest { Kind = MessageBoxKind.Ok, Title = title, Importance = MessageImportance.Information, Text = "Не найдены акты СМО для которых не создан отбор. Новые отборы не созданы!" }));
            }
            else if (AppServices.TextMatcher.AreEqual(AppServices.ProcessNames.GetName(process), "NewSelectionMain"))
            {
                // Nothing happens when the argument is not a List<Guid>.
                List<Guid> actIds = AppServices.ProcessArguments.GetArgument(process) as List<Guid>;
                if (actIds != null)
                {
                    ExpertiseFolder folder = (ExpertiseFolder)AppServices.ProcessLookup.GetValue(process, "MedicalExpertiseFolder");
                    ExpertiseCommand idList = new ExpertiseCommand();
                    foreach (Guid actId in actIds)
                    {
                        AppServices.CommandValues.Add(idList, new ValueParameter((object)actId));
                    }
                    // The raw select returns only the IdField column of insurer acts whose
                    // KeyField is in the incoming list. The ids are translated here, and each
                    // row's first column is cast to Guid.
                    SelectStatement statement = new SelectStatement();
                    AppServices.QueryTargets.SetEntity(statement, "IXRARIX.SMO_ACT");
                    statement.Column = new ConditionGroup((CompareOperator)InsurerAct.IdField);
                    ParameterCollection filters = new ParameterCollection();
                    AppServices.FilterLists.Add(filters, new FilterClause(new ConditionGroup((CompareOperator)InsurerAct.KeyField), idList, FilterOperator.In));
                    ((FilterableQuery)statement).Filters = filters;
                    RowSet rows = AppServices.RawQueries.Execute(statement);
                    List<Guid> selectedIds = new List<Guid>();
                    foreach (object[] row in (List<object[]>)rows)
                    {
                        selectedIds.Add((Guid)row[0]);
                    }
                    // A "NewSelection" process carrying the folder and the translated ids is
                    // queued on the incoming process rather than run here. It then reaches the
                    // NewSelection branch, whose type test it passes.
                    Process selection = new Process("NewSelection");
                    AppServices.ProcessValues.Set(selection, "MedicalExpertiseFolder", folder);
                    AppServices.ArgumentSetter.Set(selection, selectedIds);
                    AppServices.ProcessQueue.Add(process, selection);
                }
            }
        }

        /// <summary>
        /// Joins fileName to the directory of the executing assembly's location, so "a.xml" becomes
        /// that directory followed by "a.xml".
        /// </summary>
        private string GetPathInBaseDirectory(string fileName)
        {
            return AppServices.PathCombiner.Combine(AppServices.DirectoryNames.Get(AppServices.AssemblyLocations.Get(AppServices.AssemblyResolver.GetExecutingAssembly())), fileName);
        }

        private partial struct ResolverCriterion
        {
            /// <summary>
            /// Pairs a resolver with its criteria. RunResolvers evaluates the resolver and uses the
            /// criteria's id as the key for the accumulated timing.
            /// </summary>
            public ResolverCriterion(IResolver resolver, ResolverCriteria criteria)
            {
                Resolver = resolver;
                Criteria = criteria;
            }
        }

        private partial struct ResolverGroup
        {
            /// <summary>
            /// Holds the criteria evaluated together for one group in RunResolvers. A group
            /// produces errors only when its results pass the count test there.
            /// </summary>
            public ResolverGroup(List<ResolverCriterion> resolvers, int type)
            {
                Resolvers = resolvers;
                Type = type;
            }
        }

        private sealed partial class ExpertiseWorker
        {
            /// <summary>
            /// Evaluates every resolver group against one act. For each group whose result passes,
            /// it gets or creates the service line for the act's group, then creates one error per
            /// new code and message pair, with inserts and side processes sent to Outputs.
            /// Cancellation is checked before each group, each criterion, each output and each
            /// found pair.
            /// </summary>
            internal void RunResolvers(ActEntry entry)
            {
                try
                {
                    Act act = (Act)entry;
                    foreach (ResolverGroup group in Groups.Values)
                    {
                        Token.ThrowIfCancellationRequested();
                        // The found set holds distinct pairs of code and message for this group
                        // only, and it is also passed to Evaluate, which receives the pairs found
                        // so far in the group.
                        HashSet<Tuple<string, string>> found = new HashSet<Tuple<string, string>>();
                        foreach (ResolverCriterion criterion in group.Resolvers)
                        {
                            Token.ThrowIfCancellationRequested();
                            var timer = AppServices.StopwatchStarter.Start();
                            List<Process> outputs = new List<Process>();
                            string message;
                            bool matched = AppServices.ResolverRunner.Evaluate(criterion.Resolver, act, out message, found, outputs);
                            AppServices.StopwatchStopper.Stop(timer);
                            // AddOrUpdate stores the first elapsed time for a criteria id and adds
                            // each later time to the stored total. Calls for the same criteria
                            // across acts therefore add up to its total run time.
                            Timings.AddOrUpdate(AppServices.GuidValues.GetValue(AppServices.CriteriaIds.GetId(criterion.Criteria)), AppServices.StopwatchReader.GetElapsed(timer), (id, total) => AppServices.TimeSpans.Add(total, AppServices.StopwatchReader.GetElapsed(timer)));
                            if (matched)
                            {
                                // A matched criterion adds the code of its lexem's record together
                                // with the message. The cast requires every resolver that can
                                // match to be a LexemResolver.
                                found.Add(new Tuple<string, string>(AppServices.Texts.AsString(AppServices.RecordCodes.GetCode(AppServices.LexemRecords.GetRecord(AppServices.LexemResolvers.GetLexem((LexemResolver)criterion.Resolver)))), message));
                            }
                            if (outputs.Count > 0)
                            {
                                foreach (Process output in outputs)
                                {
                                    Token.ThrowIfCancellationRequested();
                                    Outputs.Enqueue(output);
                                }
                            }
                        }
                        if (found.Count > 0)
                        {
                            // With RequireAll off, one pair is enough. With it on, the number of
                            // distinct pairs must reach the number of resolvers. For example, with
                            // 3 resolvers and 2 pairs found, errors are written only when
                            // RequireAll is false.
                            if (!RequireAll || found.Count >= group.Resolvers.Count)
                            {
                                ServiceLine line;
                                // Service lines are shared per group id across acts. A new line is
                                // linked to the expertise account of the act's parent account when
                                // ExpertiseAccounts is set, or else to the expertise case of the
                                // act's group when ExpertiseCases is set.
                                if (!ServiceLines.TryGetValue((Guid)AppServices.EntityKeys.GetIdValue(AppServices.ActGroups.GetGroup(act)), out line))
                                {
                                    line = (ServiceLine)AppServices.EntityFactory.Create("IXRARIX.MEDICAL_EXPERTISE_ITEM", true);
                                    if (ExpertiseAccounts != null)
                                    {
                                        AppServices.ServiceLineAccounts.SetAccount(line, (ExpertiseAccount)AppServices.EntityCache.Resolve(ExpertiseAccounts[AppServices.GuidValues.GetValue(AppServices.AccountIds.GetId(AppServices.ParentAccounts.GetAccount(AppServices.ActParents.GetParent(act))))]));
                                    }
                                    else if (ExpertiseCases != null)
                                    {
                                        AppServices.ServiceLineCases.SetCase(line, (ExpertiseCase)AppServices.EntityCache.Resolve(ExpertiseCases[AppServices.GuidValues.GetValue(AppServices.GroupIds.GetId(AppServices.ActGroups.GetGroup(act)))]));
                                    }
                                    AppServices.ServiceLineGroups.SetGroup(line, (ActGroup)AppServices.EntityCache.Resolve(AppServices.ActGroups.GetGroup(act)));
                                    // TryAdd keeps only the first line stored for a group id, so
                                    // only that line's insert is queued. A line built when another
                                    // is already stored is dropped, and the stored one is used
                                    // instead.
                                    if (ServiceLines.TryAdd((Guid)AppServices.EntityKeys.GetIdValue(AppServices.ServiceLineLinks.GetGroup(line)), line))
                                    {
                                        Outputs.Enqueue(AppServices.SaveCommands.Insert(line));
                                    }
                                    else
                                    {
                                        line = ServiceLines[(Guid)AppServices.EntityKeys.GetIdValue(AppServices.ServiceLineLinks.GetGroup(line))];
                                    }
                                }
                                foreach (Tuple<string, string> item in found)
                                {
                                    Token.ThrowIfCancellationRequested();
                                    // The key joins the group id with the pair's text form, for
                                    // example "G;(X, m)" for group G, code X and message m.
                                    // ErrorKeys.Add rejects a repeated key, so each such key gives
                                    // exactly one error, even across acts of the same group.
                                    string errorKey = string.Format("{0};{1}", AppServices.EntityKeys.GetIdValue(AppServices.ServiceLineLinks.GetGroup(line)), item);
                                    if (ErrorKeys.Add(errorKey))
                                    {
                                        ExpertiseError error = (ExpertiseError)AppServices.EntityFactory.Create("IXRARIX.MEDICAL_EXPERTISE_ERROR", true);
                                        AppServices.ErrorSetters.SetServiceLine(error, line);
                                        AppServices.ErrorActs.SetAct(error, (Act)AppServices.EntityCache.Resolve(act));
                                        // A code missing from the error cache throws here, after
                                        // its key has been added to ErrorKeys and before the
                                        // insert is queued. The catch below records it, and the
                                        // same key is not tried again.
                                        if (!ExpertiseErrorCache.Instance.Contains(item.Item1))
                                        {
                                            throw new Exception("Критерия вернула неизвестный код ошибки.");
                                        }
                                        AppServices.BoolSetter.Set(AppServices.ErrorFlags.GetSelected(error), true);
                                        Outputs.Enqueue(AppServices.SaveCommands.Insert(error));
                                        AppServices.ErrorRecords.SetRecord(error, (ExpertiseRecord)AppServices.EntityCache.Resolve(AppServices.ErrorLookup.Find(ExpertiseErrorCache.Instance, item.Item1, new DateTime?(AppServices.Clock.Now()))));
                                    }
                                }
                            }
                        }
                    }
                    // Progress advances only for an act that finishes without an exception. Any
                    // exception, including a cancellation raised by the token checks, is captured
                    // into Errors and ends work on this act.
                    AppServices.ProgressReporter.Advance(Progress);
                }
                catch (Exception ex)
                {
                    Errors.Enqueue(AppServices.VersionFormatter.Capture(ex));
                }
            }
        }
    }
}
