/*
 * Runs a "Delete" action on an exited process's working path, but only when the process's resolved
 * target is a DeleteOnExitTarget.
 */
using RaldaVia.Common;
namespace App.ProcessCleanup
{
    class ProcessCleanupHandler : ProcessHandlerBase
    {
        public override void HandleProcessEvent(ProcessEventKind eventKind, Process process, ProcessOutput output)
        {
            // The && short-circuits, so the target is resolved only for Exited events.
            if(eventKind==ProcessEventKind.Exited&&ProcessRegistry.TargetResolver.Resolve(process) is DeleteOnExitTarget)
            {
                ProcessRegistry.ActionRunner.Run(ProcessRegistry.PathResolver.GetWorkingPath(process),"Delete");
            }
        }
    }
}
