// Stand-in for the framework's GEst.Expression.CriterionChildExists (part): Not turns the condition into
// "no such child"; the isolation level of the query that reads it is kept for the database.
using System.Data;

namespace GEst.Expression
{
	public partial class CriterionChildExists
	{
		public bool Not { get; set; }

		public IsolationLevel IsolationLevel { get; set; }
	}
}
