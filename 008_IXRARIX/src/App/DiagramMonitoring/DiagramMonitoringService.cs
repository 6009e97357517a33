/*
 * Worker service that, on start, builds a prefix, runs two setup calls and passes a new
 * DiagramMonitoringServer to cam; stop and shutdown do nothing.
 */
using c16378c599cd4ea89f48519868c9db87;
using IXRARIX.Server.ProcessDiagram;
namespace App.DiagramMonitoring
{
    class DiagramMonitoringService : WorkerServiceBase
    {
        public DiagramMonitoringService(ServiceStarter starter) : base(starter) { }
        public override string ShortName() => "IES";
        public override void OnStart()
        {
            string prefix = bpi.mqv(bph.mqt(), "GosznakMessageIn");
            // The prefix is passed on only when this check returns false.
            if (!d49b4c34cdbe42d3a341187bc6ea2532.ela(prefix)) ec5944f4caaf4840888cd844a0ebf425.e6acfd7e8d2c4df6b878a66fe4c82846(cp.a44a14bdeb394f278114cad325da1191.dmy, prefix);

            ce502e2ab5d540099d6221f07473a635.fov();
            ce502e2ab5d540099d6221f07473a635.e9df0291f90e46d08b0b9d3e42fe2ad5();
            // The server is created only after both setup calls above return.
            cam.fd54bceed1fe47e887c9b86978010f06(new DiagramMonitoringServer("DiagramMonitoringServer"));
        }
        public override void OnStop()
        {
        }
        public override void OnShutdown()
        {
        }
    }
}
