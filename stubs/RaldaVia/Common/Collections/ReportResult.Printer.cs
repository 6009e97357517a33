// Stands in for the framework's report result (RaldaVia.Common.Collections.ReportResult): the printer the
// report is meant for.
namespace RaldaVia.Common.Collections
{
	public partial class ReportResult
	{
		public string Printer { get; set; }
	}
}
