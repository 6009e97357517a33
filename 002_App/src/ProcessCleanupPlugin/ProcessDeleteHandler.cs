/*
 * Deletes a finished process's working path through a file action, acting only on the Completed
 * stage.
 */
using ProcessUtilities;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Expressions;
using RaldaVia.SDProcessing;
using RaldaVia.Server;
namespace ProcessCleanupPlugin
{
    class ProcessDeleteHandler : ProcessEventHandler
    {
        public override void HandleProcessEvent(ProcessStage stage, RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput output)
        {
            if (stage == ProcessStage.Completed)
            {
                // The type pattern with a discard only tests the resource, so a null or non-file
                // resource skips the deletion.
                if (ProcessResources.GetResource(process) is FileResource _)
                {
                    FileActions.Run(ProcessPaths.GetWorkingPath(process), "Delete");
                }
            }
        }
    }
}
