/*
 * Provides a reconnect backoff for loop threads: repeated reads of TryUpdateTime lengthen the
 * retry delay, reading ConstUpdateTime resets it, and RemoveID logs a finished process.
 */
using IXRARIX.Server.ProcessDiagram.Model;
using IXRARIX.Server.ProcessDiagram.Threading;
using RaldaVia.Common.Logging;

namespace IXRARIX.Server.ProcessDiagram
{
	public class SafeLoopThreadWithUpdate : SafeLoopThread
	{
		protected SafeLoopThreadWithUpdate(string threadName, System.Security.Principal.IPrincipal principal) : base(threadName, principal)
		{
		}

		public double TryUpdateTime
		{
			get
			{
				// From zero, each read adds 5 seconds, giving 5, 10 … 30, then stays at 30.
				bool flag = updateTime < 30.0;
				if (flag)
				{
					updateTime += 5.0;
				}
				Log.Write(string.Format("Подключение попытается установиться через {0} секунд", updateTime), GetType().FullName ?? "", LogLevel.Warning);
				return updateTime;
			}
		}

		public double ConstUpdateTime
		{
			get
			{
				// Resetting here makes the next TryUpdateTime read start again at 5.
				updateTime = 0.0;
				return 5.0;
			}
		}

		public virtual void RemoveID(ProcessObject po)
		{
			// Doubled braces produce literal braces around the ID.
			string message = string.Format(">>> Finished <<< {{{0}}}", po.Process.ID.ToString());
			string source = GetType().FullName ?? "";
			Log.Write(message, source, LogLevel.Warning);
		}
	}
}
