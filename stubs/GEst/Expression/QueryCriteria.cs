// Stands in for the framework's query criteria builders of the client's list commands (GEst.Expression):
// QueryCriteria (conditions joined by AND or OR), CriteriaExpression (a path compared with a value, or not),
// CriteriaValue and CriteriaEntityValue (a constant; an object, or an entity's null reference). They are
// the framework's Criteria, Criterion and operands under these names, answered from the shared store.
using GEst.Common;

namespace GEst.Expression
{
	public enum CriteriaCondition
	{
		AND = ConditionType.And,
		OR = ConditionType.Or
	}

	public enum CriteriaOperation
	{
		Equal = CriterionOperator.Equal,
		NotEqual = CriterionOperator.NotEqual,
		Less = CriterionOperator.Less,
		LessOrEqual = CriterionOperator.LessEqual,
		Greater = CriterionOperator.More,
		GreaterOrEqual = CriterionOperator.GreaterEqual,
		MoreOrEquals = CriterionOperator.GreaterEqual,
		Like = CriterionOperator.Like,
		In = CriterionOperator.In
	}

	[System.Serializable]
	public partial class QueryCriteria : Criteria
	{
		public QueryCriteria() : base(ConditionType.And) { }

		public QueryCriteria(CriteriaCondition condition) : base((ConditionType)condition) { }
	}

	/// <summary>The left operand (a path or an attribute's step) compared with the right one; negated when not.</summary>
	[System.Serializable]
	public partial class CriteriaExpression : Criterion
	{
		public CriteriaExpression(ILexem left, ILexem right) : base(left, right) { }

		public CriteriaExpression(ILexem left, ILexem right, bool not) : base(left, right, not) { }

		public CriteriaExpression(ILexem left, ILexem right, CriteriaOperation operation) : base(left, right, (CriterionOperator)operation) { }
	}

	[System.Serializable]
	public partial class CriteriaValue : ConstOperand
	{
		public CriteriaValue(object value) : base(value) { }
	}

	/// <summary>An object as a criterion's value, compared by its key; with no key, the entity's null reference.</summary>
	[System.Serializable]
	public partial class CriteriaEntityValue : BaseObjectOperand
	{
		public CriteriaEntityValue(BaseObject bo, object context) : base(bo) { }

		public CriteriaEntityValue(string entity, object primaryKey, object context) : base(entity, primaryKey) { }
	}
}
