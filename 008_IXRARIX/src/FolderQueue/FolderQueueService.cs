/*
 * Keeps one QueueRRMqThread running per active folder queue, in a Guid-keyed cache whose keys are
 * folder queue entity Ids. InnerFill starts a thread for every queue whose state field equals 1,
 * and ProcessMessage later starts, stops or queries single queues on request. StartFolderQueue and
 * StopFolderQueue run between LockerAccess and LockerLeave. StopAllQueues ends every cached thread
 * before the holder is disposed. The column set built in the constructor is reused both by the
 * fill query and when a start request refreshes its entity.
 */
using GEst.Expression;
using System;
using System.Collections.Generic;
using System.Linq;
using Lexems;
using RaldaVia.Common;
using RaldaVia.Common.Logging;
using RaldaVia.Entities;
using RaldaVia.Server.DataSetHolders;
using RaldaVia.Server.Processes;

namespace FolderQueue
{
    public sealed class FolderQueueService : CacheBase<Guid ,object>
    {
        /// <summary>
        /// Set by the constructor to the newest instance; InnerFill starts queues through it rather
        /// than through this.
        /// </summary>
        public static FolderQueueService current;
        /// <summary>
        /// Columns every queue entity must carry before a thread is built for it: its Id, the Ids
        /// of its queue responses and the name of its entity type.
        /// </summary>
        private ColumnSet QueueHandlerCond;

        public FolderQueueService() : base()
        {
            var columns = new ColumnSet();
            columns.Add(FieldReference.Id);
            columns.Add(new Path(new PathSegment[] { IXRARIX.Entities.INTEGRATION_QUEUE.sicQueueResponses, FieldReference.Id }));
            columns.Add(new Path(new PathSegment[] { IXRARIX.Entities.INTEGRATION_QUEUE.sipEntityType, RaldaVia.Entities.ENTITIES.siaEntName }));
            this.QueueHandlerCond = columns;
            this.ResetHashtable();
            current = this;
            innerHashtable = new Dictionary<Guid, object>();
        }
        protected override void ResetHashtable()
        {
            base.ResetHashtable();
            innerHashtable = new Dictionary<Guid, object>();
        }
       
        /// <summary>
        /// Replaces any running thread for the queue with a fresh one, so a repeated start acts as
        /// a restart.
        /// </summary>
        public void StartFolderQueue(IXRARIX.Entities.FOLDER_QUEUE item)
        {
            LockerAccess();
            try
            {
                object old;
                if (innerHashtable.TryGetValue(((RaldaVia.Entities.ENTITY)item).Id, out old))
                {
                    QueueRRMqThread.BirkaKillerForThr((QueueRRMqThread)old);
                }
                // The old entry has to be removed first because addFolderThr uses Dictionary.Add,
                // which throws when the Id is already present.
                this.innerHashtable.Remove(((RaldaVia.Entities.ENTITY)item).Id);
                addFolderThr(item).Start();
                LogProvider.siStaticLogger.LogMessage($"Очередь {Languages.Translate(item.entityType.FullName)} запущена","Очередь робота папки", LogLevel.Info);
            }
            catch (Exception e)
            {
                // On any failure the item is handed to crash recovery, and the error text goes to
                // the crash provider instead of being rethrown.
                CrashRecovering.siStaticCrashRecovering.AddObject(item);
                CrashRecovering.siStaticCrashRecovering.RecoverCrashObject(item);
                CrashProvider.siStaticCrashProvider.TreatObject(IESHolders.ErrorInHolderMessage(e));
            }
            finally
            {
                LockerLeave();
            }
        }
        /// <summary>
        /// Only kills the thread; the entry stays in innerHashtable until the next start for the
        /// same Id replaces it.
        /// </summary>
        public void StopFolderQueue(IXRARIX.Entities.FOLDER_QUEUE item)
        {
            LockerAccess();
            try
            {
                object thr;
                if (innerHashtable.TryGetValue(((RaldaVia.Entities.ENTITY)item).Id, out thr))
                {
                    QueueRRMqThread.BirkaKillerForThr((QueueRRMqThread)thr);
                }
                LogProvider.siStaticLogger.LogMessage($"Очередь {Languages.Translate(item.entityType.FullName)} остановлена", "Очередь робота папки", LogLevel.Info);
            }
            finally
            {
                LockerLeave();
            }

        }
        public override IList<ProcessDependency> GetDependencies()
        {
            var result = base.GetDependencies();
            result.Add(new ProcessDependency("IES", "CompanySettingsHolder"));
            result.Add(new ProcessDependency("IES", "SchetQueueHolder"));
            return result;
        }

        /// <summary>
        /// Returns a copy of the thread's queueState, so callers cannot change the live counts;
        /// returns null when no thread is cached under the key.
        /// </summary>
        public Dictionary<string, int> GetFileCounts(Guid key)
        {
            object obj;
            if (innerHashtable.TryGetValue(key,out obj))
            {
                return ((QueueRRMqThread)obj).queueState.ToDictionary(x=>x.Key,x=>x.Value);
            }
            return null;
        }
        protected override void InnerFill(Dictionary<string,object> buff)
        {
            base.InnerFill(buff);
            var query = new EntityQuery("IES.FOLDER_QUEUE");
            query.Columns = new ColumnSet(this.QueueHandlerCond);
            ((ConditionHolder)query).Condition = new FieldCondition(IXRARIX.Entities.INTEGRATION_QUEUE.sichState, new ConstantValue(1));
            foreach (object item in query.Execute())
            {
                IXRARIX.Entities.FOLDER_QUEUE folder = (IXRARIX.Entities.FOLDER_QUEUE)item;
                current.StartFolderQueue(folder);
            }
        }

        protected override void StopAllQueues()
        {
            foreach (var hashtable in innerHashtable.Values)
            {
                QueueRRMqThread.BirkaKillerForThr((QueueRRMqThread)hashtable);
            }
            IESHolders.Dispose(this);
        }

        public override List<ActionDescriptor> GetMessageHandlers()
        {
            var result = base.GetMessageHandlers();
            result.Add(new ActionDescriptor("IQPFolderStart", "IES.INTEGRATION_QUEUE"));
            result.Add(new ActionDescriptor("IQPFolderStop", "IES.INTEGRATION_QUEUE"));
            result.Add(new ActionDescriptor("IQPFolderInfo", "IES.INTEGRATION_QUEUE"));
            return result;
        }
      
        private QueueRRMqThread addFolderThr(IXRARIX.Entities.FOLDER_QUEUE item)
        {
            var thr = new QueueRRMqThread(item);
            innerHashtable.Add(((RaldaVia.Entities.ENTITY)item).Id,thr);
            return thr;
        }
       
        /// <summary>
        /// The process name chooses the action; a name matching no branch still gets a true result.
        /// Any exception sets the result to false and adds an "error" property.
        /// </summary>
        public override void ProcessMessage(Process _Process, ProcessOutput _ProcessOutput)
        {
            try
            {
                string _ProcessName = _Process.GetName();
                if (_ProcessName.Equals("IQPFolderStart"))
                {
                    var item = (IXRARIX.Entities.FOLDER_QUEUE)_Process.GetEntity();
                    // Reloads the columns in QueueHandlerCond for the incoming entity and then
                    // clears its modified flag before it is started.
                    item.UpdateFromDataSet(new ColumnSet(this.QueueHandlerCond));
                    item.SetModified(false);
                    StartFolderQueue(item);
                }
                else if (_ProcessName.Equals("IQPFolderStop"))
                {
                    StopFolderQueue((IXRARIX.Entities.FOLDER_QUEUE)_Process.GetEntity());
                }
                else if (_ProcessName.Equals("IQPFolderInfo"))
                {
                    // Reports the counts under "BadFiles"; this value is null for a queue with no
                    // cached thread.
                    _ProcessOutput.SetProperty("BadFiles", GetFileCounts(((RaldaVia.Entities.ENTITY)(IXRARIX.Entities.INTEGRATION_QUEUE)_Process.GetEntity()).Id));
                }
                _ProcessOutput.SetProperty(_Process, true);
            }
            catch (Exception exception)
            {
                _ProcessOutput.SetProperty(_Process, false);
                _ProcessOutput.SetProperty("error", IESHolders.ErrorInHolderMessage(exception));
            }
        }
    }
}
