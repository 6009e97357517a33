// Stands in for the framework's Parser.DialectName and DefaultSchemaName: the server's SQL dialect and its default
// schema (dbo on SQL Server, public on PostgreSQL).
namespace GEst.Parsing
{
	public partial class Parser
	{
		public string DialectName { get { return CurrentDialect; } }

		public string DefaultSchemaName { get { return CurrentDialect == "POSTGRE" ? "public" : "dbo"; } }
	}
}
