/*
 * Computes fact records for a fact-calculation setting, then groups them and matches them against
 * plan records, in two registered processes that run through Prepare, Execute and PostExecute. For
 * the fact process, Prepare validates the setting, pages through matching cases in parallel and
 * builds fact items in memory. Execute optionally drops earlier facts, inserts the built items one
 * by one and fills in deferred values. PostExecute reports warnings and errors and, when the fact
 * process is the head process, runs the grouping process. The phases pass state through process
 * data keys, so Prepare must run first in each pair.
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
using GEst;
using GEst.Common;
using GEst.Common.UI;
using GEst.Description;
using GEst.Expression;
using GEst.Processes;
using GEst.Processes.LowLevel;
using IXRARIX.Entities;
using IXRARIX.Entities.PlanFact;
using IXRARIX.Entities.Processes;
using IXRARIX.Processes;
using IXRARIX.Processes.PlanFact;
using RaldaVia.Common;
using RaldaVia.Common.Logging;
using RaldaVia.Exceptions;
using RaldaVia.Extensions.BaseObject;
using RaldaVia.Server;
using RaldaVia.Server.ProcessTaskExtensions;
using static RaldaVia.Common.Utilities;
using Stopwatch = System.Diagnostics.Stopwatch;
using CreateSchetItemFactsMass = IXRARIX.Processes.CreateSchetItemFactMassProcess;
using PlanDictionaryHolder = IXRARIX.Server.Holders.PlanFactCalculation.PlanFactCalculationHolder;

namespace IXRARIX.Server.Holders.PlanFactCalculation
{
    /// <summary>
    /// Холдер для расчёта факта.
    /// </summary>
    internal class PlanFactCalculationHolder : HolderBase
    {
        /// <summary>
        /// Component info of the section holder, resolved in Initialize; Prepare and
        /// GetScriptsGenerator read sections through it, so both need Initialize to have run.
        /// </summary>
        private ComponentInfo _planSectionHolderInfo;

        /// <summary>
        /// Ключ холдера
        /// </summary>
        public static ComponentKey Key = new ComponentKey("IES", nameof(PlanFactCalculationHolder));
        /// <summary>
        /// Текущий инстанс холдера
        /// </summary>
        public static PlanFactCalculationHolder CurrentHolder;

        /// <summary>
        /// Конструктор.
        /// </summary>
        public PlanFactCalculationHolder()
        {
            // Each construction overwrites the static CurrentHolder, so it always points at the
            // most recently created instance.
            Description = "Холдер расчета фактических и плановых показателей";
            CurrentHolder = this;
        }

        /// <summary>
        /// Инициализация холдера
        /// </summary>
        /// <param name="info"></param>
        public override void Initialize(ComponentInfo info)
        {
            base.Initialize(info);
            // Only the component info is stored here; the holder instance itself is fetched with
            // Get each time it is needed.
            _planSectionHolderInfo = info.Provider.GetComponentInfo(PlanSectionHolder.Key);
        }

        /// <summary>
        /// Получить ссылки на другие холдеры.
        /// </summary>
        /// <returns></returns>
        public override IList<ComponentKey> GetReferences()
        {
            // Declares the section holder and the fact-setting holder as references; both are used
            // by Prepare.
            var references = base.GetReferences();
            references.Add(PlanSectionHolder.Key);
            references.Add(FactCalcSettingHolder.Key);
            return references;
        }

        /// <summary>
        /// Получить список всех процессов по холдеру.
        /// </summary>
        /// <returns></returns>
        public override List<ProcessKey> GetProcessKeys()
        {
            var result = base.GetProcessKeys();
            // The fact process is keyed to the FACT_CALC_SETTING entity, so its process object is
            // a setting. The grouping process has no entity, and its object is cast to int in
            // Prepare.
            result.Add(new ProcessKey(nameof(CreateSchetItemFactsMass), FACT_CALC_SETTING.EntityName));
            result.Add(new ProcessKey(nameof(GroupAndConnectPlanFactProcess), (string)null));
            return result;
        }

        /// <summary>
        /// Действия перед выполнением процесса.
        /// </summary>
        /// <param name="process"></param>
        /// <param name="processOutput"></param>
        public override void Prepare(Process process, ProcessOutput processOutput)
        {
            // The token provider is disposed at the end of the switch, so the token it hands out
            // is only meant for work done inside this call, including the parallel loops.
            using (ProcessTokenProvider tokenProvider = new ProcessTokenProvider(process))
            {
                // Status text and progress go to the process's own thread object, or to the head
                // process's one when this process has none.
                var th = process.ThreadObject ?? process.GetHeadProcess().ThreadObject;
                switch (process.Name)
                {
                    case nameof(CreateSchetItemFactsMass):
                        {
                            // Moving, sorting and returning a result are turned off for this
                            // process.
                            process.DisableMoving = true;
                            process.DisableSorting = true;
                            process.NeedReturn = false;

                            th.SetProcesStatus("Ожидание завершения выполнения другого процесса");

                            // The incoming setting is only used for its ID; a fresh copy is loaded
                            // from the setting holder and put back as the process object, so
                            // Execute and PostExecute work with that copy.
                            FACT_CALC_SETTING setting = (FACT_CALC_SETTING)process.Object;
                            setting = FactCalcSettingHolder.CurrentHolder.GetSetting(setting.FactCalcSettingID.Value);
                            process.Object = setting;

                            // Collects validation messages, and later the exception text of any
                            // failed page. A non-empty bag makes Execute return at once and is
                            // reported by PostExecute.
                            var errors = new ConcurrentBag<string>();

                            // The head process's name is passed as the validation context, and the
                            // merged results are reduced to their error texts.
                            var vc = new ValidationContext() { Context = process.GetHeadProcess().Name };
                            foreach (var vcr in ValidateErrorsCollection.MergeValidations(setting.Validate(vc)))
                                errors.Add(vcr.ErrorText);

                            // If validation failed, nothing else is prepared; only FACT_ERRORS is
                            // stored, at the end of the case.
                            if (errors.Count == 0)
                            {
                                // The preparation procedure and, when CLOSE_SETTING is true, an
                                // update that marks the setting closed are added as child
                                // processes. They are added before the case count is known, so
                                // they are queued even when no cases match.
                                process.Add(ExecStoredProcedureProcess.Create("sp_FactCalcPrepare", new Hashtable() {
                            { "setting", setting.FactCalcSettingID.Value }
                        }));

                                bool? closeSetting = process.GetParameterValue("CLOSE_SETTING") as bool?;
                                if (closeSetting == true)
                                {
                                    setting.IsClosed.Value = true;
                                    process.Add(KernelUpdateProcess.Create(setting));
                                }


                                // processed and warnings are changed from parallel workers through
                                // Interlocked. needLateCalculate is only ever set to true.
                                int processed = 0;
                                int warnings = 0;
                                bool needLateCalculate = false;

                                // The RECREATE parameter, when it is a bool, overrides the
                                // setting's RecalcPreviousValues flag; Execute repeats the same
                                // rule to decide whether to drop earlier facts.
                                bool recreate = process.GetParameterValue("RECREATE") as bool? ?? setting.RecalcPreviousValues.Value;

                                DateTime now = LocalConfiguration.GetDateTime();

                                // Each entry holds the fact items built for one case; several
                                // pages add to it at the same time, hence a concurrent bag.
                                var insertFacts = new ConcurrentBag<LinkedList<SCHET_ITEM_FAKT>>();

                                var psch = _planSectionHolderInfo.Get<PlanSectionHolder>();

                                // The case filter starts from the setting's own criteria, built
                                // for the section holder's period type. It is then narrowed by an
                                // optional list of account IDs and by the setting's stored filter
                                // expression.
                                var sluchsC = setting.CreateFactCalcFilter(psch.IsMonthPeriodType);
                                var calculationSchetIds = process.GetParameter("FactCalculationSchetIdsParam") as IEnumerable<Guid>;
                                if (calculationSchetIds != null && calculationSchetIds.Any())
                                {
                                    // Restricts cases to those whose record's parent account ID is
                                    // in the given list; an empty or missing list leaves the
                                    // filter unrestricted.
                                    sluchsC.Add(new Criterion(new Path(SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet), new ConstOperand(calculationSchetIds.ToArray()), CriterionOperator.IN));
                                }

                                // The setting's filter is stored as serialized XML and is
                                // deserialized into a Lexem before being added.
                                if (!setting.FilterLexem.IsEmpty)
                                    sluchsC.Add((Lexem)XmlHRSerializer.ReadString(setting.FilterLexem.Value));

                                // Without recreate, cases that already have a full fact record are
                                // skipped. The existing criteria are wrapped in a new Criteria so
                                // that the NOT EXISTS condition is added next to them rather than
                                // inside them.
                                if (!recreate)
                                {
                                    var sluchsNonCalculatedC = new Criteria();
                                    sluchsNonCalculatedC.Add(sluchsC);
                                    sluchsC = sluchsNonCalculatedC;

                                    var calculatedItemsC = new Criteria();
                                    calculatedItemsC.Add(new Criterion((new Path(SCHET_ITEM_FAKT.siaIsFull)), new ConstOperand(true)));
                                    // The subquery links back to the outer case query through
                                    // OwnerQueryLevel = 1, so only cases that already have a full
                                    // fact record are excluded.
                                    calculatedItemsC.Add(new Criterion(new Path(SCHET_ITEM_FAKT.siaObjectID), new Path(SCHET_SLUCH.siaSchetSluchID) { OwnerQueryLevel = 1 })); // правило по совпадению ID случая и записи факта

                                    // Not = true turns the exists test into a not-exists test: a
                                    // case stays in the filter only when no SCHET_ITEM_FAKT with
                                    // IsFull true points at it.
                                    sluchsC.Add(new CriterionExists(SCHET_ITEM_FAKT.EntityName, calculatedItemsC) { Not = true });
                                }

                                // At least one section with classification type 1 is required;
                                // otherwise the calculation stops with a client-facing error
                                // before any case is queried.
                                var plans = psch.GetPlanSections();
                                if (!plans.Any(s => s.ClassificationType.Value == 1))
                                {
                                    throw new ClientInformationException("Для расчёта требуется хотя бы один раздел с типом классификации \"Параметр\"",
                                                                         "Ошибка в настройке разделов планирования");
                                }

                                // The stopwatch is read from process data and may be null;
                                // formStatusString then shows zero elapsed time.
                                var sw = process.GetData("ProcessLockerStopwatch") as Stopwatch;

                                th.SetProcesStatus(formStatusString(setting, "Запрос случаев", processed, 0, sw));

                                // One aggregate query returns the number of matching cases, the
                                // earliest DATE_1 and the latest DATE_2, in columns 0, 1 and 2 of
                                // the first row.
                                var preOR = new QueryValue(SCHET_SLUCH.EntityName, sluchsC) { Value = new LexemList() { new Count(), new Minimum(SCHET_SLUCH.siaDATE_1), new Maximum(SCHET_SLUCH.siaDATE_2) } };
                                preOR.IsolationLevel = IsolationLevel.Snapshot;

                                var prevalue = preOR.Run();
                                int sluchsCount = (int)prevalue[0, 0];

                                // With no matching cases the case ends here, so FACT_ERRORS is not
                                // stored and Execute falls back to an empty bag.
                                if (sluchsCount == 0)
                                    return;

                                int pageCount = psch.FactCalculationPageCount;
                                // The integer quotient is rounded up by adding one page. Example:
                                // 250 cases with a page size of 100 give 250 / 100 + 1 = 3 pages,
                                // at offsets 0, 100 and 200.
                                int pages = (sluchsCount / pageCount) + 1; // операция деления возвращает часть

                                int flowsCount = psch.CalculatingFlowCount;

                                // When the aggregate returns no dates, the current local time is
                                // used for that end of the range.
                                DateTime dateFrom = ((prevalue[0, 1] as DateTime?) ?? now);
                                DateTime dateTo = ((prevalue[0, 2] as DateTime?) ?? now);

                                // Classifiers for every section are loaded for the date range that
                                // covers all matching cases. requiredAttributes collects the paths
                                // their conditions need, which each page query then loads.
                                var classifiers = collectClassifiers(dateFrom,
                                                                     dateTo,
                                                                     ClassifiersRequestType.Calculate,
                                                                     plans,
                                                                     out var requiredAttributes);

                                th.SetProcesStatus(formStatusString(setting, "Анализ случаев", processed, 0, sw), 20);

                                // The same token cancels both the page loop and the nested
                                // per-classifier loop and is checked at each step inside them.
                                var token = tokenProvider.Token;

                                var po = new ParallelOptions() { CancellationToken = token };
                                // A flow count of zero leaves MaxDegreeOfParallelism at its
                                // default; any other value caps both parallel loops that share
                                // these options.
                                if (!flowsCount.Equals(0)) po.MaxDegreeOfParallelism = flowsCount;

                                // The parsed readiness and month expressions are read once,
                                // outside the loop, and shared by all pages.
                                var calculationReadyLexem = setting.CalculationReadyParsed;
                                var monthLexem = setting.MonthLexemParsed;

                                // Each iteration loads one page of cases by offset and builds
                                // their fact items. An exception in a page, including
                                // cancellation, is caught and recorded as an error text instead of
                                // stopping the other pages.
                                Parallel.For(0, pages, po, (index) =>
                                {
                                    try
                                    {
                                        // Cases are read in ID order (set below), so the
                                        // Top/Offset pages do not overlap from one page to the
                                        // next.
                                        var query = new Query(SCHET_SLUCH.EntityName, sluchsC)
                                        {
                                            Top = pageCount,
                                            Offset = index * pageCount,
                                            TempTableMode = true,
                                            IsolationLevel = IsolationLevel.Snapshot
                                        };

                                        // Along with the case's facts, ID, payment and account
                                        // month, the page loads every path used by the readiness
                                        // and month expressions and by the classifiers'
                                        // conditions, so that evaluating them needs no extra
                                        // loading.
                                        PathsCollection returnAttributes = new PathsCollection();
                                        // SchetSluchs
                                        returnAttributes.Add(SCHET_SLUCH.sicSchetItemFakts);
                                        returnAttributes.Add(SCHET_SLUCH.siaIDCASE);
                                        returnAttributes.Add(new Path(SCHET_SLUCH.sipSchetOplata, SCHET_OPLATA.sichSchetOplata));
                                        returnAttributes.Add(new Path(SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet, SCHET.sichMONTH));

                                        // ClassificationsFilter
                                        CollectRequiredAttributes(calculationReadyLexem, returnAttributes);
                                        // CalculationMonthFilter
                                        CollectRequiredAttributes(monthLexem, returnAttributes);
                                        // Roles
                                        returnAttributes.Add(requiredAttributes);

                                        query.ReturnAttributes = returnAttributes;
                                        query.AddLexemToOrderBy(SCHET_SLUCH.siaSchetSluchID);

                                        // The asynchronous query is waited on synchronously, since
                                        // the parallel body itself is synchronous.
                                        QueryResult sluchs = query.RunQueryAsync(token).Result;

                                        // One Apartment per page; the fact items and the attribute
                                        // instances for all cases of the page are created through
                                        // it.
                                        Apartment appartment = new Apartment();

                                        foreach (var sluchbo in sluchs)
                                        {
                                            SCHET_SLUCH sluch = (SCHET_SLUCH)sluchbo;

                                            var schetItems = new Dictionary<StepString, IEnumerable<Classifier>>();

                                            token.ThrowIfCancellationRequested();

                                            // The case's loaded fact collection is emptied before
                                            // new items are built for it.
                                            sluch.SchetItemFakts.GetRealList().Clear();

                                            // Only cases for which the readiness expression
                                            // evaluates to boolean true get fact items; any other
                                            // result, including null, skips the case but still
                                            // counts it as processed.
                                            object calculationReady = Lexem.AsValue(calculationReadyLexem.Evaluate(sluch, null));

                                            if (calculationReady is bool && (bool)calculationReady)
                                            {
                                                // The month comes from the setting's month
                                                // expression; when that gives null, the month of the
                                                // case's account is used.
                                                object month = Lexem.AsValue(monthLexem.Evaluate(sluch, null)) ?? sluch.SchetZap.Schet.MONTH.Value;

                                                // Only int, long and decimal values are accepted as
                                                // the month; any other type, such as a string, stops
                                                // the page with a client error that ends up in the
                                                // error list.
                                                if (!(month is int || month is long || month is decimal)) // спасибо легковесам которые не приводят числовые типы!
                                                    throw new ClientInformationException($"Тип {month?.GetType()} не поддерживается в качестве значения месяца для отчётного периода расчёта",
                                                                                         "Ошибка выполнения операции");

                                                // After the type check the value is converted to an
                                                // integer so it can be unboxed as int.
                                                month = RaldaVia.SDProcessing.U.ChangeType(month, DataType.Integer);
                                                int monthInt = (int)month;

                                                // Each key is one section alias; for each one the
                                                // case gets a set of matching classifiers, or none.
                                                foreach (StepString stepString in classifiers.Keys)
                                                {
                                                    token.ThrowIfCancellationRequested();

                                                    // применимые
                                                    var applicable = new ConcurrentBag<Classifier>();
                                                    // отложенные
                                                    var lateValueCalculation = new ConcurrentBag<Classifier>();

                                                    // комплекс
                                                    var classification = classifiers[stepString];

                                                    // Classifiers marked for late value calculation are
                                                    // kept whenever they classify the case. Other
                                                    // classifiers are only tested while no late one has
                                                    // been found yet, and non-parameter ones only while
                                                    // the applicable bag is still empty; parameter ones
                                                    // are always tested.
                                                    Parallel.ForEach(classification, po, (classifier) =>
                                                    {
                                                        if (classifier.LateValueCalculation)
                                                        {
                                                            if (classifier.IsSluchClassified(sluch))
                                                                lateValueCalculation.Add(classifier);
                                                        }
                                                        else if (lateValueCalculation.Count == 0)
                                                        {
                                                            if ((applicable.Count == 0 || classifier.IsParameter) && classifier.IsSluchClassified(sluch))
                                                                applicable.Add(classifier);
                                                        }
                                                    });

                                                    // Whether the section is required and whether it is
                                                    // a parameter section are read from its first
                                                    // classifier. An empty section counts as required
                                                    // and non-parameter.
                                                    bool required = classification.FirstOrDefault()?.IsRequired ?? true; // обязательный справочник
                                                    bool parameter = classification.FirstOrDefault()?.IsParameter ?? false; // справочник является параметром

                                                    // Late matches take precedence. Otherwise a
                                                    // non-parameter section keeps only the applicable
                                                    // classifier with the lowest Order, and a parameter
                                                    // section keeps all of them. A non-required section
                                                    // with no match still gets an empty entry, so it
                                                    // counts towards completeness.
                                                    if (lateValueCalculation.Count > 0)
                                                        schetItems.Add(stepString, lateValueCalculation);
                                                    else if (applicable.Count > 0 || !required)
                                                    {
                                                        if (!parameter)
                                                            schetItems.Add(stepString, applicable.OrderBy(c => c.Order).Take(1));
                                                        else
                                                            schetItems.Add(stepString, applicable);
                                                    }
                                                }


                                                // A case is full only when every section got an
                                                // entry. Example: with 4 sections and a required one
                                                // that has no match, 3 of 4 entries exist, so isFull
                                                // is false and a warning is counted.
                                                bool isFull = classifiers.Count == schetItems.Count;
                                                if (!isFull)
                                                    Interlocked.Increment(ref warnings);

                                                // The case's items are expanded section by section
                                                // into every combination of the chosen classifiers.
                                                var sluchInserts = new LinkedList<SCHET_ITEM_FAKT>();

                                                foreach (KeyValuePair<StepString, IEnumerable<Classifier>> ck in schetItems)
                                                {
                                                    token.ThrowIfCancellationRequested();

                                                    // The first section that contributes classifiers
                                                    // starts the list with one item per classifier. An
                                                    // entry with no classifiers adds nothing, so the
                                                    // next section starts the list instead.
                                                    if (sluchInserts.Count == 0)
                                                        foreach (var c in ck.Value)
                                                        {
                                                            token.ThrowIfCancellationRequested();

                                                            // The item is created with the setting's year and
                                                            // the computed month, and the section's attribute is
                                                            // set to an instance of the classifier's object.
                                                            SCHET_ITEM_FAKT item = c.CreateSchetItemFact<SCHET_ITEM_FAKT_SLUCH>(setting.PeriodYear.Value, monthInt, sluch, c.LateValueCalculation, appartment);
                                                            item.SetAttribute(ck.Key, appartment.GetInstance(c.ObjectKey.Entity, c.ObjectKey.ObjectId));
                                                            item.IsFull.Value = isFull;
                                                            sluchInserts.AddLast(item);

                                                            // Any item that needs late values means a deferred
                                                            // pass must run in Execute.
                                                            if (item.LateValueCalculation.Value) needLateCalculate = true;
                                                        }
                                                    else
                                                    {
                                                        // For a later section, the first classifier is
                                                        // written onto every existing item and each further
                                                        // classifier clones the original items. Example:
                                                        // section A gives 2 items; section B with 3
                                                        // classifiers sets B on those 2 and adds 2 clones
                                                        // each for the second and third, 6 items in all.
                                                        int originalSluchInsertsCount = sluchInserts.Count;
                                                        bool firstClassifier = true;

                                                        foreach (var c in ck.Value)
                                                        {
                                                            token.ThrowIfCancellationRequested();

                                                            // The first classifier also applies its value and
                                                            // merges its late flag into each existing item.
                                                            if (firstClassifier)
                                                            {
                                                                firstClassifier = false;

                                                                foreach (var item in sluchInserts)
                                                                {
                                                                    token.ThrowIfCancellationRequested();

                                                                    item.SetAttribute(ck.Key, appartment.GetInstance(c.ObjectKey.Entity, c.ObjectKey.ObjectId));
                                                                    c.SetValue(item, sluch);
                                                                    item.LateValueCalculation.Value |= c.LateValueCalculation;
                                                                }
                                                            }
                                                            else
                                                            {
                                                                // originalSluchInsertsCount stops the walk before
                                                                // the clones appended during this loop, so new items
                                                                // are only made from the items that existed before
                                                                // this section.
                                                                int i = 0;
                                                                var item = sluchInserts.First;
                                                                while (item != null && i < originalSluchInsertsCount) // добавляем только от имеющихися, нужно, чтобы предусмотреть не применимые по параметрам
                                                                {
                                                                    token.ThrowIfCancellationRequested();

                                                                    SCHET_ITEM_FAKT itemOld = item.Value;

                                                                    // The clone keeps the late flag of the item it comes
                                                                    // from.
                                                                    SCHET_ITEM_FAKT itemNew = c.CreateSchetItemFact<SCHET_ITEM_FAKT_SLUCH>(setting.PeriodYear.Value, monthInt, sluch, itemOld.LateValueCalculation.Value, appartment);

                                                                    // The clone takes this section's value from the
                                                                    // current classifier and the other sections' values
                                                                    // from the original item through GetTheSame, or null
                                                                    // where the original has none.
                                                                    foreach (StepString stepString2 in classifiers.Keys)
                                                                    {
                                                                        if (ck.Key == stepString2)
                                                                            itemNew.SetAttribute(stepString2, appartment.GetInstance(c.ObjectKey.Entity, c.ObjectKey.ObjectId));
                                                                        else
                                                                            itemNew.SetAttribute(stepString2, ((BaseObject)itemOld.GetAttribute(stepString2))?.GetTheSame());
                                                                    }

                                                                    itemNew.IsFull.Value = isFull;
                                                                    sluchInserts.AddLast(itemNew);

                                                                    if (itemNew.LateValueCalculation.Value) needLateCalculate = true;

                                                                    item = item.Next;
                                                                    i++;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }

                                                // The whole list for the case is added as one entry,
                                                // even when it is empty.
                                                insertFacts.Add(sluchInserts);
                                            }

                                            // Counted for every case in the page, whether or not
                                            // it was ready for calculation.
                                            Interlocked.Increment(ref processed);

                                            // Analysis progress runs from 20 to 50. Example: after
                                            // 50 of 200 cases, 20 + 50 * 30 / 200 = 27.
                                            th.SetProcesStatus(formStatusString(setting, "Анализ случаев", warnings, errors.Count, sw),
                                                               20 + (processed * 30 / sluchsCount));
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        // The full exception text, stack included, is kept, and
                                        // the rest of this page is skipped.
                                        errors.Add(e.ToString());
                                    }
                                });

                                // This stage only stores results in process data; the actual
                                // inserts happen in Execute.
                                th.SetProcesStatus(formStatusString(setting, "Сохранение результатов", warnings, errors.Count, sw), 50);

                                // Warnings are stored for Execute and PostExecute status messages
                                // and for the WARNINGS output.
                                process.SetDataValue("FACT_WARNINGS", warnings);

                                // A transaction is requested and the built items stored only when
                                // at least one item was created across all cases.
                                if (insertFacts.SelectMany(f => f).Any())
                                {
                                    process.NeedTransaction = true;
                                    process.SetDataValue("INSERT_FACT_ITEMS", insertFacts);
                                }

                                // Only sections with at least one parameter classifier are passed
                                // on for the deferred pass, with their full classifier lists.
                                if (needLateCalculate)
                                {
                                    var lateValueCalculationClassifiers = classifiers.Where(ck => ck.Value.Any(c => c.IsParameter)).
                                                                                      ToDictionary(ck => ck.Key, ck => ck.Value);
                                    process.SetDataValue("LATE_VALUE_CALCULATION", lateValueCalculationClassifiers);
                                }
                            }

                            // Stored even when validation failed, so Execute and PostExecute can
                            // see the errors.
                            process.SetDataValue("FACT_ERRORS", errors);
                        }
                        break;

                    case nameof(GroupAndConnectPlanFactProcess):
                        {
                            // Grouping always asks for a transaction, whether or not scripts are
                            // prepared below.
                            process.NeedTransaction = true;

                            var plans = _planSectionHolderInfo.Get<PlanSectionHolder>().GetPlanSections();

                            var factFilter = new Criteria();
                            // Fact records with no linked ItemFact are selected, with a null
                            // comparison on each section's alias column added; this filter feeds
                            // the date range search below.
                            factFilter.Add(new Criterion(SCHET_ITEM_FAKT.sipItemFact, new ConstOperand(null)));

                            foreach (var plan in plans)
                                factFilter.Add(new Criterion(new StepString(plan.SectionAlias.Value), new ConstOperand(null), true));

                            var factQv = new QueryValue(SCHET_ITEM_FAKT.EntityName, factFilter);

                            // When no date range is found, neither generator is stored, and
                            // Execute then skips grouping entirely.
                            DatesQueryGenerator sqGen = new DatesQueryGenerator(factQv, null);
                            DateTime now = LocalConfiguration.GetDateTime();
                            // When no date range is found, no generators are stored, and Execute
                            // then skips grouping.
                            if (sqGen.TryGetCalculationDates(out var dateMin, out var dateMax))
                            {
                                // Only sections with classification type 1 produce classifiers for
                                // grouping, and missing dates are replaced by the current local
                                // time.
                                var classifiers = collectClassifiers((dateMin ?? now), (dateMax ?? now), ClassifiersRequestType.Group, plans, out var requiredAttributes);

                                // процесс группирует записи факта и сопоставляет записи плана с записями факта

                                SectionSumsScriptGenerator sssGenerator = new SectionSumsScriptGenerator(plans, classifiers);
                                // This generator is read back in Execute, which adds one raw SQL
                                // child process for each script it yields.
                                process.SetDataValue("SECTION_SUMS_SCRIPTS_GENERATOR", sssGenerator);

                                // The process object is cast to int as the fact type, so a
                                // grouping process must carry an int object.
                                int factType = (int)process.Object;
                                // Missing month or quarter parameters default to 0, missing
                                // grouping flags to None, and a missing inclusive period to
                                // InclusiveFlagsInlcudeAll.
                                int mP = process.GetParameterValue("MonthParameter") as int? ?? 0;
                                int qP = process.GetParameterValue("QuarterParameter") as int? ?? 0;
                                GroupingFlags groupingFlags = (GroupingFlags)(process.GetParameterValue("GroupingFlagsParam") as int? ?? (int)GroupingFlags.None);
                                int inclusivePeriod = process.GetParameterValue("InclusivePeriod") as int? ?? (int)InclusivePeriod.InclusiveFlagsInlcudeAll;
                                // The boolean argument is true only when the flags include
                                // CutPlan.
                                var scriptsGenerator = PlanFactScriptsGenerator.Create(plans, factType, mP, qP, (InclusivePeriod)(byte)inclusivePeriod, (GroupingFlags.CutPlan & groupingFlags) == GroupingFlags.CutPlan, classifiers);
                                process.SetDataValue("CLASSIFICATION_SCRIPTS_GENERATOR", scriptsGenerator);
                            }
                        }
                        break;

                    default:
                        base.Prepare(process, processOutput);
                        break;
                }
            }
        }

        /// <summary>
        /// Выполнить процесс.
        /// </summary>
        /// <param name="process"></param>
        /// <param name="processOutput"></param>
        public override void Execute(Process process, ProcessOutput processOutput)
        {
            using (ProcessTokenProvider tokenProvider = new ProcessTokenProvider(process))
            {
                // Execute runs both processes' main work; it uses the data stored by Prepare under
                // the same process name.
                ProcessThread th = process.ThreadObject ?? process.GetHeadProcess().ThreadObject;
                switch (process.Name)
                {
                    case nameof(CreateSchetItemFactsMass):
                        {
                            // Any error from Prepare stops the whole fact Execute: nothing is
                            // dropped, inserted or recalculated.
                            ConcurrentBag<string> errors = process.GetDataValue("FACT_ERRORS") as ConcurrentBag<string> ?? new ConcurrentBag<string>();
                            if (errors.Count > 0)
                                return;

                            var setting = (FACT_CALC_SETTING)process.Object;

                            // Same rule as in Prepare, so Prepare's choice not to skip already
                            // calculated cases goes together with dropping the existing facts
                            // here.
                            bool recreate = process.GetParameterValue("RECREATE") as bool? ?? setting.RecalcPreviousValues.Value;
                            if (recreate)
                            {
                                var procHs = new Hashtable();
                                procHs["year"] = setting.PeriodYear.Value;
                                // A period value below 13 is a month. Higher values are mapped to
                                // a quarter by subtracting 12, with month 0. Example: 14 gives
                                // quarter 2, month 0; 5 gives month 5, quarter 0.
                                if (setting.PeriodValue.Value < 13)
                                {
                                    procHs["quarter"] = 0;
                                    procHs["month"] = setting.PeriodValue.Value;
                                }
                                else
                                {
                                    procHs["quarter"] = setting.PeriodValue.Value - 12;
                                    procHs["month"] = 0;
                                }

                                var calculationSchetIds = process.GetParameter("FactCalculationSchetIdsParam") as IEnumerable<Guid>;
                                if (calculationSchetIds != null && calculationSchetIds.Any())
                                {
                                    // пересчёт необходимо выполнить только за выбранные счета
                                    var schetIdsDoc = new XmlDocument();
                                    // The selected account IDs are passed to the procedure as XML
                                    // in the form of an ids element with one id child per Guid.
                                    var schetIdsNode = schetIdsDoc.AppendChild(schetIdsDoc.CreateElement("ids"));
                                    foreach (var id in calculationSchetIds)
                                        schetIdsNode.AppendChild(schetIdsDoc.CreateElement("id")).InnerText = $"{id}";
                                    procHs["ids"] = schetIdsDoc.OuterXml;
                                }

                                // The drop runs directly inside Execute, before any insert, so old
                                // facts for the period are removed first.
                                ExecStoredProcedureProcess.Run("sp_DropSchetItemFacts", procHs);
                            }

                            var token = tokenProvider.Token;

                            // INSERT_FACT_ITEMS is absent when Prepare built no items, and then
                            // the insert step is skipped.
                            var inserts = process.GetDataValue("INSERT_FACT_ITEMS") as ConcurrentBag<LinkedList<SCHET_ITEM_FAKT>>;
                            if (inserts != null)
                            {
                                int processedInsert = 0;
                                int countInsert = inserts.Sum(f => f.Count);
                                int insertWarnings = process.GetDataValue("FACT_WARNINGS") as int? ?? 0;

                                var stopwatch = process.GetData("ProcessLockerStopwatch") as Stopwatch;

                                // Each item is inserted by its own insert process, run in order,
                                // with the cancellation token checked before each one.
                                foreach (var insert in inserts.SelectMany(f => f))
                                {
                                    token.ThrowIfCancellationRequested();

                                    var insertProc = KernelInsertProcess.Create(insert);
                                    insertProc.SetParameterValue("DisableHistoryWriting", true); // запрет записи истории, увеличение производительности для большого объёма данных

                                    insertProc.Run();

                                    // Insert progress runs from 50 up to 90. Example: 10 items,
                                    // the fifth one done with processedInsert 4 before increment,
                                    // gives 50 + 4 * 40 / 10 = 66.
                                    th.SetProcesStatus(formStatusString(setting, "Сохранение записей факта", insertWarnings, errors.Count, stopwatch),
                                                     50 + (processedInsert++ * 40 / countInsert));
                                }
                            }

                            // The cast matches the dictionary type stored by Prepare; when nothing
                            // was stored the deferred pass is skipped.
                            var needToCalculate = process.GetDataValue("LATE_VALUE_CALCULATION") as Dictionary<StepString, List<Classifier>>;
                            if ((needToCalculate?.Count ?? 0) > 0)
                            {
                                // Deferred values are filled in for full facts of the setting's
                                // year whose case has at least one fact flagged for late
                                // calculation; OwnerQueryLevel = 1 ties the inner query's ObjectID
                                // to the outer fact's ObjectID.
                                var calculatingSluchsC = new Criteria();
                                calculatingSluchsC.Add(new Criterion(SCHET_ITEM_FAKT.siaIsFull, new ConstOperand(true)));
                                calculatingSluchsC.Add(new Criterion(SCHET_ITEM_FAKT.siaPeriodYear, new ConstOperand(setting.PeriodYear.Value)));
                                var calculatingSluchsInnerC = new Criteria();
                                calculatingSluchsInnerC.Add(new Criterion(SCHET_ITEM_FAKT.siaLateValueCalculation, new ConstOperand(true)));
                                calculatingSluchsInnerC.Add(new Criterion(SCHET_ITEM_FAKT.siaObjectID, new Path(SCHET_ITEM_FAKT.siaObjectID) { OwnerQueryLevel = 1 })); // правило по совпадению ID случая и записи факта
                                calculatingSluchsC.Add(new CriterionExists(SCHET_ITEM_FAKT.EntityName, calculatingSluchsInnerC));

                                // фильтр из незаконченного расчёта (по счетам для расчета)
                                var calculationSchetIds = process.GetParameter("FactCalculationSchetIdsParam") as IEnumerable<Guid>;
                                if (calculationSchetIds != null && calculationSchetIds.Any())
                                {
                                    // Each fact description supplies its own path to the account.
                                    // The paths are chained through IsNull so that one expression
                                    // covers every fact kind in the IN filter.
                                    Lexem combinedSchetI = null;
                                    foreach (var d in SCHET_ITEM_FAKT.CollectItemFactDescriptions())
                                    {
                                        Path isPath = ((ISchetItemFact)d.TypicalObject()).SchetPath;
                                        combinedSchetI = combinedSchetI == null ? isPath : new IsNull(combinedSchetI, isPath);
                                    }

                                    calculatingSluchsC.Add(new Criterion(combinedSchetI, new ConstOperand(calculationSchetIds.ToArray()), CriterionOperator.IN));
                                }

                                // Same period rule as above: values below 13 filter by plan month,
                                // higher values by plan quarter minus 12.
                                if (setting.PeriodValue.Value < 13)
                                    calculatingSluchsC.Add(new Criterion(SCHET_ITEM_FAKT.sichPlanMonth, new ConstOperand(setting.PeriodValue.Value)));
                                else
                                    calculatingSluchsC.Add(new Criterion(SCHET_ITEM_FAKT.sichPlanQuarter, new ConstOperand(setting.PeriodValue.Value - 12)));

                                var query = new Query(SCHET_ITEM_FAKT_SLUCH.EntityName, calculatingSluchsC);
                                query.TempTableMode = true;

                                // The query loads the late flag, each section alias and every path
                                // the late classifiers say they need.
                                var attributes = new PathsCollection();
                                attributes.Add(SCHET_ITEM_FAKT.siaLateValueCalculation);

                                foreach (var composed in needToCalculate.Keys)
                                    attributes.Add(composed);
                                foreach (var classifier in needToCalculate.Values.SelectMany(c => c))
                                    attributes.Add(classifier.LateValueAttributes);

                                query.ReturnAttributes = attributes;

                                foreach (SCHET_ITEM_FAKT_SLUCH fact in query.Run())
                                {
                                    token.ThrowIfCancellationRequested();

                                    // For each section, the classifier whose ObjectKey matches the
                                    // KernelId of the object stored on the fact sets the deferred
                                    // value; when none matches, the fact is left unchanged for
                                    // that section.
                                    foreach (var composed in needToCalculate.Keys)
                                    {
                                        BaseObject parameterObject = (BaseObject)fact.GetAttribute(composed);
                                        var parameter = needToCalculate[composed].FirstOrDefault(c => c.ObjectKey == parameterObject?.KernelId);
                                        parameter?.LateSetValue(fact);
                                    }

                                    // Every returned fact is updated, one update process per fact.
                                    var update = KernelUpdateProcess.Create(fact);
                                    update.Run();
                                }
                            }
                        }
                        break;

                    case nameof(GroupAndConnectPlanFactProcess):
                        {
                            // группировка плановых показателей
                            PlanFactScriptsGenerator scriptsGenerator = (PlanFactScriptsGenerator)process.GetDataValue("CLASSIFICATION_SCRIPTS_GENERATOR");
                            // A null generator means Prepare found no date range, so grouping adds
                            // no scripts at all.
                            if (scriptsGenerator == null)
                                break;

                            // группировка записей факта
                            process.Add(ExecuteRawSqlCommandProcess.Create(scriptsGenerator.GenFactGroupingScript(), scriptsGenerator.GetSqlParameters()));

                            // сопоставление плановых показателей
                            process.Add(ExecuteRawSqlCommandProcess.Create(scriptsGenerator.GenPlanGroupingScript(), scriptsGenerator.GetSqlParameters()));
                            
                            // The flags are read again from the process parameters; the extra cut
                            // script is added only when they include AlternativePlanCut.
                            GroupingFlags groupingFlags = (GroupingFlags)(process.GetParameterValue("GroupingFlagsParam") as int? ?? (int)GroupingFlags.None);
                            if ((GroupingFlags.AlternativePlanCut & groupingFlags) == GroupingFlags.AlternativePlanCut)
                            {
                                // альтернативный процесс обрезки
                                process.Add(ExecuteRawSqlCommandProcess.Create(scriptsGenerator.GenPlanCutScript(), scriptsGenerator.GetSqlParameters()));
                            }

                            // This generator is stored together with the classification generator
                            // in Prepare, so it is present whenever the check above passes.
                            SectionSumsScriptGenerator sumsScriptsGenerator = (SectionSumsScriptGenerator)process.GetDataValue("SECTION_SUMS_SCRIPTS_GENERATOR");
                            foreach ((string itemSumScript, System.Collections.Generic.IEnumerable<System.Data.IDbDataParameter> sumParameters) in sumsScriptsGenerator.GenerateSumUpdateScripts(tokenProvider.Token))
                                process.Add(ExecuteRawSqlCommandProcess.Create(itemSumScript, sumParameters));
                        }
                        break;

                    default:
                        base.Execute(process, processOutput);
                        break;
                }
            }
        }

        /// <summary>
        /// Действия после выполнения процесса.
        /// </summary>
        /// <param name="process"></param>
        /// <param name="processOutput"></param>
        public override void PostExecute(Process process, ProcessOutput processOutput)
        {
            using (new ProcessTokenProvider(process))
            {
                ProcessThread th = process.ThreadObject ?? process.GetHeadProcess().ThreadObject;
                switch (process.Name)
                {
                    case nameof(CreateSchetItemFactsMass):
                        {
                            // The setting here is the copy loaded in Prepare.
                            FACT_CALC_SETTING setting = (FACT_CALC_SETTING)process.Object;

                            var errors = process.GetDataValue("FACT_ERRORS") as ConcurrentBag<string> ?? new ConcurrentBag<string>();
                            int warningCout = process.GetDataValue("FACT_WARNINGS") as int? ?? 0;

                            var stopwatch = process.GetData("ProcessLockerStopwatch") as Stopwatch;

                            // Warnings are always put in the output; the error list is added only
                            // when there are errors, and each error is also written to the trace
                            // log.
                            th.SetProcesStatus(formStatusString(setting, "Группировка записей факта", warningCout, errors.Count, stopwatch), 90);
                            processOutput["WARNINGS"] = warningCout;

                            if (errors.Count > 0)
                            {
                                processOutput["ERROR_LIST"] = errors.ToList();

                                foreach (var error in errors)
                                    TraceWrapper.WriteLine(error, nameof(PlanDictionaryHolder), LogLevel.High);
                            }

                            var completeText = formStatusString(setting, "Операция завершена", warningCout, errors.Count, stopwatch);

                            // Grouping runs from here only when the fact process is itself the
                            // head process; nested runs stop at 90% and leave the next steps to
                            // the head process.
                            if (process.GetHeadProcess().Name == process.Name)
                            {
                                bool closePeriod = (process.GetParameterValue("CLOSE_SETTING") as bool?) ?? false;
                                // Grouping always uses CutPlan. A CLOSE_SETTING of true makes the
                                // period end exclusive; otherwise all period bounds are included.
                                var gproc = GroupAndConnectPlanFactProcess.Create(setting, GroupingFlags.CutPlan, closePeriod ? InclusivePeriod.ExclusiveEnd : InclusivePeriod.InclusiveFlagsInlcudeAll);
                                gproc.Run();
                                th.SetProcesStatus(completeText, 100);
                            }
                            else
                                th.SetProcesStatus(completeText, 90);

                            // A message box with the final status is queued for the client as
                            // output keyed by the head process.
                            processOutput[process.GetHeadProcess()] = new Process("GenerateMessageBoxOnClient", new ClientMessageBoxInfo()
                            {
                                Buttons = MessageBoxButtons.OK,
                                Caption = "Расчёт факта",
                                Icon = MessageBoxIcon.Information,
                                Text = completeText
                            });
                        }
                        break;

                    default:
                        base.PostExecute(process, processOutput);
                        break;
                }
            }
        }

        /// <summary>
        /// Builds a status line from the stage name, the setting's period, year and closed state,
        /// the warning and error counts, and the elapsed time. Example: 2 warnings, 0 errors, 90 s
        /// gives the stage, the period in brackets, then the warning count and 00:01:30.
        /// </summary>
        private static string formStatusString(FACT_CALC_SETTING setting, string state, int warnings, int errors, Stopwatch sw)
        {
            var sb = new StringBuilder(state ?? "");
            sb.Append($" [{setting.PeriodValue.ToString()} {setting.PeriodYear.Value} ({(setting.IsClosed.Value ? "закрыт" : "открыт")})]. ");

            // When both counts are zero, a single "no errors" phrase is written instead of the
            // counts.
            if (warnings > 0 || errors > 0)
            {
                sb.Append("Ошибок ");

                if (warnings > 0)
                    sb.Append($"сопоставления - {warnings}, ");

                if (errors > 0)
                    sb.Append($"критических - {errors}, ");
            }
            else
                sb.Append("Ошибок нет, ");

            // The elapsed time is shown as hours, minutes and seconds, or as zero when no
            // stopwatch is available.
            sb.Append($"время выполнения: {sw?.Elapsed ?? TimeSpan.Zero:hh\\:mm\\:ss}");

            return sb.ToString();

        }

        /// <summary>
        /// Builds a classification script generator for any date range and period, outside a
        /// running process; missing dates fall back to the current local time.
        /// </summary>
        internal PlanFactScriptsGenerator GetScriptsGenerator(DateTime? from, DateTime? to, int year, int month, int quarter)
        {
            DateTime now = LocalConfiguration.GetDateTime();

            DateTime dateFrom = from ?? now;
            DateTime dateTo = to ?? now;


            var plans = _planSectionHolderInfo.Get<PlanSectionHolder>().GetPlanSections();

            var classifiers = collectClassifiers(dateFrom,
                                                 dateTo,
                                                 ClassifiersRequestType.Group,
                                                 plans,
                                                 out var requiredAttributes);


            // year goes into the same Create argument that Prepare fills from the process object.
            int factType = year;
            int mP = month;
            int qP = quarter;
            // With the flags fixed at None, the boolean passed to Create is always false here, and
            // all period bounds are included.
            GroupingFlags groupingFlags = GroupingFlags.None;
            InclusivePeriod inclusivePeriod = InclusivePeriod.InclusiveFlagsInlcudeAll;
            var scriptsGenerator = PlanFactScriptsGenerator.Create(plans,
                                                                    factType,
                                                                    mP,
                                                                    qP,
                                                                    inclusivePeriod, 
                                                                    (GroupingFlags.AlternativePlanCut & groupingFlags) == GroupingFlags.AlternativePlanCut,
                                                                    classifiers);
            return scriptsGenerator;
        }

        /// <summary>
        /// Loads, for each section, the classifier records of its entity and returns them keyed by
        /// section alias. pc receives every path the case conditions and classifiers need.
        /// </summary>
        private static Dictionary<StepString, List<Classifier>> collectClassifiers(DateTime dateMin,
                                                                                   DateTime dateMax,
                                                                                   ClassifiersRequestType requestType,
                                                                                   IEnumerable<PLAN_SECTION> sections,
                                                                                   out PathsCollection pc)
        {
            pc = new PathsCollection();
            var classifiers = new Dictionary<StepString, List<Classifier>>();
            foreach (PLAN_SECTION plan in sections)
            {
                // Calculation takes every section; grouping takes only sections with
                // classification type 1.
                if (requestType == ClassifiersRequestType.Calculate
                    || requestType == ClassifiersRequestType.Group && plan.ClassificationType.Value == 1)
                {
                    IObjectDescription od = BaseObject.GetObjectDescription(plan.Entities.EntityID.Value);
                    // The link resolved from the entity name gives the name of the classification
                    // setting link, used below in filters, ordering and the requested values.
                    var topLevelLink = ResolveClassificationSettingLink.Run(od.Name);

                    StepString linkName = new StepString(topLevelLink.LinkName);

                    PathsList classificationAttributes = new PathsList(); // набор атрибутов для сравнения значений

                    // Classification attributes are added to the requested values only for
                    // calculation.
                    if (!plan.ClassificationAttributes.IsEmpty)
                        classificationAttributes = LexemProcessor.ParseToPathsList(plan.ClassificationAttributes.Value);

                    Criteria criteriaOR = new Criteria();
                    ILexem appcondP = null;
                    // The case condition is parsed once per section, shared by all its classifiers
                    // and its paths added to pc, so the page queries in Prepare load them.
                    if (!plan.SluchApplicationCondition.IsEmpty)
                    {
                        appcondP = LexemProcessor.ParseXml(plan.SluchApplicationCondition.Value);
                        CollectRequiredAttributes(appcondP, pc);
                    }

                    // The entity condition is wrapped in a Method with the date range, so
                    // classifier records are filtered against the period being calculated.
                    if (!plan.ClassificationEntityCondition.IsEmpty)
                    {
                        ILexem classcondP = LexemProcessor.ParseXml(plan.ClassificationEntityCondition.Value);
                        var classcondCriteria = new Criteria();
                        classcondCriteria.Add(classcondP);
                        criteriaOR.Add(new Method(new LexemList(new ILexem[] { classcondCriteria,
                                                    new ConstOperand(dateMin), new ConstOperand(dateMax) })));
                    }

                    // The requested values start from what Classifier.GetRequestValues returns for
                    // the primary key and the link.
                    var attributesReq = new LexemList(Classifier.GetRequestValues(new StepString(od.PrimaryKey.Name), linkName));

                    switch (requestType)
                    {
                        case ClassifiersRequestType.Calculate:
                            {
                                foreach (ILexem a in (LexemList)classificationAttributes)
                                    attributesReq.Add(a);
                            } break;
                        case ClassifiersRequestType.Group:
                            {
                                // For grouping, a null comparison on the link's FieldName is added
                                // with the extra flag set.
                                criteriaOR.Add(new Criterion(new Path(linkName, CLASSIFICATION_SETTING.siaFieldName), new ConstOperand(null), true));
                            } break;
                    }
                    // An empty criteria set is replaced by null before the query is built.
                    if (criteriaOR.Count == 0) criteriaOR = null;

                    QueryValue qv = new QueryValue(od.Name, criteriaOR);
                    qv.IsolationLevel = IsolationLevel.Snapshot;
                    qv.Value = attributesReq;

                    // Records are read by priority, then by condition with the extra flag set,
                    // then by primary key; the running index i follows this order.
                    qv.AddLexemToOrderBy(new Path(linkName, CLASSIFICATION_SETTING.siaPriority));
                    qv.AddLexemToOrderBy(new Path(linkName, CLASSIFICATION_SETTING.siaCondition), true);
                    qv.AddLexemToOrderBy(new StepString(od.PrimaryKey.Name));

                    List<Classifier> classifierList = new List<Classifier>();

                    using (var iterator = new QueryValueIterator(qv, true))
                    {
                        var i = 0;
                        foreach (var r in iterator.Iterate<object[]>(r => r))
                        {
                            try
                            {
                                // Each row becomes a Classifier, told whether its section has type
                                // 1, whether the section is required, and its position in the read
                                // order.
                                Classifier classifier = new Classifier(r, appcondP, plan.ClassificationType.Value == 1, plan.IsRequired.Value, i++);

                                pc.Add(classifier.RequiredAttributes);

                                classifierList.Add(classifier);
                            }
                            catch (Exception e)
                            {
                                // Columns 3 and 4 of the failing row are logged as ints, and the
                                // exception is rethrown so the whole collection stops.
                                TraceWrapper.WriteLine($"Произошла ошибка при чтении настроек записи справочника {(int)r[3]}|{(int)r[4]}:\r\n{e}", nameof(PlanFactCalculationHolder), LogLevel.High);
                                throw;
                            }
                        }
                    }

                    // The list is stored under the section alias even when it is empty, so
                    // non-type-1 sections with no records still take part in the completeness
                    // check.
                    classifiers.Add(new StepString(plan.SectionAlias.Value), classifierList);

                    
                    // A section of type 1 must have at least one classifier; otherwise the
                    // operation fails with a client error naming the section.
                    if (plan.ClassificationType.Value == 1
                        && classifierList.Count == 0)
                    {
                        throw new ClientInformationException($"Для раздела \"{plan.Name.Value}\" не найдено ни одного настроенного параметра для расчёта",
                                                                "Ошибка выполнения операции");
                    }
                }
            }

            return classifiers;
        }
    }

}
