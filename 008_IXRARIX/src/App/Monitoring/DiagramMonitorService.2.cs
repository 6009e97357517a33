/*
 * Service whose Start reads a directory setting, hands it with a queue name to the message broker
 * when the queue registry check fails, makes two ProcessManager calls, then registers a
 * DiagramMonitoringServer; Stop and Pause are empty.
 */
using __nc2035286b286adbd1e3ffa87;
using __ned09cf7935939435d9499cec;
using fd681306a2494b1184d2d8e684a408c8;
using IXRARIX.Server.ProcessDiagram;

namespace App.Monitoring
{
    class DiagramMonitorService : ServiceBase
    {
        public DiagramMonitorService(ServiceStarter starter) : base(starter)
        {
        }

        [System.Runtime.CompilerServices.SpecialName]
        public override string GetServiceName()
        {
            return "IES";
        }
        public override void Start()
        {
            string m_GosznakMessageInRootDir = ConfigReader.b1622e1b57984997b0b86c9c56428f93(HostContext.mre(), "GosznakMessageIn");
            // The broker call runs only when QueueRegistry.eko returns false for the directory
            // read just above.
            if (!QueueRegistry.eko(m_GosznakMessageInRootDir)) MessageBroker.bb03a2955845453dafc0f25be7795f94(cp.QueueNames.dmm, m_GosznakMessageInRootDir);
            ProcessManager.ea2f8d94500c4c46976e781dbd427373();
            ProcessManager.foh();
            // Registration is the last step, after the queue and process setup.
            ServerRegistry.e080261b3d0e4004823fd6861e759a0f(new DiagramMonitoringServer("DiagramMonitoringServer"));
        }
        public override void Stop()
        {
        }
        public override void Pause()
        {
        }
    }
}
