/*
 * Runs identification and follow-up processing for one billing account on a server thread, then
 * hands the result to the exchange channel the thread was built with. The constructor saves the
 * account, channel and routing key, and works out exportPath once, based on the account type and
 * channel type. TryRunCycle hands the thread to CycleRunner on each cycle and marks processing as
 * busy while it runs. CompleteIdentification checks the account's records, moves the account
 * through numbered statuses while it runs procedures, and exports or publishes the result. It then
 * drops the account from the identification cache. The static SendInvoiceRequests loads an account
 * and writes its export files into a channel folder, which may be a per-sender subfolder.
 */
namespace Billing.Invoices {
    using System;
    using System.Threading;
    using RaldaVia.Common;
    using RaldaVia.Common.Logging;
    
    
    public partial class InvoiceProcessingThread : ServerThread {
        
        /// <summary>
        /// Only exportPath depends on the account type here. If no branch below matches, exportPath
        /// stays unset, and CompleteIdentification's file exports then get that value.
        /// </summary>
        public InvoiceProcessingThread(string threadName, 
                MedicalActResultTypes.AccountEntity ts, 
                ExchangeChannel queue, 
                string routingKey) : 
                base(threadName, null) {
            this.stateLock = new System.Threading.ReaderWriterLock();
            this.account = ts;
            this.routingKey = routingKey;
            this.queue = queue;
            // ReceivedInvoice is tested before the MtrClinicInvoice/Invoice branch. A
            // ReceivedInvoice therefore only ever gets a path from a FileExchangeChannel; other
            // channel types leave exportPath unset.
            if ((ts is ReceivedInvoice)) {
                _ = ((RecordCacheBase<string, InsuranceSource.Settings>)(InsuranceSourceCache.EmptyCast)).GetValues()[0];
                FileExchangeChannel jour_ = (this.queue as FileExchangeChannel);
                // Subfolders apply only when the UseSubfolders flag is both non-null and true. In
                // that case the path is the channel path joined with the invoice sender's code,
                // such as "<channelPath>/<senderCode>".
                if (((jour_ != null) 
                            && ((AppServices.NullChecks.IsNull(AppServices.FileChannelFlags.GetUseSubfolders(jour_)) != true) 
                            && (AppServices.BooleanValues.IsTrue(AppServices.FileChannelFlags.GetUseSubfolders(jour_)) 
                            == true)))) {
                    this.exportPath = 
                        AppServices.Paths.Combine(
                            AppServices.Strings.ToText(
                                AppServices.ChannelPaths.GetPath(jour_)), 
                            AppServices.Strings.ToText(
                                AppServices.SenderCodes.GetCode(
                                    AppServices.InvoiceSenders.GetSender((ReceivedInvoice)(ts)))));
                    // The returns keep the subfolder path from being overwritten by the plain
                    // channel path set just below.
                    return;
                }
                // This is a file channel without subfolders, or one whose flag is null or false,
                // so the channel path is used as is.
                if ((jour_ != null)) {
                    this.exportPath = 
                        AppServices.Strings.ToText(
                            AppServices.ChannelPaths.GetPath(jour_));
                    return;
                }
            }
            else {
                // For these account types any non-null channel supplies a path, not only a file
                // channel. CompleteIdentification still exports only when the channel is a
                // FileExchangeChannel.
                if (((ts is MtrClinicInvoice) || (ts is Invoice))) {
                    if ((this.queue != null)) {
                        this.exportPath = 
                            AppServices.Strings.ToText(
                                AppServices.ChannelPaths.GetPath(this.queue));
                    }
                }
            }
        }
        
        /// <summary>
        /// The interval is always set first, so the caller gets CycleInterval even when the cycle
        /// throws.
        /// </summary>
        protected override bool TryRunCycle(out System.TimeSpan timeSpan) {
            timeSpan = CycleInterval;
            try {
                AppServices.ProcessingState.SetBusy(true);
                // The result comes straight from CycleRunner. An exception turns into false once
                // it has been logged.
                return AppServices.CycleRunner.Run(this);
            }
            catch (System.Exception e) {
                AppServices.Log.Write(
                    AppServices.VersionFormatter.Format(e), 
                    "SchetZapItendificationHolder", 
                    LogLevel.Error);
            }
            finally {
                // The busy flag is cleared on both success and failure, so it never stays set
                // after a cycle.
                AppServices.ProcessingState.SetBusy(false);
            }
            return false;
        }
        
        /// <summary>
        /// Returns true and leaves the cache entry in place when no matching IES.SCHET_ZAP rows
        /// exist. Otherwise it processes the account by type, removes it from the identification
        /// cache and returns false.
        /// </summary>
        private bool CompleteIdentification() {
            EntityQuery db = new EntityQuery("IES.SCHET_ZAP");
            ParameterCollection op = new ParameterCollection();
            // The base filter matches rows whose account id equals this account's id. The
            // type-specific filters below further limit this to accounts whose status field equals
            // 2.
            AppServices.FilterBuilder.Add(op, new FilterClause(new Condition(new ConditionGroup(new Condition[] {
                                RecordFields.AccountField, 
                                MedicalActResultTypes.AccountEntity.IdField}), 
                            new ConstantValue(AppServices.Identifiers.ToId(AppServices.EntityIds.GetId(this.account))))));
            if ((this.account is MtrClinicInvoice)) {
                AppServices.FilterBuilder.Add(op, new FilterClause(new Condition(new ConditionGroup(new Condition[] {
                                    RecordFields.AccountField, 
                                    new ContextKey("IES.MTR_SCHET_LPU"), 
                                    MtrClinicInvoice.StatusField}), 
                                new ConstantValue(2))));
            }
            else {
                if ((this.account is Invoice)) {
                    AppServices.FilterBuilder.Add(op, new FilterClause(new Condition(new ConditionGroup(new Condition[] {
                                        RecordFields.AccountField, 
                                        new ContextKey("IES.OMS_SCHET"), 
                                        Invoice.StatusField}), 
                                    new ConstantValue(2))));
                }
            }
            ((FilterableQuery)(db)).Parameters = op;
            // With zero matching rows nothing is changed or saved, and the account stays cached
            // for a later attempt.
            if ((AppServices.QueryResults.GetCount(AppServices.QueryRunner.Execute(db)) == 0)) {
                return true;
            }
            if ((this.account is ReceivedInvoice)) {
                Invoice local_jour = ((Invoice)(this.account));
                // Status 4 is saved before the two procedures run and is replaced by status 1
                // afterwards. A failure in between leaves the invoice saved as 4.
                AppServices.StatusValues.Set(
                    AppServices.InvoiceStatuses.Get(local_jour), 
                    4);
                AppServices.EntityStore.Save(local_jour);
                System.Collections.Hashtable param = new System.Collections.Hashtable();
                AppServices.HashtableValues.Set(param, "SchetID", AppServices.EntityKeys.GetKey(this.account));
                // The same SchetID hashtable is reused for both procedures. SetWait(true) is set
                // on each so they run one after another, sp_SetInsurance first.
                RaldaVia.Common.Process process = AppServices.ProcessFactory.CreateProcedure("sp_SetInsurance", param);
                AppServices.ProcessOptions.SetWait(process, true);
                AppServices.ProcessRunner.Run(process);
                RaldaVia.Common.Process process_2 = AppServices.ProcessFactory.CreateProcedure("sp_SetInsuranceByHistory", param);
                AppServices.ProcessOptions.SetWait(process_2, true);
                AppServices.ProcessRunner.Run(process_2);
                // Bit 16 of the first insurance source's options turns on expertise. For example,
                // options 18 gives 18 & 16 = 16, so it runs, while options 4 gives 0, so it is
                // skipped.
                if (((AppServices.Flags.ToInt32(
                        AppServices.SourceOptions.Get(
                            ((RecordCacheBase<string, InsuranceSource.Settings>)(InsuranceSourceCache.EmptyCast)).GetValues()[0])) 
                                & 16) 
                                == 16)) {
                    AppServices.ProcessRunner.Run(
                        new RaldaVia.Common.Process("ExpertiseSchet", local_jour));
                }
                AppServices.StatusValues.Set(
                    AppServices.InvoiceStatuses.Get(local_jour), 
                    1);
                AppServices.EntityStore.Save(local_jour);
                // The channel id is converted through Identifiers.ToId, so a null queue would
                // reach ChannelIds.GetId here.
                AppServices.ResultExporter.Export(
                    local_jour, 
                    this.exportPath, 
                    AppServices.Identifiers.ToId(
                        AppServices.ChannelIds.GetId(this.queue)));
            }
            else {
                // Only the first cached InsuranceSource.Settings entry drives the cashiering,
                // expertise and skip decisions in this branch.
                if ((this.account is MtrClinicInvoice)) {
                    MtrClinicInvoice local_jour = ((MtrClinicInvoice)(this.account));
                    InsuranceSource.Settings dss = ((RecordCacheBase<string, InsuranceSource.Settings>)(InsuranceSourceCache.EmptyCast)).GetValues()[0];
                    try {
                        // Cashiering and expertise are independent checks and can both run. For
                        // example, FullCashiering true with options 20 (20 & 4 = 4) goes to status
                        // 6, then status 3, then on to the identification statuses below.
                        if (((AppServices.NullChecks.IsNull(AppServices.SourceSettings.GetFullCashiering(dss)) != true) 
                                    && (AppServices.BooleanValues.IsTrue(AppServices.SourceSettings.GetFullCashiering(dss)) 
                                    == true))) {
                            AppServices.StatusValues.Set(
                                AppServices.MtrInvoiceStatuses.Get(local_jour), 
                                6);
                            AppServices.EntityStore.Save(local_jour);
                            AppServices.ProcessRunner.Run(
                                new RaldaVia.Common.Process("FullTFOMSCashiering", local_jour));
                        }
                        // Bit 4 of the options triggers ExpertiseSchet. Status 3 is saved before
                        // the process starts.
                        if (((AppServices.Flags.ToInt32(
                                AppServices.SourceOptions.Get(dss)) 
                                    & 4) 
                                    == 4)) {
                            AppServices.StatusValues.Set(
                                AppServices.MtrInvoiceStatuses.Get(local_jour), 
                                3);
                            AppServices.EntityStore.Save(local_jour);
                            AppServices.ProcessRunner.Run(
                                new RaldaVia.Common.Process("ExpertiseSchet", local_jour));
                        }
                    }
                    catch (System.Exception e) {
                        // On any failure from cashiering or expertise, the invoice is saved with
                        // status 5 and the error is written to the error journal against its id.
                        AppServices.StatusValues.Set(
                            AppServices.MtrInvoiceStatuses.Get(local_jour), 
                            5);
                        AppServices.EntityStore.Save(local_jour);
                        AppServices.ErrorJournal.Write(
                            AppServices.Identifiers.ToId(
                                AppServices.EntityIds.GetId(local_jour)), 
                            AppServices.VersionFormatter.Format(e));
                        // The rethrow skips identification, publishing, export and cache removal,
                        // so the account stays cached.
                        throw;
                    }
                    // Unless SkipIdentification is true, the status goes 4, then identification
                    // requests are sent, then 1. When skipping, the invoice is set to status 8
                    // instead.
                    if ((AppServices.BooleanValues.IsTrue(AppServices.SourceSettings.GetSkipIdentification(dss)) 
                                != true)) {
                        AppServices.StatusValues.Set(
                            AppServices.MtrInvoiceStatuses.Get(local_jour), 
                            4);
                        AppServices.EntityStore.Save(local_jour);
                        // The record ids are cast with "as". If GetRecordIds returns something
                        // other than List<Guid>, Send receives null.
                        AppServices.IdentificationRequests.Send(
                            AppServices.RecordSelector.GetRecordIds(this.account, 
                                null) as System.Collections.Generic.List<System.Guid>);
                        AppServices.StatusValues.Set(
                            AppServices.MtrInvoiceStatuses.Get(local_jour), 
                            1);
                        AppServices.EntityStore.Save(local_jour);
                    }
                    else {
                        AppServices.StatusValues.Set(
                            AppServices.MtrInvoiceStatuses.Get(local_jour), 
                            8);
                        AppServices.EntityStore.Save(local_jour);
                    }
                    // Publishing needs both a RabbitMqChannel and a non-empty routing key. Its
                    // errors are only logged, so a failed publish does not stop the file export
                    // below.
                    if (((this.queue is RabbitMqChannel) 
                                && (AppServices.Checks.IsNullOrEmpty(this.routingKey) != true))) {
                        try {
                            AppServices.QueuePublisher.Publish(
                                Integration.RabbitMqHolder.instance, 
                                local_jour, 
                                (this.queue as RabbitMqChannel), 
                                this.routingKey, 
                                null, 
                                "SchetOuterResult", 
                                null);
                        }
                        catch (System.Exception e) {
                            AppServices.ErrorLog.Write(
                                AppServices.VersionFormatter.Format(e));
                        }
                    }
                    MtrClinicInvoice ___jour = ((MtrClinicInvoice)(this.account));
                    // File export needs a FileExchangeChannel and a non-null exportPath. Both come
                    // from the constructor and do not change afterwards.
                    if (((this.queue is FileExchangeChannel) 
                                && (this.exportPath != null))) {
                        AppServices.ResultExporter.Export(
                            ___jour, 
                            this.exportPath, 
                            AppServices.Identifiers.ToId(
                                AppServices.ChannelIds.GetId(this.queue)));
                    }
                }
                else {
                    // Ordinary invoices only run sp_AfterALRITOCheck and set status 1. The status
                    // is saved in this branch, and no export happens.
                    if ((this.account is Invoice)) {
                        System.Collections.Hashtable param = new System.Collections.Hashtable();
                        AppServices.HashtableValues.Set(param, "SchetID", AppServices.EntityKeys.GetKey(this.account));
                        RaldaVia.Common.Process process = AppServices.ProcessFactory.CreateProcedure("sp_AfterALRITOCheck", param);
                        AppServices.ProcessOptions.SetWait(process, true);
                        AppServices.ProcessRunner.Run(process);
                        AppServices.StatusValues.Set(
                            AppServices.InvoiceStatuses.Get(((Invoice)(this.account))), 
                            1);
                        AppServices.EntityStore.Save(((Invoice)(this.account)));
                    }
                }
            }
            // Reached only by paths that did not throw and did find matching rows, which is when
            // the false result means the account has been handled.
            AppServices.CacheEntries.Remove(
                SchetIdentification.IdentificationThreadCache.Instance, 
                this.account);
            return false;
        }
        
        /// <summary>
        /// Prepares one account for export. It resets its messages, adds related data to load,
        /// loads it, picks the target folder for the channel found from rsreestrId, writes the
        /// export files and may send the account automatically.
        /// </summary>
        public static void SendInvoiceRequests(MedicalActResultTypes.AccountEntity ts, string poczta_ppd, System.Guid rsreestrId) {
            // Replaces any earlier message list on the account, so messages from a previous run do
            // not carry over.
            AppServices.EntityMessages.Set(
                ts, new MessageList());
            // The three includes load record persons, OMS invoice doctor details and MTR bill
            // details. They must be added before EntityLoader.Load for that load to include them.
            AppServices.IncludeLists.Add(
                AppServices.LoadIncludes.Get(ts), 
                new ConditionGroup(new Condition[] {
                            MedicalActResultTypes.AccountEntity.RecordsField, 
                            RecordLinkFields.PersonField}));
            AppServices.IncludeLists.Add(
                AppServices.LoadIncludes.Get(ts), 
                new ConditionGroup(new Condition[] {
                            new ContextKey("IES.OMS_SCHET"), 
                            Invoice.DoctorField, 
                            DoctorRef.DetailsField}));
            AppServices.IncludeLists.Add(
                AppServices.LoadIncludes.Get(ts), 
                new ConditionGroup(new Condition[] {
                            new ContextKey("IES.MTR_SCHET"), 
                            Bill.DetailsField}));
            AppServices.EntityLoader.Load(ts);
            InsuranceSource.Settings dss = ((RecordCacheBase<string, InsuranceSource.Settings>)(InsuranceSourceCache.EmptyCast)).GetValues()[0];
            // A channel that is missing or is not a FileExchangeChannel gives null here. Then ppd
            // stays null and no files are written.
            FileExchangeChannel jour_ = (AppServices.ChannelLookup.Find(dss, rsreestrId) as FileExchangeChannel);
            string ppd = ((jour_ != null) ? AppServices.Strings.ToText(AppServices.ChannelPaths.GetPath(jour_)) : null);
            // When subfolders are on, an Invoice uses its sender code and a Bill its sender as the
            // subfolder name. If that value is empty, ppd stays at the plain channel path.
            if (((jour_ != null) 
                        && (AppServices.NullChecks.IsNull(AppServices.FileChannelFlags.GetUseSubfolders(jour_)) != true) 
                        && (AppServices.BooleanValues.IsTrue(AppServices.FileChannelFlags.GetUseSubfolders(jour_)) 
                        == true))) {
                string f2_rk = System.String.Empty;
                string f3_rk = System.String.Empty;
                if ((ts is Invoice)) {
                    f2_rk = 
                        AppServices.Strings.ToText(
                            AppServices.SenderCodes.GetCode(
                                AppServices.InvoiceSenders.GetSender((Invoice)(ts))));
                }
                else {
                    if ((ts is Bill)) {
                        f3_rk = 
                            AppServices.Strings.ToText(
                                AppServices.BillSenders.GetSender((Bill)(ts)));
                    }
                }
                // The subfolder is created if missing, so the file writes below can target it
                // directly.
                if ((AppServices.Checks.IsNullOrEmpty(f2_rk) != true)) {
                    ppd = 
                        AppServices.Paths.Combine(
                            AppServices.Strings.ToText(
                                AppServices.ChannelPaths.GetPath(jour_)), f2_rk);
                    if ((AppServices.Checks.DirectoryExists(ppd) != true)) {
                        AppServices.Directories.Create(ppd);
                    }
                }
                else {
                    if ((AppServices.Checks.IsNullOrEmpty(f3_rk) != true)) {
                        ppd = 
                            AppServices.Paths.Combine(
                                AppServices.Strings.ToText(
                                    AppServices.ChannelPaths.GetPath(jour_)), f3_rk);
                        if ((AppServices.Checks.DirectoryExists(ppd) != true)) {
                            AppServices.Directories.Create(ppd);
                        }
                    }
                }
            }
            // Export happens only when the channel has at least one request. With zero requests no
            // package is built and nothing is written.
            if (((jour_ != null) 
                        && (AppServices.Sizes.Count(AppServices.ChannelRequests.Get(jour_)) > 0))) {
                ExportPackage rk = AppServices.ExportBuilder.Build(ts, jour_, null, false);
                ActTask _RereconciledSchetDataX = null;
                // With UseArchive true, every package file goes into one FileSet named
                // rk.ArchiveName. That set is serialized and written as a single file at the end
                // instead of one file per entry.
                if ((AppServices.BooleanValues.IsTrue(AppServices.FileChannelFlags.GetUseArchive(jour_)) 
                            == true)) {
                    _RereconciledSchetDataX = new ActTask();
                    _RereconciledSchetDataX.Files = new FileSet();
                    _RereconciledSchetDataX.Files.FileName = rk.ArchiveName;
                }
                foreach (System.Collections.Generic.KeyValuePair<string, ExportFileData> kvp in rk.Files) {
                    if ((AppServices.BooleanValues.IsTrue(AppServices.FileChannelFlags.GetUseArchive(jour_)) 
                                == true)) {
                        ExportFile PersonRecordSchema = new ExportFile();
                        PersonRecordSchema.FileName = kvp.Key;
                        PersonRecordSchema.Content = ((byte[])(kvp.Value.Data));
                        AppServices.FileSetItems.Get(_RereconciledSchetDataX.Files).Add(PersonRecordSchema);
                    }
                    else {
                        // Without an archive, each package entry is written as its own file named
                        // by its key in ppd, and an existing file of that name is overwritten.
                        AppServices.FileWriter.WriteAllBytes(
                            AppServices.Paths.Combine(ppd, kvp.Key), ((byte[])(kvp.Value.Data)));
                    }
                }
                if ((AppServices.BooleanValues.IsTrue(AppServices.FileChannelFlags.GetUseArchive(jour_)) 
                            == true)) {
                    AppServices.FileWriter.WriteAllBytes(
                        AppServices.Paths.Combine(ppd, _RereconciledSchetDataX.Files.FileName), AppServices.FileSetSerializer.Serialize(_RereconciledSchetDataX.Files));
                }
            }
            // Auto-send applies only to a ReceivedInvoice, and only when AutoSend on the first
            // insurance source settings is non-null and true. It happens after the files are
            // written.
            if (((ts is ReceivedInvoice) 
                        && (AppServices.NullChecks.IsNull(AppServices.SourceSettings.GetAutoSend(dss)) != true) 
                        && (AppServices.BooleanValues.IsTrue(AppServices.SourceSettings.GetAutoSend(dss)) == true))) {
                AppServices.EntityStore.Send(ts);
            }
        }
        /// <summary>
        /// Sets the shared CycleInterval that TryRunCycle hands back on every cycle for all
        /// instances, built from the value 10.
        /// </summary>
        static InvoiceProcessingThread() {
            CycleInterval = AppServices.Intervals.Create(((double)(10)));
        }
    }
}
