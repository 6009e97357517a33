/*
 * Gives a looping thread a growing retry delay. TryUpdateTime raises the shared updateTime by 5 on
 * each read up to a cap, ConstUpdateTime resets it and returns a fixed 5, and RemoveID logs that a
 * query's process has finished.
 */
using System.Security.Principal;
using RaldaVia.Common.Logging;
using IXRARIX.Server;

namespace IXRARIX.Server.ProcessDiagram
{
    public class SafeLoopThreadWithUpdate
        : SafeLoopThread
    {
        protected SafeLoopThreadWithUpdate(string threadName, IPrincipal principal)
            : base(threadName, principal)
        { }
        /// <summary>
        /// Время update
        /// </summary>
        public double TryUpdateTime
        {
            get
            {
                // After a reset to 0, successive reads return 5, 10, 15, 20, 25, 30 and then stay
                // at 30.
                if (updateTime < 30)
                {
                    // 5-ка выбрана абстрактной - то есть любой кирпичик в случае перезагрузок
                    // должен максимументально допускаться с каждой следующей попыткой
                    updateTime += 5;
                }
                // Every read of this getter writes a log entry.
                Logger.Write(string.Format("Подключение попытается установиться через {0} секунд", updateTime), GetType().FullName ?? "", LogLevel.Info);
                // Задержка
                return updateTime; 
            }
        }
        /// <summary>
        /// Время update
        /// </summary>
        public double ConstUpdateTime
        {
            get
            {
                // The reset makes the next TryUpdateTime read start again from 5.
                updateTime = 0;
                return 5; 
            }
        }

        public virtual void RemoveID(MessageQuery po)
        {
            // Doubled braces print literal braces around the process id.
            Logger.Write(string.Format(">>> Finished <<< {{{0}}}", po.Message.Process.Id), GetType().FullName ?? "", LogLevel.Info);
        }
    }
}
