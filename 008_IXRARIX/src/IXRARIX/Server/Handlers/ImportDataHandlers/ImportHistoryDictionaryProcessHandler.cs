/*
 * Re-imports a reference dictionary through the base federal reference import and records the
 * changes in object history. ImportExecute snapshots (key, type, hash) rows of the entity named by
 * the process's NSI_UPDATE before and after the base import. Rows that are new or whose hash
 * changed get KERNEL_INSERT processes tagged with IsImportHistoryDictionary. Rows that vanished
 * get history records of type Deleted, all tied to one new changeset. Every nested process then
 * runs as a single group in one transaction. Notify watches kernel insert, update and delete
 * processes and clears their BASE_OBJECT_PROCESSOR data item after they run, but only for
 * processes that carry that tag.
 */
using System;
using System.Collections.Generic;
using RaldaVia.Common;
using IXRARIX.Entities;
using RaldaVia.Server;
using GEst.Server;
using GEst.Parsing;
using GEst.Common;
using GEst.Processes.LowLevel;

namespace IXRARIX.Server.Handlers.ImportDataHandlers
{
    internal class ImportHistoryDictionaryProcessHandler : DownloadFederalReferenceProcessHandler
    {
        /// <summary>
        /// Process data key that marks kernel processes created by this handler, so that Notify can
        /// recognise them.
        /// </summary>
        private const string IsImportHistoryDictionary = "IsImportHistoryDictionary";

        /// <summary>
        /// Resolved in Initialize and used only when recording deletions, so Initialize must run
        /// before ImportExecute.
        /// </summary>
        private ComponentInfo objectHistoryManagerInfo;

        public override void Initialize(ComponentInfo info)
        {
            base.Initialize(info);
            objectHistoryManagerInfo = info.Provider.GetComponentInfo(ObjectsHistoryManagerHolder.Key);
        }

        /// <summary>
        /// Only the history process that the base handler's import hands over; DownloadFederalReference itself
        /// stays with the base handler.
        /// </summary>
        public override List<ProcessKey> GetProcessKeys()
        {
            var keyList = new List<ProcessKey>();
            keyList.Add(new ProcessKey("ImportHistoryDictionaryProcess"));
            return keyList;
        }

        /// <summary>
        /// Subscribes to the three kernel processes that the nested group runs.
        /// </summary>
        public override List<ProcessKey> GetNotifyKeys()
        {
            List<ProcessKey> processKeys = new List<ProcessKey>();
            processKeys.Add(new ProcessKey("KERNEL_INSERT"));
            processKeys.Add(new ProcessKey("KERNEL_UPDATE"));
            processKeys.Add(new ProcessKey("KERNEL_DELETE"));
            return processKeys;
        }
        public override void Notify(NotifyStage stage, Process process, ProcessOutput processOutput)
        {
            switch (stage)
            {
                case NotifyStage.After:
                    // The flag must be present and its ToString must parse as true; a boxed true
                    // gives "True" and passes, while a missing flag skips the processing.
                    if (process.GetDataValue(IsImportHistoryDictionary) != null && Boolean.TryParse(process.GetDataValue(IsImportHistoryDictionary).ToString(), out bool isIHDictionary) && isIHDictionary)
                    {
                        switch (process.Name)
                        {
                            case "KERNEL_INSERT":
                            case "KERNEL_UPDATE":
                            case "KERNEL_DELETE":
                                // Only processes tagged by this handler are affected; other kernel
                                // processes keep BASE_OBJECT_PROCESSOR.
                                process.SetDataValue("BASE_OBJECT_PROCESSOR", null);
                                break;
                        }
                    }
                    break;
            }
        }
        internal override bool ImportPrepare(Process process, ProcessOutput processOutput, LOAD_HISTORY lh)
        {
            return true;
        }
        internal override void ImportExecute(RaldaVia.Common.Process process, ProcessOutput processOutput, LOAD_HISTORY lh)
        {
            // The NSI_UPDATE must already be stored under process.Name + "_NSI_UPDATE"; it names
            // the entity and the hash path.
            var nsiUpdate = (NSI_UPDATE)process.GetDataValue(process.Name + "_NSI_UPDATE");
            string entKey = nsiUpdate.Entities.EntName.Value;
            var desc = BaseObject.GetObjectDescription(entKey);
            // PathToHash holds a serialized expression, which becomes the path whose value is
            // compared as each row's hash.
            var path = new GEst.Expression.Path((GEst.Expression.Lexem)GEst.Expression.XmlHRSerializer.ReadString(nsiUpdate.PathToHash.Value));
            var lexems = new GEst.Expression.LexemList();
            // The column order here (primary key, object type ID, hash) is the row layout that the
            // ObjectChangeTracker constructor reads by index.
            lexems.Add(new GEst.Expression.StepString(desc.PrimaryKey.Name));
            lexems.Add(BaseObject.SSObjectTypeID);
            lexems.Add(path);
            var query = new GEst.Expression.QueryValue { EntityName = entKey, Value = lexems };
            // The snapshot must be taken before the base import changes the data.
            HashSet<ObjectChangeTracker> beforeHash = new HashSet<ObjectChangeTracker>();
            using (var iterator = new QueryValueIterator(query, true))
            {
                foreach (ObjectChangeTracker tracker in iterator.Iterate(row => new ObjectChangeTracker(row)))
                {
                    beforeHash.Add(tracker);
                }
            }
            base.ImportExecute(process, processOutput, lh);

            List<Process> nestedList = new List<Process>();
            using (var iterator = new QueryValueIterator(query, true))
            {
                foreach (ObjectChangeTracker tracker in iterator.Iterate(row => new ObjectChangeTracker(row)))
                {
                    // Equality covers both the key and the hash, so a row whose hash changed
                    // misses the set; the RemoveWhere below then drops its old entry so it is not
                    // later counted as deleted.
                    if (!beforeHash.Contains(tracker))
                    {
                        // новая запись должна быть вставлена в историю
                        beforeHash.RemoveWhere(t => t.KernelId.Equals(tracker.KernelId));
                        // Both new and changed rows get an insert process for the current object.
                        var p = KernelInsertProcess.Create(BaseObject.GetInstance(entKey, tracker.KernelId.ObjectId));
                        p.SetDataValue(IsImportHistoryDictionary, true);
                        nestedList.Add(p);
                    }
                    else
                    {
                        // запись в истории уже имеется
                        beforeHash.Remove(tracker);
                    }
                }
            }
            // удаленные записи помечаем удаленными в истории.
            if (beforeHash.Count > 0)
            {
                // Entries left over are rows that existed before the import and are gone after it.
                var historyHolder = objectHistoryManagerInfo.Get<ObjectsHistoryManagerHolder>();
                // One changeset, stamped with the current time and user, is inserted first and
                // shared by every deletion record.
                var changeSet = (RaldaVia.Entities.CHANGESET)BaseObject.GetInstance("RaldaVia.CHANGESET", true);
                changeSet.Timestamp.Value = DateTime.Now;
                changeSet.User = (RaldaVia.Entities.BASE_USERS)GEst.Common.Holders.ParametersHolder.CurrentHolder.GetCurrentUser();
                nestedList.Add(KernelInsertProcess.Create(changeSet));
                foreach (ObjectChangeTracker tracker in beforeHash)
                {
                    var item = BaseObject.GetInstance(entKey, tracker.KernelId.ObjectId);
                    // The history entity is looked up by the item's description index.
                    var history = historyHolder.GetHistoryEntity(item.Description.Index);
                    var historyObj = BaseObject.GetInstance(history, true);
                    historyObj.SetAttribute(new GEst.Expression.StepString(item.Description.PrimaryKey.Name), item.PrimaryKey);
                    historyObj.SetAttribute(GEst.Entities.ObjectHistoryRecord.sipChangeType, GEst.Entities.BaseEnumHolder.ChangeType.Deleted);
                    historyObj.SetAttribute(GEst.Entities.ObjectHistoryRecord.sipChangeset, changeSet);
                    nestedList.Add(KernelInsertProcess.Create(historyObj));
                }
            }
            // When nothing changed, no group process is created.
            if (nestedList.Count > 0)
            {
                // All inserts and deletion records run as one group with NeedTransaction set to
                // true.
                Process proc = GEst.Processes.GroupProcess.Create(nestedList);
                proc.NeedTransaction = true;
                proc.Run();
            }
        }
    }

    /// <summary>
    /// A value key for one snapshot row whose equality and hash code both use KernelId and Hash, so
    /// a HashSet finds a row only if its content is unchanged.
    /// </summary>
    struct ObjectChangeTracker
    {
        public GEst.Common.KernelId KernelId { get; set; }

        /// <summary>
        /// Private because it is only used for comparison.
        /// </summary>
        private string Hash { get; set; }

        public ObjectChangeTracker(object[] row)
        {
            // Expects the row as key, type ID, hash; the hash may be null.
            var description = BaseObject.GetObjectDescription((int)row[1]);
            // row[1] selects the object description, which together with row[0] builds the
            // KernelId.
            this.KernelId = new KernelId(description, row[0]);
            Hash = (string)row[2];
        }

        public override bool Equals(object obj)
        {
            if (obj is ObjectChangeTracker obc)
            {
                return this.Equals(obc);
            }
            return false;
        }

        public bool Equals(ObjectChangeTracker obc)
        {
            // string.Equals treats two null hashes as equal, so rows without a hash still match
            // themselves.
            return (this.KernelId.Equals(obc.KernelId) && string.Equals(this.Hash, obc.Hash));
        }

        public override int GetHashCode()
        {
            // Combines the same two fields that Equals uses, which keeps equal trackers in the
            // same bucket.
            return HashCode.Combine(this.KernelId, this.Hash);
        }
    }
}
