// Stands in for the child-list calls of the framework's other editing API (GEst.Common.Collections.ChildList):
// CreateNew (a new child added to the list) and Find (the child whose value along the path is the given object).
using GEst.Expression;

namespace GEst.Common.Collections
{
	public partial class ChildList
	{
		public BaseObject CreateNew()
		{
			return AddNewChild();
		}

		public BaseObject Find(BaseObject related, Path path)
		{
			return GetSuchObject(related, path);
		}
	}
}
