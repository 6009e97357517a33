// Stand-in for the framework's UserQueryOperand: a parameter chosen from the values of an entity's attribute.
namespace GEst.Expression
{
	public partial class UserQueryOperand
	{
		/// <summary>The entity whose attribute gives the choices.</summary>
		public string Entity { get; set; }
		public string ChoiceAttributeName { get; set; }
	}
}
