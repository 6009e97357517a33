// Stands in for the framework's BaseObject.Fetch with its named options (applypreload: also the attributes the entity
// preloads; recursively: also those of the objects reached): here the object's FetchAttributes are loaded from the store
// as Fetch() does, since the store holds whole objects.
namespace GEst.Common
{
	public partial class BaseObject
	{
		public void Fetch(bool? applypreload = null, bool? recursively = null)
		{
			Fetch();
		}
	}
}
