using GEst.Common;
using RaldaVia.Common;

namespace IXRARIX.Processes
{
    /// <summary>
    /// Hands a received Gosznak file (APPAK1, APPAK2, ORDMES, ORDAK2, POLMES) to the server under the
    /// process name given; answers the process's result.
    /// </summary>
    public static class GosZnakMessagesProcess
    {
        public const string Name = "GosZnakMessagesProcess";

        public static object Run(string name, BaseObject file)
        {
            Process process = new Process(name, file);
            return process.Run()[process];
        }
    }
}
