/*
 * Runs an automated check of one invoice's cases against configured criteria and records the
 * findings as act items with errors. ExpertiseMain loads the active criteria groups and has
 * ResolversParse turn their items into resolvers: expression-based, C# source compiled at runtime,
 * or tariff-based. A background task reads the cases page by page into a bounded channel, while a
 * parallel loop takes them off the channel and passes each to EvaluateSluchByResolvers. Workers
 * share only concurrent queues, the fine-reason dictionary, the progress counter and the log
 * context. The queued inserts and updates are saved after the invoice, followed by fines,
 * medical-expertise folders, repeat-check requests and recalculation.
 */
using GEst.Common;
using GEst.Expression;
using GEst.Processes;
using GEst.Processes.LowLevel;
using IXRARIX.Entities;
using IXRARIX.Processes;
using IXRARIX.Server.Expertise;
using IXRARIX.Server.Holders;
using IXRARIX.Server.Holders.Logging;
using Microsoft.CSharp;
using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Exceptions;
using RaldaVia.Extensions.BaseObject;
using GEstTraceWrapper = RaldaVia.Common.TraceWrapper;
using Process = RaldaVia.Common.Process;

namespace IXRARIX.Server.Handlers.Expertise
{
    /// <summary>
    /// Base for handlers that run the case check. It depends on the tariff-group and expertise-log
    /// holders, which GetReferences declares and Initialize resolves. Derived handlers supply the
    /// process keys used by OnStart and call ExpertiseMain.
    /// </summary>
    abstract class BaseExpertiseProcessHandler : BaseHandler
    {
        public static ReaderWriterLock AppLock = new ReaderWriterLock();
        public static readonly TimeSpan lockTimeout = TimeSpan.FromSeconds(30);
        /// <summary>
        /// The isolation level for the case count, the case page queries and both invoice fetches.
        /// The field is static and not readonly, so changing it affects every handler instance at
        /// once.
        /// </summary>
        public static IsolationLevel ExpertiseIsolationLevel = IsolationLevel.Snapshot;

        /// <summary>
        /// Used as the caption of the client error raised for invalid deny types, and as the trace
        /// category when collecting group attributes fails.
        /// </summary>
        private const string ExpertiseName = "Проведение МЭК";

        /// <summary>
        /// Set in Initialize and null until then. The tariff resolvers built in ResolversParse
        /// receive this value.
        /// </summary>
        private ComponentInfo _tariffHolderInfo;
        /// <summary>
        /// Set in Initialize. OnStart and every GetLogContext call read it, so both need Initialize
        /// to have run first.
        /// </summary>
        private ComponentInfo _expertiseLogHolderInfo;

        /// <summary>
        /// Adds the two holder keys to the base references, so the provider can return their
        /// component info when Initialize asks for it.
        /// </summary>
        public override IList<ComponentKey> GetReferences()
        {
            IList<ComponentKey> list = base.GetReferences();
            list.Add(TariffValueGroupsHolder.Key);
            list.Add(ExpertiseLogHolder.Key);
            return list;
        }

        public override void Initialize(ComponentInfo info)
        {
            base.Initialize(info);
            // Stores the component info, not the holder itself. Each use calls Get<T>() on it
            // again.
            _tariffHolderInfo = info.Provider.GetComponentInfo(TariffValueGroupsHolder.Key);
            _expertiseLogHolderInfo = info.Provider.GetComponentInfo(ExpertiseLogHolder.Key);
        }

        override protected void OnStart()
        {
            base.OnStart();
            // Registers this handler's process keys under the "ExpertiseLog" category before any
            // run uses the log contexts.
            _expertiseLogHolderInfo.Get<ExpertiseLogHolder>().RegisterCategory(GetProcessKeys(), "ExpertiseLog");
        }

        /// <summary>
        /// Each call creates a new context for one logged object. Callers wrap it in using so it is
        /// disposed when their step ends.
        /// </summary>
        protected MedicalExpertiseLogContext GetLogContext(Process process, LogObject logObject) => _expertiseLogHolderInfo.Get<ExpertiseLogHolder>().GetContext<MedicalExpertiseLogContext>(process, logObject);

        /// <summary>
        /// The default filter keeps active groups whose entity list includes the invoice entity.
        /// Derived handlers can override it to narrow the groups per process.
        /// </summary>
        protected virtual Criteria GetCriteriaGroupsFilter(Process process)
        {
            Criteria crit = new Criteria();
            crit.Add(new Criterion(CRITERIA_GROUP.sipEntities, new ConstOperand("IES.SCHET"), CriterionOperator.In));
            crit.Add(new Criterion(CRITERIA_GROUP.siaIsActive, new ConstOperand(true)));
            return crit;
        }

        protected QueryResult LoadCriteriaGroups(Process process)
        {
            // The query runs in temp-table mode, and its return attributes come from the group
            // entity's own path collection, so that group conditions and items arrive loaded.
            Query gqry = new Query("IES.CRITERIA_GROUP");
            gqry.TempTableMode = true;
            gqry.Condition = GetCriteriaGroupsFilter(process);
            gqry.ReturnAttributes = CRITERIA_GROUP.GetCriteriaPathCollection(true);
            QueryResult groups = gqry.Run();
            // Sorts in memory by ascending priority. ResolversParse walks the groups in this order
            // when it builds resolvers.
            groups.Sort(new LexemList(CRITERIA_GROUP.siaPriority));
            return groups;
        }

        /// <summary>
        /// Returns null when the invoice has no cases. Otherwise it returns a fresh copy of the
        /// repeat-check request, if repeat-check logic ran and produced one, or of the act.
        /// reCreateAct asks for a new act and new act items unless the parent process is one of the
        /// repeat-check processes.
        /// </summary>
        protected BaseObject ExpertiseMain(SCHET reestr, Process process, bool reCreateAct)
        {
            LogObject lo = new LogObject(reestr.DataName, reestr.PrimaryKey);
            using (MedicalExpertiseLogContext context = GetLogContext(process, lo))
            {
                context.LogInformation($"Начало проведения МЭК: {context.LogStartTime}");
                context.LogInformation("Выполняется вычитка фильтров");
                // Groups are loaded before the case count because GetExpertisePathCollection and
                // ResolversParse both need them.
                QueryResult groups = LoadCriteriaGroups(process);

                // Counts the cases linked to this invoice through their record. The result sizes
                // the channel, the paging and the parallel loop.
                Criterion countCriteria = new Criterion(new Path(SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet), new BaseObjectOperand(reestr));
                QueryValue qv = new QueryValue("IES.SCHET_SLUCH", countCriteria);
                qv.IsolationLevel = ExpertiseIsolationLevel;
                qv.Value = new Count();
                // An empty result or a non-int value gives 0, which ends the run at the next line.
                int schetCount = (qv.Run().FirstOrDefault()?.FirstOrDefault() as int?) ?? 0;
                context.LogInformation($"Вычитка всех фильтров заняла: {DateTime.Now - context.LogStartTime}");
                // This return happens before anything is fetched or saved, so an invoice without
                // cases is left unchanged.
                if (schetCount == 0) return null;
                // The token from this provider is checked between the stages below and passed to
                // every query and worker. Disposing the provider ends that link when the method
                // returns.
                using (ProcessTokenProvider tokenProvider = new ProcessTokenProvider(process))
                {
                    CancellationToken token = tokenProvider.Token;
                    string ParentProcessName = (string)(process.GetParameterValue("ParentProcessName"));
                    // Fetches the invoice attributes that group conditions and this method read
                    // (act number, received date, NSCHET, CODE and MTR results). It must run
                    // before the search info on the next line and before ResolversParse evaluates
                    // conditions on the invoice.
                    GetExpertisePathCollection(groups, reestr, context);

                    context.SetSearchInfo($"{reestr.NSCHET.Value} - {reestr.CODE.Value}");
                    token.ThrowIfCancellationRequested();

                    List<string> MedicalExpertiseOsn = new List<string>();
                    List<Resolver> resolvers = new List<Resolver>();
                    SortedList<string, SCHET_RESULTS> results = null;
                    // The results map is built only for an incoming MTR invoice or a correction. A
                    // correction uses its main invoice's results. For other invoice types it stays
                    // null.
                    if (reestr is MTR_SCHET_IN schet_in)
                    {
                        results = GetResultsBySchet(schet_in);
                    }
                    else if (reestr is MTR_SCHET_CORRECT schet_corect)
                    {
                        results = GetResultsBySchet((MTR_SCHET_IN)schet_corect.SchetMain);
                    }
                    // Fills the resolver list sorted by type, and the list of control-type IDs
                    // that need medical-expertise folders.
                    ResolversParse(groups, reestr, resolvers, MedicalExpertiseOsn, context);

                    token.ThrowIfCancellationRequested();

                    // A missing or non-numeric setting leaves 0, which the next lines replace with
                    // a default.
                    int.TryParse(ConfigurationManager.AppSettings["SLUCH_EXPERTISE_COUNT"], out int sluchExpertiseCount);
                    int.TryParse(ConfigurationManager.AppSettings["EXPERTISE_TASKS_COUNT"], out int maxParallelExpertiseTasks);

                    // Page sizes below 25 fall back to 300. For example, "10" becomes 300 while
                    // "500" stays 500. A task count below 1 falls back to 8.
                    sluchExpertiseCount = sluchExpertiseCount < 25 ? 300 : sluchExpertiseCount;
                    maxParallelExpertiseTasks = maxParallelExpertiseTasks < 1 ? 8 : maxParallelExpertiseTasks;

                    // Keeps the existing act's number, or generates one only when the invoice has
                    // no act yet. A replacement act therefore takes over the number of the act it
                    // replaces.
                    int schetActNumber = reestr.SchetAct == null ? SCHET_ACT.GenerateNumber(reestr.DataIndex) : reestr.SchetAct.Number.Value;
                    SCHET_ACT schetAct = null;

                    // Both repeat-check parent processes keep the existing act and later run
                    // RepeatMekLogic.
                    bool isMekLogic = (ParentProcessName == "ReestrReMek" || ParentProcessName == "ReExpertiseSluch");
                    // The existing act is reused for repeat checks, or when no new act is
                    // requested. Otherwise a new act is created and linked to the invoice; the
                    // invoice save later stores that link.
                    if (reestr.SchetAct != null && (isMekLogic || !reCreateAct))
                    {
                        schetAct = reestr.SchetAct;
                    }
                    else
                    {
                        schetAct = SCHET_ACT.GetInstance(true, reestr.Apartment);
                        schetAct.Number.Value = schetActNumber;
                        reestr.SchetAct = schetAct;
                    }

                    // Each resolver adds the case attributes it needs to this shared collection,
                    // which becomes the return list of every case page query.
                    PathsCollection pc = new PathsCollection();
                    Stopwatch sw1 = new Stopwatch();
                    if (resolvers.Count > 0) context.LogInformation("Выполнение запросов к базе по фильтрам:");
                    foreach (Resolver criteria in resolvers)
                    {
                        // Timing is logged for non-expression resolvers and for expression items
                        // whose MakeCode flag is set. The other expression items are timed but not
                        // logged.
                        CRITERIA_ITEM_LEXEM castCrit = criteria.criteria as CRITERIA_ITEM_LEXEM;
                        bool isCriteriaLogged = false;
                        if (castCrit == null || !castCrit.MakeCode.IsNull && castCrit.MakeCode.Value)
                        {
                            isCriteriaLogged = true;
                        }
                        // Start, stop and reset around each resolver, so each logged elapsed time
                        // covers only that resolver's collection step.
                        sw1.Start();
                        criteria.resolver.CollectRequiredAttributes(pc, reestr);
                        sw1.Stop();
                        if (isCriteriaLogged)
                        {
                            context.LogInformation($"| Критерий \"{criteria.criteria.Description.Value} ({criteria.criteria.PrimaryKey})\": {sw1.Elapsed}\t");
                        }
                        sw1.Reset();
                    }

                    process.SetProcesStatus(10, "Подготовка случаев для проведения МЭК");
                    // Used as a concurrent set of deny reasons found during evaluation. The bool
                    // value is never read.
                    ConcurrentDictionary<F014_DENY_REASON, bool> f014Dict = new ConcurrentDictionary<F014_DENY_REASON, bool>();

                    if (resolvers.Count > 0)
                    {
                        // These attributes are needed by the evaluation itself, whatever the
                        // criteria are. They cover the IDCASE/SL_ID result key, the existing act
                        // item flag, error types and the invoice link used in the log lines.
                        pc.Add(SCHET_SLUCH.siaIDCASE);
                        pc.Add(SCHET_SLUCH.siaSL_ID);
                        pc.Add(SCHET_SLUCH.siaSUMV);
                        pc.Add(SCHET_SLUCH.siaDATE_2);
                        pc.Add(SCHET_SLUCH.sichOPLATA);
                        pc.Add(SCHET_SLUCH.siaSANK_MEK);
                        pc.Add(SCHET_SLUCH.siaSUMP);
                        pc.Add(SCHET_SLUCH.siaSANK_IT);
                        pc.Add(new Path(SCHET_SLUCH.silSchetActItem, SCHET_ACT_ITEM.siaIsAddToAct));
                        pc.Add(new Path(SCHET_SLUCH.sicSchetItemLinks, SCHET_ITEM_LINK.sipExpertiseError, EXPERTISE_ERROR.sichErrorType));
                        pc.Add(new Path(SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet));

                        // Workers add the insert and update processes to this queue. They run as
                        // one group only after every case has been evaluated without error.
                        ConcurrentQueue<Process> processes = new ConcurrentQueue<Process>();
                        ConcurrentQueue<Query> sluchQuerys = new ConcurrentQueue<Query>();
                        // Collects worker error messages so that all of them are reported together
                        // after both loops finish.
                        ConcurrentQueue<string> exceptionlist = new ConcurrentQueue<string>();
                        bool isMtrResultsCheck = CompanySettingsProcess.GetBoolParamValue("IsMtrResultsCheck");

                        // Sized to the case count. Each evaluated case calls Complit on it once.
                        ExpertiseCounter ec = new ExpertiseCounter(process, schetCount);

                        // The capacity equals the case count, so writers do not wait on a full
                        // channel while the count still matches the data. The earlier return
                        // guarantees the capacity is at least 1.
                        Channel<SCHET_SLUCH> ssCollection = Channel.CreateBounded<SCHET_SLUCH>(schetCount);

                        // One page query per slice. For example, 650 cases with pages of 300 give
                        // offsets 0, 300 and 600, which makes three queries.
                        for (int i = 0; i < schetCount; i += sluchExpertiseCount)
                        {
                            sluchQuerys.Enqueue(sluchOffsetQuery(pc, reestr, sluchExpertiseCount, i, token));
                        }
                        // Producer task. It is not awaited; the consumer loop below finishes once
                        // it has read the counted number of cases.
                        Task readSluchTask = Task.Run(() =>
                        {
                            Stopwatch sw = Stopwatch.StartNew();
                            try
                            {
                                int iteration = 0;
                                // Runs the page queries with at most the configured number running
                                // at the same time, each writing its cases into the channel.
                                Parallel.ForEach(sluchQuerys, new ParallelOptions
                                {
                                    CancellationToken = token,
                                    TaskScheduler = null,
                                    MaxDegreeOfParallelism = maxParallelExpertiseTasks
                                }, async (query, state) =>
                                {
                                    try
                                    {
                                        // Interlocked gives each page a distinct number for the
                                        // debug log. It has no effect on the order in which pages
                                        // run.
                                        int currentIteration = Interlocked.Increment(ref iteration);
                                        context.LogDebug($"Итерация({currentIteration}): Выполняется запрос к базе данных");
                                        TimeSpan queryTime = await sluchQueryRun(query, ssCollection, token);
                                        context.LogDebug($"Итерация({currentIteration}): Запрос к БД выполнен. Затраченное время: {queryTime}");
                                    }
                                    catch (Exception ex)
                                    {
                                        // Errors raised after cancellation are not recorded, so a
                                        // cancelled run does not report them as query failures.
                                        if (!token.IsCancellationRequested)
                                        {
                                            string exMsg = $"Вычитка данных по случаям, Ошибка: {ex}";
                                            context.LogError(exMsg);
                                            exceptionlist.Enqueue(exMsg);
                                        }
                                        // Stops further pages from starting once any page has
                                        // failed.
                                        state.Stop();
                                    }
                                });
                            }
                            finally
                            {
                                // Completing the writer in the finally block means a reader still
                                // waiting on an empty channel gets an exception instead of waiting
                                // forever when the producer fails or ends early.
                                sw.Stop();
                                context.LogDebug($"Общее затраченое время на запросы к бд: {sw.Elapsed}");
                                sw.Reset();

                                // Завершаем запись
                                ssCollection.Writer.Complete();
                            }
                        }, token);

                        // Consumer loop: one iteration per counted case. Each iteration takes
                        // whichever case is next on the channel, so i is not the case's position
                        // in the query order.
                        context.LogInformation("Выполнение фильтров в памяти:");
                        Stopwatch sw2 = Stopwatch.StartNew();
                        try
                        {
                            Parallel.For(0, schetCount, new ParallelOptions
                            {
                                CancellationToken = token,
                                TaskScheduler = null,
                                MaxDegreeOfParallelism = maxParallelExpertiseTasks
                            }, (i, state) =>
                            {
                                string errCritDesc = String.Empty;
                                try
                                {
                                    token.ThrowIfCancellationRequested();
                                    // Blocks this worker until a case is available. It throws if
                                    // the token is cancelled, or if the channel is completed and
                                    // empty.
                                    SCHET_SLUCH item = ssCollection.Reader.ReadAsync(token).AsTask().Result;

                                    context.LogTrace($"Итерация ({i}): Выполняется обработка фильтров на случае {item.PrimaryKey}, счет: {item.SchetZap.PrimaryKey}");
                                    // Evaluates every resolver on the case and queues the
                                    // resulting processes. The returned per-criterion timings are
                                    // added to the log context.
                                    Dictionary<string, TimeSpan> evDict = EvaluateSluchByResolvers(process, item, reestr, resolvers, errCritDesc, processes, results, isMtrResultsCheck, f014Dict, ec, schetAct, token, reCreateAct, ParentProcessName);
                                    context.FillDictionaryTimespan(evDict);
                                    // Logs the timings each time another page's worth of cases has
                                    // passed. With 300, that happens at i = 300, 600 and so on,
                                    // never at 0.
                                    if (i != 0 && i % sluchExpertiseCount == 0)
                                    {
                                        context.CurrentCriteriaTimeLogger($"время, затраченное на обработку {sluchExpertiseCount} случаев, из {i}:");
                                    }
                                    context.LogTrace($"Итерация ({i}): Выполнена обработка фильтров на случае {item.PrimaryKey}, счет: {item.SchetZap.PrimaryKey}");
                                }
                                catch (Exception ex)
                                {
                                    if (!token.IsCancellationRequested)
                                    {
                                        string exMsg = $"Критерия: {errCritDesc}, Ошибка: {ex}";
                                        context.LogError(exMsg);
                                        exceptionlist.Enqueue(exMsg);
                                    }
                                    // After a failure, no further iterations start. Iterations
                                    // already running finish.
                                    state.Stop();
                                }
                            });
                        }
                        finally
                        {
                            sw2.Stop();
                            context.LogDebug($"Общее затраченое время на обработку фильтров: {sw2.Elapsed}");
                            sw1.Reset();
                        }
                        // Written after both loops so the total includes reading and evaluation.
                        context.TotalTimeLogger();

                        // Each resolver is disposed once evaluation has ended, before the error
                        // check. Compiled and expression resolvers are not used after this point.
                        resolvers.ForEach(r => r.resolver.Dispose());

                        // Any worker error aborts the run with all messages joined by a separator
                        // line. This happens before any save, so none of the queued processes run.
                        if (exceptionlist.Count > 0)
                        {
                            StringBuilder exceptionStringBuilder = new StringBuilder();
                            foreach (string erList in exceptionlist)
                            {
                                exceptionStringBuilder.AppendLine(erList);
                                exceptionStringBuilder.AppendLine("========>");
                            }
                            throw new Exception(exceptionStringBuilder.ToString());
                        }

                        // Status 85 marks the end of evaluation.
                        process.SetProcesStatus(85, "Экспертиза проведена. Сохранение результатов");
                        token.ThrowIfCancellationRequested();
                        context.LogInformation("Выполняется процесс сохранения результатов экспертизы");
                        sw1.Start();
                        // The invoice is saved first, which stores a newly created act link. The
                        // group of queued inserts and updates that refer to that act runs after
                        // it.
                        SaveProcess.Create(reestr).Run();
                        GroupProcess.Run(processes.ToList());
                        sw1.Stop();
                        context.LogInformation($"Завершено сохранение результатов. Затраченное время: {sw1.Elapsed}");
                        sw1.Reset();
                    }
                    else
                    {
                        // No resolvers were built, so no case was evaluated. Only the invoice is
                        // saved, which still stores a new act if one was created above.
                        token.ThrowIfCancellationRequested();
                        context.LogInformation("Фильтры для проведения экспертизы не обнаружены");
                        context.LogInformation("Выполняется процесс сохранения счета");
                        sw1.Start();
                        SaveProcess.Run(reestr);
                        sw1.Stop();
                        context.LogInformation($"Завершено сохранение счета. Затраченное время: {sw1.Elapsed}");
                        sw1.Reset();
                    }

                    // Deny reasons are collected only for errors found by type 6 resolvers. With
                    // none collected, fines are skipped.
                    if (f014Dict.Count > 0)
                    {
                        context.LogInformation("Выполняется расчёт штрафов.");
                        sw1.Start();
                        process.SetProcesStatus(85, "Расчёт штрафов");
                        // The deny-type conditions are evaluated on accomplished cases. Their
                        // attributes are therefore collected under the path from the invoice
                        // through act items to the accomplished case.
                        PathsCollection f014Pc = new PathsCollection();
                        PathsCollection f014SchetActPc = f014Pc.GetCollection(new Path(SCHET.silSchetAct, SCHET_ACT.sicSchetActItems, SCHET_ACT_ITEM.sipSchetSluchAccomplished));
                        foreach (F014_DENY_REASON f014deny in f014Dict.Keys)
                        {
                            foreach (F014_DENY_TYPE denyType in f014deny.DenyTypes)
                            {
                                List<UserQueryOperand> userQueryOperands = new List<UserQueryOperand>();
                                // A deny type whose sum expression contains a user query operand
                                // stops the whole step with a client-facing error.
                                UserQueryOperand.CollectUserQueryOperands(denyType.CalcSumLexem.CompiledCondition, userQueryOperands);
                                if (userQueryOperands.Count > 0)
                                {
                                    string message = $"Вид удержания с идентификатором {denyType.DenyTypeID.Value} не может содержать User Query Operand";
                                    context.LogError(message);
                                    throw new ClientInformationException(message, ExpertiseName, GEst.Common.UI.MessageBoxIcon.Error, null, null);
                                }
                                // Both the deny condition and the sum expression are evaluated per
                                // act item below, so the attributes of both are fetched.
                                RaldaVia.Common.Utilities.CollectRequiredAttributes(denyType.DenyLexem.CompiledCondition, f014SchetActPc);
                                RaldaVia.Common.Utilities.CollectRequiredAttributes(denyType.CalcSumLexem.CompiledCondition, f014SchetActPc);
                            }
                        }

                        // Replaces the fetch list set by GetExpertisePathCollection. The refetch
                        // loads only act items, their accomplished cases, errors and deny-type
                        // data.
                        reestr.FetchAttributes = new PathsCollection();
                        reestr.FetchAttributes.Add(new Path(SCHET.silSchetAct, SCHET_ACT.sicSchetActItems, SCHET_ACT_ITEM.siaIsAddToAct));
                        reestr.FetchAttributes.Add(new Path(SCHET.silSchetAct, SCHET_ACT.sicSchetActItems, SCHET_ACT_ITEM.sichExpertiseType));
                        reestr.FetchAttributes.Add(new Path(SCHET.silSchetAct, SCHET_ACT.sicSchetActItems, SCHET_ACT_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaDATE_Z_2));
                        reestr.FetchAttributes.Add(new Path(SCHET.silSchetAct, SCHET_ACT.sicSchetActItems, SCHET_ACT_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaSUMV));
                        reestr.FetchAttributes.Add(new Path(SCHET.silSchetAct, SCHET_ACT.sicSchetActItems, SCHET_ACT_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaTARIF));
                        reestr.FetchAttributes.Add(new Path(SCHET.silSchetAct, SCHET_ACT.sicSchetActItems, SCHET_ACT_ITEM.sicActItemErrors, ACT_ITEM_ERROR.sipExpertiseError, EXPERTISE_ERROR.sipF014DenyReason, F014_DENY_REASON.siaK_NO));
                        reestr.FetchAttributes.Add(new Path(SCHET.silSchetAct, SCHET_ACT.sicSchetActItems, SCHET_ACT_ITEM.sicActItemErrors, ACT_ITEM_ERROR.sipExpertiseError, EXPERTISE_ERROR.sipF014DenyReason, F014_DENY_REASON.siaK_SH));
                        reestr.FetchAttributes.Add(new Path(SCHET.silSchetAct, SCHET_ACT.sicSchetActItems, SCHET_ACT_ITEM.sicActItemErrors, ACT_ITEM_ERROR.sipExpertiseError, EXPERTISE_ERROR.sipF014DenyReason, F014_DENY_REASON.sicDenyTypes, F014_DENY_TYPE.siaDateBegin));
                        reestr.FetchAttributes.Add(new Path(SCHET.silSchetAct, SCHET_ACT.sicSchetActItems, SCHET_ACT_ITEM.sicActItemErrors, ACT_ITEM_ERROR.sipExpertiseError, EXPERTISE_ERROR.sipF014DenyReason, F014_DENY_REASON.sicDenyTypes, F014_DENY_TYPE.siaDateEnd));
                        reestr.FetchAttributes.Add(new Path(SCHET.silSchetAct, SCHET_ACT.sicSchetActItems, SCHET_ACT_ITEM.sicActItemErrors, ACT_ITEM_ERROR.sipExpertiseError, EXPERTISE_ERROR.sipF014DenyReason, F014_DENY_REASON.sicDenyTypes, F014_DENY_TYPE.sichDenyForm));
                        reestr.FetchAttributes.Add(new Path(SCHET.silSchetAct, SCHET_ACT.sicSchetActItems, SCHET_ACT_ITEM.sicActItemErrors, ACT_ITEM_ERROR.sipExpertiseError, EXPERTISE_ERROR.sipF014DenyReason, F014_DENY_REASON.sicDenyTypes, F014_DENY_TYPE.sipDenyLexem, F014_DENY_LEXEM.siaCondition));
                        reestr.FetchAttributes.Add(new Path(SCHET.silSchetAct, SCHET_ACT.sicSchetActItems, SCHET_ACT_ITEM.sicActItemErrors, ACT_ITEM_ERROR.sipExpertiseError, EXPERTISE_ERROR.sipF014DenyReason, F014_DENY_REASON.sicDenyTypes, F014_DENY_TYPE.sipCalcSumLexem, F014_DENY_LEXEM.siaCondition));
                        reestr.FetchAttributes.Add(f014Pc);

                        reestr.Fetch(true, true, ExpertiseIsolationLevel);

                        // An empty container process. It collects one update per act item that
                        // gets a fine and runs them all together.
                        Process f014Proc = new Process("BLANK_PROCESS");
                        foreach (SCHET_ACT_ITEM saitem in reestr.SchetAct.SchetActItems)
                        {
                            // Only act items whose expertise type is 6 are considered for fines.
                            if (saitem.ExpertiseType.IsNull || saitem.ExpertiseType.Value != 6) continue;
                            bool breakflag = false;
                            foreach (ACT_ITEM_ERROR aItemErr in saitem.ActItemErrors)
                            {
                                if (aItemErr.ExpertiseError.F014DenyReason == null) continue;
                                foreach (F014_DENY_TYPE denyType in aItemErr.ExpertiseError.F014DenyReason.DenyTypes)
                                {
                                    if (aItemErr.ExpertiseError.F014DenyReason.K_SH.IsNull) continue;
                                    // A deny type applies when the accomplished case's DATE_Z_2 is
                                    // on or after DateBegin and on or before DateEnd (an empty
                                    // DateEnd means no end). Its condition must also exist and
                                    // evaluate to true, and its form must be 4.
                                    if (denyType.DateBegin.Value <= saitem.SchetSluchAccomplished.DATE_Z_2.Value
                                       && (denyType.DateEnd.IsNull || denyType.DateEnd.Value >= saitem.SchetSluchAccomplished.DATE_Z_2.Value)
                                       && denyType.DenyLexem.CompiledCondition != null
                                       && (bool)denyType.DenyLexem.CompiledCondition.Evaluate(saitem.SchetSluchAccomplished, null)
                                       && denyType.DenyForm.Value == 4)
                                    {
                                        // The calculated sum is scaled by K_SH. For example, a sum
                                        // of 1000 with K_SH 0.3 gives a fine of 300.
                                        decimal fine = ExpertiseHelper.DenyTypeSumCalculate(saitem.SchetSluchAccomplished, denyType, saitem.SchetSluchAccomplished.DATE_Z_2.Value, null);
                                        fine *= aItemErr.ExpertiseError.F014DenyReason.K_SH.Value;
                                        saitem.FineSum.Value = fine;
                                        // Retention is set only for a positive K_NO. For example,
                                        // SUMV 5000 with K_NO 0.1 gives 500.
                                        if (!aItemErr.ExpertiseError.F014DenyReason.K_NO.IsNull && aItemErr.ExpertiseError.F014DenyReason.K_NO.Value > 0.00m)
                                        {
                                            decimal Retsum = saitem.SchetSluchAccomplished.SUMV.Value * aItemErr.ExpertiseError.F014DenyReason.K_NO.Value;
                                            saitem.RetentionSum.Value = Retsum;
                                        }
                                        // The first matching deny type ends the search for this
                                        // act item, so each item gets at most one fine update.
                                        f014Proc.Add(KernelUpdateProcess.Create(saitem));
                                        breakflag = true;
                                        break;
                                    }
                                }
                                // Leaves the error loop too, after a deny type has already matched
                                // for this act item.
                                if (breakflag) break;
                            }
                        }
                        f014Proc.Run();
                        process.SetProcesStatus(90, "Расчёт штрафов завершён. Сохранение результатов");
                        sw1.Stop();
                        context.LogInformation($"Завершен расчёт штрафов. Затраченное время: {sw1.Elapsed}");
                        sw1.Reset();
                    }

                    // Filled by ResolversParse with the control-type IDs of type 5 groups. Folder
                    // checks and the stored procedure run only when there is at least one.
                    if (MedicalExpertiseOsn.Count > 0)
                    {
                        process.SetProcesStatus(90, "Проверка папок медэкспертизы");
                        context.LogInformation("Выполняется проверка папок медэкспертизы");
                        sw1.Start();
                        Process attrFetchProc = new Process("BLANK_PROCESS");

                        // A cacheable query of active folders, run once and matched against every
                        // ID below.
                        Query medFoldersQuery = new Query("IES.MEDICAL_EXPERTISE_FOLDER");
                        medFoldersQuery.Cacheable = true;
                        medFoldersQuery.ReturnAttributes = new PathsCollection(Step.All);
                        medFoldersQuery.Condition = new Criterion(MEDICAL_EXPERTISE_FOLDER.siaIsActive, new ConstOperand(true));
                        QueryResult medFolders = medFoldersQuery.Run();

                        // An ID counts as covered when a folder caption contains it in
                        // parentheses. For example, ID 3 matches a caption ending in "(3)".
                        foreach (string folder in MedicalExpertiseOsn)
                        {
                            bool containsFolder = false;
                            foreach (MEDICAL_EXPERTISE_FOLDER medFolder in medFolders)
                            {
                                // A folder counts as present when its caption contains the value
                                // in parentheses, as given to new folders below.
                                if (medFolder.Caption.Value.Contains("(" + folder + ")"))
                                {
                                    containsFolder = true;
                                    break;
                                }
                            }

                            if (!containsFolder)
                            {
                                context.LogInformation($"Выполняется создание недостающей папки по виду экспертизы ({folder})");
                                // Missing folders get code 9, and a caption in the same "(ID)"
                                // form so later runs find them. Their schet filter is stored as
                                // the XML of a criterion on the MTR_SCHET_LPU object type.
                                MEDICAL_EXPERTISE_FOLDER newFolder = (MEDICAL_EXPERTISE_FOLDER)BaseObject.GetInstance("IES.MEDICAL_EXPERTISE_FOLDER", true);
                                newFolder.Code.Value = 9;
                                newFolder.Caption.Value = "Отбор по виду экспертизы (" + folder + ")";
                                newFolder.IsExpertiseCriteriaEnableDefault.Value = false;
                                newFolder.SchetType.Value = 0;
                                newFolder.FolderType.Value = 0;
                                newFolder.Context.Value = folder;
                                newFolder.ReportPrefix.Value = "Hospital";
                                Criterion crCriterion = new Criterion(BaseObject.SSObjectTypeID, new ConstOperand("IES.MTR_SCHET_LPU"), CriterionOperator.In);
                                newFolder.SchetFilter.Value = crCriterion.Xml;
                                attrFetchProc.Add(KernelInsertProcess.Create(newFolder));
                            }
                        }
                        process.SetProcesStatus(91, "Проверка папок медэкспертизы. Создание недостающих");
                        // Runs the collected inserts, or nothing when every folder already
                        // existed.
                        attrFetchProc.Run();
                        sw1.Stop();
                        context.LogInformation($"Выполнена проверка папок медэкспертизы. Затраченное время:{sw1.Elapsed}");
                        sw1.Reset();

                        context.LogInformation("Выполняется создание отборов счета");
                        sw1.Start();
                        process.SetProcesStatus(91, "Создаём отборы по отобранным случаям");
                        // The stored procedure receives the invoice ID under the lower-cased key
                        // "schetid".
                        Hashtable spParams = new Hashtable();
                        spParams.Add("SchetID".ToLower(), reestr.SchetID.Value);
                        ExecStoredProcedureProcess.Run("sp_GenerateMedicalExpertiseByMEK", spParams);
                        process.SetProcesStatus(98, "Создание отборов завершено");
                        sw1.Stop();
                        context.LogInformation($"Завершено создание отборов счета. Затраченное время: {sw1.Elapsed}");
                        sw1.Reset();
                    }

                    // Stays null unless repeat-check logic runs and its stored procedure returns a
                    // request ID.
                    MEDICAL_REQUEST reemekReq = null;
                    if (isMekLogic)
                    {
                        reemekReq = RepeatMekLogic(reestr, process, sw1);
                    }

                    context.LogInformation("Выполняется перерасчет счета");
                    // Runs on reestr.SchetAct, which by this point is either the reused act or the
                    // one created above, and then recalculates the invoice.
                    SchetReestrProcess.SchetActItemAddRun(reestr.SchetID.Value, reestr.SchetAct.SchetActID.Value);
                    sw1.Start();
                    SchetRecalcProcess.Run(reestr.SchetID.Value, this.CI.Key.ComponentName);
                    sw1.Stop();
                    context.LogInformation($"Завершен перерасчет счета. Затраченное время: {sw1.Elapsed}");
                    sw1.Reset();
                    context.LogInformation($"Проведение МЭК завершено: {DateTime.Now}  ({DateTime.Now - context.LogStartTime}) \r\n");
                    // A repeat check that produced a request returns that request. Every other
                    // case returns the act.
                    if (isMekLogic && reemekReq != null)
                    {
                        return reemekReq.GetTheSame();
                    }
                    return schetAct.GetTheSame();
                }
            }
        }

        /// <summary>
        /// Walks the groups in priority order and keeps those whose condition is empty or true for
        /// the invoice. Within a group, items are sorted by priority and those outside their date
        /// window are skipped; each remaining item becomes a resolver by its subtype. Unknown
        /// subtypes are skipped. The finished list is sorted with compareResolver.
        /// MedicalExpertiseOsn may be null, in which case no IDs are collected.
        /// </summary>
        protected void ResolversParse(QueryResult criteriasQueryResult, SCHET reestr, List<Resolver> resolvers, List<string> MedicalExpertiseOsn, ObjectLogContext context)
        {
            foreach (CRITERIA_GROUP cg in criteriasQueryResult)
            {
                // The condition is cast to bool, so a condition that evaluates to anything else
                // throws here.
                if (cg.CompiledCondition == null || (bool)cg.CompiledCondition.Evaluate(reestr, null))
                {
                    cg.CriteriaItems.Sort(new LexemList(CRITERIA_ITEM.siaPriority));
                    foreach (CRITERIA_ITEM crit in cg.CriteriaItems)
                    {
                        // An item applies only when the invoice's ReceivedDate lies within its
                        // window. DateBegin must not be after it, and DateEnd, when set, must not
                        // be before it; an empty DateEnd leaves the window open.
                        if (crit.DateBegin.Value > reestr.ReceivedDate.Value || (!crit.DateEnd.IsNull && crit.DateEnd.Value < reestr.ReceivedDate.Value)) continue;

                        Resolver r;
                        if (crit is CRITERIA_ITEM_LEXEM)
                        {
                            // The criterion limits the expression resolver to cases whose record
                            // belongs to this invoice.
                            LexemResolver res = new LexemResolver((CRITERIA_ITEM_LEXEM)crit, new Criterion(new Path(SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet), new BaseObjectOperand(reestr)));
                            // Every resolver carries its item, a copy of the group's control type
                            // (null when none), and the group's expertise type, which is used for
                            // sorting and per-case decisions.
                            r = new Resolver(res, crit, cg.F006ControlType?.GetTheSame(), cg.ExpertiseType.Value);
                        }
                        else if (crit is CRITERIA_ITEM_CODE)
                        {
                            CRITERIA_ITEM_CODE c = (CRITERIA_ITEM_CODE)crit;
                            using (CSharpCodeProvider provider = new CSharpCodeProvider())
                            {
                                List<string> codeLines = new List<string>();
                                using (System.IO.StringReader sr = new System.IO.StringReader(c.Source.Value))
                                {
                                    // читаем весь код
                                    string currentString = null;
                                    while ((currentString = sr.ReadLine()) != null)
                                    {
                                        // удаляем символы табуляции и пробелы
                                        currentString = currentString.Trim(' ', '\t');

                                        if (!string.IsNullOrEmpty(currentString))
                                            codeLines.Add(currentString);
                                    }
                                }

                                // устанавливаем параметры компилирования
                                CompilerParameters compilerParams = new CompilerParameters();

                                // References resolve from the executing assembly's directory, plus
                                // System.Xml and System from the framework.
                                compilerParams.ReferencedAssemblies.Add(getFileNameWithPath("IES.Server.dll"));
                                compilerParams.ReferencedAssemblies.Add(getFileNameWithPath("IES.Entities.dll"));
                                compilerParams.ReferencedAssemblies.Add(getFileNameWithPath("RaldaVia.Entities.dll"));
                                compilerParams.ReferencedAssemblies.Add(getFileNameWithPath("RaldaVia.Common.dll"));
                                compilerParams.ReferencedAssemblies.Add(getFileNameWithPath("RaldaVia.Expressions.dll"));
                                compilerParams.ReferencedAssemblies.Add("System.Xml.dll");
                                compilerParams.ReferencedAssemblies.Add("System.dll");
                                // The assembly is built in memory with debug information and no
                                // executable, so it exists only in this process.
                                compilerParams.GenerateInMemory = true;
                                compilerParams.GenerateExecutable = false;
                                compilerParams.IncludeDebugInformation = true;
                                // Compiles the item's source exactly as stored.
                                var f = provider.CompileAssemblyFromSource(compilerParams, new string[] { c.Source.Value });


                                // Warnings alone do not stop the run. Only real errors are
                                // counted, logged with line and column, and thrown together.
                                if (f.Errors.Count > 0)
                                {
                                    StringBuilder sb = new StringBuilder();
                                    int errcount = 0;
                                    foreach (System.CodeDom.Compiler.CompilerError err in f.Errors)
                                    {
                                        if (!err.IsWarning)
                                        {
                                            errcount += 1;
                                            var cerr = $"Строка:{err.Line}, позиция:{err.Column}, ошибка:{err.ErrorText}";
                                            sb.AppendLine(cerr);
                                            context.LogError(cerr);
                                        }
                                    }
                                    if (errcount > 0)
                                    {
                                        throw new Exception($"Ошибка компиляции. Ошибок {errcount}\r\n{sb.ToString()}");
                                    }
                                }

                                Assembly assembly = f.CompiledAssembly;
                                Type[] types = assembly.GetTypes();
                                Type type = null;
                                // Exactly one compiled type may implement an interface named
                                // IResolver. A second match throws, and so does none.
                                foreach (Type t in types)
                                {
                                    if (t.GetInterface("IResolver") != null)
                                    {
                                        if (type == null)
                                        {
                                            type = t;
                                        }
                                        else
                                        {
                                            string message = $"Неопределенность в выборе типа создаваемого класса";
                                            context.LogError(message);
                                            throw new Exception(message);
                                        }
                                    }
                                }

                                if (type == null)
                                {
                                    string message = $"Тип создаваемого класса  не определен";
                                    context.LogError(message);
                                    throw new Exception(message);
                                }

                                // The check above matches the interface by name only. A type
                                // implementing some other interface with that name passes it but
                                // is skipped here.
                                if (Activator.CreateInstance(type) is IResolver res)
                                {
                                    r = new Resolver(res, crit, cg.F006ControlType?.GetTheSame(), cg.ExpertiseType.Value);
                                }
                                else
                                {
                                    continue;
                                }
                            }
                        }
                        else if (crit is CRITERIA_ITEM_TARIFF)
                        {
                            // The tariff resolver reads tariff groups through the holder stored in
                            // Initialize, using the item's tariff agreement.
                            TariffValueGroupResolver res = new TariffValueGroupResolver(_tariffHolderInfo, ((CRITERIA_ITEM_TARIFF)crit).TariffAgreement);
                            r = new Resolver(res, crit, cg.F006ControlType?.GetTheSame(), cg.ExpertiseType.Value);
                        }
                        else
                        {
                            continue;
                        }
                        resolvers.Add(r);
                    }
                    // Records each control-type ID of a type 5 group once, as a string. Groups
                    // without a control type or with an empty ID are ignored.
                    if (MedicalExpertiseOsn != null && cg.ExpertiseType.Value == 5 && (cg.F006ControlType != null && !cg.F006ControlType.IDVID.IsNull) && !MedicalExpertiseOsn.Contains($"{cg.F006ControlType.IDVID.Value}"))
                    {
                        MedicalExpertiseOsn.Add($"{cg.F006ControlType.IDVID.Value}");
                    }
                }
            }

            // Orders resolvers by type, with type 5 placed as if it were 99; see compareResolver.
            resolvers.Sort(compareResolver);
        }
        /// <summary>
        /// Gathers the invoice attributes that every group condition reads, adds the fields
        /// ExpertiseMain needs, and fetches the invoice with them. If collecting a group's
        /// attributes fails, the group's name is logged and traced before the exception is
        /// rethrown.
        /// </summary>
        protected void GetExpertisePathCollection(QueryResult qr, SCHET reestr, ObjectLogContext logContext)
        {
            PathsCollection pc = new PathsCollection();

            foreach (CRITERIA_GROUP cg in qr)
            {
                try
                {
                    if (cg.CompiledCondition != null)
                    {
                        RaldaVia.Common.Utilities.CollectRequiredAttributes(cg.CompiledCondition, pc);
                    }
                }
                catch (Exception ex)
                {
                    string errTxt = "Ошибка вычитки всех фильтров " + cg.Name.Value;
                    logContext.LogError(errTxt);
                    GEstTraceWrapper.WriteLine(errTxt, ExpertiseName, RaldaVia.Common.Logging.LogLevel.Warning);
                    throw ex;
                }
            }
            // The act number is used for the act number, ReceivedDate for the item date windows,
            // and NSCHET and CODE for the search info.
            pc.Add(new Path(SCHET.silSchetAct, SCHET_ACT.siaNumber));
            pc.Add(new Path(SCHET.siaReceivedDate));
            pc.Add(new Path(SCHET.siaNSCHET));
            pc.Add(new Path(SCHET.siaCODE));
            // MTR invoices also load their result records with the main case's SL_ID and IDCASE,
            // which GetResultsBySchet uses to build its keys. A correction reaches them through
            // its main invoice.
            if (reestr is MTR_SCHET_IN || reestr is MTR_SCHET_CORRECT)
            {
                if (reestr is MTR_SCHET_IN)
                {
                    pc.Add(new Path(new StepAs("IES.MTR_SCHET_IN"), MTR_SCHET_IN.sicSchetResultss, Step.All));
                    pc.Add(new Path(new StepAs("IES.MTR_SCHET_IN"), MTR_SCHET_IN.sicSchetResultss, SCHET_RESULTS.sipSchetSluchMain, SCHET_SLUCH.siaSL_ID));
                    pc.Add(new Path(new StepAs("IES.MTR_SCHET_IN"), MTR_SCHET_IN.sicSchetResultss, SCHET_RESULTS.sipSchetSluchMain, SCHET_SLUCH.siaIDCASE));
                }
                else
                {
                    pc.Add(new Path(SCHET.sipSchetMain, new StepAs("IES.MTR_SCHET_IN"), MTR_SCHET_IN.sicSchetResultss, Step.All));
                    pc.Add(new Path(SCHET.sipSchetMain, new StepAs("IES.MTR_SCHET_IN"), MTR_SCHET_IN.sicSchetResultss, SCHET_RESULTS.sipSchetSluchMain, SCHET_SLUCH.siaSL_ID));
                    pc.Add(new Path(SCHET.sipSchetMain, new StepAs("IES.MTR_SCHET_IN"), MTR_SCHET_IN.sicSchetResultss, SCHET_RESULTS.sipSchetSluchMain, SCHET_SLUCH.siaIDCASE));
                }
            }
            // Replaces any previous fetch list, so the invoice holds these attributes for the
            // resolvers and conditions that follow.
            reestr.FetchAttributes = pc;
            reestr.Fetch(true, true, ExpertiseIsolationLevel);
        }

        /// <summary>
        /// Makes sure the repeat-check folder exists, then runs a stored procedure that returns a
        /// request ID and loads that request. It returns null when no ID comes back as a Guid. The
        /// caller's stopwatch is reused, so it must be reset when passed in.
        /// </summary>
        protected MEDICAL_REQUEST RepeatMekLogic(SCHET reestr, Process process, Stopwatch sw1)
        {
            LogObject lo = new LogObject(reestr.DataName, reestr.PrimaryKey);
            using (MedicalExpertiseLogContext context = GetLogContext(process, lo))
            {
                process.SetProcesStatus(90, "Проверка папок медэкспертизы");
                context.LogInformation("Выполняется проверка папок медэкспертизы");
                sw1.Start();
                Process attrFetchProc = new Process("BLANK_PROCESS");

                Query medFoldersQuery = new Query("IES.MEDICAL_EXPERTISE_FOLDER");
                medFoldersQuery.Cacheable = true;
                medFoldersQuery.ReturnAttributes = new PathsCollection(Step.All);
                medFoldersQuery.Condition = new Criterion(MEDICAL_EXPERTISE_FOLDER.siaIsActive, new ConstOperand(true));
                QueryResult medFolders = medFoldersQuery.Run();

                bool containsFolder = false;
                foreach (MEDICAL_EXPERTISE_FOLDER medFolder in medFolders)
                {
                    // Matches the fixed caption as a substring. The folder created below uses the
                    // same caption, so later runs find it.
                    if (medFolder.Caption.Value.Contains("Отоборы по повторному МЭК"))
                    {
                        containsFolder = true;
                        break;
                    }
                }

                if (!containsFolder)
                {
                    context.LogInformation($"Выполняется создание недостающей папки по повторному МЭК");
                    // The new folder gets code 10 and the same fixed text as caption and context.
                    // Unlike the per-ID folders, it has no schet filter.
                    MEDICAL_EXPERTISE_FOLDER newFolder = (MEDICAL_EXPERTISE_FOLDER)BaseObject.GetInstance("IES.MEDICAL_EXPERTISE_FOLDER", true);
                    newFolder.Code.Value = 10;
                    newFolder.Caption.Value = "Отоборы по повторному МЭК";
                    newFolder.IsExpertiseCriteriaEnableDefault.Value = false;
                    newFolder.SchetType.Value = 0;
                    newFolder.FolderType.Value = 0;
                    newFolder.Context.Value = "Отоборы по повторному МЭК";
                    newFolder.ReportPrefix.Value = "Hospital";
                    attrFetchProc.Add(KernelInsertProcess.Create(newFolder));
                }
                process.SetProcesStatus(91, "Проверка папок медэкспертизы. Создание недостающих");
                attrFetchProc.Run();
                sw1.Stop();
                context.LogInformation($"Выполнена проверка папок медэкспертизы: {sw1.Elapsed}");
                sw1.Reset();
                context.LogInformation($"Выполняется создание отборов и заявок по случаем повторного МЭК");
                sw1.Start();
                process.SetProcesStatus(91, "Создаём отборы и заявки по случаям повторного МЭК (REMEK_ITEM)");
                // Here the key keeps its original case "SchetID", unlike the lower-cased key used
                // in ExpertiseMain.
                Hashtable spParams = new Hashtable();
                spParams.Add("SchetID", reestr.SchetID.Value);


                // Runs with no connection argument. genMedReqProcessReader reads the result set
                // and stores the returned ID in the process output.
                Process spProc = ExecStoredProcedureProcess.Create(
               "sp_GenerateMedicalExpertiseByREMEK",//spName
               null,//connection
               spParams,//pars
               new ExecStoredProcedureProcess.ResultHandler[] {
                    new ExecStoredProcedureProcess.ResultHandler(genMedReqProcessReader)
               });
                // The handler stored the value under this process, so it is read back by the same
                // key. Anything that is not a Guid gives null.
                Guid? medreqid = spProc.Run()[spProc] as Guid?;
                MEDICAL_REQUEST reemekReq = null;
                if (medreqid != null)
                {
                    reemekReq = (MEDICAL_REQUEST)BaseObject.GetInstance("IES.MEDICAL_REQUEST", medreqid.Value);
                }

                process.SetProcesStatus(98, "Создание отборов и заявок по случаем повторного МЭК завершено");
                sw1.Stop();
                context.LogInformation($"Создание отборов счета завершено. Затраченное время: {sw1.Elapsed}");
                sw1.Reset();
                return reemekReq;
            }
        }

        /// <summary>
        /// Evaluates one case against every resolver in order, then records the findings. Matches
        /// add error codes, description text and resolver types; if there are any errors, an act
        /// item is created or reused, and its type and errors are set. It also maintains MTR result
        /// acceptance and queues updates for modified services and the case itself. It returns
        /// elapsed time per criterion description, and a repeated description keeps only its last
        /// time.
        /// </summary>
        protected Dictionary<string, TimeSpan> EvaluateSluchByResolvers(Process process, SCHET_SLUCH item, SCHET reestr, List<Resolver> resolvers, string errCritDesct, ConcurrentQueue<Process> processes, SortedList<string, SCHET_RESULTS> results, bool isMtrResultsCheck, ConcurrentDictionary<F014_DENY_REASON, bool> f014Dict, ExpertiseCounter ec, SCHET_ACT schetAct, CancellationToken token, bool createNewAct, string ParentProcessName)
        {
            StringBuilder message = new StringBuilder();
            // Tuple equality compares values, so the same code with the same text is recorded only
            // once per case.
            HashSet<Tuple<string, string>> errorCodes = new HashSet<Tuple<string, string>>(); //[код ошибки; текст ошибки]
            // Holds the types of the resolvers that matched. These decide the act flag, the
            // expertise type, the MTR checks and the fine reasons.
            HashSet<int> expTypes = new HashSet<int>();

            SCHET_ACT_ITEM saItem = null;
            REMEK_ITEM remekItem = null;
            F006_CONTROL_TYPE expertiseType = null;

            Dictionary<string, TimeSpan> ResolverTimes = new Dictionary<string, TimeSpan>();
            Stopwatch swCriteria = new Stopwatch();

            // Unless a new act is requested, the case's existing act item is reused, loaded with
            // its IsAddToAct flag.
            if (!createNewAct && item.SchetActItem != null)
            {
                saItem = item.SchetActItem.GetTheSame(new PathsCollection(SCHET_ACT_ITEM.siaIsAddToAct), null);
            }

            LogObject lo = new LogObject(item.DataName, item.PrimaryKey);
            using (MedicalExpertiseLogContext context = GetLogContext(process, lo))
            {
                using (new ProcessTokenProvider(process))
                {
                    Stopwatch swevalByResolvers = new Stopwatch();
                    foreach (Resolver r in resolvers)
                    {
                        swevalByResolvers.Start();
                        token.ThrowIfCancellationRequested();
                        errCritDesct = String.Empty;
                        // Type 5 resolvers are skipped for a case whose reused act item is already
                        // added to the act.
                        if (r.type == 5 && saItem != null && saItem.IsAddToAct.Value) continue;
                        token.ThrowIfCancellationRequested();

                        List<Process> processList = new List<Process>();
                        context.LogTrace($"Выполняется обработка фильтра {r.criteria.Description.Value} ({r.criteria.PrimaryKey}) на случае {item.PrimaryKey}, счет: {item.SchetZap.PrimaryKey}");
                        swCriteria.Start();
                        // A resolver may add to errorCodes and processList itself, even when it
                        // returns false.
                        bool evaluateResult = r.resolver.Evaluate(item, out string descr, errorCodes, processList);
                        swCriteria.Stop();
                        context.LogTrace($"Выполнена обработка фильтра {r.criteria.Description.Value} ({r.criteria.PrimaryKey}) на случае {item.PrimaryKey}, счет: {item.SchetZap.PrimaryKey}. Затраченное время: {swCriteria.Elapsed}");
                        swCriteria.Reset();
                        errCritDesct = string.Format("{0} {1}", r.criteria.CriteriaItemID.Value, r.criteria.Description.Value);
                        if (evaluateResult)
                        {
                            // Keeps the control type of the first matching resolver that has one,
                            // in sorted order.
                            if (r.expType != null && expertiseType == null)
                            {
                                expertiseType = r.expType;
                            }

                            // For expression resolvers, the error code comes from their item's
                            // expertise error, paired with the returned description.
                            if (r.resolver is LexemResolver)
                            {
                                string eCode = ((LexemResolver)r.resolver).CriteriaItemLexem.ExpertiseError.Code.Value;
                                context.LogTrace($"Добавлена ошибка экспертизы: код ошибки - {eCode}, описание - {descr}");
                                errorCodes.Add(new Tuple<string, string>(eCode, descr));
                            }

                            if (!string.IsNullOrEmpty(descr))
                            {
                                message.Append(descr);
                            }
                            expTypes.Add(r.type);
                        }

                        // Processes produced by a resolver are queued whether or not it matched.
                        foreach (var proc in processList)
                        {
                            processes.Enqueue(proc);
                        }
                        swevalByResolvers.Stop();
                        // Timings are keyed by description, so two criteria with the same
                        // description share one entry.
                        ResolverTimes[r.criteria.Description.Value] = swevalByResolvers.Elapsed;
                        swevalByResolvers.Reset();
                    }
                }

                // When a type 1 resolver matched on an MTR invoice with the setting on, a case
                // already accepted under a different case key gets the fixed extra code "9999".
                if (expTypes.Contains(1) && reestr is MTR_SCHET && isMtrResultsCheck)
                {
                    context.LogTrace($"Выполняется проверка оплаты по МТР-счёту для случая {item.PrimaryKey}, счет: {item.SchetZap.PrimaryKey}.");
                    swCriteria.Start();
                    // Throws if the case's IDCASE_SL_ID key is missing from the results map.
                    var res = getResult(item, results, context);
                    if (res.SchetSluchAccepted != null && !res.SchetSluchAccepted.PrimaryKey.Equals(item.PrimaryKey))
                    {
                        string errTxt = "Случай оплачен ранее в другом счёте";
                        context.LogTrace(errTxt);
                        errorCodes.Add(new Tuple<string, string>("9999", errTxt));
                    }
                    swCriteria.Stop();
                    context.LogTrace($"Выполнена проверка оплаты по МТР-счёту для случая {item.PrimaryKey}, счет: {item.SchetZap.PrimaryKey}. Затраченное время: {swCriteria.Elapsed}");
                    swCriteria.Reset();
                }

                if (errorCodes.Count > 0)
                {
                    // The new repeat-check item, a newly created act item and the repeat-check
                    // errors are all created in this one apartment.
                    var q = new Apartment();
                    bool isRemekLogic = ParentProcessName == "ReestrReMek" || ParentProcessName == "ReExpertiseSluch";
                    if (isRemekLogic)
                    {
                        if (remekItem == null)
                        {
                            context.LogTrace("Выполняется создание повторного МЭК по случаю");
                            swCriteria.Start();
                            remekItem = REMEK_ITEM.GetInstance(true, q);
                            remekItem.SetAttribute(REMEK_ITEM.sipSchetSluch, item.GetTheSame());
                            processes.Enqueue(KernelInsertProcess.Create(remekItem));
                            swCriteria.Stop();
                            context.LogTrace($"Выполнено создание повторного МЭК по случаю. Затраченное время {swCriteria.Elapsed}");
                            swCriteria.Reset();
                        }
                    }

                    // Only a reused act item gets an update process below, because a new one is
                    // queued as an insert.
                    bool reusedActItem = saItem != null;
                    // A new act item links the accomplished case, the act and the case, and is
                    // marked as found by this check.
                    if (saItem == null && (createNewAct || item.SchetActItem == null))
                    {
                        context.LogTrace("Выполняется создание новой записи акта по случаю");
                        swCriteria.Start();
                        saItem = SCHET_ACT_ITEM.GetInstance(true, q);
                        saItem.SetAttribute(SCHET_ACT_ITEM.sipSchetSluchAccomplished, item.SchetSluchAccomplished.GetTheSame());
                        saItem.SetAttribute(SCHET_ACT_ITEM.sipSchetAct, schetAct.GetTheSame());
                        saItem.SetAttribute(SCHET_ACT_ITEM.sipSchetSluch, item.GetTheSame());
                        saItem.SetAttribute(SCHET_ACT_ITEM.siaByMEK, true);
                        processes.Enqueue(KernelInsertProcess.Create(saItem));
                        swCriteria.Stop();
                        context.LogTrace($"Выполнено создание записи акта. Затраченное время {swCriteria.Elapsed}");
                        swCriteria.Reset();

                        // Description and the act flag are set only on new items. IsAddToAct is
                        // true when the matched types include 0 or 1. For example, {1, 5} gives
                        // true and {5} gives false.
                        if (message.Length > 0)
                        {
                            saItem.Description.Value = message.ToString();
                        }

                        if (expTypes.Contains(0) || expTypes.Contains(1))
                        {
                            saItem.IsAddToAct.Value = true;
                        }
                        else
                        {
                            saItem.IsAddToAct.Value = false;
                        }
                    }

                    token.ThrowIfCancellationRequested();
                    // The control type is set only when a type 5 resolver matched and some
                    // matching resolver carried a control type.
                    if (expTypes.Contains(5))
                    {
                        if (expertiseType != null)
                        {
                            saItem.SetAttribute(SCHET_ACT_ITEM.sipF006ControlType, expertiseType);
                        }
                    }

                    // Type 6 takes precedence, and otherwise the smallest type wins. For example,
                    // {5, 1} gives 1 and {0, 6} gives 6. It is null when errors came only from
                    // resolvers that returned false.
                    if (expTypes.Contains(6))
                    {
                        saItem.ExpertiseType.Value = 6;
                    }
                    else if (expTypes.Any())
                    {
                        saItem.ExpertiseType.Value = expTypes.Min();
                    }
                    else saItem.ExpertiseType.IsNull = true;
                    if (reusedActItem && saItem.IsModified())
                    {
                        processes.Enqueue(KernelUpdateProcess.Create(saItem));
                    }

                    foreach (Tuple<string, string> er in errorCodes)
                    {
                        token.ThrowIfCancellationRequested();
                        // The code is resolved at the invoice's received date. An unknown code
                        // throws, which the parallel loop records as a failure of the whole run.
                        var expErr = ExpertiseErrorsHolder.CurrentHolder.Contains(er.Item1) ? ExpertiseErrorsHolder.CurrentHolder.getExpertiseError(er.Item1, reestr.ReceivedDate.Value) : null;
                        if (expErr == null)
                        {
                            string exTxt = "Критерия вернула неизвестный код ошибки " + er.Item1 + " на дату загрузки счёта.";
                            context.LogError(exTxt);
                            throw new Exception(exTxt);
                        }
                        // Each error row links to a copy of the act item and is created in the act
                        // item's apartment.
                        ACT_ITEM_ERROR schetActItemErr = ACT_ITEM_ERROR.GetInstance(true, saItem.Apartment);
                        schetActItemErr.SetAttribute(ACT_ITEM_ERROR.sipSchetActItem, saItem.GetTheSame());
                        schetActItemErr.ExpertiseError = expErr;
                        schetActItemErr.EvaluatedDescr.Value = er.Item2;
                        processes.Enqueue(KernelInsertProcess.Create(schetActItemErr));
                        // A deny reason is collected only when a type 6 resolver matched, so fines
                        // are computed later only for such cases.
                        if (expTypes.Contains(6) && expErr.F014DenyReason != null)
                        {
                            f014Dict.TryAdd(expErr.F014DenyReason, false);
                        }

                        // In repeat-check runs each code is also recorded against the repeat-check
                        // item created above.
                        if (isRemekLogic)
                        {
                            REMEK_ITEM_ERROR remek_ItemErr = REMEK_ITEM_ERROR.GetInstance(true, q);
                            remek_ItemErr.SetAttribute(REMEK_ITEM_ERROR.sipRemekItem, remekItem.GetTheSame());
                            remek_ItemErr.ExpertiseError = expErr;
                            processes.Enqueue(KernelInsertProcess.Create(remek_ItemErr));
                        }
                    }
                    // A type 1 finding on an MTR invoice clears this case's acceptance in its
                    // result record.
                    if (expTypes.Contains(1) && item.SchetZap.Schet is MTR_SCHET && isMtrResultsCheck)
                    {
                        // The acceptance is cleared only when it is empty or points at this case.
                        // An acceptance held by another case is left in place.
                        SCHET_RESULTS found = getResult(item, results, context);
                        SCHET_RESULTS res = found.GetTheSame();
                        if (found.SchetSluchAccepted == null || found.SchetSluchAccepted.PrimaryKey.Equals(item.PrimaryKey))
                        {
                            res.SchetSluchAccepted = null;
                        }
                        if (res.IsModified())
                        {
                            processes.Enqueue(KernelUpdateProcess.Create(res));
                        }
                    }
                }
                else if (expTypes.Contains(1) && reestr is MTR_SCHET && isMtrResultsCheck)
                {
                    // With no errors, a type 1 match marks this case as the accepted one in its
                    // result record, unless it already is.
                    SCHET_RESULTS res = getResult(item, results, context);
                    if (res.SchetSluchAccepted == null || !res.SchetSluchAccepted.PrimaryKey.Equals(item.PrimaryKey))
                    {
                        SCHET_RESULTS _res = res.GetTheSame();
                        _res.SchetSluchAccepted = (MTR_SCHET_SLUCH)item.GetTheSame();
                        if (_res.IsModified())
                        {
                            processes.Enqueue(KernelUpdateProcess.Create(_res));
                        }
                    }
                }

                // Resolvers may have changed the case's services or the case itself. Only modified
                // objects get update processes.
                foreach (SCHET_USL ss in item.SchetUsls)
                {
                    token.ThrowIfCancellationRequested();
                    if (ss.IsModified())
                    {
                        processes.Enqueue(KernelUpdateProcess.Create(ss));
                    }
                }

                if (item.IsModified())
                {
                    processes.Enqueue(KernelUpdateProcess.Create(item));
                }
                // Counted once per case, including cases with no findings.
                ec.Complit();
            }
            return ResolverTimes;
        }

        /// <summary>
        /// Keys results by the main case's IDCASE and SL_ID joined with "_". For example, IDCASE 15
        /// and SL_ID 2 give "15_2". A repeated key makes SortedList.Add throw.
        /// </summary>
        protected SortedList<string, SCHET_RESULTS> GetResultsBySchet(MTR_SCHET_IN schet)
        {
            SortedList<string, SCHET_RESULTS> res = new SortedList<string, SCHET_RESULTS>(schet.SchetResultss.Count);
            foreach (SCHET_RESULTS r in schet.SchetResultss)
            {
                res.Add(r.SchetSluchMain.SchetSluchAccomplished.IDCASE.Value + "_" + r.SchetSluchMain.SL_ID.Value, r);
            }
            return res;
        }

        /// <summary>
        /// Builds one page of the invoice's cases, returning the collected attributes, in
        /// temp-table mode and with the expertise isolation level.
        /// </summary>
        private Query sluchOffsetQuery(PathsCollection pc, SCHET reestr, int MaxSluchs, int offset, CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            Query qr = new Query("IES.SCHET_SLUCH");
            qr.ReturnAttributes = pc;
            qr.Condition = new Criterion(new Path(SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet), new ConstOperand(reestr.PrimaryKey));
            // A fixed order by case ID keeps pages from overlapping or skipping cases. For
            // example, offset 300 with Top 300 returns rows 301 to 600.
            qr.OrderBy = new LexemList(new Path(SCHET_SLUCH.siaSchetSluchID));
            qr.TempTableMode = true;
            qr.IsolationLevel = ExpertiseIsolationLevel;
            qr.Offset = offset;
            qr.Top = MaxSluchs;
            return qr;
        }

        /// <summary>
        /// Runs the page query, then writes its cases into the channel one at a time and returns
        /// the elapsed time.
        /// </summary>
        private async Task<TimeSpan> sluchQueryRun(Query query, Channel<SCHET_SLUCH> ch, CancellationToken token)
        {
            Stopwatch swNew = Stopwatch.StartNew();
            token.ThrowIfCancellationRequested();
            QueryResult qr = query.Run(true);
            foreach (SCHET_SLUCH item in qr)
            {
                token.ThrowIfCancellationRequested();
                // WriteAsync waits while the channel is full. It throws on cancellation, or if the
                // writer has already been completed.
                await ch.Writer.WriteAsync(item, token);
            }
            swNew.Stop();
            return swNew.Elapsed;
        }

        /// <summary>
        /// Sorts by type, treating type 5 as 99, so type 5 resolvers sort after every type below
        /// 99. For example, types 5, 1, 6, 0 sort as 0, 1, 6, 5.
        /// </summary>
        private static int compareResolver(Resolver r1, Resolver r2)
        {
            if (r1.type == 5)
            {
                if (r2.type == 5) return 0;
                else return 99.CompareTo(r2.type);
            }
            else if (r2.type == 5)
            {
                // Any type above 99 sorts before type 5.
                return r1.type.CompareTo(99);
            }
            else return r1.type.CompareTo(r2.type);
        }

        /// <summary>
        /// Resolves a file name against the directory of the executing assembly.
        /// </summary>
        private string getFileNameWithPath(string fileName)
        {
            return System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), fileName);
        }

        private ExecStoredProcedureProcess.Next genMedReqProcessReader(Process process, ProcessOutput processOutput, IDataReader reader)
        {

            // Reads only the first column of the first row and stores it in the output under the
            // current process, where RepeatMekLogic reads it.
            reader.Read();
            Guid? medreqid = (Guid?)reader.GetValue(0);
            processOutput[process] = medreqid;
            return ExecStoredProcedureProcess.Next.Complete;
        }


        /// <summary>
        /// Builds the key the same way as GetResultsBySchet, from IDCASE and SL_ID. A missing key
        /// is logged with the map size and thrown.
        /// </summary>
        private SCHET_RESULTS getResult(SCHET_SLUCH sluch, SortedList<string, SCHET_RESULTS> results, ObjectLogContext logContext)
        {
            SCHET_RESULTS res;
            string key = sluch.SchetSluchAccomplished.IDCASE.Value + "_" + sluch.SL_ID.Value;
            if (!results.TryGetValue(key, out res))
            {
                string message = $"Не найдена соответствующая запись SCHET_RESULTS ({results.Count}). IDCASE-SL_ID:{key}";
                logContext.LogError(message);
                throw new Exception(message);
            }

            return res;
        }
    }
}
