// Stand-in for the framework's GEst.Common.Collections.ChildList (part): RemoveAll takes every child out of
// the list; the children so removed are deleted from the store when the owner is saved or deleted.
using System.Collections.Generic;
using System.Linq;

namespace GEst.Common.Collections
{
	public partial class ChildList
	{
		[System.NonSerialized]
		private List<BaseObject> removed;

		/// <summary>Children taken out by RemoveAll, still to be deleted from the store.</summary>
		public IList<BaseObject> RemovedItems { get { return removed ?? (removed = new List<BaseObject>()); } }

		public void RemoveAll()
		{
			foreach (BaseObject bo in this.ToArray())
				if (Remove(bo))
					RemovedItems.Add(bo);
		}
	}
}
