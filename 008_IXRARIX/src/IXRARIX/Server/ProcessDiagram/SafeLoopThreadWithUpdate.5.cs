/*
 * Loop thread that supplies reconnect delays: one property grows the shared updateTime in steps of
 * 5 up to 30 and logs it, another resets it and returns a fixed 5, and a virtual hook logs each
 * finished message's ID.
 */
using System.Threading;
using System.Security.Principal;
using RaldaVia.Common.Logging;
using IXRARIX.Common;
using RaldaVia.Common;
using ThreadState = IXRARIX.Common.ThreadState;
namespace IXRARIX.Server.ProcessDiagram
{
    public class SafeLoopThreadWithUpdate : LoopThreadBase
    {
        protected SafeLoopThreadWithUpdate(string threadName, IPrincipal principal) : base(threadName, principal)
        {

        }

        public double TryUpdateTime
        {
            get
            {
                // Starting from 0, successive reads give 5, 10, 15, 20, 25, 30, then stay at 30,
                // since 30 is not below the cap.
                if (updateTime < 30)
                    updateTime += 5;
                WriteLine(string.Format("Подключение попытается установиться через {0} секунд", updateTime), LogLevel.Normal);
                return updateTime;
            }

        }

        public double ConstUpdateTime
        {
            get
            {
                // Resetting here means the next TryUpdateTime read starts the backoff over at 5.
                updateTime = 0;
                return 5;
            }

        }
        /// <summary>
        /// The base version only logs the ID in braces; overrides replace or extend this.
        /// </summary>
        public virtual void RemoveID(MessageOut po)
        {
            WriteLine(string.Format(">>> Finished <<< {{{0}}}", po.ID.ToString()), LogLevel.Normal);
        }
    }
}
