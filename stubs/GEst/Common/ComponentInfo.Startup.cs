// Stands in for the framework's ComponentInfo.ActualStartup: the start type a schema's component is given,
// which a component manager may change before the start.
namespace GEst.Common
{
	public partial class ComponentInfo
	{
		public GEst.StartupType ActualStartup { get; set; } = GEst.StartupType.Automatic;
	}
}
