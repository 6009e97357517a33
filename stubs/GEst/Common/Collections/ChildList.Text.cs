// Stand-in for the framework's child list (GEst.Common.Collections.ChildList): its text. The list is
// its own field value, so the field's text (the value's text) would call itself; a form's box for
// the list shows the count of its objects.
namespace GEst.Common.Collections
{
	public partial class ChildList
	{
		public override string ToString()
		{
			return "(" + Count + ")";
		}
	}
}
