// Stand-in for the framework's expression helpers (GEst.Expression): a stored expression's text parsed
// (string.GetExpression) and the members an expression reads (ExpressionAnalyzer.GetUsedMembers), so that an
// object is loaded with them before the expression is checked against it.
namespace GEst.Expression
{
	public static partial class StringExpressionExtensions
	{
		/// <summary>The expression the text holds (LexemProcessor's language).</summary>
		public static Lexem GetExpression(this string text)
		{
			return LexemProcessor.Parse(text);
		}
	}

	public static partial class ExpressionAnalyzer
	{
		/// <summary>The paths (and steps) the expression reads.</summary>
		public static PathsCollection GetUsedMembers(ILexem expression, object context)
		{
			return LexemProcessor.GetRequiredAttributes(expression);
		}
	}
}
