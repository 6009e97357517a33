// Stands in for the framework's GEst.Expression.CriterionChildExists, the constructors IES.Server calls: the
// children's entity, the path to them and the condition one of them must meet (none: any child).
namespace GEst.Expression
{
	public partial class CriterionChildExists
	{
		public CriterionChildExists()
		{
		}

		public CriterionChildExists(string childEntityName, Path iaChildAttribute, ILexem condition = null)
		{
			EntityName = childEntityName;
			Path = iaChildAttribute;
			Condition = condition;
		}
	}
}
