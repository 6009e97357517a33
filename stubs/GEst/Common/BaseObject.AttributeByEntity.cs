// Stands in for the framework's BaseObject.GetAttributeDescription(entity, path): an attribute of the named entity
// reached by a path.
namespace GEst.Common
{
	public partial class BaseObject
	{
		public static GEst.Description.IAttributeDescription GetAttributeDescription(string entity, GEst.Expression.ILexem path)
		{
			return GetObjectDescription(entity).GetAttributeDescription(path);
		}
	}
}
