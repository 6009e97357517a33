/*
 * Evaluates the SCHET_SLUCH records of a SCHET against configured CRITERIA_GROUP filters and turns
 * every hit into SCHET_ACT_ITEM and ACT_ITEM_ERROR rows on the SCHET's act. Prepare chooses the
 * groups and reads the case ids. ExpertiseMain, or the inline single-case branch, then fetches the
 * attributes the groups need, builds resolvers in resolversParse and calls
 * evaluateSluchByResolvers for each case. Whole-SCHET runs page cases from the database into a
 * bounded channel while a parallel loop drains it. Every write is queued as a kernel process and
 * run only after evaluation ends, followed by penalty sums, MEDICAL_EXPERTISE_FOLDER checks, ReMek
 * requests and recalculation.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Expression;
using GEst.Processes;
using GEst.Processes.LowLevel;
using IXRARIX.Entities;
using IXRARIX.Processes;
using IXRARIX.Server.Expertise;
using IXRARIX.Server.Handlers.Expertise;
using IXRARIX.Server.Holders.Logging;
using RaldaVia.Common;
using RaldaVia.Exceptions;
using RaldaVia.Extensions.BaseObject;
using Path = GEst.Expression.Path;
using Stopwatch = System.Diagnostics.Stopwatch;

namespace IXRARIX.Server
{
    /// <summary>
    /// Initialize must run before OnStart, because OnStart reads _expertiseLogHolderInfo, which
    /// Initialize sets. Per-run data lives in locals passed between the private methods, so the two
    /// ComponentInfo fields are the only instance state.
    /// </summary>
    class ExpertiseProcessHandler : BaseHandler
    {
        /// <summary>
        /// Component key under which other components find this handler through the provider.
        /// </summary>
        public static ComponentKey Key = new ComponentKey("IES", "ExpertiseProcessHandler");

        /// <summary>
        /// Static and public, so every instance in the process shares this one lock object.
        /// </summary>
        public static System.Threading.ReaderWriterLock AppLock = new System.Threading.ReaderWriterLock();

        /// <summary>
        /// Fixed 30-second span; being static readonly, it cannot be reassigned at run time.
        /// </summary>
        public static readonly TimeSpan lockTimeout = TimeSpan.FromSeconds(30);

        /// <summary>
        /// Isolation level for the SCHET_SLUCH queries and the SCHET fetches below. It is a mutable
        /// static, so assigning it changes the level for every later run in the process, not only
        /// the current one.
        /// </summary>
        public static System.Data.IsolationLevel isolationLevel = System.Data.IsolationLevel.Snapshot;

        /// <summary>
        /// Tariff holder lookup, handed to each TariffValueGroupResolver built in resolversParse;
        /// it stays null until Initialize runs.
        /// </summary>
        private ComponentInfo _tariffHolderInfo;
        /// <summary>
        /// Log holder lookup. Every method here opens its own MedicalExpertiseLogContext through
        /// it, keyed by the process and the logged object.
        /// </summary>
        private ComponentInfo _expertiseLogHolderInfo;

        /// <summary>
        /// Trace category used when a group's condition fails while its attributes are being
        /// collected.
        /// </summary>
        private const string ExpertiseName = "Проведение МЭК";

        /// <summary>
        /// Returns a fresh list of four keys on each call. Prepare handles three of them.
        /// BLANK_PROCESS has no branch in Prepare and is used below only as a container that
        /// batches kernel inserts and updates. OnStart registers this same list as one log
        /// category.
        /// </summary>
        public override List<ProcessKey> GetProcessKeys()
        {
            return new List<ProcessKey> 
            {
                new ProcessKey("ExpertiseSchet","IES.SCHET"),
                new ProcessKey("ExpertiseSchetByGroup","IES.SCHET"),
                new ProcessKey("ExpertiseSluch","IES.SCHET_SLUCH"),
                new ProcessKey("BLANK_PROCESS")
            };
        }

        /// <summary>
        /// Adds the tariff holder to the base references so the provider can hand it out when
        /// Initialize asks for it.
        /// </summary>
        public override IList<ComponentKey> GetReferences()
        {
            IList<ComponentKey> references = base.GetReferences();

            references.Add(Holders.TariffValueGroupsHolder.Key);

            return references;
        }

        public override void Initialize(ComponentInfo info)
        {
            base.Initialize(info);
            // Both lookups go through the provider given here. The resulting infos are read later
            // from OnStart, Prepare and resolversParse.
            _tariffHolderInfo = info.Provider.GetComponentInfo(Holders.TariffValueGroupsHolder.Key);
            _expertiseLogHolderInfo = info.Provider.GetComponentInfo(IXRARIX.Server.Holders.Logging.ExpertiseLogHolder.Key);
        }

        protected override void OnStart()
        {
            base.OnStart();

            // Ties all four process names to one log category. It needs _expertiseLogHolderInfo,
            // so it depends on Initialize having run first.
            _expertiseLogHolderInfo.Get<IXRARIX.Server.Holders.Logging.ExpertiseLogHolder>().RegisterCategory(GetProcessKeys(), "ExpertiseLog");
        }

        /// <summary>
        /// Dispatches on process.Name. Each branch works only when process.Object has the expected
        /// type, logs into its own context and, on any exception, logs it and rethrows it wrapped
        /// with a general message, so callers get the original as InnerException. Names with no
        /// branch, such as BLANK_PROCESS, and objects of the wrong type return without touching
        /// processOutput.
        /// </summary>
        public override void Prepare(Process process, ProcessOutput processOutput)
        {
            if (process.Name == "ExpertiseSchet")
            {
                // When process.Object is not a SCHET the branch is skipped; the later name checks
                // cannot match either, so Prepare ends without output.
                SCHET reestr = process.Object as SCHET;

                if (reestr != null)
                {
                    LogObject parentLogObj = new LogObject(reestr.DataName, reestr.PrimaryKey);

                    using (IXRARIX.Server.Holders.Logging.MedicalExpertiseLogContext logContext = _expertiseLogHolderInfo.Get<IXRARIX.Server.Holders.Logging.ExpertiseLogHolder>().GetContext<MedicalExpertiseLogContext>(process, parentLogObj))
                    {
                        // The parent process name selects the expertise types. A ReestrReMek or
                        // ReExpertiseSluch parent loads only ReMek groups; any other parent,
                        // including none, loads the regular set.
                        string ParentProcessName = (string)process.GetParameterValue("ParentProcessName");

                        try
                        {
                            DateTime startDate = DateTime.Now;
                            // Progress starts at 0 here; later steps report 10, 20 or 85, 90, 91
                            // and 98 as the run moves on.
                            process.SetProcesStatus(0, "Подготовка фильтров для проведения МЭК");
                            logContext.LogInformation($"Начало проведения МЭК: {startDate}");
                            logContext.LogInformation("Выполняется вычитка фильтров");

                            // Reads the active groups bound to the IES.SCHET entity whose type is
                            // one of those chosen below. It runs as a temp-table query returning
                            // the attributes the compiled conditions need.
                            Query sichCriteriaQuery = new Query("IES.CRITERIA_GROUP") { TempTableMode = true };

                            // The types are combined with OR; sichCriteriaCriteria then ANDs this
                            // set with the entity and active checks.
                            Criteria expertiseTypeCriterias = new Criteria(ConditionType.Or);

                            if (ParentProcessName == "ReestrReMek" || ParentProcessName == "ReExpertiseSluch")
                            {
                                expertiseTypeCriterias.Add(new Criterion(CRITERIA_GROUP.sichExpertiseType, new ConstOperand((int)ExpertiseType.ReMek)));
                            }
                            else
                            {
                                expertiseTypeCriterias.Add(new Criterion(CRITERIA_GROUP.sichExpertiseType, new ConstOperand((int)ExpertiseType.Mek)));
                                expertiseTypeCriterias.Add(new Criterion(CRITERIA_GROUP.sichExpertiseType, new ConstOperand((int)ExpertiseType.Mee)));
                                // Exo groups are added only for an OMS_SCHET that is not a
                                // TEMP_SCHET, and only when the company setting
                                // IsCreateMedicalExpertiseByMek is on. Any other SCHET never gets
                                // Exo criteria in this branch.
                                if (reestr is OMS_SCHET && !(reestr is TEMP_SCHET) && CompanySettingsProcess.GetBoolParamValue("IsCreateMedicalExpertiseByMek"))
                                {
                                    expertiseTypeCriterias.Add(new Criterion(CRITERIA_GROUP.sichExpertiseType, new ConstOperand((int)ExpertiseType.Exo)));
                                }
                                expertiseTypeCriterias.Add(new Criterion(CRITERIA_GROUP.sichExpertiseType, new ConstOperand((int)ExpertiseType.Mtr)));
                            }

                            Criteria sichCriteriaCriteria = new Criteria();
                            sichCriteriaCriteria.Add(expertiseTypeCriterias);
                            // Matches the index of the IES.SCHET object description, so groups
                            // attached to other entities are excluded.
                            sichCriteriaCriteria.Add(new Criterion(CRITERIA_GROUP.sipEntities, new ConstOperand(BaseObject.GetObjectDescription("IES.SCHET").Index)));
                            sichCriteriaCriteria.Add(new Criterion(CRITERIA_GROUP.siaIsActive, new ConstOperand(true)));
                            sichCriteriaQuery.Condition = sichCriteriaCriteria;

                            sichCriteriaQuery.ReturnAttributes = CRITERIA_GROUP.GetCriteriaPathCollection(true);

                            QueryResult sichCriteriaResult = sichCriteriaQuery.Run();

                            // Sorting by priority sets the order in which resolversParse walks the
                            // groups. resolversParse later reorders the resolvers by expertise
                            // type.
                            sichCriteriaResult.Sort(new LexemList(new ILexem[] { CRITERIA_GROUP.siaPriority }));

                            Query Sluchs = new Query("IES.SCHET_SLUCH");
                            Sluchs.TempTableMode = true;
                            Sluchs.IsolationLevel = isolationLevel;
                            // Selects every SCHET_SLUCH whose SCHET_ZAP belongs to this SCHET,
                            // under the shared isolation level.
                            Sluchs.Condition = new Criterion(new Path(SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet),
                                                             new BaseObjectOperand(reestr));
                            // Only the ids are kept. Their count sizes the channel, the offset
                            // pages and the progress counter in ExpertiseMain. An empty list makes
                            // ExpertiseMain return without saving or setting output.
                            var SluchsGuids = Sluchs.Run().Cast<SCHET_SLUCH>().Select(x => x.SchetSluchID.Value).ToList();

                            logContext.LogInformation($"Вычитка всех фильтров заняла: {DateTime.Now - startDate}");
                            
                            // Passing the literal "true" as reCreateAct means this branch creates
                            // a new SCHET_ACT on every run, except under a ReMek parent whose
                            // SCHET already has an act.
                            ExpertiseMain(reestr, SluchsGuids, sichCriteriaResult, startDate, process, processOutput, "true");
                            return;
                        }
                        catch (Exception ex)
                        {
                            // The original exception is kept as InnerException, and the context
                            // logs it before wrapping.
                            string messageError = "Ошибка при проведении экспертизы";
                            logContext.LogError(ex, messageError);
                            throw new Exception(messageError, ex);
                        }

                    }
                }
            }

            // Runs only the groups the caller picked. Unlike the branch above, no type, entity or
            // active filter is applied to them.
            if (process.Name == "ExpertiseSchetByGroup")
            {
                SCHET reestr = process.Object as SCHET;
                if (reestr != null)
                {
                    LogObject parentLogObj = new LogObject(reestr.DataName, reestr.PrimaryKey);

                    using (MedicalExpertiseLogContext logContext = _expertiseLogHolderInfo.Get<ExpertiseLogHolder>().GetContext<MedicalExpertiseLogContext>(process, parentLogObj))
                    {
                        try
                        {
                            // When the parameter is missing or is not an IList<BaseObject>, the
                            // cast gives null and the Count below throws; the catch logs and wraps
                            // that exception.
                            IList<BaseObject> CriteriaGroupsList = process.GetParameterValue("CriteriaGroupsList") as IList<BaseObject>;
                            // A null or non-string value gives null, which ExpertiseMain treats as
                            // keeping an existing act.
                            string ReCreateActParam = process.GetParameterValue("ReCreateActParam") as string;

                            process.SetProcesStatus(0, "Подготовка фильтров для проведения МЭК по группам");
                            DateTime startDate = DateTime.Now;
                            logContext.LogInformation($"Начало проведения МЭК: {startDate}");
                            logContext.LogInformation("Выполняется вычитка фильтров");

                            // Each element is cast to CRITERIA_GROUP. An element of another type
                            // throws InvalidCastException, which is caught below.
                            Guid[] cgIDs = new Guid[CriteriaGroupsList.Count];
                            for (int i = 0; i < cgIDs.Length; i++) { cgIDs[i] = ((CRITERIA_GROUP)CriteriaGroupsList[i]).CriteriaGroupID.Value; }

                            Query criteriaQuery = new Query("IES.CRITERIA_GROUP") { TempTableMode = true };
                            // IN over the chosen ids, followed by the same return attributes and
                            // priority sort as the other branches.
                            criteriaQuery.Condition = new Criterion(CRITERIA_GROUP.siaCriteriaGroupID, new ConstOperand(cgIDs), CriterionOperator.IN);

                            criteriaQuery.ReturnAttributes = CRITERIA_GROUP.GetCriteriaPathCollection(true);
                            var qrResult = criteriaQuery.Run();
                            qrResult.Sort(new LexemList(new ILexem[] { CRITERIA_GROUP.siaPriority }));

                            Query Sluchs = new Query("IES.SCHET_SLUCH");
                            Sluchs.TempTableMode = true;
                            Sluchs.IsolationLevel = isolationLevel;
                            Sluchs.Condition = new Criterion(new Path(SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet),
                                                             new BaseObjectOperand(reestr));
                            var SluchsGuids = Sluchs.Run().Cast<SCHET_SLUCH>().Select(x => x.SchetSluchID.Value).ToList();

                            logContext.LogInformation($"Вычитка всех фильтров заняла: {DateTime.Now - startDate}");

                            // ReCreateActParam decides whether a SCHET that already has an act
                            // gets a new one. Only a case-insensitive "true" does, and never under
                            // a ReMek parent.
                            ExpertiseMain(reestr, SluchsGuids, qrResult, startDate, process, processOutput, ReCreateActParam);
                            return;
                        }
                        catch (Exception ex)
                        {
                            string messageError = "Ошибка при проведении экспертизы";
                            logContext.LogError(ex, messageError);
                            throw new Exception(messageError, ex);
                        }
                    }
                }
            }

            if (process.Name == "ExpertiseSluch")
            {
                // Single-case run: process.Object is one SCHET_SLUCH. It is checked synchronously
                // here instead of going through ExpertiseMain.
                SCHET_SLUCH reestrSluch = process.Object as SCHET_SLUCH;
                if (reestrSluch != null)
                {
                    LogObject parentLogObj = new LogObject(reestrSluch.DataName, reestrSluch.PrimaryKey);

                    using (MedicalExpertiseLogContext logContext = _expertiseLogHolderInfo.Get<ExpertiseLogHolder>().GetContext<MedicalExpertiseLogContext>(process, parentLogObj))
                    {
                        var criteriaGroup = process.GetParameterValue("CriteriaGroupsList") as IList<BaseObject>;
                        process.SetProcesStatus(0, "Подготовка фильтров для проведения МЭК по случаю");
                        try
                        {
                            // Without a group list the run returns early, with no act, no save and
                            // no output.
                            if (criteriaGroup == null)
                            {
                                return;
                            }

                            // The token follows the process, so cancelling the process stops the
                            // loops below at their next check.
                            using (ProcessTokenProvider tokenProvider = new ProcessTokenProvider(process))
                            {
                                var token = tokenProvider.Token;

                                SCHET reestr = reestrSluch.SchetZap.Schet;
                                SCHET_ACT schetAct = null;

                                // A SCHET without an act gets a new one numbered from DataIndex.
                                // It is attached before the SCHET is saved further down.
                                if (reestr.SchetAct == null)
                                {
                                    schetAct = SCHET_ACT.GetInstance(true, reestr.Apartment);
                                    schetAct.Number.Value = SCHET_ACT.GenerateNumber(reestr.DataIndex);
                                    reestr.SchetAct = schetAct;
                                }
                                else
                                {
                                    schetAct = reestr.SchetAct;
                                }

                                DateTime startDate = DateTime.Now;
                                logContext.LogInformation($"Начало проведения МЭК: {startDate}");
                                logContext.LogInformation("Выполняется вычитка фильтров");

                                // Builds the same Guid array as cgIDs in the branch above, here
                                // through Array.CreateInstance.
                                Array critGrs = Array.CreateInstance(typeof(Guid), criteriaGroup.Count);
                                for (int i = 0; i < critGrs.Length; i++) { critGrs.SetValue(((CRITERIA_GROUP)criteriaGroup[i]).CriteriaGroupID.Value, i); }

                                Query critGroupQuery = new Query("IES.CRITERIA_GROUP") { TempTableMode = true};
                                critGroupQuery.Condition = new Criterion(CRITERIA_GROUP.siaCriteriaGroupID, new ConstOperand(critGrs), CriterionOperator.IN);
                                critGroupQuery.ReturnAttributes = CRITERIA_GROUP.GetCriteriaPathCollection(true);
                                var critGroupResult = critGroupQuery.Run();
                                critGroupResult.Sort(new LexemList(new ILexem[] { CRITERIA_GROUP.siaPriority }));

                                // Loads into the SCHET the attributes the group conditions read.
                                // This must happen before resolversParse evaluates those
                                // conditions against the SCHET.
                                GetExpertisePathCollection(critGroupResult, reestr, logContext);

                                logContext.LogInformation($"Завершена вычитка всех фильтров. Затраченное время: {DateTime.Now - startDate}");

                                List<Resolver> resolvers = new List<Resolver>();

                                // The SCHET_RESULTS lookup exists only for MTR SCHETs. An
                                // MTR_SCHET_IN uses its own results; an MTR_SCHET_CORRECT uses
                                // those of its SchetMain, which the cast requires to be an
                                // MTR_SCHET_IN. For every other SCHET, results stays null.
                                SortedList<string, SCHET_RESULTS> results = null;
                                MTR_SCHET_IN inReestr = reestr as MTR_SCHET_IN;
                                if (inReestr != null)
                                {
                                    results = GetResultsBySchet(inReestr);
                                }
                                else if (reestr is MTR_SCHET_CORRECT)
                                {
                                    results = GetResultsBySchet((MTR_SCHET_IN)reestr.SchetMain);
                                }

                                // Passes null instead of a list, so this run never collects
                                // MEDICAL_EXPERTISE_FOLDER contexts.
                                resolversParse(critGroupResult, reestr, resolvers, null, logContext);

                                PathsCollection fetchPC = new GEst.Expression.PathsCollection();
                                bool expertiseResolvers = false;
                                Stopwatch sw1 = new Stopwatch();

                                if (resolvers.Count > 0)
                                {
                                    logContext.LogInformation("Выполнение запросов к базе по фильтрам:");
                                }

                                // Each resolver adds the SCHET_SLUCH attributes it will read into
                                // fetchPC. Timing is logged only for lexem criteria whose MakeCode
                                // is true, whereas ExpertiseMain also logs non-lexem criteria.
                                foreach (Resolver item in resolvers)
                                {
                                    // Set on the first pass, so it is true exactly when the
                                    // resolver list is non-empty.
                                    expertiseResolvers = true;
                                    sw1.Start();
                                    item.resolver.CollectRequiredAttributes(fetchPC, reestr);
                                    sw1.Stop();
                                    if (item.criteria is CRITERIA_ITEM_LEXEM && !((CRITERIA_ITEM_LEXEM)item.criteria).MakeCode.IsNull && ((CRITERIA_ITEM_LEXEM)item.criteria).MakeCode.Value == true)
                                    {
                                        logContext.LogInformation($"| Критерий \"{item.criteria.Description.Value} ({item.criteria.PrimaryKey})\": {sw1.Elapsed}\t");
                                    }
                                    sw1.Reset();
                                }

                                // The fixed attributes below are the ones evaluateSluchByResolvers
                                // reads itself, whatever the resolvers asked for.
                                if (expertiseResolvers)
                                {
                                    process.SetProcesStatus(10, "Подготовка случаев для проведения МЭК");
                                    fetchPC.Add(SCHET_SLUCH.siaIDCASE);
                                    fetchPC.Add(SCHET_SLUCH.siaSL_ID);
                                    fetchPC.Add(SCHET_SLUCH.siaSUMV);
                                    fetchPC.Add(SCHET_SLUCH.siaDATE_2);
                                    fetchPC.Add(SCHET_SLUCH.sichOPLATA);
                                    fetchPC.Add(SCHET_SLUCH.siaSANK_MEK);
                                    fetchPC.Add(SCHET_SLUCH.siaSUMP);
                                    fetchPC.Add(SCHET_SLUCH.siaSANK_IT);
                                    fetchPC.Add(new Path(SCHET_SLUCH.silSchetActItem, SCHET_ACT_ITEM.siaIsAddToAct));
                                    fetchPC.Add(new Path(SCHET_SLUCH.sicSchetItemLinks, SCHET_ITEM_LINK.sipExpertiseError, EXPERTISE_ERROR.sichErrorType));
                                    fetchPC.Add(new Path(SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet));
                                    reestrSluch.FetchAttributes = fetchPC;

                                    logContext.LogInformation("Выполняется вычитка данных для экспертизы случая");
                                    sw1.Start();
                                    // Loads fetchPC onto the SCHET_SLUCH already held instead of
                                    // querying the case again.
                                    reestrSluch.Fetch(false);
                                    sw1.Stop();
                                    logContext.LogInformation($"Завершена вычитка данных для экспертизы случая. Затраченное время: {sw1.Elapsed}     (1 случаев)");
                                    sw1.Reset();

                                    process.SetProcesStatus(20, "Подготовка завершена.");

                                    ConcurrentQueue<Process> processes = new ConcurrentQueue<Process>();

                                    // Counter sized for one case; evaluateSluchByResolvers calls
                                    // Complit once when it finishes.
                                    ExpertiseCounter exCounter = new ExpertiseCounter(process, 1);

                                    ConcurrentDictionary<F014_DENY_REASON, bool> f014Dict = new ConcurrentDictionary<F014_DENY_REASON, bool>();

                                    bool isMtrResultsCheck = CompanySettingsProcess.GetBoolParamValue("IsMtrResultsCheck");

                                    ConcurrentQueue<string> exceptionlist = new ConcurrentQueue<string>();
                                    string critNumberAndDescr = string.Empty;

                                    logContext.LogInformation("Выполнение фильтров в памяти:");
                                    try
                                    {
                                        // CreateNewAct is false, so an existing act item of the
                                        // case is reused. ParentProcessName is null, so no
                                        // REMEK_ITEM rows are created here, even under a ReMek
                                        // parent.
                                        var logResult =
                                        evaluateSluchByResolvers(process,
                                                                 reestrSluch,
                                                                 reestr,
                                                                 resolvers,
                                                                 critNumberAndDescr,
                                                                 processes,
                                                                 results,
                                                                 isMtrResultsCheck,
                                                                 f014Dict,
                                                                 exCounter,
                                                                 schetAct,
                                                                 token,
                                                                 false,
                                                                 null);

                                        logContext.FillDictionaryTimespan(logResult);
                                        logContext.CurrentCriteriaTimeLogger($"общее затраченное время на обработку");
                                    }
                                    catch (Exception e)
                                    {
                                        // The error is collected instead of thrown, so the
                                        // resolvers below are still disposed before the run fails.
                                        exceptionlist.Enqueue($"Критерия: {critNumberAndDescr}, Ошибка: {e}");
                                    }

                                    resolvers.ForEach(r => r.resolver.Dispose());

                                    // Any collected error aborts the run before the saves, so none
                                    // of the queued processes is executed.
                                    if (exceptionlist.Count > 0)
                                    {
                                        StringBuilder sb = new StringBuilder();
                                        foreach (var item in exceptionlist)
                                        {
                                            sb.AppendLine(item);
                                            sb.AppendLine("========>");
                                        }

                                        throw new Exception(sb.ToString());
                                    }

                                    process.SetProcesStatus(100, "Экспертиза проведена. Сохранение результатов");
                                    logContext.LogInformation("Выполняется процесс сохранения результатов экспертизы");
                                    sw1.Start();
                                    // The SCHET, with any newly attached act, is saved first. The
                                    // queued inserts and updates then run afterwards as one group.
                                    SaveProcess.Create(reestr).Run();
                                    GroupProcess.Run(processes.ToList());
                                    sw1.Stop();
                                    logContext.LogInformation($"Завершено сохранение результатов. Затраченное время: {sw1.Elapsed}");
                                    sw1.Reset();
                                }
                                else
                                {
                                    // With no resolvers, no case data is fetched and only the
                                    // SCHET is saved.
                                    logContext.LogInformation("Фильтры для проведения экспертизы не обнаружены");

                                    logContext.LogInformation("Выполняется процесс сохранения счета");
                                    sw1.Start();
                                    SaveProcess.Run(reestr);
                                    sw1.Stop();
                                    logContext.LogInformation($"Завершено сохранение счета. Затраченное время: {sw1.Elapsed}");
                                    sw1.Reset();
                                }

                                // For a ReMek parent the folder and REMEK request step runs here
                                // too, but this branch does not return its MEDICAL_REQUEST.
                                string ParentProcessName = (string)process.GetParameterValue("ParentProcessName");
                                if (ParentProcessName == "ReestrReMek" || ParentProcessName == "ReExpertiseSluch")
                                {
                                    RepeatMekLogic(reestr, process, sw1);
                                }

                                // Both calls work on ids after the saves above: act items are
                                // linked to the act, then the SCHET is recalculated.
                                SchetReestrProcess.SchetActItemAddRun(reestr.SchetID.Value, reestr.SchetAct.SchetActID.Value);
                                logContext.LogInformation($"Выполняется перерасчет счета");
                                sw1.Start();
                                SchetRecalcProcess.Run(reestr.SchetID.Value, process.Name);
                                sw1.Stop();
                                logContext.LogInformation($"Завершен перерасчет счета. Затраченное время: {sw1.Elapsed}");
                                sw1.Reset();
                                logContext.LogInformation($"Проведение МЭК завершено: {DateTime.Now}  ({DateTime.Now - startDate}) \r\n");

                                // The output is the act as GetTheSame returns it.
                                processOutput[process] = schetAct.GetTheSame<SCHET_ACT>();
                            }

                            return;
                        }
                        catch (Exception ex)
                        {
                            string messageError = "Ошибка при проведении экспертизы";
                            logContext.LogError(ex, messageError);
                            throw new Exception(messageError, ex);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Keys join IDCASE of the accomplished case and SL_ID with an underscore. For example,
        /// IDCASE 15 and SL_ID 2 give "15_2", the same key GetResult builds. Two results with the
        /// same pair make SortedList.Add throw ArgumentException.
        /// </summary>
        private SortedList<string, SCHET_RESULTS> GetResultsBySchet(MTR_SCHET_IN schet)
        {
            SortedList<string, SCHET_RESULTS> results = new SortedList<string, SCHET_RESULTS>(schet.SchetResultss.Count);
            foreach (SCHET_RESULTS res in schet.SchetResultss)
            {
                results.Add(res.SchetSluchMain.SchetSluchAccomplished.IDCASE.Value + "_" + res.SchetSluchMain.SL_ID.Value, res);
            }
            return results;
        }

        /// <summary>
        /// Builds one page: cases of the SCHET ordered by SchetSluchID, skipping offset rows and
        /// returning at most MaxSluchs. The fixed order keeps pages from overlapping or leaving
        /// gaps. For example, 700 cases with a page of 300 give offsets 0, 300 and 600, holding
        /// 300, 300 and 100 rows. Throws at once if the token is already cancelled.
        /// </summary>
        private Query sluchOffsetQuery(PathsCollection pc, SCHET reestr, int MaxSluchs, int offset, CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            var query = new Query("IES.SCHET_SLUCH");
            query.ReturnAttributes = pc;
            query.Condition = new Criterion(new Path(SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet), new ConstOperand(reestr.PrimaryKey));
            query.OrderBy = new LexemList(new Path(SCHET_SLUCH.siaSchetSluchID));
            query.TempTableMode = true;
            query.IsolationLevel = isolationLevel;
            query.Offset = offset;
            query.Top = MaxSluchs;
            return query;
        }

        /// <summary>
        /// Runs one page query and writes each returned SCHET_SLUCH to the channel, checking the
        /// token before every write, and returns the time spent. WriteAsync waits while the bounded
        /// channel is full.
        /// </summary>
        private async Task<TimeSpan> sluchQueryRun(Query query, Channel<SCHET_SLUCH> ch, CancellationToken token)
        {
            Stopwatch swNew = Stopwatch.StartNew();
            token.ThrowIfCancellationRequested();
            var qResult = query.Run(true);
            foreach (SCHET_SLUCH sluch in qResult)
            {
                token.ThrowIfCancellationRequested();
                await ch.Writer.WriteAsync(sluch, token);
            }
            swNew.Stop();
            return swNew.Elapsed;
        }

        /// <summary>
        /// Compares resolvers by expertise type; resolvers of the medical expertise type are placed last.
        /// </summary>
        /// <param name="r1">The r1.</param>
        /// <param name="r2">The r2.</param>
        /// <returns></returns>
        private static int compareResolver(Resolver r1, Resolver r2)
        {
            // Exo is ranked as 99, so it sorts after any type below 99. For example, Exo against
            // type 3 gives 99.CompareTo(3) = 1, placing Exo later; type 3 against Exo gives -1.
            // Two non-Exo types compare by value, so 2 comes before 5.
            if (r1.type == (int)ExpertiseType.Exo)
            {
                if (r2.type == (int)ExpertiseType.Exo)
                {
                    return 0;
                }
                else
                {
                    return 99.CompareTo(r2.type);
                }
            }
            else if (r2.type == (int)ExpertiseType.Exo)
            {
                return r1.type.CompareTo(99);
            }
            else
            {
                return r1.type.CompareTo(r2.type);
            }
        }

        /// <summary>
        /// Finds the SCHET_RESULTS for a case by the same IDCASE_SL_ID key GetResultsBySchet
        /// builds. A missing key is logged with the number of results and thrown, so callers never
        /// receive null.
        /// </summary>
        private SCHET_RESULTS GetResult(SCHET_SLUCH sluch, SortedList<string, SCHET_RESULTS> results, ObjectLogContext logContext)
        {
            SCHET_RESULTS sr;
            string ic = sluch.SchetSluchAccomplished.IDCASE.Value + "_" + sluch.SL_ID.Value;
            if (!results.TryGetValue(ic, out sr))
            {
                string errorLog = $"Не найдена соответствующая запись SCHET_RESULTS ({results.Count}). IDCASE-SL_ID:{ic}";
                logContext.LogError(errorLog);
                throw new Exception(errorLog);
            }
            return sr;
        }

        private string GetFileNameWithPath(string fileName)
        {
            // Resolves a file name next to the executing assembly; used for the reference
            // assemblies of compiled criteria.
            return System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), fileName);
        }

        /// <summary>
        /// Collects into one PathsCollection the attributes every group condition needs. It adds
        /// fixed SCHET attributes and, for MTR SCHETs, the SCHET_RESULTS paths, then fetches the
        /// SCHET with them. A failing group is logged and its exception rethrown, which ends the
        /// run.
        /// </summary>
        private void GetExpertisePathCollection(QueryResult qr, SCHET reestr, ObjectLogContext logContext)
        {
            PathsCollection fetchPC = new PathsCollection();

            foreach (var item in qr)
            {
                CRITERIA_GROUP cg = (CRITERIA_GROUP)item;
                try
                {
                    // Groups without a compiled condition add nothing here; resolversParse treats
                    // them as always applying.
                    if (cg.CompiledCondition != null)
                    { CollectRequiredAttributes(cg.CompiledCondition, fetchPC); }

                }
                catch (Exception ex)
                {
                    var error = "Ошибка вычитки всех фильтров " + cg.Name.Value;
                    logContext.LogError(error);
                    TraceWrapper.WriteLine(error, ExpertiseName, RaldaVia.Common.Logging.LogLevel.Error);
                    throw ex;
                }
            }

            // Fixed SCHET attributes read later: the act number, ReceivedDate for the criteria
            // date windows, and NSCHET and CODE for the log search text.
            fetchPC.Add(new Path(SCHET.silSchetAct, SCHET_ACT.siaNumber));
            fetchPC.Add(new Path(SCHET.siaReceivedDate));
            fetchPC.Add(new Path(SCHET.siaNSCHET));
            fetchPC.Add(new Path(SCHET.siaCODE));

            //Путь вычитки для счёта типа МТР
            if (reestr is MTR_SCHET_IN || reestr is MTR_SCHET_CORRECT)
            {
                // An MTR_SCHET_IN reaches its SCHET_RESULTS directly through the StepAs cast,
                // while a correction goes through SchetMain. The paths bring each result's main
                // case with its SL_ID and IDCASE, which the results lookup keys on.
                if (reestr is MTR_SCHET_IN)
                {
                    fetchPC.Add(new Path(
                        new StepAs("IES.MTR_SCHET_IN"),
                        MTR_SCHET_IN.sicSchetResultss,
                        Step.All)
                    );
                    fetchPC.Add(new Path(
                        new StepAs("IES.MTR_SCHET_IN"),
                        MTR_SCHET_IN.sicSchetResultss,
                        SCHET_RESULTS.sipSchetSluchMain,
                        SCHET_SLUCH.siaSL_ID)
                    );
                    fetchPC.Add(new Path(
                        new StepAs("IES.MTR_SCHET_IN"),
                        MTR_SCHET_IN.sicSchetResultss,
                        SCHET_RESULTS.sipSchetSluchMain,
                        SCHET_SLUCH.siaIDCASE)
                    );
                }
                else
                {
                    fetchPC.Add(new Path(
                        SCHET.sipSchetMain,
                        new StepAs("IES.MTR_SCHET_IN"),
                        MTR_SCHET_IN.sicSchetResultss,
                        Step.All)
                    );
                    fetchPC.Add(new Path(
                        SCHET.sipSchetMain,
                        new StepAs("IES.MTR_SCHET_IN"),
                        MTR_SCHET_IN.sicSchetResultss,
                        SCHET_RESULTS.sipSchetSluchMain,
                        SCHET_SLUCH.siaSL_ID)
                    );
                    fetchPC.Add(new Path(
                        SCHET.sipSchetMain,
                        new StepAs("IES.MTR_SCHET_IN"),
                        MTR_SCHET_IN.sicSchetResultss,
                        SCHET_RESULTS.sipSchetSluchMain,
                        SCHET_SLUCH.siaIDCASE)
                    );
                }
            }

            // расширяем вычитку счета по зеркальному пути, fetchPC которые указываются в запросе на проведение МЭК
            reestr.FetchAttributes = fetchPC;
            // Fetches under the shared isolation level. The penalty step in ExpertiseMain uses the
            // same call shape again.
            reestr.Fetch(true, true, isolationLevel);
        }

        /// <summary>
        /// Runs the whole-SCHET check for the given case ids and groups. It builds resolvers,
        /// chooses or creates the act, streams the cases through the resolvers in parallel and
        /// saves. Then it runs penalties, folders, ReMek requests and recalculation in that order,
        /// and sets the act or a MEDICAL_REQUEST as output.
        /// </summary>
        private void ExpertiseMain(SCHET reestr, List<Guid> sluchGuids, QueryResult criteriasQueryResult,
                                   DateTime startDate, Process process, ProcessOutput processOutput, string reCreateAct)
        {
            // With no cases, nothing is fetched or saved and no output is set.
            if (sluchGuids.Count == 0)
            {
                return;
            }

            LogObject parentLogObj = new LogObject(reestr.DataName, reestr.PrimaryKey);

            using (IXRARIX.Server.Holders.Logging.MedicalExpertiseLogContext logContext = _expertiseLogHolderInfo.Get<IXRARIX.Server.Holders.Logging.ExpertiseLogHolder>().GetContext<MedicalExpertiseLogContext>(process, parentLogObj))
            {
                using (ProcessTokenProvider tokenProvider = new ProcessTokenProvider(process))
                {
                    var token = tokenProvider.Token;
                    string ParentProcessName = (string)process.GetParameterValue("ParentProcessName");
                    
                    // Must come before resolversParse, because group conditions are evaluated
                    // against the SCHET's fetched attributes.
                    GetExpertisePathCollection(criteriasQueryResult, reestr, logContext);
                    // Search text is NSCHET and CODE joined by " - ".
                    logContext.SetSearchInfo(reestr.NSCHET.Value + " - " +reestr.CODE.Value);

                    token.ThrowIfCancellationRequested();
                    
                    // Filled by resolversParse with the distinct IDVID values of Exo groups; a
                    // non-empty list triggers the folder step further down.
                    List<string> MedicalExpertiseOsn = new List<string>();
                    List<Resolver> resolvers = new List<Resolver>();

                    SortedList<string, SCHET_RESULTS> results = null;
                    MTR_SCHET_IN inReestr = reestr as MTR_SCHET_IN;
                    if (inReestr != null)
                    {
                        results = GetResultsBySchet(inReestr);
                    }
                    else if (reestr is MTR_SCHET_CORRECT)
                    {
                        results = GetResultsBySchet((MTR_SCHET_IN)reestr.SchetMain);
                    }

                    resolversParse(criteriasQueryResult, reestr, resolvers, MedicalExpertiseOsn, logContext);

                    token.ThrowIfCancellationRequested();

                    int sluchExpertiseCount = 0;
                    int maxParallelExpertiseTasks = 0;

                    // Missing or non-numeric settings leave 0. A page size below 25 becomes 300,
                    // and a task count below 1 becomes 8. For example, SLUCH_EXPERTISE_COUNT = 10
                    // gives 300, while 500 stays 500.
                    int.TryParse(ConfigurationManager.AppSettings["SLUCH_EXPERTISE_COUNT"], out sluchExpertiseCount);
                    int.TryParse(ConfigurationManager.AppSettings["EXPERTISE_TASKS_COUNT"], out maxParallelExpertiseTasks);

                    sluchExpertiseCount = sluchExpertiseCount < 25 ? 300 : sluchExpertiseCount;
                    maxParallelExpertiseTasks = maxParallelExpertiseTasks < 1 ? 8 : maxParallelExpertiseTasks;

                    // When the SCHET already has an act, its number is reused; otherwise a new
                    // number is generated from DataIndex. A re-created act therefore keeps the old
                    // act's number.
                    int nextActNumber = reestr.SchetAct == null ? SCHET_ACT.GenerateNumber(reestr.DataIndex) : reestr.SchetAct.Number.Value;

                    SCHET_ACT schetAct = null;
                    // An existing act is kept for ReMek parents, or when reCreateAct is not
                    // "true". In every other case a new act is created and attached. For example,
                    // an existing act with reCreateAct "TRUE" and no ReMek parent is replaced by a
                    // new act with the same number.
                    bool CreateNewAct = reCreateAct != null && reCreateAct.Equals("true", StringComparison.InvariantCultureIgnoreCase);
                    bool isAccidentExpertise = ParentProcessName == "ReestrReMek" || ParentProcessName == "ReExpertiseSluch";
                    if (reestr.SchetAct != null && (isAccidentExpertise || !CreateNewAct))
                    {
                        schetAct = reestr.SchetAct;
                    }
                    else
                    {
                        schetAct = SCHET_ACT.GetInstance(true, reestr.Apartment);
                        schetAct.Number.Value = nextActNumber;
                        reestr.SchetAct = schetAct;
                    }


                    PathsCollection fetchPC = new GEst.Expression.PathsCollection();
                    Stopwatch sw1 = new Stopwatch();

                    if (resolvers.Count > 0)
                    {
                        logContext.LogInformation("Выполнение запросов к базе по фильтрам:");
                    }

                    foreach (Resolver item in resolvers)
                    {
                        // Fetch time is logged for non-lexem criteria and for lexem criteria whose
                        // MakeCode is true.
                        CRITERIA_ITEM_LEXEM cil = item.criteria as CRITERIA_ITEM_LEXEM;
                        bool logFetchTime = false;
                        if (cil == null || (!cil.MakeCode.IsNull && cil.MakeCode.Value == true))
                        {
                            logFetchTime = true;
                        }
                        sw1.Start();
                        // Each resolver adds to fetchPC the SCHET_SLUCH attributes it reads, so
                        // the page queries return everything evaluation needs in one pass.
                        item.resolver.CollectRequiredAttributes(fetchPC, reestr);
                        sw1.Stop();
                        if (logFetchTime)
                        {
                            logContext.LogInformation($"| Критерий \"{item.criteria.Description.Value} ({item.criteria.PrimaryKey})\": {sw1.Elapsed}\t");
                        }
                        sw1.Reset();
                    }

                    process.SetProcesStatus(10, "Подготовка случаев для проведения МЭК");

                    // Collects each F014_DENY_REASON met on an Mtr match. Only its keys are read,
                    // so it serves as a concurrent set.
                    var f014Dict = new ConcurrentDictionary<F014_DENY_REASON, bool>();

                    if (resolvers.Count > 0)
                    {
                        // Attributes that evaluateSluchByResolvers and the act logic read
                        // directly, added whatever the resolvers asked for.
                        fetchPC.Add(SCHET_SLUCH.siaIDCASE);
                        fetchPC.Add(SCHET_SLUCH.siaSL_ID);
                        fetchPC.Add(SCHET_SLUCH.siaSUMV);
                        fetchPC.Add(SCHET_SLUCH.siaDATE_2);
                        fetchPC.Add(SCHET_SLUCH.sichOPLATA);
                        fetchPC.Add(SCHET_SLUCH.siaSANK_MEK);
                        fetchPC.Add(SCHET_SLUCH.siaSUMP);
                        fetchPC.Add(SCHET_SLUCH.siaSANK_IT);
                        fetchPC.Add(new Path(SCHET_SLUCH.silSchetActItem, SCHET_ACT_ITEM.siaIsAddToAct));
                        fetchPC.Add(new Path(SCHET_SLUCH.sicSchetItemLinks, SCHET_ITEM_LINK.sipExpertiseError, EXPERTISE_ERROR.sichErrorType));
                        fetchPC.Add(new Path(SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet));

                        ConcurrentQueue<Process> processes = new ConcurrentQueue<Process>();

                        // Errors from both the producer and the consumer loops land here; any
                        // entry aborts the run before saving.
                        ConcurrentQueue<Query> sluchQuerys = new ConcurrentQueue<Query>();
                        ConcurrentQueue<string> exceptionlist = new ConcurrentQueue<string>();

                        bool isMtrResultsCheck = CompanySettingsProcess.GetBoolParamValue("IsMtrResultsCheck");

                        // Progress counter sized to the number of case ids; each evaluated case
                        // calls Complit once.
                        ExpertiseCounter exCounter = new ExpertiseCounter(process, sluchGuids.Count);

                        // Capacity equals the number of case ids read in Prepare, so the producer
                        // can write a whole SCHET's cases without waiting for the consumer.
                        var sluchCollection = Channel.CreateBounded<SCHET_SLUCH>(sluchGuids.Count);

                        // One page query per sluchExpertiseCount ids. For example, 650 ids with a
                        // page of 300 give offsets 0, 300 and 600.
                        for (int i = 0; i < sluchGuids.Count; i += sluchExpertiseCount)
                        {
                            sluchQuerys.Enqueue(sluchOffsetQuery(fetchPC, reestr, sluchExpertiseCount, i, token));
                        }

                        // Producer: runs the page queries in parallel, up to
                        // maxParallelExpertiseTasks at a time. It completes the channel writer in
                        // finally, so the consumer sees the end of data even when a query fails.
                        Task.Run(() =>
                        {
                            Stopwatch swQueries = Stopwatch.StartNew();
                            try
                            {
                                int iteration = 0;
                                Parallel.ForEach(sluchQuerys,
                                                 new ParallelOptions
                                                 {
                                                     CancellationToken = token,
                                                     TaskScheduler = null,
                                                     MaxDegreeOfParallelism = maxParallelExpertiseTasks
                                                 },
                                                 async (query, state) =>
                                                 {
                                                     try
                                                     {
                                                         // Interlocked keeps iteration numbers unique across
                                                         // parallel page queries; they only label log lines.
                                                         int currentIteration = Interlocked.Increment(ref iteration);
                                                         logContext.LogDebug($"Итерация({currentIteration}): Выполняется запрос к базе данных");
                                                         var timeRun = await sluchQueryRun(query, sluchCollection, token);
                                                         logContext.LogDebug($"Итерация({currentIteration}): Запрос к БД выполнен. Затраченное время: {timeRun}");
                                                     }
                                                     catch (Exception e)
                                                     {
                                                         // Failures after cancellation are not recorded, and
                                                         // any failure stops further page iterations.
                                                         if (!token.IsCancellationRequested)
                                                         {
                                                             var error = $"Вычитка данных по случаям, Ошибка: {e}";
                                                             logContext.LogError(error);
                                                             exceptionlist.Enqueue(error);
                                                         }
                                                         state.Stop();
                                                     }
                                                 });
                            }
                            finally
                            {
                                swQueries.Stop();
                                logContext.LogDebug($"Общее затраченое время на запросы к бд: {swQueries.Elapsed}");
                                swQueries.Reset();
                                sluchCollection.Writer.Complete();
                            }
                        }, token);

                        logContext.LogInformation("Выполнение фильтров в памяти:");
                        Stopwatch sw = Stopwatch.StartNew();
                        try
                        {
                            // Consumer: one iteration per case id. Each takes the next SCHET_SLUCH
                            // from the channel in whatever order the pages arrive, so iteration i
                            // is not tied to any particular case.
                            Parallel.For(0, sluchGuids.Count,
                                         new ParallelOptions
                                         {
                                             CancellationToken = token,
                                             TaskScheduler = null,
                                             MaxDegreeOfParallelism = maxParallelExpertiseTasks
                                         },
                                         (i, state) =>
                                         {
                                             string critNumberAndDescr = string.Empty;
                                             try
                                             {
                                                 token.ThrowIfCancellationRequested();
                                                 // Blocks this worker until a case is available. If
                                                 // the writer completes before enough cases were
                                                 // written, ReadAsync throws ChannelClosedException,
                                                 // which the catch records as an error.
                                                 var sluch = sluchCollection.Reader.ReadAsync(token).AsTask().Result;

                                                 logContext.LogTrace($"Итерация ({i}): Выполняется обработка фильтров на случае {sluch.PrimaryKey}, счет: {sluch.SchetZap.PrimaryKey}");

                                                 var logResult =
                                                 evaluateSluchByResolvers(process,
                                                                          sluch,
                                                                          reestr,
                                                                          resolvers,
                                                                          critNumberAndDescr,
                                                                          processes,
                                                                          results,
                                                                          isMtrResultsCheck,
                                                                          f014Dict,
                                                                          exCounter,
                                                                          schetAct,
                                                                          token,
                                                                          CreateNewAct,
                                                                          ParentProcessName);

                                                 logContext.FillDictionaryTimespan(logResult);

                                                 // Logs accumulated criteria timings every
                                                 // sluchExpertiseCount iterations; with a page of 300
                                                 // that is at i = 300, 600 and so on, and i = 0 is
                                                 // skipped.
                                                 if (i != 0 && i % sluchExpertiseCount == 0) { logContext.CurrentCriteriaTimeLogger($"время, затраченное на обработку {sluchExpertiseCount} случаев, из {i}:"); }

                                                 logContext.LogTrace($"Итерация ({i}): Выполнена обработка фильтров на случае {sluch.PrimaryKey}, счет: {sluch.SchetZap.PrimaryKey}");

                                             }
                                             catch (Exception e)
                                             {
                                                 // As in the producer, errors raised after
                                                 // cancellation are dropped, and any error stops the
                                                 // loop.
                                                 if (!token.IsCancellationRequested)
                                                 {
                                                     var error = $"Критерия: {critNumberAndDescr}, Ошибка: {e}";
                                                     logContext.LogError(error);
                                                     exceptionlist.Enqueue(error);
                                                 }
                                                 state.Stop();
                                             }
                                         });
                        }
                        finally
                        {
                            sw.Stop();
                            logContext.LogDebug($"Общее затраченое время на обработку фильтров: {sw.Elapsed}");
                            sw1.Reset();
                        }

                        logContext.TotalTimeLogger();

                        // Resolvers are disposed once both loops are done, before errors are
                        // reported.
                        resolvers.ForEach(r => r.resolver.Dispose());

                        // Joins every collected message, separated by marker lines, into one
                        // exception thrown before any save, so none of the queued processes run.
                        if (exceptionlist.Count > 0)
                        {
                            StringBuilder sb = new StringBuilder();
                            foreach (var item in exceptionlist)
                            {
                                sb.AppendLine(item);
                                sb.AppendLine("========>");
                            }
                            throw new Exception(sb.ToString());
                        }

                        process.SetProcesStatus(85, "Экспертиза проведена. Сохранение результатов");

                        token.ThrowIfCancellationRequested();
                        logContext.LogInformation("Выполняется процесс сохранения результатов экспертизы");
                        sw1.Start();
                        // Saves the SCHET and its act first, then runs all queued inserts and
                        // updates from the evaluation as one group.
                        SaveProcess.Create(reestr).Run();
                        GroupProcess.Run(processes.ToList());
                        sw1.Stop();
                        logContext.LogInformation($"Завершено сохранение результатов. Затраченное время: {sw1.Elapsed}");
                        sw1.Reset();
                    }
                    else
                    {
                        token.ThrowIfCancellationRequested();
                        logContext.LogInformation("Фильтры для проведения экспертизы не обнаружены");

                        logContext.LogInformation("Выполняется процесс сохранения счета");
                        sw1.Start();
                        // With no resolvers, no case is read and only the SCHET is saved.
                        SaveProcess.Run(reestr);
                        sw1.Stop();
                        logContext.LogInformation($"Завершено сохранение счета. Затраченное время: {sw1.Elapsed}");
                        sw1.Reset();
                    }

                    // Penalty step, run only when some Mtr match hit an error carrying an
                    // F014_DENY_REASON.
                    if (f014Dict.Count > 0)
                    {
                        logContext.LogInformation("Выполняется расчёт штрафов.");
                        sw1.Start();

                        process.SetProcesStatus(85, "Расчёт штрафов");

                        PathsCollection pc = new PathsCollection();
                        // pcFetch is the part of pc under the path act, act items, accomplished
                        // case. The attributes the deny lexems need are therefore gathered
                        // relative to that case and fetched through pc.
                        PathsCollection pcFetch = pc.GetCollection(
                            new Path(SCHET.silSchetAct,
                                     SCHET_ACT.sicSchetActItems,
                                     SCHET_ACT_ITEM.sipSchetSluchAccomplished)
                        );

                        foreach (F014_DENY_REASON dr in f014Dict.Keys)
                        {
                            foreach (F014_DENY_TYPE dt in dr.DenyTypes)
                            {
                                List<UserQueryOperand> uqos = new List<UserQueryOperand>();
                                // A calc-sum lexem containing a UserQueryOperand is rejected with
                                // a ClientInformationException before anything is fetched or
                                // changed.
                                UserQueryOperand.CollectUserQueryOperands(dt.CalcSumLexem.CompiledCondition, uqos);

                                if (uqos.Count > 0)
                                {
                                    var error = $"Вид удержания с идентификатором {dt.DenyTypeID.Value} не может содержать User Query Operand";
                                    logContext.LogError(error);
                                    throw new ClientInformationException(error, "Проведение МЭК");
                                }

                                // Both the deny condition and the sum lexem are evaluated against
                                // the accomplished case in the loop below, so their attributes go
                                // under that path.
                                RaldaVia.Common.Utilities.CollectRequiredAttributes(dt.DenyLexem.CompiledCondition, pcFetch);
                                RaldaVia.Common.Utilities.CollectRequiredAttributes(dt.CalcSumLexem.CompiledCondition, pcFetch);
                            }
                        }

                        // Replaces any earlier fetch list with the paths the penalty loop reads,
                        // plus pc from above, and then refetches the SCHET.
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
                        reestr.FetchAttributes.Add(pc);
                        reestr.Fetch(true, true, isolationLevel);

                        // BLANK_PROCESS serves only as a container here. Each changed act item
                        // adds a KernelUpdateProcess to it, and all of them run together after the
                        // loop.
                        Process f014Processes = new Process("BLANK_PROCESS");
                        foreach (SCHET_ACT_ITEM schetActItem in reestr.SchetAct.SchetActItems)
                        {
                            // Only act items of type Mtr are priced; all others are left
                            // unchanged.
                            if (!schetActItem.ExpertiseType.IsNull && schetActItem.ExpertiseType.Value == (int)ExpertiseType.Mtr)
                            {
                                bool isUpdate = false;
                                foreach (ACT_ITEM_ERROR actItemError in schetActItem.ActItemErrors)
                                {
                                    if (actItemError.ExpertiseError.F014DenyReason != null)
                                    {
                                        foreach (F014_DENY_TYPE dt in actItemError.ExpertiseError.F014DenyReason.DenyTypes)
                                        {
                                            // A reason without K_SH is skipped. A deny type
                                            // applies when DATE_Z_2 of the accomplished case lies
                                            // within its DateBegin and DateEnd window (open-ended
                                            // when DateEnd is null), its DenyLexem evaluates true,
                                            // and DenyForm is 4.
                                            if (!actItemError.ExpertiseError.F014DenyReason.K_SH.IsNull)
                                            {
                                                if (dt.DateBegin.Value <= schetActItem.SchetSluchAccomplished.DATE_Z_2.Value && (dt.DateEnd.IsNull || (dt.DateEnd.Value >= schetActItem.SchetSluchAccomplished.DATE_Z_2.Value)))
                                                {
                                                    if (dt.DenyLexem.CompiledCondition != null && (bool)dt.DenyLexem.CompiledCondition.Evaluate(schetActItem.SchetSluchAccomplished) && dt.DenyForm.Value == 4)
                                                    {
                                                        // For example, a computed sum of 1000 with K_SH 0.3
                                                        // gives FineSum 300. With SUMV 5000 and K_NO 0.5,
                                                        // RetentionSum becomes 2500. RetentionSum is set
                                                        // only when K_NO is above zero.
                                                        decimal calcSum = ExpertiseHelper.DenyTypeSumCalculate(schetActItem.SchetSluchAccomplished, dt, schetActItem.SchetSluchAccomplished.DATE_Z_2.Value);
                                                        calcSum *= actItemError.ExpertiseError.F014DenyReason.K_SH.Value;
                                                        schetActItem.FineSum.Value = calcSum;

                                                        if (!actItemError.ExpertiseError.F014DenyReason.K_NO.IsNull && actItemError.ExpertiseError.F014DenyReason.K_NO.Value > 0m)
                                                        {
                                                            decimal retSum = schetActItem.SchetSluchAccomplished.SUMV.Value * actItemError.ExpertiseError.F014DenyReason.K_NO.Value;
                                                            schetActItem.RetentionSum.Value = retSum;
                                                        }
                                                        f014Processes.Add(KernelUpdateProcess.Create(schetActItem));
                                                        isUpdate = true;
                                                        // Only the first matching deny type of the first
                                                        // matching error is applied; isUpdate then ends the
                                                        // error loop for this act item.
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                        if (isUpdate)
                                        {
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        f014Processes.Run();
                        process.SetProcesStatus(90, "Расчёт штрафов завершён. Сохранение результатов");
                        sw1.Stop();
                        logContext.LogInformation($"Завершен расчёт штрафов. Затраченное время: {sw1.Elapsed}");
                        sw1.Reset();
                    }

                    //проверка есть ли папки по определенному виду экспертизы, если нету создать заново 
                    if (MedicalExpertiseOsn.Count > 0)
                    {
                        // Folder step, run when resolversParse found Exo groups with an IDVID.
                        // Active folders are read once with caching. Each IDVID without a folder
                        // whose caption contains it in parentheses gets a new folder.
                        process.SetProcesStatus(90, "Проверка папок медэкспертизы");
                        logContext.LogInformation("Выполняется проверка папок медэкспертизы");
                        sw1.Start();
                        Process blankProcess = new Process("BLANK_PROCESS");

                        Query qx = new Query("IES.MEDICAL_EXPERTISE_FOLDER");
                        qx.Cacheable = true;
                        qx.ReturnAttributes = new PathsCollection(Step.All);
                        qx.Condition = new Criterion(MEDICAL_EXPERTISE_FOLDER.siaIsActive, new ConstOperand(true));
                        var qxQr = qx.Run();

                        foreach (var folderConxt in MedicalExpertiseOsn)
                        {
                            bool isExist = false;
                            foreach (MEDICAL_EXPERTISE_FOLDER item in qxQr)
                            {
                                // A folder counts as present when its caption contains the
                                // control-type code in parentheses, as given to new folders below.
                                if (item.Caption.Value.Contains("(" + folderConxt + ")"))
                                {
                                    isExist = true;
                                    break;
                                }
                            }
                            if (!isExist)
                            {
                                logContext.LogInformation("Выполняется создание недостающей папки по виду экспертизы (" + folderConxt + ")");
                                // The new folder gets Code 9, type 0, Context set to the IDVID,
                                // and a SchetFilter holding the XML of a SchetType = Temp
                                // criterion. Its caption carries "(IDVID)", so the check above
                                // finds it on the next run.
                                MEDICAL_EXPERTISE_FOLDER newFolder = (MEDICAL_EXPERTISE_FOLDER)BaseObject.GetInstance("IES.MEDICAL_EXPERTISE_FOLDER", true);
                                newFolder.Code.Value = 9;
                                newFolder.Caption.Value = "Отбор по виду экспертизы (" + folderConxt + ")";
                                newFolder.IsExpertiseCriteriaEnableDefault.Value = false;
                                newFolder.SchetType.Value = 0;
                                newFolder.FolderType.Value = 0;//папка 0 -Отборы, 1- Избранные, 2- Отчеты
                                newFolder.Context.Value = folderConxt;
                                newFolder.ReportPrefix.Value = "Hospital";

                                Criterion crit = new Criterion();
                                crit.Type = CriterionOperator.Eq;
                                crit.Exp1 = new Path(new StepString("SchetType"));
                                crit.Exp2 = new ChoiceOperand((int)SchetType.Temp, "IES.SCHET", "SchetType");
                                newFolder.SchetFilter.Value = crit.Xml;

                                blankProcess.Add(KernelInsertProcess.Create(newFolder));
                            }
                        }

                        process.SetProcesStatus(91, "Проверка папок медэкспертизы. Создание недостающих");
                        // All missing folders are inserted in one run; when none is missing, the
                        // container runs empty.
                        blankProcess.Run();
                        sw1.Stop();
                        logContext.LogInformation($"Выполнена проверка папок медэкспертизы. Затраченное время:{sw1.Elapsed}");
                        sw1.Reset();

                        logContext.LogInformation("Выполняется создание отборов счета");
                        sw1.Start();

                        process.SetProcesStatus(91, "Создаём отборы по отобранным случаям");

                        Hashtable signParamValue = new Hashtable();
                        // The parameter name is lower-cased to "schetid", and the SCHET id is the
                        // stored procedure's only argument.
                        signParamValue.Add("SchetID".ToLower(), reestr.SchetID.Value);

                        ExecStoredProcedureProcess.Run("sp_GenerateMedicalExpertiseByMEK", signParamValue);

                        process.SetProcesStatus(98, "Создание отборов завершено");
                        sw1.Stop();
                        logContext.LogInformation($"Завершено создание отборов счета. Затраченное время: {sw1.Elapsed}");
                        sw1.Reset();
                    }

                    MEDICAL_REQUEST medReqResult = null;
                    // For ReMek parents the folder and request step runs, and its MEDICAL_REQUEST
                    // becomes the output below.
                    if (isAccidentExpertise)
                    {
                        medReqResult = RepeatMekLogic(reestr, process, sw1);
                    }

                    logContext.LogInformation("Выполняется перерасчет счета");
                    // Runs after the saves and the penalty step: links act items to the act by id,
                    // then recalculates the SCHET.
                    SchetReestrProcess.SchetActItemAddRun(reestr.SchetID.Value, reestr.SchetAct.SchetActID.Value);
                    sw1.Start();
                    SchetRecalcProcess.Run(reestr.SchetID.Value, "ExpertiseProcessHandler");
                    sw1.Stop();
                    logContext.LogInformation($"Завершен перерасчет счета. Затраченное время: {sw1.Elapsed}");
                    sw1.Reset();
                    logContext.LogInformation($"Проведение МЭК завершено: {DateTime.Now}  ({DateTime.Now - startDate}) \r\n");

                    // The output is the MEDICAL_REQUEST when a ReMek run created one, otherwise
                    // the act.
                    if (isAccidentExpertise && medReqResult != null)
                    {
                        processOutput[process] = medReqResult.GetTheSame<MEDICAL_REQUEST>();
                    }
                    else
                    {
                        processOutput[process] = schetAct.GetTheSame<SCHET_ACT>();
                    }
                }
            }
        }

        /// <summary>
        /// Ensures an active MEDICAL_EXPERTISE_FOLDER for ReMek exists, creating one with Code 10
        /// when its caption is not found. It then runs sp_GenerateMedicalExpertiseByREMEK for the
        /// SCHET and returns the MEDICAL_REQUEST whose id the procedure reports, or null. sw1 is
        /// the caller's stopwatch and is reset before returning.
        /// </summary>
        private MEDICAL_REQUEST RepeatMekLogic(SCHET reestr, Process process, Stopwatch sw1)
        {
            LogObject parentLogObj = new LogObject(reestr.DataName, reestr.PrimaryKey);

            using (IXRARIX.Server.Holders.Logging.MedicalExpertiseLogContext logContext = _expertiseLogHolderInfo.Get<IXRARIX.Server.Holders.Logging.ExpertiseLogHolder>().GetContext<MedicalExpertiseLogContext>(process, parentLogObj))
            {
                //проверка есть ли папки по повторному МЭК, если нету создать заново 
                process.SetProcesStatus(90, "Проверка папок медэкспертизы");
                logContext.LogInformation("Выполняется проверка папок медэкспертизы");
                sw1.Start();
                Process blankProcess = new Process("BLANK_PROCESS");

                Query qx = new Query("IES.MEDICAL_EXPERTISE_FOLDER");
                qx.Cacheable = true;
                qx.ReturnAttributes = new PathsCollection(Step.All);
                qx.Condition = new Criterion(MEDICAL_EXPERTISE_FOLDER.siaIsActive, new ConstOperand(true));
                var qxQr = qx.Run();

                bool isExist = false;
                foreach (MEDICAL_EXPERTISE_FOLDER item in qxQr)
                {
                    // The caption checked here is the same text given to the new folder below, so
                    // one created folder satisfies later runs.
                    if (item.Caption.Value.Contains("Отоборы по повторному МЭК"))
                    {
                        isExist = true;
                        break;
                    }
                }
                if (!isExist)
                {
                    logContext.LogInformation("Выполняется создание недостающей папки по повторному МЭК");
                    MEDICAL_EXPERTISE_FOLDER newFolder = (MEDICAL_EXPERTISE_FOLDER)BaseObject.GetInstance("IES.MEDICAL_EXPERTISE_FOLDER", true);
                    newFolder.Code.Value = 10;
                    newFolder.Caption.Value = "Отоборы по повторному МЭК";
                    newFolder.IsExpertiseCriteriaEnableDefault.Value = false;
                    newFolder.SchetType.Value = 0;
                    newFolder.FolderType.Value = 0;
                    newFolder.Context.Value = "Отоборы по повторному МЭК";
                    newFolder.ReportPrefix.Value = "Hospital";
                    blankProcess.Add(KernelInsertProcess.Create(newFolder));
                }

                process.SetProcesStatus(91, "Проверка папок медэкспертизы. Создание недостающих");
                blankProcess.Run();
                sw1.Stop();
                logContext.LogInformation($"Выполнена проверка папок медэкспертизы: {sw1.Elapsed}");
                sw1.Reset();

                logContext.LogInformation("Выполняется создание отборов и заявок по случаем повторного МЭК");
                sw1.Start();

                process.SetProcesStatus(91, "Создаём отборы и заявки по случаям повторного МЭК (REMEK_ITEM)");

                Hashtable parameterValue = new Hashtable();
                parameterValue.Add("SchetID", reestr.SchetID.Value);
                // genMedReqProcessReader receives the first result set and stores the id in the
                // output under procSP.
                Process procSP = ExecStoredProcedureProcess.Create("sp_GenerateMedicalExpertiseByREMEK", null, parameterValue,
                                                                    new[] { new ExecStoredProcedureProcess.ResultHandler(genMedReqProcessReader) });
                var procOut = procSP.Run();
                // A missing or non-Guid value gives null, and then no MEDICAL_REQUEST is loaded.
                Guid? medReqID = procOut[procSP] as Guid?;
                MEDICAL_REQUEST medReqResult = null;
                if (medReqID.HasValue)
                {
                    medReqResult = BaseObject.GetInstance("IES.MEDICAL_REQUEST", medReqID.Value) as MEDICAL_REQUEST;
                }

                process.SetProcesStatus(98, "Создание отборов и заявок по случаем повторного МЭК завершено");
                sw1.Stop();
                logContext.LogInformation($"Создание отборов счета завершено. Затраченное время: {sw1.Elapsed}");
                sw1.Reset();

                return medReqResult;
            }
        }

        /// <summary>
        /// Pairs a resolver with its CRITERIA_ITEM, the group's F006 control type and the group's
        /// expertise type; evaluateSluchByResolvers reads all four.
        /// </summary>
        private struct Resolver
        {
            public IResolver resolver;
            public CRITERIA_ITEM criteria;
            /// <summary>
            /// GetTheSame copy of the group's F006ControlType, or null when the group has none.
            /// </summary>
            public F006_CONTROL_TYPE expType;
            /// <summary>
            /// The group's ExpertiseType value, which drives the sort in compareResolver and the
            /// act item's type.
            /// </summary>
            public int type;

            public Resolver(IResolver resolver, CRITERIA_ITEM criteria, F006_CONTROL_TYPE expType, int type)
            {
                this.resolver = resolver;
                this.criteria = criteria;
                this.expType = expType;
                this.type = type;
            }
        }

        /// <summary>
        /// Builds resolvers from the groups in their current order. A group applies when it has no
        /// compiled condition or its condition is true for the SCHET. Its items are sorted by
        /// priority and kept when the SCHET's ReceivedDate falls in their date window. Lexem, code
        /// and tariff items each get their own resolver kind, and other items are skipped. The list
        /// is finally sorted by compareResolver.
        /// </summary>
        private void resolversParse(QueryResult criteriasQueryResult,
                                    SCHET reestr,
                                    List<Resolver> resolvers,
                                    List<string> MedicalExpertiseOsn,
                                    ObjectLogContext context)
        {
            foreach (var item in criteriasQueryResult)
            {
                CRITERIA_GROUP crGr = (CRITERIA_GROUP)item;

                if (crGr.CompiledCondition == null || (bool)crGr.CompiledCondition.Evaluate(reestr))
                {
                    crGr.CriteriaItems.Sort(new LexemList(CRITERIA_ITEM.siaPriority));
                    foreach (CRITERIA_ITEM criteria in crGr.CriteriaItems)
                    {
                        // ReceivedDate must be on or after DateBegin and, when DateEnd is set, on
                        // or before it. Items ending before that date or starting after it are
                        // left out.
                        if (criteria.DateBegin.Value <= reestr.ReceivedDate.Value && (criteria.DateEnd.IsNull || criteria.DateEnd.Value >= reestr.ReceivedDate.Value))
                        {
                            Resolver item2;
                            if (criteria is CRITERIA_ITEM_LEXEM)
                            {
                                // Lexem resolvers are limited to the SCHET_SLUCH rows of this
                                // SCHET through their SCHET_ZAP.
                                LexemResolver resolver = new LexemResolver((CRITERIA_ITEM_LEXEM)criteria,
                                                                                new Criterion(new Path(SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet), new BaseObjectOperand(reestr)));
                                item2 = new Resolver(resolver, criteria, crGr.F006ControlType?.GetTheSame<F006_CONTROL_TYPE>(), crGr.ExpertiseType.Value);
                            }
                            else if (criteria is CRITERIA_ITEM_CODE)
                            {
                                CRITERIA_ITEM_CODE codeCriteria = (CRITERIA_ITEM_CODE)criteria;

                                // Code items are compiled in memory from their C# Source on every
                                // parse; nothing is cached between runs.
                                using (Microsoft.CSharp.CSharpCodeProvider csp = new Microsoft.CSharp.CSharpCodeProvider())
                                {
                                    List<string> cSharpCodeLines = new List<string>();
                                    using (StringReader reader = new StringReader(codeCriteria.Source.Value))
                                    {
                                        string line;
                                        while ((line = reader.ReadLine()) != null)
                                        {
                                            line = line.Trim(new[] { ' ', '\t' });
                                            if (!string.IsNullOrEmpty(line))
                                            {
                                                cSharpCodeLines.Add(line);
                                            }
                                        }
                                    }

                                    var parm = new System.CodeDom.Compiler.CompilerParameters();
                                    // References are loaded from the folder of the executing
                                    // assembly, plus two framework assemblies given by name.
                                    parm.ReferencedAssemblies.Add(GetFileNameWithPath("IES.Server.dll"));
                                    parm.ReferencedAssemblies.Add(GetFileNameWithPath("IES.Entities.dll"));
                                    parm.ReferencedAssemblies.Add(GetFileNameWithPath("RaldaVia.Entities.dll"));
                                    parm.ReferencedAssemblies.Add(GetFileNameWithPath("RaldaVia.Common.dll"));
                                    parm.ReferencedAssemblies.Add(GetFileNameWithPath("RaldaVia.Expressions.dll"));
                                    parm.ReferencedAssemblies.Add("System.Xml.dll");
                                    parm.ReferencedAssemblies.Add("System.dll");

                                    parm.GenerateInMemory = true;
                                    parm.GenerateExecutable = false;
                                    parm.IncludeDebugInformation = true;

                                    var compil = csp.CompileAssemblyFromSource(parm, new[] { codeCriteria.Source.Value });

                                    // Warnings are ignored. Only real errors are logged with line
                                    // and column and then thrown together in one exception.
                                    if (compil.Errors.Count > 0)
                                    {
                                        StringBuilder sb = new StringBuilder();
                                        int errCount = 0;
                                        foreach (var cError in compil.Errors)
                                        {
                                            if (((System.CodeDom.Compiler.CompilerError)cError).IsWarning == false)
                                            {
                                                errCount++;
                                                string errorString = $"Строка:{((System.CodeDom.Compiler.CompilerError)cError).Line}, позиция:{((System.CodeDom.Compiler.CompilerError)cError).Column}, ошибка:{((System.CodeDom.Compiler.CompilerError)cError).ErrorText}";
                                                sb.AppendLine(errorString);
                                                context.LogError(errorString);
                                            }
                                        }
                                        if (errCount > 0)
                                        {
                                            throw new Exception($"Ошибка компиляции. Ошибок {errCount}\r\n{sb.ToString()}");
                                        }
                                    }

                                    // Exactly one compiled type must implement an interface named
                                    // IResolver; finding none or several throws.
                                    Type[] types = compil.CompiledAssembly.GetTypes();
                                    Type applicableType = null;

                                    foreach (Type avType in types)
                                    {
                                        if (avType.GetInterface("IResolver") != null)
                                        {
                                            //Раньше выбиралась первая реализация интерфейса в типе, сейчас определяется правильность выбора.
                                            if (applicableType == null)
                                            {
                                                applicableType = avType;
                                            }
                                            else
                                            {
                                                string errorString = "Неопределенность в выборе типа создаваемого класса";
                                                context.LogError(errorString);
                                                throw new Exception(errorString);
                                            }
                                        }
                                    }

                                    if (applicableType == null)
                                    {
                                        string errorString = "Тип создаваемого класса  не определен";
                                        context.LogError(errorString);
                                        throw new Exception(errorString);
                                    }

                                    // The chosen type needs a public parameterless constructor. If
                                    // the instance is not an IResolver, the item is skipped.
                                    IResolver resolver = Activator.CreateInstance(applicableType) as IResolver;

                                    if (resolver != null) { item2 = new Resolver(resolver, criteria, crGr.F006ControlType?.GetTheSame<F006_CONTROL_TYPE>(), crGr.ExpertiseType.Value); }
                                    else { continue; }
                                }
                            }
                            else if (criteria is CRITERIA_ITEM_TARIFF)
                            {
                                // Tariff items share the handler's tariff holder info and each
                                // carries its own TariffAgreement.
                                TariffValueGroupResolver resolver = new TariffValueGroupResolver(_tariffHolderInfo,
                                                                                       ((CRITERIA_ITEM_TARIFF)criteria).TariffAgreement);

                                item2 = new Resolver(resolver, criteria, crGr.F006ControlType?.GetTheSame<F006_CONTROL_TYPE>(), crGr.ExpertiseType.Value);
                            }
                            else
                            { continue; }

                            resolvers.Add(item2);
                        }
                    }
                    // Collects each distinct IDVID of an applicable Exo group as a string. A null
                    // list, as passed by the single-case branch, turns this off.
                    if (MedicalExpertiseOsn != null &&
                        crGr.ExpertiseType.Value == (int)ExpertiseType.Exo &&
                        crGr.F006ControlType != null && !
                        crGr.F006ControlType.IDVID.IsNull &&
                        !MedicalExpertiseOsn.Contains($"{crGr.F006ControlType.IDVID.Value}"))
                    {
                        MedicalExpertiseOsn.Add($"{crGr.F006ControlType.IDVID.Value}");
                    }
                }
            }
            // Final order is by expertise type, with Exo last.
            resolvers.Sort(compareResolver);
        }

        /// <summary>
        /// Reads the first row only. Column 0 is taken as a nullable Guid, with DBNull or other
        /// types giving null, and stored as the output of the procedure process. AbortExecution
        /// stops reading any further results.
        /// </summary>
        private ExecStoredProcedureProcess.Next genMedReqProcessReader(Process process, ProcessOutput processOutput, IDataReader reader)
        {
            reader.Read();
            Guid? medReqID = reader.GetValue(0) as Guid?;
            processOutput[process] = medReqID;

            return ExecStoredProcedureProcess.Next.AbortExecution;
        }

        /// <summary>
        /// Checks one SCHET_SLUCH against all resolvers and queues the resulting writes: REMEK_ITEM
        /// rows for ReMek parents, a new or updated act item, one ACT_ITEM_ERROR per distinct
        /// error, SCHET_RESULTS links for MTR SCHETs, and updates of modified services and the
        /// case. Nothing is written here; the caller runs the queue. Returns the time spent per
        /// criterion description.
        /// </summary>
        private Dictionary<string, TimeSpan> evaluateSluchByResolvers(Process process,
                                                                      SCHET_SLUCH item,
                                                                      SCHET reestr,
                                                                      List<Resolver> resolvers,
                                                                      string errCritDesct,
                                                                      ConcurrentQueue<Process> processes,
                                                                      SortedList<string, SCHET_RESULTS> results,
                                                                      bool isMtrResultsCheck,
                                                                      ConcurrentDictionary<F014_DENY_REASON, bool> f014Dict,
                                                                      ExpertiseCounter exCounter,
                                                                      SCHET_ACT schetAct,
                                                                      CancellationToken token,
                                                                      bool CreateNewAct = false,
                                                                      string ParentProcessName = null)
        {
            StringBuilder msgBuilder = new StringBuilder();
            // A set of (error code, message) pairs, so the same code with the same text is added
            // only once even when several resolvers report it.
            HashSet<Tuple<string, string>> actItemErrors = new HashSet<Tuple<string, string>>();
            // Expertise types of the resolvers that matched. It decides the act item's type,
            // IsAddToAct and the MTR steps.
            HashSet<int> typeSet = new HashSet<int>();
            SCHET_ACT_ITEM saItem = null;
            REMEK_ITEM remekItem = null;
            F006_CONTROL_TYPE f006 = null;
            // Keyed by criterion description, so two criteria with the same description keep only
            // the later time.
            Dictionary<string, TimeSpan> spentTime = new Dictionary<string, TimeSpan>();
            Stopwatch sw = new Stopwatch();

            // Unless a new act is requested, the case's existing act item is reused, loaded with
            // IsAddToAct, which the Exo skip below reads.
            if (!CreateNewAct && item.SchetActItem != null)
            {
                saItem = item.SchetActItem.GetTheSame<SCHET_ACT_ITEM>(new PathsCollection(
                                                                      new Path(SCHET_ACT_ITEM.siaIsAddToAct)));
            }

            LogObject parentLogObj = new LogObject(item.DataName, item.PrimaryKey);

            // A separate log context per case, tied to the SCHET_SLUCH being checked.
            using (IXRARIX.Server.Holders.Logging.MedicalExpertiseLogContext logContext = _expertiseLogHolderInfo.Get<IXRARIX.Server.Holders.Logging.ExpertiseLogHolder>().GetContext<MedicalExpertiseLogContext>(process, parentLogObj))
            {
                using (ProcessTokenProvider tokenProvider = new ProcessTokenProvider(process))
                {
                    Stopwatch sw1 = new Stopwatch();
                    foreach (Resolver resolver in resolvers)
                    {
                        sw1.Start();
                        token.ThrowIfCancellationRequested();

                        errCritDesct = string.Empty;

                        // Exo resolvers are skipped for a case whose existing act item is already
                        // added to the act.
                        if (resolver.type == (int)ExpertiseType.Exo && saItem != null && saItem.IsAddToAct.Value == true)
                        {
                            continue;
                        }

                        token.ThrowIfCancellationRequested();

                        var queue = new List<Process>();
                        logContext.LogTrace($"Выполняется обработка фильтра {resolver.criteria.Description.Value} ({resolver.criteria.PrimaryKey}) на случае {item.PrimaryKey}, счет: {item.SchetZap.PrimaryKey}");
                        sw.Start();
                        // The resolver reports whether the case fails the criterion and gives a
                        // message. It may also add error pairs itself and put extra processes into
                        // queue.
                        bool isEvaluated = resolver.resolver.Evaluate(item, out string errMessage, actItemErrors, queue);
                        sw.Stop();
                        logContext.LogTrace($"Выполнена обработка фильтра {resolver.criteria.Description.Value} ({resolver.criteria.PrimaryKey}) на случае {item.PrimaryKey}, счет: {item.SchetZap.PrimaryKey}. Затраченное время: {sw.Elapsed}");
                        sw.Reset();
                        errCritDesct = string.Format("{0} {1}", resolver.criteria.CriteriaItemID.Value, resolver.criteria.Description.Value);

                        if (isEvaluated)
                        {
                            // The first matching resolver with a control type sets f006; later
                            // ones do not replace it.
                            if (resolver.expType != null && f006 == null)
                            {
                                f006 = resolver.expType;
                            }

                            // For lexem criteria, the code of the item's configured
                            // EXPERTISE_ERROR is added together with the message.
                            LexemResolver lr = resolver.resolver as LexemResolver;
                            if (lr != null)
                            {
                                string errorCode = lr.CriteriaItemLexem.ExpertiseError.Code.Value;
                                logContext.LogTrace($"Добавлена ошибка экспертизы: код ошибки - {errorCode}, описание - {errMessage}");
                                actItemErrors.Add(new Tuple<string, string>(errorCode, errMessage));
                            }

                            if (errMessage != null) { msgBuilder.Append(errMessage); }

                            typeSet.Add(resolver.type);
                        }

                        foreach (var item2 in queue)
                        { processes.Enqueue(item2); }
                        sw1.Stop();

                        spentTime[resolver.criteria.Description.Value] = sw1.Elapsed;

                        sw1.Reset();
                    }
                }

                // With the company setting on, a matched resolver of type value 1 on an MTR_SCHET
                // looks the case up in results. If the result is already accepted under another
                // case, error code 9999 is added.
                if (reestr is MTR_SCHET && isMtrResultsCheck)
                {
                    if (typeSet.Contains(1))
                    {
                        logContext.LogTrace($"Выполняется проверка оплаты по МТР-счёту для случая {item.PrimaryKey}, счет: {item.SchetZap.PrimaryKey}.");
                        sw.Start();
                        {
                            SCHET_RESULTS sr = GetResult(item, results, logContext);
                            if (sr.SchetSluchAccepted != null && !sr.SchetSluchAccepted.PrimaryKey.Equals(item.PrimaryKey))
                            {
                                string mssgSluchPaidAlready = "Случай оплачен ранее в другом счёте";
                                logContext.LogTrace(mssgSluchPaidAlready);
                                actItemErrors.Add(new Tuple<string, string>("9999", mssgSluchPaidAlready));
                            }
                        }
                        sw.Stop();
                        logContext.LogTrace($"Выполнена проверка оплаты по МТР-счёту для случая {item.PrimaryKey}, счет: {item.SchetZap.PrimaryKey}. Затраченное время: {sw.Elapsed}");
                        sw.Reset();
                    }
                }

                // Everything below runs only when at least one error pair exists. A case without
                // errors only updates MTR links and modified rows.
                if (actItemErrors.Count > 0)
                {
                    // A fresh Apartment shared by the new REMEK_ITEM and the new act item of this
                    // case.
                    Apartment apartment = new Apartment();
                    // isRemek uses the ParentProcessName passed in, which the single-case branch
                    // leaves null.
                    bool isRemek = ParentProcessName == "ReestrReMek" || ParentProcessName == "ReExpertiseSluch";

                    // remekItem is always null at this point, so each erroneous case under a ReMek
                    // parent gets exactly one REMEK_ITEM.
                    if (isRemek && remekItem == null)
                    {
                        logContext.LogTrace("Выполняется создание повторного МЭК по случаю");
                        sw.Start();
                        remekItem = REMEK_ITEM.GetInstance(true, apartment);
                        remekItem.SetAttribute(REMEK_ITEM.sipSchetSluch, item.GetTheSame<SCHET_SLUCH>());
                        processes.Enqueue(KernelInsertProcess.Create(remekItem));
                        sw.Stop();
                        logContext.LogTrace($"Выполнено создание повторного МЭК по случаю. Затраченное время {sw.Elapsed}");
                        sw.Reset();
                    }
                    bool reusedActItem = saItem != null;
                    // saItem is null only when CreateNewAct is set or the case has no act item,
                    // which is exactly the inner condition. After this block saItem is therefore
                    // always set.
                    if (saItem == null)
                    {
                        if (CreateNewAct || item.SchetActItem == null)
                        {
                            logContext.LogTrace("Выполняется создание новой записи акта по случаю");
                            sw.Start();
                            saItem = SCHET_ACT_ITEM.GetInstance(true,apartment);
                            saItem.SetAttribute(SCHET_ACT_ITEM.sipSchetSluchAccomplished, item.SchetSluchAccomplished.GetTheSame<SCHET_SLUCH_ACCOMPLISHED>());
                            saItem.SetAttribute(SCHET_ACT_ITEM.sipSchetAct, schetAct.GetTheSame<SCHET_ACT>());
                            saItem.SetAttribute(SCHET_ACT_ITEM.sipSchetSluch, item.GetTheSame<SCHET_SLUCH>());
                            saItem.SetAttribute(SCHET_ACT_ITEM.siaByMEK, true);
                            processes.Enqueue(KernelInsertProcess.Create(saItem));
                            sw.Stop();
                            logContext.LogTrace($"Выполнено создание записи акта. Затраченное время {sw.Elapsed}");
                            sw.Reset();
                            // The new item receives the joined resolver messages and is added to
                            // the act only when a Mek resolver matched.
                            if (msgBuilder.Length > 0) { saItem.Description.Value = msgBuilder.ToString(); }
                            saItem.IsAddToAct.Value = typeSet.Contains((int)ExpertiseType.Mek);
                        }
                    }
                    token.ThrowIfCancellationRequested();
                    if (typeSet.Contains((int)ExpertiseType.Exo) && f006 is F006_CONTROL_TYPE)
                    {
                        saItem.SetAttribute(SCHET_ACT_ITEM.sipF006ControlType, f006);
                    }

                    // The type is Mtr when any Mtr resolver matched, otherwise the smallest
                    // matched type value; for example, types {2, 5} give 2. An empty set, possible
                    // when a resolver added error pairs without reporting a match, clears the
                    // type.
                    if (typeSet.Contains((int)ExpertiseType.Mtr))
                    {
                        saItem.ExpertiseType.Value = (int)ExpertiseType.Mtr;
                    }
                    else if (typeSet.Any())
                    {
                        saItem.ExpertiseType.Value = typeSet.Min();
                    }
                    else
                    {
                        saItem.ExpertiseType.IsNull = true;
                    }
                    // A reused act item is updated only if the steps above changed it; new items
                    // are already queued for insert.
                    if (reusedActItem && saItem.IsModified())
                    {
                        processes.Enqueue(KernelUpdateProcess.Create(saItem));
                    }

                    foreach (var actItemError in actItemErrors)
                    {
                        token.ThrowIfCancellationRequested();

                        EXPERTISE_ERROR ee = null;
                        // Each code must resolve to an EXPERTISE_ERROR valid on the SCHET's
                        // ReceivedDate. An unknown code throws and fails the whole case.
                        if (ExpertiseErrorsHolder.CurrentHolder.Contains(actItemError.Item1))
                        {
                            ee = ExpertiseErrorsHolder.CurrentHolder.getExpertiseError(actItemError.Item1, reestr.ReceivedDate.Value);
                        }
                        if (ee == null)
                        {
                            string error = "Критерия вернула неизвестный код ошибки " + actItemError.Item1 + " на дату загрузки счёта.";
                            logContext.LogError(error);
                            throw new Exception(error);
                        }

                        // Error rows join the act item's apartment and point to it through
                        // GetTheSame.
                        ACT_ITEM_ERROR aie = ACT_ITEM_ERROR.GetInstance(true, saItem.Apartment);
                        aie.SetAttribute(ACT_ITEM_ERROR.sipSchetActItem, saItem.GetTheSame<SCHET_ACT_ITEM>());
                        aie.ExpertiseError = ee;
                        aie.EvaluatedDescr.Value = actItemError.Item2;
                        processes.Enqueue(KernelInsertProcess.Create(aie));
                        // Deny reasons are collected only for Mtr matches; they trigger the
                        // penalty step in ExpertiseMain.
                        if (typeSet.Contains((int)ExpertiseType.Mtr) && ee.F014DenyReason != null)
                        {
                            f014Dict.TryAdd(ee.F014DenyReason, false);
                        }

                        if (isRemek)
                        {
                            // Under a ReMek parent, each error is also recorded as a
                            // REMEK_ITEM_ERROR under this case's REMEK_ITEM.
                            REMEK_ITEM_ERROR re = REMEK_ITEM_ERROR.GetInstance(true, apartment);
                            re.SetAttribute(REMEK_ITEM_ERROR.sipRemekItem, remekItem.GetTheSame<REMEK_ITEM>());
                            re.ExpertiseError = ee;
                            processes.Enqueue(KernelInsertProcess.Create(re));
                        }
                    }

                    // A case with errors loses its own accepted-result link, so a later invoice can
                    // claim it.
                    if (typeSet.Contains(1) && item.SchetZap.Schet is MTR_SCHET && isMtrResultsCheck)
                    {
                        SCHET_RESULTS found = GetResult(item, results, logContext);
                        SCHET_RESULTS schetRes = found.GetTheSame<SCHET_RESULTS>();
                        // The link is cleared only when it is empty or points at this case; a link
                        // to another case stays in place.
                        if (found.SchetSluchAccepted == null || found.SchetSluchAccepted.PrimaryKey.Equals(item.PrimaryKey))
                        {
                            schetRes.SchetSluchAccepted = null;
                        }
                        if (schetRes.IsModified())
                        {
                            processes.Enqueue(KernelUpdateProcess.Create(schetRes));
                        }
                    }
                }
                else if (typeSet.Contains(1) && reestr is MTR_SCHET && isMtrResultsCheck)
                {
                    // No errors, type 1 matched on an MTR SCHET with the setting on: this case
                    // becomes the accepted one unless it already is.
                    SCHET_RESULTS sr = GetResult(item, results, logContext);
                    if (sr.SchetSluchAccepted == null || !sr.SchetSluchAccepted.PrimaryKey.Equals(item.PrimaryKey))
                    {
                        SCHET_RESULTS schetRes = sr.GetTheSame<SCHET_RESULTS>();
                        schetRes.SchetSluchAccepted = item.GetTheSame<SCHET_SLUCH>() as MTR_SCHET_SLUCH;
                        if (schetRes.IsModified())
                        {
                            processes.Enqueue(KernelUpdateProcess.Create(schetRes));
                        }
                    }
                }

                // Services and the case itself are queued for update only when the resolvers
                // changed them.
                foreach (var schetUsl in item.SchetUsls)
                {
                    token.ThrowIfCancellationRequested();
                    if (schetUsl.IsModified())
                    {
                        processes.Enqueue(KernelUpdateProcess.Create(schetUsl));
                    }
                }

                if (item.IsModified())
                {
                    processes.Enqueue(KernelUpdateProcess.Create(item));
                }

                // Marks one case done on the shared counter; this is not reached when an exception
                // leaves the method.
                exCounter.Complit();
            }
            return spentTime;
        }
    }
}
