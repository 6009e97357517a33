// Stand-in for the framework's BaseObjectHolder.Holder: the held objects by key, read under the holder's reader lock.
using System.Collections.Generic;

namespace GEst.Common.Holders
{
	public abstract partial class BaseObjectHolder<TKey, T>
	{
		protected Dictionary<TKey, T> Holder
		{
			get { return innerHashtable ?? new Dictionary<TKey, T>(); }
		}
	}
}
