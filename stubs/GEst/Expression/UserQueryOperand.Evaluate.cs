// Stands in for the framework's evaluation of a user query operand (GEst.Expression.UserQueryOperand): the value of
// the expression the user gave for it, null while none is given.
namespace GEst.Expression
{
	public partial class UserQueryOperand
	{
		public override object Evaluate(object mainObj)
		{
			return Value == null ? null : Value.Evaluate(mainObj);
		}
	}
}
