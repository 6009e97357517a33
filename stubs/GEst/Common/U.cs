// Stand-in for the framework's helper GEst.Common.U: GuidTryParse, which FilterHolder reads filter keys with,
// and the typed key arrays the view models query with (GetArrayOfType, ChangeType).
using System;

namespace GEst.Common
{
	public static partial class U
	{
		public static bool GuidTryParse(string text, out Guid value)
		{
			return Guid.TryParse(text, out value);
		}

		/// <summary>An array of the type with the length given.</summary>
		public static Array GetArrayOfType(Type type, int length)
		{
			return Array.CreateInstance(type, length);
		}

		/// <summary>The value converted to the type (null stays null).</summary>
		public static object ChangeType(object value, Type type)
		{
			return GEst.Common.Fields.ObjectField.ConvertTo(value, type);
		}
	}

	public static partial class EnumerableExtensions
	{
		/// <summary>Runs the action on every item and gives the items back.</summary>
		public static System.Collections.Generic.IEnumerable<T> ForEach<T>(this System.Collections.Generic.IEnumerable<T> items, Action<T> action)
		{
			var list = new System.Collections.Generic.List<T>(items);
			list.ForEach(action);
			return list;
		}
	}
}
