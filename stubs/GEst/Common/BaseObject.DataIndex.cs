// Stand-in for the framework's BaseObject.DataIndex: the index of the object's entity description.
namespace GEst.Common
{
	public partial class BaseObject
	{
		public int DataIndex { get { return Description.Index; } }
	}
}
