// Stands in for the framework's object (GEst.Common.BaseObject): Fetch in the form that names its flags (as the
// definition, the assigned FetchAttributes) and an isolation level; the shared store keeps whole objects and has
// no transactions, so it reads as a plain Fetch. (asDefinition is nullable only to tell it from Fetch(refresh, fetchLookUps, ...).)
using System.Data;

namespace GEst.Common
{
	public abstract partial class BaseObject
	{
		public void Fetch(bool? asDefinition, bool asAssigned, IsolationLevel isolationLevel)
		{
			Fetch(true);
		}
	}
}
