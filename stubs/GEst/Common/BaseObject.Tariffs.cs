// Stands in for the framework's members that IES.Server's tariff value groups and holders call (GEst.Common):
// whether an object's entity falls under a described one, a value converted to a data type, a cache's size.
using System;
using GEst.Description;

namespace GEst.Common
{
	public partial class BaseObject
	{
		/// <summary>Whether the entity described by od is the base one or derived from it.</summary>
		public static bool IsInheritedFrom(IObjectDescription baseOd, IObjectDescription od)
		{
			return baseOd != null && od != null && (od == baseOd || od.IsSubclassOf(baseOd));
		}
	}

	public static partial class U
	{
		public static object ChangeType(object value, DataType type)
		{
			return ChangeType(value, type == DataType.Decimal || type == DataType.DECIMAL ? typeof(decimal) : typeof(object));
		}
	}

	public abstract partial class CachedDataHolder<TKey, TValue>
	{
		public int Count
		{
			get { return innerHashtable == null ? 0 : innerHashtable.Count; }
		}
	}
}
