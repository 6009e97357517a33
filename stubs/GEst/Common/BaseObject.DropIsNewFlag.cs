<<<<<<< HEAD
// Stands in for the framework's BaseObject.DropIsNewFlag: the object is no longer marked new.
namespace GEst.Common
{
	public partial class BaseObject
=======
// Stands in for the framework's GEst.Common.BaseObject: marks an object made in memory as one that the database
// already holds, so that its save updates the row instead of inserting one.
namespace GEst.Common
{
	public abstract partial class BaseObject
>>>>>>> t008b
	{
		public void DropIsNewFlag()
		{
			IsNew = false;
		}
	}
}
