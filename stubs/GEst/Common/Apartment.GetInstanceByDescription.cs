// Stands in for the framework's GEst.Common.Apartment: the object of an entity, named by its description, with this key.
using GEst.Description;

namespace GEst.Common
{
	public partial class Apartment
	{
		public BaseObject GetInstance(IObjectDescription od, object primaryKey)
		{
			return GetInstance(od.Name, primaryKey);
		}
	}
}
