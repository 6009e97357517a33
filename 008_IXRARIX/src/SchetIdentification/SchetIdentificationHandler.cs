/*
 * Runs account identification for "IdentificationProcess" requests and hands every other process
 * to the base handler. The branch taken depends on the sender's type: TEMP_SCHET, MTR_SCHET_LPU or
 * OMS_SCHET. Each branch first runs a one-row query to see whether the account has matching
 * SCHET_ZAP records or matching expertise errors. If it does, it builds message packs with
 * FomsProcessMessagePack and, depending on settings, createPackageByXml, then calls
 * StartIdentification, either directly or from a background thread. Workers are kept in
 * innerHashtable, keyed by account ID, under lock(this), and failures set the account status to 5
 * and write the error into the load history.
 */
namespace SchetIdentification {
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using RaldaVia.Common;
    using RaldaVia.Entities;
    using RaldaVia.Tools;
    using IXRARIX.Entities;
    using RaldaVia.SDProcessing;
    using GEst.Expression;
    using OA;
    using RaldaVia.Expressions;
    using RaldaVia.Expressions.SQL;
    using RaldaVia.Expressions.Operators;
    using GEst.Entities;
    using System.Data.SqlTypes;
    using System.Data.Common;
    using GEst.Tools.PerformanceCounters;
    using RaldaVia.Reporting;
    using BusinessDiagramModel;
    using GEst.Common;
    using System.Threading.Channels;
    using NHapi.Base.Model;
    using NHapi.Model.V25.Datatype;
    using NHapi.Model.V25.Message;
    using NHapi.Model.V25.Group;
    using NHapi.Model.V25.Segment;
    using cq = SchetIdentification;
    using System.Xml.Xsl;
    using RaldaVia.Crypto;
    using ExcelDataReader;
    using OpenPop.Pop3;
    using System.Web;
    using FOMS_algorithms;
    using FOMS_commons;
    using WELTELIN.Server;
    using RaldaVia.Tools.Reservation;
    using System.IO.Compression;
    using Billing;
    
    public partial class SchetIdentificationHandler : SettingsRuntime.SettingsMap<Guid, SchetZapWorker> {
        
        /// <summary>
        /// Sets Instance to the object being built. Any later instance therefore replaces the one
        /// created by the static constructor.
        /// </summary>
        public SchetIdentificationHandler() : 
                base() {
            lockProvider = new ServerCriticalSection<string>();
            InitScriptVariables(this, "");
            Instance = this;
            innerHashtable = new Dictionary<Guid, SchetZapWorker>();
        }
        
        /// <summary>
        /// Runs the instance constructor once per type load, so Instance is set before any static
        /// member is used.
        /// </summary>
        static SchetIdentificationHandler() {
            Instance = new SchetIdentificationHandler();
        }
        
        /// <summary>
        /// Replaces the worker dictionary after the base reset. Entries are dropped without Stop
        /// being called on them; StopAllThreads is the method that stops workers.
        /// </summary>
        protected override void ResetState() {
            base.ResetState();
            innerHashtable = new Dictionary<Guid, SchetZapWorker>(); 
        }
        
        /// <summary>
        /// Stops every registered worker, then wakes all threads waiting on this object's monitor.
        /// Monitor.PulseAll throws SynchronizationLockException unless the calling thread holds
        /// lock(this), so callers must already be inside that lock.
        /// </summary>
        protected override void StopAllThreads() {
            foreach (var th in innerHashtable) { th.Value.Stop(HolderBase.Default); }
            Monitor.PulseAll(this);
        }
        
        /// <summary>
        /// Only the process named "IdentificationProcess" is handled here. Its sender is tested
        /// against three entity types in turn, and a sender of any other type falls through without
        /// any action.
        /// </summary>
        public override void HandleProcess(RaldaVia.Common.Process process, ProcessOutput output) {
            if (process.Name == "IdentificationProcess")
            {
            // A TEMP_SCHET takes one of two routes. Without an "OutPath" parameter it builds the
            // pack and identifies inline. With one, it may hand the work to a background thread
            // and report the result to a folder queue.
            if (process.Sender is TEMP_SCHET sender)
            {
                // Reads the first COMPANY_SETTINGS entry of the current holder, so at least one
                // entry is required.
                var settings = ((SettingsRuntime.SettingsMap<string, COMPANY_SETTINGS>)CompanySettingsHolder.CurrentHolder).GetValues()[0];
                
                if (process.GetParameterValue("OutPath") == null)
                {
                    // The condition selects SCHET_ZAP rows of this account, ANDed with an OrElse
                    // group of null comparisons on FAM and FAM_P. Those comparisons pass true as
                    // the third argument.
                    ConditionGroup searchCondition = new ConditionGroup();
                    searchCondition.AddQuery(new FilterModel.FilterCondition(
                            new Path(new ExpressionCore.PathSegment[] { SCHET_ZAP.sipSchet, SCHET.siaSchetID }), 
                            new ValueModel.ConstantValue(sender.GetID())));
                    ConditionGroup condition1 = new ConditionGroup(ConditionType.OrElse);
                    condition1.AddQuery(new FilterModel.FilterCondition(
                            new Path(SCHET_ZAP.siaFAM), 
                            new ValueModel.ConstantValue(null), true));
                    condition1.AddQuery(new FilterModel.FilterCondition(
                            new Path(SCHET_ZAP.siaFAM_P), 
                            new ValueModel.ConstantValue(null), true));
                    searchCondition.AddQuery(condition1);

                    QueryModel.EntityQuery isHasZapQuery = new QueryModel.EntityQuery("IES.SCHET_ZAP", searchCondition);
                    // Only existence matters, so the query fetches a portion of one object and the
                    // result is compared with zero.
                    isHasZapQuery.ObjectsInPortionCount = 1;

                    if (isHasZapQuery.Execute().Count > 0)
                    {
                      // The "as" cast yields null if the pack is of another type. When
                      // HANDLING_SCHET_STOMA is 3, that pack is also passed to the XML step before
                      // identification starts with no output queue or routing key. If no records
                      // match, the method returns without doing anything.
                      FOMS_MESSAGE_PACK package = FomsProcessMessagePack(searchCondition, Convert.ToInt32(settings.HANDLING_SCHET), false, false) as FOMS_MESSAGE_PACK;
                      if (Convert.ToInt32(settings.HANDLING_SCHET_STOMA) == 3) { createPackageByXml(searchCondition, package, false); } 
                      StartIdentification(sender, null, null);
                    return;
                    } 
                }
                else
                {
                    // new Guid throws FormatException if "OutPath" is not a valid GUID string.
                    // RoutingKey is optional and stays null when absent.
                    Guid outPath = new Guid(process.GetParameterValue("OutPath").ToString());
                    string routingKey = process.GetParameterValue("RoutingKey")?.ToString();
                    // foldQueue is null when the queue for this path is not a FOLDER_QUEUE, and in
                    // that case no result is sent at the end of the branch.
                    FOLDER_QUEUE foldQueue = settings.GetFolderQueueForPath(outPath) as FOLDER_QUEUE;
                    // The stomatology route runs only when HANDLING_SCHET_STOMA is set and
                    // nonzero. Null and zero both skip straight to the expertise check.
                    if (settings.HANDLING_SCHET_STOMA != null && Convert.ToInt32(settings.HANDLING_SCHET_STOMA) != 0)
                    {
                        ConditionGroup searchCondition = new ConditionGroup();
                        searchCondition.AddQuery(new FilterModel.FilterCondition(
                                new Path(new ExpressionCore.PathSegment[] { SCHET_ZAP.sipSchet, SCHET.siaSchetID }), 
                                new ValueModel.ConstantValue(sender.GetID())));
                        ConditionGroup condition1 = new ConditionGroup(ConditionType.OrElse);
                        condition1.AddQuery(new FilterModel.FilterCondition(
                                new Path(SCHET_ZAP.siaFAM), 
                                new ValueModel.ConstantValue(null), true));
                        condition1.AddQuery(new FilterModel.FilterCondition(
                                new Path(SCHET_ZAP.siaFAM_P), 
                                new ValueModel.ConstantValue(null), true));
                        searchCondition.AddQuery(condition1);
                        // Same condition as the inline route, plus a comparison of SMO with null
                        // that does not pass the extra flag.
                        searchCondition.AddQuery(new FilterModel.FilterCondition(
                                new Path(SCHET_ZAP.sipSMO), 
                                new ValueModel.ConstantValue(null)));

                        QueryModel.EntityQuery isHasZapQuery = new QueryModel.EntityQuery("IES.SCHET_ZAP", searchCondition);
                        isHasZapQuery.ObjectsInPortionCount = 1;

                        if (isHasZapQuery.Execute().Count > 0)
                        {
                            // Status 0 and the current time are saved before the thread starts, so
                            // the account shows as in progress while schetGenerating runs.
                            sender.Status.Value = 0;
                            sender.StatusDate.Value = DateTime.Now;
                            moDebugManager.UpdateObject(sender);

                            // A background thread does not keep the process alive. HandleProcess
                            // returns at once, and schetGenerating later builds the pack and
                            // starts identification from the context filled in below.
                            Thread thread = new Thread(schetGenerating);
                            thread.IsBackground = true;
                            
                            ThreadContext context = new ThreadContext();
                            context.Sender = sender;
                            context.RoutingKey = routingKey;
                            context.SearchCondition = searchCondition;
                            context.OutQueue = foldQueue;
                            thread.Start(context); 
                        return;
                        } 
                    }

                    // Bit 16 of AUTO_EXPERTISE enables expertise for this route. For example,
                    // AUTO_EXPERTISE = 20 gives 20 & 16 = 16, so expertise starts here, and bit 4
                    // also enables it in the MTR_SCHET_LPU branch.
                    if ((Convert.ToInt32(settings.AUTO_EXPERTISE) & 16) == 16)
                    {
                        ProcessManager.StartProcess(new RaldaVia.Common.Process("ExpertiseSchet", sender));
                    }
                    // The queue's own GUID is the one passed as outPath.
                    if (foldQueue != null) { sendSchetResultStoma(sender, Convert.ToBoolean(foldQueue.CONSTANTA), outPath); }
                    return;
                }
            } 
            else
            {
            if (process.Sender is MTR_SCHET_LPU sender1)
            {
                // Any exception in this branch sets status 5, records the error in the load
                // history and is rethrown to the caller.
                try
                {
                var settings = ((SettingsRuntime.SettingsMap<string, COMPANY_SETTINGS>)CompanySettingsHolder.CurrentHolder).GetValues()[0];
                object routingKeyValue = process.GetParameterValue("RoutingKey");
                object outPathValue = process.GetParameterValue("OutPath");
                // Unlike the TEMP_SCHET route, a missing RoutingKey becomes an empty string rather
                // than null.
                string routingKey = string.Empty;
                INTEGRATION_QUEUE foldQueue = null;
                if (routingKeyValue != null)
                {
                    routingKey = routingKeyValue.ToString();
                }

                ConditionGroup searchCondition;
                QueryResult zapResult;
                // OutPath is optional here. Without it foldQueue stays null, and neither
                // result-sending branch below runs.
                if (outPathValue != null)
                {
                    Guid outPath = new Guid(process.GetParameterValue("OutPath").ToString());
                    foldQueue = settings.GetFolderQueueForPath(outPath);
                }

                // SchetMOID is added to the fields to load before the sender is loaded.
                sender1.LoadFields.Add(SCHET.siaSchetMOID);
                moDebugManager.LoadObject(sender1);
                // Besides building the condition, this call saves status 0 and today's date on the
                // sender.
                searchCondition = getMtrSluchSearchCondition(sender1);

                QueryModel.EntityQuery isHasZapQuery = new QueryModel.EntityQuery("IES.SCHET_ZAP", searchCondition);
                isHasZapQuery.ObjectsInPortionCount = 1;
                zapResult = isHasZapQuery.Execute();

                // Identification needs HANDLING_MTR_SCHET to be set and nonzero, and also at least
                // one matching record. The pack mode itself comes from HANDLING_SCHET;
                // HANDLING_MTR_SCHET only gates this branch and selects the XML step when it
                // equals 3.
                if (settings.HANDLING_MTR_SCHET != null && Convert.ToInt32(settings.HANDLING_MTR_SCHET) != 0 && zapResult.Count > 0)
                {
                    FOMS_MESSAGE_PACK package = FomsProcessMessagePack(searchCondition, Convert.ToInt32(settings.HANDLING_SCHET), true, false) as FOMS_MESSAGE_PACK;
                    if (Convert.ToInt32(settings.HANDLING_MTR_SCHET) == 3)
                    {
                        package = createPackageByXml(searchCondition, package, false) as FOMS_MESSAGE_PACK;
                    }
                    StartIdentification(sender1, foldQueue, routingKey);
                }
                else
                {
                    // When identification is skipped, the status moves through saved values. It is
                    // set to 3 first; if MTR_OUT_PATH is set it goes to 4 while child processing
                    // is started and then to 1, and otherwise it goes to 8.
                    sender1.Status.Value = 3;
                    moDebugManager.UpdateObject(sender1);
                    if ((Convert.ToInt32(settings.AUTO_EXPERTISE) & 4) == 4)
                    {
                        ProcessManager.StartProcess(new RaldaVia.Common.Process("ExpertiseSchet", sender1));
                    }
                    if (!string.IsNullOrEmpty(settings.MTR_OUT_PATH))
                    {
                        sender1.Status.Value = 4;
                        moDebugManager.UpdateObject(sender1);
                        // The result of sendMtrSchetProcess is cast with "as", so a value that is
                        // not a List<Guid> arrives as null.
                        BusinessProcess.InitChildSchetsProcessing(BusinessProcess.sendMtrSchetProcess(sender1, null) as List<Guid>);
                        sender1.Status.Value = 1;
                        moDebugManager.UpdateObject(sender1);
                    }
                    else
                    {
                        sender1.Status.Value = 8;
                        moDebugManager.UpdateObject(sender1);
                    }
                    // The result is reported by queue type. A RABBIT_QUEUE gets a "SchetResult"
                    // message through SchetResultHandler.Instance, and a FOLDER_QUEUE goes through
                    // sendSchetResultStoma with the queue's own ID.
                    if (foldQueue is RABBIT_QUEUE) { RabbitMqSender.SendFomsMessage(cq.SchetResultHandler.Instance, sender1, foldQueue as RABBIT_QUEUE, routingKey, null, "SchetResult", null); } 
                    else if (foldQueue is FOLDER_QUEUE) { sendSchetResultStoma(sender1, Convert.ToBoolean(foldQueue.CONSTANTA), foldQueue.GetID()); }
                }
                } 
                catch(Exception e)
                {
                    sender1.Status.Value = 5;
                    moDebugManager.UpdateObject(sender1);

                    SetLoadHistoryError(sender1.GetID(), e.ToString());

                    throw;
                }
            }
            else
            {
                // For an OMS_SCHET, identification is driven by expertise errors rather than by
                // the FAM fields.
                if (process.Sender is OMS_SCHET sender2)
                {
                    var settings = ((SettingsRuntime.SettingsMap<string, COMPANY_SETTINGS>)CompanySettingsHolder.CurrentHolder).GetValues()[0];
                    ConditionGroup searchCondition1 = new ConditionGroup();
                    // The path runs from ACT_ITEM_ERROR through the act item, the accomplished
                    // case and the SCHET_ZAP to the account. The OrElse group accepts error codes
                    // "110", "111" or "114".
                    searchCondition1.AddQuery(new FilterModel.FilterCondition(
                            new Path(new ExpressionCore.PathSegment[] { ACT_ITEM_ERROR.sipSchetActItem, SCHET_ACT_ITEM.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sipSchetZap, SCHET_ZAP.sipSchet }), 
                            new ValueModel.ConstantValue(sender2.GetID())));
                    ConditionGroup condition = new ConditionGroup(ConditionType.OrElse);
                    condition.AddQuery(new FilterModel.FilterCondition(
                            new Path(new ExpressionCore.PathSegment[] { ACT_ITEM_ERROR.sipExpertiseError, EXPERTISE_ERROR.siaCode }), 
                            new ValueModel.ConstantValue("110")));
                    condition.AddQuery(new FilterModel.FilterCondition(
                            new Path(new ExpressionCore.PathSegment[] { ACT_ITEM_ERROR.sipExpertiseError, EXPERTISE_ERROR.siaCode }), 
                            new ValueModel.ConstantValue("111")));
                    condition.AddQuery(new FilterModel.FilterCondition(
                            new Path(new ExpressionCore.PathSegment[] { ACT_ITEM_ERROR.sipExpertiseError, EXPERTISE_ERROR.siaCode }), 
                            new ValueModel.ConstantValue("114")));
                    searchCondition1.AddQuery(condition);

                    QueryModel.EntityQuery isHasErrorQuery = new QueryModel.EntityQuery("IES.ACT_ITEM_ERROR", searchCondition1);
                    isHasErrorQuery.ObjectsInPortionCount = 1;

                    if (isHasErrorQuery.Execute().Count > 0)
                    {

                        // Status 0 and the time are saved only when at least one such error
                        // exists. Otherwise the method ends without any change.
                        sender2.Status.Value = 0;
                        sender2.StatusDate.Value = DateTime.Now;
                        moDebugManager.UpdateObject(sender2);

                        ConditionGroup schetSluchSearchCondition = new ConditionGroup();
                        schetSluchSearchCondition.AddQuery(new FilterModel.FilterCondition(
                                new Path(new ExpressionCore.PathSegment[] { SCHET_ZAP.sipSchet, SCHET.siaSchetID }), 
                                new ValueModel.ConstantValue(sender2.GetID())));

                        string[] errorCodes = new string[] { "110", "111", "114" };

                        // The nested query keeps SCHET_ZAP rows that have a SCHET_SLUCH whose act
                        // item carries an error with one of the same three codes, matched with In.
                        // The pack therefore covers only the affected records.
                        DeathInfoQuery sluchQuery = new DeathInfoQuery();
                        sluchQuery.Path = new Path(SCHET_ZAP.sicSchetSluchs);
                        sluchQuery.EntityType = "IES.SCHET_SLUCH";

                        DeathInfoQuery errorQuery = new DeathInfoQuery();
                        errorQuery.Path = new Path(new ExpressionCore.PathSegment[] { SCHET_SLUCH.silSchetActItem, SCHET_ACT_ITEM.sicActItemErrors });
                        errorQuery.EntityType = "IES.ACT_ITEM_ERROR";
                        errorQuery.Condition = new FilterModel.FilterCondition(
                                new Path(new ExpressionCore.PathSegment[] { ACT_ITEM_ERROR.sipExpertiseError, EXPERTISE_ERROR.siaCode }), 
                                new ValueModel.ConstantValue(errorCodes), 
                                ComparisonOperator.In);
                        sluchQuery.Condition = errorQuery;
                        schetSluchSearchCondition.AddQuery(sluchQuery);

                        // This route has no XML step. The returned pack is not used, and
                        // identification starts with no queue or routing key.
                        FomsProcessMessagePack(schetSluchSearchCondition, Convert.ToInt32(settings.HANDLING_SCHET), true, false);

                        StartIdentification(sender2, null, null);
                        return;
                    }
                } 
            }
            }
            }
            else
            {
                base.HandleProcess(process, output);
            }
        }
        
        /// <summary>
        /// Runs on the background thread started by HandleProcess and receives a ThreadContext. The
        /// thread is flagged with SetThreadBack(true) here and reset in the finally block.
        /// </summary>
        void schetGenerating(object state) {
            PerformanceCounters.SetThreadBack(true);
            try
            {
            var p = (ThreadContext)state;
            var settings = ((SettingsRuntime.SettingsMap<string, COMPANY_SETTINGS>)CompanySettingsHolder.CurrentHolder).GetValues()[0];
            try
            {
                // The "ERZGenLock" key serializes this status update with other holders of the
                // same key. The timestamp saved in HandleProcess is overwritten with today's date
                // without a time part.
                lockProvider.Enter("ERZGenLock");
                p.Sender.StatusDate.Value = DateTime.Today;
                moDebugManager.UpdateObject(p.Sender);
            }
            finally
            {
                lockProvider.Leave("ERZGenLock");
            }
            // HANDLING_SCHET_STOMA selects the pack work. 1 builds only the message pack, 2 runs
            // only the XML step with no pack, and 3 builds the pack and passes it to the XML step.
            // Any other value skips both steps, but identification still starts.
            if (Convert.ToInt32(settings.HANDLING_SCHET_STOMA) == 1)
            {
                FomsProcessMessagePack(p.SearchCondition, Convert.ToInt32(settings.HANDLING_SCHET), true, false);
            }
            else if (Convert.ToInt32(settings.HANDLING_SCHET_STOMA) == 2)
            {
                createPackageByXml(p.SearchCondition, null, true);
            }
            else if (Convert.ToInt32(settings.HANDLING_SCHET_STOMA) == 3)
            {
                // This is a direct cast, so a non-null pack of another type throws
                // InvalidCastException and is caught below.
                FOMS_MESSAGE_PACK package = (FOMS_MESSAGE_PACK)FomsProcessMessagePack(p.SearchCondition, Convert.ToInt32(settings.HANDLING_SCHET), false, false);
                createPackageByXml(p.SearchCondition, package, true);
            }
            
            // Adds the F003_MO MCOD value, reached through the TEMP_SCHET's CODE_MO reference, to
            // the fields loaded before the worker starts.
            p.Sender.LoadFields.Add(new Path(new ExpressionCore.PathSegment[] { new EntityTypeLookup.EntityReference("IES.TEMP_SCHET"), OMS_SCHET.sipCODE_MO, F003_MO.siaMCOD }));
            
            moDebugManager.LoadObject(p.Sender);

            StartIdentification(p.Sender, p.OutQueue, p.RoutingKey);
            }
            catch(Exception e)
            {
                // An exception escaping a thread's start method terminates a .NET process. The
                // error is therefore logged, and the status and history updates are wrapped in
                // their own try so that a second failure is also only logged.
                Logger.WriteError(e.ToString());
                try
                {
                    var failed = ((ThreadContext)state).Sender;
                    failed.Status.Value = 5;
                    moDebugManager.UpdateObject(failed);
                    SetLoadHistoryError(failed.GetID(), e.ToString());
                }
                catch(Exception e2)
                {
                    Logger.WriteError(e2.ToString());
                }
            }
            finally
            {
                 PerformanceCounters.SetThreadBack(false);
            }
        }
        
        /// <summary>
        /// Saves status 0 and today's date on the sender before returning the condition. The
        /// condition has the same shape as the TEMP_SCHET inline route: the account's SCHET_ZAP
        /// rows ANDed with the FAM/FAM_P OrElse group.
        /// </summary>
        static ConditionGroup getMtrSluchSearchCondition(MTR_SCHET_LPU sender) {
            sender.StatusDate.Value = DateTime.Today;
            sender.Status.Value = 0;
            moDebugManager.UpdateObject(sender);
            ConditionGroup schetSluchSearchCondition = new ConditionGroup();
            schetSluchSearchCondition.AddQuery(new FilterModel.FilterCondition(
                new Path(new ExpressionCore.PathSegment[] { SCHET_ZAP.sipSchet, SCHET.siaSchetID }),
                new ValueModel.ConstantValue(sender.GetID())));
            ConditionGroup condition1 = new ConditionGroup(ConditionType.OrElse);
            condition1.AddQuery(new FilterModel.FilterCondition(
                new Path(SCHET_ZAP.siaFAM),
                new ValueModel.ConstantValue(null), true));
            condition1.AddQuery(new FilterModel.FilterCondition(
                new Path(SCHET_ZAP.siaFAM_P),
                new ValueModel.ConstantValue(null), true));
            schetSluchSearchCondition.AddQuery(condition1);
            return schetSluchSearchCondition;
        }
        
        /// <summary>
        /// Adds a mapping that starts "IdentificationProcess" for the IES.SCHET entity type, on top
        /// of the base mappings.
        /// </summary>
        public override List<ProcessModel.ProcessDescriptor> GetProcessMappings() {
            var startList = base.GetProcessMappings();
            startList.Add(new ProcessModel.ProcessDescriptor("IdentificationProcess", "IES.SCHET"));
            return startList;
        }
        
        /// <summary>
        /// An unknown account ID leaves the dictionary unchanged and stops nothing. The worker is
        /// removed under lock(this), but Stop is called after the lock is released, so the lock
        /// covers only the dictionary change.
        /// </summary>
        public void RemoveThread(SCHET schet) {
            SchetZapWorker correctThread = null;

            lock (this)
            {
            if (innerHashtable.TryGetValue(schet.GetID(), out correctThread) ) { innerHashtable.Remove(schet.GetID()); }
            }
            if (correctThread != null) { correctThread.Stop(HolderBase.Default); }
        }
        
        /// <summary>
        /// Holding lock(this) makes the check-and-add in CreateThread atomic with RemoveThread. Two
        /// calls for the same account create only one worker; the second finds the key and does
        /// nothing.
        /// </summary>
        public void StartIdentification(SCHET schet, INTEGRATION_QUEUE outQueue, string routingKey) {
            lock (this)
            {
            CreateThread(schet, outQueue, true, routingKey);
            }
        }
        
        /// <summary>
        /// The worker is registered before Start, so a concurrent StartIdentification already sees
        /// it.
        /// </summary>
        private void CreateThread(SCHET schet, INTEGRATION_QUEUE outQueue, bool b, string routingKey) {
            if (!innerHashtable.ContainsKey(schet.GetID()))
            {
                var c = new SchetZapWorker("SchetZapIdentificationThread", schet, outQueue, routingKey);
                innerHashtable.Add(schet.GetID(), c);
                c.Start();
            }
        }
        
        /// <summary>
        /// Looks up the SCHET_LOAD_HISTORY entry for the account and updates it only when exactly
        /// one object comes back. The error text is prefixed and saved with LoadResult and State
        /// both set to 1. Exceptions are logged here and not rethrown, so the callers' own error
        /// handling (status 5, rethrow or logging) still runs.
        /// </summary>
        public static void SetLoadHistoryError(Guid loadSchetID, string errorDescription) {
            try
            {
            QueryModel.EntityQuery query = new QueryModel.EntityQuery("IES.SCHET_LOAD_HISTORY");
            query.Condition = new FilterModel.FilterCondition(
                SCHET_LOAD_HISTORY.siaSchet,
                new ValueModel.ConstantValue(loadSchetID));
            query.ObjectsInPortionCount = 1;
            query.Fields.Add(LOAD_HISTORY.siaErrorDescription);
            query.Fields.Add(SCHET_LOAD_HISTORY.sichLoadResult);
            QueryResult result = query.Execute();
            if (result.Count == 1)
            {
                var loadHistoryObj = (SCHET_LOAD_HISTORY)result[0];
                loadHistoryObj.ErrorDescription.Value = string.Format("Ошибка после загрузки {0}", errorDescription);
                loadHistoryObj.LoadResult.Value = 1;
                loadHistoryObj.State.Value = 1;
                moDebugManager.UpdateObject(loadHistoryObj);
            }
            }
            catch(Exception e)
            {
                Logger.WriteError(string.Format("Ошибка обновление истории загрузки счета: {0}", e.ToString()));
            }
        }

        private partial class ThreadContext {
            /// <summary>
            /// Carries the sender, routing key, search condition and output queue from
            /// HandleProcess into schetGenerating. It is filled in before thread.Start and is only
            /// read on the worker thread.
            /// </summary>
            public ThreadContext() : 
                    base() {
            }
        }
    }
}
