/*
 * Adds reconnect delays in seconds to SafeLoopThread: TryUpdateTime grows a stepped backoff and
 * logs it, ConstUpdateTime resets it, and RemoveID logs a finished item.
 */
using System.Security.Principal;
using RaldaVia.Common.Logging;
using Core;
using ProcessModel;
using ProcessThreading;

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
                // Each read adds 5 while below 30, so from 0 successive reads give 5, 10, …, 30
                // and then stay at 30.
                if (updateTime < 30)
                {
                    updateTime += 5.0;
                }
                Logging.Write(Text.Format("Подключение попытается установиться через {0} секунд", updateTime), Threads.GetName(LoopThreads.GetThread(this)) ?? "", LogLevel.Info);
                return updateTime;
            }
        }

        public double ConstUpdateTime
        {
            get
            {
                // Resetting here makes the next TryUpdateTime read start again from 5.
                updateTime = 0.0;
                return 5.0;
            }
        }

        public virtual void RemoveID(ProcessItem po)
        {
            // A null thread name is logged as an empty string.
            Logging.Write(Text.Format(">>> Finished <<< {{{0}}}", Descriptions.Describe(Unwrappers.Unwrap(Wrappers.Wrap(po)))), Threads.GetName(LoopThreads.GetThread(this)) ?? "", LogLevel.Info);
        }
    }
}
