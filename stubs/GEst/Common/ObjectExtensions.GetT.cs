// Stands in for the framework's value reading (GEst.Common): a value (a key, a field's value) read as the type asked,
// converted where it is of another convertible type.
using System;

namespace GEst.Common
{
	public static partial class ObjectExtensions
	{
		public static T GetT<T>(this object value)
		{
			if (value is T typed)
				return typed;
			return value == null ? default(T) : (T)Convert.ChangeType(value, typeof(T));
		}
	}
}
