// Stand-in for the framework's GEst.Common.BaseHandler, members the IES holders (013) call: the keys
// of the components a component needs started before it.
using System.Collections.Generic;
using RaldaVia.Common;

namespace GEst.Common
{
	public abstract partial class BaseHandler
	{
		public virtual IList<ComponentKey> GetReferences()
		{
			return new List<ComponentKey>();
		}
	}
}
