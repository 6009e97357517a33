// Stand-in for the framework's history record of an object (GEst.Entities.ObjectHistoryRecord): what change it records
// (BaseEnumHolder.ChangeType) and in which changeset (RaldaVia.CHANGESET).
using GEst.Expression;

namespace GEst.Entities
{
	public abstract partial class ObjectHistoryRecord
	{
		public const string chChangeType = "ChangeType";
		public static readonly StepString sipChangeType = new StepString(chChangeType);
		public const string pChangeset = "Changeset";
		public static readonly StepString sipChangeset = new StepString(pChangeset);
	}

	public partial class BaseEnumHolder
	{
		public enum ChangeType
		{
			Inserted,
			Updated,
			Deleted
		}
	}
}
