/*
 * Base for loop threads that adds a reconnect delay. Each read of TryUpdateTime adds 5 while the
 * delay is below 30, logs it and returns it, so reads starting from 0 give 5, 10, … 30, 30.
 * ConstUpdateTime resets the delay to 0 and returns a fixed 5.
 */
using RaldaVia.Common.Logging;
using RaldaVia.Common.TimedTask;
using System;
using System.Security.Principal;

namespace IXRARIX.Server.ProcessDiagram
{
    public abstract class SafeLoopThreadWithUpdate : SafeLoopThread
    {
        protected SafeLoopThreadWithUpdate(string threadName, IPrincipal principal) : base(threadName, principal)
        {
        }



        #region Реализация SafeLoopThreadWithUpdate

        /// <summary>
        /// Время ожидания таймаута и попытка реконнекта
        /// </summary>
        public double TryUpdateTime
        {
            get
            {
                if (updateTime < 30)
                {
                    updateTime += 5;
                }
                TimedTaskManager.DoLog(String.Format("Подключение попытается установиться через {0} секунд", updateTime), GetType().Name);
                return updateTime;
            }
        }

        public double ConstUpdateTime
        {
            get
            {
                updateTime = 0;
                return 5;
            }
        }

        #endregion
    }
}
