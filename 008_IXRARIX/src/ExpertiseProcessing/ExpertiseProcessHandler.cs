/*
 * Runs a configurable set of checks over the SCHET_SLUCH cases of a SCHET, or over a single
 * SCHET_SLUCH, and records the cases that match. ExecuteProcess picks the CRITERIA_GROUP rows for
 * the run, FillCriteriaEntries turns their items into resolvers (lexem resolvers, or classes
 * compiled at run time from C# source), and CheckSluch applies every resolver to one case,
 * queueing SCHET_ACT_ITEM, ACT_ITEM_ERROR and REMEK_ITEM create or save processes in a shared
 * ConcurrentQueue. For whole SCHET runs, RunExpertise reads cases page by page through a bounded
 * channel and checks them in parallel. It then saves the whole queue at once, calculates deduction
 * and fine sums, creates expertise folders and selections through stored procedures, and
 * recalculates the act and the SCHET. Timings go into a StringBuilder log that is also written to
 * a per-day file when the ExpertiseLogEnabled setting equals 1.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;
using IXRARIX.Entities;
using IXRARIX.Server.Expertise;
using Microsoft.CSharp;
using RaldaVia.Common;
using RaldaVia.Common.Logging;
using RaldaVia.Exceptions;

namespace ExpertiseProcessing
{
    /// <summary>
    /// Process handler for the templates listed in GetProcessRegistrations. It has only static
    /// fields and no instance fields, so concurrent runs share nothing on this object; each run
    /// keeps its state in locals that are passed down to the private helpers.
    /// </summary>
    internal class ExpertiseProcessHandler : ProcessCore.ProcessHandlerBase
    {
        private static HandlerKey ProcessLogger = new HandlerKey("IXRARIX", "ExpertiseProcessHandler");
        /// <summary>
        /// Read once, when the type is initialized, from a server setting registered with the
        /// default "0". Changing the setting has no effect until the type is loaded again. A value
        /// that Convert.ToInt32 cannot parse makes type initialization fail. Log files are written
        /// only when the value is exactly 1.
        /// </summary>
        private static int? logEnabled = Convert.ToInt32(ServerSettings.Register("ExpertiseLogEnabled", "Логирование процесса проведения МЭК", "0"));
        /// <summary>
        /// Shared isolation level for every case query and for the SCHET Load calls in this class,
        /// so that all reads in a run use snapshot isolation.
        /// </summary>
        private static IsolationLevel snapshotIsolation = IsolationLevel.Snapshot;

        /// <summary>
        /// Declares the four templates and the entity type each one targets. ExecuteProcess
        /// branches only on the first three names. BLANK_PROCESS, which has no target type, is used
        /// only as an empty container whose linked create or save processes are sent to
        /// WebAPIHelper.Save in a single call.
        /// </summary>
        public override List<ProcessModel.ProcessDescriptor> GetProcessRegistrations()
        {
            return new List<ProcessModel.ProcessDescriptor>
            {
                new ProcessModel.ProcessDescriptor("ExpertiseSchet", "IXRARIX.SCHET"),
                new ProcessModel.ProcessDescriptor("ExpertiseSchetByGroup", "IXRARIX.SCHET"),
                new ProcessModel.ProcessDescriptor("ExpertiseSluch", "IXRARIX.SCHET_SLUCH"),
                new ProcessModel.ProcessDescriptor("BLANK_PROCESS", (string)null)
            };
        }

        /// <summary>
        /// Dispatches on TemplateName. Each branch does nothing when Target is not of the expected
        /// entity type. The two SCHET branches differ only in how they choose criteria groups and
        /// in the act flag they pass to RunExpertise. The SCHET_SLUCH branch repeats the same steps
        /// inline for one case, without paging, parallelism or the fine and folder steps.
        /// </summary>
        public override void ExecuteProcess(RaldaVia.Common.Process process, ProcessOutput output)
        {
            // Whole-SCHET run with groups chosen by expertise type. It always passes "true" as
            // messageTxt, so RunExpertise treats it as an automatic-act run.
            if ("ExpertiseSchet".Equals(process.TemplateName))
            {
                if (process.Target is SCHET target)
                {
                    // Null when the caller set no parent name; that takes the ordinary branch of
                    // the type filter below.
                    string ParentProcessName = (string)process["ParentProcessName"];

                    StringBuilder log = new StringBuilder();
                    try
                    {
                        // Takes the first company settings entry. The run fails here if the holder
                        // has no values.
                        COMPANY_SETTINGS company = ((SettingsRuntime.SettingsMap<string, COMPANY_SETTINGS>)CompanySettingsHolder.CurrentHolder).GetValues()[0];
                        // Start time of the run. It is the base for the "all filters" elapsed
                        // figure and for the total duration written at the end.
                        DateTime dtLog = DateTime.Now;
                        SetProgress(process, 0, "Подготовка фильтров для проведения МЭК");

                        QueryModel.EntityQuery cond = new QueryModel.EntityQuery("IXRARIX.CRITERIA_GROUP") { ReadOnly = true };
                        // OR group, so a CRITERIA_GROUP matches when its expertise type equals any
                        // one of the values added below.
                        ConditionGroup uCond = new ConditionGroup(GEst.Expression.ConditionType.Or);

                        // Re-check runs, started from ReestrReMek or ReExpertiseSluch, use only
                        // groups of type 7. All other runs use types 1, 2 and 6, plus type 5 when
                        // the next condition holds.
                        if (ParentProcessName == "ReestrReMek" || ParentProcessName == "ReExpertiseSluch")
                        {
                            uCond.Add(new FilterModel.FilterCondition(CRITERIA_GROUP.sichExpertiseType, new ValueModel.ConstantValue(7)));
                        }
                        else
                        {
                            uCond.Add(new FilterModel.FilterCondition(CRITERIA_GROUP.sichExpertiseType, new ValueModel.ConstantValue(1)));
                            uCond.Add(new FilterModel.FilterCondition(CRITERIA_GROUP.sichExpertiseType, new ValueModel.ConstantValue(2)));

                            // Type 5 is added only for an OMS_SCHET that is not a TEMP_SCHET, and
                            // only when the company flag UseMekCrossYears is true. A TEMP_SCHET
                            // never gets type 5, even when it is also an OMS_SCHET.
                            if (target is OMS_SCHET && !(target is TEMP_SCHET)
                                && Convert.ToBoolean(company.UseMekCrossYears))
                            {
                                uCond.Add(new FilterModel.FilterCondition(CRITERIA_GROUP.sichExpertiseType, new ValueModel.ConstantValue(5)));
                            }

                            uCond.Add(new FilterModel.FilterCondition(CRITERIA_GROUP.sichExpertiseType, new ValueModel.ConstantValue(6)));
                        }

                        // Nests the type OR group with two more conditions. Only groups attached
                        // to the SCHET entity type and flagged active are selected.
                        ConditionGroup cuCond = new ConditionGroup();
                        cuCond.Add(uCond);
                        cuCond.Add(new FilterModel.FilterCondition(
                            CRITERIA_GROUP.sipEntities,
                            new ValueModel.ConstantValue(EntityGlobals.GetEntityId(EntityGlobals.GetEntityType("IXRARIX.SCHET")))));
                        cuCond.Add(new FilterModel.FilterCondition(
                            CRITERIA_GROUP.siaIsActive,
                            new ValueModel.ConstantValue(true)));
                        ((QueryCore.QueryOptions)cond).Condition = cuCond;

                        // GetLoadAttributes(true) chooses which group attributes the query reads.
                        // FillCriteriaEntries later reads Condition, CriteriaItems,
                        // F006ControlType and ExpertiseType from these rows.
                        cond.SetAttributes(CRITERIA_GROUP.GetLoadAttributes(true));

                        QueryResult critsList = WebAPIHelper.Select(cond);
                        // Ordering by priority sets the order in which FillCriteriaEntries walks
                        // the groups, before it does its final sort by expertise type.
                        critsList.Sort(new CompositeFilter(new ExpressionCore.PathSegment[] { CRITERIA_GROUP.siaPriority }));

                        // Selects every case whose SchetZap.Schet is the target. Only the IDs are
                        // kept, and RunExpertise uses the list's count to size paging, the
                        // channel, the transaction factory and the parallel loop.
                        QueryModel.EntityQuery sluch = new QueryModel.EntityQuery("IXRARIX.SCHET_SLUCH");
                        sluch.ReadOnly = true;
                        ((QueryCore.QueryOptions)sluch).IsolationLevel = snapshotIsolation;
                        ((QueryCore.QueryOptions)sluch).Condition = new FilterModel.FilterCondition(
                            new GEst.Expression.Path(new ExpressionCore.PathSegment[] { SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet }), new EntityValue(target, null));
                        // The cast of SchetSluchID to Guid throws if any returned case has no ID.
                        List<Guid> schetSluchIDs = WebAPIHelper.Select(sluch).
                            Cast<SCHET_SLUCH>().
                            Select(x => (Guid)x.SchetSluchID).
                            ToList();

                        this.RunExpertise(target, schetSluchIDs, log, critsList, dtLog, process, output, "true");
                    }
                    catch (System.Exception exception)
                    {
                        throw exception;
                    }
                    finally
                    {
                        // Runs even when the check throws, so the timings gathered up to the
                        // failure are still written.
                        if (logEnabled == 1)
                        {
                            // Log folder named ExpertiseLog next to the executing assembly,
                            // created on first use.
                            string logPath = Assembly.GetExecutingAssembly().Location;
                            logPath = Path.Combine(Path.GetDirectoryName(logPath), "ExpertiseLog");
                            if (!Directory.Exists(logPath))
                            {
                                Directory.CreateDirectory(logPath);
                            }
                            // The name comes from the date at write time and File.WriteAllText
                            // replaces an existing file. Each run therefore overwrites the file of
                            // that day, and a run started before midnight and finished after it
                            // lands in the next day's file.
                            File.WriteAllText(Path.Combine(logPath, string.Format("{0:dd-MM-yyyy}.Log", DateTime.Now)), log.ToString());
                        }
                    }
                }
            }
            else if ("ExpertiseSchetByGroup".Equals(process.TemplateName))
            {
                // Whole-SCHET run over an explicit list of groups passed in CriteriaGroupsList.
                // Its ReCreateActParam is passed on as messageTxt, which decides whether a new act
                // is created.
                if (process.Target is SCHET target)
                {
                    StringBuilder log = new StringBuilder();
                    // Unlike the ExpertiseSluch branch, there is no null check here, so a missing
                    // or wrongly typed list makes the Count call below throw inside the try.
                    IList<Evaluation.EntityItem> criteriaGroupsList = process["CriteriaGroupsList"] as IList<Evaluation.EntityItem>;

                    // Any value other than "true" (ignoring case), including null, makes
                    // RunExpertise keep an existing act instead of creating a new one.
                    string reCreateActParam = process["ReCreateActParam"] as string;

                    SetProgress(process, 0, "Подготовка фильтров для проведения МЭК по группам");
                    try
                    {
                        DateTime dtLog = DateTime.Now;
                        // RunExpertise appends its own start line as well, so the log of this
                        // branch holds the start line twice.
                        log.AppendLine(string.Format("Начало проведения МЭК: {0}", dtLog));

                        // Builds a typed Guid array for the In operator. Each list item must be a
                        // CRITERIA_GROUP with a non-null ID, or the casts throw.
                        Array criteriaGroupIDs = Array.CreateInstance(typeof(Guid), criteriaGroupsList.Count);
                        for (int i = 0; i < criteriaGroupIDs.Length; i++)
                        {
                            criteriaGroupIDs.SetValue((Guid)((CRITERIA_GROUP)criteriaGroupsList[i]).CriteriaGroupID, i);
                        }

                        // Selects exactly the listed groups by ID. No expertise type or IsActive
                        // filter applies, so an inactive group named by the caller still runs.
                        QueryModel.EntityQuery cond = new QueryModel.EntityQuery("IXRARIX.CRITERIA_GROUP") { ReadOnly = true };
                        ((QueryCore.QueryOptions)cond).Condition = new FilterModel.FilterCondition(CRITERIA_GROUP.siaCriteriaGroupID, new ValueModel.ConstantValue(criteriaGroupIDs), ComparisonOperator.In);
                        cond.SetAttributes(CRITERIA_GROUP.GetLoadAttributes(true));

                        QueryResult critsList = WebAPIHelper.Select(cond);
                        critsList.Sort(new CompositeFilter(new ExpressionCore.PathSegment[] { CRITERIA_GROUP.siaPriority }));

                        QueryModel.EntityQuery sluch = new QueryModel.EntityQuery("IXRARIX.SCHET_SLUCH");
                        sluch.ReadOnly = true;
                        ((QueryCore.QueryOptions)sluch).IsolationLevel = snapshotIsolation;
                        ((QueryCore.QueryOptions)sluch).Condition = new FilterModel.FilterCondition(
                            new GEst.Expression.Path(new ExpressionCore.PathSegment[] { SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet }), new EntityValue(target, null));
                        List<Guid> schetSluchIDs = WebAPIHelper.Select(sluch).
                            Cast<SCHET_SLUCH>().
                            Select(x => (Guid)x.SchetSluchID).
                            ToList();

                        this.RunExpertise(target, schetSluchIDs, log, critsList, dtLog, process, output, reCreateActParam);

                        return;
                    }
                    catch (System.Exception exception)
                    {
                        throw exception;
                    }
                    finally
                    {
                        if (logEnabled == 1)
                        {
                            string logPath = Assembly.GetExecutingAssembly().Location;
                            logPath = Path.Combine(Path.GetDirectoryName(logPath), "ExpertiseLog");
                            if (!Directory.Exists(logPath))
                            {
                                Directory.CreateDirectory(logPath);
                            }
                            File.WriteAllText(Path.Combine(logPath, string.Format("{0:dd-MM-yyyy}.Log", DateTime.Now)), log.ToString());
                        }
                    }
                }
            }
            else if ("ExpertiseSluch".Equals(process.TemplateName))
            {
                // Single-case run. It creates or reuses the act, builds the resolvers, reloads
                // just this case, checks it, saves the queued results and recalculates. It skips
                // the deduction, fine and folder steps that RunExpertise performs.
                if (process.Target is SCHET_SLUCH target)
                {
                    StringBuilder log = new StringBuilder();

                    // Without this list the branch returns before doing any work and sets no
                    // result.
                    IList<Evaluation.EntityItem> criteriaGroupsList = process["CriteriaGroupsList"] as IList<Evaluation.EntityItem>;

                    SetProgress(process, 0, "Подготовка фильтров для проведения МЭК по случаю");
                    try
                    {
                        // Returning inside the try still runs the finally. With logging enabled,
                        // that writes the still empty log over the day's file.
                        if (criteriaGroupsList == null)
                        {
                            return;
                        }

                        // Cancellation source bound to the process. Its token is checked inside
                        // CheckSluch, and it is disposed when the branch ends, on success or
                        // failure.
                        using (ProcessCancellationSource cancellation = new ProcessCancellationSource(process))
                        {
                            CancellationToken token = cancellation.Token;

                            SCHET schet = target.SchetZap.Schet;
                            SCHET_ACT act = null;
                            // Creates a new act only when the SCHET has none. Unlike RunExpertise,
                            // this branch always reuses an existing act whatever the act flag is.
                            if (schet.SchetAct == null)
                            {
                                // The act number comes from a numerator keyed by the SCHET's
                                // NumberingKey joined with the act entity name, so numbering runs
                                // separately for each key.
                                int version = Numerator.GetNextNumber("IXRARIX.SCHET_ACT", string.Format("{0}-{1}", schet.NumberingKey, "IXRARIX.SCHET_ACT"));

                                // The act is created in the SCHET's own DataContext with zero sums
                                // and the current date, then attached to the SCHET.
                                act = (SCHET_ACT)Admin.GetNewEntity(schet.DataContext, "IXRARIX.SCHET_ACT", true);
                                act.TotalSum = decimal.Zero;
                                act.DeductedSum = decimal.Zero;
                                act.Number = version;
                                act.ActDate = DateTime.Now;
                                schet.SchetAct = act;
                            }
                            else
                            {
                                act = schet.SchetAct;
                            }

                            // Filter timings are kept in a separate builder and appended after the
                            // header line, so the header (NSCHET - CODE) comes first in the log.
                            StringBuilder filterLog = new StringBuilder();
                            DateTime dtLog = DateTime.Now;
                            filterLog.AppendLine(string.Format("Начало проведения МЭК: {0}", dtLog));
                            Array criteriaGroupIDs = Array.CreateInstance(typeof(Guid), criteriaGroupsList.Count);
                            for (int i = 0; i < criteriaGroupIDs.Length; i++)
                            {
                                criteriaGroupIDs.SetValue((Guid)((CRITERIA_GROUP)criteriaGroupsList[i]).CriteriaGroupID, i);
                            }

                            QueryModel.EntityQuery cond = new QueryModel.EntityQuery("IXRARIX.CRITERIA_GROUP") { ReadOnly = true };
                            ((QueryCore.QueryOptions)cond).Condition = new FilterModel.FilterCondition(CRITERIA_GROUP.siaCriteriaGroupID, new ValueModel.ConstantValue(criteriaGroupIDs), ComparisonOperator.In);
                            cond.SetAttributes(CRITERIA_GROUP.GetLoadAttributes(true));

                            QueryResult critsList = WebAPIHelper.Select(cond);
                            critsList.Sort(new CompositeFilter(new ExpressionCore.PathSegment[] { CRITERIA_GROUP.siaPriority }));

                            // Measured from the run start up to this point, so it covers the group
                            // query but not LoadCriteriaFilters, which runs next.
                            filterLog.AppendLine(string.Format("Вычитка всех фильтров: {0}", DateTime.Now - dtLog));
                            // Loads onto the SCHET every attribute the group conditions reference.
                            // This must happen before FillCriteriaEntries evaluates those
                            // conditions against it.
                            this.LoadCriteriaFilters(critsList, schet);

                            List<CriteriaEntry> critList = new List<CriteriaEntry>();
                            // Results are built only for MTR_SCHET_IN, or for MTR_SCHET_CORRECT
                            // through its SchetMain. The cast throws if SchetMain is not an
                            // MTR_SCHET_IN. CheckSluch looks results up only after a type-1 match
                            // on an MTR_SCHET when the company is flagged IsMO.
                            SortedList<string, SCHET_RESULTS> schetResults = null;
                            if (schet is MTR_SCHET_IN schetIn)
                            {
                                schetResults = this.GetSchetResults(schetIn);
                            }
                            else if (schet is MTR_SCHET_CORRECT)
                            {
                                schetResults = this.GetSchetResults((MTR_SCHET_IN)schet.SchetMain);
                            }
                            log.AppendLine(string.Concat(Convert.ToString(schet.NSCHET), " - ", Convert.ToString(schet.CODE), ": "));
                            log.Append(filterLog);

                            // A null code list tells FillCriteriaEntries not to collect expertise
                            // control codes, because this branch has no folder step.
                            this.FillCriteriaEntries(critsList, schet, critList, null);
                            // Gathers every attribute path the resolvers need, so that one Reload
                            // brings in all the data the checks read.
                            AttributeList entityTree = new AttributeList();
                            // Becomes true once there is at least one criterion. Without any, the
                            // SCHET is only marked checked.
                            bool createdCriteriaCounter = false;
                            Stopwatch sw = new Stopwatch();

                            log.AppendLine("");

                            foreach (CriteriaEntry pr in critList)
                            {
                                createdCriteriaCounter = true;
                                sw.Start();
                                pr.Resolver.CollectAttributes(entityTree, schet);
                                sw.Stop();

                                // Timing lines are written only for lexem criteria with IsLogged
                                // set. RunExpertise also logs every non-lexem criterion.
                                CRITERIA_ITEM_LEXEM lexem = pr.Criteria as CRITERIA_ITEM_LEXEM;
                                if (lexem != null && lexem.IsLogged != null && Convert.ToBoolean(lexem.IsLogged))
                                {
                                    log.AppendLine(string.Format("\tКритерий \"{0}\": {1}", Convert.ToString(pr.Criteria.Name), sw.Elapsed));
                                }
                                sw.Reset();
                            }
                            if (createdCriteriaCounter)
                            {
                                SetProgress(process, 10, "Подготовка случаев для проведения МЭК");
                                // Fixed attributes added on top of what the resolvers need.
                                // CheckSluch and FindSchetResult read SL_ID, the SchetActItem
                                // IsAddToAct flag, existing error types and SchetZap.Schet.
                                entityTree.Add(SCHET_SLUCH.siaIDCASE);
                                entityTree.Add(SCHET_SLUCH.siaSL_ID);
                                entityTree.Add(SCHET_SLUCH.siaSUMV);
                                entityTree.Add(SCHET_SLUCH.siaDATE_2);
                                entityTree.Add(SCHET_SLUCH.sichOPLATA);
                                entityTree.Add(SCHET_SLUCH.siaSANK_MEK);
                                entityTree.Add(SCHET_SLUCH.siaSUMP);
                                entityTree.Add(SCHET_SLUCH.siaSANK_IT);
                                entityTree.Add(new GEst.Expression.Path(new ExpressionCore.PathSegment[] { SCHET_SLUCH.silSchetActItem, SCHET_ACT_ITEM.siaIsAddToAct }));
                                entityTree.Add(new GEst.Expression.Path(new ExpressionCore.PathSegment[] { SCHET_SLUCH.sicSchetItemLinks, SCHET_ITEM_LINK.sipExpertiseError, EXPERTISE_ERROR.sichErrorType }));
                                entityTree.Add(new GEst.Expression.Path(new ExpressionCore.PathSegment[] { SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet }));

                                // Replaces the case's load list, so Reload reads exactly the
                                // collected paths for this one case.
                                target.LoadAttributes = entityTree;
                                sw.Start();
                                target.Reload(false);
                                sw.Stop();
                                log.AppendLine(string.Format("Вычитка данных для экспертизы из счета: {0}     (1 случаев)", sw.Elapsed));
                                sw.Reset();
                                SetProgress(process, 20, "Подготовка завершена.");
                                // Collects every create or save process CheckSluch produces.
                                // Nothing is written to the database until the checks finish
                                // without errors.
                                ConcurrentQueue<RaldaVia.Common.Process> queue = new ConcurrentQueue<RaldaVia.Common.Process>();

                                Stopwatch stopWatchMain = new Stopwatch();
                                stopWatchMain.Start();
                                // Sized to one case. CheckSluch calls CountDown once, and only
                                // when it finishes that case without throwing.
                                TransactionFactory transactionFactory1 = new TransactionFactory(process, 1);
                                // Total time per criteria item ID, added up across calls.
                                ConcurrentDictionary<Guid, TimeSpan> executionDictionary = new ConcurrentDictionary<Guid, TimeSpan>();
                                // Used as a concurrent set of deny reasons. In this class only the
                                // keys are read, never the bool values.
                                ConcurrentDictionary<F014_DENY_REASON, bool> denyReasonDictionary = new ConcurrentDictionary<F014_DENY_REASON, bool>();

                                // The IsMO company flag enables the SCHET_RESULTS checks in
                                // CheckSluch.
                                bool is_MO = Convert.ToBoolean(((SettingsRuntime.SettingsMap<string, COMPANY_SETTINGS>)CompanySettingsHolder.CurrentHolder).GetValues()[0].IsMO);

                                ConcurrentQueue<string> resultExceptions = new ConcurrentQueue<string>();

                                string lexemMessage = string.Empty;
                                // The exception is caught and held so that the resolvers are still
                                // disposed below before the error is rethrown.
                                try
                                {
                                    this.CheckSluch(process, target, schet, critList, lexemMessage, queue, executionDictionary,
                                        schetResults, is_MO, denyReasonDictionary, transactionFactory1, act,
                                        token, false, null);
                                }
                                catch (Exception ex)
                                {
                                    resultExceptions.Enqueue(string.Format("Критерия: {0}, Ошибка: {1}", lexemMessage, ex));
                                }

                                stopWatchMain.Stop();

                                log.AppendLine("");
                                // Writes each criterion's total time and disposes its resolver.
                                // After this loop the entries cannot be used again.
                                foreach (CriteriaEntry cr in critList)
                                {
                                    log.Append(string.Concat("\tКритерий \"", Convert.ToString(cr.Criteria.Name), "\": "));
                                    if (executionDictionary.TryGetValue((Guid)cr.Criteria.CriteriaItemID, out TimeSpan executionTime))
                                    {
                                        log.AppendLine(string.Format("{0}", executionTime));
                                    }
                                    cr.Resolver.Dispose();
                                }
                                // On any error the combined text is thrown and the queued
                                // processes are dropped, so nothing from this check is saved.
                                if (resultExceptions.Count > 0)
                                {
                                    StringBuilder exceptions = new StringBuilder();
                                    foreach (string exc in resultExceptions)
                                    {
                                        exceptions.AppendLine(exc);
                                        exceptions.AppendLine("");
                                    }
                                    throw new Exception(exceptions.ToString());
                                }
                                // The SCHET's reset process is saved first, then all queued
                                // processes in one Save call.
                                SetProgress(process, 100, "Экспертиза проведена. Сохранение результатов");
                                sw.Start();
                                WebAPIHelper.Save(schet.GetResetExpertiseProcess());
                                WebAPIHelper.Save(queue.ToList(), false, null);
                                sw.Stop();

                                log.AppendLine(string.Format("Сохранение результатов: {0}", sw.Elapsed));
                                sw.Reset();
                            }
                            else
                            {
                                SchetHelper.SetChecked(schet);
                            }
                            // CheckSluch ran here with a null messageTxt, so a re-check in this
                            // branch queues no REMEK_ITEM rows; it only gets the folder and stored
                            // procedure step.
                            string parentProcessName = (string)process["ParentProcessName"];
                            if (parentProcessName == "ReestrReMek" || parentProcessName == "ReExpertiseSluch")
                            {
                                this.CreateRemekItemsAndRequests(schet, log, process, sw);
                            }
                            // The act is recalculated before the SCHET. Both calls need the SCHET
                            // and its act to have IDs, because the casts to Guid throw on null.
                            ActCalculator.Recalculate((Guid)schet.SchetID, (Guid)schet.SchetAct.SchetActID);
                            sw.Start();
                            SchetCalculator.Recalculate((Guid)schet.SchetID);
                            sw.Stop();
                            log.AppendLine(string.Format("Перерасчет счета: {0}", sw.Elapsed));
                            sw.Reset();
                            ExpertiseTrace.Write(log.AppendLine(string.Format("Проведение МЭК завершено: {0}  ({1})", DateTime.Now, DateTime.Now - dtLog)));

                            // The result of this template is always a reference to the act.
                            output.SetResult(process, ResultModel.Entities.ToReference<SCHET_ACT>(act, null));
                        }
                        return;
                    }
                    catch (System.Exception exception)
                    {
                        throw exception;
                    }
                    finally
                    {
                        if (logEnabled == 1)
                        {
                            string logPath = Assembly.GetExecutingAssembly().Location;
                            logPath = Path.Combine(Path.GetDirectoryName(logPath), "ExpertiseLog");
                            if (!Directory.Exists(logPath))
                            {
                                Directory.CreateDirectory(logPath);
                            }
                            File.WriteAllText(Path.Combine(logPath, string.Format("{0:dd-MM-yyyy}.Log", DateTime.Now)), log.ToString());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Indexes the results by the IDCASE of SchetSluchMain's accomplished case, an underscore
        /// and SchetSluchMain's SL_ID; for example IDCASE 15 and SL_ID 2 give "15_2".
        /// FindSchetResult must build the same key. A duplicate key makes SortedList.Add throw, and
        /// a result without SchetSluchMain fails on the navigation.
        /// </summary>
        private SortedList<string, SCHET_RESULTS> GetSchetResults(MTR_SCHET_IN schet)
        {
            SortedList<string, SCHET_RESULTS> results = new SortedList<string, SCHET_RESULTS>(schet.SchetResultss.Count);
            foreach (SCHET_RESULTS res in schet.SchetResultss)
            {
                results.Add(string.Concat(Convert.ToString(res.SchetSluchMain.SchetSluchAccomplished.IDCASE), "_", Convert.ToString(res.SchetSluchMain.SL_ID)), res);
            }
            return results;
        }

        /// <summary>
        /// Builds one page of the SCHET's cases. The fixed order by SchetSluchID makes Skip and
        /// Take pages line up without overlap. For example, with a page size of 300 and 650 cases,
        /// the offsets are 0, 300 and 600, giving 300, 300 and 50 rows. Cancellation is checked
        /// only while building the query.
        /// </summary>
        private QueryModel.EntityQuery CreateSluchBatchQuery(AttributeList attributes, SCHET schet, int count, int offset, CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            QueryModel.EntityQuery baseET = new QueryModel.EntityQuery("IXRARIX.SCHET_SLUCH");
            baseET.SetAttributes(attributes);
            ((QueryCore.QueryOptions)baseET).Condition = new FilterModel.FilterCondition(
                new GEst.Expression.Path(new ExpressionCore.PathSegment[] { SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet }), new ValueModel.ConstantValue(schet.Id));
            ((QueryCore.QueryOptions)baseET).Order = new CompositeFilter(new ExpressionCore.PathSegment[] { new GEst.Expression.Path((ExpressionRoot.PathSegment)SCHET_SLUCH.siaSchetSluchID) });
            baseET.ReadOnly = true;
            ((QueryCore.QueryOptions)baseET).IsolationLevel = snapshotIsolation;
            ((QueryCore.QueryOptions)baseET).Skip = offset;
            ((QueryCore.QueryOptions)baseET).Take = count;
            return baseET;
        }

        /// <summary>
        /// Runs the page query synchronously, then pushes each case into the channel and returns
        /// the time spent on both. Cancellation is checked before the query and before each write,
        /// and WriteAsync also observes the token.
        /// </summary>
        private async Task<TimeSpan> ReadSluchBatchAsync(
            AttributeList attributes,
            QueryModel.EntityQuery query,
            Channel<SCHET_SLUCH> channel,
            CancellationToken token)
        {
            Stopwatch stopwatch = Stopwatch.StartNew();
            token.ThrowIfCancellationRequested();
            QueryResult collection = WebAPIHelper.Select(query, true);

            foreach (SCHET_SLUCH sluch in collection)
            {
                token.ThrowIfCancellationRequested();
                await channel.Writer.WriteAsync(sluch, token);
            }

            stopwatch.Stop();

            return stopwatch.Elapsed;
        }

        /// <summary>
        /// Sorts by Type2 ascending, but Type2 5 is compared as if it were 99, so type-5 entries go
        /// after the usual types. For example, 1, 5, 6, 2 becomes 1, 2, 6, 5. The order matters
        /// because CheckSluch takes its control type from the first matching entry that has one.
        /// </summary>
        private static int CompareCriteriaEntries(CriteriaEntry first, CriteriaEntry second)
        {
            if (first.Type2 == 5)
            {
                if (second.Type2 == 5)
                    return 0;
                else
                    return 99.CompareTo(second.Type2);
            }
            else
            {
                if (second.Type2 == 5)
                    return first.Type2.CompareTo(99);
                else
                    return first.Type2.CompareTo(second.Type2);
            }
        }

        /// <summary>
        /// Rebuilds the GetSchetResults key from the case's own accomplished IDCASE and SL_ID. A
        /// missing key throws with the dictionary size and the key, which ends the check of this
        /// case.
        /// </summary>
        private SCHET_RESULTS FindSchetResult(SCHET_SLUCH sluch, SortedList<string, SCHET_RESULTS> results)
        {
            SCHET_RESULTS res;
            string index = string.Concat(Convert.ToString(sluch.SchetSluchAccomplished.IDCASE), "_", Convert.ToString(sluch.SL_ID));
            if (!results.TryGetValue(index, out res))
            {
                throw new System.Exception(string.Format("Не найдена соответствующая запись SCHET_RESULTS ({0}). IDCASE-SL_ID:{1}", results.Count, index));
            }
            return res;
        }

        /// <summary>
        /// Resolves a file name against the folder of the executing assembly. It supplies the
        /// reference paths used to compile code criteria.
        /// </summary>
        private string GetLibraryPath(string fileName)
        {
            return Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), fileName);
        }

        /// <summary>
        /// Gathers every attribute referenced by any group condition, adds the SCHET fields the run
        /// reads (act number, ReceivedDate, NSCHET, CODE) and, for MTR_SCHET_IN or
        /// MTR_SCHET_CORRECT, the SCHET_RESULTS rows with SL_ID and IDCASE of their SchetSluchMain.
        /// It then loads them in one call, replacing the SCHET's previous load list.
        /// </summary>
        private void LoadCriteriaFilters(QueryResult criteriaGroups, SCHET sSchet)
        {
            AttributeList accessorET = new AttributeList();
            foreach (CRITERIA_GROUP cGroup in criteriaGroups)
            {
                // A condition that cannot be scanned is logged with its group name and rethrown,
                // so one bad group stops the whole run.
                try
                {
                    if (cGroup.Condition != null)
                    {
                        ExpressionAttributes.Collect(cGroup.Condition, accessorET);
                    }
                }
                catch (System.Exception exception)
                {
                    Logger.Write(string.Format(string.Concat("Ошибка вычитки всех фильтров ", Convert.ToString(cGroup.Name)), Array.Empty<object>()), "Проведение МЭК", LogLevel.Error);
                    throw exception;
                }
            }

            accessorET.Add(new GEst.Expression.Path(new ExpressionCore.PathSegment[] { SCHET.silSchetAct, SCHET_ACT.siaNumber }));
            accessorET.Add(new GEst.Expression.Path((ExpressionRoot.PathSegment)SCHET.siaReceivedDate));
            accessorET.Add(new GEst.Expression.Path((ExpressionRoot.PathSegment)SCHET.siaNSCHET));
            accessorET.Add(new GEst.Expression.Path((ExpressionRoot.PathSegment)SCHET.siaCODE));
            // For a correction SCHET the result rows are reached through SchetMain, treated as an
            // MTR_SCHET_IN.
            if (sSchet is MTR_SCHET_IN || sSchet is MTR_SCHET_CORRECT)
            {
                if (sSchet is MTR_SCHET_IN)
                {
                    accessorET.Add(new GEst.Expression.Path(new ExpressionCore.PathSegment[]
                    {
                        new EntityTypeLookup.EntityReference("IXRARIX.MTR_SCHET_IN"),
                        MTR_SCHET_IN.sicSchetResultss,
                        ExpressionRoot.PathSegment.All
                    }));
                    accessorET.Add(new GEst.Expression.Path(new ExpressionCore.PathSegment[]
                    {
                        new EntityTypeLookup.EntityReference("IXRARIX.MTR_SCHET_IN"),
                        MTR_SCHET_IN.sicSchetResultss,
                        SCHET_RESULTS.sipSchetSluchMain,
                        SCHET_SLUCH.siaSL_ID
                    }));
                    accessorET.Add(new GEst.Expression.Path(new ExpressionCore.PathSegment[]
                    {
                        new EntityTypeLookup.EntityReference("IXRARIX.MTR_SCHET_IN"),
                        MTR_SCHET_IN.sicSchetResultss,
                        SCHET_RESULTS.sipSchetSluchMain,
                        SCHET_SLUCH.siaIDCASE
                    }));
                }
                else
                {
                    accessorET.Add(new GEst.Expression.Path(new ExpressionCore.PathSegment[]
                    {
                        SCHET.sipSchetMain,
                        new EntityTypeLookup.EntityReference("IXRARIX.MTR_SCHET_IN"),
                        MTR_SCHET_IN.sicSchetResultss,
                        ExpressionRoot.PathSegment.All
                    }));
                    accessorET.Add(new GEst.Expression.Path(new ExpressionCore.PathSegment[]
                    {
                        SCHET.sipSchetMain,
                        new EntityTypeLookup.EntityReference("IXRARIX.MTR_SCHET_IN"),
                        MTR_SCHET_IN.sicSchetResultss,
                        SCHET_RESULTS.sipSchetSluchMain,
                        SCHET_SLUCH.siaSL_ID
                    }));
                    accessorET.Add(new GEst.Expression.Path(new ExpressionCore.PathSegment[]
                    {
                        SCHET.sipSchetMain,
                        new EntityTypeLookup.EntityReference("IXRARIX.MTR_SCHET_IN"),
                        MTR_SCHET_IN.sicSchetResultss,
                        SCHET_RESULTS.sipSchetSluchMain,
                        SCHET_SLUCH.siaIDCASE
                    }));
                }
            }
            sSchet.LoadAttributes = accessorET;

            // The snapshot isolation matches the case queries of the run.
            sSchet.Load(true, true, snapshotIsolation);
        }

        /// <summary>
        /// Whole-SCHET check. It loads filters, builds resolvers, picks or creates the act and
        /// reads cases in pages through a channel. It checks the cases in parallel, saves all
        /// queued results, then runs the fine, folder and re-check steps and the recalculations.
        /// messageTxt equal to "true" marks an automatic-act run.
        /// </summary>
        private void RunExpertise(
            SCHET sSchet,
            List<Guid> schetSluchIDs,
            StringBuilder log,
            QueryResult critsList,
            DateTime dtLog,
            RaldaVia.Common.Process Data,
            ProcessOutput output,
            string messageTxt)
        {
            // Page size and degree of parallelism, both filled from configuration below.
            int counter = 0;
            int degreeOfParallelism = 0;
            SCHET_ACT act = null;

            // A SCHET without cases returns at once. No act is created, nothing is marked checked
            // and no result is set.
            if (schetSluchIDs.Count == 0) return;

            // Cancellation source bound to the process. Its token stops the page reads, the
            // parallel checks and the saving steps.
            using (ProcessCancellationSource cts = new ProcessCancellationSource(Data))
            {
                CancellationToken token = cts.Token;

                log.AppendLine(string.Format("Начало проведения МЭК: {0}", dtLog));
                log.AppendLine(string.Format("Вычитка всех фильтров: {0}", DateTime.Now - dtLog));
                string ParentProcessName = (string)Data["ParentProcessName"];
                this.LoadCriteriaFilters(critsList, sSchet);
                token.ThrowIfCancellationRequested();
                // Puts the SCHET header at the very start of the log, before the lines already
                // appended.
                log.Insert(0, string.Concat(Convert.ToString(sSchet.NSCHET), " - ", Convert.ToString(sSchet.CODE), ": \r\n"));

                // Filled by FillCriteriaEntries with the IDVID codes of selected type-5 groups; a
                // non-empty list triggers the folder step.
                List<string> OplataCodes = new List<string>();
                List<CriteriaEntry> criteriaLoaders = new List<CriteriaEntry>();

                SortedList<string, SCHET_RESULTS> schetResults = null;
                if (sSchet is MTR_SCHET_IN schetIn)
                {
                    schetResults = this.GetSchetResults(schetIn);
                }
                else if (sSchet is MTR_SCHET_CORRECT)
                {
                    schetResults = this.GetSchetResults((MTR_SCHET_IN)sSchet.SchetMain);
                }

                this.FillCriteriaEntries(critsList, sSchet, criteriaLoaders, OplataCodes);
                token.ThrowIfCancellationRequested();

                // A missing or unparsable setting leaves 0, which the next lines replace with the
                // defaults.
                int.TryParse(ConfigurationManager.AppSettings["SLUCH_EXPERTISE_COUNT"], out counter);
                int.TryParse(ConfigurationManager.AppSettings["EXPERTISE_TASKS_COUNT"], out degreeOfParallelism);
                // A page size below 25 becomes 300, so 10 gives 300 and 500 stays 500. A task
                // count below 1 becomes 8.
                counter = counter < 25 ? 300 : counter;
                degreeOfParallelism = degreeOfParallelism < 1 ? 8 : degreeOfParallelism;
                Utils.SplitList<Guid>(schetSluchIDs, counter);

                // A new number is drawn only when the SCHET has no act. Otherwise the current
                // act's number is reused, so an automatic run on a SCHET whose act has Number 4
                // creates a new act also numbered 4.
                int actNumber = (sSchet.SchetAct == null)
                    ? Numerator.GetNextNumber("IXRARIX.SCHET_ACT", string.Format("{0}-{1}", sSchet.NumberingKey, "IXRARIX.SCHET_ACT"))
                    : Convert.ToInt32(sSchet.SchetAct.Number);

                // Only the text "true", in any letter case, counts; null and any other value mean
                // an existing act is kept.
                bool isAutoAct = messageTxt != null && string.Equals(messageTxt, "true", System.StringComparison.InvariantCultureIgnoreCase);

                // Passed to CheckSluch as its messageTxt, which there switches REMEK_ITEM creation
                // on.
                bool isReMek = ParentProcessName == "ReestrReMek" || ParentProcessName == "ReExpertiseSluch";

                // An existing act is kept for re-check runs and for non-automatic runs. A new act
                // replaces the SCHET's act when there is none, or in an automatic run that is not
                // a re-check.
                if (sSchet.SchetAct != null && (isReMek || !isAutoAct))
                {
                    act = sSchet.SchetAct;
                }
                else
                {
                    act = (SCHET_ACT)Admin.GetNewEntity(sSchet.DataContext, "IXRARIX.SCHET_ACT", true);
                    act.TotalSum = decimal.Zero;
                    act.DeductedSum = decimal.Zero;
                    act.Number = actNumber;
                    act.ActDate = DateTime.Now;
                    sSchet.SchetAct = act;
                }

                // Union of every attribute path the resolvers need, used as the load list of every
                // case page.
                AttributeList sluchFilter = new AttributeList();
                Stopwatch sw = new Stopwatch();
                log.AppendLine("");

                foreach (CriteriaEntry item in criteriaLoaders)
                {
                    CRITERIA_ITEM_LEXEM lexem = item.Criteria as CRITERIA_ITEM_LEXEM;
                    bool printStopWatch = false;
                    // Non-lexem criteria always log their timing; lexem criteria only when
                    // IsLogged is set.
                    if (lexem == null || (lexem.IsLogged != null && Convert.ToBoolean(lexem.IsLogged)))
                    {
                        printStopWatch = true;
                    }
                    sw.Start();
                    item.Resolver.CollectAttributes(sluchFilter, sSchet);
                    sw.Stop();
                    if (printStopWatch)
                    {
                        log.AppendLine(string.Format("\tКритерий \"{0}\": {1}", Convert.ToString(item.Criteria.Name), sw.Elapsed));
                    }
                    sw.Reset();
                }
                SetProgress(Data, 10, "Подготовка случаев для проведения МЭК");
                // Declared outside the branch so the fine step below can see it. It stays empty
                // when there are no criteria.
                ConcurrentDictionary<F014_DENY_REASON, bool> denyReasonDictionary = new ConcurrentDictionary<F014_DENY_REASON, bool>();
                // With no criteria, no case is read and the SCHET is only marked checked.
                if (criteriaLoaders.Count > 0)
                {
                    // Fixed case attributes that CheckSluch and FindSchetResult read, added on top
                    // of what the resolvers need.
                    sluchFilter.Add(SCHET_SLUCH.siaIDCASE);
                    sluchFilter.Add(SCHET_SLUCH.siaSL_ID);
                    sluchFilter.Add(SCHET_SLUCH.siaSUMV);
                    sluchFilter.Add(SCHET_SLUCH.siaDATE_2);
                    sluchFilter.Add(SCHET_SLUCH.sichOPLATA);
                    sluchFilter.Add(SCHET_SLUCH.siaSANK_MEK);
                    sluchFilter.Add(SCHET_SLUCH.siaSUMP);
                    sluchFilter.Add(SCHET_SLUCH.siaSANK_IT);
                    sluchFilter.Add(new GEst.Expression.Path(new ExpressionCore.PathSegment[] { SCHET_SLUCH.silSchetActItem, SCHET_ACT_ITEM.siaIsAddToAct }));
                    sluchFilter.Add(new GEst.Expression.Path(new ExpressionCore.PathSegment[] { SCHET_SLUCH.sicSchetItemLinks, SCHET_ITEM_LINK.sipExpertiseError, EXPERTISE_ERROR.sichErrorType }));
                    sluchFilter.Add(new GEst.Expression.Path(new ExpressionCore.PathSegment[] { SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet }));

                    ConcurrentQueue<RaldaVia.Common.Process> queue = new ConcurrentQueue<RaldaVia.Common.Process>();
                    ConcurrentQueue<QueryModel.EntityQuery> batchQueries = new ConcurrentQueue<QueryModel.EntityQuery>();
                    ConcurrentQueue<string> resultExceptions = new ConcurrentQueue<string>();
                    ConcurrentDictionary<Guid, TimeSpan> executionDictionary = new ConcurrentDictionary<Guid, TimeSpan>();
                    // Each page adds its time under a fresh Guid, so the update function never
                    // runs and the log gets one line per page.
                    ConcurrentDictionary<Guid, TimeSpan> queryTimings = new ConcurrentDictionary<Guid, TimeSpan>();
                    COMPANY_SETTINGS company = ((SettingsRuntime.SettingsMap<string, COMPANY_SETTINGS>)CompanySettingsHolder.CurrentHolder).GetValues()[0];
                    bool is_MO = Convert.ToBoolean(company.IsMO);
                    // Sized to the total number of cases. CheckSluch counts it down once per case
                    // that completes without throwing.
                    TransactionFactory transactionFactory = new TransactionFactory(Data, schetSluchIDs.Count);
                    // Capacity equals the number of cases, so producers do not wait on a full
                    // channel as long as the pages return no more rows than were counted.
                    Channel<SCHET_SLUCH> channel = Channel.CreateBounded<SCHET_SLUCH>(schetSluchIDs.Count);

                    // Builds all page queries up front. For example, with 650 cases and a page
                    // size of 300, the offsets are 0, 300 and 600.
                    int offset = 0;
                    while (offset < schetSluchIDs.Count)
                    {
                        batchQueries.Enqueue(this.CreateSluchBatchQuery(sluchFilter, sSchet, counter, offset, token));
                        offset += counter;
                    }

                    // Producer task, started but not awaited; the consumer loop below reads from
                    // the channel at the same time. The writer is completed in the finally after
                    // Parallel.ForEach returns, so a reader waiting on an empty channel then fails
                    // instead of waiting forever.
                    Task.Run(() =>
                    {
                        try
                        {
                            ParallelOptions batchOptions = new ParallelOptions();
                            batchOptions.CancellationToken = token;
                            batchOptions.TaskScheduler = null;
                            batchOptions.MaxDegreeOfParallelism = degreeOfParallelism;
                            Parallel.ForEach(batchQueries, batchOptions, async (query, loopState) =>
                            {
                                try
                                {
                                    TimeSpan duration = await this.ReadSluchBatchAsync(new AttributeList(sluchFilter), query, channel, token);
                                    queryTimings.AddOrUpdate(Guid.NewGuid(), duration, (key, existingTime) => existingTime + duration);
                                }
                                catch (Exception ex)
                                {
                                    // Errors are recorded only when the run was not cancelled, so
                                    // a cancellation adds no error texts. Stop ends further pages.
                                    if (!token.IsCancellationRequested)
                                    {
                                        resultExceptions.Enqueue(string.Format("Вычитка данных по случаям, Ошибка: {0}", ex));
                                    }
                                    loopState.Stop();
                                }
                            });
                        }
                        finally
                        {
                            channel.Writer.Complete(null);
                        }
                    }, token);

                    // Runs exactly once per counted case, and each pass takes one case from the
                    // channel. Result blocks a worker thread until a case arrives. If the channel
                    // is completed with fewer cases, the read fails and is recorded like a check
                    // error.
                    int rowsFrom = 0;
                    int rowsTo = schetSluchIDs.Count;
                    ParallelOptions parallelOptions = new ParallelOptions();
                    parallelOptions.CancellationToken = token;
                    parallelOptions.TaskScheduler = null;
                    parallelOptions.MaxDegreeOfParallelism = degreeOfParallelism;
                    Parallel.For(rowsFrom, rowsTo, parallelOptions, (i, loopState) =>
                    {
                        string lexemMessage = string.Empty;
                        try
                        {
                            token.ThrowIfCancellationRequested();
                            SCHET_SLUCH sluch = channel.Reader.ReadAsync(token).AsTask().Result;
                            this.CheckSluch(
                                Data, sluch, sSchet, criteriaLoaders, lexemMessage, queue, executionDictionary,
                                schetResults, is_MO, denyReasonDictionary, transactionFactory, act,
                                token, isAutoAct, ParentProcessName);
                        }
                        catch (Exception ex)
                        {
                            // As in the producer, failures are recorded only when not cancelled.
                            // The first failure stops further iterations, and the collected text
                            // is thrown after the loops.
                            if (!token.IsCancellationRequested)
                            {
                                resultExceptions.Enqueue(string.Format("Критерия: {0}, Ошибка: {1}", lexemMessage, ex));
                            }
                            loopState.Stop();
                        }
                    });

                    foreach (KeyValuePair<Guid, TimeSpan> pair in queryTimings)
                    {
                        log.AppendLine(string.Format("Время выполнения запроса {0} к БД: \"{1}\"", pair.Key, pair));
                    }
                    log.AppendLine("");

                    // Writes each criterion's total time, summed across all cases and threads, and
                    // disposes its resolver.
                    foreach (CriteriaEntry cr in criteriaLoaders)
                    {
                        token.ThrowIfCancellationRequested();

                        log.Append(string.Concat("\tКритерий \"", Convert.ToString(cr.Criteria.Name), "\": "));
                        if (executionDictionary.TryGetValue((Guid)cr.Criteria.CriteriaItemID, out TimeSpan executionTime))
                        {
                            log.AppendLine(string.Format("{0}", executionTime));
                        }
                        cr.Resolver.Dispose();
                    }

                    // Any read or check error aborts here, before saving. The queued results are
                    // dropped and the fine, folder and recalculation steps are skipped.
                    if (resultExceptions.Count > 0)
                    {
                        StringBuilder exceptions = new StringBuilder();
                        foreach (string exc in resultExceptions)
                        {
                            exceptions.AppendLine(exc);
                            exceptions.AppendLine("");
                        }
                        throw new Exception(exceptions.ToString());
                    }

                    SetProgress(Data, 85, "Экспертиза проведена. Сохранение результатов");
                    sw.Start();
                    token.ThrowIfCancellationRequested();
                    // The reset process is saved first, then every queued create or save process
                    // in one call.
                    WebAPIHelper.Save(sSchet.GetResetExpertiseProcess());
                    WebAPIHelper.Save(queue.ToList(), false, null);
                    sw.Stop();
                    log.AppendLine(string.Format("Сохранение результатов: {0}", sw.Elapsed));
                    sw.Reset();
                }
                else
                {
                    token.ThrowIfCancellationRequested();
                    SchetHelper.SetChecked(sSchet);
                }
                sw.Start();
                // Runs only if some case matched a type-6 criterion whose error has an
                // F014DenyReason.
                if (denyReasonDictionary.Count > 0)
                {
                    SetProgress(Data, 85, "Расчёт штрафов");
                    AttributeList fineAttributes = new AttributeList();
                    // Child attribute list rooted at each act item's accomplished case. The deny
                    // conditions are evaluated against that object.
                    AttributeList accomplishedAttributes = fineAttributes.AddChild(new GEst.Expression.Path(new ExpressionCore.PathSegment[] { SCHET.silSchetAct, SCHET_ACT.sicSchetActItems, SCHET_ACT_ITEM.sipSchetSluchAccomplished }));

                    foreach (F014_DENY_REASON d14 in denyReasonDictionary.Keys)
                    {
                        foreach (F014_DENY_TYPE denyType in d14.DenyTypes)
                        {
                            // A sum condition that contains user query operands is rejected for
                            // every deny type of every collected reason, before anything is
                            // loaded.
                            List<IQueryOperand> lexList = new List<IQueryOperand>();
                            UserOperandCollector.Collect(denyType.CalcSumLexem.Condition, lexList);
                            if (lexList.Count > 0)
                            {
                                throw new ClientInformationException(
                                    string.Format(
                                        "Вид удержания с идентификатором {0} не может содержать User Query Operand", (Guid)denyType.DenyTypeID),
                                    "Проведение МЭК", ClientErrorKind.Error, null, null);
                            }
                            ExpressionAttributes.Collect(denyType.DenyLexem.Condition, accomplishedAttributes);
                            ExpressionAttributes.Collect(denyType.CalcSumLexem.Condition, accomplishedAttributes);
                        }
                    }
                    // Replaces the SCHET's load list with the act item, error and deny data the
                    // sum calculation reads, merged with the attributes of the deny and sum
                    // conditions.
                    sSchet.LoadAttributes = new AttributeList();
                    sSchet.LoadAttributes.Add(new GEst.Expression.Path(new ExpressionCore.PathSegment[] { SCHET.silSchetAct, SCHET_ACT.sicSchetActItems, SCHET_ACT_ITEM.siaIsAddToAct }));
                    sSchet.LoadAttributes.Add(new GEst.Expression.Path(new ExpressionCore.PathSegment[] { SCHET.silSchetAct, SCHET_ACT.sicSchetActItems, SCHET_ACT_ITEM.sichExpertiseType }));
                    sSchet.LoadAttributes.Add(new GEst.Expression.Path(new ExpressionCore.PathSegment[] { SCHET.silSchetAct, SCHET_ACT.sicSchetActItems, SCHET_ACT_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaDATE_Z_2 }));
                    sSchet.LoadAttributes.Add(new GEst.Expression.Path(new ExpressionCore.PathSegment[] { SCHET.silSchetAct, SCHET_ACT.sicSchetActItems, SCHET_ACT_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaSUMV }));
                    sSchet.LoadAttributes.Add(new GEst.Expression.Path(new ExpressionCore.PathSegment[] { SCHET.silSchetAct, SCHET_ACT.sicSchetActItems, SCHET_ACT_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaTARIF }));
                    sSchet.LoadAttributes.Add(new GEst.Expression.Path(new ExpressionCore.PathSegment[] { SCHET.silSchetAct, SCHET_ACT.sicSchetActItems, SCHET_ACT_ITEM.sicActItemErrors, ACT_ITEM_ERROR.sipExpertiseError, EXPERTISE_ERROR.sipF014DenyReason, F014_DENY_REASON.siaK_NO }));
                    sSchet.LoadAttributes.Add(new GEst.Expression.Path(new ExpressionCore.PathSegment[] { SCHET.silSchetAct, SCHET_ACT.sicSchetActItems, SCHET_ACT_ITEM.sicActItemErrors, ACT_ITEM_ERROR.sipExpertiseError, EXPERTISE_ERROR.sipF014DenyReason, F014_DENY_REASON.siaK_SH }));
                    sSchet.LoadAttributes.Add(new GEst.Expression.Path(new ExpressionCore.PathSegment[] { SCHET.silSchetAct, SCHET_ACT.sicSchetActItems, SCHET_ACT_ITEM.sicActItemErrors, ACT_ITEM_ERROR.sipExpertiseError, EXPERTISE_ERROR.sipF014DenyReason, F014_DENY_REASON.sicDenyTypes, F014_DENY_TYPE.siaDateBegin }));
                    sSchet.LoadAttributes.Add(new GEst.Expression.Path(new ExpressionCore.PathSegment[] { SCHET.silSchetAct, SCHET_ACT.sicSchetActItems, SCHET_ACT_ITEM.sicActItemErrors, ACT_ITEM_ERROR.sipExpertiseError, EXPERTISE_ERROR.sipF014DenyReason, F014_DENY_REASON.sicDenyTypes, F014_DENY_TYPE.sichDenyForm }));
                    sSchet.LoadAttributes.Add(new GEst.Expression.Path(new ExpressionCore.PathSegment[] { SCHET.silSchetAct, SCHET_ACT.sicSchetActItems, SCHET_ACT_ITEM.sicActItemErrors, ACT_ITEM_ERROR.sipExpertiseError, EXPERTISE_ERROR.sipF014DenyReason, F014_DENY_REASON.sicDenyTypes, F014_DENY_TYPE.sipDenyLexem, F014_DENY_LEXEM.siaCondition }));
                    sSchet.LoadAttributes.Add(new GEst.Expression.Path(new ExpressionCore.PathSegment[] { SCHET.silSchetAct, SCHET_ACT.sicSchetActItems, SCHET_ACT_ITEM.sicActItemErrors, ACT_ITEM_ERROR.sipExpertiseError, EXPERTISE_ERROR.sipF014DenyReason, F014_DENY_REASON.sicDenyTypes, F014_DENY_TYPE.sipCalcSumLexem, F014_DENY_LEXEM.siaCondition }));
                    sSchet.LoadAttributes.Merge(fineAttributes);
                    sSchet.Load(true, true, snapshotIsolation);

                    // Container for the save processes of the act items whose sums change below.
                    RaldaVia.Common.Process deleteFineCalcProcess = new RaldaVia.Common.Process("BLANK_PROCESS");
                    foreach (SCHET_ACT_ITEM actItem in sSchet.SchetAct.SchetActItems)
                    {
                        // Only act items whose ExpertiseType equals 6 are considered.
                        if (actItem.ExpertiseType != null && Convert.ToInt32(actItem.ExpertiseType) == 6)
                        {
                            bool isDeleted = false;
                            foreach (ACT_ITEM_ERROR errorItem in actItem.ActItemErrors)
                            {
                                F014_DENY_REASON denyReason = errorItem.ExpertiseError.F014DenyReason;
                                if (denyReason != null)
                                {
                                    foreach (F014_DENY_TYPE deny14 in denyReason.DenyTypes)
                                    {
                                        // A deny type applies when the reason has K_NO, the type's
                                        // DateBegin is not later than the case's DATE_Z_2, its
                                        // DenyLexem condition exists and is true for the
                                        // accomplished case, and DenyForm is 4. The first match
                                        // ends the search for this act item.
                                        if (denyReason.K_NO != null
                                            && Convert.ToDateTime(deny14.DateBegin) <= Convert.ToDateTime(actItem.SchetSluchAccomplished.DATE_Z_2)
                                            && deny14.DenyLexem.Condition != null
                                            && (bool)ExpressionEvaluator.Evaluate(deny14.DenyLexem.Condition, actItem.SchetSluchAccomplished, null)
                                            && Convert.ToInt32(deny14.DenyForm) == 4)
                                        {
                                            // The deduction is the calculated sum times K_NO; for
                                            // example, a calculated 1000 with K_NO 0.3 gives 300.
                                            decimal sum = FineCalculator.CalculateSum(actItem.SchetSluchAccomplished, deny14, Convert.ToDateTime(actItem.SchetSluchAccomplished.DATE_Z_2), null);
                                            sum = decimal.Multiply(sum, Convert.ToDecimal(denyReason.K_NO));
                                            actItem.DeductionSum = sum;
                                            // The decimal constant is 0.00. FineSum is set to SUMV
                                            // times K_SH only for a positive K_SH; for example,
                                            // SUMV 2000 and K_SH 0.5 give 1000. Otherwise FineSum
                                            // is left as it was.
                                            if (denyReason.K_SH != null
                                                && Convert.ToDecimal(denyReason.K_SH) > new decimal(0, 0, 0, false, 2))
                                            {
                                                decimal sankPer = decimal.Multiply(Convert.ToDecimal(actItem.SchetSluchAccomplished.SUMV), Convert.ToDecimal(denyReason.K_SH));

                                                actItem.FineSum = sankPer;
                                            }

                                            deleteFineCalcProcess.AddLinkedProcess(actItem.GetSaveProcess());
                                            // Marks the item as handled so the outer error loop
                                            // stops too.
                                            isDeleted = true;
                                            break;
                                        }
                                    }
                                    if (isDeleted) break;
                                }
                            }
                        }
                    }
                    SetProgress(Data, 90, "Расчёт штрафов завершён. Сохранение результатов");
                    // Saves every changed act item in one call.
                    WebAPIHelper.Save(deleteFineCalcProcess);
                }
                sw.Stop();
                // Written even when the fine step was skipped.
                log.AppendLine(string.Format("Расчёт штрафов: {0}", sw.Elapsed));
                sw.Reset();

                // Runs only when type-5 groups with an IDVID were selected.
                if (OplataCodes.Count > 0)
                {
                    SetProgress(Data, 90, "Проверка папок медэкспертизы");
                    RaldaVia.Common.Process mepCreateProcess = new RaldaVia.Common.Process("BLANK_PROCESS");
                    // SkipCache makes folders created by earlier runs visible here.
                    QueryModel.EntityQuery str = new QueryModel.EntityQuery("IXRARIX.MEDICAL_EXPERTISE_FOLDER") { SkipCache = true };
                    str.SetAttributes(new AttributeList(ExpressionRoot.PathSegment.All));
                    ((QueryCore.QueryOptions)str).Condition = new FilterModel.FilterCondition(MEDICAL_EXPERTISE_FOLDER.siaIsActive, new ValueModel.ConstantValue(true));
                    QueryResult coll = WebAPIHelper.Select(str);
                    // A code counts as present when the name of any active folder contains it as a
                    // substring, so code 1 is already satisfied by a folder whose name contains
                    // 12.
                    foreach (string oplCode in OplataCodes)
                    {
                        bool flag = false;
                        foreach (MEDICAL_EXPERTISE_FOLDER m in coll)
                        {
                            if (Convert.ToString(m.Name).Contains(oplCode))
                            {
                                flag = true;
                                break;
                            }
                        }
                        if (!flag)
                        {
                            // New folder for a missing code, with type 9, the code in its name and
                            // Code, and a serialized SchetType equality filter built with
                            // DefaultValueProvider and the arguments shown.
                            MEDICAL_EXPERTISE_FOLDER folder = (MEDICAL_EXPERTISE_FOLDER)Admin.GetNewEntity("IXRARIX.MEDICAL_EXPERTISE_FOLDER", true);
                            folder.FolderType = 9;
                            folder.Name = string.Concat("Отбор по виду экспертизы (", oplCode, ")");
                            folder.IsSystem = false;
                            folder.Level = 0;
                            folder.IsPrivate = false;
                            folder.Code = oplCode;
                            folder.Section = "Hospital";
                            FilterModel.FilterCondition schetTypeFilter = new FilterModel.FilterCondition();
                            schetTypeFilter.Operator = ComparisonOperator.Equal;
                            schetTypeFilter.Left = new GEst.Expression.Path((ExpressionRoot.PathSegment)new AttributeSegment("SchetType"));
                            schetTypeFilter.Right = new DefaultValueProvider(554, "IXRARIX.SCHET", "SchetType");
                            folder.Filter = FilterSerializer.Serialize(schetTypeFilter);
                            mepCreateProcess.AddLinkedProcess(folder.GetCreateProcess());
                        }
                    }

                    SetProgress(Data, 91, "Проверка папок медэкспертизы. Создание недостающих");
                    // Creates every missing folder in one save. The container may hold no linked
                    // processes.
                    WebAPIHelper.Save(mepCreateProcess);

                    sw.Stop();
                    log.AppendLine(string.Format("Проверка папок медэкспертизы: {0}", sw.Elapsed));
                    sw.Reset();

                    sw.Start();
                    SetProgress(Data, 91, "Создаём отборы по отобранным случаям");
                    Hashtable parameters = new Hashtable();
                    parameters.Add("SchetID", (Guid)sSchet.SchetID);
                    // The stored procedure receives only the SCHET ID and builds the selections on
                    // the database side.
                    StoredProcedures.Execute("sp_GenerateMedicalExpertiseByMEK", parameters);

                    SetProgress(Data, 98, "Создание отборов завершено");
                    sw.Stop();
                    log.AppendLine(string.Format("Создание отборов счета: {0}", sw.Elapsed));
                    sw.Reset();
                }
                MEDICAL_REQUEST medicalRequest = null;
                // Re-check runs also create REMEK selections and requests. The returned request,
                // if any, becomes the process result.
                if (isReMek)
                {
                    medicalRequest = CreateRemekItemsAndRequests(sSchet, log, Data, sw);
                }
                // The act is recalculated before the SCHET totals.
                ActCalculator.Recalculate((Guid)sSchet.SchetID, (Guid)sSchet.SchetAct.SchetActID);
                sw.Start();
                SchetCalculator.Recalculate((Guid)sSchet.SchetID);
                sw.Stop();
                log.AppendLine(string.Format("Перерасчет счета: {0}", sw.Elapsed));
                sw.Reset();
                ExpertiseTrace.Write(log.AppendLine(string.Format("Проведение МЭК завершено: {0}  ({1})", DateTime.Now, DateTime.Now - dtLog)));
                // The result is the MEDICAL_REQUEST only for a re-check whose stored procedure
                // returned an ID; in every other case it is the act.
                if (isReMek && medicalRequest != null)
                {
                    output.SetResult(Data, ResultModel.Entities.ToReference<MEDICAL_REQUEST>(medicalRequest, null));
                    return;
                }
                output.SetResult(Data, ResultModel.Entities.ToReference<SCHET_ACT>(act, null));
            }
        }

        /// <summary>
        /// Ensures that the re-check folder exists, then runs sp_GenerateMedicalExpertiseByREMEK
        /// for the SCHET. ReadRequestId returns the first value of the first row, and when that
        /// value is a Guid the matching MEDICAL_REQUEST is fetched. Otherwise null is returned. The
        /// caller's stopwatch is stopped and reset here to time the two steps.
        /// </summary>
        private MEDICAL_REQUEST CreateRemekItemsAndRequests(SCHET schet, StringBuilder log, RaldaVia.Common.Process Data, Stopwatch sw)
        {
            SetProgress(Data, 90, "Проверка папок медэкспертизы");
            RaldaVia.Common.Process mepCreateProcess = new RaldaVia.Common.Process("BLANK_PROCESS");
            QueryModel.EntityQuery str = new QueryModel.EntityQuery("IXRARIX.MEDICAL_EXPERTISE_FOLDER") { SkipCache = true };
            str.SetAttributes(new AttributeList(ExpressionRoot.PathSegment.All));
            ((QueryCore.QueryOptions)str).Condition = new FilterModel.FilterCondition(MEDICAL_EXPERTISE_FOLDER.siaIsActive, new ValueModel.ConstantValue(true));
            QueryResult coll = WebAPIHelper.Select(str);
            bool flag = false;
            foreach (MEDICAL_EXPERTISE_FOLDER m in coll)
            {
                // The folder counts as present when an active folder's name contains the fixed
                // text; otherwise one is created with type 10 and that same text as its name and
                // code.
                if (Convert.ToString(m.Name).Contains("Отоборы по повторному МЭК"))
                {
                    flag = true;
                    break;
                }
            }
            if (!flag)
            {
                MEDICAL_EXPERTISE_FOLDER folder = (MEDICAL_EXPERTISE_FOLDER)Admin.GetNewEntity("IXRARIX.MEDICAL_EXPERTISE_FOLDER", true);
                folder.FolderType = 10;
                folder.Name = "Отоборы по повторному МЭК";
                folder.IsSystem = false;
                folder.Level = 0;
                folder.IsPrivate = false;
                folder.Code = "Отоборы по повторному МЭК";
                folder.Section = "Hospital";
                mepCreateProcess.AddLinkedProcess(folder.GetCreateProcess());
            }

            SetProgress(Data, 91, "Проверка папок медэкспертизы. Создание недостающих");
            WebAPIHelper.Save(mepCreateProcess);
            sw.Stop();
            log.AppendLine(string.Format("Проверка папок медэкспертизы: {0}", sw.Elapsed));
            sw.Reset();
            sw.Start();
            SetProgress(Data, 91, "Создаём отборы и заявки по случаям повторного МЭК (REMEK_ITEM)");
            Hashtable paramss = new Hashtable();
            paramss.Add("SchetID", (Guid)schet.SchetID);

            // The stored procedure call is wrapped in a process with ReadRequestId as its reader,
            // so its returned ID ends up in the save results under this process.
            RaldaVia.Common.Process remek_item_mep_remek_request_create_process = StoredProcedures.CreateProcess(
                "sp_GenerateMedicalExpertiseByREMEK", null, paramss,
                new QueryParameter[] { new QueryParameter(ReadRequestId) });

            // Null when no result was stored for the process or the value is not a Guid; then no
            // request is fetched.
            Guid? mepRemEkGroupId = WebAPIHelper.Save(remek_item_mep_remek_request_create_process)[remek_item_mep_remek_request_create_process] as Guid?;
            MEDICAL_REQUEST medicalRequest = null;
            if (mepRemEkGroupId.HasValue)
            {
                medicalRequest = (MEDICAL_REQUEST)WebAPIHelper.Get("IXRARIX.MEDICAL_REQUEST", mepRemEkGroupId.Value);
            }

            SetProgress(Data, 98, "Создание отборов и заявок по случаем повторного МЭК завершено");
            sw.Stop();
            log.AppendLine(string.Format("Создание отборов счета: {0}", sw.Elapsed));
            sw.Reset();

            return medicalRequest;
        }

        /// <summary>
        /// Builds the resolver list for a SCHET. A group is used when its Condition is null or
        /// evaluates to true on the SCHET. Its items are taken in priority order, if valid on the
        /// SCHET's ReceivedDate, and the full list is then sorted by expertise type. The type-5
        /// control codes are collected only when oplataCodes is not null.
        /// </summary>
        private void FillCriteriaEntries(QueryResult collection, SCHET schet, List<CriteriaEntry> list, List<string> oplataCodes)
        {
            foreach (CRITERIA_GROUP loader in collection)
            {
                // The cast throws if the condition evaluates to anything but a bool.
                if (loader.Condition == null ||
                    (bool)ExpressionEvaluator.Evaluate(loader.Condition, schet, null))
                {
                    // Sorts the group's items in place by priority before they are added.
                    loader.CriteriaItems.Sort(new CompositeFilter(new ExpressionCore.PathSegment[] { CRITERIA_ITEM.siaPriority }));
                    foreach (CRITERIA_ITEM item in loader.CriteriaItems)
                    {
                        // An item is used when DateBegin is not after ReceivedDate and DateEnd is
                        // null or not before it, so an item ending on the received day itself is
                        // still used. Convert.ToDateTime of a null object gives DateTime.MinValue,
                        // which counts as started.
                        if (Convert.ToDateTime(item.DateBegin) > Convert.ToDateTime(schet.ReceivedDate))
                            continue;
                        if (item.DateEnd != null
                            && Convert.ToDateTime(item.DateEnd) < Convert.ToDateTime(schet.ReceivedDate))
                            continue;

                        CriteriaEntry t;
                        F006_CONTROL_TYPE controlType = loader.F006ControlType;
                        if (item is CRITERIA_ITEM_LEXEM ourItem)
                        {
                            // Each lexem resolver gets a filter that limits it to cases of this
                            // SCHET.
                            LexemResolver resolver = new LexemResolver(ourItem,
                                new FilterModel.FilterCondition(
                                    new GEst.Expression.Path(new ExpressionCore.PathSegment[] { SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet }),
                                    new EntityValue(schet, null)),
                                null);
                            t = new CriteriaEntry(resolver, item,
                                controlType == null ? null : ResultModel.Entities.ToReference<F006_CONTROL_TYPE>(controlType, null),
                                Convert.ToInt32(loader.ExpertiseType));
                        }
                        else
                        {
                            // Items that are neither lexem nor code criteria are skipped.
                            CRITERIA_ITEM_CODE codeItem = item as CRITERIA_ITEM_CODE;
                            if (codeItem == null)
                            {
                                continue;
                            }
                            // Compiles the item's source in memory on every run, once per code
                            // item, against the server libraries next to this assembly plus System
                            // and System.Xml. With TreatWarningsAsErrors set, warnings are
                            // reported as errors, and only entries not flagged as warnings are
                            // counted.
                            using (CSharpCodeProvider provider = new CSharpCodeProvider())
                            {
                                CompilerParameters parameters = new CompilerParameters();
                                parameters.ReferencedAssemblies.Add(this.GetLibraryPath("IXRARIX.Server.dll"));
                                parameters.ReferencedAssemblies.Add(this.GetLibraryPath("IXRARIX.Entities.dll"));
                                parameters.ReferencedAssemblies.Add(this.GetLibraryPath("RaldaVia.Entities.dll"));
                                parameters.ReferencedAssemblies.Add(this.GetLibraryPath("RaldaVia.Common.dll"));
                                parameters.ReferencedAssemblies.Add(this.GetLibraryPath("RaldaVia.Expressions.dll"));
                                parameters.ReferencedAssemblies.Add("System.Xml.dll");
                                parameters.ReferencedAssemblies.Add("System.dll");

                                parameters.GenerateInMemory = true;
                                parameters.GenerateExecutable = false;
                                parameters.TreatWarningsAsErrors = true;

                                CompilerResults results = provider.CompileAssemblyFromSource(parameters, new string[] { Convert.ToString(codeItem.Code) });
                                if (results.Errors.Count > 0)
                                {
                                    StringBuilder sResult = new StringBuilder();
                                    int errorCounter = 0;
                                    foreach (CompilerError error in results.Errors)
                                    {
                                        if (error.IsWarning) continue;
                                        errorCounter++;
                                        sResult.AppendLine(string.Format("Строка:{0}, позиция:{1}, ошибка:{2}", error.Line, error.Column, error.ErrorText));
                                    }

                                    if (errorCounter > 0)
                                    {
                                        throw new Exception(string.Format("Ошибка компиляции. Ошибок {0}\r\n{1}", errorCounter, sResult.ToString()));
                                    }
                                }

                                // Exactly one compiled type must implement an interface named
                                // IResolver. None throws "type not defined", and two or more throw
                                // "ambiguous type".
                                Type[] Types = results.CompiledAssembly.GetTypes();
                                Type classType = null;
                                foreach (Type type in Types)
                                {
                                    if (type.GetInterface("IResolver") != null)
                                    {
                                        if (classType == null)
                                        {
                                            classType = type;
                                        }
                                        else
                                        {
                                            throw new Exception("Неопределенность в выборе типа создаваемого класса");
                                        }
                                    }
                                }

                                if (classType == null)
                                {
                                    throw new Exception("Тип создаваемого класса  не определен");
                                }

                                // Needs a public parameterless constructor. An instance that does
                                // not cast to this IResolver is skipped without error.
                                if (!(Activator.CreateInstance(classType) is IResolver resolver))
                                {
                                    continue;
                                }
                                t = new CriteriaEntry(resolver, item,
                                    controlType == null ? null : ResultModel.Entities.ToReference<F006_CONTROL_TYPE>(controlType, null),
                                    Convert.ToInt32(loader.ExpertiseType));
                            }
                        }
                        list.Add(t);
                    }

                    // Adds each type-5 group's IDVID once, as decimal text, whether or not any of
                    // its items passed the date checks.
                    if (oplataCodes != null
                        && Convert.ToInt32(loader.ExpertiseType) == 5
                        && loader.F006ControlType != null
                        && loader.F006ControlType.IDVID != null
                        && !oplataCodes.Contains(string.Format("{0}", Convert.ToInt32(loader.F006ControlType.IDVID))))
                    {
                        oplataCodes.Add(string.Format("{0}", Convert.ToInt32(loader.F006ControlType.IDVID)));
                    }
                }
            }

            // Final order by expertise type, with type 5 last, overrides the group order for
            // entries of different types.
            list.Sort(CompareCriteriaEntries);
        }

        /// <summary>
        /// Reads the first row and takes column 0 as a nullable Guid, then stops reading. The cast
        /// throws on a database null, and GetValue fails when the procedure returned no row.
        /// </summary>
        private ReaderResult ReadRequestId(RaldaVia.Common.Process process, ProcessOutput output, IDataReader reader)
        {
            reader.Read();
            Guid? requestId = (Guid?)reader.GetValue(0);
            output.SetResult(process, requestId);
            return ReaderResult.Stop;
        }

        /// <summary>
        /// Checks one case against every entry and queues the resulting entity changes. It runs
        /// concurrently from RunExpertise's parallel loop, so the shared resolvers in list are
        /// called from several threads at once. Shared state goes only through the concurrent queue
        /// and dictionaries, apart from the read-only results list and act. messageTxt carries the
        /// parent process name and switches REMEK_ITEM creation on for re-check runs.
        /// </summary>
        private void CheckSluch(
            RaldaVia.Common.Process parent,
            SCHET_SLUCH reSluchItem,
            SCHET schet,
            List<CriteriaEntry> list,
            string lexemMessage,
            ConcurrentQueue<RaldaVia.Common.Process> queue,
            ConcurrentDictionary<Guid, TimeSpan> executionDictionary,
            SortedList<string, SCHET_RESULTS> schetResults,
            bool is_MO,
            ConcurrentDictionary<F014_DENY_REASON, bool> denyReasonDictionary,
            TransactionFactory transactionFactory,
            SCHET_ACT act,
            CancellationToken token,
            bool isAutoAct,
            string messageTxt = null)
        {
            // Per-case accumulators: error text for the act item comment, the distinct error code
            // and text pairs, and the expertise types that matched.
            StringBuilder mekResult = new StringBuilder();
            HashSet<Tuple<string, string>> errorCodes = new HashSet<Tuple<string, string>>();
            HashSet<int> expTypes = new HashSet<int>();

            SCHET_ACT_ITEM actItem = null;
            REMEK_ITEM remek_item = null;
            F006_CONTROL_TYPE exp_type_Item = null;
            // In a non-automatic run, an existing act item of the case is loaded with IsAddToAct
            // so it can be reused and can suppress type-5 checks.
            if (!isAutoAct && reSluchItem.SchetActItem != null)
            {
                actItem = ResultModel.Entities.Load<SCHET_ACT_ITEM>(reSluchItem.SchetActItem, new AttributeList(new GEst.Expression.Path((ExpressionRoot.PathSegment)SCHET_ACT_ITEM.siaIsAddToAct)), null);
            }

            using (ProcessCancellationSource cts = new ProcessCancellationSource(parent))
            {
                foreach (CriteriaEntry ac in list)
                {
                    token.ThrowIfCancellationRequested();
                    lexemMessage = string.Empty;
                    // Type-5 entries are skipped when the reused act item is already flagged
                    // IsAddToAct; every other entry runs.
                    if (ac.Type2 != 5 || actItem == null || !Convert.ToBoolean(actItem.IsAddToAct))
                    {
                        token.ThrowIfCancellationRequested();
                        List<RaldaVia.Common.Process> criResult = new List<RaldaVia.Common.Process>();

                        Stopwatch criteriaStopwatch = Stopwatch.StartNew();
                        string error;
                        // The resolver reports whether it found a defect and its error text. It
                        // may add codes to errorCodes itself and may return processes, which are
                        // queued whether or not it found anything.
                        bool isFound = ac.Resolver.ResolveMeddefectException(reSluchItem, out error, errorCodes, criResult);
                        criteriaStopwatch.Stop();
                        // Adds this call's time to the criterion's running total across all cases
                        // and threads.
                        executionDictionary.AddOrUpdate(
                            (Guid)ac.Criteria.CriteriaItemID,
                            criteriaStopwatch.Elapsed,
                            (key, existingTime) => existingTime + criteriaStopwatch.Elapsed);

                        lexemMessage = string.Format("{0} {1}",
                            (Guid)ac.Criteria.CriteriaItemID,
                            Convert.ToString(ac.Criteria.Name));
                        if (isFound)
                        {
                            // The first matching entry that has a control type supplies it.
                            // Because of the sort, type-5 entries are considered last.
                            if (ac.ExpertiseType2 != null && exp_type_Item == null)
                            {
                                exp_type_Item = ac.ExpertiseType2;
                            }
                            if (ac.Resolver is LexemResolver resolver)
                            {
                                // For lexem criteria the code comes from the criterion's
                                // ExpertiseError. The set drops an identical code and text pair
                                // reported twice.
                                errorCodes.Add(new Tuple<string, string>(Convert.ToString(resolver.Criteria.ExpertiseError.Code), error));
                            }
                            if (error != null)
                            {
                                mekResult.Append(error);
                            }
                            expTypes.Add(ac.Type2);
                        }

                        foreach (RaldaVia.Common.Process cr in criResult)
                        {
                            queue.Enqueue(cr);
                        }
                    }
                }
            }

            // For an IsMO company on an MTR_SCHET, a type-1 match on a case whose result points to
            // a different main case adds error 9999. That code must exist in the expertise cache,
            // or the loop below throws.
            if (expTypes.Contains(1) && (schet is MTR_SCHET) && is_MO)
            {
                SCHET_RESULTS result = this.FindSchetResult(reSluchItem, schetResults);

                if (result.SchetSluchMain != null &&
                    !Equals(result.SchetSluchMain.Id, reSluchItem.Id))
                {
                    errorCodes.Add(new Tuple<string, string>("9999", "Случай оплачен ранее в другом счёте"));
                }
            }

            if (errorCodes.Count > 0)
            {
                bool isReMek = messageTxt == "ReestrReMek" || messageTxt == "ReExpertiseSluch";
                // remek_item is always null at this point, so each case with errors in a re-check
                // run gets one new REMEK_ITEM.
                if (isReMek && remek_item == null)
                {
                    remek_item = (REMEK_ITEM)Admin.GetNewEntity("IXRARIX.REMEK_ITEM", true);
                    Admin.Set(remek_item, REMEK_ITEM.sipSchetSluch, ResultModel.Entities.ToReference<SCHET_SLUCH>(reSluchItem, null));
                    queue.Enqueue(remek_item.GetCreateProcess());
                }
                // Only a reused act item is saved later, and only if it changed. A new item is
                // queued for creation right away, and later changes to it before saving are
                // expected to go into that create.
                bool reusedActItem = actItem != null;
                if (actItem == null)
                {
                    if (isAutoAct || reSluchItem.SchetActItem == null)
                    {
                        // A new act item is linked to the accomplished case, the act and the case,
                        // flagged ByMEK, and gets IsAddToAct true only when a type-1 criterion
                        // matched.
                        actItem = (SCHET_ACT_ITEM)Admin.GetNewEntity("IXRARIX.SCHET_ACT_ITEM", true);
                        Admin.Set(actItem, SCHET_ACT_ITEM.sipSchetSluchAccomplished, ResultModel.Entities.ToReference<SCHET_SLUCH_ACCOMPLISHED>(reSluchItem.SchetSluchAccomplished, null));
                        Admin.Set(actItem, SCHET_ACT_ITEM.sipSchetAct, ResultModel.Entities.ToReference<SCHET_ACT>(act, null));
                        Admin.Set(actItem, SCHET_ACT_ITEM.sipSchetSluch, ResultModel.Entities.ToReference<SCHET_SLUCH>(reSluchItem, null));
                        Admin.Set(actItem, SCHET_ACT_ITEM.siaByMEK, true);
                        queue.Enqueue(actItem.GetCreateProcess());
                        if (mekResult.Length > 0)
                        {
                            actItem.Comment = mekResult.ToString();
                        }
                        if (expTypes.Contains(1))
                        {
                            actItem.IsAddToAct = true;
                        }
                        else
                        {
                            actItem.IsAddToAct = false;
                        }
                    }
                }
                token.ThrowIfCancellationRequested();
                // The control type is set only when a type-5 criterion matched and some matching
                // entry had a control type.
                if (expTypes.Contains(5) && exp_type_Item != null)
                {
                    Admin.Set(actItem, SCHET_ACT_ITEM.sipF006ControlType, exp_type_Item);
                }

                // Combines all matched types into the item's single ExpertiseType value.
                actItem.ExpertiseType = ExpertiseTypes.Combine(expTypes);
                if (reusedActItem && actItem.HasChanges)
                {
                    queue.Enqueue(actItem.GetSaveProcess());
                }
                foreach (Tuple<string, string> tuple in errorCodes)
                {
                    token.ThrowIfCancellationRequested();
                    EXPERTISE_ERROR expError = null;

                    // Looks up the error version valid on the SCHET's ReceivedDate. An unknown
                    // code throws, which fails this case and, in RunExpertise, the whole run.
                    if (((SettingsRuntime.SettingsMap<string, List<EXPERTISE_ERROR>>)ExpertiseCache.ExpertiseErrors).ContainsKey(tuple.Item1))
                    {
                        expError = ExpertiseCache.ExpertiseErrors.GetActual(tuple.Item1, new DateTime?(Convert.ToDateTime(schet.ReceivedDate)));
                    }
                    if (expError == null)
                    {
                        throw new Exception("Критерия вернула неизвестный код ошибки " + tuple.Item1 + " на дату загрузки счёта.");
                    }

                    ACT_ITEM_ERROR actError = (ACT_ITEM_ERROR)Admin.GetNewEntity("IXRARIX.ACT_ITEM_ERROR", true);
                    Admin.Set(actError, ACT_ITEM_ERROR.sipSchetActItem, ResultModel.Entities.ToReference<SCHET_ACT_ITEM>(actItem, null));
                    actError.ExpertiseError = expError;
                    actError.Comment = tuple.Item2;
                    queue.Enqueue(actError.GetCreateProcess());

                    // Deny reasons are collected only when a type-6 criterion matched; the fine
                    // step in RunExpertise uses them.
                    if (expTypes.Contains(6) && expError.F014DenyReason != null)
                    {
                        denyReasonDictionary.TryAdd(expError.F014DenyReason, false);
                    }
                    // In re-check runs every error is also recorded against the case's REMEK_ITEM.
                    if (isReMek)
                    {
                        REMEK_ITEM_ERROR rem_er_item = (REMEK_ITEM_ERROR)Admin.GetNewEntity("IXRARIX.REMEK_ITEM_ERROR", true);
                        Admin.Set(rem_er_item, REMEK_ITEM_ERROR.sipRemekItem, ResultModel.Entities.ToReference<REMEK_ITEM>(remek_item, null));
                        rem_er_item.ExpertiseError = expError;
                        queue.Enqueue(rem_er_item.GetCreateProcess());
                    }
                }

                // When a type-1 match produced errors, the link from the result to its main case
                // is cleared. The change is saved only if the value actually changed.
                if (expTypes.Contains(1) && (reSluchItem.SchetZap.Schet is MTR_SCHET) && is_MO)
                {
                    SCHET_RESULTS result = ResultModel.Entities.ToReference<SCHET_RESULTS>(this.FindSchetResult(reSluchItem, schetResults), null);
                    result.SchetSluchMain = null;
                    if (result.HasChanges)
                    {
                        queue.Enqueue(result.GetSaveProcess());
                    }
                }
            }
            else if (expTypes.Contains(1) && (schet is MTR_SCHET) && is_MO)
            {
                // A type-1 match that produced no error codes makes this case the result's main
                // case, unless it already is.
                SCHET_RESULTS results = this.FindSchetResult(reSluchItem, schetResults);
                if (results.SchetSluchMain == null || !Equals(results.SchetSluchMain.Id, reSluchItem.Id))
                {
                    SCHET_RESULTS result = ResultModel.Entities.ToReference<SCHET_RESULTS>(results, null);
                    result.SchetSluchMain = (MTR_SCHET_SLUCH)ResultModel.Entities.ToReference<SCHET_SLUCH>(reSluchItem, null);
                    if (result.HasChanges)
                    {
                        queue.Enqueue(result.GetSaveProcess());
                    }
                }
            }

            // Resolvers may change services and the case itself, so every changed one is queued
            // for saving.
            foreach (SCHET_USL itemT in reSluchItem.IteratorSchetUslugs())
            {
                token.ThrowIfCancellationRequested();
                if (itemT.HasChanges)
                {
                    queue.Enqueue(itemT.GetSaveProcess());
                }
            }

            if (reSluchItem.HasChanges)
            {
                queue.Enqueue(reSluchItem.GetSaveProcess());
            }

            // Reached only when the case finished without throwing, so a failed case is never
            // counted down.
            transactionFactory.CountDown();
        }

        /// <summary>
        /// Pairs a resolver with its criteria item, the group's control type reference (or null)
        /// and the group's expertise type as Type2. As a struct it is copied on assignment and in
        /// foreach, while the Resolver reference stays shared between the copies.
        /// </summary>
        internal struct CriteriaEntry
        {
            public IResolver Resolver;
            public CRITERIA_ITEM Criteria;
            public F006_CONTROL_TYPE ExpertiseType2;
            public int Type2;

            public CriteriaEntry(IResolver resolver, CRITERIA_ITEM criteria, F006_CONTROL_TYPE expType, int type)
            {
                Resolver = resolver;
                Criteria = criteria;
                ExpertiseType2 = expType;
                Type2 = type;
            }
        }
    }
}
