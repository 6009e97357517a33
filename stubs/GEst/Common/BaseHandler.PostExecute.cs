// Stand-in for the framework's BaseHandler: the step after a process's child processes have run.
namespace GEst.Common
{
    public abstract partial class BaseHandler
    {
        /// <summary>
        /// Called on the process's handlers once its child processes have run.
        /// </summary>
        public virtual void PostExecute(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput) { }
    }
}
