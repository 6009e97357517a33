// Stands in for the framework's GEst.Expression.RawSqlLexem: SQL text (here a parameter name) put into a
// criterion as it is.
namespace GEst.Expression
{
	public partial class RawSqlLexem : Lexem
	{
		public RawSqlLexem(string sql)
		{
			Sql = sql;
		}

		public string Sql { get; private set; }
	}
}
