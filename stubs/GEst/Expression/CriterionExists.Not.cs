// Stands in for the framework's GEst.Expression.CriterionExists: made with its entity and condition; Not turns
// it into "no such object".
namespace GEst.Expression
{
	public partial class CriterionExists
	{
		public CriterionExists()
		{
		}

		public CriterionExists(string entityName, ILexem condition)
		{
			EntityName = entityName;
			Condition = condition;
		}

		/// <summary>No such object.</summary>
		public bool Not { get; set; }
	}
}
