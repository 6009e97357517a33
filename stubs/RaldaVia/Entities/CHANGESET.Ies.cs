// Stand-in for the framework's entity RaldaVia.CHANGESET: when a set of changes was made and by which user, as IES's
// dictionary import stamps the history records of the rows it deleted.
using GEst.Common.Fields;
using GEst.Expression;

namespace RaldaVia.Entities
{
	public partial class CHANGESET
	{
		public const string aTimestamp = "Timestamp";
		public static readonly StepString siaTimestamp = new StepString(aTimestamp);
		public DateTimeField Timestamp { get { return (DateTimeField)Fields[aTimestamp]; } }
		public const string pUser = "User";
		public static readonly StepString sipUser = new StepString(pUser);
		public BASE_USERS User { get { return (BASE_USERS)Fields[pUser].Value; } set { Fields[pUser].Value = value; } }
	}
}
