/*
 * Extends the loop thread with a reconnect delay that backs off in five-second steps. Each read of
 * TryUpdateTime adds five seconds to the shared updateTime counter, up to thirty, and logs the
 * wait with the current user. Reading ConstUpdateTime zeroes that counter and returns a fixed
 * five. RemoveID only writes a finish log for a diagram item's entity id.
 */
using IXRARIX.Server.ProcessDiagram.ThreadFactory;
using IXRARIX.Server.ProcessDiagram.ThreadFactory.Types;
using System.Collections.Concurrent;
using System.Linq;
using System.Security.Principal;
using RaldaVia.Common.Logging;
using RaldaVia.DataSaver;
using RaldaVia.Entities.Core;
using RaldaVia.Entities.Environment.Relations;
using RaldaVia.Entities.Logging;
using RaldaVia.Entities.SD;
using RaldaVia.Expressions.Expressions;
using RaldaVia.ParallelProcess.QueueTimeout.Containers;
using RaldaVia.Server.Logging.TableLoggers;
using RaldaVia.Server.Security;
using RaldaVia.Tools;

namespace IXRARIX.Server.ProcessDiagram
{
    public class SafeLoopThreadWithUpdate : SafeLoopThread
    {
        #region property

        /// <summary>
        /// Счетчик Ресетов для расчета времени следующего обновления соединения
        /// </summary>
        public double TryUpdateTime
        {
            get
            {
                // Starting from 0, successive reads return 5, 10, 15, 20, 25 and 30, then stay at
                // 30. A value like 27 would still get five added and become 32.
                if (updateTime < 30)
                    updateTime += 5;

                LogFactory.LogStr(Translator["Подключение попытается установиться через {0} секунд", updateTime] +
                     Securet2.UserToString(CurrentPrincipal) ?? "", LogLevel.All);

                return updateTime;
            }
        }

        /// <summary>
        /// Константа для расчета времени следующего обновления соединения
        /// </summary>
        public double ConstUpdateTime
        {
            get
            {
                // Reading this property has a side effect: it restarts the back-off, so the next
                // TryUpdateTime read returns 5 again.
                updateTime = 0;
                return 5;
            }
        }

        #endregion

        #region method

        /// <summary>
        /// Protected, so only derived thread types can construct it; the name and principal pass
        /// straight to the base.
        /// </summary>
        protected SafeLoopThreadWithUpdate(string threadName, IPrincipal principal) : base(threadName, principal)
        {
        }

        /// <summary>
        /// The base version here only logs the item's entity id with the user; it dereferences
        /// po.Entity, so a null item or entity throws.
        /// </summary>
        public virtual void RemoveID(DiagramItem po)
        {
            LogFactory.LogStr(Translator[">>> Finished <<< {{{0}}}", po.Entity.Id.ToString()] +
                              Securet2.UserToString(CurrentPrincipal) ?? "", LogLevel.All);
        }

        #endregion
    }
}
