// Stands in for the framework's GEst.Parsing.Parser, the member IES.Server's loaders call: a parameter of the
// dialect (SQL Server's) with its name and value, null sent as DBNull.
using Microsoft.Data.SqlClient;

namespace GEst.Parsing
{
	public partial class Parser
	{
		public SqlParameter CreateParameter(string name, object value)
		{
			return new SqlParameter(name, value ?? System.DBNull.Value);
		}
	}
}
