using RaldaVia.Common;

namespace ProcessCleanup
{
    internal class ProcessDeleteHandler : ProcessHandlerBase
    {

            public override void OnProcessExit(ExitCode ExitCode, Process Process,  ProcessOutput ProcessOutput )
            {
                

                    if( (ExitCode==ExitCode.After) && ProcessLookup.GetObjectFromOrigin(Process) is ManagedProcess)
                    {
                        ManagedProcess Process_x = (ManagedProcess)ProcessLookup.GetObjectFromOrigin(Process);
                        ShellOperations.ExecuteMppOnRec( ProcessPaths.GetRecordSource(Process), "Delete");
                    }
                
            }
        }
}
