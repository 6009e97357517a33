/*
 * Supplies loop threads with a retry delay in seconds that grows on each failed attempt and resets
 * on success, and logs finished process objects.
 */
using System;
using System.Security.Principal;
using IXRARIX.Entities;
using IXRARIX.Server;
using RaldaVia.Common.Logging;

namespace IXRARIX.Server.ProcessDiagram
{
	public abstract class SafeLoopThreadWithUpdate : LoopThreadBase
	{
		protected SafeLoopThreadWithUpdate(string threadName, IPrincipal principal) : base (threadName, principal) {}
		
		/// <summary>
		/// Backoff state shared by both delay properties.
		/// </summary>
		double updateTime = 0;
		public double TryUpdateTime
		{
			// Each read adds 5 until 30, so reads return 5, 10 … 30 and then stay at 30.
			get { if (updateTime < 30) updateTime += 5; l.Log (String.Format("Подключение попытается установиться через {0} секунд", updateTime), GetType().Name ?? "", LogLevel.Debug); return updateTime; }
		}
		
		public double ConstUpdateTime
		{
			// Resets the backoff so the next retry delay starts again at 5.
			get { updateTime = 0; return 5; }
		}
		
		public virtual void RemoveID(IESProcessObject po)
		{
			// Doubled braces print literal braces around the joined identity values.
			l.Log (String.Format(">>> Finished <<< {{{0}}}", String.Join(",", GetIdentityValues(po))), GetType().Name ?? "", LogLevel.Debug);
		}
    }
}
