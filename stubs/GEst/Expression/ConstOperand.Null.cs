// Stands in for the framework's GEst.Expression constants: ConstOperand.Null (the operand of no value, to compare a
// path with null) and AsConstOp, a value as a constant operand.
namespace GEst.Expression
{
	public partial class ConstOperand
	{
		public static ConstOperand Null { get { return new ConstOperand(null); } }
	}

	public static partial class LexemExtensions
	{
		public static ConstOperand AsConstOp(this object value)
		{
			return new ConstOperand(value);
		}
	}
}
