// Stand-in for the framework's GEst.Expression.DataExpressionService (the service that evaluates data expressions);
// COEFFICIENT_LEXEM_HISTORY imports it statically and calls none of its members.
namespace GEst.Expression
{
	public static partial class DataExpressionService
	{
	}
}
