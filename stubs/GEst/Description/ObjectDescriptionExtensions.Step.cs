// Stand-in for the framework's GetResultDescription of one step and BaseObject.GetAttributeDescription:
// the entity one step leads to, and an entity's attribute reached by a path.
using GEst.Expression;

namespace GEst.Description
{
	public static partial class ObjectDescriptionExtensions
	{
		public static IObjectDescription GetResultDescription(this ILexem step, IObjectDescription from)
		{
			return new Path(step).GetResultDescription(from);
		}
	}
}

namespace GEst.Common
{
	public partial class BaseObject
	{
		public static GEst.Description.IAttributeDescription GetAttributeDescription(GEst.Description.IObjectDescription od, GEst.Expression.ILexem path, bool includeBase)
		{
			return od.GetAttributeDescription(path);
		}
	}
}
