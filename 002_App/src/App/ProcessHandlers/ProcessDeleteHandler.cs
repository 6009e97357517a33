/*
 * Responds to a finished process by running its "Delete" actions.
 */
namespace App.ProcessHandlers {
    using App.Processing;

    internal class ProcessDeleteHandler : ProcessBase {
        public override void OnProcessFinished(ActionKind kind, RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput output) {
            // Runs only for a delete action whose read data is ProcessData; any other kind or data
            // does nothing.
            if (kind == ActionKind.Delete && ProcessDataReader.Read(process) is ProcessData) {
                _ = (ProcessData)ProcessDataReader.Read(process);
                ProcessActions.Run(ProcessContext.From(process), "Delete");
            }
        }
    }
}
