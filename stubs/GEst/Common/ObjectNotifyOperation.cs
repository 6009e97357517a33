// Stands in for the framework's names of an object's save and delete processes as holders hear them
// (GEst.Common.ObjectNotifyOperation).
namespace GEst.Common
{
	public static partial class ObjectNotifyOperation
	{
		public const string Save = BaseObject.SaveProcessName;
		public const string Delete = BaseObject.DeleteProcessName;
	}
}
