/*
 * Tracks the Rabbit queues started through this holder and, for each queue, the processing state
 * of each item key, stored as a Status int. Start and stop requests arrive through Prepare.
 * StartQueue adds an empty item table if the queue is new and then starts the queue in
 * RabbitMQHolder. StopQueue stops the queue there, along with one consumer per thread.
 * ProcessMessage admits an item only if it is unseen or marked Canceled, and records it as Wait.
 * OnStart starts the queues returned by a query, and OnStop stops every tracked queue.
 */
using GEst.Common;
using GEst.Common.Holders;
using GEst.Expression;
using IXRARIX.Entities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Tools;

namespace IXRARIX.Server
{
    public class RabbitWatcherHolder : IXRARIX.Entities.Holders.QueriedCachedDataHolder<RABBIT_QUEUE, Dictionary<string, int>>
    {
        public RabbitWatcherHolder()
            : base()
        {
            Description = "Холдер премодерации очередей Rabbit";
            CurrentHolder = this;
            innerHashtable = new Dictionary<RABBIT_QUEUE, Dictionary<string, int>>();
        }
        public override List<ProcessKey> GetProcessKeys()
        {
            var res = base.GetProcessKeys();
            // All five names are registered against the IES.INTEGRATION_QUEUE entity, and each one
            // has a case in Prepare.
            res.Add(new ProcessKey("IQPRabbitStartH", "IES.INTEGRATION_QUEUE")); 
            res.Add(new ProcessKey("IQPRabbitStopH", "IES.INTEGRATION_QUEUE")); 
            res.Add(new ProcessKey("IQPRabbitGetListH", "IES.INTEGRATION_QUEUE"));
            res.Add(new ProcessKey("IQPRabbitChangeIsDFelFlagH", "IES.INTEGRATION_QUEUE"));
            res.Add(new ProcessKey("IQPRabbitWatcherPurge", "IES.INTEGRATION_QUEUE"));

            return res;
        }

        public override void Prepare(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
        {
            // Any exception from a case, such as a failed cast, fetch or lookup, is caught below
            // and reported as false together with its message.
            try
            {
            switch (process.Name)
            {
                case "IQPRabbitStartH":
                    var rblStart = (RABBIT_QUEUE)process.Object;
                    // The queue is fetched again with the attributes from GetPathsCollection
                    // before it starts, so its redirect, response and entity type data are loaded.
                    rblStart.FetchAttributes = GetPathsCollection();
                    rblStart.Fetch();
                    StartQueue(rblStart);
                    processOutput[process] = true;

                    break;
                case "IQPRabbitStopH":
                    var rblStop = (RABBIT_QUEUE)process.Object;
                    StopQueue(rblStop);
                    processOutput[process] = true;

                    break;
                case "IQPRabbitGetListH":
                    var q = (RABBIT_QUEUE)process.Object;
                    Dictionary<string, int> dict;
                    // When the queue is not tracked, the error is set but the output is still
                    // written, wrapping the null that TryGetValue leaves.
                    if (!innerHashtable.TryGetValue(q, out dict))
                    {
                        processOutput["error"] = "Не найдено этой очереди среди запущенных";
                    }
                    processOutput[process] = new RabbitWatcherHolderDict(dict);

                    break;
                // Toggles one item between Status.Wait (0) and Status.Canceled (2): 0 becomes 2,
                // and any other value, including Load (1), becomes 0. A name missing from the
                // table throws, and the catch reports that as false. Marking an item Canceled lets
                // ProcessMessage accept that key again.
                case "IQPRabbitChangeIsDFelFlagH":
                    var rblKeyToChange = (RABBIT_QUEUE)process.Object;
                    var name = (string)process.GetParameterValue("name");
                    Dictionary<string, int> dictKeyToChange;


                    AcquireWriterLock();
                    try
                    {
                    if (innerHashtable.TryGetValue(rblKeyToChange, out dictKeyToChange))
                    { 
                        if (dictKeyToChange[name] == 0)
                        {
                            dictKeyToChange[name] = 2;
                        }
                        else { dictKeyToChange[name] = 0; }
                    }
                    else
                    {
                        processOutput["error"] = "Не найдено этой очереди среди запущенных";
                    }
                    }
                    finally { ReleaseWriterLock(); }
                    // The whole item table is returned, or null when the queue is not tracked.
                    processOutput[process] = dictKeyToChange;


                    break;
                // Empties the item states of a tracked queue, so every key counts as unseen for
                // ProcessMessage. No success value is written to the output.
                case "IQPRabbitWatcherPurge":
                    var rblKeyToPurge = (RABBIT_QUEUE)process.Object;
                    Dictionary<string, int> dictKeyToPurge;

                    AcquireWriterLock();
                    try
                    {
                    if (innerHashtable.TryGetValue(rblKeyToPurge, out dictKeyToPurge))
                    {
                        dictKeyToPurge.Clear();
                    }
                    else
                    {
                        processOutput["error"] = "Не найдено этой очереди среди запущенных";
                    }
                    }
                    finally { ReleaseWriterLock(); }

                        break;

            }

            }
            catch (Exception e)
            {



                processOutput[process] = false;
                processOutput["error"] = e.Message;
            }
        }
        /// <summary>
        /// ProcessMessage and the toggle in Prepare store these as ints: Wait 0, Load 1, Canceled
        /// 2.
        /// </summary>
        public enum Status { Wait, Load, Canceled }
        public static RabbitWatcherHolder CurrentHolder;

        /// <summary>
        /// Закинуть очередь в работу
        /// </summary>
        /// <param name="rq"></param>
        public void StartQueue(RABBIT_QUEUE rq)
        {
            AcquireReaderLock();
            var res = false;
            try
            {
                res = !innerHashtable.ContainsKey(rq);
            }
            finally { ReleaseReaderLock(); }
            if (res)
            {
                AcquireWriterLock();
                try
                {

                    Dictionary<string, int> timestamps;
                    // The key is checked again under the writer lock, since another thread may
                    // have added it after the reader lock was released.
                    if (!innerHashtable.TryGetValue(rq, out timestamps))
                    {
                        innerHashtable.Add(rq, new Dictionary<string, int>());
                    }

                }
                finally { ReleaseWriterLock(); }
            }
            // RabbitMQHolder is asked to start the queue even when it was already tracked.
            RabbitMQHolder.CurrentHolder.StartQueue(rq, true);
        }
        /// <summary>
        /// Выключить очередь
        /// </summary>
        /// <param name="rq"></param>
        private void StopQueue(RABBIT_QUEUE rq)
        {
            AcquireReaderLock();
            try
            {
                if (!innerHashtable.ContainsKey(rq))
                    return;
            }
            finally { ReleaseReaderLock(); }

            AcquireWriterLock();
            try
            {
                Dictionary<string, int> timestamps;
                if (innerHashtable.TryGetValue(rq, out timestamps))
                {
                    // One consumer per thread is stopped, named by queue id and thread index. With
                    // ThreadCount 3 and id 7, these are 7_0, 7_1 and 7_2, and then 7 itself after
                    // the lock. The queue's entry stays in the table.
                    for (int i = 0; i < rq.ThreadCount.Value; i++)
                    {
                        RabbitMQHolder.CurrentHolder.StopQueue(string.Format("{0}_{1}", rq.IntegrationQueueID.Value, i));
                    }
                }

            }
            finally { ReleaseWriterLock(); }
            RabbitMQHolder.CurrentHolder.StopQueue(rq.IntegrationQueueID.Value.ToString());
        }

        /// <summary>
        /// При старте запускает ожидающие очереди, работающие через холдер
        /// </summary>
        protected override void OnStart(Dictionary<string, object> data)
        {

            base.OnStart(data);
            // When the holder starts, only queues in state 0 that are flagged to use the holder
            // are started.
            var query = new Query(RABBIT_QUEUE._Entity);
            query.ReturnAttributes.Add(GetPathsCollection());
            Criteria cr = new Criteria(ConditionType.And);
            cr.Add(new Criterion(IXRARIX.Entities.INTEGRATION_QUEUE.sichState, new ConstOperand(0))); //where состояние ожидание

            cr.Add(new Criterion(RABBIT_QUEUE.siaIsUsingHolder, new ConstOperand(true)));

            query.Condition = cr;
            var rdr = query.Run();
            foreach (RABBIT_QUEUE rq in rdr)
            {
                StartQueue(rq);
            }
        }

        protected override void OnStop()
        {
            // Each tracked queue is stopped in RabbitMQHolder before the base stop runs.
            foreach (RABBIT_QUEUE entry in innerHashtable.Keys)
                StopQueue(entry);
            base.OnStop();
        }

        protected override void OnUnload()
        {
            base.OnUnload();
            innerHashtable = new Dictionary<RABBIT_QUEUE, Dictionary<string, int>>();
        }
        public override IList<ComponentKey> GetReferences()
        {
            var references = base.GetReferences();
            // StartQueue and StopQueue call RabbitMQHolder, so it is declared as a reference.
            references.Add(new ComponentKey("IES", "RabbitMQHolder")); 
            return references;
        }
        /// <summary>
        /// Example: the first call for key k stores Wait and returns true, and a second call
        /// returns false. After the toggle sets k to Canceled, the next call returns true again. An
        /// untracked queue always gives false.
        /// </summary>
        public bool ProcessMessage(RABBIT_QUEUE queue, string itemKey)
        {
            AcquireReaderLock();
            try
            {
                if (!innerHashtable.ContainsKey(queue))
                    return false;
            }
            finally { ReleaseReaderLock(); }
            // The lookup is repeated under the writer lock before anything is written.
            AcquireWriterLock();
            try
            {
                Dictionary<string, int> dict;
                if (innerHashtable.TryGetValue(queue, out dict))
                {
                    int value;
                    if (!dict.TryGetValue(itemKey, out value) || value == (int)Status.Canceled)
                    {
                        dict[itemKey] = (int)Status.Wait;
                        return true;
                    }
                }
            }
            finally { ReleaseWriterLock(); }
            return false;
        }
        /// <summary>
        /// Collects all attributes of the queue, plus the result and reply-to of its redirects, all
        /// attributes of its responses and the name of its entity type.
        /// </summary>
        PathsCollection GetPathsCollection()
        {
            PathsCollection pc = new PathsCollection();
            pc.Add(Step.All);
            pc.Add(new Path(RABBIT_QUEUE.sicRabbitRedirects, RABBIT_REDIRECT.siaResult)); 
            pc.Add(new Path(RABBIT_QUEUE.sicRabbitRedirects, RABBIT_REDIRECT.siaReplyTo)); 
            pc.Add(new Path(IXRARIX.Entities.INTEGRATION_QUEUE.sicQueueResponses, new StepAll()));
            pc.Add(new Path(IXRARIX.Entities.INTEGRATION_QUEUE.sipEntityType, ENTITIES.siaEntName));
            return pc;
        }
    }
}
