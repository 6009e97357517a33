/*
 * Runs as a hosted server whose start step copies an optional message path from app settings into
 * user config. It then initialises a connector pool and discrepancy events on the shared
 * ReestrCore instance, and adds a diagram-monitoring process to the shared process runner. Stop
 * and pause do nothing.
 */
using System.Configuration;
using VerificationControl.Entities;

namespace DiagramMonitoring
{
    internal class DiagramMonitoringService : VerificationControl.Server.StarterServer
    {
        public DiagramMonitoringService(VerificationControl.StarterBase starter) : base(starter)
        {

        }

        public override string ServiceName
        {
            get
            {
                return "IES";
            }
        }

        public override void OnStart()
        {
            var ossvMessagePath = System.Configuration.ConfigurationManager.AppSettings.Get("GosznakMessageIn");
            // A missing or empty setting skips the write, so any value already stored stays in
            // force.
            if (!string.IsNullOrEmpty(ossvMessagePath))
            {
                VerificationControl.Common.Config.Set(SettingType.user, "ossv_message_path", ossvMessagePath);
            }

            ToolsCore.ReestrCore.Instance.initConnectorPool();
            ToolsCore.ReestrCore.Instance.startDiscrepancyEvents();

            StarterServerBase.getInstance().processRunner.addProcess(
                new IXRARIX.Server.ProcessDiagram.DiagramMonitoringServer("DiagramMonitoringServer"));
        }

        public override void OnStop()
        {
        }

        public override void OnPause()
        {
        }
    }
}
