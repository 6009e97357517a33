// Stands in for the framework's arithmetic lexem (GEst.Expression.MathOperator): two operands and a sign (+ - * /);
// "+" of a text joins the texts, as SQL's + does (e.g. a name and the LIKE wildcard).
using System;

namespace GEst.Expression
{
	[Serializable]
	public partial class MathOperator : Lexem
	{
		public string Sign { get; set; }
		public ILexem Operand1 { get; set; }
		public ILexem Operand2 { get; set; }

		public override object Evaluate(object mainObj)
		{
			return Evaluate(mainObj, null);
		}

		public override object Evaluate(object mainObj, System.Collections.Hashtable parameters)
		{
			object left = Operand1.Evaluate(mainObj, parameters).AsValue(), right = Operand2.Evaluate(mainObj, parameters).AsValue();
			if (left == null || right == null)
				return null;
			if (Sign == "+" && (left is string || right is string))
				return Convert.ToString(left) + Convert.ToString(right);
			decimal a = Convert.ToDecimal(left), b = Convert.ToDecimal(right);
			switch (Sign)
			{
				case "+": return a + b;
				case "-": return a - b;
				case "*": return a * b;
				case "/": return a / b;
				default: throw new NotSupportedException("Знак операции не поддерживается: " + Sign);
			}
		}
	}
}
