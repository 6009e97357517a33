// Stand-in for the framework's GEst.Expression.LogicOperator (the logic operators of expressions): the IES
// history entity imports it (using static) and calls none of its members.
namespace GEst.Expression
{
	public static partial class LogicOperator
	{
	}
}
