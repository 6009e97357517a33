/*
 * Reacts to finished processes: when one succeeds and carries a delete payload, it records a
 * "Delete" action under that process's key.
 */
using RaldaVia.Common;

namespace Cleanup
{
    internal class ProcessDeleteHandler : bc859489160a478186bb6784db2659dd.ProcessHandlerBase {
        public override void OnProcessFinished(__n3f2337b405eacb9a8fe3b66a.ProcessStatus status, Process process, ProcessOutput output) {
            // A non-success status, or a payload of any other type, leaves nothing registered.
            if (status == __n3f2337b405eacb9a8fe3b66a.ProcessStatus.Success && ProcessServices.Payloads.GetPayload(process) is e6bae55dc23d4a60b6cd2fb929c1a92d.DeletePayload) {
                var payload = (e6bae55dc23d4a60b6cd2fb929c1a92d.DeletePayload)ProcessServices.Payloads.GetPayload(process);
                ProcessServices.Actions.Register(ProcessServices.Keys.GetKey(process), "Delete");
            }
        }
    }
}
