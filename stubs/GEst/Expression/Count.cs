// Stands in for the framework's count aggregate (GEst.Expression.Count): the number of objects a QueryValue
// finds, or of the non-null values of a path.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GEst.Expression
{
	[Serializable]
	public partial class Count : Aggregate
	{
		public Count() : base(null) { }

		public Count(ILexem path) : base(path) { }

		internal override object Compute(IEnumerable<object> values)
		{
			return Path == null ? values.Count() : values.Count(v => v != null);
		}
	}
}
