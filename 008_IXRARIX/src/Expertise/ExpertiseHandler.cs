/*
 * Runs the automated check of a bill (SCHET) and its cases (SCHET_SLUCH) against configured
 * criteria groups, for three process names that Execute dispatches on. Each entry point reads the
 * active or selected CRITERIA_GROUP rows sorted by priority. Then ProcessSchet, or an inline
 * single-case path, loads the bill through PrepareDataForMek, turns the groups into CriteriaCheck
 * resolvers with CreateCriteriaByGroup and runs ProcessSchetSluch for each case. For a whole bill,
 * cases flow from paged queries into a bounded channel and are checked in parallel. The saves
 * ProcessSchetSluch produces are gathered in a shared ConcurrentQueue and run only after the
 * bill's update process. Penalties, expertise folders and act and bill totals follow, and a timing
 * log built in a StringBuilder goes to the log and, when enabled, to a daily file.
 */
namespace Expertise
{
    using System;
    using System.Collections;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.CodeDom.Compiler;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using System.Threading.Channels;
    using System.Threading.Tasks;
    using Microsoft.CSharp;
    using IXRARIX.Entities;
    using IXRARIX.Server;
    using Lexems;
    using ValidationCore;
    using RaldaVia.@internal;
    using RaldaVia.Common;
    using RaldaVia.Common.Logging;

    /// <summary>
    /// Process handler selected by process name in Execute. Its only fields are the static settings
    /// below. Per-run data such as checks, queues and log builders lives in locals that are passed
    /// between the private methods.
    /// </summary>
    internal class ExpertiseHandler : ProcessBase
    {
        private static System.Threading.ReaderWriterLock rwLock = new System.Threading.ReaderWriterLock();
        private static System.TimeSpan expertiseTimeout = System.TimeSpan.FromSeconds(30d);
        /// <summary>
        /// Read once, when the class is first initialised, from the system parameters, with "0" as
        /// the fallback value. A later change of the parameter is not seen by this class while it
        /// stays loaded.
        /// </summary>
        private static bool logEnabledSetting = ("ExpertiseLogEnabled".get_System_ParametersByDefault("Логирование процесса проведения МЭК", "0")).AsBool();
        /// <summary>
        /// Shared isolation level for every SCHET_SLUCH query and every bill reload here, so case
        /// reads work on a consistent snapshot while other work writes to the same rows.
        /// </summary>
        private static System.Data.IsolationLevel snapshotIsolation = System.Data.IsolationLevel.Snapshot;

        /// <summary>
        /// Dispatches on the process name, and each branch returns from inside its try. When the
        /// name matches none of the three, or the process object is not of the expected type,
        /// nothing is done and no return value is set.
        /// </summary>
        public override void Execute(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput output)
        {
            if (process.GetName() == "ExpertiseSchet")
            {
                // A process whose object is not a SCHET falls through to the next name test and
                // does nothing.
                SCHET schet = process.Object() as SCHET;
                if (schet != null)
                {
                    // ParentProcessName selects the filter. ReestrReMek selects only groups of
                    // expertise type 7, and any other value, including null, selects the regular
                    // set of types below.
                    string parentProcessName = (string)process["ParentProcessName"];
                    System.Text.StringBuilder sb = new System.Text.StringBuilder();
                    try
                    {
                        // Only the first company settings entry is consulted here; its real-time
                        // expertise flag decides whether type 5 groups join the filter.
                        COMPANY_SETTINGS companySettings = ((CacheBase<string, COMPANY_SETTINGS>)CompanySettingsHolder.CurrentHolder).GetValues()[0];
                        // The start time is taken before the groups are read, so the "reading all
                        // filters" line that ProcessSchet logs includes this query and the case id
                        // query.
                        var start = System.DateTime.Now;
                        process.SetProgressWithMessage(0, "Подготовка фильтров для проведения МЭК");
                        var groupQuery = new EntityQuery("IES.CRITERIA_GROUP") { Distinct = true };
                        // OR group of the allowed expertise types; it is combined below with the
                        // entity type and active-flag conditions in a second group.
                        var expression = new ConditionGroup(ComparisonKind.Or);
                        if (parentProcessName == "ReestrReMek")
                        {
                            expression.Add(new FieldCondition(CRITERIA_GROUP.sichExpertiseType, new ConstantValue(7)));
                        }
                        else
                        {
                            expression.Add(new FieldCondition(CRITERIA_GROUP.sichExpertiseType, new ConstantValue(1)));
                            expression.Add(new FieldCondition(CRITERIA_GROUP.sichExpertiseType, new ConstantValue(2)));
                            // Type 5 groups are added only for OMS_SCHET bills that are not
                            // TEMP_SCHET, and only when real-time expertise is enabled in company
                            // settings. The order of the Add calls has no effect because the group
                            // is an OR.
                            if (schet is OMS_SCHET && !(schet is TEMP_SCHET) && companySettings.GetRealTimeExpertiseEnabled().AsBool())
                            {
                                expression.Add(new FieldCondition(CRITERIA_GROUP.sichExpertiseType, new ConstantValue(5)));
                            }
                            expression.Add(new FieldCondition(CRITERIA_GROUP.sichExpertiseType, new ConstantValue(6)));
                        }
                        var exp1 = new ConditionGroup();
                        exp1.Add(expression);
                        // Limits the groups to those bound to the SCHET entity type, matched by
                        // its registered type id.
                        exp1.Add(new FieldCondition(CRITERIA_GROUP.sipEntities, new ConstantValue(EntityTypes.Get("IES.SCHET").Id)));
                        exp1.Add(new FieldCondition(CRITERIA_GROUP.siaIsActive, new ConstantValue(true)));
                        groupQuery.Condition = exp1;
                        groupQuery.Columns = ColumnSet.AllFields(true);
                        EntityList criteriaGroups = groupQuery.Execute();
                        // Sorted by priority so that CreateCriteriaByGroup builds checks group by
                        // group in that order, before its final sort by Kind.
                        criteriaGroups.Sort(new SortOrder(CRITERIA_GROUP.siaPriority));
                        var queue = new EntityQuery("IES.SCHET_SLUCH");
                        queue.Distinct = true;
                        queue.IsolationLevel = snapshotIsolation;
                        queue.Condition = new FieldCondition(new GEst.Expression.Path(SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet), new EntityReference(schet, null));
                        // Only the case UIDs are kept. ProcessSchet uses the list's Count to size
                        // the pages, the channel and the progress total, and returns at once when
                        // it is empty.
                        var ssl = queue.Execute().Cast<SCHET_SLUCH>().Select(a => a.GetUID()).ToList();
                        // ExpertiseSchet always passes "true", so ProcessSchet creates a fresh act
                        // and new act items for this bill even when an act already exists.
                        this.ProcessSchet(schet, ssl, sb, criteriaGroups, start, process, output, "true");
                        return;
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                    finally
                    {
                        // Runs on success and on failure, so a partial log is still written when
                        // the expertise throws.
                        if (logEnabledSetting)
                        {
                            var path = ServerSettings.CURRENT_APP_VAR_DIR;
                            path = System.IO.Path.Combine(path, "ExpertiseLog");
                            if (!(path.IsDirectoryExists()))
                            {
                                System.IO.Directory.CreateDirectory(path);
                            }
                            // The file is named by day, month and year. File.WriteAllText replaces
                            // an existing file, so the file holds the log of the last run that
                            // finished that day.
                            System.IO.File.WriteAllText(System.IO.Path.Combine(path, $"{System.DateTime.Now:dd-MM-yyyy}.Log"), sb.ToString());
                        }
                    }
                }
            }
            // Runs only the criteria groups passed in the process. ReCreateActParam lets the
            // caller decide whether a new act and new act items are made.
            if (process.GetName() == "ExpertiseSchetByGroup")
            {
                SCHET schet = process.Object() as SCHET;
                if (schet != null)
                {
                    var sb = new System.Text.StringBuilder();
                    // Expected to hold CRITERIA_GROUP entities. Each one is cast to CRITERIA_GROUP
                    // below, so an element of another type throws InvalidCastException.
                    System.Collections.Generic.IList<CalcContext> criteriaGroupsList = process["CriteriaGroupsList"] as System.Collections.Generic.IList<CalcContext>;
                    // Any value other than "true" in any letter case, including null, keeps the
                    // existing act and its act items in ProcessSchet.
                    string reCreateActParam = process["ReCreateActParam"] as string;
                    process.SetProgressWithMessage(0, "Подготовка фильтров для проведения МЭК по группам");
                    try
                    {
                        var start = System.DateTime.Now;
                        sb.AppendLine($"Начало проведения МЭК: {start}");
                        // Builds the id array for an IN condition. For groups A, B and C it holds
                        // their three UIDs in list order; that order does not matter because the
                        // result is sorted by priority afterwards.
                        var critGroupIds = new Guid[criteriaGroupsList.Count];
                        for (int crtGrpIdx = 0; crtGrpIdx < critGroupIds.Length; crtGrpIdx++)
                        {
                            critGroupIds.SetValue(((CRITERIA_GROUP)criteriaGroupsList[crtGrpIdx]).GetUID(), crtGrpIdx);
                        }
                        var groupQuery = new EntityQuery("IES.CRITERIA_GROUP") { Distinct = true };
                        // Reloads the selected groups from storage by UID with an IN condition and
                        // all their fields.
                        groupQuery.Condition = new FieldCondition(CRITERIA_GROUP.siaCriteriaGroupID, new ConstantValue(critGroupIds), CompareMode.In);
                        groupQuery.Columns = ColumnSet.AllFields(true);
                        EntityList criteriaGroups = groupQuery.Execute();
                        criteriaGroups.Sort(new SortOrder(CRITERIA_GROUP.siaPriority));
                        var queue = new EntityQuery("IES.SCHET_SLUCH");
                        queue.Distinct = true;
                        queue.IsolationLevel = snapshotIsolation;
                        queue.Condition = new FieldCondition(new GEst.Expression.Path(SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet), new EntityReference(schet, null));
                        var ssl = queue.Execute().Cast<SCHET_SLUCH>().Select(a => a.GetUID()).ToList();
                        this.ProcessSchet(schet, ssl, sb, criteriaGroups, start, process, output, reCreateActParam);
                        return;
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                    finally
                    {
                        if (logEnabledSetting)
                        {
                            var path = ServerSettings.CURRENT_APP_VAR_DIR;
                            path = System.IO.Path.Combine(path, "ExpertiseLog");
                            if (!(path.IsDirectoryExists()))
                            {
                                System.IO.Directory.CreateDirectory(path);
                            }
                            System.IO.File.WriteAllText(System.IO.Path.Combine(path, $"{System.DateTime.Now:dd-MM-yyyy}.Log"), sb.ToString());
                        }
                    }
                }
            }

            // Checks a single case with the passed groups. It reuses the bill's act and the case's
            // existing act item, and returns the act.
            if (process.GetName() == "ExpertiseSluch")
            {
                SCHET_SLUCH schetSluch = process.Object() as SCHET_SLUCH;
                if (schetSluch != null)
                {
                    var sb = new System.Text.StringBuilder();
                    System.Collections.Generic.IList<CalcContext> criteriaGroupsList = process["CriteriaGroupsList"] as System.Collections.Generic.IList<CalcContext>;
                    process.SetProgressWithMessage(0, "Подготовка фильтров для проведения МЭК по случаю");
                    try
                    {
                        // Without a group list the process returns before any act is created and
                        // sets no return value. The finally still writes the still-empty builder
                        // to the daily file when logging is on.
                        if ((criteriaGroupsList) == null)
                        {
                            return;
                        }
                        // The scope supplies the cancellation token that ProcessSchetSluch checks.
                        // It is disposed when the case has been processed or when an exception
                        // leaves the block.
                        using (var cancelScope = new ProcessCancelScope(process))
                        {
                            var cts = cancelScope.Token;
                            // The parent bill is needed for the act, for the group conditions and
                            // for the date window of each criterion.
                            var schet = schetSluch.GetParentSchet();
                            SCHET_ACT schetAct = null;
                            // An act is created only when the bill has none. Its number comes from
                            // a sequence call whose key joins the bill ID and the entity name,
                            // e.g. ID 42 gives "42-IES.SCHET_ACT". Both totals start at zero.
                            if (schet.GetSchetAct() == null)
                            {
                                int num = SequenceGenerator.Next("IES.SCHET_ACT", string.Format("{0}-{1}", schet.GetID(), "IES.SCHET_ACT"));
                                schetAct = (SCHET_ACT)schet.GetDataContext().Create("IES.SCHET_ACT", true);
                                schetAct.SetSANK_TOTAL(decimal.Zero);
                                schetAct.SetSUMV_TOTAL(decimal.Zero);
                                schetAct.SetNumber(num);
                                schetAct.SetActDate(DateTime.Now);
                                schet.SetSchetAct(schetAct);
                            }
                            else
                            {
                                schetAct = schet.GetSchetAct();
                            }

                            // Header lines go into a separate builder so that the bill period line
                            // can be written to sb before them.
                            var header = new System.Text.StringBuilder();
                            var start = System.DateTime.Now;
                            header.AppendLine($"Начало проведения МЭК: {start}");
                            var critGroupIds = new Guid[criteriaGroupsList.Count];
                            for (int crtGrpIdx = 0; crtGrpIdx < critGroupIds.Length; crtGrpIdx++)
                            {
                                critGroupIds.SetValue(((CRITERIA_GROUP)criteriaGroupsList[crtGrpIdx]).GetUID(), crtGrpIdx);
                            }
                            var groupQuery = new EntityQuery("IES.CRITERIA_GROUP") { Distinct = true };
                            groupQuery.Condition = new FieldCondition(CRITERIA_GROUP.siaCriteriaGroupID, new ConstantValue(critGroupIds), CompareMode.In);
                            groupQuery.Columns = ColumnSet.AllFields(true);
                            EntityList criteriaGroups = groupQuery.Execute();
                            criteriaGroups.Sort(new SortOrder(CRITERIA_GROUP.siaPriority));
                            header.AppendLine($"Вычитка всех фильтров: {System.DateTime.Now.FormatTime(start)}");
                            // Must run before CreateCriteriaByGroup and PrepareResultSluch. It
                            // loads the bill columns that the group conditions, the received-date
                            // window and the SCHET_RESULTS lookup read.
                            this.PrepareDataForMek(criteriaGroups, schet);

                            var checks = new List<CriteriaCheck>();
                            SortedList<string, SCHET_RESULTS> results = null;
                            MTR_SCHET_IN schetIn = schet as MTR_SCHET_IN;
                            if (schetIn != null)
                            {
                                results = this.PrepareResultSluch(schetIn);
                            }
                            else if (schet is MTR_SCHET_CORRECT)
                            {
                                // For a correction bill the results come from its main bill, cast
                                // to MTR_SCHET_IN. Bills of other types leave results null.
                                results = this.PrepareResultSluch((MTR_SCHET_IN)schet.GetSchetMain());
                            }
                            sb.AppendLine(string.Concat(Convert.ToString(schet.GetDATE()), " - ", Convert.ToString(schet.GetDATE_E()), ": "));
                            sb.Append(header);
                            // Passing null as the folder list skips the collection of folder
                            // codes, so this single-case path never creates expertise folders or
                            // selections.
                            this.CreateCriteriaByGroup(criteriaGroups, schet, checks, null);

                            // Every resolver adds the case columns it needs to this one set, so
                            // the case is then read once with the union of all of them.
                            var columns = new ColumnSet();
                            bool hasChecks = false;
                            var watch = new System.Diagnostics.Stopwatch();
                            sb.AppendLine("Выполнение запросов к базе по фильтрам:");
                            // hasChecks records whether the list was non-empty; an empty list
                            // leads to ResetExpertise instead of evaluation.
                            foreach (CriteriaCheck check in checks)
                            {
                                hasChecks = true;
                                watch.Start();
                                check.Resolver.PrepareColumns(columns, schet);
                                watch.Stop();
                                CRITERIA_ITEM_LEXEM lexem = check.Criteria as CRITERIA_ITEM_LEXEM;
                                if (lexem != null && lexem.GetShowTiming().IsNull() && lexem.GetShowTiming().AsBool())
                                {
                                    sb.AppendLine(string.Format("\tКритерий \"{0}\": {1}", Convert.ToString(check.Criteria.GetName()), watch.Elapsed));
                                }
                                // One stopwatch serves all timings here, so each measurement ends
                                // with Reset before the next Start.
                                watch.Reset();
                            }
                            if (hasChecks)
                            {
                                process.SetProgressWithMessage(10, "Подготовка случаев для проведения МЭК");
                                // Fixed case fields that ProcessSchetSluch and the act logic read
                                // are added on top of the resolvers' columns. They include the act
                                // item flag, the error types of linked items and the path to the
                                // bill.
                                columns.Add(SCHET_SLUCH.siaIDCASE);
                                columns.Add(SCHET_SLUCH.siaSL_ID);
                                columns.Add(SCHET_SLUCH.siaSUMV);
                                columns.Add(SCHET_SLUCH.siaDATE_2);
                                columns.Add(SCHET_SLUCH.sichOPLATA);
                                columns.Add(SCHET_SLUCH.siaSANK_MEK);
                                columns.Add(SCHET_SLUCH.siaSUMP);
                                columns.Add(SCHET_SLUCH.siaSANK_IT);
                                columns.Add(new GEst.Expression.Path(SCHET_SLUCH.silSchetActItem, SCHET_ACT_ITEM.siaIsAddToAct));
                                columns.Add(new GEst.Expression.Path(SCHET_SLUCH.sicSchetItemLinks, SCHET_ITEM_LINK.sipExpertiseError, EXPERTISE_ERROR.sichErrorType));
                                columns.Add(new GEst.Expression.Path(SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet));
                                schetSluch.SetColumns(columns);
                                watch.Start();
                                schetSluch.Load(false);
                                watch.Stop();
                                sb.AppendLine(string.Format("Вычитка данных для экспертизы из счета: {0}     (1 случаев)", watch.Elapsed));
                                watch.Reset();
                                process.SetProgressWithMessage(20, "Подготовка завершена.");
                                var processQueue = new ConcurrentQueue<RaldaVia.Common.Process>();
                                var totalWatch = new System.Diagnostics.Stopwatch();
                                totalWatch.Start();
                                // Progress is tracked for a total of one case; ProcessSchetSluch
                                // increments it once, at its end.
                                var progressTracker = new ProgressTracker(process, 1);
                                // Evaluation time per criterion UID, summed by ProcessSchetSluch.
                                var timings = new ConcurrentDictionary<Guid, TimeSpan>();
                                // Used as a concurrent set: the keys are the deny reasons, and
                                // each value is stored as false.
                                var denyReasons = new ConcurrentDictionary<F014_DENY_REASON, bool>();
                                bool isCompanyFlag = ((CacheBase<string, COMPANY_SETTINGS>)CompanySettingsHolder.CurrentHolder).GetValues()[0].GetIsCompanyFlag().AsBool();
                                var errors = new ConcurrentQueue<string>();
                                string critName = string.Empty;
                                // An exception from the case check is collected rather than thrown
                                // at once. The resolvers are then still released below before it
                                // is rethrown as a combined message.
                                try
                                {
                                    // reCreateAct is false and no parent name is passed, so an
                                    // existing act item is reused and no REMEK items are made.
                                    this.ProcessSchetSluch(process, schetSluch, schet, checks, critName, processQueue, timings, results, isCompanyFlag, denyReasons, progressTracker, schetAct, cts, false, null);
                                }
                                catch (Exception ex)
                                {
                                    errors.Enqueue(string.Format("Критерия: {0}, Ошибка: {1}", critName, ex));
                                }
                                totalWatch.Stop();
                                sb.AppendLine("Выполнение фильтров в памяти:");
                                // A criterion that was never evaluated has no entry in timings,
                                // e.g. a Kind 5 check skipped for a case already added to the act.
                                foreach (CriteriaCheck check in checks)
                                {
                                    sb.Append(string.Concat("\tКритерий \"", Convert.ToString(check.Criteria.GetName()), "\": "));
                                    TimeSpan elapsed;
                                    if (timings.TryGetValue(check.Criteria.GetUID(), out elapsed))
                                    {
                                        sb.AppendLine(string.Format("{0}", elapsed));
                                    }
                                    // Each resolver is released after its timing is logged, once
                                    // evaluation has finished.
                                    check.Resolver.Release();
                                }
                                if (errors.Count > 0)
                                {
                                    var errorText = new System.Text.StringBuilder();
                                    foreach (string error in errors)
                                    {
                                        errorText.AppendLine(error);
                                        errorText.AppendLine("========>");
                                    }
                                    // Errors are joined with a separator line and thrown as one
                                    // exception before anything is saved, so a failed check saves
                                    // nothing from processQueue.
                                    throw new Exception(errorText.ToString());
                                }
                                process.SetProgressWithMessage(100, "Экспертиза проведена. Сохранение результатов");
                                watch.Start();
                                // The bill's update process runs first. RunAll then gets every
                                // save queued by ProcessSchetSluch, in the order the saves were
                                // enqueued.
                                ProcessRunner.Run(ProcessFactory.CreateUpdateProcess(schet));
                                ProcessRunner.RunAll(processQueue.ToList(), false, null);
                                watch.Stop();
                                sb.AppendLine(string.Format("Сохранение результатов: {0}", watch.Elapsed));
                                watch.Reset();
                            }
                            else
                            {
                                // With no applicable checks the bill's expertise is reset instead,
                                // and the totals below are still recalculated.
                                schet.ResetExpertise();
                            }
                            // Act and bill totals are recalculated in the database after saving,
                            // so they include the new act items and errors.
                            ExpertiseDb.RecalcAct(schet.GetUID(), schet.GetSchetAct().GetUID());
                            watch.Start();
                            ExpertiseDb.RecalcSchet(schet.GetUID());
                            watch.Stop();
                            sb.AppendLine(string.Format("Перерасчет счета: {0}", watch.Elapsed));
                            watch.Reset();
                            // The same builder goes to the general log here and, in the finally
                            // block, to the daily file.
                            LogWriter.Write(sb.AppendLine(string.Format("Проведение МЭК завершено: {0}  ({1})", DateTime.Now, DateTime.Now.FormatTime(start))));
                            // The act is returned as the process result, whether it was created
                            // here or already existed.
                            output.ReturnValue(process, schetAct.ToObject(null));
                        }
                        return;
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                    finally
                    {
                        if (logEnabledSetting)
                        {
                            var path = ServerSettings.CURRENT_APP_VAR_DIR;
                            path = System.IO.Path.Combine(path, "ExpertiseLog");
                            if (!(path.IsDirectoryExists()))
                            {
                                System.IO.Directory.CreateDirectory(path);
                            }
                            System.IO.File.WriteAllText(System.IO.Path.Combine(path, $"{System.DateTime.Now:dd-MM-yyyy}.Log"), sb.ToString());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Indexes the bill's SCHET_RESULTS by the main case's IDCASE and SL_ID. For example,
        /// IDCASE 15 and SL_ID 2 give the key "15_2", which GetSchetResults rebuilds from a case to
        /// find its record. Two records with the same key make SortedList.Add throw
        /// ArgumentException, so keys must be unique within the bill. The collections read here
        /// must first be loaded by PrepareDataForMek.
        /// </summary>
        private System.Collections.Generic.SortedList<string, SCHET_RESULTS> PrepareResultSluch(MTR_SCHET_IN schetIn)
        {
            // The capacity is set to the record count so the list does not grow while records are
            // added.
            System.Collections.Generic.SortedList<string, SCHET_RESULTS> retVal = new System.Collections.Generic.SortedList<string, SCHET_RESULTS>(schetIn.GetSchetResultss().Count);
            foreach (SCHET_RESULTS item in schetIn.GetSchetResultss())
            {
                retVal.Add(string.Concat(Convert.ToString(item.GetSchetSluchMain().GetSchetSluchAccomplished().GetIDCASE()), "_", Convert.ToString(item.GetSchetSluchMain().GetSL_ID())), item);
            }
            return retVal;
        }

        /// <summary>
        /// Builds one page of the bill's cases. Rows are ordered by SchetSluchID so that
        /// consecutive offsets give distinct pages, e.g. offset 300 with MaxRecords 300 returns the
        /// 301st to 600th case. Cancellation is checked when the query is built, not when it runs.
        /// </summary>
        private EntityQuery GetNextQueryforSCHETSLUCH(ColumnSet columns, SCHET schet, int maxRecords, int offset, System.Threading.CancellationToken cts)
        {
            cts.ThrowIfCancellationRequested();
            var queue = new EntityQuery("IES.SCHET_SLUCH");
            queue.Columns = columns;
            queue.Condition = new FieldCondition(new GEst.Expression.Path(SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet), new ConstantValue(schet.GetKey()));
            queue.SortOrder = new SortOrder(new GEst.Expression.Path(SCHET_SLUCH.siaSchetSluchID));
            queue.Distinct = true;
            queue.IsolationLevel = snapshotIsolation;
            queue.Offset = offset;
            queue.MaxRecords = maxRecords;
            return queue;
        }

        /// <summary>
        /// Runs one page query and writes each loaded case into the channel. Cancellation is
        /// checked before the query and before every write. WriteAsync waits while the bounded
        /// channel is full, so the returned time covers the query plus any such waits.
        /// </summary>
        private async System.Threading.Tasks.Task<System.TimeSpan> LogicPerformDataAsync(ColumnSet columns, EntityQuery query, System.Threading.Channels.Channel<SCHET_SLUCH> queue, System.Threading.CancellationToken cancellationToken)
        {
            var wtch = System.Diagnostics.Stopwatch.StartNew();
            cancellationToken.ThrowIfCancellationRequested();
            EntityList sluchs = query.Execute(true);
            foreach (SCHET_SLUCH item in sluchs)
            {
                cancellationToken.ThrowIfCancellationRequested();
                await (queue.Writer.WriteAsync(item, cancellationToken));
            }
            wtch.Stop();
            return wtch.Elapsed;
        }

        /// <summary>
        /// Orders checks by Kind, with Kind 5 treated as 99, so type 5 checks come after every kind
        /// below 99, and two Kind 5 checks compare equal. For example, Kinds 5, 1, 6, 2 sort to 1,
        /// 2, 6, 5.
        /// </summary>
        private static int CompareChecks(CriteriaCheck a, CriteriaCheck c)
        {
            if (a.Kind == 5)
            {
                if (c.Kind == 5)
                {
                    return 0;
                }
                else return 99.CompareTo(c.Kind);
            }
            else
            {
                if (c.Kind == 5)
                {
                    return a.Kind.CompareTo(99);
                }
                else
                {
                    return a.Kind.CompareTo(c.Kind);
                }
            }
        }

        /// <summary>
        /// Finds the SCHET_RESULTS record for a case by the same IDCASE_SL_ID key that
        /// PrepareResultSluch builds. A missing key throws with the dictionary size and the key,
        /// e.g. "(0). IDCASE-SL_ID:15_2" when the dictionary is empty.
        /// </summary>
        private SCHET_RESULTS GetSchetResults(SCHET_SLUCH schetSluch, System.Collections.Generic.SortedList<string, SCHET_RESULTS> results)
        {
            SCHET_RESULTS ret;
            string value = string.Concat(Convert.ToString(schetSluch.GetSchetSluchAccomplished().GetIDCASE()), "_", Convert.ToString(schetSluch.GetSL_ID()));
            if (!results.TryGetValue(value, out ret))
            {
                throw new Exception($"Не найдена соответствующая запись SCHET_RESULTS ({results.Count}). IDCASE-SL_ID:{value}");
            }
            return ret;
        }

        private string CombineVarPath(string name)
        {
            return System.IO.Path.Combine(ServerSettings.CURRENT_APP_VAR_DIR, name);
        }

        /// <summary>
        /// Loads the bill with every column needed before checks are built. These are the columns
        /// used by each group's entity condition, the act number, the received date, NSCHET and
        /// CODE. For MTR_SCHET_IN and MTR_SCHET_CORRECT bills they also include the SCHET_RESULTS
        /// records with their main case's SL_ID and IDCASE; correction bills reach those records
        /// through their main bill. The bill's column set is replaced, and the bill is then loaded
        /// with snapshot isolation.
        /// </summary>
        private void PrepareDataForMek(EntityList criteriaGroups, SCHET schet)
        {
            var columns = new ColumnSet();
            foreach (CRITERIA_GROUP criteriaGroup in criteriaGroups)
            {
                // A failure while collecting a group's columns is logged with the group name and
                // rethrown, which stops the whole expertise.
                try
                {
                    if (criteriaGroup.GetEntityCondition() != null)
                    {
                        criteriaGroup.GetEntityCondition().CollectColumns(columns);
                    }
                }
                catch (Exception ex)
                {
                    LogManager.Write(string.Format(string.Concat("Ошибка вычитки всех фильтров ", Convert.ToString(criteriaGroup.GetName())), Array.Empty<object>()), "Проведение МЭК", LogLevel.Error);
                    throw ex;
                }
            }
            columns.Add(new GEst.Expression.Path(SCHET.silSchetAct, SCHET_ACT.siaNumber));
            columns.Add(new GEst.Expression.Path(SCHET.siaReceivedDate));
            columns.Add(new GEst.Expression.Path(SCHET.siaNSCHET));
            columns.Add(new GEst.Expression.Path(SCHET.siaCODE));
            // Only these two bill types get the results columns, matching the two types for which
            // PrepareResultSluch is called.
            if (schet is MTR_SCHET_IN || schet is MTR_SCHET_CORRECT)
            {
                if (schet is MTR_SCHET_IN)
                {
                    columns.Add(new GEst.Expression.Path(new EntityPathSegment("IES.MTR_SCHET_IN"), MTR_SCHET_IN.sicSchetResultss, FieldReference.All));
                    columns.Add(new GEst.Expression.Path(new EntityPathSegment("IES.MTR_SCHET_IN"), MTR_SCHET_IN.sicSchetResultss, SCHET_RESULTS.sipSchetSluchMain, SCHET_SLUCH.siaSL_ID));
                    columns.Add(new GEst.Expression.Path(new EntityPathSegment("IES.MTR_SCHET_IN"), MTR_SCHET_IN.sicSchetResultss, SCHET_RESULTS.sipSchetSluchMain, SCHET_SLUCH.siaIDCASE));
                }
                else
                {
                    columns.Add(new GEst.Expression.Path(SCHET.sipSchetMain, new EntityPathSegment("IES.MTR_SCHET_IN"), MTR_SCHET_IN.sicSchetResultss, FieldReference.All));
                    columns.Add(new GEst.Expression.Path(SCHET.sipSchetMain, new EntityPathSegment("IES.MTR_SCHET_IN"), MTR_SCHET_IN.sicSchetResultss, SCHET_RESULTS.sipSchetSluchMain, SCHET_SLUCH.siaSL_ID));
                    columns.Add(new GEst.Expression.Path(SCHET.sipSchetMain, new EntityPathSegment("IES.MTR_SCHET_IN"), MTR_SCHET_IN.sicSchetResultss, SCHET_RESULTS.sipSchetSluchMain, SCHET_SLUCH.siaIDCASE));
                }
            }
            schet.SetColumns(columns);
            schet.Load(true, true, snapshotIsolation);
        }

        /// <summary>
        /// Проводит МЭК по счёту: готовит фильтры, вычитывает случаи пакетами и проверяет их в несколько потоков.
        /// </summary>
        /// <param name="schet">Обрабатываемый счёт</param>
        private void ProcessSchet(SCHET schet, System.Collections.Generic.List<System.Guid> sluch, System.Text.StringBuilder sb,
            EntityList groups, System.DateTime start, RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput output, string reCreateActParam)
        {
            // Holds the page size once the configuration below has been read.
            int expertiseCount = 0;
            // With no cases nothing is done: no act is created and no return value is set.
            if (sluch.Count == 0) return;
            using (var cancelScope = new ProcessCancelScope(process))
            {
                var cancelToken = cancelScope.Token;
                sb.AppendLine($"Начало проведения МЭК: {start}");
                sb.AppendLine($"Вычитка всех фильтров: {System.DateTime.Now.FormatTime(start)}");

                // The value ReestrReMek turns on REMEK items in ProcessSchetSluch, and the
                // repeat-expertise folder and request step at the end.
                var parentProcessName = (string)process["ParentProcessName"];
                this.PrepareDataForMek(groups, schet);
                cancelToken.ThrowIfCancellationRequested();

                // Inserted at position zero because the two header lines are already in the
                // builder.
                sb.Insert(0, string.Concat(Convert.ToString(schet.GetDATE()), " - ", Convert.ToString(schet.GetDATE_E()), ": \r\n"));
                // Filled by CreateCriteriaByGroup with the distinct IDSS codes of type 5 groups. A
                // non-empty list triggers the folder check and the selection procedure further
                // down.
                System.Collections.Generic.List<string> expertiseTypes = new System.Collections.Generic.List<string>();
                var criteriaChecks = new System.Collections.Generic.List<CriteriaCheck>();
                // Holds the SCHET_RESULTS dictionary from PrepareResultSluch, keyed by
                // IDCASE_SL_ID. It is null for bills that are neither MTR_SCHET_IN nor
                // MTR_SCHET_CORRECT.
                SortedList<string, SCHET_RESULTS> criteriaGroups = null;

                MTR_SCHET_IN schetIn = schet as MTR_SCHET_IN;
                if (schetIn != null)
                {
                    criteriaGroups = this.PrepareResultSluch(schetIn);
                }
                else if (schet is MTR_SCHET_CORRECT)
                {
                    criteriaGroups = this.PrepareResultSluch((MTR_SCHET_IN)schet.GetSchetMain());
                }

                this.CreateCriteriaByGroup(groups, schet, criteriaChecks, expertiseTypes);

                // Cancellation is checked between the preparation phases, so a cancelled process
                // stops before the act is created or replaced.
                cancelToken.ThrowIfCancellationRequested();

                int parallelDegree = 0;
                // Missing or unparsable values leave 0, which the defaults below replace.
                int.TryParse(ServerConfig.Current.GetValue("SLUCH_EXPERTISE_COUNT"), out expertiseCount);
                int.TryParse(ServerConfig.Current.GetValue("EXPERTISE_TASKS_COUNT"), out parallelDegree);

                // Page sizes below 25 fall back to 300: a missing value (0) or "10" gives 300,
                // while "500" stays 500. A task count below 1 falls back to 8.
                expertiseCount = expertiseCount < 25 ? 300 : expertiseCount;
                parallelDegree = parallelDegree < 1 ? 8 : parallelDegree;

                IXRARIX.Entities.Utils.SplitList<Guid>(sluch, expertiseCount);

                // The sequence is used only when the bill has no act. Otherwise the existing act's
                // number is read, so an act recreated below keeps the old act's number.
                int actID = schet.GetSchetAct() == null
                    ? SequenceGenerator.Next("IES.SCHET_ACT", string.Format("{0}-{1}", schet.GetID(), "IES.SCHET_ACT"))
                    : schet.GetSchetAct().GetNumber().AsInt();

                SCHET_ACT schetAct = null;
                // True only for "true" in any letter case. It forces a new act here and new act
                // items in ProcessSchetSluch.
                bool isRemekRun = reCreateActParam != null && string.Equals(reCreateActParam, "true", StringComparison.InvariantCultureIgnoreCase);
                // A new act replaces the bill's act reference when acts are recreated or when no
                // act exists. The previous act entity is not otherwise changed here.
                if (isRemekRun || schet.GetSchetAct() == null)
                {
                    schetAct = (SCHET_ACT)schet.GetDataContext().Create("IES.SCHET_ACT", true);
                    schetAct.SetSANK_TOTAL(0m);
                    schetAct.SetSUMV_TOTAL(0m);
                    schetAct.SetNumber(actID);
                    schetAct.SetActDate(DateTime.Now);
                    schet.SetSchetAct(schetAct);
                }
                else
                {
                    schetAct = schet.GetSchetAct();
                }

                var sluchQuery = new ColumnSet();
                var wtch = new System.Diagnostics.Stopwatch();
                sb.AppendLine("Выполнение запросов к базе по фильтрам:");
                MEDICAL_REQUEST medicalRequest;
                // Each resolver adds the case columns it needs to sluchQuery. Its preparation time
                // is logged when the criterion is not a lexem criterion, or when its lexem has
                // ShowTiming set.
                foreach (CriteriaCheck item in criteriaChecks)
                {
                    CRITERIA_ITEM_LEXEM lexem = item.Criteria as CRITERIA_ITEM_LEXEM;
                    bool skipCriteria = false;
                    if (lexem == null || !lexem.GetShowTiming().IsNull() && lexem.GetShowTiming().AsBool())
                    {
                        skipCriteria = true;
                    }
                    wtch.Start();
                    item.Resolver.PrepareColumns(sluchQuery, schet);
                    wtch.Stop();
                    if (skipCriteria)
                    {
                        sb.AppendLine(string.Format("\tКритерий \"{0}\": {1}", Convert.ToString(item.Criteria.GetName()), wtch.Elapsed));
                    }
                    wtch.Reset();
                }
                process.SetProgressWithMessage(10, "Подготовка случаев для проведения МЭК");
                var denyReasons = new ConcurrentDictionary<F014_DENY_REASON, bool>();
                // With no checks the parallel stage is skipped and the bill's expertise is reset
                // instead.
                if (criteriaChecks.Count > 0)
                {
                    // The same fixed case fields as in the single-case path are added, because
                    // ProcessSchetSluch reads them from every case.
                    sluchQuery.Add(SCHET_SLUCH.siaIDCASE);
                    sluchQuery.Add(SCHET_SLUCH.siaSL_ID);
                    sluchQuery.Add(SCHET_SLUCH.siaSUMV);
                    sluchQuery.Add(SCHET_SLUCH.siaDATE_2);
                    sluchQuery.Add(SCHET_SLUCH.sichOPLATA);
                    sluchQuery.Add(SCHET_SLUCH.siaSANK_MEK);
                    sluchQuery.Add(SCHET_SLUCH.siaSUMP);
                    sluchQuery.Add(SCHET_SLUCH.siaSANK_IT);
                    sluchQuery.Add(new GEst.Expression.Path(SCHET_SLUCH.silSchetActItem, SCHET_ACT_ITEM.siaIsAddToAct));
                    sluchQuery.Add(new GEst.Expression.Path(SCHET_SLUCH.sicSchetItemLinks, SCHET_ITEM_LINK.sipExpertiseError, EXPERTISE_ERROR.sichErrorType));
                    sluchQuery.Add(new GEst.Expression.Path(SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet));
                    var processQueue = new ConcurrentQueue<RaldaVia.Common.Process>();
                    var queryQueue = new ConcurrentQueue<EntityQuery>();
                    var errorQueue = new ConcurrentQueue<string>();
                    // Evaluation time per criterion UID, summed over all cases by the parallel
                    // workers.
                    var queryTimingsByGuid = new ConcurrentDictionary<Guid, TimeSpan>();
                    // Read time per page; each page is stored under a new random key.
                    var queryTimings = new ConcurrentDictionary<Guid, TimeSpan>();
                    // Only the first company settings entry supplies the company flag, which
                    // switches on the SCHET_RESULTS main-case handling for MTR_SCHET bills.
                    COMPANY_SETTINGS companySettings = ((CacheBase<string, COMPANY_SETTINGS>)CompanySettingsHolder.CurrentHolder).GetValues()[0];
                    bool isCompanyFlag = companySettings.GetIsCompanyFlag().AsBool();
                    var progressTracker = new ProgressTracker(process, sluch.Count);
                    // Bounded to the case count. As long as the pages return no more than
                    // sluch.Count cases in total, writers never wait for room while the readers
                    // below consume.
                    Channel<SCHET_SLUCH> sluchChannel = Channel.CreateBounded<SCHET_SLUCH>(sluch.Count);
                    int offset = 0;
                    // Queues one page query per batch. For example, 650 cases with a page size of
                    // 300 give offsets 0, 300 and 600, which is three queries.
                    while (offset < sluch.Count)
                    {
                        queryQueue.Enqueue(this.GetNextQueryforSCHETSLUCH(sluchQuery, schet, expertiseCount, offset, cancelToken));
                        offset += expertiseCount;
                    }

                    // Reads one page into the channel and records its time. An error is queued
                    // unless cancellation caused it, and state.Stop prevents further page
                    // iterations from starting.
                    Action<EntityQuery, ParallelLoopState> processQuery = async (query, state) =>
                    {
                        try
                        {
                            TimeSpan elapsed = await this.LogicPerformDataAsync(new ColumnSet(sluchQuery), query, sluchChannel, cancelToken);
                            queryTimings.AddOrUpdate(Guid.NewGuid(), elapsed, (key, existing) => existing + elapsed);
                        }
                        catch (Exception ex)
                        {
                            if (!cancelToken.IsCancellationRequested)
                            {
                                errorQueue.Enqueue(string.Format("Вычитка данных по случаям, Ошибка: {0}", ex));
                            }
                            state.Stop();
                        }
                    };
                    // Runs the page reads on up to parallelDegree threads. The channel writer is
                    // completed in finally, so readers see the end of the data even when a page
                    // fails.
                    Action runParallelQueries = () =>
                    {
                        try
                        {
                            var queryOptions = new ParallelOptions();
                            queryOptions.CancellationToken = cancelToken;
                            queryOptions.TaskScheduler = null;
                            queryOptions.MaxDegreeOfParallelism = parallelDegree;
                            Parallel.ForEach(queryQueue, queryOptions, processQuery);
                        }
                        finally
                        {
                            sluchChannel.Writer.Complete(null);
                        }
                    };
                    // Started without awaiting, so the case checks below run while pages are still
                    // being loaded.
                    Task.Run(runParallelQueries, cancelToken);

                    var options = new ParallelOptions();
                    options.CancellationToken = cancelToken;
                    options.TaskScheduler = null;
                    options.MaxDegreeOfParallelism = parallelDegree;
                    // Runs sluch.Count iterations on up to parallelDegree threads. Each iteration
                    // takes one case from the channel and checks it with ProcessSchetSluch. Every
                    // error not caused by cancellation is queued and stops new iterations from
                    // starting.
                    Parallel.For(0, sluch.Count, options, (index, state) =>
                    {
                        string critName = string.Empty;
                        try
                        {
                            cancelToken.ThrowIfCancellationRequested();
                            // Blocks the worker thread until a case is available. If the channel
                            // is completed with no item left, the read throws, and that error is
                            // collected like any other.
                            SCHET_SLUCH schetSluch = sluchChannel.Reader.ReadAsync(cancelToken).AsTask().Result;
                            this.ProcessSchetSluch(process, schetSluch, schet, criteriaChecks, critName, processQueue, queryTimingsByGuid, criteriaGroups, isCompanyFlag, denyReasons, progressTracker, schetAct, cancelToken, isRemekRun, parentProcessName);
                        }
                        catch (Exception ex)
                        {
                            if (!cancelToken.IsCancellationRequested)
                            {
                                errorQueue.Enqueue(string.Format("Критерия: {0}, Ошибка: {1}", critName, ex));
                            }
                            state.Stop();
                        }
                    });
                    foreach (KeyValuePair<Guid, TimeSpan> timing in queryTimings)
                    {
                        sb.AppendLine(string.Format("Время выполнения запроса {0} к БД: \"{1}\"", timing.Key, timing));
                    }
                    sb.AppendLine("Выполнение фильтров в памяти:");
                    // Logs each criterion's summed in-memory time, then releases its resolver.
                    foreach (CriteriaCheck item in criteriaChecks)
                    {
                        cancelToken.ThrowIfCancellationRequested();
                        sb.Append(string.Concat("\tКритерий \"", Convert.ToString(item.Criteria.GetName()), "\": "));
                        TimeSpan elapsed;
                        if (queryTimingsByGuid.TryGetValue(item.Criteria.GetUID(), out elapsed))
                        {
                            sb.AppendLine(string.Format("{0}", elapsed));
                        }
                        item.Resolver.Release();
                    }
                    // All collected errors are combined into one exception before anything is
                    // saved, so a failed run leaves processQueue unsaved.
                    if (errorQueue.Count > 0)
                    {
                        var errorText = new System.Text.StringBuilder();
                        foreach (string error in errorQueue)
                        {
                            errorText.AppendLine(error);
                            errorText.AppendLine("========>");
                        }
                        throw new Exception(errorText.ToString());
                    }
                    process.SetProgressWithMessage(85, "Экспертиза проведена. Сохранение результатов");
                    wtch.Start();
                    cancelToken.ThrowIfCancellationRequested();
                    // The bill update runs before the queued act items, errors and case saves.
                    ProcessRunner.Run(ProcessFactory.CreateUpdateProcess(schet));
                    ProcessRunner.RunAll(processQueue.ToList(), false, null);
                    wtch.Stop();
                    sb.AppendLine(string.Format("Сохранение результатов: {0}", wtch.Elapsed));
                    wtch.Reset();
                }
                else
                {
                    cancelToken.ThrowIfCancellationRequested();
                    schet.ResetExpertise();
                }
                wtch.Start();
                // Penalties are computed only when ProcessSchetSluch recorded at least one deny
                // reason for a type 6 match. The timing line is logged in either case.
                if (denyReasons.Count > 0)
                {
                    process.SetProgressWithMessage(85, "Расчёт штрафов");
                    var actColumns = new ColumnSet();
                    // AddBranch returns the column set under the act items' accomplished cases.
                    // The deny and sum lexems add their columns there, so they can be evaluated on
                    // those cases.
                    ColumnSet accomplishedColumns = actColumns.AddBranch(new GEst.Expression.Path(SCHET.silSchetAct, SCHET_ACT.sicSchetActItems, SCHET_ACT_ITEM.sipSchetSluchAccomplished));
                    foreach (F014_DENY_REASON denyReason in denyReasons.Keys)
                    {
                        foreach (F014_DENY_TYPE denyType in denyReason.GetDenyTypes())
                        {
                            denyType.GetDenyLexem().GetExpression().CollectColumns(accomplishedColumns);
                            denyType.GetCalcSumLexem().GetExpression().CollectColumns(accomplishedColumns);
                        }
                    }
                    // The bill's column set is rebuilt with the act item, error and deny type
                    // fields that the loop below reads, and the bill is then reloaded.
                    schet.SetColumns(new ColumnSet());
                    schet.GetColumns().Add(new GEst.Expression.Path(SCHET.silSchetAct, SCHET_ACT.sicSchetActItems, SCHET_ACT_ITEM.siaIsAddToAct));
                    schet.GetColumns().Add(new GEst.Expression.Path(SCHET.silSchetAct, SCHET_ACT.sicSchetActItems, SCHET_ACT_ITEM.sichExpertiseType));
                    schet.GetColumns().Add(new GEst.Expression.Path(SCHET.silSchetAct, SCHET_ACT.sicSchetActItems, SCHET_ACT_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaDATE_Z_2));
                    schet.GetColumns().Add(new GEst.Expression.Path(SCHET.silSchetAct, SCHET_ACT.sicSchetActItems, SCHET_ACT_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaSUMV));
                    schet.GetColumns().Add(new GEst.Expression.Path(SCHET.silSchetAct, SCHET_ACT.sicSchetActItems, SCHET_ACT_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.siaTARIF));
                    schet.GetColumns().Add(new GEst.Expression.Path(SCHET.silSchetAct, SCHET_ACT.sicSchetActItems, SCHET_ACT_ITEM.sicActItemErrors, ACT_ITEM_ERROR.sipExpertiseError, EXPERTISE_ERROR.sipF014DenyReason, F014_DENY_REASON.siaK_NO));
                    schet.GetColumns().Add(new GEst.Expression.Path(SCHET.silSchetAct, SCHET_ACT.sicSchetActItems, SCHET_ACT_ITEM.sicActItemErrors, ACT_ITEM_ERROR.sipExpertiseError, EXPERTISE_ERROR.sipF014DenyReason, F014_DENY_REASON.siaK_SH));
                    schet.GetColumns().Add(new GEst.Expression.Path(SCHET.silSchetAct, SCHET_ACT.sicSchetActItems, SCHET_ACT_ITEM.sicActItemErrors, ACT_ITEM_ERROR.sipExpertiseError, EXPERTISE_ERROR.sipF014DenyReason, F014_DENY_REASON.sicDenyTypes, F014_DENY_TYPE.siaDateBegin));
                    schet.GetColumns().Add(new GEst.Expression.Path(SCHET.silSchetAct, SCHET_ACT.sicSchetActItems, SCHET_ACT_ITEM.sicActItemErrors, ACT_ITEM_ERROR.sipExpertiseError, EXPERTISE_ERROR.sipF014DenyReason, F014_DENY_REASON.sicDenyTypes, F014_DENY_TYPE.sichDenyForm));
                    schet.GetColumns().Add(new GEst.Expression.Path(SCHET.silSchetAct, SCHET_ACT.sicSchetActItems, SCHET_ACT_ITEM.sicActItemErrors, ACT_ITEM_ERROR.sipExpertiseError, EXPERTISE_ERROR.sipF014DenyReason, F014_DENY_REASON.sicDenyTypes, F014_DENY_TYPE.sipDenyLexem, F014_DENY_LEXEM.siaCondition));
                    schet.GetColumns().Add(new GEst.Expression.Path(SCHET.silSchetAct, SCHET_ACT.sicSchetActItems, SCHET_ACT_ITEM.sicActItemErrors, ACT_ITEM_ERROR.sipExpertiseError, EXPERTISE_ERROR.sipF014DenyReason, F014_DENY_REASON.sicDenyTypes, F014_DENY_TYPE.sipCalcSumLexem, F014_DENY_LEXEM.siaCondition));
                    schet.GetColumns().AddRange(actColumns);
                    schet.Load(true, true, snapshotIsolation);
                    var penaltyProcess = new RaldaVia.Common.Process("BLANK_PROCESS");
                    // Only act items whose combined expertise type equals 6 get penalties. For
                    // each item the first deny type that passes all the conditions is applied and
                    // both loops end, so an item is charged at most once.
                    foreach (SCHET_ACT_ITEM actItem in schet.GetSchetAct().GetSchetActItems())
                    {
                        if (!actItem.GetExpertiseType().IsNull() && actItem.GetExpertiseType().AsInt() == 6)
                        {
                            bool applied = false;
                            foreach (ACT_ITEM_ERROR itemError in actItem.GetActItemErrors())
                            {
                                F014_DENY_REASON denyReason = itemError.GetExpertiseError().GetF014DenyReason();
                                if (denyReason != null)
                                {
                                    foreach (F014_DENY_TYPE denyType in denyReason.GetDenyTypes())
                                    {
                                        SCHET_SLUCH_ACCOMPLISHED accomplished = actItem.GetSchetSluchAccomplished();
                                        // A deny type applies when its reason has a sanction
                                        // coefficient, it began on or before the case end date
                                        // DATE_Z_2, its deny lexem has an expression that
                                        // evaluates to true on the accomplished case, and its form
                                        // equals 4.
                                        if (!denyReason.GetSankCoef().IsNull()
                                            && denyType.GetDateBegin().AsDate() <= accomplished.GetDATE_Z_2().AsDate()
                                            && denyType.GetDenyLexem().GetExpression() != null
                                            && (bool)denyType.GetDenyLexem().GetExpression().Evaluate(accomplished, null)
                                            && denyType.GetDenyForm().AsInt() == 4)
                                        {
                                            // Worked example: a calculated sanction of 1000 with a
                                            // coefficient of 0.3 gives SANK 300. A TARIF of 2000
                                            // with a fine coefficient of 0.5 gives PENALTY 1000. A
                                            // fine is set only when the coefficient is above zero.
                                            decimal sank = PenaltyCalculator.Calculate(accomplished, denyType, accomplished.GetDATE_Z_2().AsDate());
                                            sank = sank * denyReason.GetSankCoef().AsDecimal();
                                            actItem.SetSANK(sank);
                                            if (!denyReason.GetFineCoef().IsNull() && denyReason.GetFineCoef().AsDecimal() > 0.00m)
                                            {
                                                decimal fine = accomplished.GetTARIF().AsDecimal() * denyReason.GetFineCoef().AsDecimal();
                                                actItem.SetPENALTY(fine);
                                            }
                                            // Saves are collected under one blank process and run
                                            // together once all items have been checked.
                                            penaltyProcess.AddItem(ProcessFactory.CreateSaveProcess(actItem));
                                            applied = true;
                                            break;
                                        }
                                    }
                                    if (applied)
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    process.SetProgressWithMessage(90, "Расчёт штрафов завершён. Сохранение результатов");
                    ProcessRunner.Run(penaltyProcess);
                }
                wtch.Stop();
                sb.AppendLine(string.Format("Расчёт штрафов: {0}", wtch.Elapsed));
                wtch.Reset();
                // The folder codes come from type 5 groups. Each code without a matching active
                // folder gets a new folder, and then the stored procedure builds selections for
                // the bill.
                if (expertiseTypes.Count > 0)
                {
                    process.SetProgressWithMessage(90, "Проверка папок медэкспертизы");
                    var folderProcess = new RaldaVia.Common.Process("BLANK_PROCESS");
                    var folderQuery = new EntityQuery("IES.MEDICAL_EXPERTISE_FOLDER") { NoTracking = true };
                    folderQuery.Columns = new ColumnSet(FieldReference.All);
                    folderQuery.Condition = new FieldCondition(MEDICAL_EXPERTISE_FOLDER.siaIsActive, new ConstantValue(true));
                    EntityList folders = folderQuery.Execute();
                    foreach (string folderCode in expertiseTypes)
                    {
                        bool exists = false;
                        foreach (MEDICAL_EXPERTISE_FOLDER folder in folders)
                        {
                            // A code counts as present when it occurs anywhere in an active
                            // folder's name, so code 3 is satisfied by a folder whose name
                            // contains 13.
                            if (Convert.ToString(folder.GetName()).Contains(folderCode))
                            {
                                exists = true;
                                break;
                            }
                        }
                        if (!exists)
                        {
                            // The new folder is named after the code and gets a serialized
                            // condition on SchetType. It is saved with the other new folders in
                            // one run.
                            var folder = (MEDICAL_EXPERTISE_FOLDER)"IES.MEDICAL_EXPERTISE_FOLDER".Create(true);
                            folder.SetFolderType(9);
                            folder.SetName(string.Concat("Отбор по виду экспертизы (", folderCode, ")"));
                            folder.SetIsSystem(false);
                            folder.SetSortOrder(0);
                            folder.SetIsShared(false);
                            folder.SetCode(folderCode);
                            folder.SetKind("Hospital");
                            var condition = new FieldCondition();
                            condition.Mode = CompareMode.Equal;
                            condition.Field = new GEst.Expression.Path(new NamedField("SchetType"));
                            condition.Value = new EnumConstant(554, "IES.SCHET", "SchetType");
                            folder.SetCondition(condition.Serialize());
                            folderProcess.AddItem(folder.GET_A_OBJECT());
                        }
                    }
                    process.SetProgressWithMessage(91, "Проверка папок медэкспертизы. Создание недостающих");
                    ProcessRunner.Run(folderProcess);
                    wtch.Stop();
                    sb.AppendLine(string.Format("Проверка папок медэкспертизы: {0}", wtch.Elapsed));
                    wtch.Reset();
                    wtch.Start();
                    process.SetProgressWithMessage(91, "Создаём отборы по отобранным случаям");
                    var parameters = new Hashtable();
                    parameters.Add("SchetID", schet.GetUID());
                    // The procedure receives only the bill UID as its parameter.
                    StoredProcedures.Execute("sp_GenerateMedicalExpertiseByMEK", parameters);
                    process.SetProgressWithMessage(98, "Создание отборов завершено");
                    wtch.Stop();
                    sb.AppendLine(string.Format("Создание отборов счета: {0}", wtch.Elapsed));
                    wtch.Reset();
                }
                // Reset so that the act is returned unless the REMEK branch loads a request.
                medicalRequest = null;
                // For repeat-expertise runs a single folder with a fixed name is ensured. A stored
                // procedure then creates selections and requests from the REMEK items and may
                // return a request id.
                if (parentProcessName == "ReestrReMek")
                {
                    process.SetProgressWithMessage(90, "Проверка папок медэкспертизы");
                    var folderProcess = new RaldaVia.Common.Process("BLANK_PROCESS");
                    var folderQuery = new EntityQuery("IES.MEDICAL_EXPERTISE_FOLDER") { NoTracking = true };
                    folderQuery.Columns = new ColumnSet(FieldReference.All);
                    folderQuery.Condition = new FieldCondition(MEDICAL_EXPERTISE_FOLDER.siaIsActive, new ConstantValue(true));
                    EntityList folders = folderQuery.Execute();
                    bool exists = false;
                    foreach (MEDICAL_EXPERTISE_FOLDER folder in folders)
                    {
                        if (Convert.ToString(folder.GetName()).Contains("Отоборы по повторному МЭК"))
                        {
                            exists = true;
                            break;
                        }
                    }
                    if (!exists)
                    {
                        var folder = (MEDICAL_EXPERTISE_FOLDER)"IES.MEDICAL_EXPERTISE_FOLDER".Create(true);
                        folder.SetFolderType(10);
                        folder.SetName("Отоборы по повторному МЭК");
                        folder.SetIsSystem(false);
                        folder.SetSortOrder(0);
                        folder.SetIsShared(false);
                        folder.SetCode("Отоборы по повторному МЭК");
                        folder.SetKind("Hospital");
                        folderProcess.AddItem(folder.GET_A_OBJECT());
                    }
                    process.SetProgressWithMessage(91, "Проверка папок медэкспертизы. Создание недостающих");
                    ProcessRunner.Run(folderProcess);
                    wtch.Stop();
                    sb.AppendLine(string.Format("Проверка папок медэкспертизы: {0}", wtch.Elapsed));
                    wtch.Reset();
                    wtch.Start();
                    process.SetProgressWithMessage(91, "Создаём отборы и заявки по случаям повторного МЭК (REMEK_ITEM)");
                    var parameters = new Hashtable();
                    parameters.Add("SchetID", schet.GetUID());
                    // ReadMedicalRequestId reads the id from the first result row, and reading
                    // stops after that row.
                    RaldaVia.Common.Process requestProcess = StoredProcedures.CreateProcess("sp_GenerateMedicalExpertiseByREMEK", null, parameters, new DbReader.RowReader[] { this.ReadMedicalRequestId });
                    // The result is null when the procedure yields no id or a NULL; the act is
                    // then returned instead.
                    Guid? requestId = ProcessRunner.GetResult(ProcessRunner.Run(requestProcess), requestProcess) as Guid?;
                    if (requestId.HasValue)
                    {
                        medicalRequest = (MEDICAL_REQUEST)EntityLoader.Load("IES.MEDICAL_REQUEST", requestId.Value);
                    }
                    process.SetProgressWithMessage(98, "Создание отборов и заявок по случаем повторного МЭК завершено");
                    wtch.Stop();
                    sb.AppendLine(string.Format("Создание отборов счета: {0}", wtch.Elapsed));
                    wtch.Reset();
                }
                // Totals are recomputed after all saves, penalties and selections.
                ExpertiseDb.RecalcAct(schet.GetUID(), schet.GetSchetAct().GetUID());
                wtch.Start();
                ExpertiseDb.RecalcSchet(schet.GetUID());
                wtch.Stop();
                sb.AppendLine(string.Format("Перерасчет счета: {0}", wtch.Elapsed));
                wtch.Reset();
                LogWriter.Write(sb.AppendLine(string.Format("Проведение МЭК завершено: {0}  ({1})", DateTime.Now, DateTime.Now.FormatTime(start))));
                // A repeat-expertise run that produced a request returns the request; every other
                // run returns the act.
                if (parentProcessName == "ReestrReMek" && medicalRequest != null)
                {
                    output.ReturnValue(process, medicalRequest.ToObject(null));
                    return;
                }
                output.ReturnValue(process, schetAct.ToObject(null));
            }
        }

        /// <summary>
        /// Turns criteria groups into checks. A group is used when it has no entity condition or
        /// its condition is true for the bill. Within it, each item whose date window covers the
        /// bill's received date becomes a check. Lexem items get a LexemResolver limited to cases
        /// of this bill; code items are compiled from their C# source into an IResolver. When
        /// expertiseFolders is not null, IDSS codes of type 5 groups are collected into it. The
        /// checks are finally sorted by Kind with CompareChecks.
        /// </summary>
        private void CreateCriteriaByGroup(EntityList criteriaGroups, SCHET schet, System.Collections.Generic.List<CriteriaCheck> checks, System.Collections.Generic.List<string> expertiseFolders)
        {
            foreach (CRITERIA_GROUP critGrp in criteriaGroups)
            {
                // The cast requires the condition to evaluate to a bool. The bill must already be
                // loaded by PrepareDataForMek, or the condition lacks its columns.
                if (critGrp.GetEntityCondition() == null || (bool)critGrp.GetEntityCondition().Evaluate(schet, null))
                {
                    // Sorts the group's items in place by priority before checks are built from
                    // them.
                    critGrp.GetCriteriaItems().Sort(new SortOrder(CRITERIA_ITEM.siaPriority));
                    foreach (CRITERIA_ITEM criteria in critGrp.GetCriteriaItems())
                    {
                        // Both bounds are inclusive. For a received date on the 10th, an item
                        // running from the 1st to the 9th is skipped, one from the 1st with no end
                        // date is used, and one starting on the 11th is skipped.
                        if (!(criteria.GetDateBegin().AsDate() > schet.GetReceivedDate().AsDate()))
                        {
                            if (criteria.GetDateEnd().IsNull() || !(criteria.GetDateEnd().AsDate() < schet.GetReceivedDate().AsDate()))
                            {
                                CriteriaCheck exp;
                                if (criteria is CRITERIA_ITEM_LEXEM)
                                {
                                    // The condition ties the resolver to cases whose record
                                    // belongs to this bill.
                                    var middleResolver = new IXRARIX.Server.Expertise.LexemResolver((CRITERIA_ITEM_LEXEM)criteria, new FieldCondition(new GEst.Expression.Path(SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet), new EntityReference(schet, null)), null);
                                    F006_CONTROL_TYPE controlType = critGrp.GetExpertiseControlType();
                                    CalcContext controlTypeContext;
                                    if (controlType == null)
                                    {
                                        controlTypeContext = null;
                                    }
                                    else
                                    {
                                        // The control type passes through AsCalcContext and is
                                        // cast back to F006_CONTROL_TYPE. A group without one
                                        // leaves the check's ExpType null.
                                        controlTypeContext = controlType.AsCalcContext(null);
                                    }
                                    exp = new CriteriaCheck(middleResolver, criteria, (F006_CONTROL_TYPE)controlTypeContext, critGrp.GetExpertiseType().AsInt());
                                }
                                else
                                {
                                    // Items that are neither lexem nor code criteria are skipped.
                                    CRITERIA_ITEM_CODE criteria_code = criteria as CRITERIA_ITEM_CODE;
                                    if (criteria_code == null)
                                    {
                                        continue;
                                    }
                                    // The item's source is compiled in memory against the listed
                                    // assemblies on every call, so each run builds a new assembly
                                    // for each code criterion.
                                    using (CSharpCodeProvider provider = new CSharpCodeProvider())
                                    {
                                        var parameters = new CompilerParameters();
                                        parameters.ReferencedAssemblies.Add(this.GetAssemblyDLLFile("IES.Server.dll"));
                                        parameters.ReferencedAssemblies.Add(this.GetAssemblyDLLFile("IES.Entities.dll"));
                                        parameters.ReferencedAssemblies.Add(this.GetAssemblyDLLFile("RaldaVia.Entities.dll"));
                                        parameters.ReferencedAssemblies.Add(this.GetAssemblyDLLFile("RaldaVia.Common.dll"));
                                        parameters.ReferencedAssemblies.Add(this.GetAssemblyDLLFile("RaldaVia.Expressions.dll"));
                                        parameters.ReferencedAssemblies.Add("System.Xml.dll");
                                        parameters.ReferencedAssemblies.Add("System.dll");
                                        parameters.GenerateInMemory = true;
                                        parameters.GenerateExecutable = false;
                                        parameters.IncludeDebugInformation = true;
                                        var results = provider.CompileAssemblyFromSource(parameters, new string[] { Convert.ToString(criteria_code.GetCode()) });
                                        if (results.Errors.Count > 0)
                                        {
                                            System.Text.StringBuilder sb = new System.Text.StringBuilder();
                                            int errCnt = 0;
                                            // Warnings are ignored; only errors are counted and
                                            // reported with their line and column.
                                            foreach (CompilerError compilerError in results.Errors)
                                            {
                                                if (compilerError.IsWarning)
                                                {
                                                    continue;
                                                }
                                                errCnt++;
                                                sb.AppendLine($"Строка:{compilerError.Line}, позиция:{compilerError.Column}, ошибка:{compilerError.ErrorText}");
                                            }
                                            if (errCnt > 0)
                                            {
                                                throw new System.Exception($"Ошибка компиляции. Ошибок {errCnt}\r\n{sb}");
                                            }
                                        }
                                        // Exactly one exported type must implement IResolver: none
                                        // throws, and two or more throw.
                                        Type[] types = results.CompiledAssembly.GetExportedTypes();
                                        Type type = null;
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
                                                    throw new Exception("Неопределенность в выборе типа создаваемого класса");
                                                }
                                            }
                                        }
                                        if (type == null)
                                        {
                                            throw new Exception("Тип создаваемого класса  не определен");
                                        }
                                        // Activator.CreateInstance needs a public parameterless
                                        // constructor. An instance that is not an IResolver skips
                                        // the item.
                                        IXRARIX.Server.Expertise.IResolver cacheResolver = Activator.CreateInstance(type) as IXRARIX.Server.Expertise.IResolver;
                                        if (cacheResolver != null)
                                        {
                                            F006_CONTROL_TYPE controlType = critGrp.GetExpertiseControlType();
                                            CalcContext controlTypeContext;
                                            if (controlType == null)
                                            {
                                                controlTypeContext = null;
                                            }
                                            else
                                            {
                                                controlTypeContext = controlType.AsCalcContext(null);
                                            }
                                            exp = new CriteriaCheck(cacheResolver, criteria, (F006_CONTROL_TYPE)controlTypeContext, critGrp.GetExpertiseType().AsInt());
                                        }
                                        else
                                        {
                                            continue;
                                        }
                                    }
                                }
                                // exp is always assigned here, because every branch without a
                                // value continues to the next item.
                                checks.Add(exp);
                            }
                        }
                    }
                    // IDSS codes are stored as strings without duplicates, e.g. an IDSS of 12 adds
                    // "12" once however many groups share it.
                    if (expertiseFolders != null && critGrp.GetExpertiseType().AsInt() == 5 && critGrp.GetExpertiseControlType() != null && !critGrp.GetExpertiseControlType().GetIDSS().IsNull() && !expertiseFolders.Contains(string.Format("{0}", critGrp.GetExpertiseControlType().GetIDSS().AsInt())))
                    {
                        expertiseFolders.Add(string.Format("{0}", critGrp.GetExpertiseControlType().GetIDSS().AsInt()));
                    }
                }
            }
            // The sort places Kind 5 checks last. This order decides which matching check supplies
            // the kept ExpType in ProcessSchetSluch.
            checks.Sort(CompareChecks);
        }

        /// <summary>
        /// Row reader for the REMEK procedure. The first column of the current row is returned as a
        /// nullable Guid, and Stop ends reading after that row.
        /// </summary>
        private DbReader.ReadResult ReadMedicalRequestId(RaldaVia.Common.Process va, RaldaVia.Common.ProcessOutput output, System.Data.IDataReader reader)
        {
            RaldaVia.DBAccess.SQL.SqlCaller.ThrowIfBreak(reader);
            Guid? value = (Guid?)RaldaVia.DBAccess.SQL.SqlCaller.GetValue(reader, 0);
            output.ReturnValue(va, value);
            return DbReader.ReadResult.Stop;
        }

        /// <summary>
        /// Runs every check on one case and queues the saves that record its outcome. Matched
        /// checks add their texts, (error code, text) reasons and kinds. With reasons, an act item
        /// is created or reused, and an ACT_ITEM_ERROR is queued for each reason, plus a
        /// REMEK_ITEM_ERROR for ReestrReMek. Without reasons, the case may become the main case of
        /// its SCHET_RESULTS record. Modified services and the case itself are queued last.
        /// Parallel workers call it and share processQueue, timings, denyReasons and
        /// progressTracker.
        /// </summary>
        private void ProcessSchetSluch(RaldaVia.Common.Process process, SCHET_SLUCH schetSluch, SCHET schet, System.Collections.Generic.List<CriteriaCheck> resolvers,
            string critName, ConcurrentQueue<RaldaVia.Common.Process> processQueue, ConcurrentDictionary<Guid, TimeSpan> timings, System.Collections.Generic.SortedList<string, SCHET_RESULTS> results,
            bool isCompanyFlag, ConcurrentDictionary<F014_DENY_REASON, bool> denyReasons, ProgressTracker progressTracker, SCHET_ACT act, System.Threading.CancellationToken cts, bool reCreateAct, string parentProcessName = null)
        {
            // Collects the texts of matched checks; they become the act item comment when a new
            // item is created.
            var sb = new System.Text.StringBuilder();
            // Tuple equality is by value, so the same code with the same text is recorded once per
            // case.
            System.Collections.Generic.HashSet<Tuple<string, string>> reasons = new System.Collections.Generic.HashSet<Tuple<string, string>>();
            System.Collections.Generic.HashSet<int> expertiseTypes = new System.Collections.Generic.HashSet<int>();
            SCHET_ACT_ITEM schetActItem = null;
            REMEK_ITEM remekItem = null;
            F006_CONTROL_TYPE expTyp = null;
            // The existing act item is loaded only when act items are not being recreated, and
            // only with its IsAddToAct flag.
            if (!reCreateAct && schetSluch.GetSchetActItem() != null)
            {
                schetActItem = EntityConverter.Load<SCHET_ACT_ITEM>(schetSluch.GetSchetActItem(), new ColumnSet(new GEst.Expression.Path(SCHET_ACT_ITEM.siaIsAddToAct)), null);
            }

            using (new ProcessCancelScope(process))
            {
                foreach (var item in resolvers)
                {
                    cts.ThrowIfCancellationRequested();
                    critName = string.Empty;
                    // A Kind 5 check is skipped only when the case already has an act item that is
                    // added to the act; checks of any other kind always run.
                    if (item.Kind != 5 || schetActItem == null || !schetActItem.GetIsAddToAct().AsBool())
                    {
                        cts.ThrowIfCancellationRequested();
                        System.Collections.Generic.List<RaldaVia.Common.Process> processes = new System.Collections.Generic.List<RaldaVia.Common.Process>();
                        System.Diagnostics.Stopwatch sw = System.Diagnostics.Stopwatch.StartNew();
                        string result;
                        // Eval returns whether the criterion matched. It receives reasons and
                        // processes so the resolver can add to them, and returns a text through
                        // result.
                        bool evalRet = item.Resolver.Eval(schetSluch, out result, reasons, processes);
                        sw.Stop();
                        // Summed per criterion across all cases and threads, e.g. three cases
                        // taking 2 ms each leave 6 ms.
                        timings.AddOrUpdate(item.Criteria.GetUID(), sw.Elapsed, (key, existing) => existing + sw.Elapsed);

                        critName = string.Format("{0} {1}", item.Criteria.GetUID(), Convert.ToString(item.Criteria.GetName()));
                        if (evalRet)
                        {
                            // Only the first matching check with a control type sets expTyp, in
                            // the order produced by CompareChecks.
                            if (item.ExpType != null && expTyp == null)
                            {
                                expTyp = item.ExpType;
                            }

                            // Lexem checks add a reason whose code is their deny reason's K_NO and
                            // whose comment is the result text.
                            if (item.Resolver is IXRARIX.Server.Expertise.LexemResolver res)
                            {
                                reasons.Add(new Tuple<string, string>(
                                    Convert.ToString(((CRITERIA_ITEM_LEXEM)res.Entity).GetF014DenyReason()?.GetK_NO()),
                                    result));
                            }
                            if (result != null)
                            {
                                sb.Append(result);
                            }
                            expertiseTypes.Add(item.Kind);
                        }

                        // Processes returned by the resolver are queued whether or not the check
                        // matched.
                        foreach (var p in processes)
                        {
                            processQueue.Enqueue(p);
                        }
                    }
                }
            }

            // For MTR_SCHET bills with the company flag and a Kind 1 match, a main case in the
            // SCHET_RESULTS record that is a different case adds reason 9999 with a fixed text.
            if (expertiseTypes.Contains(1) && schet is MTR_SCHET && isCompanyFlag)
            {
                var linkResult = this.GetSchetResults(schetSluch, results);
                if (linkResult.GetMAIN_SLUCH() != null && !object.Equals(linkResult.GetMAIN_SLUCH().GetKey(), schetSluch.GetKey()))
                {
                    reasons.Add(new Tuple<string, string>("9999", "Случай оплачен ранее в другом счёте"));
                }
            }

            if (reasons.Count > 0)
            {
                // For ReestrReMek a REMEK_ITEM for the case is created and queued, so each reason
                // below can be linked to it.
                if (parentProcessName == "ReestrReMek")
                {
                    if (remekItem == null)
                    {
                        remekItem = (REMEK_ITEM)"IES.REMEK_ITEM".Create(true);
                        remekItem.SetDefaultProperty(REMEK_ITEM.sipSchetSluch, EntityConverter.Convert<SCHET_SLUCH>(schetSluch, null));
                        processQueue.Enqueue(remekItem.GET_A_OBJECT());
                    }
                    else
                    {
                        remekItem = (REMEK_ITEM)schetSluch.GetSchetActItem().ToObject(null);
                    }
                }

                // Remembers whether the item existed before, because only such items get a
                // separate save below. A new item is saved through its own queued object.
                bool reusedActItem = schetActItem != null;
                if (schetActItem == null)
                {
                    if (reCreateAct || schetSluch.GetSchetActItem() == null)
                    {
                        // The new item points to the accomplished case, the act and the case, is
                        // marked as created by MEK, and is queued straight away.
                        schetActItem = (SCHET_ACT_ITEM)"IES.SCHET_ACT_ITEM".Create(true);
                        schetActItem.SetDefaultProperty(SCHET_ACT_ITEM.sipSchetSluchAccomplished, EntityConverter.Convert<SCHET_SLUCH_ACCOMPLISHED>(schetSluch.GetSchetSluchAccomplished(), null));
                        schetActItem.SetDefaultProperty(SCHET_ACT_ITEM.sipSchetAct, EntityConverter.Convert<SCHET_ACT>(act, null));
                        schetActItem.SetDefaultProperty(SCHET_ACT_ITEM.sipSchetSluch, EntityConverter.Convert<SCHET_SLUCH>(schetSluch, null));
                        schetActItem.SetDefaultProperty(SCHET_ACT_ITEM.siaByMEK, true);
                        processQueue.Enqueue(schetActItem.GET_A_OBJECT());
                        if (sb.Length > 0)
                        {
                            schetActItem.SetComment(sb.ToString());
                        }
                        // IsAddToAct is true only when a Kind 1 check matched.
                        if (expertiseTypes.Contains(1))
                        {
                            schetActItem.SetIsAddToAct(true);
                        }
                        else
                        {
                            schetActItem.SetIsAddToAct(false);
                        }
                    }
                }

                cts.ThrowIfCancellationRequested();
                // The control type is set only when a Kind 5 check matched and some matching check
                // had a control type.
                if (expertiseTypes.Contains(5) && expTyp != null)
                {
                    schetActItem.SetDefaultProperty(SCHET_ACT_ITEM.sipF006ControlType, expTyp);
                }
                // The stored type combines every matched kind. The penalty step in ProcessSchet
                // acts only on items whose combined value equals 6.
                schetActItem.SetExpertiseType(ExpertiseTypeHelper.Combine(expertiseTypes));
                // A reused item is saved only when setting the type or the control type changed
                // it.
                if (reusedActItem && schetActItem.IsModified())
                {
                    processQueue.Enqueue(ProcessFactory.CreateSaveProcess(schetActItem));
                }

                foreach (var item in reasons)
                {
                    cts.ThrowIfCancellationRequested();
                    EXPERTISE_ERROR eserr = null;
                    // Codes are resolved against the expertise error cache for the bill's received
                    // date. An unknown code, or one not valid on that date, aborts the case with
                    // an exception.
                    if (ExpertiseErrorCache.ByCode.ContainsKey(item.Item1))
                    {
                        eserr = ExpertiseErrorCache.ByCode.FindForDate(item.Item1, new DateTime?(schet.GetReceivedDate().AsDate()));
                    }
                    if (eserr == null)
                    {
                        throw new Exception("Критерия вернула неизвестный код ошибки " + item.Item1 + " на дату загрузки счёта.");
                    }
                    ACT_ITEM_ERROR error = (ACT_ITEM_ERROR)"IES.ACT_ITEM_ERROR".Create(true);
                    error.SetDefaultProperty(ACT_ITEM_ERROR.sipSchetActItem, EntityConverter.Convert<SCHET_ACT_ITEM>(schetActItem, null));
                    error.SetExpertiseError(eserr);
                    error.SetCOMMENT(item.Item2);
                    processQueue.Enqueue(error.GET_A_OBJECT());

                    // The error's deny reason is remembered only for a Kind 6 match; it later
                    // triggers the penalty step in ProcessSchet.
                    if (expertiseTypes.Contains(6) && eserr.GetF014DenyReason() != null)
                    {
                        denyReasons.TryAdd(eserr.GetF014DenyReason(), false);
                    }

                    if (parentProcessName == "ReestrReMek")
                    {
                        REMEK_ITEM_ERROR remekError = (REMEK_ITEM_ERROR)"IES.REMEK_ITEM_ERROR".Create(true);
                        remekError.SetDefaultProperty(REMEK_ITEM_ERROR.sipRemekItem, EntityConverter.Convert<REMEK_ITEM>(remekItem, null));
                        remekError.SetTo(eserr);
                        processQueue.Enqueue(remekError.GET_A_OBJECT());
                    }
                }

                // A case with reasons stops being the main case of its SCHET_RESULTS record. The
                // save is queued only if MAIN_SLUCH actually changed.
                if (expertiseTypes.Contains(1) && schetSluch.GetParentSchet() is MTR_SCHET && isCompanyFlag)
                {
                    SCHET_RESULTS newRes = EntityConverter.Convert<SCHET_RESULTS>(this.GetSchetResults(schetSluch, results), null);
                    newRes.SetMAIN_SLUCH(null);
                    if (newRes.IsModified())
                    {
                        processQueue.Enqueue(ProcessFactory.CreateSaveProcess(newRes));
                    }
                }
            }
            else
            {
                // Without reasons, the case becomes the main case of its record unless it already
                // is one.
                if (expertiseTypes.Contains(1) && schet is MTR_SCHET && isCompanyFlag)
                {
                    var res = this.GetSchetResults(schetSluch, results);
                    if (res.GetMAIN_SLUCH() == null || !object.Equals(res.GetMAIN_SLUCH().GetKey(), schetSluch.GetKey()))
                    {
                        SCHET_RESULTS newRes = EntityConverter.Convert<SCHET_RESULTS>(res, null);
                        newRes.SetMAIN_SLUCH((MTR_SCHET_SLUCH)EntityConverter.Convert<SCHET_SLUCH>(schetSluch, null));
                        if (newRes.IsModified())
                        {
                            processQueue.Enqueue(ProcessFactory.CreateSaveProcess(newRes));
                        }
                    }
                }
            }
            // Services changed by the resolvers are saved as well, each only if modified.
            foreach (SCHET_USL usl in schetSluch.GetSchetUsls())
            {
                cts.ThrowIfCancellationRequested();
                if (usl.IsModified())
                {
                    processQueue.Enqueue(ProcessFactory.CreateSaveProcess(usl));
                }
            }
            if (schetSluch.IsModified())
            {
                processQueue.Enqueue(ProcessFactory.CreateSaveProcess(schetSluch));
            }
            // Counted once per case, and only when the case finishes without an exception.
            progressTracker.Increment();
        }

        /// <summary>
        /// Pairs a resolver with its criterion, the group's control type and the group's expertise
        /// type, which is held in Kind. The shown code never changes its fields after construction.
        /// </summary>
        private struct CriteriaCheck
        {
            public IXRARIX.Server.Expertise.IResolver Resolver;
            public CRITERIA_ITEM Criteria;
            public F006_CONTROL_TYPE ExpType;
            public int Kind;

            public CriteriaCheck(IXRARIX.Server.Expertise.IResolver resolver, CRITERIA_ITEM criteria, F006_CONTROL_TYPE expType, int type)
            {
                Resolver = resolver;
                Criteria = criteria;
                ExpType = expType;
                Kind = type;
            }
        }
    }
}
