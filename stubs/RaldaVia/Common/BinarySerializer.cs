// Stand-in for the framework's RaldaVia.Common.BinarySerializer: the names under which classes travel
// in binary process data. A registered class writes itself with its public method taking a
// BinaryWriter and is read back by its constructor taking a BinaryReader.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace RaldaVia.Common
{
	public static partial class BinarySerializer
	{
		private static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
		private static readonly Dictionary<Type, string> names = new Dictionary<Type, string>();

		public static void RegisterType<T>(string name)
		{
			lock (types)
			{
				types[name] = typeof(T);
				names[typeof(T)] = name;
			}
		}

		internal static string NameOf(Type type)
		{
			lock (types)
				return names.TryGetValue(type, out string name) ? name : null;
		}

		internal static void Write(BinaryWriter writer, object value)
		{
			MethodInfo write = value.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
				.FirstOrDefault(m => m.ReturnType == typeof(void) && m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType == typeof(BinaryWriter));
			if (write == null)
				throw new InvalidOperationException("Тип " + value.GetType() + " не умеет записывать себя в поток");
			write.Invoke(value, new object[] { writer });
		}

		internal static object Read(BinaryReader reader, string name)
		{
			Type type;
			lock (types)
				if (!types.TryGetValue(name, out type))
					throw new InvalidOperationException("Тип " + name + " не зарегистрирован");
			return Activator.CreateInstance(type, reader);
		}
	}
}
