namespace App.Processes {
    using RaldaVia.Common;
    using RaldaVia.Server;
    using RaldaVia.Entities;
    using RaldaVia.Expressions;

    internal class DeleteProcessHandler : ProcessHandlerBase {

        public override void OnProcessFinished(ProcessStage stage, Process process, ProcessOutput output) {
            if (stage == ProcessStage.Completed) {
                if (ProcessContext.GetItem(process) is ProcessItem) {
                    ProcessItem item = (ProcessItem)ProcessContext.GetItem(process);
                    CommandInvoker.Invoke(ProcessItemResolver.ResolveItem(process), "Delete");
                }
            }
        }
    }
}
