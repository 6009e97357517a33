/*
 * Loads every active POSTPONED_DELETE_ENTITY record into a Guid-keyed dictionary in SaveSettings,
 * hands it to the framework under "_settings", and reads it back into settingsCache in
 * RestoreSettings. RestoreSettings also uses the ObjectDeleteType setting to enable either
 * PostponedDeleteHandler or PostponedDeleteProcess through the host and disable the other, which
 * needs Initialize to have supplied the host first. PostponedDeleteEntityProcess runs in two
 * phases. RunProcess queues update and delete entries and stores a table-to-column map as a
 * process parameter. DataAccessReady reads that map back and runs a script adding BIT flag
 * columns.
 */
using IXRARIX.Entities;
using IXRARIX.Server.Holders.PostponedDelete;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using RaldaVia.Common;
using RaldaVia.Entities;
using GEst.Expression;
using RaldaVia.Server.DataAccess;
using FilterModel;
using ValueModel;
using QueryModel;
using ProcessModel;
using SettingsRuntime;

namespace PostponedDeleteHolders
{
    /// <summary>
    /// Холдер настроек отложенного удаления
    /// </summary>
    internal class PostponedDeleteHolder : HolderBase, IHostedHolder
    {
        /// <summary>
        /// Key of this holder's own context in the host.
        /// </summary>
        private static readonly HandlerKey holderName = new HandlerKey("IXRARIX", "PostponedDeleteEntityHolder");

        /// <summary>
        /// Each construction overwrites this, so it refers to the most recently created holder.
        /// </summary>
        private static PostponedDeleteHolder instance;

        private IHolderHost host;

        public PostponedDeleteHolder()
        {
            Description = "Холдер настроек отложенного удаления";
            instance = this;
        }

        /// <summary>
        /// Before SaveSettings or after ReleaseSettings lazyEntities is null and this getter
        /// throws; the first read after SaveSettings runs CollectEntities.
        /// </summary>
        public IEnumerable<ImportContext> PostponedEntities
        {
            get { return lazyEntities.Value; }
        }

        protected override void SaveSettings(Dictionary<string, object> setters)
        {
            // Each PostponedDeleteInfo gets this same dictionary while it is still being filled.
            var settings = new ConcurrentDictionary<Guid, PostponedDeleteInfo>();

            var query = new EntityQuery("IXRARIX.POSTPONED_DELETE_ENTITY", POSTPONED_DELETE_ENTITY.siaIsActive == new ConstantValue(true));

            //собираем все нужные поля
            var select = new AttributeList();
            select.Add(POSTPONED_DELETE_ENTITY.siaName);
            select.Add(POSTPONED_DELETE_ENTITY.siaParentTriggerPaths);
            select.Add(POSTPONED_DELETE_ENTITY.siaOrder);
            select.Add(POSTPONED_DELETE_ENTITY.siaIsActive);
            select.Add(POSTPONED_DELETE_ENTITY.siaDependentPaths);
            query.SetSelect(select);

            foreach (POSTPONED_DELETE_ENTITY e in query.Execute())
            {
                // TryAdd keeps the first record for a duplicate id and drops the rest.
                Guid id = HoldersHelper.GetGuid(e.siaId);
                settings.TryAdd(id, new PostponedDeleteInfo(e, settings));
            }

            // RestoreSettings reads the dictionary back from this key.
            setters["_settings"] = settings;

            // PublicationOnly lets concurrent first reads each run CollectEntities but publishes
            // one result; the lambda captures this local dictionary, not settingsCache.
            lazyEntities = new Lazy<List<ImportContext>>(() => CollectEntities(settings.Values), LazyThreadSafetyMode.PublicationOnly);
        }

        protected override void ReleaseSettings()
        {
            lazyEntities = null;
            settingsCache = null;
        }

        protected override void RestoreSettings(Dictionary<string, object> getters)
        {
            ProcessContext context = default;
            settingsCache = (ConcurrentDictionary<Guid, PostponedDeleteInfo>)getters["_settings"];

            ObjectDeleteType objectDeleteType;
            // A missing or unparsable value falls back to ELListObjectsDelete, e.g. "AllDelete"
            // gives AllDelete and "x" gives ELListObjectsDelete.
            string objectDeleteTypeStr = GetSettingString(nameof(ObjectDeleteType));

            if (objectDeleteTypeStr != null && Enum.TryParse(objectDeleteTypeStr, out ObjectDeleteType parsedDeleteType))
            {
                objectDeleteType = parsedDeleteType;
            }
            else
            {
                objectDeleteType = ObjectDeleteType.ELListObjectsDelete;
            }

            // Without a host no handler state is changed.
            if (host != null)
            {
                // The result of this lookup is not used; the context is overwritten by the lookups
                // below.
                host.TryGetContext(holderName, ref context);

                // Each case enables exactly one of the two handlers; a value matching no case
                // leaves both states as they were.
                switch (objectDeleteType)
                {
                    case ObjectDeleteType.ELListObjectsDelete:
                        {
                            if (host.TryGetContext(PostponedDeleteHandler.Key, ref context))
                                context.SetState(HandlerState.Enabled);
                            if (host.TryGetContext(PostponedDeleteProcess.Key, ref context))
                                context.SetState(HandlerState.Disabled);
                            break;
                        }
                    case ObjectDeleteType.AllDelete:
                        {
                            if (host.TryGetContext(PostponedDeleteHandler.Key, ref context))
                                context.SetState(HandlerState.Disabled);
                            if (host.TryGetContext(PostponedDeleteProcess.Key, ref context))
                                context.SetState(HandlerState.Enabled);
                            break;
                        }
                }
            }
        }

        protected override void EnqueueProcess()
        {
            // The name must match the descriptor in GetProcesses and the check in RunProcess.
            ProcessManager.Enqueue(new RaldaVia.Common.Process("PostponedDeleteEntityProcess", null));
        }

        public override IList<HandlerKey> GetRequiredHolders()
        {
            IList<HandlerKey> branches = base.GetRequiredHolders();
            branches.Add(new HandlerKey("RaldaVia", "DataAccessEntryHolder"));

            return branches;
        }

        public override List<ProcessDescriptor> GetProcesses()
        {
            List<ProcessDescriptor> processes = base.GetProcesses();
            processes.Add(new ProcessDescriptor("PostponedDeleteEntityProcess", null));
            return processes;
        }

        public override void RunProcess(RaldaVia.Common.Process process, ProcessOutput @out)
        {
            // Any other process name goes to the base implementation.
            if (process.Name == "PostponedDeleteEntityProcess")
            {
                // Keyed by table name, so a later info with the same table overwrites the column
                // of an earlier one.
                Dictionary<string, string> deleteAttributes = new Dictionary<string, string>();
                // Class ids of all pending infos; the second loop skips cached IsDelete settings
                // of these classes.
                var deletedIds = new HashSet<int>();

                foreach (PostponedDeleteInfo info in GetPendingEntities())
                {
                    deletedIds.Add(HoldersHelper.GetInt(info.siaDependsOnClassId));
                    var deleteAttribute = RaldaVia.ClassConstants.GetAttribute(info.siaDependentPath).ncsName;
                    var deleteTable = RaldaVia.ClassConstants.GetAttribute(info.siaDependentPath).Class.Name;
                    deleteAttributes[deleteTable] = deleteAttribute;

                    // Queues an update only when the class is absent from the attribute cache or
                    // has no "IsDelete" entry there.
                    if (!((SettingsMap<int, Dictionary<string, PostponedDeleteSettings>>)AttributeRegistry.Cache.AttributesByClass).ContainsKey(HoldersHelper.GetInt(info.siaDependsOnClassId))
                        || !((SettingsMap<int, Dictionary<string, PostponedDeleteSettings>>)AttributeRegistry.Cache.AttributesByClass).GetValue(HoldersHelper.GetInt(info.siaDependsOnClassId)).ContainsKey("IsDelete"))
                    {
                        // The update sets IsDelete in mode 2 on objects of the dependent class
                        // whose dependent path equals false.
                        DATA_ACCESS se = DATA_ACCESS.Select(true, null);
                        se.Attributes.Add("IsDelete");
                        se.Modes.Add(2);
                        se.Filters.Add(
                            Filter.LogicAnd(
                                new FilterCondition(new Path(new PathNode(RaldaVia.ClassConstants.GetPath(info.siaDependentPath))), new ConstantValue(false))
                            )
                        );
                        se.Class = ConstantsHelper.GetClassById(HoldersHelper.GetInt(info.siaDependsOnClassId), null);
                        Common.AddDataAccess(process, DataAccessEntry.CreateUpdate(se));
                    }
                }

                // Second pass over every cached class that has an "IsDelete" entry.
                foreach (Dictionary<string, PostponedDeleteSettings> attributes in ((SettingsMap<int, Dictionary<string, PostponedDeleteSettings>>)AttributeRegistry.Cache.AttributesByClass).GetValues().Where(classAttributes => classAttributes.ContainsKey("IsDelete")))
                {
                    // The one-element array only serves as a filter: the setting is kept when its
                    // class id is not in deletedIds.
                    foreach (PostponedDeleteSettings setting in new[] { attributes["IsDelete"] }.Where(item => !deletedIds.Contains(HoldersHelper.GetInt(item.ClassId))))
                    {
                        DATA_ACCESS forDelete = DATA_ACCESS.Select(setting.ObjectId, null);
                        Common.AddDataAccess(process, DataAccessEntry.CreateDelete(forDelete));
                    }
                }

                Common.SetUpdateOnly(process, true);
                // DataAccessReady reads this map to build the column script.
                Common.SetParameter(process, "DeleteAttributesDataValueKey", deleteAttributes);
                return;
            }
            base.RunProcess(process, @out);
        }

        public override void DataAccessReady(RaldaVia.Common.Process process, ProcessOutput @out)
        {
            // Same key as set in RunProcess.
            Dictionary<string, string> deleteAttributes = (Dictionary<string, string>)Common.GetParameter(process, "DeleteAttributesDataValueKey");
            string script = GenerateCreateAttrsScript(deleteAttributes);

            ExecuteScript(script);
        }

        //Хранимые в холдере настройки
        private ConcurrentDictionary<Guid, PostponedDeleteInfo> settingsCache;

        /// <summary>
        /// Returns a copy, so callers can iterate while the dictionary changes; throws if
        /// RestoreSettings has not yet set settingsCache.
        /// </summary>
        public List<PostponedDeleteInfo> GetPendingEntities()
        {
            return new List<PostponedDeleteInfo>(settingsCache.Values);
        }

        /// <summary>
        /// Выполнить SQL-скрипт для создания служебных атрибутов (флагов) для классов
        /// </summary>
        private void ExecuteScript(string script)
        {
            // An empty map produces an empty script, so nothing is sent to the database.
            if (string.IsNullOrEmpty(script))
                return;

            IDbTransaction trans;

            CancellationToken ct;
            // Runs inside the current database transaction and uses its cancellation token.
            trans = RaldaVia.Server.TransactionManager.TransactionManager.GetDbTransactionAndCancelationToken(out ct);

            using (IDbCommand cmd = RaldaVia.Server.DataAccess.DataProvider.CreateCommand(DbDataProviderFactory.GetFactory()))
            {
                cmd.Connection = trans.Connection;
                cmd.Transaction = trans;
                cmd.SetCommandText(script);
                cmd.SetCommandType(System.Data.CommandType.Text);
                cmd.SetConnType(ConnectionFactory.GetConnType());

                cmd.ExecuteCommand(CommandBehavior2.EXECUTE_NON_QUERY, ct, null);
            }
        }

        private string GenerateCreateAttrsScript(Dictionary<string, string> deleteAttributes)
        {
            var script = new System.Text.StringBuilder();

            string type = "BIT";
            string query;

            string dbConnTypeId = DBScriptGeneratorHelper.GetDBConnTypeId();
            // A null connection type is handled as MSSQL2000; any other type throws
            // NotSupportedException before the map is read, even when it is empty.
            switch (dbConnTypeId)
            {
                case null:
                case "MSSQL2000":
                    {
                        // {0} is the table, {1} the column, {2} the type; e.g. ("ORDERS",
                        // "IS_DEL") adds IS_DEL BIT DEFAULT 0 NOT NULL to ORDERS only if
                        // sys.columns has no such column yet.
                        query = @"if not exists(select * from sys.columns c where c.object_id = OBJECT_ID('{0}') and c.name = '{1}')
                            ALTER TABLE {0} ADD {1} {2} DEFAULT 0 NOT NULL;";
                        break;
                    }
                default:
                    {
                        throw new NotSupportedException();
                    }
            }

            foreach (var deleteAttribute in deleteAttributes)
            {
                // One statement per table, each on its own line.
                script.AppendLine(string.Format(query, deleteAttribute.Key, deleteAttribute.Value, type));
            }

            return script.ToString();
        }

        /// <summary>
        /// Flattens the Entities of every info into a single list before passing it to
        /// HoldersHelper.Normalize.
        /// </summary>
        private static List<ImportContext> CollectEntities(IEnumerable<PostponedDeleteInfo> infos)
        {
            return HoldersHelper.Normalize(infos.SelectMany(info => info.Entities).ToList());
        }

        void IHostedHolder.Initialize(IHolderHost holderHost)
        {
            // Stored for RestoreSettings, which switches handler states only when this is set.
            host = holderHost;
        }

        private Lazy<List<ImportContext>> lazyEntities;
    }
}
