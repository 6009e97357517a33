/*
 * Diagram monitoring service that reports the fixed system code "IES". On Start it derives a
 * folder path, acts on it when a check fails, runs two calls, and then passes a named
 * DiagramMonitoringServer on; stop and pause do nothing.
 */
namespace App.Diagrams
{
    class DiagramMonitoringService : f2a9dbfc800e4df0b9da9a6c499edab2.MonitoringServiceBase
    {
        public DiagramMonitoringService(b675bbd16da04402a11b3db9c76bb652.ServiceStarter starter) : base(starter)
        {
        }

        public override string SystemCode()
        {
            return "IES";
        }

        public override void Start()
        {
            // The folder path is combined from a computed base value and a fixed folder name.
            string messageInFolder = fd1d96ad4fa34389be4d9d586ff27a80.bmu.mto(fd1d96ad4fa34389be4d9d586ff27a80.cf5a87c063054535b51ed671fa8c572f.mtm(), "GosznakMessageIn");
            if (!fd1d96ad4fa34389be4d9d586ff27a80.of.eir(messageInFolder)) fd1d96ad4fa34389be4d9d586ff27a80.b627c69b755f41768af0051983f1b572.e07c4db8265b4678949b607e1d882a00(bi.hg.ed5bffa5e6b94cae94faa445d95a8364, messageInFolder);
            fd1d96ad4fa34389be4d9d586ff27a80.b0971d7fbc6249bd89f9397d6f40adf5.d2b2c7657331415b95325b9c31aea01d();
            fd1d96ad4fa34389be4d9d586ff27a80.b0971d7fbc6249bd89f9397d6f40adf5.fmr();
            // The server is created last, after the folder step and both calls.
            fd1d96ad4fa34389be4d9d586ff27a80.bwv.odw(new IXRARIX.Server.ProcessDiagram.DiagramMonitoringServer("DiagramMonitoringServer"));
        }

        /// <summary>
        /// Nothing started in Start is released here or in OnPause.
        /// </summary>
        public override void OnStop()
        {
        }

        public override void OnPause()
        {
        }

    }
}
