/*
 * Defines the IES module. It registers expression lexemes and named types with the type
 * registries, and when services start it launches the configured folder watching, the queue system
 * and a diagram monitoring server. Release and shutdown do nothing.
 */
using System.Configuration;
using App.Schet;
using IXRARIX.Server;
using IXRARIX.Server.ProcessDiagram;
using Modules;
using Registration;
using Startup;

namespace IesModule
{
    internal class IesModule2 : ModuleBase
    {
        public IesModule2(ModuleStarter starter) : base(starter)
        {
        }

        public override string ProductCode
        {
            get
            {
                return "IES";
            }
        }

        public override void RegisterLexemes()
        {
            // Lexemes.Initialize runs before the extra registrations. The two Unix-time expression
            // types are registered both in TypeRegistry and in KnownTypes under the "lexem"
            // category, with the same name. The other types go only into TypeRegistry, each under
            // its own class name.
            Lexemes.Initialize();
            TypeRegistry.Register<IXRARIX.Expression.UnixTimeToTimestamp>("UnixTimeToTimestamp", null);
            KnownTypes.Register("lexem", "UnixTimeToTimestamp", typeof(IXRARIX.Expression.UnixTimeToTimestamp));
            TypeRegistry.Register<IXRARIX.Expression.TimestampToUnixTime>("TimestampToUnixTime", null);
            KnownTypes.Register("lexem", "TimestampToUnixTime", typeof(IXRARIX.Expression.TimestampToUnixTime));
            TypeRegistry.Register<IXRARIX.Processes.PlanFact.LinkAttributeKey>("LinkAttributeKey", null);
            TypeRegistry.Register<IXRARIX.Entities.SingleResult>("SingleResult", null);
            TypeRegistry.Register<IXRARIX.Entities.QueueResult>("QueueResult", null);
            TypeRegistry.Register<IXRARIX.Entities.PlanFact.PlanColumn>("PlanColumn", null);
            TypeRegistry.Register<IXRARIX.Entities.PlanFact.PlanSection>("PlanSection", null);
            TypeRegistry.Register<IXRARIX.Entities.PlanFact.PlanPosition>("PlanPosition", null);
            TypeRegistry.Register<IXRARIX.Entities.PlanFact.PlanFactList>("PlanFactList", null);
            TypeRegistry.Register<IXRARIX.Entities.ViewModels.UnloadSchet.UnloadSchetSettings>("UnloadSchetSettings", null);
            TypeRegistry.Register<IXRARIX.Entities.ViewModels.UnloadSchet.UnloadSchetType>("UnloadSchetType", null);
            TypeRegistry.Register<IXRARIX.Entities.RabbitWatcherHolderDict>("RabbitWatcherHolderDict", null);
        }

        public override void StartServices()
        {
            // AppSettings returns null for a missing key, so folder watching starts only when the
            // setting is present and non-empty.
            string messageInFolder = ConfigurationManager.AppSettings["GosznakMessageIn"];
            if (!string.IsNullOrEmpty(messageInFolder))
            {
                SchetLoadRegistry.Instance.StartWatching(messageInFolder);
            }
            // Initialize is called before Start.
            QueueStartup.Initialize();
            QueueStartup.Start();
            // The server is started without keeping a reference to it.
            new DiagramMonitoringServer("DiagramMonitoringServer").Start();
        }

        public override void ReleaseResources()
        {
        }

        public override void OnShutdown()
        {
        }
    }
}
