// Stands in for the framework's report result (RaldaVia.Common.Collections.ReportResult): the object its
// file name template's lexems are evaluated on.
namespace RaldaVia.Common.Collections
{
	public partial class ReportResult : GEst.IRequestAttribute
	{
	}
}
