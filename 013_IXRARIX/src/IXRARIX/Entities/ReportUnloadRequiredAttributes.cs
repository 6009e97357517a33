using System;
using GEst;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Context of a batch report unload: the attributes of the unload and of its report that the
	/// collection of user query operands reads (see REPORT_UNLOAD.CollectUserQueryOperands).
	/// </summary>
	[Serializable]
	public class ReportUnloadRequiredAttributes : RequiredAttributeContext
	{
	}
}
