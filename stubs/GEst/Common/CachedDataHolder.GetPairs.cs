// Stand-in for the framework's GEst.Common.CachedDataHolder: the cached values with their keys, taken under the reader lock.
using System.Collections.Generic;
using System.Linq;

namespace GEst.Common
{
	public partial class CachedDataHolder<TKey, TValue>
	{
		public List<KeyValuePair<TKey, TValue>> GetPairs()
		{
			AcquireReaderLock();
			try
			{
				return innerHashtable == null ? new List<KeyValuePair<TKey, TValue>>() : innerHashtable.ToList();
			}
			finally
			{
				ReleaseReaderLock();
			}
		}
	}
}
