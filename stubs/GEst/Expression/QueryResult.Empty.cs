// Stand-in for the framework's GEst.Expression.QueryResult (part): an empty result.
namespace GEst.Expression
{
	public partial class QueryResult
	{
		public QueryResult() : this(new GEst.Common.BaseObject[0]) { }
	}
}
