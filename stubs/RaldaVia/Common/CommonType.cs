// Stand-in for the framework's RaldaVia.Common.CommonType: the serializable base of small value types that
// write themselves to a stream (UnloadSchetType).
using System;

namespace RaldaVia.Common
{
	[Serializable]
	public abstract partial class CommonType
	{
	}
}
