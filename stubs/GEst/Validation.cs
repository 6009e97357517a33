// Stand-in for the framework's validation contexts (GEst): GetRequiredAttributes is asked with a
// RequiredAttributeContext; a ValidationContext asks which attributes must be filled.
using System;

namespace GEst
{
	[Serializable]
	public partial class RequiredAttributeContext
	{
	}

	[Serializable]
	public partial class ValidationContext : RequiredAttributeContext
	{
	}
}
