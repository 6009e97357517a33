/*
 * Keeps an in-memory map of postponed-delete settings, keyed by entity id, plus a lazily built
 * list of delete trigger entries derived from it. SaveState loads every POSTPONED_DELETE_ENTITY
 * row into a fresh concurrent dictionary placed in the object storage, and RestoreState takes that
 * dictionary back as the live map. Trigger hooks on insert, update and delete of the same entity
 * then keep the map current. Running the named process gathers type names and trigger paths from
 * the pending settings and queues metadata queries as subprocesses. It also passes the
 * name-to-path map to UpdateDeleteAttributes, which turns it into column-adding SQL run on the
 * current transaction.
 */
using IXRARIX.Entities;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading;
using RaldaVia.Common;
using RaldaVia.Common.Logging;
using RaldaVia.Entities;
using RaldaVia.Server;
using RaldaVia.Services.Server;
using RaldaVia.Services.Server.Processes.Hooks;
using RaldaVia.Tools;

namespace PostponedDelete
{
    internal class PostponedDeleteSettingsHolder : ConfigSettingsContainerBase
    {
        /// <summary>
        /// Set by each constructor call, so it refers to the most recently created holder.
        /// </summary>
        internal static PostponedDeleteSettingsHolder CurrentHolder;

        public PostponedDeleteSettingsHolder()
        {
            Description = "Холдер настроек отложенного удаления";
            CurrentHolder = this;
        }

        /// <summary>
        /// Reading this forces the current Lazy, which flattens the Triggers of the held settings;
        /// each Finally trigger swaps in a new Lazy, so later reads see the updated map. After
        /// ClearState the field is null until state is saved or restored again.
        /// </summary>
        public IEnumerable<DeleteTriggerEntry> PendingEntities => pendingEntries.Value;

        protected override void SaveState(Dictionary<string, object> objectStorage)
        {
            // Built locally and exposed only through objectStorage and the Lazy below; the live
            // map field is assigned only by RestoreState.
            var tmp = new ConcurrentDictionary<Guid, PostponedDeleteSetting>();

            var qp = new QueryParameters("IES.POSTPONED_DELETE_ENTITY");
            PropertyParameters pp = new PropertyParameters();
            pp.Add(POSTPONED_DELETE_ENTITY.siaName);
            pp.Add(POSTPONED_DELETE_ENTITY.siaParentTriggerPaths);
            // Only the name and parent trigger paths are selected, the same two properties the
            // Before trigger loads before building a setting.
            DataAccess.ApplySelect(qp, pp);
            IEnumerator<BusinessObject> objEnumerator = DataAccess.Query(qp).GetEnumerator();
            try
            {
                while (objEnumerator.MoveNext())
                {
                    POSTPONED_DELETE_ENTITY obj = (POSTPONED_DELETE_ENTITY)objEnumerator.Current;
                    // TryAdd keeps the first entry if an id repeats instead of throwing.
                    tmp.TryAdd(obj.Id.Value, new PostponedDeleteSetting(obj));
                }
            }
            finally
            {
                if (objEnumerator != null)
                    objEnumerator.Dispose();
            }

            objectStorage["_settings"] = tmp;

            // PublicationOnly lets concurrent first readers each run the conversion, and the first
            // finished list is kept for everyone.
            pendingEntries = new Lazy<List<DeleteTriggerEntry>>(() =>
                ConvertSettingsToObjectList(tmp.Values), System.Threading.LazyThreadSafetyMode.PublicationOnly);
        }

        protected override void ClearState()
        {
            // PendingEntities needs SaveState or RestoreState to run again, while GetPendingValues
            // and the Finally trigger need RestoreState, the only place pendingDeletes is
            // assigned.
            pendingEntries = null;
            pendingDeletes = null;
        }

        /// <summary>
        /// Восстановление 
        /// </summary>
        protected override void RestoreState(Dictionary<string, object> objectStorage)
        {
            // The cast expects the dictionary that SaveState stored under the same key.
            pendingDeletes = (ConcurrentDictionary<Guid, PostponedDeleteSetting>)objectStorage["_settings"];
            // The lambda captures this local rather than the field, so nulling or replacing
            // pendingDeletes later does not change what this Lazy converts.
            var restored = pendingDeletes;
            pendingEntries = new Lazy<List<DeleteTriggerEntry>>(() =>
                ConvertSettingsToObjectList(restored.Values), System.Threading.LazyThreadSafetyMode.PublicationOnly);
        }

        protected override void RegisterProcess()
        {
            Process process = new Process("PostponedDeleteEntityProcess", null);
            GetConfigSettingsProcess.Execute(process);
        }

        public override IList<AssemblyName> GetHolderTypes()
        {
            var list = base.GetHolderTypes();
            list.Add(new AssemblyName("RaldaVia", "DataAccessEntryHolder"));
            return list;
        }

        public override List<ProcessName> GetProcesses()
        {
            var list = base.GetProcesses();
            list.Add(new ProcessName("PostponedDeleteEntityProcess", null));
            return list;
        }

        public override void Execute(Process process, ProcessOutput processOutput)
        {
            // Names are compared ordinally ignoring case; any other process goes to the base
            // implementation.
            if (CollectionTools.CompareOrdinalIgnoreCase(process.name, "PostponedDeleteEntityProcess"))
            {
                Dictionary<string, string> deleteAttributes = new Dictionary<string, string>();
                // Entity type ids of the settings, used by the metadata loop below to skip types
                // the settings already cover.
                HashSet<int> settingsIds = new HashSet<int>();
                foreach (PostponedDeleteSetting setting in GetPendingValues())
                {
                    settingsIds.Add(setting.EntityTypeId.Value);
                    string triggerPaths = RaldaVia.Tools.CollectionTools.JoinStringEnumerable(RaldaVia.Tools.StringTools.SplitByCommaWithExceptions(setting.TriggerPath));
                    string typeName = StringTools.GetEntityPart(NS.ConstructNs(RaldaVia.Tools.StringTools.SplitByCommaWithExceptions(setting.TriggerPath)));
                    // Dictionary.Add throws if two settings produce the same type name.
                    deleteAttributes.Add(typeName, triggerPaths);
                    // A query is queued only when the meta model cache has no entry for the type
                    // or the entry lacks an IsDelete element; it selects IsDelete, pages two
                    // objects and filters on the trigger path being false.
                    if (!PreloadObject.EntityMetaModelCache.ContainsKey(setting.EntityTypeId.Value)
                        || !PreloadObject.EntityMetaModelCache.Get(setting.EntityTypeId.Value).ContainsKey("IsDelete"))
                    {
                        DATA_ACCESS da = new DATA_ACCESS(true, null);
                        da.SelectFieldList.Add("IsDelete");
                        da.Paging.ObjectCount = 2;
                        da.WhareConditionItems.Add(new PropertyCondition(
                            new GEst.Expression.Path(new PropertyIdentifier(setting.TriggerPath.ToString())),
                            new GEst.Expression.Constant(false)).ToString());
                        da.EntityType = new EntityTypeReference(setting.EntityTypeId.Value, null);
                        process.AddSubProcess(ProcessQuery.Create(da));
                    }
                }

                {
                    // Every cached meta model that already has IsDelete contributes all its
                    // type-element pairs, and each pair whose type id is not among the settings
                    // gets a type query subprocess, once per occurrence.
                    foreach (var fromSettings in PreloadObject.EntityMetaModelCache.GetValues().Where((Dictionary<string, EntityTypeElemPair> d) => d.ContainsKey("IsDelete")).SelectMany((Dictionary<string, EntityTypeElemPair> d) => d.Values).Where((EntityTypeElemPair d) => !settingsIds.Contains(d.TypeId.Value)))
                    {
                        DATA_ACCESS da = new DATA_ACCESS(fromSettings.EntityType, null);
                        process.AddSubProcess(ProcessQuery.CreateForType(da));
                    }

                    // The map travels in the process parameters under the key that
                    // UpdateDeleteAttributes reads.
                    process.IsTransactional = true;
                    process.parameterCollection["DeleteAttributesDataValueKey"] = deleteAttributes;
                }
                return;
            }

            base.Execute(process, processOutput);
        }

        public override void UpdateDeleteAttributes(Process process, ProcessOutput processOutput)
        {
            // The cast fails if the key holds anything other than the map set by Execute.
            var deleteAttributes = (Dictionary<string, string>)process.parameterCollection["DeleteAttributesDataValueKey"];
            string sqlQuery = GenerateSqlAddDeleteAttribute(deleteAttributes);
            ExecSql(sqlQuery);
        }

        public override List<ProcessName> GetTriggers()
        {
            var list = base.GetTriggers();
            list.Add(new ProcessName("KERNEL_INSERT", "IES.POSTPONED_DELETE_ENTITY"));
            list.Add(new ProcessName("KERNEL_UPDATE", "IES.POSTPONED_DELETE_ENTITY"));
            list.Add(new ProcessName("KERNEL_DELETE", "IES.POSTPONED_DELETE_ENTITY"));
            return list;
        }

        public override void HandleTrigger(HookType hookType, Process process, ProcessOutput processOutput)
        {
            // Inputs that are not POSTPONED_DELETE_ENTITY are ignored.
            POSTPONED_DELETE_ENTITY ent = process.inputParam as POSTPONED_DELETE_ENTITY;
            if (ent != null)
            {
                switch (hookType)
                {
                    case HookType.Before:
                        string processName = process.name;
                        if (CollectionTools.CompareOrdinalIgnoreCase(processName, "KERNEL_INSERT")
                            || CollectionTools.CompareOrdinalIgnoreCase(processName, "KERNEL_UPDATE"))
                        {
                            // Before insert or update, the name and parent trigger paths are
                            // loaded and the resulting setting is kept for the Finally step.
                            POSTPONED_DELETE_ENTITY lastEnt = ent;
                            PropertyParameters pp = new PropertyParameters();
                            pp.Add(POSTPONED_DELETE_ENTITY.siaName);
                            pp.Add(POSTPONED_DELETE_ENTITY.siaParentTriggerPaths);
                            lastEnt.LoadProperties(pp);
                            process.parameterCollection["PostponedDeleteSetting"] = new PostponedDeleteSetting(lastEnt);
                            return;
                        }
                        if (!CollectionTools.CompareOrdinalIgnoreCase(processName, "KERNEL_DELETE"))
                            return;
                        // For a delete only the id is kept; Finally tells the two cases apart by
                        // the type of the stored value.
                        process.parameterCollection["PostponedDeleteSetting"] = ent.Id.Value;
                        return;
                    case HookType.Finally:
                        object obj = process.parameterCollection["PostponedDeleteSetting"];
                        // A Guid means a delete, so the entry is removed; TryRemove ignores an id
                        // that is not present.
                        if (obj is Guid)
                        {
                            PostponedDeleteSetting postEnt;
                            pendingDeletes.TryRemove((Guid)obj, out postEnt);
                        }
                        else
                        {
                            obj = process.parameterCollection["PostponedDeleteSetting"];
                            if (obj is PostponedDeleteSetting)
                            {
                                PostponedDeleteSetting tmp = (PostponedDeleteSetting)obj;
                                // AddOrUpdate inserts a new setting or replaces the one with the
                                // same Id, so an update overwrites the previous state.
                                pendingDeletes.AddOrUpdate(tmp.Id, tmp, (Guid id, PostponedDeleteSetting oldEnt) => tmp);
                            }
                        }
                        // A snapshot copy is taken so the Lazy converts the map as it is at this
                        // point, not as later triggers change it.
                        var tmpList = new List<PostponedDeleteSetting>(pendingDeletes.Values);
                        // Unlike the other Lazy instances, this one uses the default thread-safety
                        // mode, so the conversion runs at most once.
                        pendingEntries = new Lazy<List<DeleteTriggerEntry>>(() =>
                               ConvertSettingsToObjectList(tmpList));
                        break;
                }
            }
        }

        /// <summary>
        /// Returns a copy, so callers can iterate while triggers change the map.
        /// </summary>
        public List<PostponedDeleteSetting> GetPendingValues() => new List<PostponedDeleteSetting>(pendingDeletes.Values);

        private void ExecSql(string query)
        {

            // An empty query, as produced for connection types other than MSSQL2000, runs nothing.
            if (string.IsNullOrEmpty(query))
                return;
            System.Data.IDbTransaction trans;
            CancellationToken cancelToken;
            // The command joins the ambient transaction and its connection, so a current
            // transaction must exist; its cancellation token is passed on to the execution.
            trans = RaldaVia.Tools.AsyncContextHelper.GetCurrentTransaction(out cancelToken);
            using (var command = DbDriver.DbDriver.Instance.CreateCommand())
            {
                command.Connection = trans.Connection;
                command.Transaction = trans;
                command.CommandText = query;
                command.CommandType = CommandType.Text;
                command.CommandTimeout = RaldaVia.Tools.AppServer.CommandExecutingTimeout;
                DataAccess.ExecuteQuery(command, ClientType.SYSTEM, cancelToken, null);
            }
        }

        private string GenerateSqlAddDeleteAttribute(Dictionary<string, string> deleteAtrributesTypesWithTriggersPath)
        {
            StringBuilder sbLocal = new StringBuilder();
            string commandStatement = "";
            string datatype = "BIT";
            // Only the MSSQL2000 connection type gets a statement template; any other leaves it
            // empty, so each Format yields an empty string and the whole result is empty.
            if (CollectionTools.CompareOrdinalIgnoreCase(AppServer.ConnectionType, "MSSQL2000"))
            {
                commandStatement = "if not exists(select * from sys.columns c where c.object_id = OBJECT_ID('{0}') and c.name = '{1}')\r\n                            ALTER TABLE {0} ADD {1} {2} DEFAULT 0 NOT NULL;";
            }

            foreach (KeyValuePair<string, string> attr in deleteAtrributesTypesWithTriggersPath)
            {
                // Placeholders are table name, column name and type. For example, key T and value
                // P give an existence check for column P on T, followed by ALTER TABLE T ADD P BIT
                // DEFAULT 0 NOT NULL; statements are joined with nothing beyond their semicolons.
                sbLocal.Append(string.Format(commandStatement, attr.Key, attr.Value, datatype));
            }

            return sbLocal.ToString();
        }

        /// <summary>
        /// Flattens the Triggers of every setting into one list before the model conversion.
        /// </summary>
        private static List<DeleteTriggerEntry> ConvertSettingsToObjectList(IEnumerable<PostponedDeleteSetting> collection) 
            => ModelTools.ConvertDataObjectListToEntityList(collection.SelectMany((PostponedDeleteSetting x) => x.Triggers).ToList());


        private ConcurrentDictionary<Guid, PostponedDeleteSetting> pendingDeletes;

        private Lazy<List<DeleteTriggerEntry>> pendingEntries;
    }
}
