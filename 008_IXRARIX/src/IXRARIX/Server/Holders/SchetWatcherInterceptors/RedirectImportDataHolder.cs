/*
 * Keeps an in-memory map from a source integration queue to the target queues its answers are
 * redirected to, and uses it as a SchetWatcher interceptor. OnLoad builds the map from
 * FOLDER_REDIRECT records, OnStart moves it into fields, and OnUnload drops it. Notify keeps the
 * map in step with inserts, updates and deletes of those records. It saves the old and new queue
 * pairs in process data at earlier stages and applies them at Complete. InterceptAnswerAsync
 * copies a successful answer's files into each enabled target's input folder and remembers the
 * source load history per copied file. TryInterceptImportAsync then attaches that history when the
 * copied file is imported.
 */
using ZENDATRA.Entities;
using GEst.Common;
using GEst.Expression;
using IXRARIX.Entities;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RaldaVia.Common;
using RaldaVia.Extensions.BaseObject;


namespace IXRARIX.Server.Holders.SchetWatcherInterceptors
{
    internal class RedirectImportDataHolder : HolderBase, ISchetWatcherInterceptor
    {
        /// <summary>
        /// Also exposed through the explicit ISchetWatcherInterceptor.Key property, so both lookups
        /// yield the same key.
        /// </summary>
        public static readonly ComponentKey Key = new ComponentKey("IES", nameof(RedirectImportDataHolder));
        /// <summary>
        /// Names of process data slots. The Delete pair is written at Start with the record's
        /// previous from/to queue IDs, the Insert pair at IntegritySuccess with its current ones,
        /// and Complete reads all four.
        /// </summary>
        private const string InsertQueueFromParam = "InsertQueueFromParam";
        private const string InsertQueueToParam = "InsertQueueToParam";
        private const string DeleteQueueFromParam = "DeleteQueueFromParam";
        private const string DeleteQueueToParam = "DeleteQueueToParam";
        /// <summary>
        /// Source queue ID mapped to the set of target queue IDs that receive copies of its answer
        /// files; read in InterceptAnswerAsync and changed in Notify at Complete.
        /// </summary>
        private ConcurrentDictionary<Guid, HashSet<Guid>> _integrationQueueRedirects;
        /// <summary>
        /// Keyed by target queue ID and full target file path, holding the load history of the
        /// answer the file was copied from; filled by InterceptAnswerAsync and consumed once by
        /// TryInterceptImportAsync.
        /// </summary>
        private ConcurrentDictionary<SchetInterceptorKey, KernelId> _pendingFileRedirects;
        private ComponentInfo _companySettingsHolderInfo;

        /// <summary>
        /// Runs on first use of the type and registers this class with SchetWatcher as an
        /// interceptor.
        /// </summary>
        static RedirectImportDataHolder()
        {
            SchetWatcher.RegisterInterceptor<RedirectImportDataHolder>();
        }

        public RedirectImportDataHolder()
        {
            Description = "Холдер перенаправления загрузки для очередей";
        }

        /// <summary>
        /// Declaring CompanySettingsHolder as a reference lets Initialize look up its component
        /// info, which InterceptAnswerAsync uses to resolve target queues.
        /// </summary>
        public override IList<ComponentKey> GetReferences()
        {
            var res = base.GetReferences();
            res.Add(CompanySettingsHolder.Key);
            return res;
        }

        public override void Initialize(ComponentInfo info)
        {
            base.Initialize(info);
            _companySettingsHolderInfo = info.Provider.GetComponentInfo(CompanySettingsHolder.Key);
        }

        /// <summary>
        /// Subscribes to the insert, update and delete kernel processes for FOLDER_REDIRECT only,
        /// so Notify sees every change to a redirect record.
        /// </summary>
        public override List<ProcessKey> GetNotifyKeys()
        {
            List<ProcessKey> notifyKeys = new List<ProcessKey>();

            notifyKeys.Add(new ProcessKey("KERNEL_INSERT", FOLDER_REDIRECT._Entity));
            notifyKeys.Add(new ProcessKey("KERNEL_UPDATE", FOLDER_REDIRECT._Entity));
            notifyKeys.Add(new ProcessKey("KERNEL_DELETE", FOLDER_REDIRECT._Entity));

            return notifyKeys;
        }

        /// <summary>
        /// Each query row is a (from queue, to queue) pair. Both dictionaries go into data rather
        /// than fields; OnStart picks them up by the same nameof keys.
        /// </summary>
        protected override void OnLoad(Dictionary<string, object> data)
        {
            QueryValue queueContainerValue = new QueryValue(FOLDER_REDIRECT._Entity, null)
            {
                Value = new LexemList(FOLDER_REDIRECT.sipFolderQueueFrom, FOLDER_REDIRECT.sipFolderQueueTo)
            };

            var res = new ConcurrentDictionary<Guid, HashSet<Guid>>();
            var batches = queueContainerValue.Run();
            foreach (var _queue in (List<object[]>)batches)
            {
                var key = (Guid)_queue[0];
                var valuesHashSet = new HashSet<Guid>() { (Guid)_queue[1] };
                // Rows sharing a source are merged, e.g. rows (A,B) and (A,C) give A → {B,C}; a
                // repeated row (A,B) leaves the set unchanged.
                res.AddOrUpdate(key, valuesHashSet, (k, v) => addOrUpdateValue(valuesHashSet, v));
            }

            data[nameof(_integrationQueueRedirects)] = res;
            data[nameof(_pendingFileRedirects)] = new ConcurrentDictionary<SchetInterceptorKey, KernelId>();
        }

        /// <summary>
        /// Merges values into oldValue for AddOrUpdate. It never mutates oldValue: it returns the
        /// same instance when nothing is new, otherwise a new set holding the union. Example: old
        /// {B}, values {B} returns old; old {B}, values {C} returns a new {B,C}.
        /// </summary>
        private static HashSet<T> addOrUpdateValue<T>(HashSet<T> values, HashSet<T> oldValue)
        {
            HashSet<T> uniqueItems = new HashSet<T>();

            foreach (var value in values)
            {
                if (!oldValue.Contains(value))
                {
                    uniqueItems.Add(value);
                }
            }

            return uniqueItems.Count == 0 ? oldValue : new HashSet<T>(oldValue.Concat(uniqueItems));
        }

        /// <summary>
        /// Checks that filePath resolves to a location under folder after both are normalized with
        /// GetFullPath, which resolves ".." segments.
        /// </summary>
        private static bool IsInsideFolder(string folder, string filePath)
        {
            var root = System.IO.Path.GetFullPath(folder);
            // The trailing separator stops a sibling with the same prefix from matching, e.g. root
            // "in" against a file in "inbox".
            if (!root.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
            {
                root += System.IO.Path.DirectorySeparatorChar;
            }

            var fullPath = System.IO.Path.GetFullPath(filePath);
            return fullPath.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        protected override void OnUnload()
        {
            _pendingFileRedirects = null;
            _integrationQueueRedirects = null;
        }

        /// <summary>
        /// Takes the dictionaries built in OnLoad; every other member relies on these fields being
        /// set here.
        /// </summary>
        protected override void OnStart(Dictionary<string, object> data)
        {
            _integrationQueueRedirects = (ConcurrentDictionary<Guid, HashSet<Guid>>)data[nameof(_integrationQueueRedirects)];
            _pendingFileRedirects = (ConcurrentDictionary<SchetInterceptorKey, KernelId>)data[nameof(_pendingFileRedirects)];
        }

        public override void Notify(NotifyStage stage, Process process, ProcessOutput processOutput)
        {
            switch (stage)
            {
                case NotifyStage.Start:
                    switch (process.Name)
                    {
                        case "KERNEL_UPDATE":
                            // Only an edit of the from or to field changes the map. A separate
                            // instance of the record is fetched to read the pair that will be
                            // queued for removal at Complete.
                            if (process.Object is FOLDER_REDIRECT newFolderQueueContainer &&
                                (newFolderQueueContainer.Fields[FOLDER_REDIRECT.sipFolderQueueFrom].WasEdited ||
                                    newFolderQueueContainer.Fields[FOLDER_REDIRECT.sipFolderQueueTo].WasEdited))
                            {
                                var oldFolderQueueContainer = newFolderQueueContainer.GetTheSame((PathsCollection)null);
                                oldFolderQueueContainer.FetchAttributes = new PathsCollection
                                {
                                    FOLDER_REDIRECT.sipFolderQueueFrom,
                                    FOLDER_REDIRECT.sipFolderQueueTo
                                };
                                oldFolderQueueContainer.Fetch();
                                process.SetDataValue(DeleteQueueFromParam, oldFolderQueueContainer.FolderQueueFrom.IntegrationQueueID.Value);
                                process.SetDataValue(DeleteQueueToParam, oldFolderQueueContainer.FolderQueueTo.IntegrationQueueID.Value);
                            }
                            break;
                        case "KERNEL_DELETE":
                            // A delete always queues its current pair for removal; nothing is
                            // queued for insertion.
                            if (process.Object is FOLDER_REDIRECT delFolderQueueContainer)
                            {
                                delFolderQueueContainer.FetchAttributes = new PathsCollection
                                {
                                    FOLDER_REDIRECT.sipFolderQueueFrom,
                                    FOLDER_REDIRECT.sipFolderQueueTo
                                };
                                delFolderQueueContainer.Fetch(false);
                                process.SetDataValue(DeleteQueueFromParam, delFolderQueueContainer.FolderQueueFrom.IntegrationQueueID.Value);
                                process.SetDataValue(DeleteQueueToParam, delFolderQueueContainer.FolderQueueTo.IntegrationQueueID.Value);
                            }
                            break;
                    }

                    break;
                case NotifyStage.IntegritySuccess:
                    switch (process.Name)
                    {
                        case "KERNEL_INSERT":
                        case "KERNEL_UPDATE":
                            // Insert and update both store the record's current pair, to be added
                            // at Complete.
                            if (process.Object is FOLDER_REDIRECT insertOrUpdateFolderQueueRedirect)
                            {
                                insertOrUpdateFolderQueueRedirect.FetchAttributes = new PathsCollection
                                {
                                    FOLDER_REDIRECT.sipFolderQueueFrom,
                                    FOLDER_REDIRECT.sipFolderQueueTo
                                };
                                insertOrUpdateFolderQueueRedirect.Fetch(false);
                                process.SetDataValue(InsertQueueFromParam, insertOrUpdateFolderQueueRedirect.FolderQueueFrom.IntegrationQueueID.Value);
                                process.SetDataValue(InsertQueueToParam, insertOrUpdateFolderQueueRedirect.FolderQueueTo.IntegrationQueueID.Value);
                            }
                            break;
                    }
                    break;
                case NotifyStage.Complete:
                    switch (process.Name)
                    {
                        case "KERNEL_INSERT":
                        case "KERNEL_UPDATE":
                        case "KERNEL_DELETE":
                            // The removal runs before the insertion, so an update moves one pair.
                            // Example: map A → {B,C}; an update turning (A,B) into (A,D) removes
                            // B, leaving {C}, then adds D, giving {C,D}.
                            if (process.GetDataValue(DeleteQueueFromParam) is Guid _deleteQueueFrom &&
                                process.GetDataValue(DeleteQueueToParam) is Guid _deleteQueueTo &&
                                _integrationQueueRedirects.TryRemove(_deleteQueueFrom, out var deleted))
                            {
                                // The set taken out is changed in place and put back only if
                                // targets remain, so a source whose last target is removed drops
                                // out of the map.
                                deleted.Remove(_deleteQueueTo);
                                if (deleted.Count > 0)
                                {
                                    _integrationQueueRedirects.AddOrUpdate(_deleteQueueFrom, deleted, (k, v) => addOrUpdateValue(deleted, v));
                                }
                            }

                            if (process.GetDataValue(InsertQueueFromParam) is Guid _insertQueueFrom &&
                                process.GetDataValue(InsertQueueToParam) is Guid _insertQueueTo)
                            {
                                var valuesHashSet = new HashSet<Guid>() { _insertQueueTo };
                                _integrationQueueRedirects.AddOrUpdate(_insertQueueFrom, valuesHashSet, (k, v) => addOrUpdateValue(valuesHashSet, v));
                            }
                            break;
                    }
                    break;
            }
        }

        ComponentKey ISchetWatcherInterceptor.Key => Key;

        /// <summary>
        /// Never takes over the import: it always returns false and only links the imported object
        /// to the answer it was copied from.
        /// </summary>
        Task<bool> ISchetWatcherInterceptor.TryInterceptImportAsync(SchetInterceptorKey interceptedKey, PROCESS_IMPORT_OBJECT importObject, CancellationToken cancellationToken)
        {
            if (importObject is null || importObject.Filename.IsEmpty)
            {
                return Task.FromResult(false);
            }

            // TryRemove makes the link one-shot; a later import under the same key gets no history
            // unless a new copy was made.
            if (_pendingFileRedirects.TryRemove(interceptedKey, out var loadHistoryId))
            {
                importObject.SourceLoadHistory = (LOAD_HISTORY)BaseObject.GetInstance(loadHistoryId.Entity, loadHistoryId.ObjectId);
            }

            return Task.FromResult(false);
        }

        /// <summary>
        /// Returns null when it does not handle the answer, otherwise a result carrying the
        /// original load history ID.
        /// </summary>
        async Task<QueueResult> ISchetWatcherInterceptor.InterceptAnswerAsync(SchetInterceptorKey interceptedKey, QueueResult interceptedResult, CancellationToken cancellationToken)
        {
            string targetPath;
            if (interceptedResult is null || !interceptedResult.Success || interceptedResult.Files.Count == 0 ||
                !_integrationQueueRedirects.TryGetValue(interceptedKey.QueueId, out var targets))
            {
                return null;
            }

            bool success = false;
            foreach (var target in targets)
            {
                cancellationToken.ThrowIfCancellationRequested();
                // Targets that are unknown to company settings, disabled or lacking an input
                // folder are skipped without affecting success.
                if (!_companySettingsHolderInfo.Get<CompanySettingsHolder>().TryGetIntegrationQueue(target, out var targetQueue) ||
                    targetQueue.State.Value == IntegrationQueueState.Disabled ||
                    (targetPath = targetQueue?.Input.Value) is null ||
                    string.IsNullOrEmpty(targetPath))
                {
                    continue;
                }

                foreach (var file in interceptedResult.Files)
                {
                    cancellationToken.ThrowIfCancellationRequested();
                    // A file name that is rooted or climbs out with ".." combines to a path
                    // outside the target folder, and that file is skipped.
                    var targetFile = System.IO.Path.Combine(targetPath, file.Key);
                    if (!IsInsideFolder(targetPath, targetFile))
                    {
                        continue;
                    }
                    var targetKey = new SchetInterceptorKey(target, targetFile);
                    // The pending entry is recorded before the file is created, and a repeated key
                    // is overwritten with the latest load history.
                    _pendingFileRedirects.AddOrUpdate(targetKey, interceptedResult.LoadHistoryID, (k, v) => interceptedResult.LoadHistoryID);
                    using (var writer = System.IO.File.Create(targetFile))
                    {
                        // The non-short-circuit |= runs every copy. Success is true if any single
                        // copy reports true.
                        success |= await file.Value.CopyContentAsync(writer, cancellationToken);
                    }
                }
            }

            return success ? new QueueResult(interceptedResult.LoadHistoryID) : null;
        }
    }
}
