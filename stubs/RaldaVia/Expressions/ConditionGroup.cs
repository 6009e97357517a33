// Stands in for the framework's filter conditions (RaldaVia.Expressions): ConditionGroup (conditions joined
// by AND or OR) and CompareCondition (two operands compared, or not), GEst.Expression's Criteria and
// Criterion under these names, answered from the shared store.
using GEst.Expression;

namespace RaldaVia.Expressions
{
	public enum GroupOperator
	{
		And = ConditionType.And,
		Or = ConditionType.Or
	}

	[System.Serializable]
	public partial class ConditionGroup : Criteria
	{
		public ConditionGroup() : base(ConditionType.And) { }

		public ConditionGroup(GroupOperator type) : base((ConditionType)type) { }
	}

	[System.Serializable]
	public partial class CompareCondition : Criterion
	{
		public CompareCondition(ILexem left, ILexem right) : base(left, right) { }

		public CompareCondition(ILexem left, ILexem right, bool not) : base(left, right, not) { }
	}
}
