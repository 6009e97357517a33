// Stands in for the framework's GEst.Expression.Query (part): Run in its form with a flag (kept for the
// database: the result is the same).
namespace GEst.Expression
{
	public partial class Query
	{
		public QueryResult Run(bool useTempTable)
		{
			return Run();
		}
	}
}
