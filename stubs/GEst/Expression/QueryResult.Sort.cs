// Stands in for the framework's GEst.Expression.QueryResult (part): the objects sorted in place by the
// operands of a list, ascending, the first one first.
using System.Linq;
using GEst.Common;

namespace GEst.Expression
{
	public partial class QueryResult
	{
		public void Sort(LexemList orderBy)
		{
			var sorted = objects.OrderBy(bo => 0);
			foreach (ILexem lexem in orderBy)
				sorted = sorted.ThenBy(bo => Operand.Values(bo, lexem).FirstOrDefault(), System.Collections.Generic.Comparer<object>.Create(Operand.Compare));
			var list = sorted.ToList();
			objects.Clear();
			objects.AddRange(list);
		}
	}
}
