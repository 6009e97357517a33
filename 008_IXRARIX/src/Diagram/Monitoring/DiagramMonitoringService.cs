/*
 * Starts a diagram monitoring service: when started, it registers a mapped entity type as a table
 * type if the metadata repository lacks it, commits, and then adds a DiagramMonitoringServer to
 * _Manag. The stop and resume hooks do nothing.
 */
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Server;
using RaldaVia.Expressions;
using IXRARIX.Server.ProcessDiagram;

namespace Diagram.Monitoring
{
    internal class DiagramMonitoringService : ServiceHostBase 
    {
        public DiagramMonitoringService(StartupContext starter)
            : base(starter)
        {}

        public override string GetServiceCode()
        {
            return "IES";
        }

        public override void StartServices()
        {
            // Ensure that discovery tables are set
            string EntityName = __Workspace.Mapper.MapEntityName(_Module.Id_EntityType, "GosznakMessageIn");
            // The type is registered only when the mapped name is undefined, so later starts skip
            // registration.
            if (!__MetadataRepositoryProvider.IsEntityDefined(EntityName))
            {
                _Module.Register_EntityType(DB.EntityTypes.Features.e_TableType, EntityName);
            }

            // The commits run before the server is added, so any new registration is saved first.
            __SaveLoadController.Commit();
            __SaveLoadController.Commit();   // ensure commit 

            // diagram monitoring
            _Manag.Add(new DiagramMonitoringServer("DiagramMonitoringServer"));

        }

        /// <summary>
        /// This leaves the added monitoring server untouched when stopping.
        /// </summary>
        public override void OnStopping()
        {
            
        }
        public override void OnResuming()
        {

        }
    }
}
