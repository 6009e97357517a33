/*
 * After a process finishes successfully, dispatches a "Delete" action to the process's resolved
 * target, but only when the registry records the process with file info.
 */
using RaldaVia.Server;

namespace App.Cleanup {
    internal class ProcessCleanupHandler : ProcessHandlerBase {
        #region ProcessHandlerBase
        public override void CleanUpAfterProcess(ProcessStatus status, RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput output) {

           // Any status other than Success leaves the target in place.
           if (status == ProcessStatus.Success) {
                if(ProcessRegistry.GetInfo(process) is FileProcessInfo) {
                    FileProcessInfo rtp = (FileProcessInfo)ProcessRegistry.GetInfo(process);

                    ActionDispatcher.Dispatch(ProcessTargetResolver.GetTarget(process), "Delete");
                }
            }
        }
        #endregion ProcessHandlerBase
    }
}
