// Stand-in for the framework's GEst.Common.KernelId: an object's identity, its entity name and key.
using System;
using GEst.Description;

namespace GEst.Common
{
	[Serializable]
	public partial class KernelId
	{
		public KernelId(IObjectDescription od, object primaryKeyValue)
		{
			Entity = od?.Name;
			PrimaryKeyValue = primaryKeyValue;
		}

		public string Entity { get; private set; }

		public object PrimaryKeyValue { get; private set; }

		public override bool Equals(object obj)
		{
			return obj is KernelId other && other.Entity == Entity && Equals(other.PrimaryKeyValue, PrimaryKeyValue);
		}

		public override int GetHashCode()
		{
			return (Entity ?? "").GetHashCode() ^ (PrimaryKeyValue?.GetHashCode() ?? 0);
		}
	}
}
