// Stands in for the framework's child list (GEst.Common.ChildList), part: AddChild, an existing object made a
// child of the owner (its parent attribute pointed at it).
namespace GEst.Common.Collections
{
	public partial class ChildList
	{
		public void AddChild(BaseObject child)
		{
			Add(child);
		}
	}
}
