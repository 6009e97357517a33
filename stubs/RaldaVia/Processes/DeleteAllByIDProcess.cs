// Stands in for the framework's delete process (RaldaVia.Processes.DeleteAllByIDProcess): the process deleting the
// object by its key ("Delete"), run as a child of a command.
using GEst.Common;
using RaldaVia.Common;

namespace RaldaVia.Processes
{
	public static partial class DeleteAllByIDProcess
	{
		public static Process Create(BaseObject data)
		{
			return new Process(BaseObject.DeleteProcessName, data);
		}
	}
}
