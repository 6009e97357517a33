/*
 * Receives process notifications and singles out the before-stage of a process named Delete on a
 * BaseObject.
 */
using GEst.Common;
using RaldaVia.Common;

namespace WELTELIN.Server
{
    class DeleteNotifyHandler : BaseHandler
    {
        public override void Notify(NotifyStage stage, Process process, ProcessOutput processOutput)
        {
            if (stage == NotifyStage.Before && process.Object is BaseObject && process.Name == "Delete")
            {

            }
        }
    }
}
