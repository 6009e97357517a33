// Stands in for the framework's group of processes (GEst.Processes.GroupProcess): the flag that each child
// runs on its own (the server runs every child in its own transaction scope after the group).
namespace GEst.Processes
{
	public partial class GroupProcess
	{
		public bool SeparateRunOfGroupProcess { get; set; }
	}
}
