// Stands in for the framework's BaseObject.DropIsNewFlag: the object is no longer marked new.
namespace GEst.Common
{
	public partial class BaseObject
	{
		public void DropIsNewFlag()
		{
			IsNew = false;
		}
	}
}
