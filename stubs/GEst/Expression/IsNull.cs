// Stands in for the framework's expression function IsNull (GEst.Expression.IsNull): the first of its
// operands whose value is not null (SQL's ISNULL/COALESCE).
using System;
using System.Linq;

namespace GEst.Expression
{
	[Serializable]
	public partial class IsNull : Lexem
	{
		public IsNull(ILexem value, ILexem replacement) : this(new LexemList(value, replacement))
		{
		}

		public IsNull(LexemList operands)
		{
			Operands = operands;
		}

		public LexemList Operands { get; }

		public override object Evaluate(object mainObj)
		{
			foreach (ILexem operand in Operands)
			{
				object value = operand is Lexem lexem ? lexem.Evaluate(mainObj).AsValue() : null;
				if (value != null)
					return value;
			}
			return null;
		}

		public override string ToString()
		{
			return "IsNull(" + string.Join(", ", Operands.Select(o => o?.ToString())) + ")";
		}
	}
}
