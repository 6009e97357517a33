// Stands in for the framework's SQL dialect parser (GEst.Parsing.Parser): here only the SQL Server
// dialect's command and parameter factory (Microsoft.Data.SqlClient).
using System.Data;

namespace GEst.Parsing
{
    public partial class Parser
    {
        public static Parser Current { get; } = new Parser();

        public IDbCommand GetCommand() { return Microsoft.Data.SqlClient.SqlClientFactory.Instance.CreateCommand(); }
    }
}
