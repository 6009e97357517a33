/*
 * Runs the message consumers for each RABBIT_QUEUE record and sends account results, signed acts
 * and attachment answers to that bus. Consumers are QueueFactory objects kept in the inherited
 * innerHashtable under string keys, and every start, stop and replace takes the holder's writer
 * lock. OnStart loads the active queue records and starts consumers for them. The IQPRabbitStart
 * and IQPRabbitStop processes start and stop consumers later through Prepare. The other processes
 * build a result object, and SendToRabbit or RabbitClient.Send publishes it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

using GEst.Common;
using GEst.Expression;
using RaldaVia.Common;

using IXRARIX.Entities;
using IXRARIX.Entities.Holders;


namespace IXRARIX.Server
{
    /// <summary>
    /// Keys in innerHashtable are either "{IntegrationQueueID}_{i}" for numbered consumers or the
    /// bare IntegrationQueueID for a Main consumer, and each value is a QueueFactory.
    /// </summary>
    public sealed class RabbitMQHolder : QueriedCachedDataHolder<string, object>
    {
        /// <summary>
        /// Is set in Initialize from the component provider and is not read anywhere else in this
        /// class.
        /// </summary>
        private ComponentInfo _importRecordHolderInfo;

        /// <summary>
        /// Static, so whichever instance was constructed last is the one other code reaches here.
        /// </summary>
        public static RabbitMQHolder CurrentHolder;

        /// <summary>
        /// The map is created here because StartQueue and OnStop use it directly.
        /// </summary>
        public RabbitMQHolder()
        {
            Description = "Холдер взаимодействия с интеграционной шиной Rabbit";

            CurrentHolder = this;

            innerHashtable = new Dictionary<string, object>();
        }

        /// <summary>
        /// The base initialization runs first, before the provider is used to look up the import
        /// record holder.
        /// </summary>
        public override void Initialize(ComponentInfo info)
        {
            base.Initialize(info);
            _importRecordHolderInfo = info.Provider.GetComponentInfo(ImportRecordHolder.Key);
        }

        /// <summary>
        /// Swaps in a fresh empty map after the base unload. The consumers in the old map get no
        /// TryStop call here.
        /// </summary>
        protected override void OnUnload()
        {
            base.OnUnload();

            innerHashtable = new Dictionary<string, object>();
        }

        /// <summary>
        /// With fromHolder true, two kinds of consumer are built. ThreadCount Secondary consumers
        /// read Input+"RWHQ" and answer to Output. One Main consumer reads Input and answers to
        /// Input+"RWH". With fromHolder false, the call goes to the Simple-consumer overload.
        /// Example: ID 7, ThreadCount 2, Input "in". Keys "7_0" and "7_1" consume "inRWHQ", and key
        /// "7" consumes "in" and replies to "inRWH".
        /// </summary>
        public void StartQueue(RABBIT_QUEUE rq, bool fromHolder)
        {
            if (fromHolder)
            {
                AcquireWriterLock();

                try
                {
                    // If ThreadCount is 0, no numbered consumers are made, but the Main consumer
                    // below is still started.
                    for (int i = 0; i < rq.ThreadCount.Value; i++)
                    {
                        // The thread index makes each key unique within the queue, for example
                        // "7_0", "7_1".
                        string tmpKey = String.Format("{0}_{1}", rq.IntegrationQueueID.Value, i);

                        object tmp;

                        // An existing entry is stopped and removed before the Add in _AddQueue,
                        // which would otherwise throw on the duplicate key.
                        if (innerHashtable.TryGetValue(tmpKey, out tmp))
                        {
                            ((QueueFactory)tmp).TryStop(TimeSpan.FromSeconds(15));
                            innerHashtable.Remove(tmpKey);
                        }
                        
                        // The factory is registered and started while the writer lock is still
                        // held, so no reader sees a half-built entry.
                        _AddQueue(
                            String.Format("{0}RWHQ", rq.Input.Value),
                            rq.Output.Value,
                            tmpKey,
                            rq,
                            QueueFactory.WorkType.Secondary
                        ).Start();
                    }

                    object tmp2;

                    // An existing entry is stopped before it is removed from the map.
                    if (innerHashtable.TryGetValue(rq.IntegrationQueueID.Value.ToString(), out tmp2))
                    {
                        ((QueueFactory)tmp2).TryStop(TimeSpan.FromSeconds(15));
                        innerHashtable.Remove(rq.IntegrationQueueID.Value.ToString());
                    }
                    
                    // The Main consumer uses the bare ID as its key, so the numbered keys above do
                    // not collide with it.
                    _AddQueue(
                        rq.Input.Value,
                        String.Format("{0}RWH", rq.Input.Value),
                        rq.IntegrationQueueID.Value.ToString(),
                        rq,
                        QueueFactory.WorkType.Main
                    ).Start();
                }
                finally
                {
                    ReleaseWriterLock();
                }
            }
            else
            {
                // The private overload takes the writer lock itself, so no lock is held here.
                StartQueue(rq);
            }
        }

        /// <summary>
        /// Starts ThreadCount Simple consumers that read Input and reply to Output. Each one
        /// replaces any consumer already under the same numbered key. The TryStop result is
        /// ignored, so the replacement happens even after a 15-second timeout.
        /// </summary>
        private void StartQueue(RABBIT_QUEUE rq)
        {
            AcquireWriterLock();

            try
            {
                for (int i = 0; i < rq.ThreadCount.Value; i++)
                {
                    string tmpKey = String.Format("{0}_{1}", rq.IntegrationQueueID.Value, i);

                    object tmp;

                    // An existing entry is stopped before it is removed from the map.
                    if (innerHashtable.TryGetValue(tmpKey, out tmp))
                    {
                        ((QueueFactory)tmp).TryStop(TimeSpan.FromSeconds(15));
                        innerHashtable.Remove(tmpKey);
                    }


                    // A failing constructor or Start leaves the consumers from earlier iterations
                    // running and registered, and the exception passes out after the lock is
                    // released.
                    _AddQueue(
                    rq.Input.Value,
                    rq.Output.Value,
                    tmpKey,
                    rq,
                     QueueFactory.WorkType.Simple
                  ).Start();
                }
            }
            finally
            {
                ReleaseWriterLock();
            }
        }
        /// <summary>
        /// Останавливает обработчик очереди с указанным ключом
        /// </summary>
        /// <param name="key">Ключ обработчика в коллекции</param>
        public void StopQueue(string key)
        {
            // The cheap reader-lock check returns early for unknown keys without taking the
            // exclusive writer lock.
            AcquireReaderLock();

            try
            {
                if (!innerHashtable.ContainsKey(key))
                {
                    return;
                }
            }
            finally
            {
                ReleaseReaderLock();
            }

            // The key can change between releasing the reader lock and getting the writer lock, so
            // it is looked up again below.
            AcquireWriterLock();

            try
            {
                object tmpObject;

                // The stopped factory stays in the map. A later StartQueue for the same key stops
                // it again and replaces it.
                if (innerHashtable.TryGetValue(key, out tmpObject))
                {
                    // TryStop returns false when the receive thread does not exit within 15
                    // seconds. That is only traced, and the entry is kept.
                    if (!((QueueFactory)tmpObject).TryStop(TimeSpan.FromSeconds(15)))
                    {
                        TraceWrapper.WriteLine("RabbitMQHolder: Stop by hand. MessageReceiveThread exit timeout.");
                    }
                }
            }
            finally
            {
                ReleaseWriterLock();
            }

        }

        /// <summary>
        /// Declares the company settings holder and the import record holder as dependencies.
        /// Initialize relies on the import record holder's component info.
        /// </summary>
        public override IList<ComponentKey> GetReferences()
        {
            IList<ComponentKey> list = base.GetReferences();
            list.Add(new ComponentKey("IES", "CompanySettingsHolder"));
            list.Add(ImportRecordHolder.Key);
            return list;
        }
        /// <summary>
        /// Binds each process name to the entity type it runs on. SendResultToLPUByHand is bound to
        /// two types, and Prepare branches on the object's runtime type to tell them apart.
        /// </summary>
        public override List<GEst.Common.ProcessKey> GetProcessKeys()
        {
            List<GEst.Common.ProcessKey> list = base.GetProcessKeys();
            list.Add(new GEst.Common.ProcessKey("IQPRabbitStart", "IES.INTEGRATION_QUEUE"));
            list.Add(new GEst.Common.ProcessKey("IQPRabbitStop", "IES.INTEGRATION_QUEUE"));
            list.Add(new GEst.Common.ProcessKey("SendOuterResultToLPU", "IES.MTR_SCHET_OUT"));
            list.Add(new GEst.Common.ProcessKey("SendResultToLPUByHand", "IES.MTR_SCHET_LPU"));
            list.Add(new GEst.Common.ProcessKey("SendResultToLPUByHand", "IES.SIGNED_MESSAGE"));
            list.Add(new GEst.Common.ProcessKey("SendAttachmentAnswerToLpuByHand", "IES.ATTACHMENT_INFO_FILE"));

            return list;
        }
        /// <summary>
        /// Consumers are started only for queues whose state is 0 and whose IsUsingHolder flag is
        /// null or false. Such a queue gets only Simple consumers, because fromHolder is false.
        /// </summary>
        protected override void OnStart(Dictionary<string, object> data)
        {
            base.OnStart(data);

            // The same fetch paths as IQPRabbitStart are used, so every consumer gets a fully
            // loaded RABBIT_QUEUE.
            Query query = new Query("IES.RABBIT_QUEUE");

            query.ReturnAttributes.Add(GetPathsCollection());

            // The outer And joins the state test with the nested Or group on IsUsingHolder.
            Criteria condition = new Criteria(ConditionType.And);
            condition.Add(new Criterion(ZENDATRA.Entities.INTEGRATION_QUEUE.sichState, new ConstOperand(0)));

            // Null and false are tested as separate criteria, so records that never set the flag
            // are included.
            Criteria usingHolderCondition = new Criteria(ConditionType.Or);
            usingHolderCondition.Add(new Criterion(Entities.RABBIT_QUEUE.siaIsUsingHolder, new ConstOperand(null)));
            usingHolderCondition.Add(new Criterion(Entities.RABBIT_QUEUE.siaIsUsingHolder, new ConstOperand(false)));
            condition.Add(usingHolderCondition);

            query.Condition = condition;

            // The query runs during start-up. An exception here escapes OnStart, and consumers
            // already started stay in the map.
            QueryResult queryResult = query.Run();

            // StartQueue(rq,false) already starts ThreadCount consumers, so it is called once
            // per queue.
            foreach (RABBIT_QUEUE rq in queryResult)
                StartQueue(rq,false);
        }

        protected override void OnStop()
        {
            // Enumerates the map without taking a lock. Each consumer gets up to 60 seconds to
            // exit, and the total wait grows with the number of entries.
            foreach (QueueFactory qFactory in innerHashtable.Values)
            {
                // A timeout is traced and the loop goes on, so one stuck consumer does not stop
                // the others from being stopped.
                if (!qFactory.TryStop(TimeSpan.FromSeconds(60)))
                {
                    TraceWrapper.WriteLine("RabbitMQHolder: OnStop. MessageReceiveThread exit timeout.");
                }
            }

            // The base stop runs only after all consumers have been asked to stop.
            base.OnStop();
        }

        /// <summary>
        /// Builds a factory but does not start it, and callers call Start on the returned object.
        /// The caller must already hold the writer lock.
        /// </summary>
        private QueueFactory _AddQueue(string queueName, string answerTo, string key, RABBIT_QUEUE rq, QueueFactory.WorkType type)
        {
            QueueFactory tmpQueueFactory = new QueueFactory(rq, queueName, answerTo, type);
            // Dictionary.Add throws on an existing key, which is why the callers remove any old
            // entry first.
            innerHashtable.Add(key, tmpQueueFactory);

            return tmpQueueFactory;
        }

        /// <summary>
        /// Runs the registered processes by name and writes a bool result into processOutput. Any
        /// exception not caught inside a case sets false and stores the message under "error". A
        /// name not listed here, or an object of a type not handled, leaves the output unset.
        /// </summary>
        public override void Prepare(Process process, ProcessOutput processOutput)
        {
            try
            {
                switch (process.Name)
                {
                    case "IQPRabbitStart":
                        {
                            RABBIT_QUEUE rq = (RABBIT_QUEUE)process.Object;

                            // Replaces the record's fetch paths so that the queue responses and
                            // entity type name are loaded before the consumers read them.
                            rq.FetchAttributes = GetPathsCollection();

                                rq.Fetch();

                            // The private overload is used, so a manual start creates only Simple
                            // consumers.
                            StartQueue(rq);
                            processOutput[process] = true;
                            break;
                        }
                    case "IQPRabbitStop":
                        {
                            RABBIT_QUEUE rq = (RABBIT_QUEUE)process.Object;

                            // Stops the numbered keys and a Main consumer stored under the bare
                            // queue ID.
                            for (int i = 0; i < rq.ThreadCount.Value; i++)
                                StopQueue(String.Format("{0}_{1}", rq.IntegrationQueueID.Value, i));
                            // Stopping a key that does not exist returns at once, so this call is
                            // harmless for queues that have only numbered consumers.
                            StopQueue(rq.IntegrationQueueID.Value.ToString());
                                 
                            processOutput[process] = true;
                            break;
                        }
                    case "SendAttachmentAnswerToLpuByHand":
                        {
                            // Only the XML text and file name are fetched, under snapshot
                            // isolation.
                            ATTACHMENT_INFO_FILE file = (ATTACHMENT_INFO_FILE)process.Object;

                            file.FetchAttributes.Add(new Path(ATTACHMENT_INFO_FILE.siaXmlContent));
                            file.FetchAttributes.Add(new Path(RaldaVia.Entities.FILE.siaName));

                            file.Fetch(true, true, IsolationLevel.Snapshot);

                            // The target queue is found through the import record named
                            // "AttachmentInfo". A missing queue or empty XML gives false, and no
                            // log row is written.
                            RABBIT_QUEUE queue = Utils.GetQueueByImportRecord("AttachmentInfo");
                            if (queue != null && !(file.XmlContent.IsNull))
                            {
                                // One bus log row is written per send attempt, whether or not the
                                // send succeeds.
                                LOG_ROW_DATA_BUS log = (LOG_ROW_DATA_BUS)BaseObject.GetInstance("IES.LOG_ROW_DATA_BUS", true);

                                log.PacketObjectType.Value = "ATTACH_DATA";
                                log.ProcessName.Value = process.Name;
                                log.IsRPC.Value = false;
                                log.PacketType.Value = 1;

                                log.LogDate.Value = DateTime.Now.Date;
                                log.LogTime.Value = DateTime.Now;

                                try
                                {
                                    RabbitClient client = new RabbitClient();
                                    // The XML string is encoded as UTF-8 bytes and sent under the
                                    // stored file name.
                                    File attachFile = new File(file.Name.Value, System.Text.Encoding.UTF8.GetBytes(file.XmlContent.Value));
                                    // A null routing key is passed, so delivery depends on how the
                                    // queue's exchange handles an empty key.
                                    client.Send(queue, (string)null, attachFile, "ATTACH_DATA", ContentType.XML);
                                    processOutput[process] = true;
                                }
                                catch (Exception exc)
                                {
                                    log.ErrorText.Value = exc.ToString();
                                    TraceWrapper.WriteLine(exc.ToString());
                                    processOutput[process] = false;
                                }
                                finally
                                {
                                    // The log is saved in finally, so a failed send still leaves a
                                    // row that holds the exception text.
                                    log.Save();
                                }
                            }
                            else
                            {
                                // Output is false when the queue lookup returned null or the
                                // attachment holds no XML content.
                                processOutput[process] = false;
                            }

                            break;
                        }
                    case "SendOuterResultToLPU":
                        {
                            // Builds one result message per originating LPU account from the outer
                            // act's cases. Each message goes to the "for LPU" queue with the
                            // account's MCOD as its routing key.
                            MTR_SCHET_OUT outerSchet = (MTR_SCHET_OUT)process.Object;

                            // These paths preload, in one fetch, the account links, CODE_MO and
                            // MCOD that the grouping loop and the send loop walk below.
                            outerSchet.FetchAttributes.Add(new Path(new ILexem[] { SCHET.sicSchetZaps, SCHET_ZAP.sicSchetSluchs, new StepAs("IES.MTR_SCHET_SLUCH"), MTR_SCHET_SLUCH.sipOmsSchetSluch, SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet, new StepAs("IES.MTR_SCHET_LPU"), OMS_SCHET.sipCODE_MO }));

                            
                            outerSchet.FetchAttributes.Add(new Path(new ILexem[] { SCHET.sicSchetZaps, SCHET_ZAP.sicSchetSluchs, new StepAs("IES.MTR_SCHET_SLUCH"), MTR_SCHET_SLUCH.sipOmsSchetSluch, SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet, SCHET.siaSchetMOID }));
                            outerSchet.FetchAttributes.Add(new Path(new ILexem[] { SCHET.sicSchetZaps, SCHET_ZAP.sicSchetSluchs, new StepAs("IES.MTR_SCHET_SLUCH"), MTR_SCHET_SLUCH.sipOmsSchetSluch, SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet, new StepAs("IES.MTR_SCHET_LPU"), OMS_SCHET.sipCODE_MO }));
                            outerSchet.FetchAttributes.Add(new Path(new ILexem[] { SCHET.sicSchetZaps, SCHET_ZAP.sicSchetSluchs, new StepAs("IES.MTR_SCHET_SLUCH"), MTR_SCHET_SLUCH.sipOmsSchetSluch, SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet, new StepAs("IES.OMS_SCHET"), OMS_SCHET.sipCODE_MO, F003_MO.siaMCOD }));


                            outerSchet.FetchAttributes.Add(new Path(new ILexem[] { SCHET.sicSchetZaps, SCHET_ZAP.sicSchetSluchs, new StepAs("IES.MTR_SCHET_SLUCH"), SCHET_SLUCH.sipSchetSluchAccomplished, SCHET_SLUCH_ACCOMPLISHED.sicOuterActItems }));
                            outerSchet.FetchAttributes.Add(new Path(new ILexem[] { SCHET.sicSchetZaps, SCHET_ZAP.sicSchetSluchs, new StepAs("IES.MTR_SCHET_SLUCH"), SCHET_SLUCH.sipSchetSluchMain, new StepAs("IES.MTR_SCHET_SLUCH"), MTR_SCHET_SLUCH.sipOmsSchetSluch, SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet, new StepAs("IES.MTR_SCHET_LPU"), OMS_SCHET.sipCODE_MO }));
                            outerSchet.FetchAttributes.Add(new Path(new ILexem[] { SCHET.sicSchetZaps, SCHET_ZAP.sicSchetSluchs, new StepAs("IES.MTR_SCHET_SLUCH"), MTR_SCHET_SLUCH.sipOmsSchetSluch, SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet, SCHET.siaSchetMOID }));
                            outerSchet.FetchAttributes.Add(new Path(new ILexem[] { SCHET.sicSchetZaps, SCHET_ZAP.sicSchetSluchs, new StepAs("IES.MTR_SCHET_SLUCH"), SCHET_SLUCH.sipSchetSluchMain, new StepAs("IES.MTR_SCHET_SLUCH"), MTR_SCHET_SLUCH.sipOmsSchetSluch, SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet, new StepAs("IES.MTR_SCHET_LPU"), OMS_SCHET.sipCODE_MO }));
                            outerSchet.FetchAttributes.Add(new Path(new ILexem[] { SCHET.sicSchetZaps, SCHET_ZAP.sicSchetSluchs, new StepAs("IES.MTR_SCHET_SLUCH"), MTR_SCHET_SLUCH.sipOmsSchetSluch, SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet, new StepAs("IES.OMS_SCHET"), OMS_SCHET.sipCODE_MO, F003_MO.siaMCOD }));

                            outerSchet.FetchAttributes.Add(new Path(new ILexem[] { SCHET.silOuterAct, OUTER_ACT.silOuterActFile, RaldaVia.Entities.FILE.siaName }));
                            outerSchet.FetchAttributes.Add(new Path(SCHET.sichSchetKind));

                                // The fetch runs under snapshot isolation so the whole object
                                // graph comes from one consistent view.
                                outerSchet.Fetch(true, true, IsolationLevel.Snapshot);
                            // Maps the LPU account's SchetID to the OMS cases that belong to it.
                            // Each list gets its first item when it is created, so none is ever
                            // empty.
                            Dictionary<Guid, List<OMS_SCHET_SLUCH>> groupedSchets = new Dictionary<Guid, List<OMS_SCHET_SLUCH>>();
                            // Read before the loop. A null act or act file throws and ends in the
                            // outer catch.
                            string actName = outerSchet.OuterAct.OuterActFile.Name.Value;
                            foreach (SCHET_ZAP zap in outerSchet.SchetZaps)
                            {
                                foreach (MTR_SCHET_SLUCH mtrSluch in zap.SchetSluchs)
                                {
                                    // A case is used only if it is linked to an OMS case or a main
                                    // case and has at least one outer act item.
                                    if ((mtrSluch.OmsSchetSluch != null || mtrSluch.SchetSluchMain != null) && mtrSluch.SchetSluchAccomplished.OuterActItems.Count > 0)
                                    {
                                        // For a Parent account, a case is filed under its own OMS
                                        // case's account. Otherwise it is filed under the account
                                        // of its main case's OMS case.
                                        if (outerSchet.SchetKind.Value == (int)SCHET.TSchetKind.Parent)
                                        {
                                            // The condition above also admits cases where only
                                            // SchetSluchMain is set; such cases are skipped here.
                                            if (mtrSluch.OmsSchetSluch == null)
                                                continue;
                                            MTR_SCHET_LPU schet = (MTR_SCHET_LPU)mtrSluch.OmsSchetSluch.SchetZap.Schet;
                                            if (!groupedSchets.ContainsKey(schet.SchetID.Value))
                                            {
                                                groupedSchets.Add(schet.SchetID.Value, new List<OMS_SCHET_SLUCH>());
                                            }
                                            groupedSchets[schet.SchetID.Value].Add(mtrSluch.OmsSchetSluch);
                                        }
                                        else
                                        {
                                            // This branch reports the main case's OMS case, not
                                            // the case being looped over.
                                            MTR_SCHET_SLUCH mainSluch = (MTR_SCHET_SLUCH)mtrSluch.SchetSluchMain;
                                            if (mainSluch == null)
                                                continue;
                                            // Example: cases X and Y with main cases in account A,
                                            // and Z with its main case in account B. That gives
                                            // A→[X's main OMS case, Y's main OMS case] and B→[Z's
                                            // main OMS case].
                                            MTR_SCHET_LPU schet = (MTR_SCHET_LPU)mainSluch.OmsSchetSluch.SchetZap.Schet;
                                            if (!groupedSchets.ContainsKey(schet.SchetID.Value))
                                            {
                                                groupedSchets.Add(schet.SchetID.Value, new List<OMS_SCHET_SLUCH>());
                                            }
                                            groupedSchets[schet.SchetID.Value].Add(mainSluch.OmsSchetSluch);
                                        }
                                    }
                                }
                            }

                            // One answer queue is shared by every group in the loop below.
                            RABBIT_QUEUE answerQueue = Utils.GetUsingForLPUQueue();

                            // Each group is logged and sent in its own try. A failure is recorded
                            // in that group's log row, and the remaining groups are still sent.
                            foreach (KeyValuePair<Guid, List<OMS_SCHET_SLUCH>> groupedSchet in groupedSchets)
                            {
                                // The first case is used to reach the account. Every case in the
                                // list belongs to the same SchetID, so any of them would give the
                                // same account.
                                MTR_SCHET_LPU schet = (MTR_SCHET_LPU)groupedSchet.Value[0].SchetZap.Schet;

                                // The MCOD of the account's medical organization serves as the
                                // routing key and is also written to the log row.
                                string routingKey = schet.CODE_MO.MCOD.Value;
                                string schetMOId = schet.SchetMOID.Value;

                                LOG_ROW_DATA_BUS log = (LOG_ROW_DATA_BUS)BaseObject.GetInstance("IES.LOG_ROW_DATA_BUS", true);

                                log.RoutingKey.Value = routingKey;
                                log.PacketObjectType.Value = "SchetOuterResult";
                                log.ProcessName.Value = process.Name;
                                log.IsRPC.Value = false;
                                log.PacketType.Value = 1;

                                log.LogDate.Value = DateTime.Now.Date;
                                log.LogTime.Value = DateTime.Now;

                                try
                                {
                                    RabbitClient client = new RabbitClient();

                                    SchetOuterResult result = new SchetOuterResult();
                                    result.SchetID = schetMOId;
                                    // The act attachment is a "OuterErrors" report over this
                                    // group's cases, named after the outer act file with ".txt"
                                    // added.
                                    result.Akt = new File(actName + ".txt", Utils.GetReport(groupedSchet.Value, "OuterErrors"));
                                    client.Send(answerQueue, routingKey, result, "OuterResult", ContentType.JSON);
                                }
                                catch (Exception exc)
                                {
                                    log.ErrorText.Value = exc.ToString();
                                    TraceWrapper.WriteLine(exc.ToString());
                                }
                                finally
                                {
                                    log.Save();
                                }
                            }

                            // Set to true even when some groups failed. Those failures show only
                            // in the logs.
                            processOutput[process] = true;

                            break;
                        }
                    case "SendResultToLPUByHand":
                        {
                            // The same process name covers two entity types, and the runtime type
                            // picks which branch runs.
                            if (process.Object is MTR_SCHET_LPU)
                            {
                                // The optional "SignedInfo" parameter maps file names to signed
                                // contents. If it holds another type, the cast throws and the
                                // outer catch reports false.
                                object signedInfoObj = process.GetParameterValue("SignedInfo");
                                Dictionary<string, byte[]> signedInfo = null;
                                if (signedInfoObj != null)
                                {
                                    signedInfo = (Dictionary<string, byte[]>)signedInfoObj;
                                }

                                MTR_SCHET_LPU schet = (MTR_SCHET_LPU)process.Object;

                                // The account ID and MCOD are fetched here because the routing key
                                // is read from CODE_MO.MCOD below.
                                schet.FetchAttributes.Add(SCHET.siaSchetMOID);
                                schet.FetchAttributes.Add(new Path(new ILexem[] { OMS_SCHET.sipCODE_MO, F003_MO.siaMCOD }));

                                schet.Fetch(true, true, IsolationLevel.Snapshot);

                                RABBIT_QUEUE queue = Utils.GetUsingForLPUQueue();

                                if (queue != null)
                                {
                                    try
                                    {
                                        // No bus log row is written in this branch. Only the trace
                                        // records failures.
                                        SendToRabbit(schet, queue, schet.CODE_MO.MCOD.Value, signedInfo, "SchetResult(ByHand)");
                                        processOutput[process] = true;
                                    }
                                    catch (Exception exc)
                                    {
                                        TraceWrapper.WriteLine(exc.ToString());
                                        processOutput[process] = false;
                                    }
                                }
                                else
                                {
                                    processOutput[process] = false;
                                }
                            }
                            else if (process.Object is SIGNED_MESSAGE)
                            {
                                // The queue is looked up before anything is fetched, so a missing
                                // queue gives false without loading the message.
                                RABBIT_QUEUE queue = Utils.GetUsingForLPUQueue();

                                if (queue != null)
                                {
                                    SIGNED_MESSAGE msg = (SIGNED_MESSAGE)process.Object;

                                    msg.FetchAttributes.Add(new Path(new ILexem[] { SIGNED_MESSAGE.sipSchetAct, SCHET_ACT.sipSchet, SCHET.siaSchetMOID }));
                                    msg.FetchAttributes.Add(new Path(new ILexem[] { SIGNED_MESSAGE.sipSchetAct, SCHET_ACT.sipSchet, new StepAs("IES.MTR_SCHET_LPU"), OMS_SCHET.sipCODE_MO, F003_MO.siaMCOD }));

                                    msg.FetchAttributes.Add(new Path(new ILexem[] { SIGNED_MESSAGE.sicSignedActFiles, RaldaVia.Entities.FILE.siaName }));
                                    msg.FetchAttributes.Add(new Path(new ILexem[] { SIGNED_MESSAGE.sicSignedActFiles, RaldaVia.Entities.FILE.siaContent }));
                                    msg.Fetch(true, true, IsolationLevel.Snapshot);

                                    Dictionary<string, byte[]> signedInfo = new Dictionary<string, byte[]>();
                                    // Builds the signed-file map from each act file's name and
                                    // content. Two files with the same name make Add throw, and
                                    // the outer catch then reports false.
                                    foreach (SIGNED_ACT_FILE actItem in msg.SignedActFiles)
                                    {
                                        byte[] fileContent = RaldaVia.Processes.GetFileContentProcess.Run(actItem);
                                        // Content comes through the file-content process rather
                                        // than the fetched Content attribute.
                                        signedInfo.Add(actItem.Name.Value, fileContent);
                                    }

                                    // The MCOD is read through the message's act and account,
                                    // along the same path fetched above.
                                    string routingKey = msg.GetAttributeAsString(new Path(new ILexem[] { SIGNED_MESSAGE.sipSchetAct, SCHET_ACT.sipSchet, new StepAs("IES.MTR_SCHET_LPU"), OMS_SCHET.sipCODE_MO, F003_MO.siaMCOD }));
                                    // DateSend is set only after a successful send and saved in
                                    // the finally block; a failed send reports false.
                                    try
                                    {
                                        SendToRabbit((MTR_SCHET_LPU)msg.SchetAct.Schet, queue, routingKey, signedInfo, "SchetResult(ByHand)");
                                        msg.DateSend.Value = DateTime.Now;
                                        processOutput[process] = true;
                                    }
                                    catch (Exception exc)
                                    {
                                        TraceWrapper.WriteLine(exc.ToString());
                                        processOutput[process] = false;
                                    }
                                    finally
                                    {
                                        // The message is saved even when the send failed, in which
                                        // case DateSend keeps its earlier value.
                                        msg.Save();
                                    }
                                }
                                else
                                {
                                    processOutput[process] = false;
                                }
                            }
                            // An object of neither type skips both branches, and no output is
                            // written.
                            break;
                        }
                }
            }
            catch(Exception exc)
            {
                // Errors from fetches or casts in any case end here, and the process result
                // becomes false.
                processOutput[process] = false;
                processOutput["error"] = exc.Message;
                TraceWrapper.WriteLine(String.Format("RabbitMQPrepare: {0}", exc.ToString()));
            }
        }

        /// <summary>
        /// Builds a SchetResult holding the account ID, a zip of act spreadsheets, an optional XML
        /// act and an optional signature, then publishes it as JSON. With signedInfo given, the
        /// signed files take the place of the generated spreadsheets in the zip.
        /// </summary>
        public void SendToRabbit(SCHET schet, RABBIT_QUEUE queue, string routingKey, Dictionary<string, byte[]> signedInfo, string objectType, string resultPIO = null)
        {
            RabbitClient client = new RabbitClient();
            SchetResult result = new SchetResult();
            // The queue stores the zip name as a serialized expression. It is turned back into a
            // Lexem and later evaluated against the account.
            Lexem xlsName = (Lexem)XmlHRSerializer.ReadString(queue.NameZipLexem.Value);

            PathsCollection collection = new PathsCollection();
            Utilities.CollectRequiredAttributes(xlsName, collection);
            // Replaces any fetch paths set earlier with those the name expression needs, then adds
            // the fields this method reads.
            schet.FetchAttributes = collection;

            schet.FetchAttributes.Add(SCHET.siaSchetMOID);
            schet.FetchAttributes.Add(SCHET.sipSchetLoadHistory);
            schet.FetchAttributes.Add(new Path(new ILexem[] { SCHET.silSchetFile, RaldaVia.Entities.FILE.siaName }));
            // The loaded account feeds both the name expression and the response generation below.
            schet.Fetch(false, true, IsolationLevel.Snapshot);

            result.SchetID = schet.SchetMOID.Value;
            // The zip's Name is the expression's result turned to text, so a null result would
            // throw here.
            result.AktXls = new FileZip()
            {
                Name = xlsName.Evaluate(schet, null).ToString()
            };

            if (!String.IsNullOrEmpty(resultPIO))
            {
                result.Result = resultPIO;
            }

            // Builds the response files from the account, the queue and the account's load
            // history.
            QueueResult queueResult = Processes.SupportProcess.GenerateResponseRun(schet, queue, schet.GetAttribute(SCHET.sipSchetLoadHistory) as Entities.LOAD_HISTORY, null, false);

            foreach (KeyValuePair<string, SingleResult> kvp in queueResult.Files)
            {
                switch (kvp.Value.Type)
                {
                    case SingleResult.SRType.XML:
                        {
                            // If more than one XML file is produced, the last one wins.
                            result.AktXml = new File(kvp.Key, kvp.Value.FileContent);
                            break;
                        }
                    case SingleResult.SRType.Xls:
                        {
                            // Generated spreadsheets are left out when signedInfo is present, so
                            // the zip holds only the signed copies.
                            if (signedInfo == null)
                                result.AktXls.Files.Add(new File(kvp.Key, kvp.Value.FileContent));

                            break;
                        }

                }
            }

            // Example: "act.xls" and "act.xls.sig". GetExtension gives ".sig" for the second, so
            // it becomes SignedFile, and "act.xls" goes into the zip.
            if (signedInfo != null)
            {
                foreach (KeyValuePair<string, byte[]> kvp in signedInfo)
                {
                    // The comparison is case-sensitive, so ".SIG" goes into the zip. With several
                    // .sig files, the last one wins.
                    if (System.IO.Path.GetExtension(kvp.Key) == ".sig")
                    {
                        result.SignedFile = new File(kvp.Key, kvp.Value, true);
                    }
                    else
                    {
                        result.AktXls.Files.Add(new File(kvp.Key, kvp.Value, true));
                    }
                }
            }

            // Exceptions from the send pass to the caller, which reports the failure.
            client.Send(queue, routingKey, result, objectType, ContentType.JSON);
        }

        /// <summary>
        /// The fetch set used for queue records covers every own attribute, every attribute of each
        /// queue response, and the entity type's name.
        /// </summary>
        private PathsCollection GetPathsCollection()
        {
            PathsCollection paths = new PathsCollection();

            // Step.All loads all of the queue's own attributes, including Input, Output,
            // ThreadCount and NameZipLexem.
            paths.Add(Step.All);
            paths.Add(new Path(new ILexem[] { RABBIT_QUEUE.sicQueueResponses, Step.All }));
            paths.Add(new Path(new ILexem[] { IXRARIX.Entities.INTEGRATION_QUEUE.sipEntityType, RaldaVia.Entities.ENTITIES.siaEntName }));

            return paths;
        }
    }
}
