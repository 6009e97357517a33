// Stands in for the framework's arithmetic lexem (GEst.Expression.Plus): the sum of two operands' values.
using System;
using GEst.Common;

namespace GEst.Expression
{
	[Serializable]
	public partial class Plus : Lexem
	{
		public Plus(ILexem left, ILexem right)
		{
			Left = left;
			Right = right;
		}

		public ILexem Left { get; private set; }
		public ILexem Right { get; private set; }

		public override object Evaluate(object mainObj)
		{
			return Evaluate(mainObj, null);
		}

		public override object Evaluate(object mainObj, System.Collections.Hashtable parameters)
		{
			object left = Left.Evaluate(mainObj, parameters).AsValue(), right = Right.Evaluate(mainObj, parameters).AsValue();
			return left == null || right == null ? null : Convert.ToDecimal(left) + Convert.ToDecimal(right);
		}
	}
}
