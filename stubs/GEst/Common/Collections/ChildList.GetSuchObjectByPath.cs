// Stands in for the framework's child list (GEst.Common.ChildList): the child whose value at a path is the
// given object, null when none.
using System.Linq;
using GEst.Expression;

namespace GEst.Common.Collections
{
	public partial class ChildList
	{
		public BaseObject GetSuchObject(BaseObject related, Path path)
		{
			if (related == null)
				return null;
			return items.FirstOrDefault(child => Operand.Values(child, path).OfType<BaseObject>().Any(value => Same(value, related)));
		}
	}
}
