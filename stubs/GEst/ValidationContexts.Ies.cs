// Stand-ins for the framework's request contexts the IES entities (013) test for: validation before a
// command runs (GEst.CommandValidationContext) and the attributes a copy of an object takes
// (RaldaVia.Common.CopyFieldsContext).
namespace GEst
{
	public partial class CommandValidationContext : ValidationContext
	{
	}
}

namespace RaldaVia.Common
{
	public partial class CopyFieldsContext : GEst.RequiredAttributeContext
	{
	}
}
