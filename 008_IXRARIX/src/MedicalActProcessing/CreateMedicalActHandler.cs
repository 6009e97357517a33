/*
 * Builds medical acts of one expertise type for the items of a MEDICAL_REQUEST when a process
 * named CreateMedicalActProcess runs. Execute loads optional grouping rules, preloads the request
 * paths that these rules and the act logic read, and picks the expertise type. It then walks the
 * items, skips those not flagged for that type or already linked, and files each one under a
 * string key made of type, Schet signature and grouping values. Each act is either an open
 * existing one or a newly created and numbered one, and its sum grows by each item's cost. Every
 * save is queued as a child of one BLANK_PROCESS in a fixed order and run by a single call at the
 * end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using GEst.Expression;
using RaldaVia.Exceptions;
using IXRARIX.Entities;
using RaldaVia.Common;
using ProcessCore;
using ProcessModel;
using FilterModel;
using QueryModel;
using ValueModel;
using ExpressionCore;
using SettingsRuntime;


namespace MedicalActProcessing
{
    internal partial class CreateMedicalActHandler :
        ProcessHandlerBase
    {
        /// <summary>
        /// Runs once for the type, before the class is first used, so handlerKey holds its value
        /// before any instance exists.
        /// </summary>
        static CreateMedicalActHandler()
        {
            // The key is the pair "IES" and "CreateMedicalActProcessHandler".
            handlerKey = new HandlerKey("IES", "CreateMedicalActProcessHandler");
        }

        /// <summary>
        /// Reports one descriptor whose name, "CreateMedicalActProcess", is the same string Execute
        /// compares against. If one is renamed without the other, Execute silently does nothing.
        /// </summary>
        public override List<ProcessDescriptor> GetProcessDescriptors()
        {
            // A new list is built on every call, so callers can change it without touching other
            // callers' lists.
            var descriptors = new
                List<ProcessDescriptor>();

            // The second argument of the descriptor is passed as null.
            descriptors.Add(
                new
                    ProcessDescriptor("CreateMedicalActProcess", null)
            );

            // The returned list always has exactly one element.
            return descriptors;
        }

        #region Найти или создать медактс

        /// <summary>
        /// Does all its work inside two guards. Any other process name, or an entity that is not a
        /// MEDICAL_REQUEST, returns without effect. Nothing is written until the final CallProcess.
        /// Each throw before that point leaves the data untouched.
        /// </summary>
        public override void Execute(
            RaldaVia.Common.Process process,
            RaldaVia.Common.ProcessOutput output)
        {
            // Compared by exact string equality against the name advertised in
            // GetProcessDescriptors.
            if (process.Name == "CreateMedicalActProcess")
            {
                // The pattern match both tests the entity type and binds it as request for the
                // rest of the method.
                if (process.Entity
                    is MEDICAL_REQUEST request)
                {
                    // выражения группировки
                    List<Lexem> groupingLexems =
                        new List<Lexem>();

                    // пути, используемые в выражениях группировки
                    List<GEst.Expression.Path> groupingPaths =
                        new List<GEst.Expression.Path>();

                    // Read with "as", so a missing "Grouping" parameter, or one of another type,
                    // gives null. In that case no grouping rules load and every key ends with an
                    // empty grouping part.
                    List<Guid> groupingIds = process["Grouping"] as List<Guid>;

                    // Stays null when no ids were passed, which the next block relies on to skip
                    // rule parsing.
                    QueryResult groupings = null;

                    // Only the name and the lexem text are fetched, because those are the only
                    // columns the loop below reads.
                    if (groupingIds != null)
                    {
                        // Queries the "IES.MEDICAL_ACT_GROUPING" entity directly rather than going
                        // through the request.
                        EntityQuery groupingQuery =
                            new EntityQuery("IES.MEDICAL_ACT_GROUPING");

                        // Name is needed for the error message thrown when a rule fails to fill.
                        groupingQuery.Fields.Add(IXRARIX.Entities.MEDICAL_ACT_GROUPING.siaName);
                        // The lexem text is parsed into an expression per row below.
                        groupingQuery.Fields.Add(IXRARIX.Entities.MEDICAL_ACT_GROUPING.siaGroupingLexem);

                        // Ordering by name fixes the order of the lexems, and therefore the order
                        // of values joined into groupingText and into each act's Description.
                        // Renaming a rule can change the keys of new acts.
                        groupingQuery.AddOrder(IXRARIX.Entities.MEDICAL_ACT_GROUPING.siaName);

                        // The capacity equals the id count, and each id becomes one constant in
                        // the set.
                        CompositeFilter groupingValues =
                            new CompositeFilter(
                                groupingIds.Count);

                        // Duplicate ids simply add duplicate constants to the set.
                        foreach (Guid groupingId in groupingIds)
                        {
                            // Each Guid is wrapped as a ConstantValue so the filter compares it as
                            // a literal.
                            groupingValues.Add(
                                new ConstantValue(groupingId)
                                );
                        }

                        // InSet keeps rows whose MedicalActGroupingID appears among the constants
                        // gathered above.
                        FilterCondition groupingCondition =
                            new FilterCondition(
                                new GEst.Expression.Path(IXRARIX.Entities.MEDICAL_ACT_GROUPING.siaMedicalActGroupingID),
                                groupingValues,
                                ComparisonOperator.InSet);

                        // Assigning Filter replaces any filter the query had, leaving this
                        // condition as the only one.
                        groupingQuery.Filter = groupingCondition;

                        // Executes immediately, so the rules are fixed before any request data is
                        // loaded.
                        groupings = groupingQuery.Execute();
                    }

                    // Null here means no ids were given, and then the parsing loop is skipped.
                    if (groupings != null)
                    {
                        // An empty result leaves groupingLexems empty, the same as passing no ids.
                        if (groupings.Count > 0)
                        {
                            // Each row is cast to MEDICAL_ACT_GROUPING to read Name and
                            // GroupingLexem.
                            foreach (IXRARIX.Entities.MEDICAL_ACT_GROUPING grouping in groupings)
                            {
                                // A fresh list per rule means FilledSuccessful and
                                // ExpressionLexems describe only the rule being parsed.
                                AttributeList lexemAttributes =
                                    new AttributeList();

                                // для группировок разбираем строку 
                                GEst.Expression.Lexem groupingLexem =
                                    (GEst.Expression.Lexem)RaldaVia.Syntax.ExpressionParser
                                        .ParseSimpleExpression(
                                            grouping.GroupingLexem.ToString());

                                // заполняю лексему значениями
                                Lexem.ValueFillingFromAttributes(groupingLexem, lexemAttributes);

                                // если все заполнено правильно
                                if (lexemAttributes.FilledSuccessful != 0)
                                {
                                    // перебираем все пути переменных и сохраняем их

                                    foreach (GEst.Expression.Path lexemPath in lexemAttributes.ExpressionLexems)
                                    {
                                        // The paths are gathered in a plain list, so a path used
                                        // by two rules appears twice. Each path is later prefixed
                                        // with the item collection and preloaded on the request.
                                        groupingPaths.Add(lexemPath);
                                    }

                                    // A lexem is kept only when filling succeeded. Otherwise the
                                    // exception below names the rule and stops the run before
                                    // anything is loaded or saved.
                                    groupingLexems.Add(groupingLexem);

                                }
                                else
                                {

                                    // неправильно указано условие группировки
                                    throw new Exception(
                                        String.Format("Ошибка! Проверьте условие группировки ({0})",
                                            grouping.Name)
                                        );

                                }

                            }

                        }
                    }

                    // Uses the first element returned by GetValues of the current settings holder.
                    // The GroupMedicalActsBySchet and FOMSEntity switches below are both read from
                    // this object.
                    COMPANY_SETTINGS settings =
                        ((SettingsMap<string, COMPANY_SETTINGS>)IXRARIX.Entities.CompanySettingsHolder.CurrentHolder)
                            .GetValues()[0];

                    // Collects every path the rest of Execute reads, so that LoadAttributes can
                    // fetch them together with the request.
                    AttributeList requestAttributes =
                        new AttributeList();

                    // заполнить список условий из медзаявления

                    foreach (GEst.Expression.Path groupingPath in groupingPaths)
                    {
                        // Each rule path is prefixed with the item collection because the lexems
                        // are evaluated later against a single MEDICAL_REQUEST_ITEM through
                        // GetFilledExample.
                        requestAttributes.Add(
                            new GEst.Expression.Path(
                                new PathSegment[]
                                {
                                    IXRARIX.Entities.MEDICAL_REQUEST.sicMedicalRequestItems,
                                    groupingPath
                                }
                            ));
                    }

                    // дата актов и оказания МП
                    requestAttributes.Add(
                        new GEst.Expression.Path(IXRARIX.Entities.MEDICAL_REQUEST.siaDateActs));

                    // дата экспертизы
                    requestAttributes.Add(
                        new GEst.Expression.Path(IXRARIX.Entities.MEDICAL_REQUEST.siaExpertiseDate));

                    // F006_CONTROL_TYPE control type для медицинского акта
                    requestAttributes.Add(
                        new GEst.Expression.Path(
                            new PathSegment[]
                            {
                                IXRARIX.Entities.MEDICAL_REQUEST.sipF006ControlType,
                                IXRARIX.Entities.F006_CONTROL_TYPE.siaIDVID
                            }
                        ));

                    // This control type path is the second source tried when expertiseType is
                    // resolved after the reload.
                    requestAttributes.Add(
                        new GEst.Expression.Path(
                            new PathSegment[]
                            {
                                IXRARIX.Entities.MEDICAL_REQUEST.sipF006ControlType,
                                IXRARIX.Entities.F006_CONTROL_TYPE.sichControlType
                            }
                        ));

                    // F006_CONTROL_TYPE для медицинской экспертизы
                    requestAttributes.Add(
                        new GEst.Expression.Path(
                            new PathSegment[]
                            {
                                IXRARIX.Entities.MEDICAL_REQUEST.sipMedicalExpertise,
                                IXRARIX.Entities.MEDICAL_EXPERTISE.sipF006ControlType,
                                IXRARIX.Entities.F006_CONTROL_TYPE.siaIDVID
                            }
                        ));

                    // The expertise's control type is the third source for expertiseType. It is
                    // also the first choice for F006ControlType on new acts.
                    requestAttributes.Add(
                        new GEst.Expression.Path(
                            new PathSegment[]
                            {
                                IXRARIX.Entities.MEDICAL_REQUEST.sipMedicalExpertise,
                                IXRARIX.Entities.MEDICAL_EXPERTISE.sipF006ControlType,
                                IXRARIX.Entities.F006_CONTROL_TYPE.sichControlType
                            }
                        ));

                    // признак главного завершенного медицинского акта
                    requestAttributes.Add(
                        new GEst.Expression.Path(
                            new PathSegment[]
                            {
                                IXRARIX.Entities.MEDICAL_REQUEST.sicMainMedicalActs,
                                IXRARIX.Entities.MAIN_MEDICAL_ACT.siaIsConfirm
                            }
                        ));

                    // тип главного акта
                    requestAttributes.Add(
                        new GEst.Expression.Path(
                            new PathSegment[]
                            {
                                IXRARIX.Entities.MEDICAL_REQUEST.sicMainMedicalActs,
                                IXRARIX.Entities.MAIN_MEDICAL_ACT.sichMainActType
                            }
                        ));

                    // тип медицинского акта
                    requestAttributes.Add(
                        new GEst.Expression.Path(
                            new PathSegment[]
                            {
                                IXRARIX.Entities.MEDICAL_REQUEST.sicMedicalActs,
                                IXRARIX.Entities.MEDICAL_ACT.sichMedicalActType
                            }
                        ));

                    // признак завершенного медицинского акта
                    requestAttributes.Add(
                        new GEst.Expression.Path(
                            new PathSegment[]
                            {
                                IXRARIX.Entities.MEDICAL_REQUEST.sicMedicalActs,
                                IXRARIX.Entities.MEDICAL_ACT.siaIsConfirm
                            }
                        ));

                    // сумма медицинского акта
                    requestAttributes.Add(
                        new GEst.Expression.Path(
                            new PathSegment[]
                            {
                                IXRARIX.Entities.MEDICAL_REQUEST.sicMedicalActs,
                                IXRARIX.Entities.MEDICAL_ACT.siaActSum
                            }
                        ));

                    // The Schet id of existing acts is loaded because ActualSchet.Signature of
                    // act.Schet forms the middle part of each existing act's key.
                    requestAttributes.Add(
                        new GEst.Expression.Path(
                            new PathSegment[]
                            {
                                IXRARIX.Entities.MEDICAL_REQUEST.sicMedicalActs,
                                IXRARIX.Entities.MEDICAL_ACT.sipSchet,
                                IXRARIX.Entities.SCHET.siaSchetID
                            }
                        ));

                    // Description forms the last part of an existing act's key, and it matches
                    // groupingText of new acts.
                    requestAttributes.Add(
                        new GEst.Expression.Path(
                            new PathSegment[]
                            {
                                IXRARIX.Entities.MEDICAL_REQUEST.sicMedicalActs,
                                IXRARIX.Entities.MEDICAL_ACT.siaDescription
                            }
                        ));

                    // для того чтобы разбирало тип экспертизы
                    requestAttributes.Add(
                        new GEst.Expression.Path(
                            new PathSegment[]
                            {
                                IXRARIX.Entities.MEDICAL_REQUEST.
                                sicMedicalRequestItems,
                                IXRARIX.Entities.MEDICAL_REQUEST_ITEM.
                                siaIsMEK
                            }
                        ));

                    // IsMEE is the flag that decides whether an item takes part when expertiseType
                    // is 1.
                    requestAttributes.Add(
                        new GEst.Expression.Path(
                            new PathSegment[]
                            {
                                IXRARIX.Entities.MEDICAL_REQUEST.
                                sicMedicalRequestItems,
                                IXRARIX.Entities.MEDICAL_REQUEST_ITEM.
                                siaIsMEE
                            }
                        ));

                    // IsEKMP, together with the MDEKMPFacts count, decides whether an item takes
                    // part when expertiseType is 2.
                    requestAttributes.Add(
                        new GEst.Expression.Path(
                            new PathSegment[]
                            {
                                IXRARIX.Entities.MEDICAL_REQUEST.
                                sicMedicalRequestItems,
                                IXRARIX.Entities.MEDICAL_REQUEST_ITEM.
                                siaIsEKMP
                            }
                        ));

                    // для сопоставления по факту посещений
                    requestAttributes.Add(
                        new GEst.Expression.Path(
                            new PathSegment[]
                            {
                                IXRARIX.Entities.MEDICAL_REQUEST.
                                sicMedicalRequestItems,
                                IXRARIX.Entities.MEDICAL_REQUEST_ITEM.
                                sicMDEKMPFacts
                            }
                        ));

                    // суммы по видам экспертизы
                    requestAttributes.Add(
                        new GEst.Expression.Path(
                            new PathSegment[]
                            {
                                IXRARIX.Entities.MEDICAL_REQUEST.
                                sicMedicalRequestItems,
                                IXRARIX.Entities.MEDICAL_REQUEST_ITEM.
                                siaMEKcost
                            }
                        ));

                    // The cost columns are read through the item indexer and cast to decimal when
                    // they are added to ActSum.
                    requestAttributes.Add(
                        new GEst.Expression.Path(
                            new PathSegment[]
                            {
                                IXRARIX.Entities.MEDICAL_REQUEST.
                                sicMedicalRequestItems,
                                IXRARIX.Entities.MEDICAL_REQUEST_ITEM.
                                siaMEEcost
                            }
                        ));

                    // The EKMP cost is added when expertiseType is 2, the MEE cost when it is 1,
                    // and the MEK cost when it is 0.
                    requestAttributes.Add(
                        new GEst.Expression.Path(
                            new PathSegment[]
                            {
                                IXRARIX.Entities.MEDICAL_REQUEST.
                                sicMedicalRequestItems,
                                IXRARIX.Entities.MEDICAL_REQUEST_ITEM.
                                siaEKMPcost
                            }
                        ));

                    // это чтобы загружались id актов, в которые уже вошла услуга
                    requestAttributes.Add(
                        new GEst.Expression.Path(
                            new PathSegment[]
                            {
                                IXRARIX.Entities.MEDICAL_REQUEST.
                                sicMedicalRequestItems,
                                IXRARIX.Entities.MEDICAL_REQUEST_ITEM.
                                sipMedicalActMEK
                            }
                        ));

                    // The existing act links are read by the skip checks, so an item already in an
                    // act of this type is not added again.
                    requestAttributes.Add(
                        new GEst.Expression.Path(
                            new PathSegment[]
                            {
                                IXRARIX.Entities.MEDICAL_REQUEST.
                                sicMedicalRequestItems,
                                IXRARIX.Entities.MEDICAL_REQUEST_ITEM.
                                sipMedicalActMEE
                            }
                        ));

                    // This is the third of the three link paths, one for each type handled in the
                    // loop.
                    requestAttributes.Add(
                        new GEst.Expression.Path(
                            new PathSegment[]
                            {
                                IXRARIX.Entities.MEDICAL_REQUEST.
                                sicMedicalRequestItems,
                                IXRARIX.Entities.MEDICAL_REQUEST_ITEM.
                                sipMedicalActEKMP
                            }
                        ));

                    // связь со случаем
                    requestAttributes.Add(
                        new GEst.Expression.Path(
                            new PathSegment[]
                            {
                                IXRARIX.Entities.MEDICAL_REQUEST.
                                sicMedicalRequestItems,
                                IXRARIX.Entities.MEDICAL_REQUEST_ITEM.
                                sipSchetSluchAccomplished
                            }
                        ));

                    // грузим счета случаев, потому как в цикле проверка, ошибка будет с отключенной ленивой загрузкой
                    if (!string.IsNullOrEmpty(
                        RaldaVia.Holder.CompanyPropertiesHolder.GroupMedicalActsBySchet(settings)) &&
                        RaldaVia.VisualControls.Bases.ValueConverter.Parse(
                        RaldaVia.Holder.CompanyPropertiesHolder.GroupMedicalActsBySchet(
                            settings)))
                    {
                        // The condition must stay identical to the one guarding the Schet lookup
                        // inside the item loop, so the paths read there (SchetZap.Schet, or the
                        // first SchetSluch's SchetZap.Schet) are the ones loaded here.
                        requestAttributes.Add(
                        new GEst.Expression.Path(
                            new PathSegment[]
                            {
                                IXRARIX.Entities.MEDICAL_REQUEST.sicMedicalRequestItems,
                                IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
                                IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sipSchetZap,
                                IXRARIX.Entities.SCHET_ZAP.sipSchet,
                                IXRARIX.Entities.SCHET.siaSchetID
                            }
                        ));

                        // Loads the fallback route used when the accomplished case has no SchetZap
                        // of its own.
                        requestAttributes.Add(
                        new GEst.Expression.Path(
                                    new PathSegment[]
                                    {
                                        IXRARIX.Entities.MEDICAL_REQUEST.sicMedicalRequestItems,
                                        IXRARIX.Entities.MEDICAL_REQUEST_ITEM.sipSchetSluchAccomplished,
                                        IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs,
                                        IXRARIX.Entities.SCHET_SLUCH.sipSchetZap,
                                        IXRARIX.Entities.SCHET_ZAP.sipSchet,
                                        IXRARIX.Entities.SCHET.siaSchetID
                                    }
                                ));
                    }

                    // The paths are registered first and then loaded by the reload on the next
                    // line, so every list above must be complete before this point.
                    RaldaVia.Containers.Objects.LoadAttributes(request, requestAttributes);
                    // Reloads the request with ReadUncommitted isolation, so values written by
                    // transactions that have not committed yet can be read.
                    RaldaVia.Containers.Objects.Reload(request, true, true, IsolationLevel.ReadUncommitted);

                    // тип экспертизы: из процесса, из медзаявления или из медицинской экспертизы
                    int expertiseType = process["MedicalActType"] as int?
                        ?? request.GetRefValue(new GEst.Expression.Path(new PathSegment[]
                        {
                            IXRARIX.Entities.MEDICAL_REQUEST.sipF006ControlType,
                            IXRARIX.Entities.F006_CONTROL_TYPE.sichControlType
                        })) as int?
                        ?? request.GetRefValue(new GEst.Expression.Path(new PathSegment[]
                        {
                            IXRARIX.Entities.MEDICAL_REQUEST.sipMedicalExpertise,
                            IXRARIX.Entities.MEDICAL_EXPERTISE.sipF006ControlType,
                            IXRARIX.Entities.F006_CONTROL_TYPE.sichControlType
                        })) as int?
                        ?? -1;

                    // -1 means none of the three sources gave a boxed int. An int-typed
                    // "MedicalActType" process parameter wins even over the request's own control
                    // type. Example: no parameter, request control type null, expertise control
                    // type 2 gives 2.
                    if (expertiseType < 0)
                    {
                        // Raised as a client-facing exception before any act exists, so nothing
                        // needs undoing.
                        throw new RaldaVia.Exceptions.ClientInformationException(
                            "Не удалось определить тип экспертизы", "Создание акта",
                            ClientErrorKind.RefOperationError);
                    }

                    // Maps each act key string to its act. Open existing acts are added first, and
                    // new acts are added as they are created, so later items with the same key
                    // join the same act.
                    SortedList<string, MEDICAL_ACT> existingActs = new SortedList<string, MEDICAL_ACT>();
                    // A set, so that an act shared by many items gets only one insert or update
                    // process.
                    HashSet<MEDICAL_ACT> touchedActs = new HashSet<MEDICAL_ACT>();

                    // получить список существующих медицинских актов

                    foreach (MEDICAL_ACT existingAct
                        in request.MedicalActs)
                    {
                        // Only acts of the current type whose IsConfirm is non-empty and parses to
                        // false are reused. Confirmed acts, and acts with an empty IsConfirm, are
                        // never given new items.
                        if ((int)existingAct.MedicalActType == expertiseType
                            &&
                            !string.IsNullOrEmpty(existingAct.IsConfirm) &&
                            !RaldaVia.VisualControls.Bases.ValueConverter.Parse(existingAct.IsConfirm)
                            )
                        {
                            // ключ акта: тип экспертизы, счет и значения группировки
                            string existingActKey =
                                string.Format("{0}_{1}_{2}", expertiseType,
                                    existingAct.Schet == null ? null : ActualSchet.Signature(existingAct.Schet),
                                    string.IsNullOrEmpty(existingAct.Description) ? string.Empty
                                        : existingAct.Description.ToString());

                            // When two open acts give the same key, the first one met in
                            // MedicalActs is kept and the rest are ignored.
                            if (!existingActs.ContainsKey(existingActKey))
                            {
                                // The stored act is reused by reference, so adding a cost to it
                                // later changes the loaded object that will be updated.
                                existingActs.Add(existingActKey, existingAct);
                            }
                        }
                    }

                    // номер пакета актов, общий для медзаявления
                    string batchNumber = string.Empty;

                    // процесс сохранения
                    RaldaVia.Common.Process blankProcess = new RaldaVia.Common.Process("BLANK_PROCESS");
                    // SkipChecks is set on the container process that will carry every save.
                    blankProcess.SkipChecks = true;

                    // ссылка на основной медакт
                    MAIN_MEDICAL_ACT mainAct = null;

                    // A main act is looked up or created only when the FOMSEntity setting is
                    // non-empty and parses to true. Otherwise new acts get no MainMedicalAct.
                    if (!string.IsNullOrEmpty(
                    RaldaVia.Holder.CompanyPropertiesHolder.FOMSEntity(settings)) &&
                    RaldaVia.VisualControls.Bases.ValueConverter.Parse(
                        RaldaVia.Holder.CompanyPropertiesHolder.FOMSEntity(
                            settings)))
                    {
                        // May throw if the matching main act is already confirmed, which stops the
                        // run before any act is created.
                        mainAct =
                            this.GetOrCreateMainMedicalAct(request,
                                expertiseType);
                    }

                    // список процессов установки статуса экспертизы, выполняются последними
                    System.Collections.Generic.LinkedList<RaldaVia.Common.Process> statusProcesses = new
                    System.Collections.Generic.LinkedList<RaldaVia.Common.Process>();

                    // Records which act each kept item joins. The links are written only after the
                    // act saves are queued.
                    Dictionary<MEDICAL_REQUEST_ITEM, MEDICAL_ACT> itemActs =
                        new Dictionary<MEDICAL_REQUEST_ITEM, MEDICAL_ACT>();

                    // перебираем все объекты части содержащей услуги

                    foreach (MEDICAL_REQUEST_ITEM item in request.MedicalRequestItems)
                    {
                        // For type 1, only items whose IsMEE parses to true are kept. An empty
                        // flag counts as false.
                        if (expertiseType == 1 &&
                            (string.IsNullOrEmpty(item.IsMEE) ||
                            !RaldaVia.VisualControls.Bases.ValueConverter.Parse(item.IsMEE)))
                        {
                            continue;
                        }

                        // For type 2, an item is dropped only when IsEKMP is not true and it has
                        // no MDEKMPFacts. Example: IsEKMP empty but two facts means the item is
                        // kept.
                        if (expertiseType == 2 &&
                            (string.IsNullOrEmpty(item.IsEKMP) ||
                            !RaldaVia.VisualControls.Bases.ValueConverter.Parse(item.IsEKMP)) &&
                            item.MDEKMPFacts.Count == 0)
                        {
                            continue;
                        }

                        // For type 0, only items whose IsMEK parses to true are kept.
                        if (expertiseType == 0 &&
                            (string.IsNullOrEmpty(item.IsMEK) ||
                            !RaldaVia.VisualControls.Bases.ValueConverter.Parse(item.IsMEK)))
                        {
                            continue;
                        }

                        // услуга уже вошла в акт этого типа
                        if (expertiseType == 1 && item.MedicalActMEE != null)
                        {
                            // An item already linked to an act of this type is skipped, so running
                            // the process twice does not count an item twice.
                            continue;
                        }

                        // The same rule for type 2, using the EKMP link.
                        if (expertiseType == 2 && item.MedicalActEKMP != null)
                        {
                            // These skips run before the key is built, so skipped items never
                            // create an act.
                            continue;
                        }

                        // The same rule for type 0, using the MEK link.
                        if (expertiseType == 0 && item.MedicalActMEK != null)
                        {
                            // Any other expertiseType value passes none of the filters, so its
                            // items reach the key step without a flag check.
                            continue;
                        }


                        // определяем ключ по которому можно определить принадлежность к медакту
                        string actKey = string.Empty;

                        // Stays null when grouping by Schet is off, and new acts then get a null
                        // Schet.
                        SCHET schet = null;

                        // Reads the same setting as the preload condition above. Both must agree,
                        // or the Schet paths read below were not loaded.
                        if (!string.IsNullOrEmpty(
                            RaldaVia.Holder.CompanyPropertiesHolder.GroupMedicalActsBySchet(settings)) &&
                            RaldaVia.VisualControls.Bases.ValueConverter.Parse(
                                RaldaVia.Holder.CompanyPropertiesHolder.GroupMedicalActsBySchet(
                                    settings)))
                        {
                            // счет определяется по записи случая, либо по первому случаю
                            if (item
                                .SchetSluchAccomplished.SchetZap != null)
                            {
                                // The case's own SchetZap takes priority over the one reached
                                // through its SchetSluchs.
                                schet =
                                    item
                                    .SchetSluchAccomplished.SchetZap.Schet;
                            }
                            else if (item.SchetSluchAccomplished
                                .SchetSluchs.Count > 0)
                            {
                                // Only the first SchetSluch is consulted, cast from the collection
                                // to SCHET_SLUCH.
                                schet =
                                    ((SCHET_SLUCH)item.SchetSluchAccomplished
                                        .SchetSluchs[0]).SchetZap.Schet;
                            }

                            // Example: type 1 with signature S gives "1_S".
                            actKey = string.Format("{0}_{1}", expertiseType,
                                ActualSchet.Signature(schet));
                        }
                        else
                        {
                            // Without Schet grouping the key is the type followed by an
                            // underscore, for example "0_".
                            actKey = string.Format("{0}_", expertiseType);
                        }

                        // определение ключа для группировки по семантическому условию
                        string groupingText = string.Empty;

                        // The lexems are visited in rule name order, which fixes the order of
                        // values in the text.
                        foreach (GEst.Expression.Lexem lexem in groupingLexems)
                        {

                            // Evaluates the rule against this item, reading the item-relative
                            // paths that were preloaded.
                            object lexemValue =
                                lexem.GetFilledExample(item);

                            // Reset for every lexem, so one lexem's value never carries into the
                            // next.
                            string valueText = string.Empty;

                            // A DeferredValue is unwrapped through its Object before conversion,
                            // so the text shows the wrapped value.
                            if (lexemValue is DeferredValue)
                            {
                                // ConvertToString turns the unwrapped object into the text that
                                // goes into the key.
                                valueText =
                                    RaldaVia.VisualControls.Bases.ValueConverter.ConvertToString(
                                        ((DeferredValue)lexemValue).Object);
                            }
                            else if (lexemValue != null)
                            {
                                 // Any other non-null value is converted as it is.
                                 valueText =
                                    RaldaVia.VisualControls.Bases.ValueConverter.ConvertToString(lexemValue);
                            }
                            else
                            {
                                // A null result aborts the whole run, including items already
                                // processed, because nothing has been saved yet.
                                throw new Exception("Ошибка! Проверьте настройки группировки");
                            }

                            // Values are joined with ", ". Example: two rules giving "A" and "B"
                            // yield "A, B", and the key becomes "1_S_A, B".
                            groupingText = String.Format("{0}{1}{2}",
                                groupingText,
                                (string.IsNullOrEmpty(groupingText) ? string.Empty : ", "), valueText);
                        }

                        // Without rules groupingText is empty, so the key ends in "_" (for example
                        // "1__"). A new act stores that empty text in Description.
                        actKey = string.Format("{0}_{1}", actKey, groupingText);

                        // поиск уже созданного медактс по определенному условию

                        MEDICAL_ACT act;

                        // The key of a new act is built differently from the key of a loaded act
                        // (loaded: "type_signature_description"; new: "type_" or "type_signature"
                        // followed by "_grouping"), so a loaded act is found here only when both
                        // layouts give the same string. Example: type 1, invoice grouping on, no
                        // grouping rules, signature S gives "1_S_" from both sides.
                        if (!existingActs.TryGetValue(actKey, out act))
                        {
                            // A new act is created only when no open or earlier created act has
                            // this key.
                            act =
                                (MEDICAL_ACT)RaldaVia.Containers.Objects.CreateToInsert("IES.MEDICAL_ACT");

                            // Links the new act back to the request being processed.
                            act.MedicalRequest = request;
                            // тип медактса
                            act.MedicalActType = expertiseType;

                            // Starts at zero because each item's cost is added below, including
                            // the first item's.
                            act.ActSum = 0;

                            // The act prefers the expertise's control type over the request's, the
                            // reverse of the order used to resolve expertiseType.
                            if (request.MedicalExpertise != null &&
                                request.MedicalExpertise.F006ControlType != null)
                            {
                                // The expertise's control type is taken first.
                                act.F006ControlType =
                                    request.MedicalExpertise.F006ControlType;
                            }
                            else if (request.F006ControlType != null)
                            {
                                // The request's own control type is used only when the expertise
                                // has none.
                                act.F006ControlType =
                                    request.F006ControlType;
                            }

                            // Each of these request values is copied only when its text is
                            // non-empty, and it is parsed as a decimal.
                            if (!string.IsNullOrEmpty(request.IpDouble))
                            {
                                act.IpDouble =
                                    RaldaVia.VisualControls.Bases.ValueConverter.ParseDecimal(request.IpDouble);
                            }

                            // Handled the same way for IpSuspended.
                            if (!string.IsNullOrEmpty(request.IpSuspended))
                            {
                                act.IpSuspended =
                                    RaldaVia.VisualControls.Bases.ValueConverter.ParseDecimal(request.IpSuspended);
                            }

                            // Type 2 maps to "EKMP", type 1 to "MEE", and every other value to
                            // "MEK".
                            string actPrefix =
                                expertiseType == 2 ? "EKMP" : (expertiseType == 1 ? "MEE" : "MEK");

                            // нумерация акта
                            act.NumberByType =
                                RaldaVia.Containers.Objects.NextNumber("IES.MEDICAL_ACT", actPrefix).ToString();

                            // This counter is shared by all acts regardless of type, under the key
                            // "ALL".
                            act.Number =
                                RaldaVia.Containers.Objects.NextNumber("IES.MEDICAL_ACT", "ALL").ToString();

                            // The counter key is the prefix followed by the current four-digit
                            // year, so numbering per type restarts under a new key each year.
                            act.NumberByYear =
                                RaldaVia.Containers.Objects.NextNumber("IES.MEDICAL_ACT",
                                    actPrefix + DateTime.Now.Year.ToString()).ToString();

                            // NumberByControlType is filled only when a control type was found
                            // above.
                            if (act.F006ControlType != null)
                            {
                                // The key is the control type's IDVID followed by the current
                                // year.
                                act.NumberByControlType =
                                    RaldaVia.Containers.Objects.NextNumber("IES.MEDICAL_ACT",
                                        string.Format("{0}{1}", act.F006ControlType.IDVID, DateTime.Now.Year)).ToString();
                            }

                            // The batch number is drawn once, on the first new act, and shared by
                            // every act created in this run. Reused existing acts keep their own
                            // batch number.
                            if (string.IsNullOrEmpty(batchNumber))
                            {
                                // The key is the prefix, then "_T", then the year.
                                batchNumber =
                                    RaldaVia.Containers.Objects.NextNumber("IES.MEDICAL_ACT",
                                        actPrefix + "_T" + DateTime.Now.Year.ToString()).ToString();
                            }

                            // Assigned to each new act, so all of them carry the same value.
                            act.BatchNumber = batchNumber;

                            // Uses the date without time of day.
                            act.ActDate = DateTime.Today;

                            // Null when Schet grouping is off or when no Schet was found.
                            act.Schet = schet;

                            // mainAct is null unless the FOMSEntity setting is on.
                            if (mainAct != null)
                            {
                                // Only new acts are attached to the main act. Reused acts keep
                                // whatever main act they already had.
                                act.MainMedicalAct = mainAct;
                            }

                            // Storing groupingText here is what the key of a loaded act reads back
                            // on a later run.
                            act.Description = groupingText;

                            // Registering the act lets later items with the same key find it
                            // through TryGetValue instead of creating another act.
                            existingActs.Add(actKey, act);
                        }

                        // The cost of the type being processed is added to the act's running sum.
                        // Example: two MEE items costing 100 and 250 in one new act give ActSum
                        // 350, and for a reused act they are added to its stored sum.
                        if (expertiseType == 1)
                        {
                            // The pairing is recorded here, and the link itself is written after
                            // the act saves are queued.
                            itemActs.Add(item, act);

                            // сумма медицинской экспертизы
                            act.ActSum +=
                                (decimal)item[IXRARIX.Entities.MEDICAL_REQUEST_ITEM.siaMEEcost];
                        }
                        else if (expertiseType == 2)
                        {
                            // Same pattern for type 2, with the EKMP cost.
                            itemActs.Add(item, act);

                            act.ActSum +=
                                (decimal)item[IXRARIX.Entities.MEDICAL_REQUEST_ITEM.siaEKMPcost];
                        }
                        else if (expertiseType == 0)
                        {
                            // Same pattern for type 0, with the MEK cost.
                            itemActs.Add(item, act);

                            act.ActSum +=
                                (decimal)item[IXRARIX.Entities.MEDICAL_REQUEST_ITEM.siaMEKcost];
                        }

                        // Only acts that received at least one item are saved. Open acts with no
                        // new items are left alone.
                        touchedActs.Add(act);

                        // Parameters are built fresh for each item's status process.
                        System.Collections.Hashtable statusParameters = new System.Collections.Hashtable();

                        // The accomplished case is passed as its signature string under
                        // "SchetSluchAccomplished".
                        statusParameters.Add("SchetSluchAccomplished",
                            ActualSchet.Signature(item.SchetSluchAccomplished));

                        // One "sp_SetExpertiseStatus" process is queued per kept item, in item
                        // order, so two items sharing a case queue two calls.
                        statusProcesses.AddLast(
                            RaldaVia.Common.Process.CreateBaseProcess("sp_SetExpertiseStatus",
                                statusParameters));
                    }

                    // A new main act is inserted only when at least one act received items. If no
                    // item was kept, the main act is never saved.
                    if (touchedActs.Count > 0 && mainAct != null && mainAct.IsNew)
                    {
                        // Added as the first child, so the main act is inserted before the acts
                        // that reference it.
                        blankProcess.AddChild(RaldaVia.Common.Process.CreateInsertProcess(mainAct));
                    }

                    // Acts are queued after the main act and before the items that will point at
                    // them.
                    foreach (MEDICAL_ACT touchedAct in touchedActs)
                    {
                        // New acts from CreateToInsert need an insert, and reused loaded acts need
                        // an update to save the larger ActSum.
                        if (touchedAct.IsNew)
                        {
                            // An insert process is queued for each new act.
                            blankProcess.AddChild(RaldaVia.Common.Process.CreateInsertProcess(touchedAct));
                        }
                        else
                        {
                            // An update process is queued for each reused act.
                            blankProcess.AddChild(RaldaVia.Common.Process.CreateUpdateProcess(touchedAct));
                        }
                    }

                    // привязка услуг к актам
                    foreach (System.Collections.Generic.KeyValuePair<MEDICAL_REQUEST_ITEM, MEDICAL_ACT>
                        itemAct in itemActs)
                    {
                        // Sets the link of the current type only, leaving links to acts of other
                        // types untouched.
                        if (expertiseType == 1)
                        {
                            // Type 1 writes the MEE link.
                            itemAct.Key.MedicalActMEE = itemAct.Value;
                        }
                        else if (expertiseType == 2)
                        {
                            // Type 2 writes the EKMP link.
                            itemAct.Key.MedicalActEKMP = itemAct.Value;
                        }
                        else if (expertiseType == 0)
                        {
                            // Type 0 writes the MEK link.
                            itemAct.Key.MedicalActMEK = itemAct.Value;
                        }

                        // Each item gets its own update process after all act processes, so the
                        // referenced acts are saved first.
                        blankProcess.AddChild(RaldaVia.Common.Process.CreateUpdateProcess(itemAct.Key));
                    }

                    // Status processes are appended after every insert and update, in the order
                    // the items were visited.
                    foreach (RaldaVia.Common.Process statusProcess in statusProcesses)
                    {
                        // Each status process is added as a child of the same BLANK_PROCESS.
                        blankProcess.AddChild(statusProcess);
                    }

                    // Runs every queued child through one call. When no item was kept, the process
                    // has no children.
                    RaldaVia.Common.ProcessManager.CallProcess(blankProcess);
                }
            }
        }

        /// <summary>
        /// Returns the request's main act for the given type or builds a new unsaved one. The first
        /// main act whose MainActType equals the type decides: if its IsConfirm is empty or parses
        /// to false it is returned, and if it is confirmed an exception stops the run. Only when no
        /// main act of that type exists is a new one created, numbered and filled from the request.
        /// Saving it is left to Execute, which inserts it only when some act received items.
        /// </summary>
        private MAIN_MEDICAL_ACT GetOrCreateMainMedicalAct
            (IXRARIX.Entities.MEDICAL_REQUEST request,
            int expertiseType
            )
        {
            // Stays null unless a main act of the requested type is found.
            IXRARIX.Entities.MAIN_MEDICAL_ACT mainAct = null;

            // MainMedicalActs is walked in its stored order.
            foreach (MAIN_MEDICAL_ACT existingMainAct in request.MainMedicalActs)
            {
                // Only the first matching main act is examined, because the branch below either
                // breaks or throws.
                if ((int)existingMainAct.MainActType == expertiseType)
                {
                    // Assigned before the IsConfirm check, so a matching open main act is what the
                    // method returns.
                    mainAct = existingMainAct;

                    // Here an empty IsConfirm counts as open, so such a main act is reused.
                    if (string.IsNullOrEmpty(mainAct.IsConfirm) ||
                       (!RaldaVia.VisualControls.Bases.ValueConverter.Parse(mainAct.IsConfirm)))
                    {
                        // Leaves the loop with the open main act selected.
                        break;
                    }
                    else
                    {
                        // Throwing here aborts Execute before any act is created or saved.
                        throw new Exception("Переформирование акта невозможно! Существует закрытый акт.");
                    }
                }
            }

            // Reached with null only when the request has no main act of this type.
            if (mainAct == null)
            {
                // Uses the same type-to-prefix mapping as the acts: 2 is "EKMP", 1 is "MEE", and
                // anything else is "MEK".
                string actPrefix =
                    expertiseType == 2 ? "EKMP" : (expertiseType == 1 ? "MEE" : "MEK");

                // создать сразу основной медакт
                mainAct =
                    (IXRARIX.Entities.MAIN_MEDICAL_ACT)RaldaVia.Containers.Objects.CreateToInsert("IES.MAIN_MEDICAL_ACT");

                // нумерация основного акта
                mainAct.NumberByType =
                    RaldaVia.Containers.Objects.NextNumber("IES.MAIN_MEDICAL_ACT", actPrefix).ToString();

                // These counters are keyed on "IES.MAIN_MEDICAL_ACT", so main act numbers run
                // apart from act numbers.
                mainAct.Number =
                    RaldaVia.Containers.Objects.NextNumber("IES.MAIN_MEDICAL_ACT", "ALL").ToString();

                // The key is the prefix followed by the current year, as for acts.
                mainAct.NumberByYear =
                    RaldaVia.Containers.Objects.NextNumber("IES.MAIN_MEDICAL_ACT",
                        actPrefix + DateTime.Now.Year.ToString()).ToString();

                // тип медактса
                mainAct.MainActType = expertiseType;

                // Links the new main act to the request it belongs to.
                mainAct.MedicalRequest = request;

                // Copied only when the text is non-empty, and parsed as a decimal.
                if (!string.IsNullOrEmpty(request.IpDouble))
                {
                    mainAct.IpDouble =
                        RaldaVia.VisualControls.Bases.ValueConverter.ParseDecimal(request.IpDouble);
                }

                // Copied under the same condition and in the same way.
                if (!string.IsNullOrEmpty(request.IpSuspended))
                {
                    mainAct.IpSuspended =
                        RaldaVia.VisualControls.Bases.ValueConverter.ParseDecimal(request.IpSuspended);
                }

                // Uses the same priority as new acts: the expertise's control type first, then the
                // request's.
                if (request.MedicalExpertise != null &&
                    request.MedicalExpertise.F006ControlType != null)
                {
                    // The expertise's control type is taken first.
                    mainAct.F006ControlType =
                        request.MedicalExpertise.F006ControlType;
                }
                else if (request.F006ControlType != null)
                {
                    // The request's control type is used only when the expertise has none.
                    mainAct.F006ControlType =
                        request.F006ControlType;
                }
            }

            // Returns either the open existing main act or the new unsaved one created above.
            return mainAct;
        }

        #endregion
    }
}
