// Stands in for the framework's report entities (RaldaVia.Entities.BaseReport, Report), what the report unloads (008)
// need of them: a report's key and its name, passed on to REPORT_CREATE.
using GEst.Common.Fields;
using GEst.Expression;

namespace RaldaVia.Entities
{
	public partial class BaseReport
	{
		public const string aReportID = "ReportID";
		public static readonly StepString siaReportID = new StepString(aReportID);
		public GuidField ReportID { get { return (GuidField)Fields[aReportID]; } }
	}

	public partial class Report
	{
		public const string aRepName = "RepName";
		public static readonly StepString siaRepName = new StepString(aRepName);
		public StringField RepName { get { return (StringField)Fields[aRepName]; } }
	}
}
