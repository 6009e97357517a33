/*
 * Builds a reconnect delay on a loop thread: TryUpdateTime grows the shared updateTime backoff and
 * logs it, and ConstUpdateTime resets it. Logs are tagged with the runtime type's ServiceContract
 * namespace, or an empty string.
 */
using System.IO.Compression;
using System.Reflection;
using System.Security.Principal;
using System.ServiceModel;
using RaldaVia.Common;
using RaldaVia.Common.Logging;
using RaldaVia.BaseTypes;
using RaldaVia.Tools.Utility;

namespace IXRARIX.Server.ProcessDiagram
{
    public class SafeLoopThreadWithUpdate : RaldaVia.Threading.SafeLoopThread
    {
        protected SafeLoopThreadWithUpdate(string threadName, IPrincipal principal): base(threadName, principal)
        {
        }
        public double TryUpdateTime
        {
            get
            {
                // Adds 5 while below 30, so starting from 0 successive reads give 5, 10, …, 30 and
                // then stay at 30.
                if (updateTime < 30)
                    updateTime = updateTime + 5;
                this.LogMessage("Подключение попытается установиться через {0} секунд".With(updateTime), this.GetType().GetCustomAttribute<ServiceContractAttribute>()?.Namespace ?? "", LogLevel.Information);
                return updateTime;
            }
        }
        public double ConstUpdateTime
        {
            get
            {
                // Resetting here makes the next TryUpdateTime restart at 5.
                updateTime = 0;
                return 5.0;
            }
        }
        public virtual void RemoveID(PrimaryObject po)
        {
            // The doubled braces print literal braces around the ids.
            this.LogMessage(">>> Finished <<< {{{0}}}".With(GuidIdsHelper.ToLogString(po.Uids)), 
                this.GetType().GetCustomAttribute<ServiceContractAttribute>()?.Namespace ?? "", LogLevel.Information);
        }
    }
}
