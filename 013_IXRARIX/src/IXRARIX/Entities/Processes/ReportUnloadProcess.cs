using RaldaVia.Common;

namespace IXRARIX.Entities.Processes
{
    /// <summary>
    /// The batch report unload of a REPORT_UNLOAD, run on the server by the ReportUnload handlers
    /// (the process the client sends by the same name).
    /// </summary>
    public static class ReportUnloadProcess
    {
        public const string Name = "ReportUnloadProcess";

        public static Process Create(REPORT_UNLOAD reportUnload)
        {
            return new Process(Name, reportUnload);
        }
    }
}
