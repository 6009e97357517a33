// Stands in for the framework's query (GEst.Expression.Query): a run that says whether the found keys go
// through a temporary table (the stand-in reads the shared store, so the objects found are the same).
namespace GEst.Expression
{
	public partial class Query
	{
		public QueryResult Run(bool tempTableMode)
		{
			TempTableMode = tempTableMode;
			return Run();
		}
	}
}
