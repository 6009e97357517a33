// Stand-in for the framework's helper RaldaVia.Common.U: GuidTryParse, which FilterHolder reads filter keys with.
using System;

namespace RaldaVia.Common
{
	public static partial class U
	{
		public static bool GuidTryParse(string text, out Guid value)
		{
			return Guid.TryParse(text, out value);
		}
	}
}
