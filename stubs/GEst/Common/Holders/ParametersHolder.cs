// Stands in for the framework's common parameters holder (GEst.Common.Holders.ParametersHolder): the key under
// which the server's parameters holder is a component, the running one, and the user of the current request.
using RaldaVia.Common;
using RaldaVia.Entities;

namespace GEst.Common.Holders
{
	public abstract partial class ParametersHolder : BaseHandler
	{
		public static readonly ComponentKey Key = new ComponentKey("GEst", "ParametersHolder");

		public static ParametersHolder CurrentHolder { get; private set; }

		public override void Initialize(ComponentInfo info)
		{
			base.Initialize(info);
			CurrentHolder = this;
		}

		public virtual IUsers GetCurrentUser()
		{
			return BASE_USERS.GetCurrentUser();
		}
	}
}
