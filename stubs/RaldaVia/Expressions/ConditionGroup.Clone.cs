// Stands in for the framework's copyable condition (RaldaVia.Expressions.ICloneableCondition): a ConditionGroup's
// copy holds the same conditions, and conditions added to the copy leave the original as it was.
namespace RaldaVia.Expressions
{
	public interface ICloneableCondition
	{
		object Clone();
	}

	public partial class ConditionGroup : ICloneableCondition
	{
		public object Clone()
		{
			var copy = new ConditionGroup((GroupOperator)Type);
			foreach (GEst.Expression.ILexem condition in this)
				copy.Add(condition);
			return copy;
		}
	}
}
