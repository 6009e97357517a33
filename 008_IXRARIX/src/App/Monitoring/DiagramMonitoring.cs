/*
 * Module that, on diagram monitoring start, ensures an inbound message folder exists under the
 * data directory, starts message exchange, then registers a diagram monitoring server with the
 * host.
 */
using System.IO;
using IXRARIX.Server.ProcessDiagram;

namespace App.Monitoring //IES
{
    class DiagramMonitoring : MonitoringModule
    {
        public DiagramMonitoring(ModuleStarter starter) : base(starter)
        {
        }

        public override string SystemName
        {
            get { return "IES"; }
        }

        public override void StartDiagramMonitoring()
        {
            string filePath = Path.Combine(AppPaths.GetDataDirectory(), "GosznakMessageIn");
            // The folder is created only when absent, so repeated starts reuse it.
            if (!Directory.Exists(filePath))
            {
                Directory.CreateDirectory(filePath);
            }
            MessageExchange.Initialize();
            MessageExchange.Start();
            ServerHost.Register(new DiagramMonitoringServer("DiagramMonitoringServer"));
        }

        /// <summary>
        /// Stop and Pause are empty, so neither undoes anything the start method set up.
        /// </summary>
        public override void Stop()
        {
        }

        public override void Pause()
        {
        }
    }
}
