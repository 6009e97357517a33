/*
 * Keeps one running QueueHolder per folder queue, keyed by the queue's ID, and controls these
 * holders through scheduler processes. Execute dispatches IQPFolderStart, IQPFolderStop and
 * IQPFolderInfo to Start, Stop and GetFileCounts. RestoreState starts every queue whose state is
 * 1, and ReleaseAll stops every holder. Start and Stop run under the writer lock, and a failed
 * start marks the queue finished and counts an error step on its scheduler job.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RaldaVia.Common;
using RaldaVia.Common.Logging;
using RaldaVia.Server;
using IXRARIX.Entities;
using RaldaVia.Entities;

using SettingsRuntime;
using QueryModel;
using FilterModel;
using ValueModel;
using ProcessModel;
using Evaluation;

namespace IntegrationQueues
{
    /// <summary>
    /// Холдер взаимодействия с интеграционной шиной ROBOT
    /// </summary>
    public sealed class FolderQueueHolder : SettingsMap<Guid, object>
    {
        /// <summary>
        /// Attributes loaded for each queue before it is started: the entity name, all queue
        /// responses and the name of the entity type.
        /// </summary>
        private readonly AttributeList queueInterestingStructure;
        /// <summary>
        /// Set by the constructor to the newly built instance; RestoreState starts queues through
        /// it.
        /// </summary>
        private static FolderQueueHolder current;

        public FolderQueueHolder()
        {
            AttributeList se = new AttributeList();
            
            se.Add(ENTITIES.siaEntName);
            se.Add(new GEst.Expression.Path(IXRARIX.Entities.INTEGRATION_QUEUE.sicQueueResponses, ExpressionRoot.PathSegment.All));
            se.Add(new GEst.Expression.Path(IXRARIX.Entities.INTEGRATION_QUEUE.sipEntityType, ENTITIES.siaEntName));

            queueInterestingStructure = se;

            this.SetDescription("Холдер взаимодействия с интеграционной шиной ROBOT");
            current = this;
            innerHashtable = new Dictionary<Guid, object>();
        }

        /// <summary>
        /// Replaces the map with an empty one; the holders that were in it are not stopped here.
        /// </summary>
        protected override void Reset()
        {
            base.Reset();
            innerHashtable = new Dictionary<Guid, object>();
        }

        #region public methods
        /// <summary>
        /// Restarts rather than duplicates: an existing holder for the same ID is stopped and
        /// dropped first, because CreateQueueHolder uses Dictionary.Add, which throws on a key
        /// already present.
        /// </summary>
        public void Start(FOLDER_QUEUE aQueue)
        {
            this.AcquireWriterLock();
            try
            {
                object aOld;
                if (innerHashtable.TryGetValue(aQueue.ID, out aOld))
                {
                    ((QueueHolder)aOld).StopRun();
                }
                innerHashtable.Remove(aQueue.ID);
                CreateQueueHolder(aQueue).StartRun();
                Log.Error(ES.Ext("Очередь ", aQueue.NAME, " запущена"), "Очередь робота папки", LogLevel.VERBOSE);
            }
            catch (Exception aExp)
            {
                // A failure anywhere in the restart lands here, so the error is recorded on the
                // job and the queue flagged finished instead of propagating to the caller.
                SchedulerHelper.IncrementStatistic(aQueue.SchedulerJob, JobStatistic.WorkStatistic_ErrorStepsCountInc);
                CmdServer.AsynchMetaObjectManager.SetMetaObjectIsFinished(aQueue, true);
                Log.Error(ExceptionUtility.GetExceptionFullInnerMessages(aExp));
            }
            finally
            {
                this.ReleaseWriterLock();
            }
        }

        /// <summary>
        /// Only stops the holder, and an unknown ID is ignored. The holder stays in the map, so
        /// GetFileCounts can still report its statistics, and a later Start replaces it.
        /// </summary>
        public void Stop(FOLDER_QUEUE aQueue)
        {
            this.AcquireWriterLock();
            try
            {
                object aObj;
                if (innerHashtable.TryGetValue(aQueue.ID, out aObj))
                {
                    ((QueueHolder)aObj).StopRun();
                }
                Log.Error(ES.Ext("Очередь ", aQueue.NAME, " остановлена"), "Очередь робота папки", LogLevel.VERBOSE);
            }
            finally
            {
                this.ReleaseWriterLock();
            }
        }


        #endregion public methods

        #region HolderBase overrides

        public override IList<HandlerKey> GetDependencies()
        {
            IList<HandlerKey> result = base.GetDependencies();

            result.Add(new HandlerKey("IES", "CompanySettingsHolder"));
            result.Add(new HandlerKey("IES", "SchetQueueHolder"));

            return result;
        }

        /// <summary>
        /// Returns a new dictionary built from the holder's TaskStat pairs, or null when no holder
        /// is registered for the ID.
        /// </summary>
        public Dictionary<string, int> GetFileCounts(Guid Queue)
        {
            object aManager;
            if (innerHashtable.TryGetValue(Queue, out aManager))
            {
                return ((QueueHolder)aManager).TaskStat.ToDictionary(a => a.Key, a => a.Value);
            }
            return null;
        }

        protected override void RestoreState(Dictionary<string, object> aChanges)
        {
            base.RestoreState(aChanges);
            // Selects FOLDER_QUEUE entities whose state attribute equals 1, loading the same
            // structure Start needs, and starts each one in turn.
            EntityQuery message = new EntityQuery("IES.FOLDER_QUEUE");
            message.SetStructure(new AttributeList(queueInterestingStructure));
            message.Condition = new FilterCondition(IXRARIX.Entities.INTEGRATION_QUEUE.sichState, new ConstantValue(1));
            using (IEnumerator<EntityItem> p = CmdServer.Objects_Retrieval.Select(message).GetMDSObjectsList().GetEnumerator())
            {
                while (p.MoveNext())
                {
                    FOLDER_QUEUE aQueue = (FOLDER_QUEUE)p.Current;
                    current.Start(aQueue);
                }
            }
        }

        #endregion HolderBase overrides

        #region PlayEngineIdMarker overrides

        /// <summary>
        /// Every holder is stopped before the base release runs; the map itself is left as it is.
        /// </summary>
        protected override void ReleaseAll()
        {

            foreach (object aObj in innerHashtable.Values)
            {
                ((QueueHolder)aObj).StopRun();
            }
            base.ReleaseAll();
        }

        #endregion PlayEngineIdMarker overrides

        #region BackgroundListWorker overrides

        public override List<ProcessDescriptor> GetProcesses()
        {
            List<ProcessDescriptor> aTaskList = base.GetProcesses();
            aTaskList.Add(new ProcessDescriptor("IQPFolderStart", "IES.INTEGRATION_QUEUE"));
            aTaskList.Add(new ProcessDescriptor("IQPFolderStop", "IES.INTEGRATION_QUEUE"));
            aTaskList.Add(new ProcessDescriptor("IQPFolderInfo", "IES.INTEGRATION_QUEUE"));
            return aTaskList;
        }

        #endregion BackgroundListWorker overrides

        #region BackgroundWorker overrides

        /// <summary>
        /// Any task name other than the three handled still ends with the process marked
        /// successful. An exception from any branch marks it failed and puts the full inner message
        /// chain under "error".
        /// </summary>
        public override void Execute(Process aProcess, ProcessOutput aOutput)
        {
            try
            {
                string aTask = AbstractScheduler.GetProcessName(aProcess);
                switch (aTask)
                {
                    case "IQPFolderStart":
                        FOLDER_QUEUE aQueue = (FOLDER_QUEUE)aProcess.bElement;

                        // The queue's attributes are loaded and its finished flag cleared before
                        // Start, which sets the flag back to true if starting fails.
                        aQueue.LoadAttributes(new AttributeList(queueInterestingStructure));
                        CmdServer.AsynchMetaObjectManager.SetMetaObjectIsFinished(aQueue, false);
                        Start(aQueue);
                        break;
                    case "IQPFolderStop":
                        Stop((FOLDER_QUEUE)aProcess.bElement);
                        break;

                    case "IQPFolderInfo":
                        // The element is read as INTEGRATION_QUEUE here, and null is output when
                        // the queue has no holder.
                        aOutput.Set("BadFiles", GetFileCounts(((INTEGRATION_QUEUE)aProcess.bElement).ID));
                        break;
                }
                aOutput.Set(aProcess, true);
            }
            catch (Exception aExp)
            {
                aOutput.Set(aProcess, false);
                aOutput.Set("error", ExceptionUtility.GetExceptionFullInnerMessages(aExp));
            }

            
        }

        #endregion BackgroundWorker overrides

        #region private

        /// <summary>
        /// Start calls this with the writer lock held and after removing any earlier entry for the
        /// same ID.
        /// </summary>
        private QueueHolder CreateQueueHolder(FOLDER_QUEUE aQueue)
        {
            QueueHolder aHolder = new QueueHolder(aQueue);
            innerHashtable.Add(aQueue.ID, aHolder);
            return aHolder;
        }

        #endregion private
    }
}
