// Stands in for the framework's server module plug-in (RaldaVia.Server.ServerExtender, ModuleStarter): the
// application server makes each extender with its ModuleStarter and calls InitializeResources,
// RegisterHandlers, OnStart; OnStop and OnUnload at stop. The starter holds the framework's own components.
using System.Collections.Generic;
using System.Reflection;
using GEst.Common;

namespace RaldaVia.Server
{
    /// <summary>
    /// The server's starter: schemas and module extenders.
    /// </summary>
    public partial class ModuleStarter : Starter
    {
        public ModuleStarter() : base(true)
        {
            AddComponent(GetServerVersionHandler.Key, typeof(GetServerVersionHandler));
            AddComponent(Reports.CreateDocumentHandler.Key, typeof(Reports.CreateDocumentHandler));
            AddComponent(GEst.Common.Holders.StateHolderState.Key, typeof(GEst.Common.Holders.StateHolderState));
            AddComponent(UnclaimedResultsHandler.Key, typeof(UnclaimedResultsHandler));
            AddComponent(RaldaVia.Common.ProcessLockerHandler.Key, typeof(RaldaVia.Common.ProcessLockerHandler));
        }

        public IList<ServerExtender> Extenders { get; } = new List<ServerExtender>();

        /// <summary>
        /// Components that are handlers (holders among them) take their processes from now on.
        /// </summary>
        protected override void OnComponentsCreated()
        {
            foreach (var info in Components)
                if (info.Instance is BaseHandler)
                    RaldaVia.Server.BL.ProcessManager.AddHandler((BaseHandler)info.Instance);
        }
    }

    public abstract partial class ServerExtender
    {
        protected ServerExtender(ModuleStarter starter)
        {
            Starter = starter;
            ExtensionAssembly = GetType().Assembly;
        }

        public ModuleStarter Starter { get; }

        public Assembly ExtensionAssembly { get; }

        public abstract string ModuleName { get; }

        public virtual void InitializeResources() { }

        public virtual void RegisterHandlers() { }

        public virtual void OnStart() { }

        public virtual void OnStop() { }

        public virtual void OnUnload() { }
    }
}
