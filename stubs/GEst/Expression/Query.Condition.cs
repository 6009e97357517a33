// Stands in for the framework's query (GEst.Expression.Query), made with its condition.
namespace GEst.Expression
{
	public partial class Query
	{
		public Query(string entityName, ILexem condition) : this(entityName)
		{
			Condition = condition;
		}
	}
}
