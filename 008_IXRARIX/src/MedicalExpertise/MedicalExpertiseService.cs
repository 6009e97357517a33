/*
 * Handles a family of medical-expertise process rules: building and clearing selections of
 * accomplished cases (SCHET_SLUCH_ACCOMPLISHED) grouped per schet under a MEDICAL_EXPERTISE,
 * marking single cases as taken or not taken, and running the expertise itself by checking lexem
 * criteria against each eligible SCHET_SLUCH. GetProcesses advertises the rule names, and
 * ExecuteProcess switches on process.Rule. Each branch reads its inputs from process.Entity and
 * process.Options, then either writes through ObjectSpace, TAPI or a BLANK_PROCESS batch, or
 * attaches child processes for the dispatcher to run. The expertise run is asynchronous inside but
 * ExecuteProcess blocks on it: it loads cases in batches, evaluates them in parallel into
 * thread-safe queues, and saves nothing unless every case succeeded. SELECT_ITEM, NEW_SELECTION
 * and the by-filter path all need error code 426 in ErrorCatalog and tie the error rows they
 * create to it.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

using GEst.Expression;
using IXRARIX.Entities;
using IXRARIX.Server.Expertise;
using RaldaVia.Common;
using RaldaVia.Exceptions;

using Evaluation;
using EntityTypeLookup;
using FilterModel;
using ProcessCore;
using ProcessModel;
using QueryModel;
using ResultModel;
using ValueModel;

using GPath = GEst.Expression.Path;

namespace MedicalExpertise
{
    /// <summary>
    /// Process handler whose only instance state is the isolation level; every rule gets its data
    /// from the Process passed to ExecuteProcess.
    /// </summary>
    internal class MedicalExpertiseService : ProcessHandlerBase
    {
        /// <summary>
        /// Rule names. Each constant is both registered in GetProcesses and compared with
        /// process.Rule in ExecuteProcess, so renaming one changes the rule name clients have to
        /// send.
        /// </summary>
        private const string EXPERTISE_PROCESS = "MedicalExpertiseProcess";
        private const string EXPERTISE_CANCEL = "MedicalExpertiseCancel";
        private const string EXPERTISE_DELETE = "MedicalExpertiseDelete";
        private const string CREATE_ACCOMPLISHED = "CreateAccomplished";
        private const string EXPERTISE_SELECT_ALL_REESTRS = "MedicalExpertiseSelectAllReestrs";
        private const string SELECT_ITEM = "SelectItem";
        private const string UNSELECT_ITEM = "UnselectItem";
        private const string NEW_SELECTION = "NewSelection";
        private const string NEW_SELECTION_MAIN = "NewSelectionMain";
        private const string CREATE_MEDICAL_EXPERTISE_BY_FILTER = "CreateMedicalExpertiseByFilter";

        /// <summary>
        /// Gates file logging: the SettingValue is obtained once for the type in the static
        /// constructor, and ToBoolean is called on it at the end of each expertise run.
        /// </summary>
        private static readonly SettingValue LogICEnabled;

        /// <summary>
        /// Snapshot isolation, fixed in the constructor. It is used by the cancel query, the
        /// expertise refreshes and the per-batch case queries; the marking branches SELECT_ITEM and
        /// UNSELECT_ITEM use ReadUncommitted instead.
        /// </summary>
        private readonly IsolationLevel _isolationLevel;

        /// <summary>
        /// Pairs a compiled criterion with the CRITERIA_ITEM_LEXEM row it came from. The row's ID
        /// keys the per-criterion timing totals and its Description labels them in the log text.
        /// </summary>
        private struct CriterionEntry
        {
            public IResolver Resolver;
            public CRITERIA_ITEM Criteria;

            public CriterionEntry(IResolver resolver, CRITERIA_ITEM criteria)
            {
                this.Resolver = resolver;
                this.Criteria = criteria;
            }
        }

        static MedicalExpertiseService()
        {
            // Setting key, display description and default "0".
            LogICEnabled = Settings.GetValue("ExpertiseMeeEkmpLogEnabled", "Логирование процесса проведения МЭЭ/ЭКМП", "0");
        }

        public MedicalExpertiseService()
        {
            _isolationLevel = IsolationLevel.Snapshot;
        }

        /// <summary>
        /// Appends the ten rules handled here to the base class list. Only
        /// CREATE_MEDICAL_EXPERTISE_BY_FILTER is given an entity name, the folder entity its branch
        /// expects in process.Entity.
        /// </summary>
        public override List<ProcessDescriptor> GetProcesses()
        {
            var rules = base.GetProcesses();
            rules.Add(new ProcessDescriptor(EXPERTISE_PROCESS, null));
            rules.Add(new ProcessDescriptor(EXPERTISE_CANCEL, null));
            rules.Add(new ProcessDescriptor(EXPERTISE_DELETE, null));
            rules.Add(new ProcessDescriptor(CREATE_ACCOMPLISHED, null));
            rules.Add(new ProcessDescriptor(EXPERTISE_SELECT_ALL_REESTRS, null));
            rules.Add(new ProcessDescriptor(SELECT_ITEM, null));
            rules.Add(new ProcessDescriptor(UNSELECT_ITEM, null));
            rules.Add(new ProcessDescriptor(NEW_SELECTION, null));
            rules.Add(new ProcessDescriptor(NEW_SELECTION_MAIN, null));
            rules.Add(new ProcessDescriptor(CREATE_MEDICAL_EXPERTISE_BY_FILTER, "IES.MEDICAL_EXPERTISE_FOLDER"));
            return rules;
        }

        /// <summary>
        /// Dispatches on process.Rule. EXPERTISE_PROCESS runs the expertise synchronously through
        /// RunExpertiseAsync; every other rule is handled inline in the else-if chain, and a rule
        /// that matches none of the branches does nothing here.
        /// </summary>
        public override void ExecuteProcess(Process process, ProcessOutput output)
        {
            if (process.Rule != EXPERTISE_PROCESS)
            {
                if (process.Rule == EXPERTISE_SELECT_ALL_REESTRS)
                {
                    // Links every schet found by the lexem in options["lexem"] to the expertise in
                    // process.Entity. Each new MEDICAL_EXPERTISE_SCHET is written only when its
                    // InsertProcess child runs.
                    var expertise = (MEDICAL_EXPERTISE)process.Entity;
                    var lexem = (Lexem)process.Options["lexem"];
                    // The lexem is used as the filter of the SCHET query.
                    foreach (SCHET schet in ObjectSpace.GetAll(new EntityQuery("IES.SCHET", lexem)))
                    {
                        var medicalExpertiseSchet = (MEDICAL_EXPERTISE_SCHET)ObjectSpace.New("IES.MEDICAL_EXPERTISE_SCHET", true);
                        medicalExpertiseSchet.Schet = schet;
                        medicalExpertiseSchet.MedicalExpertise = expertise;
                        process.AddChild(ComDispatcher.InsertProcess(medicalExpertiseSchet));
                    }
                }
                else if (process.Rule == EXPERTISE_CANCEL)
                {
                    // process.Entity is a result set of expertise schets. Their IDs become an IN
                    // list, and the columns request the groups, the items with their errors and
                    // the medical request, all of which the loop below reads.
                    var creterias = new CompositeFilter(((QueryResult)process.Entity).Select(a => new ConstantValue(a.ID)));
                    var columns = new AttributeList();
                    EntityQuery statement = new EntityQuery();
                    statement.IsolationLevel = _isolationLevel;
                    statement.NameOnlyParents = true;
                    statement.Source("IES.MEDICAL_EXPERTISE_SCHET");
                    columns.Add(MEDICAL_EXPERTISE_SCHET.sicMedicalExpertiseGroups);
                    columns.Add(new GPath(new ExpressionCore.PathSegment[] { MEDICAL_EXPERTISE_SCHET.sicMedicalExpertiseItems, MEDICAL_EXPERTISE_ITEM.sicMedicalExpertiseErrors }));
                    columns.Add(new GPath(MEDICAL_EXPERTISE_SCHET.sipMedicalRequest));
                    statement.Columns = columns;
                    // Restricts the query to the selected expertise schets.
                    statement.Filter = new FilterCondition(MEDICAL_EXPERTISE_SCHET.siaMedicalExpertiseSchetID, creterias, ComparisonOperator.In);
                    foreach (MEDICAL_EXPERTISE_SCHET medicalExpertiseSchet in ObjectSpace.GetAll(statement))
                    {
                        // Only schets with no medical request are cleared; those already tied to a
                        // request are skipped. Errors are dropped before their items, then items
                        // and groups, and the schet itself is kept and saved with ItemCount reset
                        // to 0.
                        if (medicalExpertiseSchet.GetMedicalRequest() == null)
                        {
                            foreach (MEDICAL_EXPERTISE_ITEM item in medicalExpertiseSchet.GetMedicalExpertiseItems())
                            {
                                ObjectSpace.Drop(item.GetMedicalExpertiseErrors());
                            }
                            medicalExpertiseSchet.ItemCount.Value = 0;
                            ObjectSpace.Drop(medicalExpertiseSchet.GetMedicalExpertiseItems());
                            ObjectSpace.Drop(medicalExpertiseSchet.GetMedicalExpertiseGroups());
                            process.AddChild(ComDispatcher.SaveProcess(medicalExpertiseSchet));
                        }
                    }
                }
                else if (process.Rule == EXPERTISE_DELETE)
                {
                    // Two modes. With an expertise in process.Entity, each linked schet that
                    // matches the filter is removed; otherwise the schets in
                    // options["queryResult"] are removed one by one. Both paths remove through the
                    // sp_DropMedicalExpertiseSchet procedure, called straight from the loop rather
                    // than as a child process.
                    var expertise = (MEDICAL_EXPERTISE)process.Entity;
                    var schets = (QueryResult)process.Options["queryResult"];
                    var filter = new ConditionGroup();

                    if (expertise != null)
                    {
                        // The expertise condition and a class criterion on the schet's medical
                        // request reference are combined in one group.
                        filter.Add(new FilterCondition(new GPath(MEDICAL_EXPERTISE_SCHET.sipMedicalExpertise), new ClassCriteria(expertise, null)));
                        filter.Add(new FilterCondition(new GPath(MEDICAL_EXPERTISE_SCHET.sipMedicalRequest), new ClassCriteria("IES.MEDICAL_REQUEST", null, null)));
                        var statement = new EntityQuery("IES.MEDICAL_EXPERTISE_SCHET");
                        statement.Filter = filter;
                        foreach (MEDICAL_EXPERTISE_SCHET medicalExpertiseSchet in ObjectSpace.GetAll(statement))
                        {
                            Hashtable htParams = new Hashtable();
                            htParams.Add("Id", medicalExpertiseSchet.ID);
                            TAPI.SQLTextDirectExecute("sp_DropMedicalExpertiseSchet", htParams);
                        }
                    }
                    else if (schets != null && schets.Count > 0)
                    {
                        foreach (MEDICAL_EXPERTISE_SCHET schet in schets)
                        {
                            // Looks for any MEDICAL_REQUEST_SCHET pointing at this schet; Top = 1
                            // because only existence matters. The check is made per schet just
                            // before its own drop, not for the whole set first, so the drop call
                            // for earlier schets has already been made when a later one raises the
                            // client error.
                            var statement1 = new EntityQuery("IES.MEDICAL_REQUEST_SCHET");
                            statement1.Top = 1;
                            var qm = new ConditionGroup();
                            qm.Add(new FilterCondition(
                                new GPath(new ExpressionCore.PathSegment[]
                                {
                                    MEDICAL_REQUEST_SCHET.sipMedicalExpertiseSchet,
                                    MEDICAL_EXPERTISE_SCHET.siaMedicalExpertiseSchetID
                                }),
                                new ConstantValue(schet.ID)));
                            statement1.Filter = qm;
                            if (ObjectSpace.GetAll(statement1).Count > 0)
                            {
                                throw new ClientInformationException("Удаление невозможно!\r\nСуществуют сформированные заявки.", "Удаление отобранного счёта", ClientErrorKind.Error, null, null);
                            }
                            Hashtable htParams = new Hashtable();
                            htParams.Add("Id", schet.ID);
                            TAPI.SQLTextDirectExecute("sp_DropMedicalExpertiseSchet", htParams);
                        }
                    }
                }
                else if (process.Rule == SELECT_ITEM)
                {
                    // Code 426 must be in the catalog because every error row this branch creates
                    // is tied to it. The check runs even before the empty-key return below.
                    if (!ErrorCatalog.Errors.ContainsKey("426"))
                        throw new ArgumentException("В справочнике ошибок нет ошибки c кодом 426 (принят вручную).");
                    // Inputs: the expertise schet, a free-text reason stored as each new error's
                    // Description, the entity name that says whether the keys are
                    // SCHET_SLUCH_ACCOMPLISHED or SCHET_SLUCH IDs, and the keys themselves in
                    // process.Entity. An empty key list returns without writing.
                    var medicalExpertiseSchet = (MEDICAL_EXPERTISE_SCHET)process.Options["IES.MEDICAL_EXPERTISE_SCHET"];
                    string reason = (string)process.Options["reason"];
                    string entity = (string)process.Options["entity"];
                    var pks = (List<Guid>)process.Entity;
                    if (pks.Count == 0)
                        return;
                    // schets holds accomplished-case IDs in both modes. As a HashSet it records an
                    // accomplished case once even when several of its cases were selected. stm
                    // keeps the loaded rows for the marking loop.
                    var schets = new HashSet<Guid>();
                    QueryResult stm = null;
                    if (entity == "IES.SCHET_SLUCH_ACCOMPLISHED")
                    {
                        // Accomplished-case mode: loads the selected rows with their cases'
                        // DATE_2, and their own IDs go into schets.
                        EntityQuery statement = new EntityQuery("IES.SCHET_SLUCH_ACCOMPLISHED");
                        statement.Columns = new AttributeList(new GPath(new ExpressionCore.PathSegment[] { SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.siaDATE_2 }));
                        var filter = new ConditionGroup();
                        filter.Add(new FilterCondition(new GPath(SCHET_SLUCH_ACCOMPLISHED.siaSchetSluchAccomplishedID), new ConstantValue(pks), ComparisonOperator.In));
                        statement.Filter = filter;
                        statement.IsolationLevel = IsolationLevel.ReadUncommitted;
                        stm = ObjectSpace.GetAll(statement);
                        foreach (SCHET_SLUCH_ACCOMPLISHED schet_sluch_accomplished in stm)
                        {
                            schets.Add(schet_sluch_accomplished.ID);
                        }
                    }
                    else
                    {
                        // Case mode: loads the selected cases with their accomplished-case
                        // reference. The parent ID is collected so existing expertise items can be
                        // found per accomplished case.
                        EntityQuery statement = new EntityQuery("IES.SCHET_SLUCH");
                        statement.Columns = new AttributeList();
                        statement.Columns.Add(new GPath(SCHET_SLUCH.sipSchetSluchAccomplished));
                        statement.Columns.Add(new GPath(SCHET_SLUCH.siaDATE_2));
                        var filter = new ConditionGroup();
                        filter.Add(new FilterCondition(new GPath(SCHET_SLUCH.siaSchetSluchID), new ConstantValue(pks), ComparisonOperator.In));
                        statement.Filter = filter;
                        statement.IsolationLevel = IsolationLevel.ReadUncommitted;
                        stm = ObjectSpace.GetAll(statement);
                        foreach (SCHET_SLUCH schet_sluch in stm)
                        {
                            schets.Add(schet_sluch.GetSchetSluchAccomplished().ID);
                        }
                    }

                    // Indexes of what already exists under this expertise schet. Items are keyed
                    // "accomplishedId;expertiseSchetId". Errors are keyed "itemId;sluchId;code",
                    // with an empty middle part when the error has no case: item A, case B, code
                    // 426 gives "A;B;426", and no case gives "A;;426". SortedList.Add throws on a
                    // repeated key, hence the ContainsKey guards; the first row read wins.
                    var schet_sluch_accomplisheds = new SortedList<string, MEDICAL_EXPERTISE_ITEM>();
                    var schet_sluch_errors = new SortedList<string, MEDICAL_EXPERTISE_ERROR>();

                    // Fetches only the items of this expertise schet whose accomplished case is in
                    // schets, with each error's code, case and description.
                    var itemStatement = new EntityQuery("IES.MEDICAL_EXPERTISE_ITEM");
                    itemStatement.Columns = new AttributeList(new GPath(MEDICAL_EXPERTISE_ITEM.sipSchetSluchAccomplished));
                    itemStatement.Columns.Add(new GPath(new ExpressionCore.PathSegment[] { MEDICAL_EXPERTISE_ITEM.sicMedicalExpertiseErrors, MEDICAL_EXPERTISE_ERROR.sipExpertiseError, EXPERTISE_ERROR.siaCode }));
                    itemStatement.Columns.Add(new GPath(new ExpressionCore.PathSegment[] { MEDICAL_EXPERTISE_ITEM.sicMedicalExpertiseErrors, MEDICAL_EXPERTISE_ERROR.sipSchetSluch }));
                    itemStatement.Columns.Add(new GPath(MEDICAL_EXPERTISE_ITEM.sipMedicalExpertiseSchet));
                    itemStatement.Columns.Add(new GPath(new ExpressionCore.PathSegment[] { MEDICAL_EXPERTISE_ITEM.sicMedicalExpertiseErrors, MEDICAL_EXPERTISE_ERROR.siaDescr }));
                    var itemFilter = new ConditionGroup();
                    itemFilter.Add(new FilterCondition(new GPath(new ExpressionCore.PathSegment[] { MEDICAL_EXPERTISE_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaSchetSluchAccomplishedID }), new ConstantValue(schets.ToList()), ComparisonOperator.In));
                    itemFilter.Add(new FilterCondition(new GPath(MEDICAL_EXPERTISE_ITEM.sipMedicalExpertiseSchet), new ClassCriteria(medicalExpertiseSchet, null)));
                    itemStatement.Filter = itemFilter;
                    itemStatement.IsolationLevel = IsolationLevel.ReadUncommitted;

                    foreach (MEDICAL_EXPERTISE_ITEM item in ObjectSpace.GetAll(itemStatement))
                    {
                        // The key text is built here and again on the next line. Both must keep
                        // the format used by the lookup in the marking loop.
                        if (!schet_sluch_accomplisheds.ContainsKey($"{item.GetSchetSluchAccomplished().ID};{item.GetMedicalExpertiseSchet().ID}"))
                        {
                            schet_sluch_accomplisheds.Add($"{item.GetSchetSluchAccomplished().ID};{item.GetMedicalExpertiseSchet().ID}", item);
                        }
                        foreach (MEDICAL_EXPERTISE_ERROR error in item.GetMedicalExpertiseErrors())
                        {
                            // A null case becomes an empty middle part, so all case-less errors of
                            // an item with the same code share one key.
                            if (!schet_sluch_errors.ContainsKey($"{item.ID};{(error.GetSchetSluch() == null ? "" : error.GetSchetSluch().ID.ToString())};{error.GetExpertiseError().Code}"))
                            {
                                schet_sluch_errors.Add($"{item.ID};{(error.GetSchetSluch() == null ? "" : error.GetSchetSluch().ID.ToString())};{error.GetExpertiseError().Code}", error);
                            }
                        }
                    }

                    // All inserts and updates become children of one BLANK_PROCESS and are written
                    // by the single PersistObjects call at the end. Trace, Consistent and
                    // MultiLock are set on it before any child is added.
                    var mark = new Process("BLANK_PROCESS");
                    mark.Trace = true;
                    mark.Consistent = true;
                    mark.MultiLock = true;
                    // Each loaded row resolves to its accomplished case: the row itself, or the
                    // parent of the selected case. That case's item is then reused or created.
                    foreach (EntityItem item in stm)
                    {
                        SCHET_SLUCH_ACCOMPLISHED sluch_accomplished = null;
                        SCHET_SLUCH sluch = null;
                        if (entity == "IES.SCHET_SLUCH_ACCOMPLISHED")
                        {
                            sluch_accomplished = (SCHET_SLUCH_ACCOMPLISHED)item;
                        }
                        else
                        {
                            sluch = (SCHET_SLUCH)item;
                            sluch_accomplished = sluch.GetSchetSluchAccomplished();
                        }
                        // A fresh EntityContext per row. A created item is put into the index at
                        // once, so a second row for the same accomplished case reuses it instead
                        // of inserting another.
                        var context = new EntityContext();
                        if (!schet_sluch_accomplisheds.TryGetValue($"{sluch_accomplished.ID};{medicalExpertiseSchet.ID}", out MEDICAL_EXPERTISE_ITEM medicalExpertiseItem))
                        {
                            medicalExpertiseItem = (MEDICAL_EXPERTISE_ITEM)context.Create("IES.MEDICAL_EXPERTISE_ITEM", true);
                            medicalExpertiseItem.MedicalExpertiseSchet = medicalExpertiseSchet;
                            medicalExpertiseItem.SchetSluchAccomplished = sluch_accomplished;
                            schet_sluch_accomplisheds.Add($"{sluch_accomplished.ID};{medicalExpertiseSchet.ID}", medicalExpertiseItem);
                            mark.AddChild(ComDispatcher.InsertProcess(medicalExpertiseItem));
                        }
                        // An item that already has errors had them loaded above. For the selected
                        // case, or for every case of the accomplished case when sluch is null, an
                        // existing 426 error is flagged IsTaking again through an update, and a
                        // missing one is inserted.
                        if (medicalExpertiseItem.GetMedicalExpertiseErrors().Count > 0)
                        {
                            if (sluch != null)
                            {
                                // The match is by this item, this case and code 426.
                                if (!schet_sluch_errors.TryGetValue($"{medicalExpertiseItem.ID};{sluch.ID};426", out MEDICAL_EXPERTISE_ERROR schetSluchError))
                                {
                                    schetSluchError = NewTakenError(medicalExpertiseItem, sluch, reason);
                                    mark.AddChild(ComDispatcher.InsertProcess(schetSluchError));
                                }
                                else
                                {
                                    schetSluchError.IsTaking.Value = true;
                                    mark.AddChild(ComDispatcher.UpdateProcess(schetSluchError));
                                }
                            }
                            else
                            {
                                foreach (SCHET_SLUCH sluch1 in sluch_accomplished.GetSchetSluchs())
                                {
                                    if (!schet_sluch_errors.TryGetValue($"{medicalExpertiseItem.ID};{sluch1.ID};426", out MEDICAL_EXPERTISE_ERROR schetSluchError))
                                    {
                                        schetSluchError = NewTakenError(medicalExpertiseItem, sluch1, reason);
                                        mark.AddChild(ComDispatcher.InsertProcess(schetSluchError));
                                    }
                                    else
                                    {
                                        schetSluchError.IsTaking.Value = true;
                                        mark.AddChild(ComDispatcher.UpdateProcess(schetSluchError));
                                    }
                                }
                            }
                        }
                        else
                        {
                            // An item without errors is either new or was loaded with none. A
                            // taken error is inserted for the selected case unless the index
                            // lookup finds one; in accomplished-case mode one is inserted for each
                            // of its cases.
                            if (sluch != null)
                            {
                                if (!schet_sluch_errors.TryGetValue($"{medicalExpertiseItem.GetSchetSluchAccomplished().ID};{sluch.ID};426", out MEDICAL_EXPERTISE_ERROR schetSluchError))
                                {
                                    schetSluchError = NewTakenError(medicalExpertiseItem, sluch, reason);
                                    mark.AddChild(ComDispatcher.InsertProcess(schetSluchError));
                                }
                            }
                            else
                            {
                                foreach (SCHET_SLUCH sluch1 in sluch_accomplished.GetSchetSluchs())
                                {
                                    MEDICAL_EXPERTISE_ERROR schetSluchError = NewTakenError(medicalExpertiseItem, sluch1, reason);
                                    mark.AddChild(ComDispatcher.InsertProcess(schetSluchError));
                                }
                            }
                        }
                    }
                    // Writes every queued child in one call; nothing in this branch was saved
                    // before this point.
                    ObjectSpace.PersistObjects(mark);
                    return;
                }
                else if (process.Rule == UNSELECT_ITEM)
                {
                    // Reverses SELECT_ITEM. Error rows of this expertise schet for the given
                    // accomplished cases or cases get IsTaking cleared. Rows are updated, not
                    // deleted, so the 426 link and the reason stay. When no row matches, nothing
                    // is written.
                    var medicalExpertiseSchet = (MEDICAL_EXPERTISE_SCHET)process.Options["IES.MEDICAL_EXPERTISE_SCHET"];
                    string entity = (string)process.Options["entity"];
                    var pks = (List<Guid>)process.Entity;
                    if (pks.Count == 0)
                        return;

                    // In accomplished-case mode the match goes through the error's item to its
                    // accomplished case, so every error under that case is cleared. In case mode
                    // only errors attached to the listed cases are cleared.
                    FilterCondition condition = null;
                    if (entity == "IES.SCHET_SLUCH_ACCOMPLISHED")
                    {
                        condition = new FilterCondition(
                            new GPath(new ExpressionCore.PathSegment[]
                            {
                                MEDICAL_EXPERTISE_ERROR.sipMedicalExpertiseItem,
                                MEDICAL_EXPERTISE_ITEM.sipSchetSluchAccomplished,
                                SCHET_SLUCH_ACCOMPLISHED.siaSchetSluchAccomplishedID
                            }),
                            new ConstantValue(pks),
                            ComparisonOperator.In);
                    }
                    else
                    {
                        condition = new FilterCondition(
                            new GPath(new ExpressionCore.PathSegment[]
                            {
                                MEDICAL_EXPERTISE_ERROR.sipSchetSluch,
                                SCHET_SLUCH.siaSchetSluchID
                            }),
                            new ConstantValue(pks),
                            ComparisonOperator.In);
                    }

                    // Only the case reference is requested as a column, since just IsTaking is
                    // changed on the loaded rows.
                    EntityQuery statement1 = new EntityQuery("IES.MEDICAL_EXPERTISE_ERROR");
                    statement1.IsolationLevel = IsolationLevel.ReadUncommitted;
                    var columns = new AttributeList();
                    columns.Add(new GPath(MEDICAL_EXPERTISE_ERROR.sipSchetSluch));
                    statement1.Columns = columns;
                    var filter = new ConditionGroup();
                    filter.Add(condition);
                    // Limits the errors to items of this expertise schet.
                    filter.Add(new FilterCondition(
                        new GPath(new ExpressionCore.PathSegment[]
                        {
                            MEDICAL_EXPERTISE_ERROR.sipMedicalExpertiseItem,
                            MEDICAL_EXPERTISE_ITEM.sipMedicalExpertiseSchet,
                            MEDICAL_EXPERTISE_SCHET.siaMedicalExpertiseSchetID
                        }),
                        new ConstantValue(medicalExpertiseSchet.ID)));
                    statement1.Filter = filter;
                    QueryResult errors = ObjectSpace.GetAll(statement1);
                    if (errors.Count > 0)
                    {
                        var mark = new Process("BLANK_PROCESS");
                        mark.Trace = true;
                        mark.Consistent = true;
                        mark.MultiLock = true;
                        foreach (MEDICAL_EXPERTISE_ERROR item in errors)
                        {
                            item.IsTaking.Value = false;
                            mark.AddChild(ComDispatcher.UpdateProcess(item));
                        }
                        ObjectSpace.PersistObjects(mark);
                        return;
                    }
                }
                else if (process.Rule == NEW_SELECTION)
                {
                    // process.Entity carries SMO_ACT IDs. Any other payload type skips the branch
                    // without a message.
                    List<Guid> smoPKs = process.Entity as List<Guid>;
                    if (smoPKs != null)
                    {
                        string Source = $"Создание отбора на экспертизу из Акта СМО";

                        MEDICAL_EXPERTISE_FOLDER medicalExpertiseFolder = (MEDICAL_EXPERTISE_FOLDER)process.Options["MedicalExpertiseFolder"];
                        medicalExpertiseFolder.IsReexpertise = false;
                        // Code 426 is looked up with no date. A missing entry ends the branch with
                        // a client warning before any act is read.
                        EXPERTISE_ERROR noSick = ErrorCatalog.Errors.GetError("426", null);

                        if (noSick == null)
                        {
                            throw new ClientInformationException("Не надена ошибка экспертизы (EXPERTISE_ERROR) с кодом 426. Отбор не создан.", Source, ClientErrorKind.Warning, null, null);
                        }

                        // Acts are filtered by the given IDs and by a class criterion on their
                        // expertise reference. The three column paths load, for each act item, the
                        // schet through the OMS case or through the accomplished case, plus the
                        // accomplished case's cases; the loop below reads all of them.
                        var smoPKLexem = new CompositeFilter();
                        foreach (var smoPk in smoPKs)
                            smoPKLexem.Add(new ConstantValue(smoPk));
                        var stamentSmo = new EntityQuery();
                        stamentSmo.Source("IES.SMO_ACT");
                        stamentSmo.Columns.Add(new GPath(new ExpressionCore.PathSegment[]
                                                        {
                                                            SMO_ACT.sicSmoActItems,
                                                            SMO_ACT_ITEM.sipOmsSchetSluch,
                                                            SCHET_SLUCH.sipSchetSluchAccomplished,
                                                            SCHET_SLUCH_ACCOMPLISHED.sipSchetZap,
                                                            SCHET_ZAP.sipSchet
                                                        }));
                        stamentSmo.Columns.Add(new GPath(new ExpressionCore.PathSegment[]
                                                        {
                                                            SMO_ACT.sicSmoActItems,
                                                            SMO_ACT_ITEM.sipSchetSluchAccomplished,
                                                            SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs
                                                        }));
                        stamentSmo.Columns.Add(new GPath(new ExpressionCore.PathSegment[]
                                                        {
                                                            SMO_ACT.sicSmoActItems,
                                                            SMO_ACT_ITEM.sipSchetSluchAccomplished,
                                                            SCHET_SLUCH_ACCOMPLISHED.sipSchetZap,
                                                            SCHET_ZAP.sipSchet
                                                        }));

                        var key = new ConditionGroup();
                        key.Add(new FilterCondition(new GPath(SMO_ACT.siaSmoActID), smoPKLexem, ComparisonOperator.In));
                        key.Add(new FilterCondition(new GPath(SMO_ACT.sipMedicalExpertise), new ClassCriteria("IES.MEDICAL_EXPERTISE", null, null)));
                        stamentSmo.Filter = key;
                        QueryResult smoActs = ObjectSpace.GetAll(stamentSmo);
                        // One MEDICAL_EXPERTISE is built in the first returned act's context for
                        // all returned acts. It is saved once, through the child SaveProcess
                        // below.
                        if (smoActs.Count > 0)
                        {
                            EntityContext context = smoActs[0].Context;
                            // Maps schet ID text to its expertise schet, so acts that touch the
                            // same schet share one. For example, three act items from two schets
                            // give two expertise schets holding three items in total.
                            var expertiseSchets = new Dictionary<string, MEDICAL_EXPERTISE_SCHET>();
                            var medicalExpertise = (MEDICAL_EXPERTISE)context.Create("IES.MEDICAL_EXPERTISE", true);
                            medicalExpertise.IsChanged.Value = true;
                            medicalExpertise.MedicalExpertiseFolder = medicalExpertiseFolder;
                            foreach (SMO_ACT smoAct in smoActs)
                            {
                                // Each act is attached to the new expertise's act collection.
                                medicalExpertise.GetSmoActs().Add(smoAct);
                                foreach (SMO_ACT_ITEM item in smoAct.GetSmoActItems())
                                {
                                    MEDICAL_EXPERTISE_ITEM medicalExpertiseItem;
                                    // The schet comes from the accomplished case's record when the
                                    // act item has an accomplished case, else from the OMS case's
                                    // record; the item's accomplished case is taken from the same
                                    // source. Each act item gets its own expertise item, and
                                    // repeated accomplished cases are not merged here.
                                    if (item.GetSchetSluchAccomplished() != null)
                                    {
                                        SCHET schet = item.GetSchetSluchAccomplished().GetSchetZap().GetSchet();
                                        // Both branches share this map, so one schet gets one
                                        // expertise schet whichever path found it.
                                        if (!expertiseSchets.TryGetValue(schet.ID.ToString(), out MEDICAL_EXPERTISE_SCHET expertiseSchet))
                                        {
                                            expertiseSchet = (MEDICAL_EXPERTISE_SCHET)medicalExpertise.GetMedicalExpertiseSchets().AddNew();
                                            expertiseSchet.Schet = schet;
                                            expertiseSchets.Add(schet.ID.ToString(), expertiseSchet);
                                        }
                                        medicalExpertiseItem = (MEDICAL_EXPERTISE_ITEM)expertiseSchet.GetMedicalExpertiseItems().AddNew();
                                        medicalExpertiseItem.SchetSluchAccomplished = item.GetSchetSluchAccomplished();
                                    }
                                    else
                                    {
                                        SCHET schet = item.GetOmsSchetSluch().GetSchetZap().GetSchet();
                                        if (!expertiseSchets.TryGetValue(schet.ID.ToString(), out MEDICAL_EXPERTISE_SCHET expertiseSchet))
                                        {
                                            expertiseSchet = (MEDICAL_EXPERTISE_SCHET)medicalExpertise.GetMedicalExpertiseSchets().AddNew();
                                            expertiseSchet.Schet = schet;
                                            expertiseSchets.Add(schet.ID.ToString(), expertiseSchet);
                                        }
                                        medicalExpertiseItem = (MEDICAL_EXPERTISE_ITEM)expertiseSchet.GetMedicalExpertiseItems().AddNew();
                                        medicalExpertiseItem.SchetSluchAccomplished = item.GetOmsSchetSluch().GetSchetSluchAccomplished();
                                    }
                                    // Keeps a reference back to the act item the expertise item
                                    // was made from.
                                    medicalExpertiseItem.SmoActItem = ReferenceFactory.Create<SMO_ACT_ITEM>(item, null);

                                    // формируем ошибку для обх.листа.
                                    MEDICAL_EXPERTISE_ERROR errorItem = (MEDICAL_EXPERTISE_ERROR)medicalExpertiseItem.GetMedicalExpertiseErrors().AddNew();
                                    // The error row names a case only when one is known: the act
                                    // item's OMS case, or else the only case of the accomplished
                                    // case. With several cases it names none. Each row is taken,
                                    // described as "ReExpertise" and tied to the 426 error found
                                    // above.
                                    if (item.GetOmsSchetSluch() != null)
                                    {
                                        errorItem.SchetSluch = item.GetOmsSchetSluch();
                                    }
                                    else if (medicalExpertiseItem.GetSchetSluchAccomplished().GetSchetSluchs().Count == 1)
                                    {
                                        errorItem.SchetSluch = (SCHET_SLUCH)medicalExpertiseItem.GetSchetSluchAccomplished().GetSchetSluchs()[0];
                                    }
                                    errorItem.IsTaking.Value = true;
                                    errorItem.Description.Value = "ReExpertise";
                                    errorItem.ExpertiseError = noSick;
                                }
                            }
                            // The save runs as a child process. The success message box is sent to
                            // the client as a separate delivered task.
                            process.AddChild(ComDispatcher.SaveProcess(medicalExpertise));
                            ComDispatcher.DeliverTask(output, process, new Process("GenerateMessageBoxOnClient",
                                new MessageData()
                                {
                                    Buttons = MessageButtons.OK,
                                    Caption = Source,
                                    Icon = ClientErrorKind.Information,
                                    Message = "Новые отборы созданы"
                                }));
                            return;
                        }
                        // Reached when no act passes the filter: only a message is sent and
                        // nothing is created.
                        ComDispatcher.DeliverTask(output, process, new Process("GenerateMessageBoxOnClient",
                            new MessageData()
                            {
                                Buttons = MessageButtons.OK,
                                Caption = Source,
                                Icon = ClientErrorKind.Information,
                                Message = "Не найдены акты СМО для которых не создан отбор. Новые отборы не созданы!"
                            }));
                        return;
                    }
                }
                else if (process.Rule == NEW_SELECTION_MAIN)
                {
                    // process.Entity here holds IDs that are matched against the acts' main-act
                    // reference. The matching acts' own IDs go to a NEW_SELECTION child process
                    // with the same folder, which does the actual build.
                    List<Guid> medicalExpertisePKs = process.Entity as List<Guid>;
                    if (medicalExpertisePKs != null)
                    {
                        MEDICAL_EXPERTISE_FOLDER medicalExpertiseFolder = (MEDICAL_EXPERTISE_FOLDER)process.Options["MedicalExpertiseFolder"];
                        var smoPKLexem = new CompositeFilter();
                        foreach (var medicalExpertisePk in medicalExpertisePKs)
                            smoPKLexem.Add(new ConstantValue(medicalExpertisePk));
                        // GetRecords returns object arrays; with KeyPath set to the act ID,
                        // element 0 of each row is read as that Guid.
                        var stamment = new EntityRecord();
                        stamment.Source("IES.SMO_ACT");
                        stamment.KeyPath = new GPath(SMO_ACT.siaSmoActID);
                        var key = new ConditionGroup();
                        key.Add(new FilterCondition(new GPath(SMO_ACT.sipMainSmoAct), smoPKLexem, ComparisonOperator.In));
                        stamment.Filter = key;
                        var rows = ObjectSpace.GetRecords(stamment);
                        var smoActIds = new List<Guid>();
                        foreach (object[] smo in rows)
                        {
                            smoActIds.Add((Guid)smo[0]);
                        }
                        // NEW_SELECTION reads exactly these two inputs: the folder option and the
                        // ID list as its Entity.
                        Process backgroundProcess = new Process(NEW_SELECTION);
                        backgroundProcess.SetOptionValue("MedicalExpertiseFolder", medicalExpertiseFolder);
                        backgroundProcess.Entity = smoActIds;
                        process.AddChild(backgroundProcess);
                        return;
                    }
                }
                else if (process.Rule == CREATE_MEDICAL_EXPERTISE_BY_FILTER)
                {
                    // The caller supplies a lexem filter and the name of the entity it applies to.
                    // Matching rows are grouped into accomplished cases per schet and passed to
                    // CreateMedicalExpertise, and the expertise it returns is delivered as a task.
                    MEDICAL_EXPERTISE_FOLDER medicalExpertiseFolder = process.Entity as MEDICAL_EXPERTISE_FOLDER;
                    if (medicalExpertiseFolder != null)
                    {
                        // MakeShallow with an empty list, followed by one added attribute, leaves
                        // IsReexpertise as the only attribute Refresh loads.
                        medicalExpertiseFolder.MakeShallow(new AttributeList());
                        medicalExpertiseFolder.ShallowAttributes.Add(MEDICAL_EXPERTISE_FOLDER.siaIsReexpertise);
                        medicalExpertiseFolder.Refresh();
                        Lexem path = (Lexem)process.Options["SelectionFilter"];
                        string entityName = (string)process.Options["SelectionEntity"];
                        // The selection lexem from options is the query filter on the named
                        // entity.
                        EntityQuery statement = new EntityQuery(entityName, path);
                        statement.NameOnlyParents = true;
                        var columns = new AttributeList();
                        // Columns are chosen per entity so the grouping loops can reach the schet
                        // and the accomplished case. An entity name other than these three gets no
                        // extra columns and no grouping loop, so CreateMedicalExpertise receives
                        // an empty dictionary and throws its no-schet message.
                        if (entityName == "IES.SMO_ACT_ITEM")
                        {
                            columns.Add(new GPath(new ExpressionCore.PathSegment[] { SMO_ACT_ITEM.sipSmoAct, SMO_ACT.sipOmsSchet }));
                            columns.Add(new GPath(new ExpressionCore.PathSegment[] { SMO_ACT_ITEM.sipOmsSchetSluch, SCHET_SLUCH.sipSchetSluchAccomplished }));
                            columns.Add(new GPath(new ExpressionCore.PathSegment[] { SMO_ACT_ITEM.sipOmsSchetSluch, SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet }));
                            columns.Add(new GPath(new ExpressionCore.PathSegment[] { SMO_ACT_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sipSchetZap, SCHET_ZAP.sipSchet }));
                            columns.Add(new GPath(new ExpressionCore.PathSegment[] { SMO_ACT_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs }));
                        }
                        else if (entityName == "IES.SCHET_SLUCH")
                        {
                            columns.Add(new GPath(SCHET_SLUCH.sipSchetSluchAccomplished));
                            columns.Add(new GPath(new ExpressionCore.PathSegment[] { SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet }));
                            columns.Add(new GPath(new ExpressionCore.PathSegment[] { SCHET_SLUCH.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sipSchetZap, SCHET_ZAP.sipSchet }));
                            columns.Add(new GPath(new ExpressionCore.PathSegment[] { SCHET_SLUCH.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs }));
                        }
                        else if (entityName == "IES.SCHET_SLUCH_ACCOMPLISHED")
                        {
                            columns.Add(new GPath(new ExpressionCore.PathSegment[] { SCHET_SLUCH_ACCOMPLISHED.sipSchetZap, SCHET_ZAP.sipSchet }));
                            columns.Add(new GPath(SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs));
                        }
                        statement.Columns = columns;
                        QueryResult stm = ObjectSpace.GetAll(statement);
                        // Groups accomplished cases by their SCHET. Each list skips a case it
                        // already holds, so several rows for one accomplished case add it once.
                        Dictionary<SCHET, List<SCHET_SLUCH_ACCOMPLISHED>> schets = new Dictionary<SCHET, List<SCHET_SLUCH_ACCOMPLISHED>>();
                        List<SCHET_SLUCH_ACCOMPLISHED> schet_sluch_accomplisheds = null;
                        if (entityName == "IES.SMO_ACT_ITEM")
                        {
                            foreach (SMO_ACT_ITEM smoActItem in stm)
                            {
                                // For act items the accomplished case's record decides the schet
                                // when there is one; otherwise the OMS case's record does, and
                                // that case's accomplished case is grouped. Items with neither are
                                // ignored.
                                if (smoActItem.GetSchetSluchAccomplished() != null && smoActItem.GetSchetSluchAccomplished().GetSchetZap() != null)
                                {
                                    if (!schets.TryGetValue(smoActItem.GetSchetSluchAccomplished().GetSchetZap().GetSchet(), out schet_sluch_accomplisheds))
                                    {
                                        schet_sluch_accomplisheds = new List<SCHET_SLUCH_ACCOMPLISHED>();
                                        schet_sluch_accomplisheds.Add(smoActItem.GetSchetSluchAccomplished());
                                        schets.Add(smoActItem.GetSchetSluchAccomplished().GetSchetZap().GetSchet(), schet_sluch_accomplisheds);
                                    }
                                    else
                                    {
                                        if (!schet_sluch_accomplisheds.Contains(smoActItem.GetSchetSluchAccomplished()))
                                            schet_sluch_accomplisheds.Add(smoActItem.GetSchetSluchAccomplished());
                                    }
                                }
                                else if (smoActItem.GetOmsSchetSluch() != null)
                                {
                                    if (!schets.TryGetValue(smoActItem.GetOmsSchetSluch().GetSchetZap().GetSchet(), out schet_sluch_accomplisheds))
                                    {
                                        schet_sluch_accomplisheds = new List<SCHET_SLUCH_ACCOMPLISHED>();
                                        schet_sluch_accomplisheds.Add(smoActItem.GetOmsSchetSluch().GetSchetSluchAccomplished());
                                        schets.Add(smoActItem.GetOmsSchetSluch().GetSchetZap().GetSchet(), schet_sluch_accomplisheds);
                                    }
                                    else
                                    {
                                        if (!schet_sluch_accomplisheds.Contains(smoActItem.GetOmsSchetSluch().GetSchetSluchAccomplished()))
                                            schet_sluch_accomplisheds.Add(smoActItem.GetOmsSchetSluch().GetSchetSluchAccomplished());
                                    }
                                }
                            }
                        }
                        if (entityName == "IES.SCHET_SLUCH")
                        {
                            foreach (SCHET_SLUCH schetSluch in stm)
                            {
                                // For cases the accomplished case's record is preferred. If it has
                                // none, the case's own record supplies the schet, but the
                                // accomplished case is still what gets grouped.
                                if (schetSluch.GetSchetSluchAccomplished().GetSchetZap() != null)
                                {
                                    if (!schets.TryGetValue(schetSluch.GetSchetSluchAccomplished().GetSchetZap().GetSchet(), out schet_sluch_accomplisheds))
                                    {
                                        schet_sluch_accomplisheds = new List<SCHET_SLUCH_ACCOMPLISHED>();
                                        schet_sluch_accomplisheds.Add(schetSluch.GetSchetSluchAccomplished());
                                        schets.Add(schetSluch.GetSchetSluchAccomplished().GetSchetZap().GetSchet(), schet_sluch_accomplisheds);
                                    }
                                    else
                                    {
                                        if (!schet_sluch_accomplisheds.Contains(schetSluch.GetSchetSluchAccomplished()))
                                            schet_sluch_accomplisheds.Add(schetSluch.GetSchetSluchAccomplished());
                                    }
                                }
                                else
                                {
                                    if (!schets.TryGetValue(schetSluch.GetSchetZap().GetSchet(), out schet_sluch_accomplisheds))
                                    {
                                        schet_sluch_accomplisheds = new List<SCHET_SLUCH_ACCOMPLISHED>();
                                        schet_sluch_accomplisheds.Add(schetSluch.GetSchetSluchAccomplished());
                                        schets.Add(schetSluch.GetSchetZap().GetSchet(), schet_sluch_accomplisheds);
                                    }
                                    else
                                    {
                                        if (!schet_sluch_accomplisheds.Contains(schetSluch.GetSchetSluchAccomplished()))
                                            schet_sluch_accomplisheds.Add(schetSluch.GetSchetSluchAccomplished());
                                    }
                                }
                            }
                        }
                        if (entityName == "IES.SCHET_SLUCH_ACCOMPLISHED")
                        {
                            foreach (SCHET_SLUCH_ACCOMPLISHED schetSluchAccomplished in stm)
                            {
                                // Accomplished cases without a record are skipped, as there is no
                                // schet to group them under.
                                if (schetSluchAccomplished.GetSchetZap() != null)
                                {
                                    if (!schets.TryGetValue(schetSluchAccomplished.GetSchetZap().GetSchet(), out schet_sluch_accomplisheds))
                                    {
                                        schet_sluch_accomplisheds = new List<SCHET_SLUCH_ACCOMPLISHED>();
                                        schet_sluch_accomplisheds.Add(schetSluchAccomplished);
                                        schets.Add(schetSluchAccomplished.GetSchetZap().GetSchet(), schet_sluch_accomplisheds);
                                    }
                                    else
                                    {
                                        if (!schet_sluch_accomplisheds.Contains(schetSluchAccomplished))
                                            schet_sluch_accomplisheds.Add(schetSluchAccomplished);
                                    }
                                }
                            }
                        }
                        // An exception from CreateMedicalExpertise for an empty grouping leaves
                        // ExecuteProcess from here; otherwise its committed result is delivered on
                        // output.
                        ComDispatcher.DeliverTask(output,
                            process,
                            CreateMedicalExpertise(schets, medicalExpertiseFolder));
                        return;
                    }
                }
                else if (process.Rule == CREATE_ACCOMPLISHED)
                {
                    // Loads each accomplished case and the expertise by key, then files each case
                    // under the expertise schet of its schet, creating that schet link when the
                    // expertise has none yet.
                    List<Guid> accomplishedPK = (List<Guid>)process.Options["accomplishedPK"];
                    SCHET_SLUCH_ACCOMPLISHED[] schet_sluch_accomplisheds = new SCHET_SLUCH_ACCOMPLISHED[accomplishedPK.Count];
                    for (int i = 0; i < accomplishedPK.Count; i++)
                    {
                        // Each key is fetched with its own GetEntity call, in list order.
                        schet_sluch_accomplisheds[i] = (SCHET_SLUCH_ACCOMPLISHED)ObjectSpace.GetEntity("IES.SCHET_SLUCH_ACCOMPLISHED", accomplishedPK[i]);
                    }

                    // Caches expertise schets by schet ID, so one query and one entity serve all
                    // cases of a schet. ItemCount is among the loaded columns because it is
                    // incremented below.
                    Dictionary<Guid, MEDICAL_EXPERTISE_SCHET> dictionary_medicalExpertiseSchets = new Dictionary<Guid, MEDICAL_EXPERTISE_SCHET>();
                    Guid meKey = (Guid)process.Options["meKey"];
                    MEDICAL_EXPERTISE medicalExpertise = (MEDICAL_EXPERTISE)ObjectSpace.GetEntity("IES.MEDICAL_EXPERTISE", meKey);

                    foreach (SCHET_SLUCH_ACCOMPLISHED schet_sluch_accomplished in schet_sluch_accomplisheds)
                    {
                        MEDICAL_EXPERTISE_SCHET medicalExpertiseSchet = null;
                        // Narrows the entity to the record and schet path and reloads it, so
                        // GetSchetZap().GetSchet() can be read.
                        schet_sluch_accomplished.MakeShallow(new AttributeList(new GPath(new ExpressionCore.PathSegment[] { SCHET_SLUCH_ACCOMPLISHED.sipSchetZap, SCHET_ZAP.sipSchet })));
                        schet_sluch_accomplished.Refresh();
                        if (dictionary_medicalExpertiseSchets.TryGetValue(schet_sluch_accomplished.GetSchetZap().GetSchet().ID, out MEDICAL_EXPERTISE_SCHET medicalExpertiseSchet_exist))
                        {
                            medicalExpertiseSchet = medicalExpertiseSchet_exist;
                        }
                        else
                        {
                            // Matches on both schet and expertise; only the first row found is
                            // used.
                            var statement = new EntityQuery();
                            statement.Source("IES.MEDICAL_EXPERTISE_SCHET");
                            var bySchet = new FilterCondition(
                                new GPath(new ExpressionCore.PathSegment[] { MEDICAL_EXPERTISE_SCHET.sipSchet, SCHET.siaSchetID }),
                                new ConstantValue(schet_sluch_accomplished.GetSchetZap().GetSchet().ID));
                            var byExpertise = new FilterCondition(
                                new GPath(new ExpressionCore.PathSegment[] { MEDICAL_EXPERTISE_SCHET.sipMedicalExpertise, MEDICAL_EXPERTISE.siaMedicalExpertiseID }),
                                new ConstantValue(medicalExpertise.ID));
                            var filter = new ConditionGroup();
                            filter.Add(bySchet);
                            filter.Add(byExpertise);
                            statement.Filter = filter;
                            statement.Columns = new AttributeList();
                            statement.Columns.Add(new GPath(MEDICAL_EXPERTISE_SCHET.siaItemCount));

                            QueryResult queryResult = ObjectSpace.GetAll(statement);

                            // An existing link is reused; otherwise a new one is created with
                            // references to the schet and the expertise.
                            if (queryResult.Count > 0)
                            {
                                medicalExpertiseSchet = (MEDICAL_EXPERTISE_SCHET)queryResult[0];
                                dictionary_medicalExpertiseSchets.Add(schet_sluch_accomplished.GetSchetZap().GetSchet().ID, medicalExpertiseSchet);
                            }
                            else
                            {
                                medicalExpertiseSchet = (MEDICAL_EXPERTISE_SCHET)ObjectSpace.New("IES.MEDICAL_EXPERTISE_SCHET", true);
                                medicalExpertiseSchet.Schet = ReferenceFactory.Create<SCHET>(schet_sluch_accomplished.GetSchetZap().GetSchet(), null);
                                medicalExpertiseSchet.MedicalExpertise = ReferenceFactory.Create<MEDICAL_EXPERTISE>(medicalExpertise, null);

                                dictionary_medicalExpertiseSchets.Add(schet_sluch_accomplished.GetSchetZap().GetSchet().ID, medicalExpertiseSchet);
                            }
                        }

                        // A SaveProcess is added for every case, so an expertise schet shared by
                        // several cases is attached more than once. The item created next is added
                        // to that same entity.
                        process.AddChild(ComDispatcher.SaveProcess(medicalExpertiseSchet));

                        // The new item points at the accomplished case by reference. No error row
                        // is created for it on this path.
                        MEDICAL_EXPERTISE_ITEM medicalExpertiseItem = (MEDICAL_EXPERTISE_ITEM)medicalExpertiseSchet.GetMedicalExpertiseItems().AddNew();

                        medicalExpertiseItem.SchetSluchAccomplished = ReferenceFactory.Create<SCHET_SLUCH_ACCOMPLISHED>(schet_sluch_accomplished, null);

                        // ItemCount grows by one per case. For example, a count of 5 with three
                        // new cases in that schet ends at 8.
                        NullableValue itemCount = medicalExpertiseSchet.ItemCount;
                        int cnt = itemCount.Value;
                        itemCount.Value = cnt + 1;
                    }
                }
            }
            else
            {
                // Task.Wait blocks until the run ends and wraps any failure, cancellation
                // included, in an AggregateException. Only its first inner exception is passed to
                // NotifyError, and nothing is rethrown to the caller.
                try
                {
                    RunExpertiseAsync(process, output).Wait();
                }
                catch (AggregateException ex)
                {
                    ComDispatcher.NotifyError(process, "Ошибка проведения медицинской экспертизы", ex.InnerException);
                }
            }
        }

        /// <summary>
        /// Builds an unsaved error row that marks a case as taken, with the caller's reason as
        /// Description and the 426 error valid at the current time. Callers add the InsertProcess
        /// themselves.
        /// </summary>
        private static MEDICAL_EXPERTISE_ERROR NewTakenError(MEDICAL_EXPERTISE_ITEM medicalExpertiseItem, SCHET_SLUCH sluch, string reason)
        {
            var schetSluchError = (MEDICAL_EXPERTISE_ERROR)ObjectSpace.New("IES.MEDICAL_EXPERTISE_ERROR", true);
            schetSluchError.MedicalExpertiseItem = medicalExpertiseItem;
            schetSluchError.SchetSluch = sluch;
            schetSluchError.IsTaking.Value = true;
            schetSluchError.Description.Value = reason;
            schetSluchError.ExpertiseError = ErrorCatalog.Errors.GetError("426", DateTime.Now);
            return schetSluchError;
        }

        /// <summary>
        /// Runs the expertise in stages: it loads the schets or items, compiles the criteria,
        /// queries eligible cases batch by batch, checks every case against the criteria in
        /// parallel, and saves the new items and errors in one batch, followed by the group
        /// procedures. MODE true requires every criterion to match a case; false records whichever
        /// criteria match. Any failed case aborts the run before saving.
        /// </summary>
        private async Task RunExpertiseAsync(Process process, ProcessOutput output)
        {
            // The scope supplies the cancellation token checked throughout. The options must
            // contain uco_table, which is passed to every resolver, and the MODE flag.
            using (var scope = new ProcessScope(process))
            {
                CancellationToken ct = scope.CancellationToken;
                var medicalExpertise = (MEDICAL_EXPERTISE)process.Entity;
                var uco_table = (Dictionary<string, ExpressionCore.PathSegment>)process.Options["uco_table"];
                var MODE = (bool)process.Options["MODE"];

                // Two refreshes are needed: the first loads only IsReexpertise and SubjectAsSchet,
                // because the column list of the second depends on SubjectAsSchet.
                medicalExpertise.MakeShallow(new AttributeList(MEDICAL_EXPERTISE.siaIsReexpertise));
                medicalExpertise.ShallowAttributes.Add(MEDICAL_EXPERTISE.siaSubjectAsSchet);
                // Refresh uses the snapshot isolation level and the run's token.
                await medicalExpertise.RefreshAsync(true, true, _isolationLevel, ct).ConfigureAwait(false);

                var subject_as_schet = medicalExpertise.SubjectAsSchet.GetValueOrDefault();
                var query = new AttributeList();
                query.Add(ExpressionRoot.PathSegment.PrimaryKey);
                // A subject-as-schet expertise needs only its items' accomplished cases; otherwise
                // each schet's SluchCount is also loaded, for batch sizing.
                if (subject_as_schet)
                {
                    query.Add(new GPath(new ExpressionCore.PathSegment[] { MEDICAL_EXPERTISE.sicMedicalExpertiseSchets, MEDICAL_EXPERTISE_SCHET.sicMedicalExpertiseItems, MEDICAL_EXPERTISE_ITEM.sipSchetSluchAccomplished }));
                }
                else
                {
                    query.Add(new GPath(new ExpressionCore.PathSegment[] { MEDICAL_EXPERTISE.sicMedicalExpertiseSchets, MEDICAL_EXPERTISE_SCHET.sipSchet, SCHET.siaSluchCount }));
                    query.Add(new GPath(new ExpressionCore.PathSegment[] { MEDICAL_EXPERTISE.sicMedicalExpertiseSchets, MEDICAL_EXPERTISE_SCHET.sicMedicalExpertiseItems, MEDICAL_EXPERTISE_ITEM.sipSchetSluchAccomplished }));
                }
                // Criteria keys, the folder's filter text and its IsReexpertise are loaded as
                // well. The filter text is applied to every batch query outside subject-as-schet
                // mode.
                query.Add(new GPath(new ExpressionCore.PathSegment[] { MEDICAL_EXPERTISE.sicMedicalExpertiseCriterias, ExpressionRoot.PathSegment.PrimaryKey }));
                query.Add(new GPath(new ExpressionCore.PathSegment[] { MEDICAL_EXPERTISE.sipMedicalExpertiseFolder, MEDICAL_EXPERTISE_FOLDER.siaFilter }));
                query.Add(new GPath(new ExpressionCore.PathSegment[] { MEDICAL_EXPERTISE.sipMedicalExpertiseFolder, MEDICAL_EXPERTISE_FOLDER.siaIsReexpertise }));
                medicalExpertise.MakeShallow(query);
                await medicalExpertise.RefreshAsync(true, true, _isolationLevel, ct).ConfigureAwait(false);

                // The log text is built in memory and written to a file only at the end, when
                // LogICEnabled is set.
                var sb_for_logging = new StringBuilder();
                var save_progress_checkpoint = DateTime.Now;
                sb_for_logging.AppendFormat("Начало проведения МЭЭ/ЭКМП: {0}", save_progress_checkpoint).AppendLine();

                // State shared by the later stages: the resolvers built from the criteria,
                // per-mode lookups (ucos for accomplished cases, medicalExpertiseSchets by schet
                // ID), case counts per schet for batching, and _bancs, the ID lists that are
                // queried one at a time.
                var resolvers = new List<CriterionEntry>();
                ConcurrentDictionary<Guid, MEDICAL_EXPERTISE_SCHET> medicalExpertiseSchets = null;
                ConcurrentDictionary<Guid, SCHET_SLUCH_ACCOMPLISHED> ucos = null;
                var count_schet_sluchs = new Dictionary<Guid, int>();
                var stopwatch = System.Diagnostics.Stopwatch.StartNew();
                var _bancs = new List<List<Guid>>();

                // In subject-as-schet mode the work set is the accomplished cases already in the
                // expertise. TryAdd keeps the first item when two items share one accomplished
                // case.
                if (subject_as_schet)
                {
                    ucos = new ConcurrentDictionary<Guid, SCHET_SLUCH_ACCOMPLISHED>();
                    foreach (MEDICAL_EXPERTISE_SCHET med in medicalExpertise.GetMedicalExpertiseSchets())
                    {
                        foreach (MEDICAL_EXPERTISE_ITEM item in med.GetMedicalExpertiseItems())
                        {
                            ct.ThrowIfCancellationRequested();
                            ucos.TryAdd(item.GetSchetSluchAccomplished().ID, item.GetSchetSluchAccomplished());
                        }
                    }
                }
                else
                {
                    // Otherwise the work set is the expertise's schets. A schet listed twice
                    // raises a client error naming its ID, because the lookup and the count map
                    // both need one entry per schet.
                    medicalExpertiseSchets = new ConcurrentDictionary<Guid, MEDICAL_EXPERTISE_SCHET>();
                    foreach (MEDICAL_EXPERTISE_SCHET item in medicalExpertise.GetMedicalExpertiseSchets())
                    {
                        ct.ThrowIfCancellationRequested();
                        medicalExpertiseSchets.TryAdd(item.GetSchet().ID, item);
                        if (count_schet_sluchs.ContainsKey(item.GetSchet().ID))
                        {
                            throw new ClientInformationException(string.Format("Обнаружено дублирование счёта в коллекции счетов вошедших в отбор. Идентификатор счёта: {0}", item.GetSchet().ID), "Ошибка выполнения операции", ClientErrorKind.Error, null, null);
                        }
                        // SluchCount is the size used to sort and batch schets below.
                        count_schet_sluchs.Add(item.GetSchet().ID, item.GetSchet().SluchCount.Value);
                    }
                }

                // Loads the lexem criteria linked to the expertise, with the columns the resolvers
                // read: dates, item entity name, code-generation and condition fields, and the
                // error code each criterion reports.
                var criteriaQuery = new EntityQuery();
                criteriaQuery.Source("IES.CRITERIA_ITEM_LEXEM");
                criteriaQuery.Filter = new FilterCondition(
                    CRITERIA_ITEM.siaCriteriaItemID,
                    new ConstantValue(medicalExpertise.GetMedicalExpertiseCriterias().Cast<EntityItem>().Select(criteria => criteria.ID).ToArray()),
                    ComparisonOperator.In);
                criteriaQuery.Columns = new AttributeList();
                criteriaQuery.Columns.Add(CRITERIA_ITEM.siaDescription);
                criteriaQuery.Columns.Add(CRITERIA_ITEM.siaDateBegin);
                criteriaQuery.Columns.Add(CRITERIA_ITEM.siaDateEnd);
                criteriaQuery.Columns.Add(new GPath(new ExpressionCore.PathSegment[] { CRITERIA_ITEM.sipCriteriaGroup, CRITERIA_GROUP.sipItemEntity, RaldaVia.Entities.ENTITIES.siaEntName }));
                criteriaQuery.Columns.Add(new GPath(new ExpressionCore.PathSegment[] { new EntityReference("IES.CRITERIA_ITEM_LEXEM"), CRITERIA_ITEM_LEXEM.siaMakeCode }));
                criteriaQuery.Columns.Add(new GPath(new ExpressionCore.PathSegment[] { new EntityReference("IES.CRITERIA_ITEM_LEXEM"), CRITERIA_ITEM_LEXEM.siaCondition }));
                criteriaQuery.Columns.Add(new GPath(new ExpressionCore.PathSegment[] { new EntityReference("IES.CRITERIA_ITEM_LEXEM"), CRITERIA_ITEM_LEXEM.siaDescriptionCondition }));
                criteriaQuery.Columns.Add(new GPath(new ExpressionCore.PathSegment[] { new EntityReference("IES.CRITERIA_ITEM_LEXEM"), CRITERIA_ITEM_LEXEM.siaLinksCondition }));
                criteriaQuery.Columns.Add(new GPath(new ExpressionCore.PathSegment[] { new EntityReference("IES.CRITERIA_ITEM_LEXEM"), CRITERIA_ITEM_LEXEM.sipExpertiseError, EXPERTISE_ERROR.siaCode }));

                // Cancellation is checked before each resolver is built.
                foreach (CRITERIA_ITEM_LEXEM criteria in await ObjectSpace.GetAllAsync(criteriaQuery, ct).ConfigureAwait(false))
                {
                    ct.ThrowIfCancellationRequested();
                    // Each resolver gets a subquery scoped to this expertise. In subject-as-schet
                    // mode it runs over the expertise's items through the case's accomplished
                    // case; otherwise over its expertise schets through the case's schet.
                    DeathInfoQuery subquery;
                    if (subject_as_schet)
                    {
                        subquery = new DeathInfoQuery("IES.MEDICAL_EXPERTISE_ITEM",
                            new GPath(new ExpressionCore.PathSegment[] { SCHET_SLUCH.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicMedicalExpertiseItems }),
                            new FilterCondition(
                                new GPath(new ExpressionCore.PathSegment[] { MEDICAL_EXPERTISE_ITEM.sipMedicalExpertiseSchet, MEDICAL_EXPERTISE_SCHET.sipMedicalExpertise }),
                                new ConstantValue(medicalExpertise.ID)));
                    }
                    else
                    {
                        subquery = new DeathInfoQuery("IES.MEDICAL_EXPERTISE_SCHET",
                            new GPath(new ExpressionCore.PathSegment[] { SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet, SCHET.sicMedicalExpertiseSchets }),
                            new FilterCondition(MEDICAL_EXPERTISE_SCHET.sipMedicalExpertise, new ConstantValue(medicalExpertise.ID)));
                    }
                    resolvers.Add(new CriterionEntry(new LexemResolver(criteria, subquery, uco_table), criteria));
                }

                // разбиваем на банчи не более 2000 счетов 
                if (!subject_as_schet)
                {
                    // Schets are taken largest first by case count. A schet above min (100000
                    // cases) gets a batch of its own. Smaller ones fill the current batch while
                    // the running sum stays below min and the batch holds fewer than bw entries; a
                    // schet that brings the sum between min and max closes the batch.
                    count_schet_sluchs = count_schet_sluchs.OrderByDescending(pair => pair.Value).ToDictionary(pair => pair.Key, pair => pair.Value);
                    var banc = new List<Guid>();
                    _bancs.Add(banc);
                    int bw = 2000;
                    int min = 100000;
                    int sum = 0;
                    int max = 120000;
                    // Example with counts 150000, 60000, 50000, 30000: the first gets its own
                    // batch; 60000 goes into the initial batch (sum 60000); 50000 brings the sum
                    // to 110000, so it joins and the batch closes; 30000 starts the next batch.
                    // Result: [60000, 50000], [150000], [30000].
                    foreach (KeyValuePair<Guid, int> item in count_schet_sluchs)
                    {
                        ct.ThrowIfCancellationRequested();
                        if (item.Value > min)
                        {
                            _bancs.Add(new List<Guid> { item.Key });
                            sum = 0;
                            continue;
                        }
                        if (sum + item.Value < min)
                        {
                            // When the batch already holds bw schets, a new batch starts with this
                            // schet; sum restarts at 0 rather than at this schet's count.
                            if (banc.Count == bw)
                            {
                                banc = new List<Guid>();
                                _bancs.Add(banc);
                                banc.Add(item.Key);
                                sum = 0;
                            }
                            else
                            {
                                banc.Add(item.Key);
                                sum += item.Value;
                            }
                            continue;
                        }

                        // For example, sum 70000 plus 40000 is 110000, inside (min, max), so the
                        // schet joins, sum resets and a new batch opens.
                        if (sum + item.Value > min && sum + item.Value < max)
                        {
                            banc.Add(item.Key);
                            sum = 0;
                            banc = new List<Guid>();
                            _bancs.Add(banc);
                            continue;
                        }

                        // Reached when sum plus the count reaches max or equals min exactly, for
                        // example sum 90000 plus 40000 is 130000. The schet opens a new batch, and
                        // sum keeps its previous value.
                        banc = new List<Guid>();
                        _bancs.Add(banc);
                        banc.Add(item.Key);
                    }
                }
                else
                {
                    // Subject-as-schet runs query all their accomplished cases in one batch.
                    _bancs.Add(ucos.Keys.ToList());
                }

                ComDispatcher.NotifyImportProgress(process, 10, "Подготовка случаев для проведения МЭЭ/ЭКМП");

                // Every resolver adds the columns its criterion needs. The fixed columns after
                // them are read later, for example the case's schet when an item is created.
                var ussSluchs = new List<EntityItem>();
                var dataStarted = new AttributeList();
                foreach (var entry in resolvers)
                {
                    ct.ThrowIfCancellationRequested();
                    entry.Resolver.RegisterColumns(dataStarted, null);
                }
                dataStarted.Add(SCHET_SLUCH.siaIDCASE);
                dataStarted.Add(SCHET_SLUCH.siaDATE_2);
                dataStarted.Add(new GPath(new ExpressionCore.PathSegment[] { SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet }));
                dataStarted.Add(new GPath(new ExpressionCore.PathSegment[] { SCHET_SLUCH.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicMedicalExpertiseItems, MEDICAL_EXPERTISE_ITEM.siaIsTaking }));
                dataStarted.Add(new GPath(new ExpressionCore.PathSegment[] { SCHET_SLUCH.sicSchetItemLinks, SCHET_ITEM_LINK.sipExpertiseError, EXPERTISE_ERROR.sichErrorType }));

                // Each batch query on SCHET_SLUCH combines: a negated DeathInfoQuery over the
                // case's accomplished-case items of this expertise that have a taken error; the
                // batch's accomplished-case or schet IDs; an OR group where the act item matches
                // the SCHET_ACT_ITEM class criterion or has IsAddToAct false; a negated
                // DeathInfoQuery over outer act items; and, outside subject-as-schet mode, the
                // folder's own lexem filter.
                foreach (List<Guid> banc in _bancs)
                {
                    ct.ThrowIfCancellationRequested();
                    var dataSource = new EntityQuery("IES.SCHET_SLUCH");
                    dataSource.NameOnlyParents = true;
                    dataSource.Columns = dataStarted;
                    var filter = new ConditionGroup();

                    var itemsQuery = new DeathInfoQuery();
                    itemsQuery.Negate = true;
                    itemsQuery.Path = new GPath(new ExpressionCore.PathSegment[] { SCHET_SLUCH.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicMedicalExpertiseItems });
                    itemsQuery.Source("IES.MEDICAL_EXPERTISE_ITEM");
                    var itemsFilter = new ConditionGroup();
                    var errorsQuery = new DeathInfoQuery();
                    errorsQuery.Path = new GPath(MEDICAL_EXPERTISE_ITEM.sicMedicalExpertiseErrors);
                    errorsQuery.Source("IES.MEDICAL_EXPERTISE_ERROR");
                    errorsQuery.Filter = new FilterCondition(new GPath(MEDICAL_EXPERTISE_ERROR.siaIsTaking), new ConstantValue(true));
                    itemsFilter.Add(errorsQuery);
                    itemsFilter.Add(new FilterCondition(
                        new GPath(new ExpressionCore.PathSegment[] { MEDICAL_EXPERTISE_ITEM.sipMedicalExpertiseSchet, MEDICAL_EXPERTISE_SCHET.sipMedicalExpertise, MEDICAL_EXPERTISE.siaMedicalExpertiseID }),
                        new ConstantValue(medicalExpertise.ID)));
                    itemsQuery.Filter = itemsFilter;
                    filter.Add(itemsQuery);

                    if (subject_as_schet)
                    {
                        filter.Add(new FilterCondition(
                            new GPath(new ExpressionCore.PathSegment[] { SCHET_SLUCH.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaSchetSluchAccomplishedID }),
                            new ConstantValue(banc.ToArray()),
                            ComparisonOperator.In));
                    }
                    else
                    {
                        filter.Add(new FilterCondition(
                            new GPath(new ExpressionCore.PathSegment[] { SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet, SCHET.siaSchetID }),
                            new ConstantValue(banc.ToArray()),
                            ComparisonOperator.In));
                    }

                    var actFilter = new ConditionGroup(ConditionType.Or);
                    actFilter.Add(new FilterCondition(SCHET_SLUCH.silSchetActItem, new ClassCriteria("IES.SCHET_ACT_ITEM", null, null)));
                    actFilter.Add(new FilterCondition(
                        new GPath(new ExpressionCore.PathSegment[] { SCHET_SLUCH.silSchetActItem, SCHET_ACT_ITEM.siaIsAddToAct }),
                        new ConstantValue(false)));
                    filter.Add(actFilter);

                    var outerQuery = new DeathInfoQuery();
                    outerQuery.Negate = true;
                    outerQuery.Path = new GPath(new ExpressionCore.PathSegment[] { SCHET_SLUCH.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicOuterActItems });
                    outerQuery.Source("IES.OUTER_ACT_ITEM");
                    filter.Add(outerQuery);

                    // The folder filter is parsed from its stored text again for every batch.
                    if (!subject_as_schet && !string.IsNullOrEmpty(medicalExpertise.GetMedicalExpertiseFolder().Filter))
                    {
                        filter.Add(Lexem.Parse(medicalExpertise.GetMedicalExpertiseFolder().Filter.ToString()));
                    }
                    dataSource.Filter = filter;
                    dataSource.IsolationLevel = _isolationLevel;

                    // The stopwatch is stopped only while the line is written and then restarted
                    // without a reset, so each line shows the total time since the run began, next
                    // to that batch's own case count.
                    QueryResult all = await ObjectSpace.GetAllAsync(dataSource, ct).ConfigureAwait(false);
                    stopwatch.Stop();
                    sb_for_logging.AppendFormat("Вычитка данных для экспертизы из счета: {0}     ({1} случаев)", stopwatch.Elapsed, all.Count).AppendLine();
                    stopwatch.Start();
                    // Cases from all batches are collected into one list before any of them is
                    // evaluated.
                    ussSluchs.AddRange(all);
                }

                ComDispatcher.NotifyImportProgress(process, 20, "Подготовка завершена.");

                // Shared across parallel iterations: per-criterion time totals, every process to
                // be saved (RabbitMessages), failure texts, error keys already created, and items
                // by accomplished case ID. ExistingErrors starts with the expertise's current
                // items, so new errors attach to them instead of new items.
                var RunDatas = new ConcurrentDictionary<Guid, TimeSpan>();
                var RabbitMessages = new ConcurrentQueue<Process>();
                var E_D_Messages = new ConcurrentQueue<string>();
                var ExceptionSet = new HashSet<string>();
                var ExistingErrors = new ConcurrentDictionary<Guid, MEDICAL_EXPERTISE_ITEM>();
                foreach (MEDICAL_EXPERTISE_SCHET item in medicalExpertise.GetMedicalExpertiseSchets())
                {
                    ct.ThrowIfCancellationRequested();
                    foreach (MEDICAL_EXPERTISE_ITEM item1 in item.GetMedicalExpertiseItems())
                    {
                        ct.ThrowIfCancellationRequested();
                        ExistingErrors.TryAdd(item1.GetSchetSluchAccomplished().ID, item1);
                    }
                }
                // Kept to report how many items this run added.
                var ExistingErrorsCountFirst = ExistingErrors.Count;
                var prog = new ExpertiseProgress(process, ussSluchs.Count);

                var parallelOptions = new ParallelOptions();
                parallelOptions.CancellationToken = ct;
                // Each case is checked against the criteria in order. found collects (error code,
                // description) pairs and is passed into every Resolve call, so each resolver
                // receives the pairs from the criteria before it. With MODE set, the first
                // unmatched criterion drops the case: with three criteria where the second fails,
                // MODE true records nothing and MODE false records the first and third.
                Parallel.ForEach(ussSluchs, parallelOptions, log =>
                {
                    try
                    {
                        bool flag = true;
                        var schet_sluch = (SCHET_SLUCH)log;
                        var found = new HashSet<Tuple<string, string>>();
                        // Each iteration opens its own ProcessScope around the resolver calls.
                        using (new ProcessScope(process))
                        {
                            foreach (CriterionEntry entry in resolvers)
                            {
                                ct.ThrowIfCancellationRequested();
                                var timer = System.Diagnostics.Stopwatch.StartNew();
                                var subProcesses = new List<Process>();
                                string description;
                                // Resolve reports a match through its result and may add processes
                                // to subProcesses; those are queued for the final save whatever
                                // the result.
                                bool resolved = entry.Resolver.Resolve(schet_sluch, out description, found, subProcesses);
                                timer.Stop();
                                // Times are summed per criterion across threads, so a total can
                                // exceed the wall-clock time of the run.
                                RunDatas.AddOrUpdate(entry.Criteria.ID, timer.Elapsed, (key, total) => total + timer.Elapsed);
                                if (subProcesses.Count > 0)
                                {
                                    foreach (Process subProcess in subProcesses)
                                    {
                                        ct.ThrowIfCancellationRequested();
                                        RabbitMessages.Enqueue(subProcess);
                                    }
                                }
                                if (resolved)
                                {
                                    // The recorded code is the one configured on the criterion's
                                    // lexem; the description is whatever Resolve returned.
                                    found.Add(new Tuple<string, string>(((LexemResolver)entry.Resolver).Lexem.GetExpertiseError().Code.ToString(), description));
                                }
                                else if (MODE)
                                {
                                    flag = false;
                                    break;
                                }
                            }
                        }
                        // Rows are produced only for a case with at least one match and, under
                        // MODE, with every criterion matched.
                        if (flag && found.Count > 0)
                        {
                            ct.ThrowIfCancellationRequested();
                            MEDICAL_EXPERTISE_ITEM medicalExpertiseItem;
                            // The lock makes lookup, creation and registration of the item one
                            // step, so two cases of the same accomplished case on different
                            // threads share one item instead of each inserting one.
                            lock (ExistingErrors)
                            {
                            if (!ExistingErrors.TryGetValue(schet_sluch.GetSchetSluchAccomplished().ID, out medicalExpertiseItem))
                            {
                                medicalExpertiseItem = (MEDICAL_EXPERTISE_ITEM)ObjectSpace.New("IES.MEDICAL_EXPERTISE_ITEM", true);
                                // medicalExpertiseSchets is null only in subject-as-schet mode,
                                // and then the item gets no expertise schet reference. Otherwise
                                // the entry is found by the case's schet ID, which the batch
                                // filter took from the keys of the count map built alongside this
                                // dictionary.
                                if (medicalExpertiseSchets != null)
                                {
                                    medicalExpertiseItem.MedicalExpertiseSchet = ReferenceFactory.Create<MEDICAL_EXPERTISE_SCHET>(medicalExpertiseSchets[schet_sluch.GetSchetZap().GetSchet().ID], null);
                                }
                                medicalExpertiseItem.SchetSluchAccomplished = ReferenceFactory.Create<SCHET_SLUCH_ACCOMPLISHED>(schet_sluch.GetSchetSluchAccomplished(), null);
                                // The insert is queued right after creation, and adding to
                                // ExistingErrors raises the count reported at the end.
                                RabbitMessages.Enqueue(ComDispatcher.InsertProcess(medicalExpertiseItem));
                                ExistingErrors.TryAdd(medicalExpertiseItem.GetSchetSluchAccomplished().ID, medicalExpertiseItem);
                            }
                            }
                            foreach (Tuple<string, string> error in found)
                            {
                                ct.ThrowIfCancellationRequested();
                                // The key is the accomplished case ID followed by the tuple's
                                // text: accomplished case X with code C and description D gives
                                // "X;(C, D)". The single case is not part of it, so when two cases
                                // of one accomplished case produce the same pair, only the first
                                // to add the key gets an error row.
                                string errorKey = string.Format("{0};{1}", medicalExpertiseItem.GetSchetSluchAccomplished().ID, error);
                                bool added;
                                lock (ExceptionSet)
                                {
                                    // The HashSet is not thread-safe, so it is guarded by its own
                                    // lock, separate from the item lock.
                                    added = ExceptionSet.Add(errorKey);
                                }
                                if (added)
                                {
                                    var medicalExpertiseError = (MEDICAL_EXPERTISE_ERROR)ObjectSpace.New("IES.MEDICAL_EXPERTISE_ERROR", true);
                                    medicalExpertiseError.MedicalExpertiseItem = medicalExpertiseItem;
                                    medicalExpertiseError.SchetSluch = ReferenceFactory.Create<SCHET_SLUCH>(schet_sluch, null);
                                    // An unknown code throws. The catch below records it as this
                                    // case's failure, and that later aborts the whole run.
                                    if (!ErrorCatalog.Errors.ContainsKey(error.Item1))
                                    {
                                        throw new Exception("Критерия вернула неизвестный код ошибки.");
                                    }
                                    medicalExpertiseError.IsTaking.Value = true;
                                    RabbitMessages.Enqueue(ComDispatcher.InsertProcess(medicalExpertiseError));
                                    // The error reference is set on the same entity object after
                                    // its insert process was queued.
                                    medicalExpertiseError.ExpertiseError = ReferenceFactory.Create<EXPERTISE_ERROR>(ErrorCatalog.Errors.GetError(error.Item1, DateTime.Now), null);
                                }
                            }
                        }
                        // Progress advances only for cases that finished without an exception.
                        prog.Step();
                    }
                    catch (Exception ex)
                    {
                        // Any exception, including a cancellation check inside the body, is stored
                        // as text instead of stopping Parallel.ForEach; the texts are raised
                        // together after the loop.
                        E_D_Messages.Enqueue(ex.ToString());
                    }
                });

                // Logs each criterion's total time and disposes every resolver. This runs before
                // the failure check, so resolvers are released even when the run aborts next.
                foreach (CriterionEntry entry in resolvers)
                {
                    ct.ThrowIfCancellationRequested();
                    sb_for_logging.AppendFormat("\tКритерий \"{0}\": ", entry.Criteria.Description.ToString());
                    if (RunDatas.TryGetValue(entry.Criteria.ID, out TimeSpan duration))
                    {
                        sb_for_logging.AppendFormat("{0}", duration).AppendLine();
                    }
                    entry.Resolver.Dispose();
                }

                // Any failed case aborts the run here, with all failure texts joined by separator
                // lines. Nothing queued in RabbitMessages has been executed yet, so no item or
                // error from this run is saved.
                if (E_D_Messages.Count > 0)
                {
                    var message = new StringBuilder();
                    foreach (string error in E_D_Messages)
                    {
                        ct.ThrowIfCancellationRequested();
                        message.AppendLine(error);
                        message.AppendLine("========>");
                    }
                    // The exception leaves RunExpertiseAsync, and ExecuteProcess reports it
                    // through NotifyError.
                    throw new Exception(message.ToString());
                }

                // ExpertiseDate is set on the loaded entity and saved by the UpdateProcess queued
                // below.
                medicalExpertise.ExpertiseDate.Value = DateTime.Now;
                ComDispatcher.NotifyImportProgress(process, 100, "Экспертиза проведена. Сохранение результатов");
                stopwatch.Restart();

                // Status becomes 1 whenever the expertise has any item, counting items that
                // existed before the run; otherwise it stays as loaded.
                if (ExistingErrors.Count > 0)
                {
                    medicalExpertise.Status.Value = 1;
                }

                // The expertise update joins the item and error inserts and the resolvers'
                // sub-processes in one batch.
                RabbitMessages.Enqueue(ComDispatcher.UpdateProcess(medicalExpertise));

                // Outside subject-as-schet mode, sp_CreateMedicalGroups is queued once per
                // expertise schet in a separate process. It is executed after the batch, so the
                // items and errors are already written when the procedures run.
                var mark = new Process("BLANK_PROCESS");
                if (!subject_as_schet)
                {
                    foreach (MEDICAL_EXPERTISE_SCHET res in medicalExpertise.GetMedicalExpertiseSchets())
                    {
                        ct.ThrowIfCancellationRequested();
                        var qetQH = new Hashtable();
                        qetQH.Add("MedicalExpertiseSchetID", res.ID);
                        mark.AddChild(ComDispatcher.StoredProcedureProcess("sp_CreateMedicalGroups", qetQH));
                    }
                }

                await ComDispatcher.ExecuteAsync(ComDispatcher.CreateBatch(RabbitMessages.ToList(), false, null), ct).ConfigureAwait(false);
                await ComDispatcher.ExecuteAsync(mark, ct).ConfigureAwait(false);

                stopwatch.Stop();
                sb_for_logging.AppendFormat("Сохранение результатов: {0}", stopwatch.Elapsed).AppendLine();
                stopwatch.Start();

                // The log goes to an ExpertiseLog folder beside the executing assembly, one file
                // per day named day-month-year with a .Log extension, appended to on each run.
                if (LogICEnabled.ToBoolean())
                {
                    string assemblyDirectory = Assembly.GetExecutingAssembly().Location;
                    assemblyDirectory = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(assemblyDirectory), "ExpertiseLog");
                    if (!Directory.Exists(assemblyDirectory))
                        Directory.CreateDirectory(assemblyDirectory);

                    File.AppendAllText(System.IO.Path.Combine(assemblyDirectory, string.Format("{0:dd-MM-yyyy}.Log", DateTime.Now)), sb_for_logging.ToString());
                }
                // s is the number of items this run created: 10 before and 25 after gives 15 new
                // out of 25. The text is sent to output as an ExpertiseJobResult.
                var s = ExistingErrors.Count - ExistingErrorsCountFirst;
                ComDispatcher.SendData(new ExpertiseJobResult(string.Format("Отобрано законченных случаев: {0}. Всего отобрано законченных случаев: {1}", s, ExistingErrors.Count), null), output);

                medicalExpertise = null;
                uco_table = null;
                sb_for_logging = null;
                ucos = null;
                count_schet_sluchs = null;
                stopwatch = null;
                _bancs = null;
                ussSluchs = null;
                dataStarted = null;
                mark = null;
            }
        }

        /// <summary>
        /// Builds and commits one MEDICAL_EXPERTISE for the folder, with one expertise schet per
        /// dictionary key. Depending on the company's selection mode and SubjectAsSchet, each
        /// accomplished case gets one item carrying a taken 426 error. An empty dictionary or a
        /// null folder throws the no-schet client message instead.
        /// </summary>
        private MEDICAL_EXPERTISE CreateMedicalExpertise(Dictionary<SCHET, List<SCHET_SLUCH_ACCOMPLISHED>> schets, MEDICAL_EXPERTISE_FOLDER medicalExpertiseFolder)
        {
            if (schets.Count > 0 && medicalExpertiseFolder != null)
            {
                // Uses the first company settings value; the selection mode is read from it again
                // for every accomplished case.
                COMPANY_SETTINGS settings = CompanySettingsHolder.CurrentHolder.GetValues()[0];
                EXPERTISE_ERROR reexpertiseError = ErrorCatalog.Errors.GetError("426", null);
                if (reexpertiseError == null)
                {
                    throw new ClientInformationException("В справочнике ошибок нет ошибки с кодом 426", "Ошибка выполнения операции", ClientErrorKind.Error, null, null);
                }
                // IsChanged is set, and SubjectAsSchet is copied from the folder, falling back to
                // its default when the folder has no value.
                var medicalExpertise = (MEDICAL_EXPERTISE)ObjectSpace.New("IES.MEDICAL_EXPERTISE", true);
                medicalExpertise.IsChanged.Value = true;
                medicalExpertise.MedicalExpertiseFolder = medicalExpertiseFolder;
                medicalExpertise.SubjectAsSchet.Value = medicalExpertiseFolder.SubjectAsSchet.GetValueOrDefault();
                foreach (KeyValuePair<SCHET, List<SCHET_SLUCH_ACCOMPLISHED>> pair in schets)
                {
                    // One expertise schet per key, created even if no item is added to it below.
                    var medicalExpertiseSchet = (MEDICAL_EXPERTISE_SCHET)medicalExpertise.GetMedicalExpertiseSchets().AddNew();
                    medicalExpertiseSchet.Schet = pair.Key;
                    foreach (SCHET_SLUCH_ACCOMPLISHED accomplished in pair.Value)
                    {
                        // Selection mode and SubjectAsSchet choose the branch. Mode 1 with
                        // SubjectAsSchet takes the first branch; mode 0, or any mode without
                        // SubjectAsSchet, takes the second; any other mode with SubjectAsSchet
                        // adds nothing for the case. For example, mode 2 with SubjectAsSchet false
                        // still creates items.
                        int selectionMode = Convert.ToInt32(settings.GetMedicalExpertiseSettings().SelectionMode);
                        if (selectionMode.Equals(1) && medicalExpertise.SubjectAsSchet.GetValueOrDefault())
                        {
                            var medicalExpertiseItem = (MEDICAL_EXPERTISE_ITEM)medicalExpertiseSchet.GetMedicalExpertiseItems().AddNew();
                            medicalExpertiseItem.MedicalExpertiseSchet = medicalExpertiseSchet;
                            medicalExpertiseItem.SchetSluchAccomplished = accomplished;
                            NullableValue itemCount = medicalExpertiseSchet.ItemCount;
                            int cnt = itemCount.Value;
                            itemCount.Value = cnt + 1;
                            var errorItem = (MEDICAL_EXPERTISE_ERROR)medicalExpertiseItem.GetMedicalExpertiseErrors().AddNew();
                            // The error names a case only when the accomplished case has exactly
                            // one; otherwise it names none.
                            if (medicalExpertiseItem.GetSchetSluchAccomplished().GetSchetSluchs().Count == 1)
                            {
                                errorItem.SchetSluch = (SCHET_SLUCH)medicalExpertiseItem.GetSchetSluchAccomplished().GetSchetSluchs()[0];
                            }
                            errorItem.IsTaking.Value = true;
                            errorItem.Description.Value = "ReExpertise";
                            errorItem.ExpertiseError = reexpertiseError;
                        }
                        else
                        {
                            selectionMode = Convert.ToInt32(settings.GetMedicalExpertiseSettings().SelectionMode);
                            // Builds the same item and error as the first branch, except that
                            // MedicalExpertiseSchet is not assigned explicitly and ItemCount is
                            // incremented before the item is created.
                            if (selectionMode.Equals(0) || !medicalExpertise.SubjectAsSchet.GetValueOrDefault())
                            {
                                NullableValue itemCount = medicalExpertiseSchet.ItemCount;
                                int cnt = itemCount.Value;
                                itemCount.Value = cnt + 1;
                                var medicalExpertiseItem = (MEDICAL_EXPERTISE_ITEM)medicalExpertiseSchet.GetMedicalExpertiseItems().AddNew();
                                medicalExpertiseItem.SchetSluchAccomplished = accomplished;
                                var errorItem = (MEDICAL_EXPERTISE_ERROR)medicalExpertiseItem.GetMedicalExpertiseErrors().AddNew();
                                if (accomplished.GetSchetSluchs().Count == 1)
                                {
                                    errorItem.SchetSluch = (SCHET_SLUCH)accomplished.GetSchetSluchs()[0];
                                }
                                errorItem.IsTaking.Value = true;
                                errorItem.Description.Value = "ReExpertise";
                                errorItem.ExpertiseError = reexpertiseError;
                            }
                        }
                    }
                }
                // The expertise is committed here; the caller only delivers the returned entity.
                medicalExpertise.Commit();
                return medicalExpertise;
            }
            // Thrown both for an empty grouping and for a null folder, always with the same
            // no-schet text.
            throw new ClientInformationException("По заданному фильтру не найден ни один счёт.", "Создание отбора на экспертизу по фильтру", ClientErrorKind.Information, null, null);
        }
    }
}
