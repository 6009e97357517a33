/*
 * Gives retry delays in seconds from the shared updateTime field, either growing it with each read
 * or resetting it.
 */
using System.Security.Principal;
using RaldaVia.Server;

namespace IXRARIX.Server.ProcessDiagram
{
    public class SafeLoopThreadWithUpdate : SafeLoopThread
    {
        protected SafeLoopThreadWithUpdate(string threadName, IPrincipal principal)
            : base(threadName, principal)
        {
        }

        public double TryUpdateTime
        {
            get
            {
                // Each read has a side effect: starting from 0, successive reads return 5, 10 …
                // 30, then stay at 30.
                if (updateTime < 30)
                {
                    updateTime += 5;
                }
                LogToFile("Подключение попытается установиться через {0} секунд".Ewith(updateTime),
                    UpdateSessionKey(GetSession(this)) ?? "", RaldaVia.Common.Logging.LogLevel.Warning);
                return updateTime;
            }
        }

        public double ConstUpdateTime
        {
            get
            {
                // Resetting here makes the next TryUpdateTime read start again at 5.
                updateTime = 0;
                return 5;
            }
        }
    }
}
