// Stands in for the framework's object (GEst.Common.BaseObject): Fetch with its lookups and under an isolation
// level; the shared store keeps whole objects and has no transactions, so both read as a plain Fetch.
using System.Data;

namespace GEst.Common
{
	public abstract partial class BaseObject
	{
		public void Fetch(bool refresh = false, bool fetchLookUps = false, IsolationLevel isolationLevel = IsolationLevel.Unspecified)
		{
			Fetch(refresh);
		}

		public void Fetch(bool refresh, IsolationLevel isolationLevel)
		{
			Fetch(refresh);
		}
	}
}
