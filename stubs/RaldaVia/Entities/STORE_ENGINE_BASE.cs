// Stand-in for the framework's RaldaVia.Entities.STORE_ENGINE_BASE: the base of every stored object (BaseObject
// derives from it), the type a process result hands on its created object as.
using System;

namespace RaldaVia.Entities
{
	[Serializable]
	public abstract partial class STORE_ENGINE_BASE
	{
	}
}

namespace GEst.Common
{
	public abstract partial class BaseObject : RaldaVia.Entities.STORE_ENGINE_BASE
	{
	}
}
