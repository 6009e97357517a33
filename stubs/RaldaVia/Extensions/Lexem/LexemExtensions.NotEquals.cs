// Stands in for the framework's condition builders on lexems (RaldaVia.Extensions.Lexem): left <> right.
using GEst.Expression;

namespace RaldaVia.Extensions.Lexem
{
	public static partial class LexemExtensions
	{
		public static Criterion NotEquals(this ILexem left, ILexem right)
		{
			return new Criterion(left, right, CriterionOperator.NotEqual);
		}
	}
}
