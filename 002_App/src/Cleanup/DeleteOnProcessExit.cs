/*
 * Runs the "Delete" action on a process's resource once the process has exited, but only if the
 * tracker holds a TrackedProcessInfo for that process.
 */
using RaldaVia.Common;
using Process = RaldaVia.Common.Process;
using RaldaVia.SDProcessing;
using RaldaVia.Server.Common.Data;
using RaldaVia.Expressions;
using RaldaVia.Server;

namespace Cleanup
{
    internal class DeleteOnProcessExit : ProcessHandlerBase
    {
        public override void HandleProcessPhase(ProcessPhase phase, Process process, ProcessOutput output)
        {
            // Any other phase, and tracker info that is null or of another type, fails this test,
            // so nothing is deleted.
            if (phase == ProcessPhase.Exited && Services.Tracker.GetInfo(process) is TrackedProcessInfo)
            {
                _ = (TrackedProcessInfo)Services.Tracker.GetInfo(process);
                Services.Actions.Execute(Services.Resources.GetResource(process), "Delete");
            }
        }
    }
}
