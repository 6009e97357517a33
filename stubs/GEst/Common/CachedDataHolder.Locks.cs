// Stands in for the framework's GEst.Common.CachedDataHolder, the member the IES holders (008) read: how
// long a holder waits for its lock, as the framework's other holders (HolderBase) do.
using System;

namespace GEst.Common
{
	public abstract partial class CachedDataHolder<TKey, TValue>
	{
		public static readonly TimeSpan lockTimeout = RaldaVia.Common.HolderBase.lockTimeout;
	}
}
