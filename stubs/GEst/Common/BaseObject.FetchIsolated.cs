// Stands in for the framework's object (GEst.Common.BaseObject): Fetch under an isolation level, which the
// shared store, having no transactions to isolate from, reads as a plain Fetch.
namespace GEst.Common
{
	public abstract partial class BaseObject
	{
		public void Fetch(System.Data.IsolationLevel isolationLevel)
		{
			Fetch();
		}
	}
}
