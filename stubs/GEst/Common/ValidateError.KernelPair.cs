// Stands in for the framework's validation errors read per object (KernelId) as attribute-message pairs.
using System.Collections.Generic;

namespace GEst.Common
{
	public partial class ValidateError
	{
		public static explicit operator KeyValuePair<KernelId, Dictionary<string, string>>(ValidateError error)
		{
			return new KeyValuePair<KernelId, Dictionary<string, string>>(error.Object.KernelId,
				new Dictionary<string, string> { { error.Attribute ?? "", error.Message } });
		}
	}
}
