// Stands in for the framework's RaldaVia.Common.Utilities (part): an object's fields copied onto another,
// those the context requires (every value field when it names none), the primary key only when copyKey.
using System.Linq;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Expression;

namespace RaldaVia.Common
{
	public static partial class Utilities
	{
		public static void CopyFields(BaseObject from, BaseObject to, bool copyKey, CopyFieldsContext context)
		{
			var paths = from.GetRequiredAttributes(context);
			if (paths.Count == 0)
				paths = new PathsCollection(from.Fields.OfType<ObjectField>().Where(f => !(f is ChildList)).Select(f => new StepString(f.Description.Name)).ToArray());
			string key = from.Description.PrimaryKey?.Name;
			foreach (Path path in paths)
				if (copyKey || !(path.Count == 1 && path[0] is StepString step && step.Name == key))
					to.SetAttribute(path, from.GetAttribute(path));
		}
	}
}
