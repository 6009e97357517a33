/*
 * Starts the diagram monitoring server on top of the monitor service base: it checks a configured
 * path, starts the bootstrapper and registers one server; the stop and initialize hooks do
 * nothing.
 */
using Hosting;
using ServiceFramework;
using AppHost;
using ErrorCodes;
using IXRARIX.Server.ProcessDiagram;

namespace App.Monitoring
{
    class DiagramMonitorService : MonitorServiceBase
    {
        public DiagramMonitorService(ServiceStarter starter) : base(starter) { }

        public override string GetSystemCode() { return "IES"; }

        public override void StartDiagramServer()
        {
            var diagramPath = Settings.Get(ConfigContext.Current(), "GosznakMessageIn");
            // A missing path is only logged, and startup still continues.
            if (!StringChecks.HasValue(diagramPath))
               Logger.Error(MessageErrors.DiagramPathNotDefined, diagramPath);
            Bootstrapper.Initialize();
            Bootstrapper.Start();
            // The server is registered after the bootstrapper has started, and its name is its
            // type name.
            ServerRegistry.Register(new DiagramMonitoringServer(nameof(DiagramMonitoringServer)));
        }
        public override void OnStop() { }
        public override void OnInitialize() { }
    }
}
