// Stand-in for the framework's entity RaldaVia.SCHEDULER_OPERATION (part): the operation's name, by which the job
// scheduler (JobSchedulerProcessHandler) chooses the loader of a scheduled action.
using GEst.Common.Fields;
using GEst.Expression;

namespace RaldaVia.Entities
{
	public partial class SCHEDULER_OPERATION
	{
		public const string aName = "Name";
		public static readonly StepString siaName = new StepString(aName);
		public StringField Name { get { return (StringField)Fields[aName]; } }
	}
}
