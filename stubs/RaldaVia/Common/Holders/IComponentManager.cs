// Stands in for the framework's RaldaVia.Common.Holders.IComponentManager: a component that manages other
// components; once every component is made, the starter hands itself to it (to change their startup).
namespace RaldaVia.Common.Holders
{
	public partial interface IComponentManager
	{
		void Initialize(GEst.Common.Starter starter);
	}
}
