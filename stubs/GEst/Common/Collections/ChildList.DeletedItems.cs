// Stand-in for the framework's GEst.Common.Collections.ChildList (part): DeletedItems, the children taken out
// of the list and still to be deleted from the store (a child added back is no longer among them).
using System.Collections.Generic;

namespace GEst.Common.Collections
{
	public partial class ChildList
	{
		public IList<BaseObject> DeletedItems { get { return RemovedItems; } }
	}
}
