// Stands in for the framework's GEst.Parsing.Parser: the mark that begins a parameter's name in the SQL it writes
// (SQL Server's and PostgreSQL's providers both read "@").
namespace GEst.Parsing
{
	public partial class Parser
	{
		public string GetParameterPrefix()
		{
			return "@";
		}
	}
}
