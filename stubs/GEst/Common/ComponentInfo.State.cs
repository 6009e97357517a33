// Stands in for the framework's ComponentInfo.State: NotStarted until the starter makes the component, Loaded
// once made, Run once the server started it, Active while a refresh reloads it.
namespace GEst.Common
{
	public partial class ComponentInfo
	{
		private bool refreshing;

		public GEst.ExecutionState State
		{
			get
			{
				if (Instance == null)
					return GEst.ExecutionState.NotStarted;
				if (refreshing)
					return GEst.ExecutionState.Active;
				return (Instance as BaseHandler)?.IsStarted == true ? GEst.ExecutionState.Run : GEst.ExecutionState.Loaded;
			}
		}
	}
}
