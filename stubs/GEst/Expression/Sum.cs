// Stands in for the framework's sum aggregate (GEst.Expression.Sum): the sum of a path's values over the objects
// a QueryValue finds (null when none has a value).
using System;
using System.Collections.Generic;
using System.Linq;

namespace GEst.Expression
{
	[Serializable]
	public partial class Sum : Aggregate
	{
		public Sum(ILexem path) : base(path) { }

		internal override object Compute(IEnumerable<object> values)
		{
			var numbers = values.Where(v => v != null).ToList();
			return numbers.Count == 0 ? null : numbers.Sum(v => Convert.ToDecimal(v));
		}
	}
}
