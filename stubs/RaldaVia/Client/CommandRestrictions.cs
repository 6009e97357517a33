// Stand-in for the framework's command restrictions (RaldaVia.Client.CommandRestrictions): a process
// (on an entity) force-restricted to an owner module is that module's, i.e. the client runs it
// through the module (its GetProcessKeys).
using System.Collections.Generic;
using GEst.Common;

namespace RaldaVia.Client
{
    public partial class CommandRestrictions
    {
        public static readonly CommandRestrictions Instance = new CommandRestrictions();

        readonly Dictionary<ClientModuleBase, List<ProcessKey>> owned = new Dictionary<ClientModuleBase, List<ProcessKey>>();

        public void RestrictForce(string processName, string entity, ClientModuleBase owner)
        {
            if (!owned.ContainsKey(owner))
                owned[owner] = new List<ProcessKey>();
            owned[owner].Add(new ProcessKey(processName, entity));
        }

        /// <summary>The processes restricted to the module.</summary>
        public List<ProcessKey> KeysOf(ClientModuleBase owner)
        {
            return owned.ContainsKey(owner) ? new List<ProcessKey>(owned[owner]) : new List<ProcessKey>();
        }
    }
}
