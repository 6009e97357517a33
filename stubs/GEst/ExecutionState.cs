// Stands in for the framework's GEst.ExecutionState: the state of a component (and of a running task).
namespace GEst
{
	public enum ExecutionState
	{
		NotStarted,
		Loaded,
		Started,
		// one state, under the names the components' versions read
		Run = Started,
		Running = Started,
		Active,
		Executed,
		Complete,
		Aborting,
		Aborted
	}
}
