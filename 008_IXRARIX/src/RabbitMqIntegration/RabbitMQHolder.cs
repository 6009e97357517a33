/*
 * Runs RabbitMQ receive threads for each queue record and handles the server processes that start
 * or stop those threads and send account results out through a message queue. Each thread is an
 * SdThread stored in innerHashtable under a key built from the queue's primary key and also handed
 * to GlobalTools.Controller. ToggleQueue and RestartClientThreads change that map only while
 * holding the sync writer lock. Sd_PrepareToWork creates client threads for active queue records,
 * ExecuteProcess dispatches the process names that GetProcessDescriptors registers, and
 * SendSchetResult builds and sends one result message. StopAllThreads waits for every stored
 * thread and then unregisters the holder from the controller.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using GEst.Expression;
using IXRARIX.Entities;
using IXRARIX.Server;
using RaldaVia.Common;
using RaldaVia.Server;
using RaldaVia.SDProcessing;
using RaldaVia.Tools;
using RaldaVia.WebApi;

namespace RabbitMqIntegration
{
    /// <summary>
    /// The holder's state is innerHashtable: client thread keys have the form "PK_k", where k is
    /// the index in FK_ClientQueues, and the queue's own thread key is the bare PK. For example, PK
    /// 7 with two client queues uses keys "7_0", "7_1" and "7".
    /// </summary>
    public sealed class RabbitMqHolder : CompanySettingsSource<string, object>
    {
        public RabbitMqHolder()
        {
            this.WatcherName = @"";
            // Makes this object reachable through Instance, so other code can call ToggleQueue or
            // StopReceiveThread without holding a reference to it.
            Instance = this;
            innerHashtable = new Dictionary<string, object>();
        }

        /// <summary>
        /// The base reset runs first, then the thread map is replaced, so no earlier SdThread entry
        /// survives the reset.
        /// </summary>
        protected override void ResetStorage()
        {
            base.ResetStorage();
            innerHashtable = new Dictionary<string, object>();
        }

        /// <summary>
        /// With isStart true, this replaces each client thread with a WantToWork thread and adds an
        /// AlwaysWork thread under the bare PK key. With isStart false, it only recreates the
        /// client threads in Break mode, and the PK-keyed thread is left as it is.
        /// </summary>
        public void ToggleQueue(RABBIT_QUEUE instance, bool isStart)
        {
            if (isStart)
            {
                sync.AcquireWriterLock();
                try
                {
                    for (int k = 0; k < instance.FK_ClientQueues.Count; k++)
                    {
                        // Client keys depend only on the position in FK_ClientQueues, so if that
                        // collection is reordered or shrinks, the same key can point to a
                        // different client queue.
                        string key = string.Format("{0}_{1}", instance.PK_RABBIT_QUEUE, k);
                        // The old entry is removed first because InitializeVariables uses
                        // Dictionary.Add, which throws ArgumentException on a duplicate key.
                        // Removal only drops the map reference; the old thread is not waited on
                        // here.
                        if (innerHashtable.TryGetValue(key, out _))
                        {
                            innerHashtable.Remove(key);
                        }
                        // Client threads get the OGRN with the suffix "RWHQ" as their first
                        // argument and the integration path as their second argument, unlike the
                        // queue-level thread added below.
                        GlobalTools.Controller.Add(InitializeVariables($"{instance.ESB_OGRN}RWHQ", instance.ESB_INTEGRATION_PATH, key, instance, SdThread.TypeEnum.WantToWork));
                    }

                    if (innerHashtable.TryGetValue(instance.PK_RABBIT_QUEUE.ToString(), out _))
                    {
                        innerHashtable.Remove(instance.PK_RABBIT_QUEUE.ToString());
                    }

                    // The queue-level thread passes the plain OGRN and the OGRN with the suffix
                    // "RWH", and it runs as AlwaysWork. Only the start path of ToggleQueue creates
                    // it.
                    GlobalTools.Controller.Add(InitializeVariables(instance.ESB_OGRN, $"{instance.ESB_OGRN}RWH", instance.PK_RABBIT_QUEUE.ToString(), instance, SdThread.TypeEnum.AlwaysWork));
                }
                finally
                {
                    sync.ReleaseWriterLock();
                }
            }
            else
            {
                // Stopping by toggle does not wait for any thread; it replaces the client threads
                // with Break-mode ones.
                RestartClientThreads(instance);
            }
        }

        /// <summary>
        /// Shared by ToggleQueue(false), startup and the IQPRabbitStart process. For each client
        /// queue index it swaps the map entry for a new Break-mode SdThread built from the plain
        /// OGRN and the integration path, and registers that thread with the controller.
        /// </summary>
        private void RestartClientThreads(RABBIT_QUEUE instance)
        {
            sync.AcquireWriterLock();
            try
            {
                for (int k = 0; k < instance.FK_ClientQueues.Count; k++)
                {
                    string key = string.Format("{0}_{1}", instance.PK_RABBIT_QUEUE, k);
                    if (innerHashtable.TryGetValue(key, out _))
                    {
                        innerHashtable.Remove(key);
                    }
                    // The argument order differs from the WantToWork client threads in
                    // ToggleQueue, where the first argument has the suffix "RWHQ".
                    GlobalTools.Controller.Add(InitializeVariables(instance.ESB_OGRN, instance.ESB_INTEGRATION_PATH, key, instance, SdThread.TypeEnum.Break));
                }
            }
            finally
            {
                sync.ReleaseWriterLock();
            }
        }

        /// <summary>
        /// Waits up to 15 seconds for the thread stored under key to stop. An unknown key does
        /// nothing, and the entry stays in the map afterwards, so a later start must remove it
        /// before adding a new one.
        /// </summary>
        public void StopReceiveThread(string key)
        {
            sync.AcquireReaderLock();
            try
            {
                if (innerHashtable.TryGetValue(key, out var sdt))
                {
                    // ReaderWriterLock.UpgradeToWriterLock gives exclusive access while waiting.
                    // The returned cookie must be passed back to DowngradeFromWriterLock so that
                    // the reader lock released in the outer finally is still held.
                    LockCookie lc = sync.UpgradeToWriterLock();
                    try
                    {
                        // A timeout is only logged; the method returns normally and the caller
                        // gets no signal that the thread is still running.
                        if (!((SdThread)sdt).WaitAllThreadsStop(TimeSpan.FromSeconds(15)))
                        {
                            LogService.Add("RabbitMQHolder: Stop by hand. MessageReceiveThread exit timeout.");
                        }
                    }
                    finally
                    {
                        sync.DowngradeFromWriterLock(ref lc);
                    }
                }
            }
            finally
            {
                sync.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Extends the base list with the process names that ExecuteProcess handles, each paired
        /// with the entity type it applies to.
        /// </summary>
        public override List<ProcessDescriptor> GetProcessDescriptors()
        {
            List<ProcessDescriptor> result = base.GetProcessDescriptors();
            result.Add(new ProcessDescriptor("IQPRabbitStart", "IES.INTEGRATION_QUEUE"));
            result.Add(new ProcessDescriptor("IQPRabbitStop", "IES.INTEGRATION_QUEUE"));
            result.Add(new ProcessDescriptor("SendOuterResultToLPU", "IES.MTR_SCHET_OUT"));
            result.Add(new ProcessDescriptor("SendResultToLPUByHand", "IES.MTR_SCHET_LPU"));
            // The same process name is registered for a second entity type; ExecuteProcess
            // separates the two by checking the parent entity's runtime type.
            result.Add(new ProcessDescriptor("SendResultToLPUByHand", "IES.SIGNED_MESSAGE"));

            return result;
        }

        /// <summary>
        /// At startup, loads every RABBIT_QUEUE with its responses and entity type name, then
        /// creates Break-mode client threads for each queue that has at least one client queue.
        /// </summary>
        protected override void Sd_PrepareToWork(Dictionary<string, object> arg)
        {
            base.Sd_PrepareToWork(arg);
            EntityQuery query = new EntityQuery("IES.RABBIT_QUEUE");
            query.Paths.Add(new AllFields());
            query.Paths.Add(new GEst.Expression.Path(new PathSegment[] { INTEGRATION_QUEUE.sicQueueResponses, new AllFields() }));
            query.Paths.Add(new GEst.Expression.Path(new PathSegment[] { INTEGRATION_QUEUE.sipEntityType, RaldaVia.Entities.ENTITIES.siaEntName }));
            // The selection keeps records with state 1 whose IsUsingHolder flag is null or false,
            // so a flag set to true excludes a queue from startup here.
            ConditionGroup condition = new ConditionGroup(GroupOperator.And);
            condition.Add(new EqualCondition(INTEGRATION_QUEUE.sichState, new ConstantValue(1)));
            ConditionGroup usingHolder = new ConditionGroup(GroupOperator.Or);
            usingHolder.Add(new EqualCondition(RABBIT_QUEUE.siaIsUsingHolder, new ConstantValue(null)));
            usingHolder.Add(new EqualCondition(RABBIT_QUEUE.siaIsUsingHolder, new ConstantValue(false)));
            condition.Add(usingHolder);
            query.Condition = condition;
            foreach (RABBIT_QUEUE queue in query.Select())
            {
                // A queue with no client queues would produce no keys in RestartClientThreads, so
                // it is skipped.
                if (queue.FK_ClientQueues.Count > 0)
                {
                    ToggleQueue(queue, false);
                }
            }
        }

        /// <summary>
        /// Waits up to 60 seconds for each stored thread in turn, so several slow threads can add
        /// up their timeouts. Timeouts are logged and do not stop the loop. The holder is removed
        /// from the controller only after every wait has finished.
        /// </summary>
        protected override void StopAllThreads()
        {
            foreach (var item in innerHashtable.Values)
            {
                if (!((SdThread)item).WaitAllThreadsStop(TimeSpan.FromSeconds(60)))
                {
                    LogService.Add("RabbitMQHolder: OnStop. MessageReceiveThread exit timeout.");
                }
            }
            GlobalTools.Controller.Remove(this);
        }

        /// <summary>
        /// Creates the SdThread and records it under key d; the caller still has to pass the
        /// returned thread to GlobalTools.Controller. Add throws if d is already present, so
        /// callers remove the key first.
        /// </summary>
        private SdThread InitializeVariables(string a, string c, string d, RABBIT_QUEUE instance, SdThread.TypeEnum typeEnum)
        {
            var result = new SdThread(instance, a, c, typeEnum);
            innerHashtable.Add(d, result);
            return result;
        }

        /// <summary>
        /// Dispatches on the process name. Every exception that escapes a branch lands in the catch
        /// at the end, which reports false plus the flattened error under "error". A name that
        /// matches no case adds nothing to output.
        /// </summary>
        public override void ExecuteProcess(RaldaVia.Common.Process instance, ProcessOutput output)
        {
            try
            {
                switch (instance.icName)
                {
                    // Despite the name, this recreates the client threads in Break mode through
                    // RestartClientThreads, exactly as startup does.
                    case "IQPRabbitStart":
                        {
                            var rabbit = (RABBIT_QUEUE)instance.icParentEntity;
                            RestartClientThreads(rabbit);
                            output.Add(instance, true);
                            break;
                        }
                    // Waits for each client thread by the same "PK_k" keys; the queue-level thread
                    // under the bare PK is not touched.
                    case "IQPRabbitStop":
                        {
                            var rabbit = (RABBIT_QUEUE)instance.icParentEntity;
                            for (int k = 0; k < rabbit.FK_ClientQueues.Count; k++)
                            {
                                // Each key is waited on separately, with its own 15-second limit.
                                StopReceiveThread(string.Format("{0}_{1}", rabbit.PK_RABBIT_QUEUE, k));
                            }
                            output.Add(instance, true);
                            break;
                        }
                    // Loads the outgoing account's cases, groups those that have outer act items
                    // by the originating MTR_SCHET_LPU account, and sends one error file to each
                    // group's destination. A failed send is logged in that group's log row and
                    // does not stop the other groups.
                    case "SendOuterResultToLPU":
                        {
                            var schetOut = (MTR_SCHET_OUT)instance.icParentEntity;

                            schetOut.Paths.Add(new GEst.Expression.Path(new PathSegment[] { SCHET.sicSchetZaps, SCHET_ZAP.sicSchetSluchs, new EntityNameSegment("IES.MTR_SCHET_SLUCH"), MTR_SCHET_SLUCH.sipOmsSchetSluch, SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet, new EntityNameSegment("IES.MTR_SCHET_LPU"), OMS_SCHET.sipCODE_MO }));
                            schetOut.Paths.Add(new GEst.Expression.Path(new PathSegment[] { SCHET.sicSchetZaps, SCHET_ZAP.sicSchetSluchs, new EntityNameSegment("IES.MTR_SCHET_SLUCH"), MTR_SCHET_SLUCH.sipOmsSchetSluch, SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet, SCHET.siaSchetMOID }));
                            schetOut.Paths.Add(new GEst.Expression.Path(new PathSegment[] { SCHET.sicSchetZaps, SCHET_ZAP.sicSchetSluchs, new EntityNameSegment("IES.MTR_SCHET_SLUCH"), MTR_SCHET_SLUCH.sipOmsSchetSluch, SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet, new EntityNameSegment("IES.MTR_SCHET_LPU"), OMS_SCHET.sipCODE_MO }));
                            schetOut.Paths.Add(new GEst.Expression.Path(new PathSegment[] { SCHET.sicSchetZaps, SCHET_ZAP.sicSchetSluchs, new EntityNameSegment("IES.MTR_SCHET_SLUCH"), MTR_SCHET_SLUCH.sipOmsSchetSluch, SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet, new EntityNameSegment("IES.OMS_SCHET"), OMS_SCHET.sipCODE_MO, F003_MO.siaMCOD }));
                            schetOut.Paths.Add(new GEst.Expression.Path(new PathSegment[] { SCHET.sicSchetZaps, SCHET_ZAP.sicSchetSluchs, new EntityNameSegment("IES.MTR_SCHET_SLUCH"), SCHET_SLUCH.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicOuterActItems }));
                            schetOut.Paths.Add(new GEst.Expression.Path(new PathSegment[] { SCHET.sicSchetZaps, SCHET_ZAP.sicSchetSluchs, new EntityNameSegment("IES.MTR_SCHET_SLUCH"), SCHET_SLUCH.sipSchetSluchMain, new EntityNameSegment("IES.MTR_SCHET_SLUCH"), MTR_SCHET_SLUCH.sipOmsSchetSluch, SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet, new EntityNameSegment("IES.MTR_SCHET_LPU"), OMS_SCHET.sipCODE_MO }));
                            schetOut.Paths.Add(new GEst.Expression.Path(new PathSegment[] { SCHET.sicSchetZaps, SCHET_ZAP.sicSchetSluchs, new EntityNameSegment("IES.MTR_SCHET_SLUCH"), MTR_SCHET_SLUCH.sipOmsSchetSluch, SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet, SCHET.siaSchetMOID }));
                            schetOut.Paths.Add(new GEst.Expression.Path(new PathSegment[] { SCHET.sicSchetZaps, SCHET_ZAP.sicSchetSluchs, new EntityNameSegment("IES.MTR_SCHET_SLUCH"), SCHET_SLUCH.sipSchetSluchMain, new EntityNameSegment("IES.MTR_SCHET_SLUCH"), MTR_SCHET_SLUCH.sipOmsSchetSluch, SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet, new EntityNameSegment("IES.MTR_SCHET_LPU"), OMS_SCHET.sipCODE_MO }));
                            schetOut.Paths.Add(new GEst.Expression.Path(new PathSegment[] { SCHET.sicSchetZaps, SCHET_ZAP.sicSchetSluchs, new EntityNameSegment("IES.MTR_SCHET_SLUCH"), MTR_SCHET_SLUCH.sipOmsSchetSluch, SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet, new EntityNameSegment("IES.OMS_SCHET"), OMS_SCHET.sipCODE_MO, F003_MO.siaMCOD }));
                            schetOut.Paths.Add(new GEst.Expression.Path(new PathSegment[] { SCHET.silOuterAct, OUTER_ACT.silOuterActFile, RaldaVia.Entities.FILE.siaName }));
                            schetOut.Paths.Add(new GEst.Expression.Path(SCHET.sichSchetType));
                            schetOut.Paths.Add(new GEst.Expression.Path(SCHET.sichSchetKind));
                            PropsLocator.DataProcessing(schetOut);
                            // Groups are keyed by the Guid of the originating account. For
                            // example, three qualifying cases, two from account A and one from
                            // account B, give two entries and therefore two messages.
                            Dictionary<Guid, List<OMS_SCHET_SLUCH>> slucheByMO = new Dictionary<Guid, List<OMS_SCHET_SLUCH>>();

                            string NewFileName = schetOut.OuterAct.OuterActFile.Name;

                            foreach (var zap in schetOut.SCHET_ZAPs)
                            {
                                foreach (MTR_SCHET_SLUCH sluch in ((SCHET_ZAP)zap).SCHET_SLUCHs)
                                {
                                    // A case qualifies if it links either to its own source case
                                    // or to a main case, and its accomplished record has at least
                                    // one outer act item.
                                    if (sluch.FK_OmsSchetSluch != null || sluch.FK_SchetSluchMain != null)
                                    {
                                        if (sluch.SchetSluchAccomplished.OuterActItems.Count > 0)
                                        {
                                            // SCHET_TYPE 0 takes the source case directly from the
                                            // case. Any other type follows FK_SchetSluchMain to
                                            // the main case and uses that case's source case.
                                            if (schetOut.SCHET_TYPE == 0)
                                            {
                                                MTR_SCHET_LPU instance2 = (MTR_SCHET_LPU)sluch.FK_OmsSchetSluch.SchetZap.Schet;
                                                if (!slucheByMO.ContainsKey(instance2.Guid))
                                                {
                                                    slucheByMO.Add(instance2.Guid, new List<OMS_SCHET_SLUCH>());
                                                }
                                                slucheByMO[instance2.Guid].Add(sluch.FK_OmsSchetSluch);
                                            }
                                            else
                                            {
                                                // This path dereferences the main case, so a case
                                                // that has only FK_OmsSchetSluch set and a non-zero
                                                // type ends in the outer catch.
                                                MTR_SCHET_SLUCH sluchOrd = (MTR_SCHET_SLUCH)sluch.FK_SchetSluchMain;
                                                MTR_SCHET_LPU instance2 = (MTR_SCHET_LPU)sluchOrd.FK_OmsSchetSluch.SchetZap.Schet;
                                                if (!slucheByMO.ContainsKey(instance2.Guid))
                                                {
                                                    slucheByMO.Add(instance2.Guid, new List<OMS_SCHET_SLUCH>());
                                                }
                                                slucheByMO[instance2.Guid].Add(sluchOrd.FK_OmsSchetSluch);
                                            }
                                        }
                                    }
                                }
                            }

                            RABBIT_QUEUE iELogIDQueue = MainWork.MessageSendingWorker.GetIELogRabbitQueue();
                            // All sends go to the single queue returned by GetIELogRabbitQueue;
                            // only the destination OGRN and the message id change per group.
                            foreach (var item in slucheByMO)
                            {
                                // Every case in a group comes from the same account, so the first
                                // element is enough to find the account, its PK_SCHET and
                                // ESB_OGRN.
                                MTR_SCHET_LPU lpu = (MTR_SCHET_LPU)item.Value[0].SchetZap.Schet;
                                string schetMOID = lpu.SCHET_LPU.PK_SCHET.ToString();
                                string destOgrn = lpu.ESB_OGRN;

                                LOG_ROW_DATA_BUS iELog = (LOG_ROW_DATA_BUS)VarsDataBaseExtension.Create("IES.LOG_ROW_DATA_BUS", true);
                                iELog.XML_JSON_DATA = schetMOID;
                                iELog.ID = "SchetOuterResult";
                                iELog.PK_INT_QUEUE = "SendOuterResultToLPU";
                                iELog.Singled = false;
                                iELog.SINGLED_DATE = 1;
                                // TS_REQUEST keeps only the date part (midnight), while
                                // TS_RESPONSE keeps the full current time.
                                iELog.TS_REQUEST = DateTime.Now.Date;
                                iELog.TS_RESPONSE = DateTime.Now;

                                // The log row is inserted in finally, so every group leaves a
                                // record. A failed send stores the exception text in ERROR.
                                try
                                {
                                    VcMqWork mqWork = new VcMqWork();
                                    DataFiles files = new DataFiles();
                                    files.DestOgrn = destOgrn;
                                    files.File = new DataFile(NewFileName + ".txt", item.Value.IngroupFLK("OuterErrors"));
                                    mqWork.Send(iELogIDQueue, schetMOID, files, "OuterResult", true, SendingPersistent.Persistent);
                                }
                                catch (Exception ex) { iELog.ERROR = ex.ToString(); LogService.Add(ex.ToString()); }
                                finally { iELog.Insert(); }
                            }
                            // The process reports success even if some or all sends failed;
                            // failures are visible only in the log rows and LogService.
                            output.Add(instance, true);
                            break;
                        }
                    // Handles two parent types: an MTR_SCHET_LPU account is sent under its
                    // PK_SCHET with optional signatures taken from the target tag, and a
                    // SIGNED_MESSAGE is sent with its signed files and then saved.
                    case "SendResultToLPUByHand":
                        {
                            if (instance.icParentEntity is MTR_SCHET_LPU lpu)
                            {
                                // The tag must be a Dictionary<string, byte[]> if present; any
                                // other type makes the cast throw, and the outer catch reports
                                // false.
                                object tag = instance.GetTargetEntityTag("SignedInfo");
                                Dictionary<string, byte[]> signs = null;
                                if (tag != null)
                                    signs = (Dictionary<string, byte[]>)tag;
                                lpu.Paths.Add(SCHET.siaSchetMOID);
                                lpu.Paths.Add(new GEst.Expression.Path(new PathSegment[] { OMS_SCHET.sipCODE_MO, F003_MO.siaMCOD }));
                                PropsLocator.DataProcessing(lpu);
                                RABBIT_QUEUE iELogIDQueue = MainWork.MessageSendingWorker.GetIELogRabbitQueue();
                                // Without an IE log queue nothing is sent, and the process reports
                                // false.
                                if (iELogIDQueue != null)
                                {
                                    try
                                    {
                                        SendSchetResult(lpu, iELogIDQueue, lpu.SCHET_LPU.PK_SCHET.ToString(), signs, "SchetResult(ByHand)", null);

                                        output.Add(instance, true);
                                    }
                                    catch (Exception ex)
                                    {
                                        LogService.Add(ex.ToString());
                                        output.Add(instance, false);
                                    }
                                }
                                else
                                {
                                    output.Add(instance, false);
                                }
                            }
                            else if (instance.icParentEntity is SIGNED_MESSAGE)
                            {
                                RABBIT_QUEUE iELogIDQueue = MainWork.MessageSendingWorker.GetIELogRabbitQueue();
                                if (iELogIDQueue != null)
                                {
                                    // The load fetches the linked account's MOID and MCOD plus the
                                    // name and content of every signed act file.
                                    SIGNED_MESSAGE message = (SIGNED_MESSAGE)instance.icParentEntity;
                                    message.Paths.Add(new GEst.Expression.Path(new PathSegment[] { SIGNED_MESSAGE.sipSchetAct, SCHET_ACT.sipSchet, SCHET.siaSchetMOID }));
                                    message.Paths.Add(new GEst.Expression.Path(new PathSegment[] { SIGNED_MESSAGE.sipSchetAct, SCHET_ACT.sipSchet, new EntityNameSegment("IES.MTR_SCHET_LPU"), OMS_SCHET.sipCODE_MO, F003_MO.siaMCOD }));
                                    message.Paths.Add(new GEst.Expression.Path(new PathSegment[] { SIGNED_MESSAGE.sicSignedActFiles, RaldaVia.Entities.FILE.siaName }));
                                    message.Paths.Add(new GEst.Expression.Path(new PathSegment[] { SIGNED_MESSAGE.sicSignedActFiles, RaldaVia.Entities.FILE.siaContent }));
                                    PropsLocator.DataProcessing(message);

                                    // File names become dictionary keys, so two signed files with
                                    // the same name make Add throw, and the outer catch reports
                                    // false before anything is sent.
                                    Dictionary<string, byte[]> Signs = new Dictionary<string, byte[]>();
                                    foreach (SIGNED_ACT_FILE outerActItem in message.SignedActFiles)
                                    {
                                        byte[] fileContent = outerActItem.Content;
                                        Signs.Add(outerActItem.Name, fileContent);
                                    }

                                    string filename = message.GenerateName(new GEst.Expression.Path(new PathSegment[] { SIGNED_MESSAGE.sipSchetAct, SCHET_ACT.sipSchet, new EntityNameSegment("IES.MTR_SCHET_LPU"), OMS_SCHET.sipCODE_MO, F003_MO.siaMCOD }));
                                    // The timestamp is set before sending and saved by Insert in
                                    // finally, whether or not the send succeeds.
                                    message.SIGNED_MESSAGE_TS = DateTime.Now;
                                    // Send errors are only logged here, so this branch still
                                    // reports true after a failed send as long as Insert succeeds.
                                    try
                                    {
                                        SendSchetResult((MTR_SCHET_LPU)message.SCHET_ACT.Schet, iELogIDQueue, filename, Signs, "SchetResult(ByHand)", null);
                                    }
                                    catch (Exception ex)
                                    {
                                        LogService.Add(ex.ToString());
                                    }
                                    finally
                                    {
                                        message.Insert();
                                    }

                                    output.Add(instance, true);
                                }
                                else
                                {
                                    output.Add(instance, false);
                                }
                            }
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                // Output gets false plus the flattened exception under "error", even if a branch
                // had already added a result for this process.
                output.Add(instance, false);
                output.Add("error", ex.Flatten());
                LogService.Add($"RabbitMQPrepare: {ex}");
            }
        }

        /// <summary>
        /// Applies the queue's RESULT_TRANSFORM to the account, evaluates it into the message XML,
        /// attaches the generated FLK and signature files or the caller's files, and sends the
        /// result persistently to the account's ESB_OGRN under filename.
        /// </summary>
        public void SendSchetResult(SCHET instance, RABBIT_QUEUE queue, string filename, Dictionary<string, byte[]> additionalxml, string name, string INDENTIFIER = null)
        {
            VcMqWork workMQ = new VcMqWork();
            DataFilesAd data = new DataFilesAd();
            // The same parsed lexem both fills the entity mapping and, after Load, produces the
            // XML, so the mapping must be applied before loading.
            Lexem lexem = LexemParser.Parse(queue.RESULT_TRANSFORM);
            EntityMapping mapping = new EntityMapping();
            lexem.FillMapping(mapping);
            instance.ApplyMapping(mapping);
            instance.Paths.Add(new GEst.Expression.Path(SCHET.siaSchetMOID));
            instance.Paths.Add(new GEst.Expression.Path(new PathSegment[] { SCHET.silSchetFile, RaldaVia.Entities.FILE.siaName }));
            instance.Load(false);

            data.DestOgrn = instance.ESB_OGRN;
            data.Content = new DataContent() { Xml = lexem.Evaluate(instance, null).ToString() };
            // INDENTIFIER is sent in SessionOKATO only when it is non-empty; both callers in this
            // class pass null.
            if (!string.IsNullOrEmpty(INDENTIFIER))
            {
                data.SessionOKATO = INDENTIFIER;
            }
            // If several FLK files are produced, each one overwrites FlkFile and the last one
            // wins.
            foreach (KeyValuePair<string, SingleResult> result in instance.CreateFileResult(queue, null, false).Files)
            {
                switch (result.Value.Type)
                {
                    case SingleResult.SRType.Flk:
                        {
                            data.FlkFile = new DataFile(result.Key, (byte[])result.Value.File);
                            break;
                        }
                    // Generated signature files are attached only when the caller supplied no
                    // files of its own; otherwise the caller's files replace them.
                    case SingleResult.SRType.Signature:
                        {
                            if (additionalxml == null)
                            {
                                data.Content.NSIZipFiles.Add(new DataFile(result.Key, (byte[])result.Value.File));
                            }
                            break;
                        }
                }
            }

            // Caller files whose extension is exactly ".sig" go to NSISig, with the last one
            // winning. The comparison is case-sensitive, so "a.SIG" lands in NSIZipFiles.
            if (additionalxml != null)
            {
                foreach (var additionalPair in additionalxml)
                {
                    if (System.IO.Path.GetExtension(additionalPair.Key) == ".sig")
                    {
                        data.NSISig = new DataFile(additionalPair.Key, additionalPair.Value, true);
                    }
                    else
                    {
                        data.Content.NSIZipFiles.Add(new DataFile(additionalPair.Key, additionalPair.Value, true));
                    }
                }
            }

            // The message is sent with the persistent delivery setting, using the name argument
            // ("SchetResult(ByHand)" from both callers here).
            workMQ.Send(queue, filename, data, name, true, SendingPersistent.Persistent);
        }
    }
}
