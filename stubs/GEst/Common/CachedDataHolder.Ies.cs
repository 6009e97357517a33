// Stand-in for the framework's GEst.Common.CachedDataHolder, members the IES entities (013) call: the
// value kept under a key by indexer.
namespace GEst.Common
{
	public abstract partial class CachedDataHolder<TKey, TValue>
	{
		public TValue this[TKey key]
		{
			get { return GetValue(key); }
		}
	}
}
