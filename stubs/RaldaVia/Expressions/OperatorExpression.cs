// Stands in for the framework's other spelling of conditions (RaldaVia.Expressions): OperatorExpression
// (left OperatorCode right), TypedValue (a constant), LogicalExpression (conditions joined by And or Or),
// SubQueryExpression (a child along a path meets a condition), FunctionExpression (BitAnd of its arguments)
// and ExpressionResult; they are GEst.Expression's Criterion, ConstOperand, Criteria and CriterionChildExists.
using System;
using System.Collections.Generic;
using System.Linq;
using GEst.Expression;

namespace RaldaVia.Expressions
{
	public enum OperatorCode
	{
		Equal = CriterionOperator.Equal,
		NotEqual = CriterionOperator.NotEqual,
		Less = CriterionOperator.Less,
		LessEqual = CriterionOperator.LessEqual,
		Greater = CriterionOperator.More,
		GreaterEqual = CriterionOperator.GreaterEqual
	}

	public enum LogicalOperator
	{
		And = ConditionType.And,
		Or = ConditionType.Or
	}

	[Serializable]
	public partial class OperatorExpression : Criterion
	{
		public OperatorExpression(ILexem left, ILexem right) : base(left, right) { }

		public OperatorExpression(ILexem left, ILexem right, OperatorCode code) : base(left, right, (CriterionOperator)code) { }

		/// <summary>left = right, or (not) left != right.</summary>
		public OperatorExpression(ILexem left, ILexem right, bool not) : base(left, right, not) { }
	}

	[Serializable]
	public partial class TypedValue : ConstOperand
	{
		public TypedValue(object value) : base(value is TypedValue ? ((TypedValue)value).Value : value) { }

		public object GetValue() { return Value; }
	}

	[Serializable]
	public partial class LogicalExpression : Criteria
	{
		public LogicalExpression() { }

		public LogicalExpression(LogicalOperator op) : base((ConditionType)op) { }
	}

	/// <summary>True for an object with a child (along the added path, of ClassName) meeting LogicalCondition.</summary>
	[Serializable]
	public partial class SubQueryExpression : CriterionChildExists
	{
		public string ClassName { get { return EntityName; } set { EntityName = value; } }

		public ILexem LogicalCondition { get { return Condition; } set { Condition = value; } }

		public void AddExpression(Path path)
		{
			Path = path;
		}
	}

	public enum FunctionCode
	{
		BitAnd
	}

	[Serializable]
	public partial class FunctionExpression : Lexem
	{
		public FunctionCode Function { get; private set; }

		public List<ILexem> Arguments { get; } = new List<ILexem>();

		public static FunctionCode GetFunction(FunctionCode code) { return code; }

		public void SetFunction(FunctionCode code) { Function = code; }

		public override object Evaluate(object mainObj)
		{
			List<long> values = Arguments.Select(a => Convert.ToInt64(Operand.Values(mainObj as GEst.Common.BaseObject, a).FirstOrDefault() ?? 0L)).ToList();
			return values.Aggregate((a, b) => a & b);
		}
	}

	/// <summary>A calculated expression's value.</summary>
	public partial class ExpressionResult
	{
		private readonly object value;

		public ExpressionResult(object value) { this.value = value; }

		public object GetValue() { return value; }
	}
}
