// Stands in for the framework's GEst.Common.BaseObject: marks an object made in memory as one that the database
// already holds, so that its save updates the row instead of inserting one.
namespace GEst.Common
{
	public abstract partial class BaseObject
	{
		public void DropIsNewFlag()
		{
			IsNew = false;
		}
	}
}
