// Stands in for the framework's XmlHRSerializer.RegisterType: the element names under which a schema's own
// types are written in the human-readable XML form, by namespace prefix and name.
using System;
using System.Collections.Generic;

namespace GEst.Expression
{
	public static partial class XmlHRSerializer
	{
		private static readonly Dictionary<(string ns, string name), Type> registeredTypes = new Dictionary<(string ns, string name), Type>();

		public static void RegisterType(string ns, string name, Type type)
		{
			lock (registeredTypes)
				registeredTypes[(ns, name)] = type;
		}
	}
}
