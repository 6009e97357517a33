namespace ProcessCleanup
{
    /// <summary>
    /// Checks delete permission for processes that work on a resource.
    /// </summary>
    internal class ProcessCleanupHandler : ProcessEventHandlerBase
    {
        /// <summary>
        /// At the first stage, demands the "Delete" right on the process target when the process carries a resource.
        /// </summary>
        /// <param name="stage">Stage the process has reached</param>
        /// <param name="process">Process to be executed</param>
        /// <param name="processOutput">Output of the process</param>
        public override void OnProcessStage(ProcessStage stage, RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
        {
            if (stage == ProcessStage.Before)
            {
                if (ProcessServices.ProcessResourceAccessor.GetResource(process) is ProcessResource)
                {
                    ProcessServices.PermissionChecker.Check(ProcessServices.ProcessContext.GetTarget(process), "Delete");
                }
            }
        }
    }
}
