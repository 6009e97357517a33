// Stands in for the framework's GEst.ExecutionState: the state of a component (and of a running task).
namespace GEst
{
	public enum ExecutionState
	{
		NotStarted,
		Loaded,
		Started,
		Run,
		Running,
		Active,
		Executed,
		Complete,
		Aborting,
		Aborted
	}
}
