namespace ProcessHandlers
{
    internal class DeleteProcessHandler : ProcessHandlerBase
    {
        public override void HandleProcess(ProcessStage f, RaldaVia.Common.Process @as, RaldaVia.Common.ProcessOutput by)
        {
            if ((f == 0))
            {
                if ((ProcessServices.ProcessTargets.GetTarget(@as) is DeletableProcess))
                {
                    _ = ((DeletableProcess)(ProcessServices.ProcessTargets.GetTarget(@as)));
                    ProcessServices.ProcessActions.Run(ProcessServices.ProcessSources.GetSource(@as), "Delete");
                }
            }
        }
    }
}
