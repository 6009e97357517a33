// Stands in for the framework's value query (GEst.Expression.QueryValue), its grouping: with GroupBy set, one row
// per distinct tuple of the grouping paths' values (a path's value from the group's first object, an aggregate's
// over the group); OrderBy set as a list sorts ascending by its lexems.
using System.Collections.Generic;
using System.Linq;
using GEst.Common;

namespace GEst.Expression
{
	public partial class QueryValue
	{
		public LexemList GroupBy { get; set; }

		public LexemList OrderBy
		{
			get { return new LexemList(orderBy.Select(o => o.Key).ToArray()); }
			set
			{
				orderBy.Clear();
				foreach (ILexem lexem in value ?? new LexemList())
					AddLexemToOrderBy(lexem);
			}
		}

		private List<object[]> Grouped(IEnumerable<BaseObject> found, LexemList items)
		{
			return found.GroupBy(bo => GroupBy.Select(path => Operand.Values(bo, path).FirstOrDefault()).ToArray(), new RowComparer())
				.Select(g => items.Select(l => l is Aggregate a
					? a.Compute(g.SelectMany(bo => Operand.Values(bo, a.Path)))
					: Operand.Values(g.First(), l).FirstOrDefault()).ToArray())
				.ToList();
		}

		private class RowComparer : IEqualityComparer<object[]>
		{
			public bool Equals(object[] x, object[] y) { return x.SequenceEqual(y); }

			public int GetHashCode(object[] row) { return row.Aggregate(17, (h, v) => h * 31 + (v?.GetHashCode() ?? 0)); }
		}
	}
}
