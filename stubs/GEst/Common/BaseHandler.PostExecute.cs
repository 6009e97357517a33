// Stands in for the framework's GEst.Common.BaseHandler, its last step: PostExecute, run for the process's handlers after
// its execution and the AfterExecute notifications (what they gathered meanwhile is at hand).
using RaldaVia.Common;

namespace GEst.Common
{
    public abstract partial class BaseHandler
    {
        public virtual void PostExecute(Process process, ProcessOutput processOutput) { }
    }
}
