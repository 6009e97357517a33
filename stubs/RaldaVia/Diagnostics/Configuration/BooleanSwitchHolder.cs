// Stands in for the framework's switch registry (RaldaVia.Diagnostics.Configuration.BooleanSwitchHolder): one BooleanSwitch a name, read from the app's config.
using System.Collections.Generic;
using System.Diagnostics;

namespace RaldaVia.Diagnostics.Configuration
{
	public static partial class BooleanSwitchHolder
	{
		private static readonly Dictionary<string, BooleanSwitch> switches = new Dictionary<string, BooleanSwitch>();

		public static BooleanSwitch Create(string name, string description, string defaultValue = "0", string section = null)
		{
			lock (switches)
			{
				if (!switches.TryGetValue(name, out var sw))
					switches[name] = sw = new BooleanSwitch(name, description, defaultValue);
				return sw;
			}
		}
	}
}
