// Stand-in for the framework's RaldaVia.Common.ComponentKey: the key (schema, name) under which a
// component such as a holder is registered and found.
using System;

namespace RaldaVia.Common
{
	[Serializable]
	public partial class ComponentKey
	{
		public ComponentKey(string schema, string name)
		{
			Schema = schema;
			Name = name;
		}

		public string Schema { get; private set; }
		public string Name { get; private set; }
		public string ComponentName { get { return Name; } }

		public override bool Equals(object obj)
		{
			return obj is ComponentKey k && k.Schema == Schema && k.Name == Name;
		}

		public override int GetHashCode()
		{
			return (Schema + "." + Name).GetHashCode();
		}

		public override string ToString()
		{
			return Schema + "." + Name;
		}
	}
}
