// Stand-in for the framework's GEst.Expression.StepString, members the IES entities (013) call: an
// attribute name taken as its step.
namespace GEst.Expression
{
	public partial class StepString
	{
		public static implicit operator StepString(string name)
		{
			return new StepString(name);
		}
	}
}
