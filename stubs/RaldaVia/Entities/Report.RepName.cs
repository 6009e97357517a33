// Stands in for the framework's report entity (RaldaVia.Entities.Report), the field the report unloads (008) read:
// the report's name, passed on to REPORT_CREATE.
using GEst.Common.Fields;
using GEst.Expression;

namespace RaldaVia.Entities
{
	public partial class Report
	{
		public const string aRepName = "RepName";
		public static readonly StepString siaRepName = new StepString(aRepName);
		public StringField RepName { get { return (StringField)Fields[aRepName]; } }
	}
}
