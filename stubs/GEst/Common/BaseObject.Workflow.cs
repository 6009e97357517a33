// Stands in for the framework's object workflow (GEst.Common.BaseObject.RecalculateWorkflow): the state an object's
// workflow derives from its fields is recomputed after a change. No workflow engine is here and no part defines a
// workflow for its entities, so there is nothing to recompute; the changed fields stay as set, for the object's save.
namespace GEst.Common
{
	public partial class BaseObject
	{
		public void RecalculateWorkflow()
		{
		}
	}
}
