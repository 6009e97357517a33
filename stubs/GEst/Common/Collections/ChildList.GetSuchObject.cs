// Stands in for the framework's child list (GEst.Common.ChildList): the child that refers to an object
// through one of its parent attributes (e.g. an expertise's item of one accomplished case), null when none.
using System.Linq;

namespace GEst.Common.Collections
{
	public partial class ChildList
	{
		public BaseObject GetSuchObject(BaseObject related)
		{
			if (related == null)
				return null;
			return items.FirstOrDefault(child => child.Equals(related)
				|| child.Description.Attributes.Where(a => a.IsParent).Any(a => Same(child.Fields[a.Name].Value as BaseObject, related)));
		}

		private static bool Same(BaseObject left, BaseObject right)
		{
			return left != null && left.DataName == right.DataName && Equals(left.PrimaryKey, right.PrimaryKey);
		}
	}
}
