// Stands in for the framework's paged query (GEst.Expression.Query): the objects after the first Offset ones,
// and the query run for a caller that may cancel it; a value query's rows grouped by a lexem added.
using System.Threading;
using System.Threading.Tasks;

namespace GEst.Expression
{
	public partial class Query
	{
		/// <summary>Objects skipped before the ones returned (with Top: a page).</summary>
		public int Offset { get; set; }

		public Task<QueryResult> RunQueryAsync(CancellationToken token)
		{
			token.ThrowIfCancellationRequested();
			return Task.FromResult(Run());
		}
	}

	public partial class QueryValue
	{
		public void AddLexemToGroupBy(ILexem lexem)
		{
			(GroupBy = GroupBy ?? new LexemList()).Add(lexem);
		}
	}
}
