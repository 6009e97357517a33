// Stands in for the framework's ParametersHolder.GetCurrentUserCopy: the user of the current request as an object.
namespace GEst.Common.Holders
{
	public abstract partial class ParametersHolder
	{
		public virtual BaseObject GetCurrentUserCopy()
		{
			return GetCurrentUser() as BaseObject;
		}
	}
}
