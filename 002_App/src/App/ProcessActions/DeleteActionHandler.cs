using RaldaVia.Common;

namespace App.ProcessActions
{
    class DeleteActionHandler : ProcessActionHandler
    {
        public override void HandleProcessAction(ProcessAction action, Process process, ProcessOutput output)
        {
            if (action == ProcessAction.PostProcess && ProcessResolver.Resolve(process) is FileProcess)
            {
                var request = (FileProcess)ProcessResolver.Resolve(process);
                OperationRunner.Run(ProcessPaths.GetPath(process), "Delete");
            }
        }
    }
}
