/*
 * Decides what the "IdentificationProcess" process does with its target document, and keeps at
 * most one identification worker per document key in innerHashtable. HandleProcess branches on the
 * target type: IncomingSchet, SchetPackage or Invoice. Each branch queries IES.SCHET_ZAP records
 * of that document, exports or reports them with the configured settings and then calls
 * StartIdentification, or else sets states and forwards the document. StartIdentification and
 * RemoveThread change innerHashtable only while holding AsyncMonitor on this object, and
 * DeInitializeInstance stops every stored worker. One IncomingSchet path saves the document and
 * hands the export to GenerateInBackground on a separate thread, which then calls
 * StartIdentification.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using RaldaVia.Common;
using Billing.Invoices;
using Integration;

namespace SchetIdentification
{
    public partial class IdentificationThreadCache : RecordCacheBase<Guid, InvoiceProcessingThread>
    {
        /// <summary>
        /// Creates the named lock set used by GenerateInBackground, registers this cache with the
        /// registry, assigns the static instance to this object and starts with an empty thread
        /// table. Each later construction replaces instance again.
        /// </summary>
        public IdentificationThreadCache()
        {
            genLocks = new RecordLocker<string>();
            AppServices.CacheRegistry.Register(this, "");
            instance = this;
            innerHashtable = new Dictionary<Guid, InvoiceProcessingThread>();
        }

        /// <summary>
        /// Runs once, before the type is first used, and builds the shared instance through the
        /// public constructor, which itself assigns instance.
        /// </summary>
        static IdentificationThreadCache()
        {
            instance = new IdentificationThreadCache();
        }

        /// <summary>
        /// Base initialization runs first, then the cache gets a new empty table; entries of the
        /// previous table are not stopped here.
        /// </summary>
        protected override void InitializeInstance()
        {
            base.InitializeInstance();
            innerHashtable = new Dictionary<Guid, InvoiceProcessingThread>();
        }

        /// <summary>
        /// Every stored worker is stopped with the Shutdown event before the monitor held on this
        /// object is released.
        /// </summary>
        protected override void DeInitializeInstance()
        {
            foreach (var v in innerHashtable)
            {
                AppServices.ThreadControl.Stop(v.Value, LockEvent.Shutdown);
            }
            AsyncMonitor.Release(this);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="process">Процесс</param>
        /// <param name="output">Исходящие параметры процесса</param>
        public override void HandleProcess(Process process, ProcessOutput output)
        {
            // Only a process whose name matches "IdentificationProcess" gets the custom handling
            // below; any other process goes to the default processing at the end.
            if (AppServices.TextMatcher.AreEqual(AppServices.ProcessNames.GetName(process), "IdentificationProcess"))
            {
                // The target is tried as IncomingSchet, then SchetPackage, then Invoice, and the
                // first type that matches picks the branch. A target of none of these types leaves
                // the method with nothing done.
                IncomingSchet schet = AppServices.ProcessTargets.GetTarget(process) as IncomingSchet;
                if (schet != null)
                {
                    // Settings are the first item of the source settings cache, so the code
                    // assumes at least one settings entry exists.
                    InsuranceSource.Settings settings = ((RecordCacheBase<string, InsuranceSource.Settings>)SourceSettingsHolder.EmptyCast).GetItems()[0];
                    // Without an "OutPath" value the document is exported and identified here.
                    // With one, the result is routed to the recipient whose id that value holds.
                    if (AppServices.ProcessLookup.GetValue(process, "OutPath") == null)
                    {
                        ParameterCollection filter = new ParameterCollection();
                        // Selects SCHET_ZAP records whose account id equals this document's key.
                        AppServices.Filters.Add(filter, new FilterClause(new ConditionGroup(new Condition[] { SchetZap.Account, MedicalActResultTypes.AccountEntity.Id }), new ConstantValue(AppServices.Keys.ToGuid(AppServices.EntityKeys.GetKey(schet)))));
                        // IdentifiedAt and PersonId are each compared with a null constant, joined
                        // by OR, and the pair is added to the account filter as one nested group.
                        ParameterCollection emptyGroup = new ParameterCollection(GroupOperator.Or);
                        AppServices.Filters.Add(emptyGroup, new FilterClause(new ConditionGroup((CompareOperator)SchetZap.IdentifiedAt), new ConstantValue((ConstantValue)null), true));
                        AppServices.Filters.Add(emptyGroup, new FilterClause(new ConditionGroup((CompareOperator)SchetZap.PersonId), new ConstantValue((ConstantValue)null), true));
                        AppServices.Filters.Add(filter, emptyGroup);
                        EntityQuery query = new EntityQuery("IES.SCHET_ZAP", filter);
                        // Only the existence of a matching record matters, so one row is enough,
                        // and a count above zero means at least one was found.
                        query.MaxRows = 1;
                        // When no record matches, nothing is exported and no identification
                        // starts, and control runs on to the end of the method.
                        if (AppServices.Plans.Count(AppServices.Queries.Execute(query)) > 0)
                        {
                            // Export uses the configured format. Mode 3 also sends a report over
                            // the same filter, and identification then starts with no recipient
                            // and no routing key.
                            AppServices.Exporter.Export(filter, AppServices.Values.AsInt(AppServices.SourceSettings.GetExportFormat(settings)), false, false);
                            if (AppServices.Values.AsInt(AppServices.SourceSettings.GetMode(settings)) == 3)
                            {
                                AppServices.ReportSender.Send(filter, null, false);
                            }
                            StartIdentification(schet, null, null);
                            return;
                        }
                    }
                    else
                    {
                        // The OutPath text must parse as a Guid, otherwise the Guid constructor
                        // throws. The recipient is cast to QueueRecipient, so a recipient of
                        // another kind becomes null here.
                        Guid recipientId = new Guid(AppServices.VersionFormatter.ToText(AppServices.ProcessLookup.GetValue(process, "OutPath")));
                        string routingKey = AppServices.VersionFormatter.ToText(AppServices.ProcessLookup.GetValue(process, "RoutingKey"));
                        QueueRecipient recipient = AppServices.Recipients.Find(settings, recipientId) as QueueRecipient;
                        // A mode that is absent or 0 skips the record check and goes straight to
                        // the optional expertise start and the queue send at the end of this
                        // branch.
                        if (!AppServices.NullChecks.IsNull(AppServices.SourceSettings.GetMode(settings)) && AppServices.Values.AsInt(AppServices.SourceSettings.GetMode(settings)) != 0)
                        {
                            ParameterCollection filter = new ParameterCollection();
                            AppServices.Filters.Add(filter, new FilterClause(new ConditionGroup(new Condition[] { SchetZap.Account, MedicalActResultTypes.AccountEntity.Id }), new ConstantValue(AppServices.Keys.ToGuid(AppServices.EntityKeys.GetKey(schet)))));
                            ParameterCollection emptyGroup = new ParameterCollection(GroupOperator.Or);
                            AppServices.Filters.Add(emptyGroup, new FilterClause(new ConditionGroup((CompareOperator)SchetZap.IdentifiedAt), new ConstantValue((ConstantValue)null), true));
                            AppServices.Filters.Add(emptyGroup, new FilterClause(new ConditionGroup((CompareOperator)SchetZap.PersonId), new ConstantValue((ConstantValue)null), true));
                            AppServices.Filters.Add(filter, emptyGroup);
                            // Unlike the branch without OutPath, this filter also compares
                            // ErrorText with a null constant.
                            AppServices.Filters.Add(filter, new FilterClause(new ConditionGroup((CompareOperator)SchetZap.ErrorText), new ConstantValue((ConstantValue)null)));
                            EntityQuery query = new EntityQuery("IES.SCHET_ZAP", filter);
                            query.MaxRows = 1;
                            if (AppServices.Plans.Count(AppServices.Queries.Execute(query)) > 0)
                            {
                                // State is set to 0 and the date to now, and the document is saved
                                // before the worker starts, so the worker reads a stored document.
                                AppServices.IntFields.Set(AppServices.SchetStates.Get(schet), 0);
                                AppServices.DateFields.Set(AppServices.DocumentDates.Get(schet), AppServices.Clock.Now());
                                AppServices.Persistence.Save(schet);
                                // HandleProcess returns without waiting for the export. Because
                                // IsBackground is set, this worker does not keep the process
                                // alive.
                                Thread worker = new Thread(new ParameterizedThreadStart(GenerateInBackground));
                                worker.IsBackground = true;
                                // GenerateInBackground casts its state argument back to
                                // ThreadArguments, so all four fields it reads are filled here.
                                ThreadArguments args = new ThreadArguments();
                                args.Document = schet;
                                args.RoutingKey = routingKey;
                                args.Message = filter;
                                args.Recipient = recipient;
                                worker.Start(args);
                                return;
                            }
                            // When bit 16 of the settings flags is set, an ExpertiseSchet process
                            // for the document is queued before the document is sent to the
                            // recipient's parsed address.
                            if ((AppServices.Values.AsInt(AppServices.SourceSettings.GetFlags(settings)) & 16) == 16)
                            {
                                AppServices.ProcessQueue.Start(new Process("ExpertiseSchet", schet));
                            }
                            AppServices.QueueSender.Send(schet, AppServices.Addresses.Parse(AppServices.RecipientAddresses.Get(recipient)), recipientId);
                            return;
                        }
                        // Same expertise check and queue send as above, for the case where the
                        // mode is absent or 0.
                        if ((AppServices.Values.AsInt(AppServices.SourceSettings.GetFlags(settings)) & 16) == 16)
                        {
                            AppServices.ProcessQueue.Start(new Process("ExpertiseSchet", schet));
                        }
                        AppServices.QueueSender.Send(schet, AppServices.Addresses.Parse(AppServices.RecipientAddresses.Get(recipient)), recipientId);
                        return;
                    }
                }
                else
                {
                    // Package branch: everything below runs inside one try, so any failure marks
                    // the package with state 5, logs the error and rethrows it.
                    SchetPackage package = AppServices.ProcessTargets.GetTarget(process) as SchetPackage;
                    if (package != null)
                    {
                        try
                        {
                            InsuranceSource.Settings settings = ((RecordCacheBase<string, InsuranceSource.Settings>)SourceSettingsHolder.EmptyCast).GetItems()[0];
                            object routingValue = AppServices.ProcessLookup.FindValue(process, "RoutingKey");
                            object outPath = AppServices.ProcessLookup.FindValue(process, "OutPath");
                            // When FindValue gives null, the routing key stays string.Empty and
                            // the recipient stays null.
                            string routingKey = string.Empty;
                            Recipient recipient = null;
                            if (routingValue != null)
                            {
                                routingKey = AppServices.VersionFormatter.ToText(routingValue);
                            }
                            ParameterCollection zapFilter;
                            ExecutionPlan plan;
                            if (outPath != null)
                            {
                                // The recipient is kept uncast, so the Rabbit or queue choice
                                // further down can see its actual kind.
                                Guid recipientId = new Guid(AppServices.VersionFormatter.ToText(AppServices.ProcessLookup.FindValue(process, "OutPath")));
                                recipient = AppServices.Recipients.Find(settings, recipientId);
                            }
                            // The account records column is added to the package's load columns
                            // before Load is called.
                            AppServices.ColumnLists.Add(AppServices.Loads.GetColumns(package), MedicalActResultTypes.AccountEntity.Records);
                            AppServices.Loader.Load(package);
                            // PrepareZapFilter also saves the package with today's date and state
                            // 0, so that save happens before the query runs.
                            zapFilter = PrepareZapFilter(package);
                            EntityQuery query = new EntityQuery("IES.SCHET_ZAP", zapFilter);
                            query.MaxRows = 1;
                            plan = AppServices.Queries.Execute(query);
                            // Identification starts only when the package mode is present and
                            // non-zero and at least one unidentified record exists. Every other
                            // case takes the state path below.
                            if (!AppServices.NullChecks.IsNull(AppServices.SourceSettings.GetPackageMode(settings)) && AppServices.Values.AsInt(AppServices.SourceSettings.GetPackageMode(settings)) != 0 && AppServices.Plans.Count(plan) > 0)
                            {
                                // With package mode 3, the export result is passed to ReportSender
                                // and replaced by what that call returns.
                                ExportResult exportResult = AppServices.Exporter.Export(zapFilter, AppServices.Values.AsInt(AppServices.SourceSettings.GetExportFormat(settings)), true, false) as ExportResult;
                                if (AppServices.Values.AsInt(AppServices.SourceSettings.GetPackageMode(settings)) == 3)
                                {
                                    exportResult = AppServices.ReportSender.Send(zapFilter, exportResult, false) as ExportResult;
                                }
                                // Unlike the other two branches, the package's recipient and
                                // routing key are passed on to the worker.
                                StartIdentification(package, recipient, routingKey);
                            }
                            else
                            {
                                // Each state change is saved at once. First comes 3, then an
                                // optional ExpertiseSchet process when flag bit 4 is set. A
                                // non-blank expertise rule gives 4, runs expertise over the
                                // package items, then gives 1. A blank rule gives 8.
                                AppServices.IntFields.Set(AppServices.PackageStates.Get(package), 3);
                                AppServices.Persistence.Save(package);
                                if ((AppServices.Values.AsInt(AppServices.SourceSettings.GetFlags(settings)) & 4) == 4)
                                {
                                    AppServices.ProcessQueue.Start(new Process("ExpertiseSchet", package));
                                }
                                if (!AppServices.Checks.IsBlank(AppServices.SourceOptions.GetExpertiseRule(settings)))
                                {
                                    AppServices.IntFields.Set(AppServices.PackageStates.Get(package), 4);
                                    AppServices.Persistence.Save(package);
                                    // The item list is cast with as, so a result that is not a
                                    // List<Guid> reaches Expertise.Run as null.
                                    AppServices.Expertise.Run(AppServices.Packages.GetItems(package, null) as List<Guid>);
                                    AppServices.IntFields.Set(AppServices.PackageStates.Get(package), 1);
                                    AppServices.Persistence.Save(package);
                                }
                                else
                                {
                                    AppServices.IntFields.Set(AppServices.PackageStates.Get(package), 8);
                                    AppServices.Persistence.Save(package);
                                }
                                // Delivery depends on the recipient kind: Rabbit publishes under
                                // the "SchetResult" name, a queue recipient is sent to by address
                                // and key, and a null or other recipient gets nothing.
                                if (recipient is RabbitRecipient)
                                {
                                    AppServices.RabbitSender.Publish(RabbitMqHolder.instance, package, recipient as RabbitRecipient, routingKey, null, "SchetResult", null);
                                }
                                else if (recipient is QueueRecipient)
                                {
                                    AppServices.QueueSender.Send(package, AppServices.Addresses.Parse(AppServices.RecipientAddresses.Get(recipient)), AppServices.Keys.ToGuid(AppServices.RecipientKeys.Get(recipient)));
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            AppServices.IntFields.Set(AppServices.PackageStates.Get(package), 5);
                            AppServices.Persistence.Save(package);
                            AppServices.ErrorLog.Write(AppServices.Keys.ToGuid(AppServices.EntityKeys.GetKey(package)), AppServices.VersionFormatter.ToText(e));
                            // The exception is rethrown after the state is saved and the error is
                            // logged, so the caller still sees the failure.
                            throw e;
                        }
                    }
                    else
                    {
                        Invoice invoice = AppServices.ProcessTargets.GetTarget(process) as Invoice;
                        if (invoice != null)
                        {
                            InsuranceSource.Settings settings = ((RecordCacheBase<string, InsuranceSource.Settings>)SourceSettingsHolder.EmptyCast).GetItems()[0];
                            ParameterCollection errorFilter = new ParameterCollection();
                            // Matches ACT_ITEM_ERROR rows linked through report, group and zap to
                            // this invoice's account whose expertise code is one of the three
                            // codes in the OR group below.
                            AppServices.Filters.Add(errorFilter, new FilterClause(new ConditionGroup(new Condition[] { ServiceItem.Report, ReportItem.Group, ActGroup.Zap, SchetZap.Account }), new ConstantValue(AppServices.Keys.ToGuid(AppServices.EntityKeys.GetKey(invoice)))));
                            ParameterCollection codeGroup = new ParameterCollection(GroupOperator.Or);
                            AppServices.Filters.Add(codeGroup, new FilterClause(new ConditionGroup(new Condition[] { ServiceItem.Expertise, ExpertiseRecord.Code }), new ConstantValue("110")));
                            AppServices.Filters.Add(codeGroup, new FilterClause(new ConditionGroup(new Condition[] { ServiceItem.Expertise, ExpertiseRecord.Code }), new ConstantValue("111")));
                            AppServices.Filters.Add(codeGroup, new FilterClause(new ConditionGroup(new Condition[] { ServiceItem.Expertise, ExpertiseRecord.Code }), new ConstantValue("114")));
                            AppServices.Filters.Add(errorFilter, codeGroup);
                            EntityQuery errorQuery = new EntityQuery("IES.ACT_ITEM_ERROR", errorFilter);
                            errorQuery.MaxRows = 1;
                            // With no such error row nothing happens. Otherwise the invoice gets
                            // state 0 and the current time, and is saved before export.
                            if (AppServices.Plans.Count(AppServices.Queries.Execute(errorQuery)) > 0)
                            {
                                AppServices.IntFields.Set(AppServices.SchetStates.Get(invoice), 0);
                                AppServices.DateFields.Set(AppServices.DocumentDates.Get(invoice), AppServices.Clock.Now());
                                AppServices.Persistence.Save(invoice);
                                ParameterCollection zapFilter = new ParameterCollection();
                                AppServices.Filters.Add(zapFilter, new FilterClause(new ConditionGroup(new Condition[] { SchetZap.Account, MedicalActResultTypes.AccountEntity.Id }), new ConstantValue(AppServices.Keys.ToGuid(AppServices.EntityKeys.GetKey(invoice)))));
                                // The same three codes are put into an array for the In filter on
                                // the error join.
                                Array codes = Array.CreateInstance(typeof(string), 3);
                                codes.SetValue("110", 0);
                                codes.SetValue("111", 1);
                                codes.SetValue("114", 2);
                                // caseJoin leads from SCHET_ZAP to SCHET_SLUCH and takes errorJoin
                                // as its filter, which reaches ACT_ITEM_ERROR. zapFilter therefore
                                // selects this invoice's records that have a case with one of the
                                // listed codes.
                                JoinQuery caseJoin = new JoinQuery();
                                AppServices.Joins.SetPath(caseJoin, new ConditionGroup((CompareOperator)SchetZap.Cases));
                                AppServices.Joins.SetTable(caseJoin, "IES.SCHET_SLUCH");
                                JoinQuery errorJoin = new JoinQuery();
                                AppServices.Joins.SetPath(errorJoin, new ConditionGroup(new Condition[] { Act.Report, ReportItem.Act }));
                                AppServices.Joins.SetTable(errorJoin, "IES.ACT_ITEM_ERROR");
                                errorJoin.Filter = new FilterClause(new ConditionGroup(new Condition[] { ServiceItem.Expertise, ExpertiseRecord.Code }), new ConstantValue(codes), FilterOperator.In);
                                caseJoin.Filter = errorJoin;
                                AppServices.Filters.Add(zapFilter, caseJoin);
                                // Only those records are exported. Identification then starts
                                // without a recipient or routing key.
                                AppServices.Exporter.Export(zapFilter, AppServices.Values.AsInt(AppServices.SourceSettings.GetExportFormat(settings)), true, false);
                                StartIdentification(invoice, null, null);
                                return;
                            }
                        }
                    }
                }
            }
            else
            {
                AppServices.DefaultProcessing.Execute(this, process, output);
            }
        }

        /// <summary>
        /// The busy mark is set for the whole run, and the finally block clears it even when export
        /// or loading throws.
        /// </summary>
        private void GenerateInBackground(object state)
        {
            AppServices.ThreadMarks.SetBusy(true);
            try
            {
                ThreadArguments args = (ThreadArguments)state;
                InsuranceSource.Settings settings = ((RecordCacheBase<string, InsuranceSource.Settings>)SourceSettingsHolder.EmptyCast).GetItems()[0];
                try
                {
                    // The named "ERZGenLock" serialises this date update and save among all
                    // workers sharing genLocks, and the unlock sits in finally.
                    genLocks.Lock("ERZGenLock");
                    // The worker stores today's date, while HandleProcess stored the current time
                    // before starting it.
                    AppServices.DateFields.Set(AppServices.DocumentDates.Get(args.Document), AppServices.Clock.Today());
                    AppServices.Persistence.Save(args.Document);
                }
                finally
                {
                    genLocks.Unlock("ERZGenLock");
                }
                // Mode 1 exports only, mode 2 sends a report only, and mode 3 exports and passes
                // that result to the report. Any other value does neither, and loading and
                // identification follow in every case.
                if (AppServices.Values.AsInt(AppServices.SourceSettings.GetMode(settings)) == 1)
                {
                    AppServices.Exporter.Export(args.Message, AppServices.Values.AsInt(AppServices.SourceSettings.GetExportFormat(settings)), true, false);
                }
                else if (AppServices.Values.AsInt(AppServices.SourceSettings.GetMode(settings)) == 2)
                {
                    AppServices.ReportSender.Send(args.Message, null, true);
                }
                else if (AppServices.Values.AsInt(AppServices.SourceSettings.GetMode(settings)) == 3)
                {
                    ExportResult exportResult = (ExportResult)AppServices.Exporter.Export(args.Message, AppServices.Values.AsInt(AppServices.SourceSettings.GetExportFormat(settings)), false, false);
                    AppServices.ReportSender.Send(args.Message, exportResult, true);
                }
                // The doctor details path is added to the document's load columns before Load is
                // called.
                AppServices.ColumnPaths.Add(AppServices.Loads.GetColumns(args.Document), new ConditionGroup(new Condition[] { new ContextKey("IES.TEMP_SCHET"), Invoice.Doctor, DoctorRef.Details }));
                AppServices.Loader.Load(args.Document);
                // StartIdentification takes the cache monitor, so this call from the worker is
                // serialised with other starts and removals.
                StartIdentification(args.Document, args.Recipient, args.RoutingKey);
            }
            finally
            {
                AppServices.ThreadMarks.SetBusy(false);
            }
        }

        /// <summary>
        /// Besides building the filter, this method saves the package with today's date and state
        /// 0. The filter has the same shape as in the IncomingSchet branch without OutPath.
        /// </summary>
        private static ParameterCollection PrepareZapFilter(SchetPackage package)
        {
            AppServices.DateFields.Set(AppServices.DocumentDates.Get(package), AppServices.Clock.Today());
            AppServices.IntFields.Set(AppServices.PackageStates.Get(package), 0);
            AppServices.Persistence.Save(package);
            ParameterCollection filter = new ParameterCollection();
            AppServices.Filters.Add(filter, new FilterClause(new ConditionGroup(new Condition[] { SchetZap.Account, MedicalActResultTypes.AccountEntity.Id }), new ConstantValue(AppServices.Keys.ToGuid(AppServices.EntityKeys.GetKey(package)))));
            ParameterCollection emptyGroup = new ParameterCollection(GroupOperator.Or);
            AppServices.Filters.Add(emptyGroup, new FilterClause(new ConditionGroup((CompareOperator)SchetZap.IdentifiedAt), new ConstantValue((ConstantValue)null), true));
            AppServices.Filters.Add(emptyGroup, new FilterClause(new ConditionGroup((CompareOperator)SchetZap.PersonId), new ConstantValue((ConstantValue)null), true));
            AppServices.Filters.Add(filter, emptyGroup);
            return filter;
        }

        /// <summary>
        /// Returns the default mappings plus one entry linking "IdentificationProcess" to
        /// IES.SCHET.
        /// </summary>
        public override List<ActionDescriptor> GetProcessMappings()
        {
            List<ActionDescriptor> retVal = AppServices.ProcessMappings.GetDefaults(this);
            retVal.Add(new ActionDescriptor("IdentificationProcess", "IES.SCHET"));
            return retVal;
        }

        /// <summary>
        /// The entry is removed while the monitor is held, but the worker is stopped only after the
        /// monitor is released. A key with no entry does nothing.
        /// </summary>
        public void RemoveThread(MedicalActResultTypes.AccountEntity schet)
        {
            InvoiceProcessingThread toDispose = null;
            AsyncMonitor.Enter(this);
            try
            {
                if (innerHashtable.TryGetValue(AppServices.Keys.ToGuid(AppServices.EntityKeys.GetKey(schet)), out toDispose))
                    innerHashtable.Remove(AppServices.Keys.ToGuid(AppServices.EntityKeys.GetKey(schet)));
            }
            finally
            {
                AsyncMonitor.Exit(this);
            }
            if (toDispose != null)
                AppServices.ThreadControl.Stop(toDispose, LockEvent.Shutdown);
        }

        /// <summary>
        /// Запускает идентификацию Schet_ZAP контейнера. Только для ручной идентификации.
        /// </summary>
        /// <param name="schet">Контейнер Schet_ZAP</param>
        /// <param name="recipient">Получатель результата</param>
        /// <param name="routingKey">Ключ маршрутизации</param>
        public void StartIdentification(MedicalActResultTypes.AccountEntity schet, Recipient recipient, string routingKey)
        {
            // Passes true for manual identification. If a worker already exists for this key the
            // call adds nothing, so repeated calls do not start duplicates.
            AsyncMonitor.Enter(this);
            try
            {
                RunDemandIdentificationThread(schet, recipient, true, routingKey);
            }
            finally
            {
                AsyncMonitor.Exit(this);
            }
        }

        /// <summary>
        /// Callers must already hold the monitor on this object. The new worker is stored under the
        /// document key before it is appended to the identificator list.
        /// </summary>
        private void RunDemandIdentificationThread(MedicalActResultTypes.AccountEntity schet, Recipient recipient, bool manualIdentificaion, string routingKey)
        {
            if (!innerHashtable.ContainsKey(AppServices.Keys.ToGuid(AppServices.EntityKeys.GetKey(schet))))
            {
                InvoiceProcessingThread newThread = new InvoiceProcessingThread("SchetZapIdentificationThread", schet, recipient, routingKey);
                innerHashtable.Add(AppServices.Keys.ToGuid(AppServices.EntityKeys.GetKey(schet)), newThread);
                AppServices.Identificators.Append(newThread);
            }
        }

        /// <summary>
        /// Обновление таблицы истории загрузки счетов
        /// </summary>
        /// <param name="schetID">ID счета</param>
        /// <param name="userId">ID пользователя, кто загружал счет</param>
        public static void UpdateLoadHistory(Guid schetID, string userId)
        {
            // Any exception is logged and swallowed, so the caller is not told whether the update
            // happened.
            try
            {
                EntityQuery query = new EntityQuery("IES.SCHET_LOAD_HISTORY");
                query.Filter = new FilterClause(SchetLoadHistory.Schet, new ConstantValue(schetID));
                query.MaxRows = 1;
                // Only UserId and LoadState are requested, the two fields written back below.
                AppServices.ColumnLists.Add(AppServices.QueryColumns.Get(query), SchetLoadHistory.UserId);
                AppServices.ColumnLists.Add(AppServices.QueryColumns.Get(query), SchetLoadHistory.LoadState);
                ExecutionPlan plan = AppServices.Queries.Execute(query);
                // With MaxRows 1 the count is 0 or 1. With no history row for the invoice nothing
                // is written, and with one row the user is set, the state becomes 1 and the row is
                // saved.
                if (AppServices.Plans.Count(plan) == 1)
                {
                    SchetLoadHistory unicEl = (SchetLoadHistory)AppServices.PlanItems.Get(plan, 0);
                    AppServices.TextFields.Set(AppServices.HistoryUsers.Get(unicEl), AppServices.TextFormatter.Format("", userId));
                    AppServices.IntFields.Set(AppServices.HistoryStates.Get(unicEl), 1);
                    AppServices.Persistence.Save(unicEl);
                }
            }
            catch (Exception ex)
            {
                AppServices.Log.Error(AppServices.TextFormatter.Format("Ошибка обновление истории загрузки счета: {0}", AppServices.VersionFormatter.ToText(ex)));
            }
        }

        private partial class ThreadArguments
        {
        }
    }
}
