// Stands in for the framework's GEst.StartupType: in which modes of the server the starter starts a component
// (flags; Automatic starts it in every mode, Disabled/None in none).
using System;

namespace GEst
{
	[Flags]
	public enum StartupType
	{
		None = 0, Disabled = None, Server = 1, Service = 2, Monitoring = 4, All = Server | Service | Monitoring, Automatic = All
	}
}
