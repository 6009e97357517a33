// Stands in for the framework's GEst.Expression.Query (part): a page of the result (Offset objects skipped,
// then Top), and Run in its form with a flag (kept for the database: the result is the same).
namespace GEst.Expression
{
	public partial class Query
	{
		public int Offset { get; set; }

		public QueryResult Run(bool useTempTable)
		{
			return Run();
		}
	}
}
