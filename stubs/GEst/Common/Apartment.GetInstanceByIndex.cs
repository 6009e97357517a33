// Stands in for the framework's Apartment.GetInstance(entity index, isNew): an object of the entity of that index.
namespace GEst.Common
{
	public partial class Apartment
	{
		public BaseObject GetInstance(int entityIndex, bool isNew)
		{
			return GetInstance(BaseObject.GetObjectDescription(entityIndex).Name, isNew);
		}
	}
}
