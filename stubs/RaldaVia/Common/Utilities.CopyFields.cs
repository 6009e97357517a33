// Stands in for the framework's RaldaVia.Common.Utilities: the values of some attributes copied from one
// object to another (each path's value read on the source and set along the same path on the target).
using GEst.Common;
using GEst.Expression;

namespace RaldaVia.Common
{
	public static partial class Utilities
	{
		public static void CopyFields(BaseObject from, BaseObject to, PathsCollection paths, CopyFieldsContext context = null)
		{
			foreach (Path path in paths)
				to.SetAttribute(path, from.GetAttribute(path));
		}
	}
}
