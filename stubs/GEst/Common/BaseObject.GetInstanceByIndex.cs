// Stands in for the framework's BaseObject.GetInstance(entity index, key): an object found by its entity's index
// (BaseObject.DataIndex) and primary key.
namespace GEst.Common
{
	public partial class BaseObject
	{
		public static BaseObject GetInstance(int entityIndex, object primaryKey)
		{
			return GetInstance(GetObjectDescription(entityIndex).Name, primaryKey);
		}
	}
}
