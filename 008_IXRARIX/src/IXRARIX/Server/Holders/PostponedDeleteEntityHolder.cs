/*
 * Holds the active postponed-deletion settings and makes sure each configured table gets a boolean
 * delete-flag column and an "IsDelete" data-access rule. OnLoad queries the active
 * POSTPONED_DELETE_ENTITY rows into a dictionary that is passed through the data map, and OnStart
 * picks it up. OnStart then uses the ObjectDeleteType parameter to enable one delete handler and
 * disable the other, through the starter supplied by IComponentManager.Initialize. OnAfterStart
 * runs this holder's process: Prepare queues DATA_ACCESS saves and deletes and stores a
 * table-to-column map, and Execute turns that map into ALTER TABLE statements inside the process
 * transaction.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading;
using GEst.LogFile;
using GEst.Common;
using GEst.Description;
using GEst.Expression;
using GEst.Processes;
using IXRARIX.Entities;
using IXRARIX.Server.Holders.PostponedDelete;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Extensions;
using RaldaVia.Extensions.Lexem;
using RaldaVia.Server;
using RaldaVia.Server.Holders;

namespace IXRARIX.Server.Holders;

class PostponedDeleteEntityHolder : HolderBase, RaldaVia.Common.Holders.IComponentManager
{
    public const string NameIsDeleteAttribute = "IsDeleteAttribute";

    /// <summary>
    /// Key under which Prepare hands the table-to-column map to Execute on the same process.
    /// </summary>
    private const string DeleteAttributesDataValueKey = "DeleteAttributesDataValueKey";
    private const string PostponedDeleteEntityProcess = "PostponedDeleteEntityProcess";

    /// <summary>
    /// Set to the most recently constructed instance, so other code can reach the holder
    /// statically.
    /// </summary>
    public static PostponedDeleteEntityHolder CurrentHolder;
    public static ComponentKey Key = new ComponentKey("IES", "PostponedDeleteEntityHolder");

    private ConcurrentDictionary<Guid, PostponedDeleteSetting> _settings;
    /// <summary>
    /// Built on first access from the owner descriptions of all settings. PublicationOnly lets
    /// concurrent callers each compute the list, and the first result is the one kept.
    /// </summary>
    private Lazy<List<IObjectDescription>> _rootDescriptions;

    private GEst.Common.Starter _starter;

    public IEnumerable<IObjectDescription> RootDescriptions => _rootDescriptions.Value;

    public PostponedDeleteEntityHolder()
    {
        Description = "Холдер настроек отложенного удаления";
        CurrentHolder = this;
    }

    protected override void OnLoad(Dictionary<string, object> data)
    {
        var settings = new ConcurrentDictionary<Guid, PostponedDeleteSetting>();
        Query query = new Query("IES.POSTPONED_DELETE_ENTITY", POSTPONED_DELETE_ENTITY.siaIsActive.Equality(new ConstOperand(true)))
        {
            ReturnAttributes = new PathsCollection()
            {
                POSTPONED_DELETE_ENTITY.siaName,
                POSTPONED_DELETE_ENTITY.siaParentTriggerPaths,
                POSTPONED_DELETE_ENTITY.siaOrder,
                POSTPONED_DELETE_ENTITY.siaIsActive,
                POSTPONED_DELETE_ENTITY.siaDependentPaths
            }
        };

        foreach (var bo in query.Run())
        {
            var item = (POSTPONED_DELETE_ENTITY) bo;
            // Each setting receives the dictionary that is still being filled, so it can refer to
            // other settings. If an id repeats, TryAdd keeps the first row.
            settings.TryAdd(item.PostponedDeleteEntityID.Value, new PostponedDeleteSetting(item, settings));
        }

        data["_settings"] = settings;
        // The lazy value captures the local dictionary, so RootDescriptions reflects this load
        // even before OnStart assigns _settings.
        _rootDescriptions =
            new Lazy<List<IObjectDescription>>(() => getNotifyDescriptions(settings.Values),
                LazyThreadSafetyMode.PublicationOnly);
    }

    protected override void OnUnload()
    {
        // After unload, GetSettings and RootDescriptions throw NullReferenceException until the
        // holder is loaded and started again.
        _rootDescriptions = null;
        _settings = null;
    }

    protected override void OnStart(Dictionary<string, object> data)
    {
        _settings = (ConcurrentDictionary<Guid, PostponedDeleteSetting>) data["_settings"];

        ObjectDeleteType objectDeleteType;
        var objectDeleteTypeParameter = GetParameterValue("ObjectDeleteType");
        // A missing or unparseable parameter falls back to Direct. For example, "Postponed"
        // selects postponed mode, while no value or an unknown word gives Direct.
        if (objectDeleteTypeParameter is not null &&
            Enum.TryParse(objectDeleteTypeParameter, out ObjectDeleteType value))
            objectDeleteType = value;
        else
            objectDeleteType = ObjectDeleteType.Direct;

        // Without a starter, that is, if Initialize was never called, the startup types of the
        // handlers are left unchanged.
        if (_starter is not null)
        {
            _starter.TryGetComponentInfo(Key, out var key);
            switch (objectDeleteType)
            {
                // In Direct mode PostponedSetDeleteHandler starts automatically and
                // PostponedDeleteHandler is disabled, and Postponed mode reverses this. Handlers
                // not registered with the starter are skipped.
                case ObjectDeleteType.Direct:
                    if(_starter.TryGetComponentInfo(Handlers.PostponedDeleteHandler.Key, out key))
                        key.ActualStartup = GEst.StartupType.Disabled;
                    if(_starter.TryGetComponentInfo(Handlers.PostponedSetDeleteHandler.Key, out key))
                        key.ActualStartup = GEst.StartupType.Automatic;
                    break;
                case ObjectDeleteType.Postponed:
                    if(_starter.TryGetComponentInfo(Handlers.PostponedDeleteHandler.Key, out key))
                        key.ActualStartup = GEst.StartupType.Automatic;
                    if(_starter.TryGetComponentInfo(Handlers.PostponedSetDeleteHandler.Key, out key))
                        key.ActualStartup = GEst.StartupType.Disabled;
                    break;
            }
        }
        
    }

    /// <summary>
    /// Runs the process declared in GetProcessKeys, which goes through Prepare and then Execute
    /// below.
    /// </summary>
    protected override void OnAfterStart() => new Process(PostponedDeleteEntityProcess, null).Run();

    public override IList<ComponentKey> GetReferences()
    {
        var list = base.GetReferences();
        // Prepare reads DataAccessEntryHolder.CurrentHolder, so that holder is declared as a
        // reference.
        list.Add(new ComponentKey("RaldaVia", "DataAccessEntryHolder"));
        return list;
    }

    public override List<GEst.Common.ProcessKey> GetProcessKeys()
    {
        var list = base.GetProcessKeys();
        list.Add(new GEst.Common.ProcessKey(PostponedDeleteEntityProcess, null));
        return list;
    }

    public override void Prepare(Process process, ProcessOutput processOutput)
    {
        switch (process.Name)
        {
            case PostponedDeleteEntityProcess:
                // hs collects the object description indexes that currently have a setting. The
                // dictionary maps each table name to its delete-flag column name and is later used
                // to add the columns.
                var hs = new HashSet<int>();
                var settings = new Dictionary<string, string>();
                
                foreach (var setting in GetSettings())
                {
                    hs.Add(setting.ObjectDescription.Index);

                    var attributeWrappedName = setting.IsDeleteAttribute.MappingInfo.WrappedName;
                    var entityWrappedName = setting.IsDeleteAttribute.MappingInfo.Table.Name;

                    // If two settings share a table, the later setting's column wins.
                    settings[entityWrappedName] = attributeWrappedName;

                    // A DATA_ACCESS record named "IsDelete" is created only when the entity has
                    // none yet. Its filter is the criterion that the delete-flag attribute equals
                    // false.
                    if (!DataAccessEntryHolder.CurrentHolder.Contains(setting.ObjectDescription.Index) ||
                        !DataAccessEntryHolder.CurrentHolder[setting.ObjectDescription.Index].ContainsKey("IsDelete"))
                    {
                        var dataAccess = DATA_ACCESS.GetInstance(true);
                        dataAccess.Name.Value = "IsDelete";
                        dataAccess.Applying.Value = 2;
                        dataAccess.Filter.Value = new Criterion(new Path(new StepString(setting.IsDeleteAttribute.Name)), new ConstOperand(false)).Xml;
                        dataAccess.Entities = ENTITIES.GetInstance(setting.ObjectDescription.Index);
                        process.Add(SaveProcess.Create(dataAccess));
                    }
                }

                // Any existing "IsDelete" rule whose entity index is not in hs belongs to an
                // entity without an active setting, so its DATA_ACCESS record is queued for
                // deletion.
                var sd = DataAccessEntryHolder.CurrentHolder.GetValues().Where(v => v.ContainsKey("IsDelete"));
                foreach (var dv in sd)
                {
                    var aa = new[] { dv["IsDelete"] }.Where(x => !hs.Contains(x.From.Index));

                    foreach (var o in aa)
                    {
                        var dataAccess = DATA_ACCESS.GetInstance(o.Id);
                        process.Add(DeleteProcess.Create(dataAccess));
                    }
                }

                // Execute takes its connection from the current server transaction, so the process
                // must run in one, and the queued saves, deletes and ALTER TABLE statements then
                // share it.
                process.NeedTransaction = true;
                process.SetDataValue(DeleteAttributesDataValueKey, settings);
                break;

            default:
                base.Prepare(process, processOutput);
                break;
        }
    }

    public override void Execute(Process process, ProcessOutput processOutput)
    {
        // Reads the map that Prepare stored on this process.
        var deleteAttributes = (Dictionary<string, string>) process.GetDataValue(DeleteAttributesDataValueKey);
        var commandText = GenerateCommandAlterTable(deleteAttributes);
        ExecuteCommand(commandText);
    }

    private void ExecuteCommand(string commandText)
    {
        // An empty map yields an empty string, so no command is sent.
        if (string.IsNullOrEmpty(commandText))
            return;

        var transaction = GEst.Server.Processing.ServerProcessor
            .GetTransaction(out CancellationToken cancellationToken);
        using (var command = GEst.Parsing.Parser.Current.GetCommand())
        {
            command.Connection = transaction.Connection;
            command.Transaction = transaction;
            command.CommandText = commandText;
            command.CommandType = CommandType.Text;
            command.CommandTimeout = GEst.Server.Configuration.LongCommandTimeout;
            GEst.LogFile.SqlLogFile.ExecuteAndLog(command, SqlCommandType.NonQuery, cancellationToken);
        }
    }

    /// <summary>
    /// Builds one statement per table, one per line, where {0} is the table, {1} the column and {2}
    /// the dialect's boolean type. For example, on POSTGRE the pair ("T","IS_DEL") gives "ALTER
    /// TABLE IF EXISTS T ADD IF NOT EXISTS IS_DEL bool DEFAULT false NOT NULL;". Both forms add the
    /// column only when it is missing, so running at every start does not re-add existing columns.
    /// A null dialect is treated as SQL Server, and any other dialect throws.
    /// </summary>
    private string GenerateCommandAlterTable(Dictionary<string, string> deleteAttributes)
    {
        var queryBuilder = new StringBuilder();

        string type, query;
        
        var dialect = GEst.Parsing.Parser.CurrentDialect;
        switch (dialect)
        {
            case null:
            case "MSSQL2000":
                type = "BIT";
                query = "if not exists(select * from sys.columns c where c.object_id = OBJECT_ID('{0}') and c.name = '{1}')\r\n                            ALTER TABLE {0} ADD {1} {2} DEFAULT 0 NOT NULL;";
                break;
            case "POSTGRE":
                type = "bool";
                query = "ALTER TABLE IF EXISTS {0} ADD IF NOT EXISTS {1} {2} DEFAULT false NOT NULL;";
                break;
            default:
                throw new NotSupportedException();
        }

        foreach (var setting in deleteAttributes)
        {
            queryBuilder.AppendLine(string.Format(query, setting.Key, setting.Value, type));
        }
        
        return queryBuilder.ToString();
    }

    private static List<IObjectDescription> getNotifyDescriptions(IEnumerable<PostponedDeleteSetting> settings)
    {
        // Flattens the owner descriptions of all settings into one list and passes it through
        // POSTPONED_DELETE_ENTITY.NormalizeDescriptions.
        return IXRARIX.Entities.POSTPONED_DELETE_ENTITY.NormalizeDescriptions(settings
            .SelectMany(s => s.OwnerDescriptions).ToList());
    }

    #region [Реализация IComponentManager]

    /// <summary>
    /// Called by the starter. The stored reference is what lets OnStart switch the startup types of
    /// the handlers.
    /// </summary>
    void RaldaVia.Common.Holders.IComponentManager.Initialize(GEst.Common.Starter starter)
    {
        this._starter = starter;
    }

    #endregion

    /// <summary>
    /// Returns a copy, so callers can iterate while the dictionary changes. It depends on OnStart
    /// having assigned _settings.
    /// </summary>
    public List<PostponedDeleteSetting> GetSettings() => new List<PostponedDeleteSetting>(_settings.Values);
}
