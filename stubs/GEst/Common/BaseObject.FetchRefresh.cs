// Stands in for the framework's object (GEst.Common.BaseObject): Fetch with its lookups; the shared store keeps
// whole objects, so it reads as a plain Fetch.
namespace GEst.Common
{
	public abstract partial class BaseObject
	{
		public void Fetch(bool refresh, bool fetchLookUps)
		{
			Fetch(refresh);
		}
	}
}
