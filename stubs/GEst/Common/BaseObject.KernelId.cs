// Stand-in for the framework's BaseObject.KernelId: the object's identity (its entity name and key), as the
// import handlers hand a load history on (new QueueResult(lh.KernelId)).
namespace GEst.Common
{
	public abstract partial class BaseObject
	{
		public KernelId KernelId
		{
			get { return new KernelId(Description, PrimaryKey); }
		}
	}
}
