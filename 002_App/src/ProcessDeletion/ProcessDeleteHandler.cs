/*
 * Reacts to a completed process: on success, if a value obtained from the process is a
 * DeletableResource, it makes one further call with "Delete".
 */
using RaldaVia.Server;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.SDProcessing;
using RaldaVia.Expressions;
using WELTELIN.Entities;

namespace ProcessDeletion
{
    internal class ProcessDeleteHandler : ProcessHandlerBase
    {
        public override void OnProcessCompleted(ProcessStatus status, RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput output)
        {
            // Any status other than Success makes no call.
            if (status == ProcessStatus.Success)
            {
                // Values of any other type are ignored.
                if (o.ax.e3a8b2ffd2da4023b3d22e41ce32e23a(process) is DeletableResource)
                {
                    o.az.ie(o.ay.ic(process), "Delete");
                }
            }
        }
    }
}
