// Stands in for the framework's value query (GEst.Expression.QueryValue): made with its entity and condition,
// its rows sorted by the lexems added to its order and cut at Top.
using System.Collections.Generic;
using System.Linq;

namespace GEst.Expression
{
	public partial class QueryValue
	{
		private readonly List<KeyValuePair<ILexem, bool>> orderBy = new List<KeyValuePair<ILexem, bool>>();

		public QueryValue()
		{
		}

		public QueryValue(string entityName, ILexem condition)
		{
			EntityName = entityName;
			Condition = condition;
		}

		/// <summary>Sorts the rows by the lexem's value (ascending: the least first, else the greatest), after the lexems added before.</summary>
		public void AddLexemToOrderBy(ILexem lexem, bool ascending = true)
		{
			orderBy.Add(new KeyValuePair<ILexem, bool>(lexem, !ascending));
		}

		/// <summary>The objects the rows are read from, in the order asked for and at most Top of them.</summary>
		private IEnumerable<Common.BaseObject> Ordered(IEnumerable<Common.BaseObject> found)
		{
			IOrderedEnumerable<Common.BaseObject> sorted = null;
			var comparer = Comparer<object>.Create(Operand.Compare);
			foreach (var order in orderBy)
			{
				System.Func<Common.BaseObject, object> key = bo => Operand.Values(bo, order.Key).FirstOrDefault();
				sorted = sorted == null
					? (order.Value ? found.OrderByDescending(key, comparer) : found.OrderBy(key, comparer))
					: (order.Value ? sorted.ThenByDescending(key, comparer) : sorted.ThenBy(key, comparer));
			}
			found = sorted ?? found;
			return Top > 0 ? found.Take(Top) : found;
		}
	}
}
