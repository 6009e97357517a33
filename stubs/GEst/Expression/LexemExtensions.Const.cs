// Stands in for the framework's expression helpers (GEst.Expression.LexemExtensions): a value as a
// constant operand of a condition.
namespace GEst.Expression
{
	public static partial class LexemExtensions
	{
		/// <summary>The value as a constant (a lexem stays as it is).</summary>
		public static ILexem GetConstOperand(this object value)
		{
			return value as ILexem ?? new ConstOperand(value);
		}
	}
}
