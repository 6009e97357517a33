/*
 * Gives a looping thread a retry delay that grows on each read, a fixed delay that restarts that
 * growth, and a finish log for process items.
 */
using System;
using System.Security.Principal;

using RaldaVia.Common.Logging;

namespace IXRARIX.Server.ProcessDiagram
{
    public class SafeLoopThreadWithUpdate : SafeLoopThread
    {
        protected SafeLoopThreadWithUpdate(string threadName, IPrincipal principal) : base(threadName, principal)
        {}
        
        public double TryUpdateTime {
            get
            {
                // Each read adds 5 while below 30, so from 0 reads return 5, 10, … 30 and then
                // stay at 30.
                if (updateTime < 30) updateTime += 5;
                Logger.Log(String.Format("Подключение попытается установиться через {0} секунд", updateTime),
                    Logger.GetObjectName(nameof(SafeLoopThreadWithUpdate)) ?? "", LogLevel.Info);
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

        public virtual void RemoveID(ProcessItem po)
        {
			// Doubled braces print literal braces around the thread name.
			Logger.Log(String.Format(">>> Finished <<< {{{0}}}", serviceConfigurator.CreateBpmnELementThreadName(po)),
                Logger.GetObjectName(nameof(SafeLoopThreadWithUpdate)) ?? "", LogLevel.Info);
        }
    }
}
