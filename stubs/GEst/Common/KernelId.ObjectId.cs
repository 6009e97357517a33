// Stand-in for the framework's GEst.Common.KernelId: the object's key under the name the handlers read.
namespace GEst.Common
{
	public partial class KernelId
	{
		public object ObjectId { get { return PrimaryKeyValue; } }
	}
}
