// Stand-in for the framework's UnclaimedResultsHandler: hands a process's results (a client process
// that opens them) to the client in the output, one list of them per run.
using System.Collections.Generic;
using GEst.Common;
using RaldaVia.Common;

namespace RaldaVia.Server
{
    public partial class UnclaimedResultsHandler : BaseHandler
    {
        public static readonly ComponentKey Key = new ComponentKey("RaldaVia", nameof(UnclaimedResultsHandler));
        public const string OutputKey = "UnclaimedResults";

        public void Deliver(Process resultProcess, ProcessOutput processOutput)
        {
            var delivered = processOutput[OutputKey] as List<Process> ?? new List<Process>();
            delivered.Add(resultProcess);
            processOutput[OutputKey] = delivered;
        }
    }
}
