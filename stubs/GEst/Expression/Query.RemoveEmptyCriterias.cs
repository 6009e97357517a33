// Stands in for the framework's Query.RemoveEmptyCriterias: a condition of no criteria is dropped.
namespace GEst.Expression
{
	public partial class Query
	{
		public void RemoveEmptyCriterias()
		{
			if (Condition is Criteria criteria && criteria.Count == 0)
				Condition = null;
		}
	}
}
