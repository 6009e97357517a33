/*
 * Computes fact records for insurance cases under one fact-calculation setting and builds
 * generators for classification and grouping scripts. Each job runs through three overridden
 * stages, picked by process name, with unknown names passed to the base class. RunFactCalculation
 * computes results and stores them as process values such as FACT_ERRORS, FACT_WARNINGS,
 * INSERT_FACT_ITEMS, LATE_VALUE_CALCULATION and CLASSIFICATION_SCRIPTS_GENERATOR. SaveFactResults
 * persists them and CompleteFactCalculation reports them, so both must run after
 * RunFactCalculation on the same process. GetDictonaryInformation loads the ordered classification
 * settings of each plan section, and the matching loop relies on that order.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using GEst.Expression;
using GEst.Prebuilt;
using GEst.SQL;
using IXRARIX.Entities;
using IXRARIX.Processes.Classification;
using IXRARIX.Processes.PlanFact;
using RaldaVia.Common;
using RaldaVia.Common.Logging;
using RaldaVia.Server.Database;

internal class PlanFactCalculationProcess : PlanFactProcessBase
{
    private static readonly HolderVersionDescription _factCalculationHolderDescription
        = new HolderVersionDescription("IES", "PlanFactCalculationHolder");

    /// <summary>
    /// Assigned by every constructor call, so it refers to the most recently created instance and
    /// is shared by all callers.
    /// </summary>
    internal static PlanFactCalculationProcess Current;

    /// <summary>
    /// Filled only in Initialize. RunFactCalculation and CreateClassificationScript dereference it,
    /// so they need Initialize to have run first.
    /// </summary>
    private HolderReference _planSectionHolderReference;

    public PlanFactCalculationProcess()
        : base("")
    {
        Current = this;
    }

    /// <summary>
    /// Lets the base class initialize first, then resolves the plan section holder reference that
    /// later stages read.
    /// </summary>
    public override void Initialize(HolderInitializationContext context)
    {
        base.Initialize(context);
        _planSectionHolderReference = context.Holders.GetReference(PlanSectionHolder.Description);
    }

    /// <summary>
    /// Adds the plan section and fact-calc-setting holders to the base requirements; both are read
    /// during fact calculation.
    /// </summary>
    public override IList<HolderVersionDescription> GetRequiredHolders()
    {
        var result = base.GetRequiredHolders();
        result.Add(new HolderVersionDescription("IES", "PlanSectionHolder"));
        result.Add(new HolderVersionDescription("IES", "FactCalcSettingHolder"));
        return result;
    }

    /// <summary>
    /// Adds two steps whose names are the case labels handled in all three stage methods; the
    /// grouping step is given no table name.
    /// </summary>
    public override List<ProcessDescriptor> GetProcessSteps()
    {
        var processes = base.GetProcessSteps();
        processes.Add(new ProcessDescriptor("CreateSchetItemFactsMass", "IES.FACT_CALC_SETTING"));
        processes.Add(new ProcessDescriptor("GroupAndConnectPlanFactProcess", (string)null));
        return processes;
    }

    #region Расчёт фактов

    /// <summary>
    /// Runs the computing stage. The process name selects the branch, and results are left in
    /// process values for SaveFactResults and CompleteFactCalculation.
    /// </summary>
    public override void RunFactCalculation(Process process, ProcessOutput resultSender)
    {
        // Disposed in the finally block; its CancellationToken drives cancellation of the parallel
        // page loop and of every per-case check.
        SynchronousProcessStatusWriter writer = new SynchronousProcessStatusWriter(process);
        try
        {
            // Falls back to the caller's status receiver when this process has none, so nested
            // runs report to the window that started them.
            IStatusReceiver receiver = ProcessStatusWindow.GetReceiver(process) ?? ProcessStatusWindow.GetReceiver(process.Caller);
            switch (process.Name)
            {
                #region CreateSchetItemFactsMass
                case "CreateSchetItemFactsMass":
                    {
                        // Marks the mass calculation as an exclusive, low-priority background
                        // process.
                        process.IsBackground = true;
                        process.Exclusive = true;
                        process.HighPriority = false;

                        ProcessStatusWindow.SetStatus(receiver, "Ожидание завершения выполнения другого процесса", 0);

                        // The argument is replaced with the holder's current copy of the setting,
                        // so all later stages read that instance through process.Argument.
                        FACT_CALC_SETTING cs = (FACT_CALC_SETTING)process.Argument;
                        cs = FactCalcSettingHolder.CurrentHolder.GetById(cs.Id);
                        process.Argument = cs;
                        // Concurrent because parallel page workers add exception texts here. Any
                        // entry, whether from validation or from a page, makes SaveFactResults
                        // skip all saving.
                        ConcurrentBag<string> errorLog = new ConcurrentBag<string>();
                        ValidationContext validationContext = new ValidationContext { ProcessName = process.Caller.Name };
                        foreach (ValidationMessage message in cs.Validate(validationContext).GetMessages(null, false))
                        {
                            errorLog.Add(message.Text);
                        }
                        // Calculation runs only when validation produced no messages; otherwise
                        // only FACT_ERRORS is stored below.
                        if (errorLog.Count == 0)
                        {
                            process.ExecuteNested(Process.StoredProcedure("sp_FactCalcPrepare", new Hashtable
                            {
                                { "setting", cs.Id }
                            }));
                            // Only an explicit true closes the setting; a missing or false
                            // parameter leaves it open.
                            if ((process.GetParameter("CLOSE_SETTING") as bool?) == true)
                            {
                                cs.IsClosed = true;
                                process.ExecuteNested(EntityProcesses.Update(cs));
                            }
                            int count = 0;
                            int warnings = 0;
                            bool generateClassificationScripts = false;
                            // Falls back to IsDraft when the parameter is missing. SaveFactResults
                            // evaluates the same expression to decide whether existing facts are
                            // dropped before insertion, so both must agree.
                            bool recreate = (process.GetParameter("RECREATE") as bool?) ?? cs.IsDraft;
                            DateTime date = DateUtil.CurrentDate;
                            ConcurrentBag<SCHET_ITEM_FAKT> entityBag = new ConcurrentBag<SCHET_ITEM_FAKT>();
                            PlanSectionHolder planSectionHolder = _planSectionHolderReference.Get<PlanSectionHolder>();
                            DynamicStatement criterion = cs.CreateCaseCriterion(planSectionHolder.Version);
                            List<Guid> schetIds = process.GetParameter("SCHET_IDS") as List<Guid>;
                            // Restricts cases to the selected accounts through the case, account
                            // record and account path; an empty list means no restriction.
                            if (schetIds != null && schetIds.Count > 0)
                            {
                                criterion.Add(new ASTCompare(new Path(SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet),
                                    new Constant(schetIds.ToArray()), ComparisonOperator.In));
                            }
                            if (!string.IsNullOrEmpty(cs.CaseFilter))
                            {
                                criterion.Add(ExpressionParser.Parse(cs.CaseFilter));
                            }
                            // Without recreation, the old criterion becomes one element of a new
                            // statement next to a negated subquery. Only cases that have no fact
                            // marked full are then picked, so cases whose facts were incomplete
                            // are calculated again.
                            if (!recreate)
                            {
                                DynamicStatement wrappedCriterion = new DynamicStatement();
                                wrappedCriterion.Add(criterion);
                                criterion = wrappedCriterion;
                                DynamicStatement factSubQueryStatement = new DynamicStatement();
                                factSubQueryStatement.Add(new ASTCompare(new Path(SCHET_ITEM_FAKT.siaIsFull), new Constant(true)));
                                ASTNestedQuery existingFactQuery = new ASTNestedQuery("IES.SCHET_ITEM_FAKT", new Path(SCHET_SLUCH.sicSchetItemFakts), factSubQueryStatement);
                                existingFactQuery.IsNegated = true;
                                criterion.Add(existingFactQuery);
                            }
                            // May be null; CreateMessage shows zero elapsed time in that case.
                            System.Diagnostics.Stopwatch lockStopwatch = (System.Diagnostics.Stopwatch)process.GetSystemValue("ProcessLockerStopwatch");
                            ProcessStatusWindow.SetStatus(receiver, CreateMessage(cs, "Запрос случаев", 0, 0, lockStopwatch), 0);
                            // One aggregate row: the number of matching cases, the earliest start
                            // date and the latest end date. The dates bound the settings loaded
                            // below.
                            SimpleQuery sluchQuery = new SimpleQuery("IES.SCHET_SLUCH", criterion);
                            sluchQuery.Projection = new LexemList(new Lexem[]
                            {
                                new CountFunction(),
                                new MinFunction(SCHET_SLUCH.siaDATE_1),
                                new MaxFunction(SCHET_SLUCH.siaDATE_2)
                            });
                            sluchQuery.IsolationLevel = IsolationLevel.Snapshot;
                            IData data = sluchQuery.Execute();
                            // With no cases the method returns before FACT_ERRORS and
                            // FACT_WARNINGS are stored; later stages then fall back to an empty
                            // log and zero warnings.
                            int total = (int)data[0][0];
                            if (total == 0)
                            {
                                return;
                            }
                            // Example: 25000 cases with page size 10000 give 3 pages. 20000 cases
                            // also give 3, and the last page at offset 20000 simply reads no rows.
                            int pageSize = GetConfigValue("FactCalculationPageCount", 10000);
                            int pageCount = total / pageSize + 1;
                            DateTime? dbuff = data[0][1] as DateTime?;
                            // Null aggregate dates fall back to the current date.
                            DateTime minDate = dbuff ?? date;
                            dbuff = data[0][2] as DateTime?;
                            DateTime maxDate = dbuff ?? date;
                            PLAN_SECTION[] planSections = planSectionHolder.GetSections();
                            EntityStructure loadStructure;
                            // Per-section settings valid within the case date range. loadStructure
                            // collects the fields their conditions need and is added to every
                            // page's projection.
                            Dictionary<Identity, List<FACT_SETTING_CALCULATION_INFO>> planFactSections
                                = GetDictonaryInformation(minDate, maxDate, PlanFactCalculationType.Fact, planSections, out loadStructure);
                            ProcessStatusWindow.SetStatus(receiver, CreateMessage(cs, "Анализ случаев", 0, 0, lockStopwatch), 20);
                            CancellationToken cancellationToken = writer.CancellationToken;
                            var parallelOptions = new ParallelOptions();
                            parallelOptions.CancellationToken = cancellationToken;
                            // Pages run in parallel, each with its own query, offset and entity
                            // cache. Ordering by case id keeps the pages disjoint. When the token
                            // is cancelled, Parallel.For stops starting pages and throws
                            // OperationCanceledException.
                            Parallel.For(0, pageCount, parallelOptions, page =>
                            {
                                // Any exception in a page, including cancellation inside it, is
                                // turned into an error string. Other pages continue, but the whole
                                // run then saves nothing.
                                try
                                {
                                    TableCreator tableCreator = new TableCreator("IES.SCHET_SLUCH", criterion);
                                    tableCreator.PageSize = pageSize;
                                    tableCreator.Offset = page * pageSize;
                                    tableCreator.DeltaBefore = true;
                                    tableCreator.IsolationLevel = IsolationLevel.Snapshot;
                                    EntityStructure sluchStructure = new EntityStructure();
                                    sluchStructure.Add(SCHET_SLUCH.sicSchetItemFakts);
                                    sluchStructure.Add(SCHET_SLUCH.siaIDCASE);
                                    sluchStructure.Add(SCHET_SLUCH.sichOPLATA);
                                    sluchStructure.Add(new Path(SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet, SCHET.sichMONTH));
                                    sluchStructure.Add(new Path(SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet, SCHET.silReestrCloseInfo));
                                    sluchStructure.AddRange(loadStructure);
                                    tableCreator.Projection = sluchStructure;
                                    tableCreator.AddOrder(SCHET_SLUCH.siaSchetSluchID);
                                    // Blocks the worker thread until the page is loaded.
                                    var pageData = tableCreator.ExecuteAsync(cancellationToken).Result;
                                    // Shared by all facts built from this page, so references
                                    // created for one case can be reused for the next.
                                    EntityCache entityCache = new EntityCache();
                                    foreach (SCHET_SLUCH sluch in pageData)
                                    {
                                        cancellationToken.ThrowIfCancellationRequested();
                                        ReferenceLoader.EnsureLoaded(ReferenceLoader.GetLink(sluch.Oplata));
                                        // Only cases whose account has closing info get facts.
                                        // Other cases are still counted for progress.
                                        if (sluch.SchetZap.Schet.ReestrCloseInfo != null)
                                        {
                                            // Maps each section's fact field to the settings that
                                            // matched this case.
                                            Dictionary<Identity, List<FACT_SETTING_CALCULATION_INFO>> sluchDictCalcInfo = new Dictionary<Identity, List<FACT_SETTING_CALCULATION_INFO>>();
                                            foreach (Identity dictId in planFactSections.Keys)
                                            {
                                                cancellationToken.ThrowIfCancellationRequested();
                                                // Settings arrive in priority order. Until an
                                                // initial setting matches, all are evaluated, and
                                                // the first regular match ends the scan. After an
                                                // initial match only further initial settings are
                                                // evaluated. Criteria-only matches are kept and the
                                                // scan goes on. Example: A (initial) matches, B
                                                // (regular) is skipped, C (initial) is checked. If A
                                                // fails and B matches, the scan stops at B.
                                                bool initial = false;
                                                List<FACT_SETTING_CALCULATION_INFO> calcInfos = new List<FACT_SETTING_CALCULATION_INFO>();
                                                List<FACT_SETTING_CALCULATION_INFO> sectionInfos = planFactSections[dictId];
                                                foreach (FACT_SETTING_CALCULATION_INFO calcInfo in sectionInfos)
                                                {
                                                    cancellationToken.ThrowIfCancellationRequested();
                                                    if (!initial || calcInfo.Initial)
                                                    {
                                                        // Copies the link query and puts the section
                                                        // condition in its first slot, then evaluates it
                                                        // against the case. A non-boolean result throws on
                                                        // the cast.
                                                        LexemList linkQuery = new LexemList(calcInfo.LinkQuery);
                                                        linkQuery[0] = calcInfo.Condition;
                                                        if ((bool)ExpressionEvaluator.Evaluate(new FunctionCall(linkQuery), sluch, null))
                                                        {
                                                            calcInfos.Add(calcInfo);
                                                            if (!calcInfo.CriteriaAnaliseOnly && !calcInfo.Initial)
                                                            {
                                                                break;
                                                            }
                                                            initial |= calcInfo.Initial;
                                                        }
                                                    }
                                                }
                                                // The first setting's BlockAlgorithms decides for
                                                // the whole section, and an empty list counts as
                                                // blocking. A non-blocking section is kept even with
                                                // no match, as an empty entry.
                                                bool criterialOnly = sectionInfos.FirstOrDefault()?.BlockAlgorithms ?? true;
                                                if (calcInfos.Count > 0 || !criterialOnly)
                                                {
                                                    sluchDictCalcInfo.Add(dictId, calcInfos);
                                                }
                                            }

                                            // True only when every section has an entry for the
                                            // case. Otherwise a warning is counted and the case's
                                            // facts are not marked full, so a later non-recreating
                                            // run picks the case again.
                                            bool clearFacts = planFactSections.Count == sluchDictCalcInfo.Count;
                                            if (!clearFacts)
                                                Interlocked.Increment(ref warnings);
                                            //формируем факт случая
                                            LinkedList<SCHET_ITEM_FAKT> factBag = new LinkedList<SCHET_ITEM_FAKT>();
                                            // Builds the cross product of matches over sections.
                                            // Example: section X matches 2 settings, giving 2
                                            // facts. Section Y matches 3: its first setting is
                                            // linked into both facts, and its 2nd and 3rd each
                                            // copy the original 2, giving 6 facts.
                                            foreach (KeyValuePair<Identity, List<FACT_SETTING_CALCULATION_INFO>> dictFactCalcInfo in sluchDictCalcInfo)
                                            {
                                                cancellationToken.ThrowIfCancellationRequested();
                                                // While no fact exists yet, including after sections
                                                // with empty match lists, the current section seeds
                                                // one fact per matched setting.
                                                if (factBag.Count == 0)
                                                {
                                                    foreach (FACT_SETTING_CALCULATION_INFO calcInfo in dictFactCalcInfo.Value)
                                                    {
                                                        cancellationToken.ThrowIfCancellationRequested();
                                                        // The setting's Initial flag is passed as the
                                                        // late-calculation flag of the new fact.
                                                        SCHET_ITEM_FAKT fakt = ExchangeCreator.CreateFact(calcInfo, cs.Year, sluch, calcInfo.Initial, entityCache);
                                                        fakt.SetLink(dictFactCalcInfo.Key,
                                                            entityCache.GetReference(calcInfo.RecordKey.GetTableName(), calcInfo.RecordKey.GetId()));
                                                        fakt.IsFull = clearFacts;
                                                        factBag.AddLast(fakt);
                                                    }
                                                    continue;
                                                }
                                                // Fixes how many original facts each further setting
                                                // copies, so copies appended during this loop are
                                                // not copied again.
                                                int operationalCount = factBag.Count;
                                                for (int i = 0; i < dictFactCalcInfo.Value.Count; i++)
                                                {
                                                    cancellationToken.ThrowIfCancellationRequested();

                                                    FACT_SETTING_CALCULATION_INFO calcInfo = dictFactCalcInfo.Value[i];

                                                    // The first setting of a later section is applied in
                                                    // place to every existing fact instead of creating
                                                    // copies.
                                                    if (i == 0)
                                                    {
                                                        foreach (SCHET_ITEM_FAKT fakt in factBag)
                                                        {
                                                            cancellationToken.ThrowIfCancellationRequested();
                                                            fakt.SetLink(dictFactCalcInfo.Key,
                                                                entityCache.GetReference(calcInfo.RecordKey.GetTableName(), calcInfo.RecordKey.GetId()));
                                                            ExchangeCreator.SetPeriodFromSluch(calcInfo, fakt, sluch);
                                                            // A fact needs late value calculation once any
                                                            // setting linked into it is initial.
                                                            fakt.LateValueCalculation |= calcInfo.Initial;
                                                        }
                                                        continue;
                                                    }
                                                    // Walks only the first operationalCount nodes, the
                                                    // facts that existed before this section.
                                                    int j = 0;
                                                    for (LinkedListNode<SCHET_ITEM_FAKT> element = factBag.First; element != null && j < operationalCount; element = element.Next, j++)
                                                    {
                                                        cancellationToken.ThrowIfCancellationRequested();

                                                        SCHET_ITEM_FAKT current = element.Value;
                                                        // Passes the copied fact's LateValueCalculation flag
                                                        // as the late flag of the new fact.
                                                        SCHET_ITEM_FAKT fakt = ExchangeCreator.CreateFact(calcInfo, cs.Year, sluch, current.LateValueCalculation, entityCache);
                                                        foreach (Identity currentDictId in planFactSections.Keys)
                                                        {
                                                            // The current section gets this setting's link.
                                                            // Links of the other sections are cloned from the
                                                            // source fact, so the copies do not share
                                                            // EvaluationContext objects.
                                                            if (dictFactCalcInfo.Key.Equals(currentDictId))
                                                            {
                                                                fakt.SetLink(currentDictId,
                                                                    entityCache.GetReference(calcInfo.RecordKey.GetTableName(), calcInfo.RecordKey.GetId()));
                                                            }
                                                            else
                                                            {
                                                                EvaluationContext link = (EvaluationContext)current.GetLink(currentDictId);
                                                                fakt.SetLink(currentDictId, link == null ? null : EntityCloner.Clone<EvaluationContext>(link, null));
                                                            }
                                                        }
                                                        fakt.IsFull = clearFacts;
                                                        factBag.AddLast(fakt);
                                                    }
                                                }
                                            }
                                            // Moves the case's facts into the shared bag. Any
                                            // late-calculated fact turns on the late recalculation
                                            // that SaveFactResults performs.
                                            foreach (SCHET_ITEM_FAKT fakt in factBag)
                                            {
                                                cancellationToken.ThrowIfCancellationRequested();

                                                entityBag.Add(fakt);
                                                if (fakt.LateValueCalculation) generateClassificationScripts = true;
                                            }
                                        }
                                        // Atomic because pages run concurrently. Progress spans 20
                                        // to 50: with 1000 cases and count 500, it reports 20 +
                                        // 15000 / 1000 = 35.
                                        Interlocked.Increment(ref count);
                                        ProcessStatusWindow.SetStatus(receiver, CreateMessage(cs, "Анализ случаев", warnings, errorLog.Count, lockStopwatch),
                                            20 + count * 30 / total);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    errorLog.Add(ex.ToString());
                                }
                            });
                            ProcessStatusWindow.SetStatus(receiver, CreateMessage(cs, "Сохранение результатов", warnings, errorLog.Count, lockStopwatch), 50);
                            process.SetValue("FACT_WARNINGS", warnings);
                            if (entityBag.Count > 0)
                            {
                                // Set only when there are facts to insert; the facts themselves
                                // are handed to SaveFactResults through INSERT_FACT_ITEMS.
                                process.MaintenanceBlocked = true;
                                process.SetValue("INSERT_FACT_ITEMS", entityBag);
                            }
                            if (generateClassificationScripts)
                            {
                                // Keeps only the sections that have at least one criteria-only
                                // setting; SaveFactResults applies late values only for these.
                                Dictionary<Identity, List<FACT_SETTING_CALCULATION_INFO>> bag
                                    = planFactSections
                                    .Where(item => item.Value.Any(info => info.CriteriaAnaliseOnly))
                                    .ToDictionary(item => item.Key, item => item.Value);
                                process.SetValue("LATE_VALUE_CALCULATION", bag);
                            }
                        }
                        // Stored on every path that reaches here, including validation failure, so
                        // the later stages can see the errors.
                        process.SetValue("FACT_ERRORS", errorLog);
                        break;
                    }
                #endregion
                #region GroupAndConnectPlanFactProcess
                case "GroupAndConnectPlanFactProcess":
                    {
                        // Loads the date range of cases behind fact items that have no item fact
                        // link and that meet one comparison per section fact field, each built
                        // with the extra boolean argument.
                        process.MaintenanceBlocked = true;
                        PLAN_SECTION[] planSections = _planSectionHolderReference.Get<PlanSectionHolder>().GetSections();
                        //подгружаем информацию о сопоставлениях
                        DynamicStatement itemFactCriterion = new DynamicStatement();
                        itemFactCriterion.Add(new ASTCompare(SCHET_ITEM_FAKT.sipItemFact, new Constant(null)));
                        foreach (PLAN_SECTION planSection in planSections)
                        {
                            itemFactCriterion.Add(new ASTCompare(new Identity(planSection.FactFieldName), new Constant(null), true));
                        }
                        SimpleQuery itemFactQuery = new SimpleQuery("IES.SCHET_ITEM_FAKT", itemFactCriterion);
                        itemFactQuery.Projection = new LexemList(new Lexem[]
                        {
                            new MinFunction(new Path(SCHET_ITEM_FAKT.sipSchetSluch, SCHET_SLUCH.siaDATE_1)),
                            new MaxFunction(new Path(SCHET_ITEM_FAKT.sipSchetSluch, SCHET_SLUCH.siaDATE_2))
                        });
                        itemFactQuery.IsolationLevel = IsolationLevel.Snapshot;
                        IData data = itemFactQuery.Execute();
                        // With no row the step ends without a generator. A row holding null dates
                        // falls back to the current date.
                        if (data.Count == 0)
                        {
                            return;
                        }
                        DateTime date = DateUtil.CurrentDate;
                        DateTime minDate = (data[0][0] as DateTime?) ?? date;
                        DateTime maxDate = (data[0][1] as DateTime?) ?? date;
                        EntityStructure loadStructure;
                        Dictionary<Identity, List<FACT_SETTING_CALCULATION_INFO>> planFactSections
                                = GetDictonaryInformation(minDate, maxDate, PlanFactCalculationType.Grouping, planSections, out loadStructure);
                        // The process argument must be a boxed int holding the projection; any
                        // other type throws here.
                        int projection = (int)process.Argument;
                        int month = (process.GetParameter("MonthParameter") as int?).GetValueOrDefault();
                        int quarter = (process.GetParameter("QuarterParameter") as int?).GetValueOrDefault();
                        string serverVersion = DatabaseInfo.ServerVersion;
                        // The generator is built only for a null server version or the one version
                        // string tested here. Otherwise the step breaks without one, and
                        // SaveFactResults then writes nothing.
                        if (serverVersion == null || serverVersion == "MSSQL2000")
                        {
                            // Bit 1 of the grouping flags is passed to the generator as a boolean;
                            // bit 2 is checked later in SaveFactResults.
                            int groupingFlags = (process.GetParameter("GroupingFlagsParam") as int?).GetValueOrDefault();
                            // Defaults to BackwardPeriod and is narrowed through byte before the
                            // enum cast.
                            int inclusivePeriod = (process.GetParameter("InclusivePeriod") as int?) ?? (int)InclusivePeriod.BackwardPeriod;
                            PlanFactCalculationInfo generator = new PlanFactCalculationInfo(planSections, projection, month, quarter,
                                (InclusivePeriod)(byte)inclusivePeriod, (groupingFlags & 1) == 1, planFactSections);
                            process.SetValue("CLASSIFICATION_SCRIPTS_GENERATOR", generator);
                            return;
                        }
                        break;
                    }
                #endregion
                default:
                    {
                        base.RunFactCalculation(process, resultSender);
                        break;
                    }
            }
        }
        finally
        {
            if (writer != null)
                writer.Dispose();
        }
    }

    /// <summary>
    /// Persists what RunFactCalculation stored. The step's name chooses between inserting facts and
    /// writing classification scripts.
    /// </summary>
    public override void SaveFactResults(Process process, ProcessOutput resultSender)
    {
        SynchronousProcessStatusWriter writer = new SynchronousProcessStatusWriter(process);
        try
        {
            IStatusReceiver receiver = ProcessStatusWindow.GetReceiver(process) ?? ProcessStatusWindow.GetReceiver(process.Caller);
            switch (process.Name)
            {
                #region CreateSchetItemFactsMass
                case "CreateSchetItemFactsMass":
                    {
                        // Any error from validation or from a page stops saving entirely, so
                        // neither dropping nor insertion happens.
                        ConcurrentBag<string> errorLog = process.GetValue("FACT_ERRORS") as ConcurrentBag<string> ?? new ConcurrentBag<string>();
                        if (errorLog.Count > 0)
                        {
                            return;
                        }
                        FACT_CALC_SETTING cs = (FACT_CALC_SETTING)process.Argument;
                        // Same recreate rule as in RunFactCalculation: the setting's existing
                        // facts are dropped before the new ones are inserted.
                        if ((process.GetParameter("RECREATE") as bool?) ?? cs.IsDraft)
                        {
                            //очищаем
                            Hashtable cleanHashtable = new Hashtable();
                            cleanHashtable.Add("year", cs.Year);
                            // Periods 1 to 12 are months. Higher values are quarters: period 14
                            // gives quarter 2 with month 0.
                            if (cs.Period < 13)
                            {
                                cleanHashtable.Add("quarter", 0);
                                cleanHashtable.Add("month", cs.Period);
                            }
                            else
                            {
                                cleanHashtable.Add("quarter", cs.Period - 12);
                                cleanHashtable.Add("month", 0);
                            }
                            List<Guid> schetIds = process.GetParameter("SCHET_IDS") as List<Guid>;
                            if (schetIds != null && schetIds.Count > 0)
                            {//необходимо очистить только факты выделенных счётов
                                // Passes the account ids as an element named ids with one id child
                                // per Guid, so only those accounts' facts are dropped.
                                XmlDocument schetIdsDocument = new XmlDocument();
                                XmlNode schetIdsElement = schetIdsDocument.AppendChild(schetIdsDocument.CreateElement("ids"));
                                foreach (Guid schetId in schetIds)
                                {
                                    schetIdsElement.AppendChild(schetIdsDocument.CreateElement("id"))
                                            .InnerText = $"{schetId}";
                                }
                                cleanHashtable.Add("ids", schetIdsDocument.OuterXml);
                            }
                            SqlProvider.ExecProc("sp_DropSchetItemFacts", cleanHashtable);
                        }

                        CancellationToken cancellationToken = writer.CancellationToken;
                        // Present only when RunFactCalculation found facts. Because the bag is set
                        // only when non-empty, count is never zero in the progress division below.
                        ConcurrentBag<SCHET_ITEM_FAKT> entityBag = process.GetValue("INSERT_FACT_ITEMS") as ConcurrentBag<SCHET_ITEM_FAKT>;
                        if (entityBag != null)
                        {
                            int i = 0;
                            int count = entityBag.Count;
                            int warnings = (process.GetValue("FACT_WARNINGS") as int?).GetValueOrDefault();
                            System.Diagnostics.Stopwatch lockStopwatch = (System.Diagnostics.Stopwatch)process.GetSystemValue("ProcessLockerStopwatch");
                            // Inserts facts one at a time with history writing turned off.
                            // Progress goes from 50 towards 90: with 200 facts, item 100 reports
                            // 50 + 4000 / 200 = 70.
                            foreach (SCHET_ITEM_FAKT item in entityBag)
                            {
                                cancellationToken.ThrowIfCancellationRequested();
                                Process itemsProcess = EntityProcesses.Insert(item);
                                itemsProcess.SetParameter("DisableHistoryWriting", true);
                                itemsProcess.Execute();
                                ProcessStatusWindow.SetStatus(receiver, CreateMessage(cs, "Сохранение записей факта", warnings, errorLog.Count, lockStopwatch), 50 + i++ * 40 / count);
                            }
                        }
                        var lateItemFacts = process.GetValue("LATE_VALUE_CALCULATION") as Dictionary<Identity, List<FACT_SETTING_CALCULATION_INFO>>;
                        if (lateItemFacts != null && lateItemFacts.Count > 0)
                        { //обновляем факты, зависящие от позднее рассчитанных
                            // Selects full facts of the setting's year that belong to cases
                            // holding any late-calculated fact. They are limited to the selected
                            // accounts, and to the month or quarter derived as in the drop step.
                            DynamicStatement schetItemFactCriterion = new DynamicStatement();
                            schetItemFactCriterion.Add(new ASTCompare(SCHET_ITEM_FAKT.siaIsFull, new Constant(true)));
                            schetItemFactCriterion.Add(new ASTCompare(SCHET_ITEM_FAKT.siaPeriodYear, new Constant(cs.Year)));
                            schetItemFactCriterion.Add(new ASTNestedQuery("IES.SCHET_ITEM_FAKT",
                                    new Path(SCHET_ITEM_FAKT.sipSchetSluch, SCHET_SLUCH.sicSchetItemFakts),
                                    new ASTCompare(SCHET_ITEM_FAKT.siaLateValueCalculation, new Constant(true))));
                            List<Guid> schetIds = process.GetParameter("SCHET_IDS") as List<Guid>;
                            if (schetIds != null && schetIds.Count > 0)
                            {
                                schetItemFactCriterion.Add(new ASTCompare(new Path(SCHET_ITEM_FAKT.sipSchetSluch, SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet),
                                    new Constant(schetIds.ToArray()), ComparisonOperator.In));
                            }
                            if (cs.Period < 13)
                            {
                                schetItemFactCriterion.Add(new ASTCompare(SCHET_ITEM_FAKT.sichPlanMonth, new Constant(cs.Period)));
                            }
                            else
                            {
                                schetItemFactCriterion.Add(new ASTCompare(SCHET_ITEM_FAKT.sichPlanQuarter, new Constant(cs.Period - 12)));
                            }
                            TableCreator schetItemFactCreator = new TableCreator("IES.SCHET_ITEM_FAKT", schetItemFactCriterion);
                            schetItemFactCreator.DeltaBefore = true;
                            // Loads the late flag, each section's link and every field the late
                            // settings need to recompute values.
                            EntityStructure schetItemFactStructure = new EntityStructure();
                            schetItemFactStructure.Add(SCHET_ITEM_FAKT.siaLateValueCalculation);
                            foreach (Identity scriptingDict in lateItemFacts.Keys)
                            {
                                schetItemFactStructure.Add(scriptingDict);
                            }
                            foreach (FACT_SETTING_CALCULATION_INFO info in lateItemFacts.Values.SelectMany(infos => infos))
                            {
                                schetItemFactStructure.AddRange(info.FactStructure);
                            }
                            schetItemFactCreator.Projection = schetItemFactStructure;
                            foreach (SCHET_ITEM_FAKT schetItemFakt in schetItemFactCreator.Execute())
                            {
                                cancellationToken.ThrowIfCancellationRequested();

                                // For each section, finds the setting whose record key equals the
                                // fact's linked reference. A null link or no match applies
                                // nothing.
                                foreach (Identity dict in lateItemFacts.Keys)
                                {
                                    EvaluationContext link = (EvaluationContext)schetItemFakt.GetLink(dict);
                                    FACT_SETTING_CALCULATION_INFO curInfo = lateItemFacts[dict]
                                        .FirstOrDefault(info => link != null && info.RecordKey.Equals(link.GetReference()));
                                    if (curInfo != null)
                                    {
                                        curInfo.ApplyLateValues(schetItemFakt);
                                    }
                                }
                                // Every selected fact is updated, whether or not late values were
                                // applied.
                                EntityProcesses.Update(schetItemFakt).Execute();
                            }
                            return;
                        }
                        break;
                    }
                #endregion
                #region GroupAndConnectPlanFactProcess
                case "GroupAndConnectPlanFactProcess":
                    {
                        // Null when RunFactCalculation built no generator; the step then does
                        // nothing.
                        PlanFactCalculationInfo generator = (PlanFactCalculationInfo)process.GetValue("CLASSIFICATION_SCRIPTS_GENERATOR");
                        if (generator == null)
                        {
                            break;
                        }
                        ClassificationScriptWriter.Write(generator.FactScripts, generator.Settings);
                        ClassificationScriptWriter.Write(generator.PlanScripts, generator.Settings);
                        // Fact and plan scripts are always written; grouping scripts only when bit
                        // 2 of the grouping flags is set.
                        if (((process.GetParameter("GroupingFlagsParam") as int?).GetValueOrDefault() & 2) != 2)
                        {
                            break;
                        }
                        ClassificationScriptWriter.Write(generator.GroupingScripts, generator.Settings);
                        return;
                    }
                #endregion
                default:
                    {
                        base.SaveFactResults(process, resultSender);
                        break;
                    }
            }
        }
        finally
        {
            if (writer != null)
                writer.Dispose();
        }
    }

    /// <summary>
    /// Reports the result of the mass calculation: warnings, errors and a notice to the caller.
    /// Other steps go to the base class.
    /// </summary>
    public override void CompleteFactCalculation(Process process, ProcessOutput resultSender)
    {
        SynchronousProcessStatusWriter writer = new SynchronousProcessStatusWriter(process);
        try
        {
            IStatusReceiver receiver = ProcessStatusWindow.GetReceiver(process) ?? ProcessStatusWindow.GetReceiver(process.Caller);
            switch (process.Name)
            {
                #region CreateSchetItemFactsMass
                case "CreateSchetItemFactsMass":
                    {
                        FACT_CALC_SETTING cs = (FACT_CALC_SETTING)process.Argument;
                        ConcurrentBag<string> errorLog = process.GetValue("FACT_ERRORS") as ConcurrentBag<string> ?? new ConcurrentBag<string>();
                        int warnings = (process.GetValue("FACT_WARNINGS") as int?).GetValueOrDefault();
                        System.Diagnostics.Stopwatch lockStopwatch = (System.Diagnostics.Stopwatch)process.GetSystemValue("ProcessLockerStopwatch");
                        ProcessStatusWindow.SetStatus(receiver, CreateMessage(cs, "Группировка записей факта", warnings, errorLog.Count, lockStopwatch), 90);
                        // Warnings are always returned. The error list is returned and logged only
                        // when it is non-empty.
                        resultSender.Add("WARNINGS", warnings);
                        if (errorLog.Count > 0)
                        {
                            resultSender.Add("ERROR_LIST", errorLog.ToList());
                            foreach (string error in errorLog)
                            {
                                Logger.Log(error, "PlanDictionaryHolder", LogLevel.Error);
                            }
                        }
                        string message = CreateMessage(cs, "Операция завершена", warnings, errorLog.Count, lockStopwatch);
                        // When the process was started directly rather than nested, grouping for
                        // the setting runs here and progress ends at 100. Otherwise it stays at
                        // 90.
                        if (process.Caller.Name == process.Name)
                        {
                            PlanFactProcesses.CreateGrouping(cs, GroupingFlags.None, InclusivePeriod.BackwardPeriod).Execute();
                            ProcessStatusWindow.SetStatus(receiver, message, 100);
                        }
                        else
                        {
                            ProcessStatusWindow.SetStatus(receiver, message, 90);
                        }
                        // Sends an informational message box carrying the final status text back
                        // to the caller.
                        resultSender.Add(process.Caller, new Process("GenerateMessageBoxOnClient",
                            new NoticeMessageBoxArgs
                            {
                                NoticeType = NoticeMessageBoxType.Info,
                                Caption = "Расчёт факта",
                                Priority = NoticeMessageBoxPriority.High,
                                Message = message
                            }));
                        return;
                    }
                #endregion
                default:
                    {
                        base.CompleteFactCalculation(process, resultSender);
                        break;
                    }
            }
        }
        finally
        {
            if (writer != null)
                writer.Dispose();
        }
    }

    #endregion

    /// <summary>
    /// Builds a grouping generator outside a process run, with BackwardPeriod and no grouping flag.
    /// Null dates become the current date, and Initialize must have run, since the holder reference
    /// is used.
    /// </summary>
    internal PlanFactCalculationInfo CreateClassificationScript(DateTime? beginDate, DateTime? endDate, int projection,
                                                int month, int quarter)
    {
        DateTime curDate = DateUtil.CurrentDate;
        DateTime holderBeginDate = beginDate ?? curDate,
                 holderEndDate = endDate ?? curDate;
        PLAN_SECTION[] sections = _planSectionHolderReference.Get<PlanSectionHolder>().GetSections();
        EntityStructure loadStructure;
        var planFactSections = GetDictonaryInformation(holderBeginDate, holderEndDate,
            PlanFactCalculationType.Grouping, sections, out loadStructure);
        return new PlanFactCalculationInfo(sections, projection, month, quarter, InclusivePeriod.BackwardPeriod, false, planFactSections);
    }

    #region PlanFactProcessInfo

    /// <summary>
    /// Builds a status line: the message, the period description, year and open or closed state,
    /// then counts and elapsed time. With 3 warnings and no errors, only the matching count is
    /// added, followed by a comma and a space.
    /// </summary>
    private static String CreateMessage(FACT_CALC_SETTING setting, String message, int warnings, int errors, System.Diagnostics.Stopwatch watch)
    {
        StringBuilder builder = new StringBuilder(message ?? "");
        builder.Append($" [{PeriodFormatter.GetDescription(setting.Period, null, null)} "
            + $"{setting.Year} ({(setting.IsClosed ? "закрыт" : "открыт")})]. ");
        if (warnings > 0 || errors > 0)
        {
            builder.Append("");
            if (warnings > 0)
            {
                builder.Append($"сопоставления - {warnings}, ");
            }
            if (errors > 0)
            {
                builder.Append($"критических - {errors}, ");
            }
        }
        else builder.Append("");
        // The hh:mm:ss format shows hours only up to 23, so days of elapsed time are not shown. A
        // null stopwatch shows zero.
        builder.Append($"время выполнения: {(watch != null ? watch.Elapsed : TimeSpan.Zero):hh\\:mm\\:ss}");
        return builder.ToString();
    }

    /// <summary>
    /// Получает сведения о связанных справочниках.
    /// </summary>
    /// <param name="beginDate">Дата начала.</param>
    /// <param name="endDate">Дата окончания.</param>
    /// <param name="calculationType">Вид расчёта.</param>
    /// <param name="dictionaries">Справочники.</param>
    /// <param name="loadStructure">Структура загрузки, необходимая для проверки условий.</param>
    /// <returns>Сведения о связанных справочниках.</returns>
    private static Dictionary<Identity, List<FACT_SETTING_CALCULATION_INFO>> GetDictonaryInformation(DateTime beginDate,
        DateTime endDate, PlanFactCalculationType calculationType, IEnumerable<PLAN_SECTION> dictionaries, out EntityStructure loadStructure)
    {
        // Shared across all sections, so page queries load the fields of every section's
        // conditions and settings.
        loadStructure = new EntityStructure();
        Dictionary<Identity, List<FACT_SETTING_CALCULATION_INFO>> bag = new Dictionary<Identity, List<FACT_SETTING_CALCULATION_INFO>>();
        foreach (PLAN_SECTION param in dictionaries)
        {
            // Fact mode takes every section; Grouping mode takes only sections whose calculation
            // kind is 1.
            if (calculationType == PlanFactCalculationType.Fact
                || calculationType == PlanFactCalculationType.Grouping && param.CalculationKind == 1)
            {
                DictionaryDescriptor dictionary = DictionaryRegistry.GetById(param.DictionaryId);
                Identity settingLink = new Identity(ClassificationSettingLinks.Get(dictionary.TableName).LinkName);
                LexemCollection additionalProjection = new LexemCollection();
                if (!string.IsNullOrEmpty(param.ProjectionFilter))
                {
                    additionalProjection = ProjectionParser.Parse(param.ProjectionFilter);
                }
                DynamicStatement criterion = new DynamicStatement();
                // One parsed condition per section. Every setting of the section receives it and
                // RunFactCalculation puts it into each link query.
                Lexem condition = null;
                if (!string.IsNullOrEmpty(param.Condition))
                {
                    condition = ExpressionParser.Parse(param.Condition);
                    condition.CollectStructure(loadStructure);
                }
                // Wraps the link condition with the begin and end dates in a function call, so
                // only settings valid in that range are loaded.
                if (!string.IsNullOrEmpty(param.LinkCondition))
                {
                    Lexem linkCondition = ExpressionParser.Parse(param.LinkCondition);
                    DynamicStatement linkStatement = new DynamicStatement();
                    linkStatement.Add(linkCondition);
                    criterion.Add(new FunctionCall(new LexemList(new Lexem[]
                    {
                        linkStatement,
                        new Constant(beginDate),
                        new Constant(endDate)
                    })));
                }
                LexemList projection = new LexemList(ProjectionBuilder.Create(new Identity(dictionary.KeyField.Name), settingLink));
                switch (calculationType)
                {
                    // Only fact mode appends the section's extra projection; grouping mode instead
                    // requires the setting's field name comparison.
                    case PlanFactCalculationType.Fact:
                        foreach (Lexem lexem in additionalProjection)
                        {
                            projection.Add(lexem);
                        }
                        break;
                    case PlanFactCalculationType.Grouping:
                        criterion.Add(new ASTCompare(new Path(settingLink, CLASSIFICATION_SETTING.siaFieldName), new Constant(null), true));
                        break;
                }
                // An empty criterion becomes null so the settings query runs without a filter.
                if (criterion.Count == 0)
                {
                    criterion = null;
                }
                SimpleQuery settingQuery = new SimpleQuery(dictionary.TableName, criterion);
                settingQuery.IsolationLevel = IsolationLevel.Snapshot;
                settingQuery.Projection = projection;
                // This order decides matching precedence in RunFactCalculation, where the first
                // regular match ends a section's scan.
                settingQuery.AddOrder(new Path(settingLink, CLASSIFICATION_SETTING.siaPriority));
                settingQuery.AddOrder(new Path(settingLink, CLASSIFICATION_SETTING.siaCondition), true);
                settingQuery.AddOrder(new Identity(dictionary.KeyField.Name));
                List<FACT_SETTING_CALCULATION_INFO> calcInfo = new List<FACT_SETTING_CALCULATION_INFO>();
                using (DataCommand command = new DataCommand(settingQuery, (string)null))
                using (IDataReader reader = command.ExecuteReader(null))
                {
                    while (reader.Read())
                    {
                        try
                        {
                            FACT_SETTING_CALCULATION_INFO info = new FACT_SETTING_CALCULATION_INFO(reader, condition,
                                param.CalculationKind == 1, param.UseHistory, 0);
                            loadStructure.AddRange(info.LoadStructure);
                            calcInfo.Add(info);
                        }
                        catch (Exception ex)
                        {
                            // Logs the row's identifying columns and rethrows, so one unreadable
                            // setting aborts loading for all sections.
                            Logger.Log($"Произошла ошибка при чтении настроек записи справочника {reader.GetValue(3)}|{reader.GetValue(4)}:\r\n{ex}", "PlanFactCalculationHolder", LogLevel.Error);
                            throw;
                        }
                    }
                }
                // Keyed by the section's fact field name; Dictionary.Add throws if two sections
                // share one.
                bag.Add(new Identity(param.FactFieldName), calcInfo);
            }
        }
        return bag;
    }

    #endregion
}
