// Stands in for the framework's filter expressions (RaldaVia.Expressions): EqExpression (two operands compared,
// equal by default), ConstExpression (a constant, null when empty), DatePart (a part of a date), CastExpression
// (a value converted to the type named by the collection's second item) and ExpressionCollection; they are
// GEst.Expression's Criterion, ConstOperand and evaluable lexems, answered from the shared store.
using System;
using GEst.Expression;

namespace RaldaVia.Expressions
{
	public enum CompareType
	{
		Equal = CriterionOperator.Equal,
		NotEqual = CriterionOperator.NotEqual,
		Less = CriterionOperator.Less,
		LessOrEqual = CriterionOperator.LessEqual,
		Greater = CriterionOperator.More,
		GreaterOrEqual = CriterionOperator.GreaterEqual,
		Like = CriterionOperator.Like
	}

	[Serializable]
	public partial class EqExpression : Criterion
	{
		public EqExpression(ILexem left, ILexem right) : base(left, right) { }

		public EqExpression(ILexem left, object right) : base(left, right as ILexem ?? new ConstOperand(right)) { }

		public EqExpression(ILexem left, ILexem right, CompareType type) : base(left, right, (CriterionOperator)type) { }
	}

	[Serializable]
	public partial class ConstExpression : ConstOperand
	{
		public ConstExpression() : base(null) { }

		public ConstExpression(object value) : base(value) { }
	}

	[Serializable]
	public partial class ExpressionCollection : LexemList
	{
	}

	/// <summary>The year, month or day of a date.</summary>
	[Serializable]
	public partial class DatePart : Lexem
	{
		public const int YEAR = 0, MONTH = 1, DAY = 2;

		public DatePart(int part, ILexem date)
		{
			Part = part;
			Date = date;
		}

		public int Part { get; private set; }

		public ILexem Date { get; private set; }

		public override object Evaluate(object mainObj)
		{
			object value = Date.Evaluate(mainObj).AsValue();
			if (value == null)
				return null;
			DateTime date = Convert.ToDateTime(value);
			return Part == YEAR ? date.Year : Part == MONTH ? date.Month : date.Day;
		}
	}

	/// <summary>The first item's value converted to the System type the second names (e.g. "Int32").</summary>
	[Serializable]
	public partial class CastExpression : Lexem
	{
		public CastExpression(ExpressionCollection items)
		{
			Items = items;
		}

		public ExpressionCollection Items { get; private set; }

		public override object Evaluate(object mainObj)
		{
			ILexem[] items = System.Linq.Enumerable.ToArray(Items);
			object value = items[0].Evaluate(mainObj).AsValue();
			Type type = Type.GetType("System." + items[1].Evaluate(mainObj));
			return value == null ? null : Convert.ChangeType(value, type);
		}
	}
}
