// Stand-in for the framework's session variables in conditions (RaldaVia.Expressions.VariableExpression,
// EvaluateExpression): a variable a condition names (CURRENT_INSURANCE: the signed-in user's company) has the
// value the client's sign-in set for it (null when none); EvaluateExpression is an expression's value as an operand.
using System;
using System.Collections.Concurrent;
using GEst.Expression;

namespace RaldaVia.Expressions
{
	[Serializable]
	public partial class VariableExpression : Lexem
	{
		/// <summary>The session's variables by name, set at sign-in.</summary>
		public static readonly ConcurrentDictionary<string, object> Values = new ConcurrentDictionary<string, object>();

		public VariableExpression(string variableName)
		{
			VariableName = variableName;
		}

		public string VariableName { get; private set; }

		public override object Evaluate(object mainObj)
		{
			object value;
			return Values.TryGetValue(VariableName, out value) ? value : null;
		}
	}

	[Serializable]
	public partial class EvaluateExpression : Lexem
	{
		public EvaluateExpression(ILexem expression)
		{
			Expression = expression;
		}

		public ILexem Expression { get; private set; }

		public override object Evaluate(object mainObj)
		{
			return Expression.Evaluate(mainObj);
		}
	}
}
