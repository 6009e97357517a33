// Stands in for the framework's GEst.StartupType: how the starter starts a component.
namespace GEst
{
	public enum StartupType
	{
		Disabled, Automatic, Server, All
	}
}
