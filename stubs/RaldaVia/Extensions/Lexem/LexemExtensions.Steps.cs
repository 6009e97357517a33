// Stands in for the framework's lexem builders (RaldaVia.Extensions.Lexem): a step of an attribute name, and
// the sum of two operands.
using GEst.Expression;

namespace RaldaVia.Extensions.Lexem
{
	public static partial class LexemExtensions
	{
		public static StepString GetStepString(this string attributeName)
		{
			return new StepString(attributeName);
		}

		public static StepString GetStepString(this StepString step)
		{
			return step;
		}

		public static GEst.Expression.Lexem Plus(this ILexem left, ILexem right)
		{
			return new Plus(left, right);
		}
	}
}
