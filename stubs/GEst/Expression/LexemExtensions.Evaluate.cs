// Stand-in for the framework's expressions (GEst.Expression): a lexem evaluated on no object (constants, parameters).
namespace GEst.Expression
{
	public static partial class EvaluateExtensions
	{
		public static object Evaluate(this ILexem lexem)
		{
			return lexem.Evaluate(null);
		}
	}
}
