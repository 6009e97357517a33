// Stands in for the framework's filter (RaldaVia.Common.QFilterExpression): conditions joined by AND, or by OR,
// GEst.Expression's Criteria under this name.
using GEst.Expression;

namespace RaldaVia.Common
{
	public enum LogicalOperation
	{
		And = ConditionType.And,
		Or = ConditionType.Or
	}

	[System.Serializable]
	public partial class QFilterExpression : Criteria
	{
		public QFilterExpression() : base(ConditionType.And) { }

		public QFilterExpression(LogicalOperation operation) : base((ConditionType)operation) { }
	}
}
