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

namespace GEst
{
	/// <summary>Attributes an object's styles (GetStyle) read.</summary>
	public partial class StyleContext : RequiredAttributeContext
	{
		/// <summary>The style asked for (e.g. "COLOR_TYPE").</summary>
		public string StyleType { get; set; }
	}
}

namespace GEst
{
	public partial class RequiredAttributeContext
	{
		/// <summary>Name of the form or job asking (e.g. "web_create"); null when none.</summary>
		public string Context { get; set; }
	}

	/// <summary>Attributes an object takes when it is transferred to another system.</summary>
	public partial class TransferContext : RequiredAttributeContext
	{
	}
}
