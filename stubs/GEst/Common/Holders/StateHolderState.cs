// Stand-in for the framework's GEst.Common.Holders.StateHolderState: the server component that reloads a
// holder when asked, after the delay given (a reload asked again before it ran is done once).
using System;
using System.Collections.Generic;
using System.Threading;
using RaldaVia.Common;

namespace GEst.Common.Holders
{
	public partial class StateHolderState : BaseHandler
	{
		public static readonly ComponentKey Key = new ComponentKey("GEst", nameof(StateHolderState));

		private readonly Dictionary<object, Timer> pending = new Dictionary<object, Timer>();

		/// <summary>Reloads the holder once the delay has passed.</summary>
		public void AddHolderRefreshTask(BaseHandler holder, TimeSpan delay)
		{
			lock (pending)
			{
				if (pending.ContainsKey(holder))
					return;
				pending[holder] = new Timer(_ =>
				{
					lock (pending)
					{
						pending[holder].Dispose();
						pending.Remove(holder);
					}
					(holder as IReloadableHolder)?.Load();
				}, null, delay, Timeout.InfiniteTimeSpan);
			}
		}
	}
}
