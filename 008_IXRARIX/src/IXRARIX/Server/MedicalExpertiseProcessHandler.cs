/*
 * Server-side handler for a medical expertise of invoices: it registers several named processes
 * and `Prepare` dispatches on the process name. The branches cover running the expertise, bulk
 * selection of invoices matching a user filter, cancelling and deleting selections, manual
 * select/unselect of cases through error code 426, and adding accomplished cases to an expertise.
 * The expertise run reads the expertise, builds one resolver per criterion lexem, evaluates every
 * candidate case in parallel, and collects error inserts in a shared queue that is saved as one
 * group after all cases finish. Most queries use the Snapshot `isolationLevel` field. Writes are
 * usually gathered into a `BLANK_PROCESS` group with `NeedTransaction` set, then run once.
 * `Notify` runs an `Action` stored in a process's data under this handler's type name, which is
 * how bulk selection reports progress while its inserts are saved.
 */
using GEst.Common;
using GEst.Common.UI;
using GEst.Expression;
using GEst.Processes;
using GEst.Processes.LowLevel;
using IXRARIX.Entities;
using IXRARIX.Server.Expertise;
using IXRARIX.Server.Extensions;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Data;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Reflection;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using RaldaVia.Common;
using RaldaVia.Diagnostics.Configuration;
using RaldaVia.Entities;
using RaldaVia.Exceptions;
using RaldaVia.Extensions.BaseObject;
using RaldaVia.Server.ProcessTaskExtensions;
using RaldaVia.SDProcessing;
using VC = RaldaVia.Common;
using Path = GEst.Expression.Path;
using IXRARIX.Server.Handlers.Expertise;

namespace IXRARIX.Server.Handlers
{
    /// <summary>
    /// Обработчик процессов медицинской экспертизы счетов
    /// </summary>
    internal class MedicalExpertiseProcessHandler : BaseHandler
    {
        /// <summary>
        /// Isolation level shared by most queries and fetches below; `UnselectItem` sets
        /// `ReadUncommitted` on its own query, and the `CreateAccomplished` query does not set one.
        /// </summary>
        private IsolationLevel isolationLevel = IsolationLevel.Snapshot;

        /// <summary>
        /// Adds this handler's process names to the base list; every name added here has a matching
        /// branch in `Prepare`, and a name without a branch there would be accepted but do nothing.
        /// </summary>
        public override List<ProcessKey> GetProcessKeys()
        {
            List<ProcessKey> processKeys = base.GetProcessKeys();
            processKeys.Add(new ProcessKey("MedicalExpertiseProcess", null));
            processKeys.Add(new ProcessKey("MedicalExpertiseCancel", null));
            processKeys.Add(new ProcessKey("MedicalExpertiseDelete", null));
            processKeys.Add(new ProcessKey("CreateAccomplished", null));
            processKeys.Add(new ProcessKey("MedicalExpertiseSelectAllReestrs", null));
            //Ручной отбор
            processKeys.Add(new ProcessKey("SelectItem", null));
            processKeys.Add(new ProcessKey("UnselectItem", null));
            return processKeys;
        }

        /// <summary>
        /// Subscribes to kernel inserts of `IES.MEDICAL_EXPERTISE_SCHET`, so `Notify` is called for
        /// the insert processes created during bulk selection, where the progress callbacks are
        /// attached.
        /// </summary>
        public override List<ProcessKey> GetNotifyKeys()
        {
            List<ProcessKey> notifyKeys = base.GetNotifyKeys();
            notifyKeys.Add(new ProcessKey("KERNEL_INSERT", "IES.MEDICAL_EXPERTISE_SCHET"));
            return notifyKeys;
        }

        /// <summary>
        /// At the Object stage, takes the process data stored under this handler's type name and
        /// invokes it when it is an `Action`; processes without such data pass through, because the
        /// `as` cast yields null and `?.` skips the call.
        /// </summary>
        public override void Notify(NotifyStage stage, VC.Process process, ProcessOutput processOutput)
        {
            switch (stage)
            {
                case NotifyStage.Object:
                    (process.GetDataValue(GetType().Name) as Action)?.Invoke();
                    break;
            }

            base.Notify(stage, process, processOutput);
        }

        /// <summary>
        /// Chooses the work by `process.Name`; a name matching no branch leaves the process
        /// untouched.
        /// </summary>
        public override void Prepare(VC.Process process, ProcessOutput processOutput)
        {
            if (process.Name == "MedicalExpertiseProcess")
            {
                // The async expertise is awaited synchronously with `Wait`, so any failure,
                // cancellation included, arrives wrapped in an `AggregateException`; only its
                // first inner exception is passed to `Abort`.
                try
                {
                    ExpertiseMedicalExpertise(process, processOutput).Wait();
                }
                catch (AggregateException ae)
                {
                    process.Abort($"Ошибка проведения медицинской экспертизы", ae.InnerException);
                }
            }
            else if (process.Name == "MedicalExpertiseSelectAllReestrs")
            {
                // The provider supplies a cancellation token for this process and is disposed when
                // selection ends, whether it completes or throws.
                using (ProcessTokenProvider provider = new ProcessTokenProvider(process))
                {
                    CancellationToken token = provider.Token;
                    process.SetProcesStatus(0, $"Подготовка счетов для отбора");

                    // All new expertise invoices and items are collected in this group and
                    // inserted in one transaction at the end, so a failure part-way leaves nothing
                    // half-selected.
                    VC.Process groupProcess = new VC.Process("BLANK_PROCESS");
                    groupProcess.NeedTransaction = true;
                    groupProcess.DisableMoving = true;
                    groupProcess.DisableSorting = true;

                    // Loads the expertise together with its current invoice links and their
                    // invoices, so invoices already selected can be recognised inside the loop.
                    MEDICAL_EXPERTISE medicalExpertise = (MEDICAL_EXPERTISE)process.Object;
                    medicalExpertise.FetchAttributes = new PathsCollection();
                    medicalExpertise.FetchAttributes.Add(new Path(MEDICAL_EXPERTISE.sicMedicalExpertiseSchets, MEDICAL_EXPERTISE_SCHET.sipSchet));
                    medicalExpertise.Fetch(false, true, isolationLevel);
                    // The filter entity defaults to `SCHET`; any other entity must be `SCHET` or
                    // inherit from it, otherwise selection stops before the user query runs.
                    string Entity = process.GetParameterValue("entity") as string ?? SCHET._Entity;
                    if (!BaseObject.IsInheritedFrom(SCHET._Entity, Entity, false))
                    {
                        throw new Exception($"Процесс отбора счетов не поддерживает работу с фильтрами по сущности: {Entity}");
                    }
                    // Runs the user's filter block against the entity and also returns each
                    // invoice's records with their accomplished-case links, which the inner loop
                    // reads.
                    Lexem CriterionsBlock = (Lexem)process.GetParameterValue("lexem");
                    Query User_Query = new Query(Entity, CriterionsBlock);
                    User_Query.TempTableMode = true;
                    User_Query.IsolationLevel = isolationLevel;
                    User_Query.ReturnAttributes = new PathsCollection();
                    User_Query.ReturnAttributes.Add(new Path(SCHET.sicSchetZaps, SCHET_ZAP.silSchetSluchAccomplished));
                    QueryResult qres = User_Query.Run(true);

                    token.ThrowIfCancellationRequested();

                    process.SetProcesStatus(20, $"Сохранение отобранных счетов...");
                    // `Size` is the progress denominator; the loop body runs only when it is at
                    // least 1, so the division at 138 never sees zero. Example: `Size` 50 and `lc`
                    // 25 give 20 + 25*80/50 = 60 percent, in integer arithmetic.
                    int Size = qres.Count;
                    int loopCounter = 0;
                    // One apartment is shared by every new object created in this loop.
                    Apartment ap = new Apartment();
                    foreach (SCHET obj in qres)
                    {
                        token.ThrowIfCancellationRequested();

                        // Finds an existing link of this expertise to the invoice; an invoice
                        // already linked is skipped whole, so no items are added to it, but it
                        // still advances `loopCounter`.
                        MEDICAL_EXPERTISE_SCHET medExpertiseSchet = medicalExpertise.MedicalExpertiseSchets.GetSuchObject(obj, new Path(MEDICAL_EXPERTISE_SCHET.sipSchet)) as MEDICAL_EXPERTISE_SCHET;
                        if (medExpertiseSchet == null)
                        {
                            medExpertiseSchet = MEDICAL_EXPERTISE_SCHET.GetInstance(true, ap);
                            medExpertiseSchet.Schet = obj.GetTheSame<SCHET>();
                            medExpertiseSchet.MedicalExpertise = medicalExpertise.GetTheSame<MEDICAL_EXPERTISE>();
                            VC.Process Process = KernelInsertProcess.Create(medExpertiseSchet);
                            // Copies the counter so each callback keeps the value it had at this
                            // invoice; capturing `loopCounter` itself would make every callback
                            // report the final count.
                            var lc = loopCounter;
                            // The callback is stored on the insert process and runs through
                            // `Notify` when that insert reaches the Object stage, moving progress
                            // from 20 toward 100 percent.
                            Process.SetDataValue(GetType().Name, new Action(() =>
                            {
                                process.SetProcesStatus(20 + lc * 80 / Size, $"Сохранение записи отобранного счёта {lc}/{Size}");
                            }));
                            groupProcess.Add(Process);

                            foreach (SCHET_ZAP zap in obj.SchetZaps)
                            {
                                token.ThrowIfCancellationRequested();

                                // Only invoice records that have an accomplished case produce an
                                // expertise item; the rest are ignored.
                                if (zap.SchetSluchAccomplished != null)
                                {
                                    MEDICAL_EXPERTISE_ITEM medExpertiseItem = MEDICAL_EXPERTISE_ITEM.GetInstance(true, ap);
                                    medExpertiseItem.MedicalExpertiseSchet = medExpertiseSchet;
                                    medExpertiseItem.MedicalExpertise = medExpertiseSchet.MedicalExpertise;
                                    medExpertiseItem.SchetSluchAccomplished = zap.SchetSluchAccomplished.GetTheSame<SCHET_SLUCH_ACCOMPLISHED>();
                                    groupProcess.Add(KernelInsertProcess.Create(medExpertiseItem));
                                }
                            }
                        }

                        loopCounter++;
                    }
                    // The group runs only when at least one insert was queued; if every invoice
                    // was already linked, nothing is written.
                    if (groupProcess.Count > 0)
                    {
                        groupProcess.Run();
                    }
                    process.SetProcesStatus(100, $"Отбор счетов завершен");
                    new ProcessResultInfo($"Отбор счетов завершен").DefineFor(processOutput);
                }
            }
            else if (process.Name == "MedicalExpertiseCancel")
            {
                // The process object is the set of selected expertise invoices; their primary keys
                // become the IN list of the reload query.
                QueryResult qr = (QueryResult)process.Object;
                var lex = new LexemList(qr.Select(x => new ConstOperand(x.PrimaryKey)));
                PathsCollection paths = new PathsCollection();
                Query query = new Query();
                query.IsolationLevel = isolationLevel;
                query.TempTableMode = true;
                query.EntityName = MEDICAL_EXPERTISE_SCHET._Entity;
                // Reloads the invoices with their groups, their items' errors and the request
                // link, since these are what the loop checks or clears.
                paths.Add(MEDICAL_EXPERTISE_SCHET.sicMedicalExpertiseGroups);
                paths.Add(new Path(MEDICAL_EXPERTISE_SCHET.sicMedicalExpertiseItems, MEDICAL_EXPERTISE_ITEM.sicMedicalExpertiseErrors));
                paths.Add(new Path(MEDICAL_EXPERTISE_SCHET.sipMedicalRequest));
                query.ReturnAttributes = paths;
                query.Condition = new Criterion(MEDICAL_EXPERTISE_SCHET.siaMedicalExpertiseSchetID, lex, CriterionOperator.In);
                QueryResult meqr = query.Run();
                foreach (MEDICAL_EXPERTISE_SCHET mes in meqr)
                {
                    if (mes.MedicalRequestSchets.Count > 0)
                    {
                        //не трогаем счета, включенные в заявки
                        continue;
                    }
                    // Removes every error of every item, resets `ItemCount` to 0 and removes the
                    // groups; the save is added as a child of this process, so it is written when
                    // the process itself runs, not here.
                    foreach (MEDICAL_EXPERTISE_ITEM mei in mes.MedicalExpertiseItems)
                    {
                        mei.MedicalExpertiseErrors.RemoveAll();
                    }
                    mes.ItemCount.Value = 0;
                    mes.MedicalExpertiseGroups.RemoveAll();
                    //просто сохранить
                    process.Add(SaveProcess.Create(mes));
                }
            }
            else if (process.Name == "MedicalExpertiseDelete")
            {
                // Two modes: the whole expertise passed as the process object, or a set of
                // expertise invoices in the `queryResult` parameter. When the object is present,
                // the parameter is ignored; when neither is given, nothing is deleted and no
                // message is set.
                MEDICAL_EXPERTISE medExpertise = (MEDICAL_EXPERTISE)process.Object;
                QueryResult medExpertiseSchets = (QueryResult)process.GetParameterValue("queryResult");

                Criteria crits = new Criteria();

                if (medExpertise != null) // передано Всё , передан экземпляр MedicalExpertise
                {
                    // Matches links belonging to this expertise that have no
                    // `MEDICAL_REQUEST_SCHET` child, so invoices already included in requests stay
                    // selected.
                    crits.Add(new Criterion(new Path(MEDICAL_EXPERTISE_SCHET.sipMedicalExpertise), new BaseObjectOperand(medExpertise)));
                    CriterionChildExists criterionChildNotExist = new CriterionChildExists();
                    criterionChildNotExist.Not = true;
                    criterionChildNotExist.Path = new Path(MEDICAL_EXPERTISE_SCHET.sicMedicalRequestSchets);
                    criterionChildNotExist.EntityName = MEDICAL_REQUEST_SCHET._Entity;
                    crits.Add(criterionChildNotExist);
                    //поиск и удаление тех записей , которые не включены ни в одну заявку
                    Query q = new Query(MEDICAL_EXPERTISE_SCHET._Entity);
                    q.TempTableMode = true;
                    q.IsolationLevel = isolationLevel;
                    q.Condition = crits;
                    QueryResult qr = q.Run();
                    foreach (MEDICAL_EXPERTISE_SCHET mes in qr)
                    {
                        // Each matching link is dropped by a separate stored-procedure call keyed
                        // by its primary key as a string.
                        Hashtable parameters = new Hashtable();
                        parameters.Add("Id", mes.PrimaryKeyAsString);
                        ExecStoredProcedureProcess.Run("sp_DropMedicalExpertiseSchet", parameters);
                    }
                    // The count reported is the number of rows found by the query, e.g. 4 rows
                    // give "(всего:4)"; zero rows give the "nothing to delete" text.
                    string message = qr.Count > 0 ? $"Записи, по которым не было сформировано заявок, удалены из отбора (всего:{qr.Count})." : "Нет записей для удаления.";
                    new ProcessResultInfo(message).DefineFor(processOutput);
                }
                else if (medExpertiseSchets != null && medExpertiseSchets.Count > 0) // передан набор записей, которые нужно удалить
                {
                    // Each passed invoice is checked for a request with a `Top 1` query; the first
                    // one that has a request stops the loop with a client message. Invoices
                    // earlier in the loop have already been dropped at that point.
                    foreach (MEDICAL_EXPERTISE_SCHET medexpsch in medExpertiseSchets)
                    {
                        Query q = new Query(MEDICAL_REQUEST_SCHET._Entity);
                        q.IsolationLevel = isolationLevel;
                        q.Top = 1;
                        Criteria crit = new Criteria();
                        crit.Add(new Criterion(new Path(MEDICAL_REQUEST_SCHET.sipMedicalExpertiseSchet, MEDICAL_EXPERTISE_SCHET.siaMedicalExpertiseSchetID), new ConstOperand(medexpsch.PrimaryKey)));
                        q.Condition = crit;
                        QueryResult qres = q.Run();
                        if (qres.Count > 0)
                        {
                            throw new ClientInformationException("Удаление невозможно!\r\nСуществуют сформированные заявки.", "Удаление отобранного счёта", MessageBoxIcon.Error);
                        }
                        Hashtable parameters = new Hashtable();
                        parameters.Add("Id", medexpsch.PrimaryKeyAsString);
                        ExecStoredProcedureProcess.Run("sp_DropMedicalExpertiseSchet", parameters);
                    }
                }
            }
            else if (process.Name == "SelectItem")
            {
                // Manual selection relies on catalog error 426, so its presence is checked before
                // any data is read.
                if(!ExpertiseErrorsHolder.CurrentHolder.Contains("426"))
                {
                    throw new ArgumentException("В справочнике ошибок нет ошибки c кодом 426 (Отобран экспертом).");
                }

                // The target expertise invoice arrives as a parameter named by its entity; its
                // expertise is fetched because new items copy it at 368.
                MEDICAL_EXPERTISE_SCHET parent = (MEDICAL_EXPERTISE_SCHET)process.GetParameterValue(MEDICAL_EXPERTISE_SCHET._Entity);
                parent.FetchAttributes = new PathsCollection();
                parent.FetchAttributes.Add(MEDICAL_EXPERTISE_SCHET.sipMedicalExpertise);
                parent.Fetch();

                string reason = (string)process.GetParameterValue("reason");
                string entity = (string)process.GetParameterValue("entity");

                // The process object lists the keys the user picked; `entity` says whether they
                // are accomplished-case keys or individual case keys. An empty list ends the
                // process with no changes.
                List<Guid> list_sch_guid = (List<Guid>)process.Object;
                if (list_sch_guid.Count == 0)
                {
                    return;
                }

                // Collects accomplished-case keys in both modes; in the case mode, several cases
                // of one accomplished case collapse to a single key.
                HashSet<Guid> accomplished = new HashSet<Guid>();
                QueryResult qr = null;
                if (entity.Equals(SCHET_SLUCH_ACCOMPLISHED._Entity))
                {
                    Query q = new Query(SCHET_SLUCH_ACCOMPLISHED._Entity);
                    // Cases are returned with their `DATE_2` so that `sa.SchetSluchs` can be
                    // walked later when a whole accomplished case is selected.
                    q.ReturnAttributes = new PathsCollection(new Path(SCHET_SLUCH_ACCOMPLISHED.sicSchetSluchs, SCHET_SLUCH.siaDATE_2));
                    Criteria c = new Criteria();
                    c.Add(new Criterion(new Path(SCHET_SLUCH_ACCOMPLISHED.siaSchetSluchAccomplishedID), new ConstOperand(list_sch_guid), CriterionOperator.In));
                    q.Condition = c;
                    q.IsolationLevel = isolationLevel;
                    qr = q.Run();

                    foreach(SCHET_SLUCH_ACCOMPLISHED ss in qr)
                    {
                        accomplished.Add((Guid)ss.PrimaryKey);
                    }
                } 
                else
                {
                    Query q = new Query(SCHET_SLUCH._Entity);
                    q.ReturnAttributes = new PathsCollection();
                    q.ReturnAttributes.Add(new Path(SCHET_SLUCH.sipSchetSluchAccomplished));
                    q.ReturnAttributes.Add(new Path(SCHET_SLUCH.siaDATE_2));
                    Criteria c = new Criteria();
                    c.Add(new Criterion(new Path(SCHET_SLUCH.siaSchetSluchID), new ConstOperand(list_sch_guid), CriterionOperator.In));
                    q.Condition = c;
                    q.IsolationLevel = isolationLevel;
                    qr = q.Run();
                    foreach (SCHET_SLUCH ss in qr)
                    {
                        accomplished.Add((Guid)ss.SchetSluchAccomplished.PrimaryKey);
                    }
                }

                SortedList<string, MEDICAL_EXPERTISE_ITEM> insItemList = new SortedList<string, MEDICAL_EXPERTISE_ITEM>();
                SortedList<string, MEDICAL_EXPERTISE_ERROR> insErrorsList = new SortedList<string, MEDICAL_EXPERTISE_ERROR>();
                // Loads the items already present under this expertise invoice for the chosen
                // accomplished cases, with their errors' codes, cases and descriptions, so they
                // are reused instead of duplicated.
                Query q_item = new Query("IES.MEDICAL_EXPERTISE_ITEM");
                q_item.TempTableMode = true;
                q_item.ReturnAttributes = new PathsCollection(MEDICAL_EXPERTISE_ITEM.sipSchetSluchAccomplished);
                q_item.ReturnAttributes.Add(new Path(MEDICAL_EXPERTISE_ITEM.sicMedicalExpertiseErrors, MEDICAL_EXPERTISE_ERROR.sipExpertiseError, EXPERTISE_ERROR.siaCode));
                q_item.ReturnAttributes.Add(new Path(MEDICAL_EXPERTISE_ITEM.sicMedicalExpertiseErrors, MEDICAL_EXPERTISE_ERROR.sipSchetSluch));
                q_item.ReturnAttributes.Add(new Path(MEDICAL_EXPERTISE_ITEM.sipMedicalExpertiseSchet, MEDICAL_EXPERTISE_SCHET.sipMedicalExpertise));
                q_item.ReturnAttributes.Add(new Path(MEDICAL_EXPERTISE_ITEM.sicMedicalExpertiseErrors, MEDICAL_EXPERTISE_ERROR.siaDescr));
                q_item.ReturnAttributes.Add(new Path(MEDICAL_EXPERTISE_ITEM.sipMedicalExpertise));
                Criteria cri = new Criteria();
                cri.Add(new Criterion(new Path(MEDICAL_EXPERTISE_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaSchetSluchAccomplishedID), new ConstOperand(accomplished.ToList()), CriterionOperator.In));
                cri.Add(new Criterion(new Path(MEDICAL_EXPERTISE_ITEM.sipMedicalExpertiseSchet), new BaseObjectOperand(parent)));
                q_item.Condition = cri;
                q_item.IsolationLevel = isolationLevel;
                QueryResult qr_item = q_item.Run();

                foreach (MEDICAL_EXPERTISE_ITEM item in qr_item)
                {
                    // When two rows produce the same key, the first one read is kept.
                    if (!insItemList.ContainsKey(string.Format("{0};{1}", item.SchetSluchAccomplished.PrimaryKeyAsString, item.MedicalExpertiseSchet.PrimaryKeyAsString)))
                    {
                        insItemList.Add(string.Format("{0};{1}", item.SchetSluchAccomplished.PrimaryKeyAsString, item.MedicalExpertiseSchet.PrimaryKeyAsString), item);
                    }

                    foreach(MEDICAL_EXPERTISE_ERROR err in item.MedicalExpertiseErrors)
                    {
                        if(!insErrorsList.ContainsKey(string.Format("{0};{1};{2}", item.PrimaryKeyAsString, err.SchetSluch == null ? "" : err.SchetSluch.PrimaryKeyAsString, err.ExpertiseError.Code.Value))) 
                        {
                            insErrorsList.Add(string.Format("{0};{1};{2}", item.PrimaryKeyAsString, err.SchetSluch == null ? "" : err.SchetSluch.PrimaryKeyAsString, err.ExpertiseError.Code.Value), err);
                        }
                    }
                }

                // Fetches the code-426 catalog entry that every manual error below points to; a
                // missing entry raises a client message.
                EXPERTISE_ERROR ee = ExpertiseErrorsHolder.CurrentHolder.getExpertiseError("426")
                     ?? throw new ClientInformationException("В справочнике ошибок нет ошибки с кодом 426", "Ошибка выполнения операции", MessageBoxIcon.Error);

                // All inserts and saves below run together in one transaction at 425.
                VC.Process grp_prc = new VC.Process("BLANK_PROCESS");
                grp_prc.NeedTransaction = true;
                grp_prc.DisableMoving = true;
                grp_prc.DisableSorting = true;

                // Iterates the rows read at 281 or 298: whole accomplished cases in one mode,
                // single cases in the other, where `sa` is taken from the case.
                foreach (BaseObject bo in qr)
                {
                    SCHET_SLUCH_ACCOMPLISHED sa = null;
                    SCHET_SLUCH ss = null;
                    //новая запись в медицинской экспертизе
                    if (entity.Equals(SCHET_SLUCH_ACCOMPLISHED._Entity))
                    {
                        sa = (SCHET_SLUCH_ACCOMPLISHED)bo;
                    } else
                    {
                        ss = (SCHET_SLUCH)bo;
                        sa = ss.SchetSluchAccomplished;
                    }

                    // A new apartment is used for the objects created for each selected row.
                    Apartment ap = new Apartment();
                    MEDICAL_EXPERTISE_ITEM meitem;
                    // A new item is created only when none exists for this accomplished case and
                    // invoice. It is added to `insItemList` immediately, so a second selected case
                    // of the same accomplished case in this run reuses it instead of inserting
                    // another.
                    if (
                        !insItemList.TryGetValue(string.Format("{0};{1}", sa.PrimaryKey, parent.PrimaryKey), out meitem))
                    {
                        //сформировать новый
                        meitem = MEDICAL_EXPERTISE_ITEM.GetInstance(true, ap);
                        meitem.MedicalExpertiseSchet = parent.GetTheSame<MEDICAL_EXPERTISE_SCHET>();
                        meitem.MedicalExpertise = parent.MedicalExpertise.GetTheSame<MEDICAL_EXPERTISE>();
                        meitem.SchetSluchAccomplished = sa.GetTheSame<SCHET_SLUCH_ACCOMPLISHED>();
                        insItemList.Add(string.Format("{0};{1}", sa.PrimaryKey, parent.PrimaryKey), meitem);
                        grp_prc.Add(KernelInsertProcess.Create(meitem));
                    }

                    MEDICAL_EXPERTISE_ERROR err;
                    // The item already has errors: an existing 426 error for the case is switched
                    // back to taken and saved, otherwise a new one is created. A whole
                    // accomplished case applies this to each of its cases.
                    if (meitem.MedicalExpertiseErrors.Count > 0)
                    {
                        if (ss != null)
                        {
                            if (!insErrorsList.TryGetValue(string.Format("{0};{1};{2}", meitem.PrimaryKeyAsString, ss.PrimaryKeyAsString, "426"), out err))
                            {
                                err = createMedicalExpertiseError(reason, grp_prc, ss, meitem, ee, ap);
                            }
                            else
                            {
                                //обновить
                                err.IsTaking.Value = true;
                                grp_prc.Add(KernelSaveProcess.Create(err));
                            }
                        }
                        else
                        {
                            foreach (SCHET_SLUCH s in sa.SchetSluchs)
                            {
                                if (!insErrorsList.TryGetValue(string.Format("{0};{1};{2}", meitem.PrimaryKeyAsString, s.PrimaryKeyAsString, "426"), out err))
                                {
                                    err = createMedicalExpertiseError(reason, grp_prc, s, meitem, ee, ap);
                                }
                                else
                                {
                                    //обновить
                                    err.IsTaking.Value = true;
                                    grp_prc.Add(KernelSaveProcess.Create(err));
                                }
                            }
                        }
                    } else
                    {
                        // The item has no errors (for instance, it was just created above): a
                        // single case gets a new 426 error unless the lookup finds one, and a
                        // whole accomplished case gets a new error for every one of its cases.
                        if (ss != null)
                        {
                            if (!insErrorsList.TryGetValue(string.Format("{0};{1};{2}", meitem.SchetSluchAccomplished.PrimaryKeyAsString, ss.PrimaryKeyAsString, "426"), out err))
                            {
                                err = createMedicalExpertiseError(reason, grp_prc, ss, meitem, ee, ap);
                            }
                        }
                        else
                        {
                            foreach (SCHET_SLUCH s in sa.SchetSluchs)
                            {
                                err = createMedicalExpertiseError(reason, grp_prc, s, meitem, ee, ap);
                            }
                        }
                    }
                }

                // Writes every new item, new error and updated error of this selection in one
                // transaction.
                grp_prc.Run();
            }
            else if (process.Name == "UnselectItem")
            {
                // Reads the same parameters as `SelectItem`: the target expertise invoice, the key
                // type in `entity`, and the key list as the object. An empty list makes no
                // changes.
                MEDICAL_EXPERTISE_SCHET parent = (MEDICAL_EXPERTISE_SCHET)process.GetParameterValue(MEDICAL_EXPERTISE_SCHET._Entity);

                string entity = (string)process.GetParameterValue("entity");

                List<Guid> list_sch_guid = (List<Guid>)process.Object;
                if (list_sch_guid.Count == 0)
                {
                    return;
                }

                // In the accomplished-case mode, keys are matched against the accomplished case of
                // the error's item; in the case mode, they are matched against the error's own
                // case.
                Criterion errorLexem = null;
                if (entity.Equals(SCHET_SLUCH_ACCOMPLISHED._Entity))
                {
                    errorLexem = new Criterion(new Path(MEDICAL_EXPERTISE_ERROR.sipMedicalExpertiseItem, MEDICAL_EXPERTISE_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaSchetSluchAccomplishedID), new ConstOperand(list_sch_guid), CriterionOperator.In);
                } else
                {
                    errorLexem = new Criterion(new Path(MEDICAL_EXPERTISE_ERROR.sipSchetSluch, SCHET_SLUCH.siaSchetSluchID), new ConstOperand(list_sch_guid), CriterionOperator.In);
                }

                Query q = new Query(MEDICAL_EXPERTISE_ERROR._Entity);
                // This query reads with `ReadUncommitted`, not the handler's Snapshot level.
                q.IsolationLevel = IsolationLevel.ReadUncommitted;
                PathsCollection pc = new PathsCollection();
                pc.Add(new Path(MEDICAL_EXPERTISE_ERROR.sipSchetSluch));
                q.ReturnAttributes = pc;
                Criteria cri = new Criteria();
                cri.Add(errorLexem);
                // Limits the match to errors whose item belongs to the target expertise invoice;
                // the error code is not part of the condition.
                cri.Add(new Criterion(new Path(MEDICAL_EXPERTISE_ERROR.sipMedicalExpertiseItem, MEDICAL_EXPERTISE_ITEM.sipMedicalExpertiseSchet, MEDICAL_EXPERTISE_SCHET.siaMedicalExpertiseSchetID), new ConstOperand(parent.PrimaryKey)));
                q.Condition = cri;
                QueryResult qr = q.Run();

                if (qr.Count > 0)
                {
                    VC.Process grp_prc = new VC.Process("BLANK_PROCESS");
                    grp_prc.NeedTransaction = true;
                    grp_prc.DisableMoving = true;
                    grp_prc.DisableSorting = true;

                    // Errors are kept and only flagged as not taken, all saved in one transaction;
                    // nothing is written when no error matched.
                    foreach (MEDICAL_EXPERTISE_ERROR mee in qr)
                    {
                        mee.IsTaking.Value = false;
                        grp_prc.Add(KernelSaveProcess.Create(mee));
                    }

                    grp_prc.Run();
                }
            }
            else if (process.Name == "CreateAccomplished")
            {
                // Builds an instance for every accomplished-case key in `accomplishedPK`, in list
                // order; each is fetched only inside the loop.
                List<Guid> accomplishedPK = (List<Guid>)process.GetParameterValue("accomplishedPK");

                SCHET_SLUCH_ACCOMPLISHED[] accomplisheds = new SCHET_SLUCH_ACCOMPLISHED[accomplishedPK.Count];

                for (int i = 0; i < accomplishedPK.Count; i++)
                {
                    accomplisheds[i] = (SCHET_SLUCH_ACCOMPLISHED)BaseObject.GetInstance(SCHET_SLUCH_ACCOMPLISHED._Entity, accomplishedPK[i]);
                }

                // The cache maps an invoice ID to its expertise invoice, so several accomplished
                // cases of one invoice share one parent row and their `ItemCount` increments add
                // up.
                Dictionary<Guid, MEDICAL_EXPERTISE_SCHET> parents_cache = new Dictionary<Guid, MEDICAL_EXPERTISE_SCHET>(); // parents_cache.Key = SCHET.PrimaryKey 

                // `meKey` identifies the expertise that receives the new items.
                Guid reestrPK = (Guid)process.GetParameterValue("meKey");
                MEDICAL_EXPERTISE parentReestr = (MEDICAL_EXPERTISE)BaseObject.GetInstance(MEDICAL_EXPERTISE._Entity, reestrPK);

                foreach (SCHET_SLUCH_ACCOMPLISHED insert_candidate in accomplisheds)
                {
                    MEDICAL_EXPERTISE_SCHET medexschet = null;

                    // Fetches the case record and its invoice, which decide the parent expertise
                    // invoice.
                    insert_candidate.FetchAttributes = new PathsCollection(new Path(SCHET_SLUCH_ACCOMPLISHED.sipSchetZap, SCHET_ZAP.sipSchet));
                    insert_candidate.Fetch();

                    if (!parents_cache.TryGetValue(insert_candidate.SchetZap.Schet.SchetID.Value, out MEDICAL_EXPERTISE_SCHET tmpex))
                    {
                        // Looks for an existing link between this invoice and the expertise,
                        // returning `ItemCount` so the increment at 532 starts from the stored
                        // value.
                        Query q = new Query();
                        q.EntityName = MEDICAL_EXPERTISE_SCHET._Entity;
                        Criterion clex1 = new Criterion(new Path(MEDICAL_EXPERTISE_SCHET.sipSchet, SCHET.siaSchetID), new ConstOperand(insert_candidate.SchetZap.Schet.PrimaryKey));
                        Criterion clex2 = new Criterion(new Path(MEDICAL_EXPERTISE_SCHET.sipMedicalExpertise, MEDICAL_EXPERTISE.siaMedicalExpertiseID), new ConstOperand(parentReestr.PrimaryKey));
                        Criteria cl = new Criteria();
                        cl.Add(clex1);
                        cl.Add(clex2);
                        q.Condition = cl;
                        q.ReturnAttributes = new PathsCollection();
                        q.ReturnAttributes.Add(new Path(MEDICAL_EXPERTISE_SCHET.siaItemCount));
                        QueryResult qr = q.Run();
                        if (qr.Count > 0)
                        {
                            medexschet = (MEDICAL_EXPERTISE_SCHET)qr[0];
                            parents_cache.Add(insert_candidate.SchetZap.Schet.SchetID.Value, medexschet);
                        }
                        else
                        {
                            // With no existing link, a new expertise invoice is created and tied
                            // to the invoice and the expertise.
                            medexschet = (MEDICAL_EXPERTISE_SCHET)BaseObject.GetInstance(MEDICAL_EXPERTISE_SCHET._Entity, true);
                            medexschet.Schet = insert_candidate.SchetZap.Schet.GetTheSame<SCHET>();
                            medexschet.MedicalExpertise = parentReestr.GetTheSame<MEDICAL_EXPERTISE>();
                            parents_cache.Add(insert_candidate.SchetZap.Schet.SchetID.Value, medexschet);
                        }
                    }
                    else
                    {
                        medexschet = tmpex;
                    }
                    // A save child is added for every candidate, including those whose parent came
                    // from the cache; the new item is attached through the parent's child
                    // collection.
                    process.Add(SaveProcess.Create(medexschet));
                    MEDICAL_EXPERTISE_ITEM child = (MEDICAL_EXPERTISE_ITEM)medexschet.MedicalExpertiseItems.AddNewChild();
                    child.SchetSluchAccomplished = insert_candidate.GetTheSame<SCHET_SLUCH_ACCOMPLISHED>();
                    child.MedicalExpertise = parentReestr;
                    // Example: a stored count of 3 and two new candidates for the same invoice end
                    // at 5.
                    medexschet.ItemCount.Value++;
                }
            }
        }

        /// <summary>
        /// Evaluates the expertise criteria over the candidate cases and saves new errors, the
        /// expertise update and, for a non-reexpertise, the group stored procedures. It runs when
        /// `Prepare` receives `MedicalExpertiseProcess`; any exception it throws reaches `Prepare`
        /// through `Wait`.
        /// </summary>
        private async Task ExpertiseMedicalExpertise(VC.Process process, ProcessOutput processOutput)
        {
            using (ProcessTokenProvider tokenProvider = new ProcessTokenProvider(process))
            {
                CancellationToken token = tokenProvider.Token;
                MEDICAL_EXPERTISE medExpertise = (MEDICAL_EXPERTISE)process.Object;
                // `uco_table` is handed to every lexem resolver. `MODE` true means a case is
                // flagged only when every criterion fires; false means any firing criterion is
                // enough.
                Dictionary<string, ILexem> uco_table = (Dictionary<string, ILexem>)process.GetParameterValue("uco_table");
                bool AndMode = (bool)process.GetParameterValue("MODE");

                // The first fetch reads only the reexpertise flag; the second loads the invoices,
                // items, errors, selected criteria and folder filter that the rest of the method
                // reads.
                medExpertise.FetchAttributes = new PathsCollection(MEDICAL_EXPERTISE.siaIsReexpertise);
                await medExpertise.FetchObjectAsync(true, true, isolationLevel, token).ConfigureAwait(false);
                bool isReexp = medExpertise.IsReexpertise.Value;

                PathsCollection pcoll = new PathsCollection();
                pcoll.Add(new Path(MEDICAL_EXPERTISE.sicMedicalExpertiseSchets, MEDICAL_EXPERTISE_SCHET.sicMedicalExpertiseItems, MEDICAL_EXPERTISE_ITEM.sipSchetSluchAccomplished));
                pcoll.Add(new Path(MEDICAL_EXPERTISE.sicMedicalExpertiseSchets, MEDICAL_EXPERTISE_SCHET.sicMedicalExpertiseItems, MEDICAL_EXPERTISE_ITEM.sicMedicalExpertiseErrors));
                pcoll.Add(new Path(MEDICAL_EXPERTISE.sicMedicalExpertiseCriterias, MEDICAL_EXPERTISE_CRITERIA.siaCriteriaItemID));
                pcoll.Add(new Path(MEDICAL_EXPERTISE.sipMedicalExpertiseFolder, MEDICAL_EXPERTISE_FOLDER.siaFilter));
                pcoll.Add(new Path(MEDICAL_EXPERTISE.sipMedicalExpertiseFolder, MEDICAL_EXPERTISE_FOLDER.sichFolderType));
                medExpertise.FetchAttributes = pcoll;
                await medExpertise.FetchObjectAsync(true, true, isolationLevel, token).ConfigureAwait(false);

                StringBuilder sb_temp = new StringBuilder();
                DateTime startDate = DateTime.Now;
                sb_temp.AppendFormat("Начало проведения МЭЭ/ЭКМП: {0}", startDate).AppendLine();
                var resolvers = new List<Resolver>();

                //Блок подготовки наборов
                ConcurrentDictionary<Guid, Guid> expertiseAccomplished = new ConcurrentDictionary<Guid, Guid>();
                // This stopwatch times everything from here through the case query and is logged
                // at 661.
                Stopwatch sw = Stopwatch.StartNew();
                int oldCount = 0;
                foreach (MEDICAL_EXPERTISE_SCHET mes in medExpertise.MedicalExpertiseSchets)
                {
                    foreach (MEDICAL_EXPERTISE_ITEM mei in mes.MedicalExpertiseItems)
                    {
                        token.ThrowIfCancellationRequested();
                        if (mei.MedicalExpertiseErrors.Count > 0)
                        {
                            oldCount++;
                        }
                        expertiseAccomplished.TryAdd(mei.SchetSluchAccomplished.SchetSluchAccomplishedID.Value, mei.MedicalExpertiseItemID.Value);
                    }
                }

                // Loads the lexems of the criterion items chosen for this expertise, with their
                // descriptions, dates, item entity name, conditions and the error code each lexem
                // reports.
                Query q_criteria = new Query();
                q_criteria.EntityName = CRITERIA_ITEM_LEXEM._Entity;
                q_criteria.Condition = new Criterion(CRITERIA_ITEM.siaCriteriaItemID, new ConstOperand(medExpertise.MedicalExpertiseCriterias.Select(x => ((MEDICAL_EXPERTISE_CRITERIA)x).CriteriaItemID.Value).ToArray()), CriterionOperator.In);
                q_criteria.ReturnAttributes = new PathsCollection();
                q_criteria.ReturnAttributes.Add(CRITERIA_ITEM.siaDescription);
                q_criteria.ReturnAttributes.Add(CRITERIA_ITEM.siaDateBegin);
                q_criteria.ReturnAttributes.Add(CRITERIA_ITEM.siaDateEnd);
                q_criteria.ReturnAttributes.Add(new Path(CRITERIA_ITEM.sipCriteriaGroup, CRITERIA_GROUP.sipItemEntity, RaldaVia.Entities.ENTITIES.siaEntName));
                q_criteria.ReturnAttributes.Add(new Path(new StepAs(CRITERIA_ITEM_LEXEM._Entity), CRITERIA_ITEM_LEXEM.siaMakeCode));
                q_criteria.ReturnAttributes.Add(new Path(new StepAs(CRITERIA_ITEM_LEXEM._Entity), CRITERIA_ITEM_LEXEM.siaCondition));
                q_criteria.ReturnAttributes.Add(new Path(new StepAs(CRITERIA_ITEM_LEXEM._Entity), CRITERIA_ITEM_LEXEM.siaDescriptionCondition));
                q_criteria.ReturnAttributes.Add(new Path(new StepAs(CRITERIA_ITEM_LEXEM._Entity), CRITERIA_ITEM_LEXEM.siaLinksCondition));
                q_criteria.ReturnAttributes.Add(new Path(new StepAs(CRITERIA_ITEM_LEXEM._Entity), CRITERIA_ITEM_LEXEM.sipExpertiseError, EXPERTISE_ERROR.siaCode));

                QueryResult qr_criteria = await q_criteria.RunQueryAsync(token).ConfigureAwait(false);

                foreach (CRITERIA_ITEM_LEXEM ci in qr_criteria)
                {
                    token.ThrowIfCancellationRequested();
                    // Each lexem gets a resolver built with a child-exists condition that matches
                    // items belonging to this expertise by its ID, plus the shared `uco_table`.
                    CriterionChildExists existsNotThisReexpertiseoser = new CriterionChildExists("IES.MEDICAL_EXPERTISE_ITEM", new Path(SCHET_SLUCH.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicMedicalExpertiseItems),
                        new Criterion(new Path(MEDICAL_EXPERTISE_ITEM.sipMedicalExpertiseSchet, MEDICAL_EXPERTISE_SCHET.sipMedicalExpertise), new ConstOperand(medExpertise.MedicalExpertiseID.Value)));
                    resolvers.Add(new Resolver(new LexemResolver(ci, existsNotThisReexpertiseoser, uco_table), ci));
                }

                process.SetProcesStatus(10, "Подготовка случаев для проведения МЭЭ/ЭКМП");
                List<BaseObject> listBo = new List<BaseObject>();
                {
                    // Each resolver adds the attributes it needs to one shared path collection, so
                    // the single case query below returns everything the parallel evaluation
                    // reads.
                    PathsCollection pc = new PathsCollection();
                    foreach (Resolver r in resolvers)
                    {
                        token.ThrowIfCancellationRequested();
                        r.resolver.CollectRequiredAttributes(pc, null);
                    }

                    pc.Add(SCHET_SLUCH.siaIDCASE);
                    pc.Add(SCHET_SLUCH.siaDATE_2);
                    pc.Add(new Path(SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet));
                    pc.Add(new Path(SCHET_SLUCH.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicMedicalExpertiseItems, MEDICAL_EXPERTISE_ITEM.siaIsTaking));
                    pc.Add(new Path(SCHET_SLUCH.sicSchetItemLinks, SCHET_ITEM_LINK.sipExpertiseError, EXPERTISE_ERROR.sichErrorType));
                    token.ThrowIfCancellationRequested();
                    Query q = new Query("IES.SCHET_SLUCH");
                    q.TempTableMode = true;
                    q.ReturnAttributes = pc;
                    // Candidate cases have no item in this expertise with a taken error (`cce0`),
                    // do have an item in this expertise (`cce1`), have no act item or one not
                    // added to an act, and have no outer act items.
                    Criteria c = new Criteria();
                    CriterionChildExists cce0 = new CriterionChildExists();
                    cce0.Not = true;
                    cce0.Path = new Path(SCHET_SLUCH.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicMedicalExpertiseItems);
                    cce0.EntityName = MEDICAL_EXPERTISE_ITEM._Entity;
                    Criteria cce_c = new Criteria();
                    CriterionChildExists cce_c_cce = new CriterionChildExists();
                    cce_c_cce.Path = new Path(MEDICAL_EXPERTISE_ITEM.sicMedicalExpertiseErrors);
                    cce_c_cce.EntityName = MEDICAL_EXPERTISE_ERROR._Entity;
                    cce_c_cce.Condition = new Criterion(new Path(MEDICAL_EXPERTISE_ERROR.siaIsTaking), new ConstOperand(true));
                    cce_c.Add(cce_c_cce);
                    cce_c.Add(new Criterion(new Path(MEDICAL_EXPERTISE_ITEM.sipMedicalExpertiseSchet, MEDICAL_EXPERTISE_SCHET.sipMedicalExpertise, MEDICAL_EXPERTISE.siaMedicalExpertiseID), new ConstOperand(medExpertise.PrimaryKeyAsString)));
                    cce0.Condition = cce_c;
                    c.Add(cce0);
                    CriterionChildExists cce1 = new CriterionChildExists();
                    cce1.Path = new Path(SCHET_SLUCH.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicMedicalExpertiseItems);
                    cce1.EntityName = MEDICAL_EXPERTISE_ITEM._Entity;
                    cce1.Condition = new Criterion(new Path(MEDICAL_EXPERTISE_ITEM.sipMedicalExpertiseSchet, MEDICAL_EXPERTISE_SCHET.sipMedicalExpertise, MEDICAL_EXPERTISE.siaMedicalExpertiseID), new ConstOperand(medExpertise.PrimaryKeyAsString));
                    c.Add(cce1);
                    Criteria cor = new Criteria(ConditionType.Or);
                    cor.Add(new Criterion(SCHET_SLUCH.silSchetActItem, new BaseObjectOperand("IES.SCHET_ACT_ITEM", null)));
                    cor.Add(new Criterion(new Path(SCHET_SLUCH.silSchetActItem, SCHET_ACT_ITEM.siaIsAddToAct), new ConstOperand(false)));
                    c.Add(cor);
                    CriterionChildExists cce = new CriterionChildExists();
                    cce.Not = true;
                    cce.Path = new Path(SCHET_SLUCH.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicOuterActItems);
                    cce.EntityName = OUTER_ACT_ITEM._Entity;
                    c.Add(cce);
                    // The folder's stored filter, deserialized from its serialized form, narrows
                    // candidates only for a first expertise whose folder filter is not empty; a
                    // reexpertise ignores it.
                    if (!isReexp && !medExpertise.MedicalExpertiseFolder.Filter.IsEmpty)
                    {
                        c.Add(XmlHRSerializer.ReadString(medExpertise.MedicalExpertiseFolder.Filter.Value));
                    }
                    q.Condition = c;
                    q.IsolationLevel = isolationLevel;

                    QueryResult qres = await q.RunQueryAsync(token).ConfigureAwait(false);
                    sw.Stop();
                    sb_temp.AppendFormat("Вычитка данных для экспертизы из счета: {0}     ({1} случаев)", sw.Elapsed, qres.Count).AppendLine();
                    sw.Reset();
                    listBo.AddRange(qres);
                }
                process.SetProcesStatus(20, $"Подготовка завершена.");
                int maxParallelExpertiseTasks;
                // `EXPERTISE_TASKS_COUNT` sets the parallelism. A missing, unparsable, zero or
                // negative value becomes 8; e.g. "4" gives 4, while "abc" parses to 0 and gives 8.
                int.TryParse(ConfigurationManager.AppSettings["EXPERTISE_TASKS_COUNT"], out maxParallelExpertiseTasks);
                maxParallelExpertiseTasks = maxParallelExpertiseTasks < 1 ? 8 : maxParallelExpertiseTasks;
                // State shared by the parallel workers, all thread-safe: per-criterion total time,
                // queued write processes, failure texts, keys of errors already created, and the
                // count of newly flagged cases updated with `Interlocked`.
                ConcurrentDictionary<Guid, TimeSpan> watchersList = new ConcurrentDictionary<Guid, TimeSpan>();
                ConcurrentQueue<VC.Process> processes = new ConcurrentQueue<VC.Process>();
                ConcurrentQueue<string> exceptionlist = new ConcurrentQueue<string>();
                ConcurrentDictionary<string, byte> eItemsErrors = new ConcurrentDictionary<string, byte>();
                int newCountErrors = 0;

                // `Complit` is called once for every case that finishes without an exception.
                ExpertiseCounter ec = new ExpertiseCounter(process, listBo.Count);

                // Cancelling the token stops the loop, which then throws from `Parallel.ForEach`.
                // Inside the body, every exception, cancellation included, is caught and queued as
                // text, so one failing case does not stop the others.
                Parallel.ForEach(listBo, new ParallelOptions { CancellationToken = token, TaskScheduler = null, MaxDegreeOfParallelism = maxParallelExpertiseTasks },
                    new Action<BaseObject>(bo =>
                    {
                        try
                        {
                            bool processAllCriteria = true;
                            SCHET_SLUCH schSluch = (SCHET_SLUCH)bo;

                            // Collects the (error code, description) pairs found for this case;
                            // the same set is passed into each `Evaluate` call.
                            HashSet<Tuple<string, string>> hashset = new HashSet<Tuple<string, string>>();
                            using (ProcessTokenProvider tokenProviderChild = new ProcessTokenProvider(process))
                            {
                                foreach (Resolver res in resolvers)
                                {
                                    token.ThrowIfCancellationRequested();
                                    Stopwatch swNew = Stopwatch.StartNew();
                                    List<VC.Process> proc_list = new List<VC.Process>();
                                    bool decision;
                                    // `Evaluate` decides whether this criterion fires for the case
                                    // and can return extra processes, which join the final save
                                    // batch.
                                    decision = res.resolver.Evaluate(schSluch, out string description_item, hashset, proc_list);
                                    swNew.Stop();
                                    // Adds this evaluation's time to the criterion's running total
                                    // across all threads; the first call for a criterion stores
                                    // the time as is.
                                    watchersList.AddOrUpdate(res.criteria.CriteriaItemID.Value, swNew.Elapsed, (k, v) => v += swNew.Elapsed);
                                    if (proc_list != null && proc_list.Count > 0)
                                    {
                                        foreach (VC.Process p in proc_list)
                                        {
                                            token.ThrowIfCancellationRequested();
                                            processes.Enqueue(p);
                                        }
                                    }
                                    // A firing criterion records its lexem's error code and
                                    // description. In AND mode, the first criterion that does not
                                    // fire discards the case; in OR mode, evaluation continues.
                                    if (decision)
                                    {
                                        //ошибка вычислена
                                        hashset.Add(new Tuple<string, string>(((LexemResolver)(res.resolver)).CriteriaItemLexem.ExpertiseError.Code.Value, description_item));
                                    }
                                    else
                                    {
                                        if (AndMode)
                                        {
                                            processAllCriteria = false;
                                            //хотя бы один ответ не совпал. Дальнейшие проверки не нужны
                                            break;
                                        }
                                    }
                                }
                            }

                            //создать новую запись ошибки
                            if (processAllCriteria && hashset.Count > 0)
                            {
                                token.ThrowIfCancellationRequested();
                                Guid ssaid = schSluch.SchetSluchAccomplished.SchetSluchAccomplishedID.Value;

                                // Only cases whose accomplished case already has an item in this
                                // expertise get errors; `newCountErrors` counts such cases, so a
                                // case with two codes adds 1.
                                if (expertiseAccomplished.TryGetValue(ssaid, out Guid meid))
                                {
                                    Interlocked.Increment(ref newCountErrors);

                                    Apartment ap = new Apartment();

                                    foreach (Tuple<string, string> item in hashset)
                                    {
                                        token.ThrowIfCancellationRequested();

                                        // The key joins the accomplished-case ID with the tuple
                                        // text "(code, description)"; `TryAdd` lets only one of
                                        // several cases of the same accomplished case create an
                                        // error with that code and description.
                                        string key = string.Format("{0};{1}", ssaid, item);
                                        if (eItemsErrors.TryAdd(key, 0))
                                        {
                                            MEDICAL_EXPERTISE_ERROR meitemerror = MEDICAL_EXPERTISE_ERROR.GetInstance(true, ap);
                                            meitemerror.MedicalExpertise = medExpertise.GetTheSame<MEDICAL_EXPERTISE>();
                                            meitemerror.MedicalExpertiseItem = MEDICAL_EXPERTISE_ITEM.GetInstance(meid, ap);
                                            meitemerror.SchetSluch = schSluch.GetTheSame<SCHET_SLUCH>();
                                            // An unknown code throws before the insert is queued;
                                            // the exception is recorded in `exceptionlist`, and
                                            // the whole run fails at 775.
                                            if (!ExpertiseErrorsHolder.CurrentHolder.Contains(item.Item1))
                                            {
                                                throw new Exception("Критерия вернула неизвестный код ошибки.");
                                            }
                                            meitemerror.IsTaking.Value = true;
                                            processes.Enqueue(KernelInsertProcess.Create(meitemerror));
                                            //resolve expertise
                                            meitemerror.ExpertiseError = ExpertiseErrorsHolder.CurrentHolder.getExpertiseError(item.Item1, DateTime.Now).GetTheSame<EXPERTISE_ERROR>();
                                        }
                                    }
                                }
                            }
                            ec.Complit();
                        }
                        catch (Exception e)
                        {
                            exceptionlist.Enqueue(e.ToString());
                        }
                    }));

                // Writes each criterion's accumulated time to the log text and disposes its
                // resolver; this happens before the failure check, so resolvers are disposed even
                // when cases failed.
                foreach (Resolver n in resolvers)
                {
                    token.ThrowIfCancellationRequested();
                    sb_temp.AppendFormat("\tКритерий \"{0}\": ", n.criteria.Description.Value);
                    if (watchersList.TryGetValue(n.criteria.CriteriaItemID.Value, out TimeSpan tmpsw))
                    {
                        sb_temp.AppendFormat("{0}", tmpsw).AppendLine();
                    }
                    n.resolver.Dispose();
                }
                // Any failed case aborts the run before anything is saved; all failure texts are
                // joined, separated by "========>", into one exception.
                if (exceptionlist.Count > 0)
                {
                    StringBuilder sb = new StringBuilder();
                    foreach (string exc in exceptionlist)
                    {
                        token.ThrowIfCancellationRequested();
                        sb.AppendLine(exc);
                        sb.AppendLine("========>");
                    }
                    throw new Exception(sb.ToString());
                }

                // Marks the expertise as run now; `Status` is set to 1 only when at least one new
                // case was flagged, and the update is queued after all error inserts.
                medExpertise.LastExpertiseStart.Value = DateTime.Now;
                process.SetProcesStatus(100, $"Экспертиза проведена. Сохранение результатов");
                sw.Start();
                if (newCountErrors > 0)
                {
                    medExpertise.Status.Value = 1;
                }
                processes.Enqueue(KernelUpdateProcess.Create(medExpertise));

                // For a first expertise, one `sp_CreateMedicalGroups` call per expertise invoice
                // is collected in a separate process; a reexpertise skips them.
                VC.Process proc = new VC.Process("BLANK_PROCESS");
                if (!isReexp)
                {
                    foreach (MEDICAL_EXPERTISE_SCHET mer in medExpertise.MedicalExpertiseSchets)
                    {
                        token.ThrowIfCancellationRequested();
                        Hashtable ht = new Hashtable();
                        ht.Add("MedicalExpertiseSchetID", mer.PrimaryKey);
                        proc.Add(ExecStoredProcedureProcess.Create("sp_CreateMedicalGroups", ht));
                    }
                }

                // All queued inserts and updates run as one group; the stored procedures run only
                // after that group completes.
                await GroupProcess.Create(processes.ToList(), false, null).RunProcessAsync(token).ConfigureAwait(false);
                await proc.RunProcessAsync(token).ConfigureAwait(false);
                sw.Stop();
                sb_temp.AppendFormat("Сохранение результатов: {0}", sw.Elapsed).AppendLine();
                sw.Reset();

                #region Log create
                // When the switch declared below is on, the timing text is appended to a file
                // named by the current date (dd-MM-yyyy.Log) in an `ExpertiseLog` folder beside
                // the assembly, which is created if missing.
                if (ExpertiseMeeEkmpLog.Enabled)
                {
                    string path = Assembly.GetExecutingAssembly().Location;
                    path = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(path), "ExpertiseLog");
                    if (!Directory.Exists(path))
                    {
                        Directory.CreateDirectory(path);
                    }
                    System.IO.File.AppendAllText(System.IO.Path.Combine(path, string.Format("{0:dd-MM-yyyy}.Log", DateTime.Now)), sb_temp.ToString());
                }
                #endregion

                // The total adds items that already had errors to the cases newly flagged, e.g. 3
                // old + 5 new gives 8.
                int totalCount = newCountErrors + oldCount;
                new ProcessResultInfo($"Новых отобранных случаев: {newCountErrors}. Всего отобранных случаев: {totalCount}").DefineFor(processOutput);
            }
        }

        /// <summary>
        /// Static switch named `ExpertiseMeeEkmpLogEnabled`, created with default "0"; it controls
        /// the file log at 815.
        /// </summary>
        static BooleanSwitch ExpertiseMeeEkmpLog = BooleanSwitchHolder.Create("ExpertiseMeeEkmpLogEnabled", "Логирование процесса проведения МЭЭ/ЭКМП", "0", null);

        /// <summary>
        /// Pairs a resolver with its criterion lexem, so timing at 696 and log lines at 768 can use
        /// the criterion's ID and description; the resolver is cast to `LexemResolver` at 708 to
        /// read the error code.
        /// </summary>
        struct Resolver
        {
            public IResolver resolver;
            public CRITERIA_ITEM criteria;

            public Resolver(IResolver resolver, CRITERIA_ITEM criteria)
            {
                this.resolver = resolver;
                this.criteria = criteria;
            }
        }

        /// <summary>
        /// Creates a new error for the given case under the item, marks it taken, stores the reason
        /// text and catalog error, adds its insert to the given group process, and returns it. In
        /// this file, only `SelectItem` calls it, with the code-426 error.
        /// </summary>
        private MEDICAL_EXPERTISE_ERROR createMedicalExpertiseError(string reason, VC.Process pr, SCHET_SLUCH ss, MEDICAL_EXPERTISE_ITEM meitem, EXPERTISE_ERROR ee, Apartment ap)
        {
            MEDICAL_EXPERTISE_ERROR err;
            err = MEDICAL_EXPERTISE_ERROR.GetInstance(true, ap);
            err.MedicalExpertiseItem = meitem.GetTheSame<MEDICAL_EXPERTISE_ITEM>();
            err.MedicalExpertise = meitem.MedicalExpertise.GetTheSame<MEDICAL_EXPERTISE>();
            err.SchetSluch = ss.GetTheSame<SCHET_SLUCH>();
            err.IsTaking.Value = true;
            err.Descr.Value = reason;
            err.ExpertiseError = ee.GetTheSame<EXPERTISE_ERROR>();
            pr.Add(KernelInsertProcess.Create(err));
            return err;
        }
    }
}
