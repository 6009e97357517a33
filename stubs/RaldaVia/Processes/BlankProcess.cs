// Stands in for the framework's empty process (RaldaVia.Processes.BlankProcess): a process with no handler of
// its own that carries the processes added to it, run after it in one go.
using RaldaVia.Common;

namespace RaldaVia.Processes
{
	public static partial class BlankProcess
	{
		public const string Name = "BLANK_PROCESS";

		public static Process Create()
		{
			return new Process(Name);
		}
	}
}
