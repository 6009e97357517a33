// Stands in for the framework's Parser dialect members: the configured dialect, typed parameters, and
// PrepareLexemForExecute, the framework's query-to-SQL generator, which is not rebuilt here.
using System;
using System.Data;
using GEst.Description;
using GEst.Expression;
using Microsoft.Data.SqlClient;

namespace GEst.Parsing
{
	public partial class Parser
	{
		public static string CurrentDialect => GEst.Server.Configuration.SqlDialect;

		public SqlParameter CreateParameter(string name, object value, DbType type)
		{
			return new SqlParameter(name, value ?? DBNull.Value) { DbType = type };
		}

		public SqlParameter CreateParameter(IAttributeDescription attribute, string name, object value)
		{
			return CreateParameter(name, value);
		}

		public static object PrepareLexemForExecute(ILexem lexem)
		{
			throw new NotSupportedException("The framework's query-to-SQL generator is not part of this build.");
		}
	}

	/// <summary>The SQL command a query was turned into.</summary>
	public partial class QueryValueProcessor
	{
		public IDbCommand Command { get; set; }
	}
}
