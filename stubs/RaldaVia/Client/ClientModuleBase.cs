// Stand-in for the framework's client module base (RaldaVia.Client.ClientModuleBase): a module gives
// its menu commands and the processes it takes part in; ClientModulesProcessor calls its handlers.
using System.Collections;
using System.Collections.Generic;
using GEst;
using GEst.Client.ClientModules;
using GEst.Common;
using RaldaVia.Common;

namespace RaldaVia.Client
{
    /// <summary>When a module sees a process that it subscribed to.</summary>
    public enum RemoteCommandExecutionStage
    {
        Before,
        After
    }

    /// <summary>A process name, optionally for one entity, that a module subscribes to.</summary>
    public partial class ServerCommandDescription
    {
        public string Name { get; private set; }
        public string Entity { get; private set; }

        public ServerCommandDescription(string name)
            : this(name, null)
        {
        }

        public ServerCommandDescription(string name, string entity)
        {
            Name = name;
            Entity = entity;
        }

        /// <summary>True for the same process name and, when an entity is named, the same entity.</summary>
        public bool Matches(Process process)
        {
            return Name == process.Name && (Entity == null || Entity == ClientModulesProcessor.EntityOf(process));
        }
    }

    public abstract partial class ClientModuleBase
    {
        /// <summary>The key the schema starter registered this module under.</summary>
        public object Key { get; internal set; }

        public virtual void InitializeModule(CommandCollection commands, Hashtable features)
        {
        }

        public virtual void FeatureSettingsInitialization(RaldaVia.Commands.Commands commands, Hashtable features)
        {
        }

        /// <summary>Processes (name and entity) that Prepare handles: by default those restricted to the module.</summary>
        public virtual List<ProcessKey> GetProcessKeys()
        {
            return CommandRestrictions.Instance.KeysOf(this);
        }

        public virtual void Prepare(Process process, ProcessOutput processOutput)
        {
        }

        /// <summary>Processes passed to HandleClientUIRPCCommand.</summary>
        public virtual List<ServerCommandDescription> GetClientUpdateMessagesToReceive()
        {
            return new List<ServerCommandDescription>();
        }

        /// <summary>Processes passed to HandleClientUIRPCCommandStage.</summary>
        public virtual List<ServerCommandDescription> GetClientDataMessagesToReceive()
        {
            return new List<ServerCommandDescription>();
        }

        public virtual void HandleClientUIRPCCommandStage(RemoteCommandExecutionStage stage, Process process, ProcessOutput processOutput)
        {
        }

        public virtual void HandleClientUIRPCCommand(Process process, ProcessOutput processOutput)
        {
        }
    }
}
