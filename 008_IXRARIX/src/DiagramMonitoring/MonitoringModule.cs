/*
 * Defines a module with system code IES for a host base class. Start derives a path from a fixed
 * folder name, makes two calls on one member, then passes a new DiagramMonitoringServer to another
 * member. Stop and Resume do nothing.
 */
using AppServices;

using IXRARIX.Server.ProcessDiagram;

namespace DiagramMonitoring
{
    class MonitoringModule : __nc2035286b286adbd1e3ffa87.__n68045133f25f5e401a3f45ec
    {
        public MonitoringModule(__ned09cf7935939435d9499cec.dc4e35137b344adf939f574f30d13683 starter)
            : base(starter) { }
        public override string GetSystemCode()
        {
            return "IES";
        }
        public override void Start()
        {

            string directoryPath = bom.mrg(e8dc64cb5deb4e60879b47fa3a21cc7b.af4616aa2a974c768c6bf9d067e9eae7(), "GosznakMessageIn");
            // The call inside runs only when this check on the path returns false; otherwise the
            // path goes unused.
            if (!fb1e0da03c234e4bad6228877f6def5d.ekk(directoryPath))
            {
                f90e2348a06649e68f11004ee7b67c82.obk(cp.a44a14bdeb394f278114cad325da1191.dmn, directoryPath);
            }
            vz.e5dce0f05b2746b3a3194bbef73d03ed();

            vz.a14c64e7bf074f40b4f19d4be7c6bada();
            bzo.d62292a099fc40bc89699c8b028b2e51(new DiagramMonitoringServer("DiagramMonitoringServer"));
        }
        public override void Stop()
        {
        }

        public override void Resume()
        {
        }
    }
}
