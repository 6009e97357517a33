// Stands in for the framework's GEst.Parsing.Parser, the member IES.Server's unloads call: a connection of the
// dialect (SQL Server's) to the server's database (GEst.Server.Configuration.ConnectionString), opened.
using Microsoft.Data.SqlClient;

namespace GEst.Parsing
{
	public partial class Parser
	{
		public SqlConnection GetOpenedConnection()
		{
			var connection = new SqlConnection(GEst.Server.Configuration.ConnectionString);
			connection.Open();
			return connection;
		}
	}
}
