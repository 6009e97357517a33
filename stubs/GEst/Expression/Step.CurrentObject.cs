// Stand-in for the framework's GEst.Expression.Step.CurrentObject: the step that stays on the object
// itself (a path beginning with it reads the object's own attributes).
namespace GEst.Expression
{
	public partial class Step
	{
		public static readonly Step CurrentObject = new Step("this");
	}
}
