/*
 * Runs a monitoring service under the service host: starting it ensures a GosznakMessageIn data
 * folder exists, starts data processing and registers a diagram monitoring server, while stopping
 * and pausing do nothing.
 */
using Core;
using Localization;

namespace Monitoring
{
    internal class DiagramMonitoringService : Services.DiagramServiceBase
    {
        public DiagramMonitoringService(Hosting.ServiceStarter starter) : base(starter)
        {
        }

        public override string ServiceName() => "IES";

        public override void StartMonitoring()
        {
            var gosznakMessageInPath = PathUtils.Combine(AppPaths.GetDataDirectory(), "GosznakMessageIn");

            // A failed folder creation is only logged, so startup still goes on.
            if (!DirectoryUtils.EnsureExists(gosznakMessageInPath))
                Log.Error(ExceptionMessages.DirectoryCreateFailed, gosznakMessageInPath);

            DataProcessing.Initialize();
            DataProcessing.Start();

            DiagramRegistry.Register(new IXRARIX.Server.ProcessDiagram.DiagramMonitoringServer("DiagramMonitoringServer"));
        }

        /// <summary>
        /// Nothing started in StartMonitoring is halted or unregistered here.
        /// </summary>
        public override void Stop()
        {
        }

        public override void Pause()
        {
        }
    }
}
