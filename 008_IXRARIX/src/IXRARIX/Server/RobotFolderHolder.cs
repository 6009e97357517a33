/*
 * Keeps one SchetWatcher per folder queue in the cached dictionary, keyed by IntegrationQueueID.
 * On start it loads every FOLDER_QUEUE with State 0 and starts a watcher for each. The processes
 * IQPFolderStart, IQPFolderStop and IQPFolderInfo, received through Prepare, start a queue, stop
 * it or report its bad files. Starting and stopping take the writer lock. Interceptor components
 * are resolved in Initialize and handed to each new watcher.
 */
using GEst.Common;
using GEst.Expression;
using IXRARIX.Entities;
using IXRARIX.Entities.Holders;
using IXRARIX.Server.Holders.SchetWatcherInterceptors;
using System;
using System.Collections.Generic;
using System.Linq;
using RaldaVia.Common;
using Process = RaldaVia.Common.Process;
using RaldaVia.Common.Logging;

namespace IXRARIX.Server
{
    internal sealed class RobotFolderHolder : GEst.Common.CachedDataHolder<Guid, object>
    {
        /// <summary>
        /// Used both by the startup query and by the refetch in IQPFolderStart. It covers all own
        /// attributes, all responses, the import record name, the entity type name and the
        /// contact's e-mail addresses.
        /// </summary>
        private PathsCollection _requiredAttributes;
        private ComponentInfo _importRecordHolder;
        /// <summary>
        /// Filled in Initialize with one entry per SchetWatcher.InterceptorKeys key.
        /// </summary>
        private List<ComponentInfo> _interceptorInfos;

        public RobotFolderHolder()
        {
            _requiredAttributes = new PathsCollection()
            {
                Step.All,
                new Path(INTEGRATION_QUEUE.sicQueueResponses, Step.All),
                new Path(INTEGRATION_QUEUE.siaImportRecordName),
                new Path(INTEGRATION_QUEUE.sipEntityType, RaldaVia.Entities.ENTITIES.siaEntName),
                new Path(INTEGRATION_QUEUE.sipContact, RaldaVia.Entities.CONTACT.sicEmailAddresss, RaldaVia.Entities.EMAIL_ADDRESS.siaEMail)
            };
            _interceptorInfos = new List<ComponentInfo>();
            Description = "Холдер взаимодействия с интеграционной шиной ROBOT";
            innerHashtable = new Dictionary<Guid, object>();
        }

        public override void Initialize(ComponentInfo info)
        {
            base.Initialize(info);
            _importRecordHolder = info.Provider.GetComponentInfo(ImportRecordHolder.Key);
            foreach (ComponentKey key in SchetWatcher.InterceptorKeys)
            {
                _interceptorInfos.Add(info.Provider.GetComponentInfo(key));
            }
        }

        protected override void OnUnload()
        {
            base.OnUnload();

            innerHashtable = new Dictionary<Guid, object>();
        }

        public void StartQueue(FOLDER_QUEUE folderQueue)
        {
            AcquireWriterLock();
            try
            {
                // Stops and removes any earlier watcher for this queue before starting a new one.
                object old;
                if (innerHashtable.TryGetValue(folderQueue.IntegrationQueueID.Value, out old))
                {
                    ((SchetWatcher)old).Stop();
                }
                // The Remove must come before _AddQueue, because Dictionary.Add throws on a key
                // that is already present.
                innerHashtable.Remove(folderQueue.IntegrationQueueID.Value);
                _AddQueue(folderQueue).Start();
                TraceWrapper.WriteLine("Очередь " + folderQueue.Input.Value + " запущена", "Очередь робота папки", LogLevel.Information);
            }
            catch (Exception ex)
            {
                // Any failure sets State to 1 and saves the queue. OnStart loads only State 0
                // queues, so this queue is not started again automatically.
                folderQueue.State.Value = 1;
                folderQueue.Save();
                TraceWrapper.WriteLine(ex.ToString());
            }
            finally
            {
                ReleaseWriterLock();
            }
        }

        public void StopQueue(FOLDER_QUEUE folderQueue)
        {
            AcquireWriterLock();
            try
            {
                object w;
                // The stopped watcher stays in the dictionary, so GetQueueBadFiles can still read
                // it, and a later StartQueue replaces it.
                if (innerHashtable.TryGetValue(folderQueue.IntegrationQueueID.Value, out w))
                {
                    ((SchetWatcher)w).Stop();
                }

                TraceWrapper.WriteLine("Очередь " + folderQueue.Input.Value + " остановлена", "Очередь робота папки", LogLevel.Information);
            }
            finally
            {
                ReleaseWriterLock();
            }
        }

        public override System.Collections.Generic.IList<RaldaVia.Common.ComponentKey> GetReferences()
        {
            var a = base.GetReferences();
            a.Add(new RaldaVia.Common.ComponentKey("IES", "CompanySettingsHolder"));
            a.Add(new RaldaVia.Common.ComponentKey("IES", "SchetQueueHolder"));
            a.Add(ImportRecordHolder.Key);
            foreach (RaldaVia.Common.ComponentKey interceptorKey in SchetWatcher.InterceptorKeys)
            {
                a.Add(interceptorKey);
            }
            return a;
        }

        public Dictionary<String, int> GetQueueBadFiles(Guid key)
        {
            object w;
            if (innerHashtable.TryGetValue(key, out w))
            {
                SchetWatcher watcher = (SchetWatcher)w;
                // ToDictionary returns a new dictionary, so callers get a snapshot and not the
                // watcher's own collection. An unknown key yields null.
                return watcher.BadFiles.ToDictionary(entry => entry.Key, entry => entry.Value);
            }
            return null;
        }

        protected override void OnStart(Dictionary<string, object> data)
        {
            base.OnStart(data);
            Query q = new Query("IES.FOLDER_QUEUE");
            q.ReturnAttributes = new PathsCollection(_requiredAttributes);
            // Only queues with State 0 are started, which skips those marked 1 by a failed start.
            q.Condition = new Criterion(FOLDER_QUEUE.sichState, new ConstOperand(0));
            QueryResult qr = q.Run();
            foreach (FOLDER_QUEUE query in qr)
            {
                StartQueue(query);
            }
        }

        protected override void OnStop()
        {
            // Stops every watcher but leaves them in the dictionary.
            foreach (var obj in innerHashtable.Values)
            {
                ((SchetWatcher)obj).Stop();
            }
            base.OnStop();
        }

        /// <summary>
        /// These names match the cases that Prepare handles.
        /// </summary>
        public override List<GEst.Common.ProcessKey> GetProcessKeys()
        {
            var a = base.GetProcessKeys();
            a.Add(new GEst.Common.ProcessKey("IQPFolderStart", "IES.INTEGRATION_QUEUE"));
            a.Add(new GEst.Common.ProcessKey("IQPFolderStop", "IES.INTEGRATION_QUEUE"));
            a.Add(new GEst.Common.ProcessKey("IQPFolderInfo", "IES.INTEGRATION_QUEUE"));
            return a;
        }

        private SchetWatcher _AddQueue(FOLDER_QUEUE folderQueue)
        {
            // Interceptors are taken from their components each time a watcher is built.
            var interceptors = _interceptorInfos.Select(info => info.Get<ISchetWatcherInterceptor>()).ToList();
            SchetWatcher schetWatcher = new SchetWatcher(folderQueue, CI, interceptors);
            innerHashtable.Add(folderQueue.IntegrationQueueID.Value, schetWatcher);
            return schetWatcher;
        }

        public override void Prepare(Process process, ProcessOutput processOutput)
        {
            try
            {
                switch (process.Name)
                {
                    case "IQPFolderStart":
                        FOLDER_QUEUE FQ = ((FOLDER_QUEUE)process.Object);
                        // The process object is refetched with the full attribute set before
                        // starting, so the watcher gets the same data as at startup.
                        FQ.FetchAttributes = new PathsCollection(_requiredAttributes);
                        FQ.Fetch(true);
                        StartQueue(FQ);
                        break;
                    case "IQPFolderStop":
                        StopQueue(((FOLDER_QUEUE)process.Object));
                        break;
                    case "IQPFolderInfo":
                        // Casts to INTEGRATION_QUEUE, unlike the other two cases. The output is
                        // null when no watcher exists for that ID.
                        processOutput["BadFiles"] = GetQueueBadFiles(((INTEGRATION_QUEUE)process.Object).IntegrationQueueID.Value);
                        break;
                }
                // Set to true for any process name. StartQueue catches its own exceptions, so a
                // failed start also reaches this line.
                processOutput[process] = true;
            }
            catch (Exception ex)
            {
                // Exceptions from casts, fetches or stopping are reported as false, with the
                // message stored under "error".
                processOutput[process] = false;
                processOutput["error"] = ex.Message;
            }
        }
    }
}
