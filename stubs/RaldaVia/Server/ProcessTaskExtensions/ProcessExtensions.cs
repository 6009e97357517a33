// Stands in for the framework's task form of running a process (RaldaVia.Server.ProcessTaskExtensions):
// the process runs on the thread pool as Run does; a cancelled token stops it before it starts.
using System.Threading;
using System.Threading.Tasks;
using RaldaVia.Common;

namespace RaldaVia.Server.ProcessTaskExtensions
{
	public static partial class ProcessExtensions
	{
		public static Task<ProcessOutput> RunProcessAsync(this Process process, CancellationToken? token = null)
		{
			var cancel = token ?? CancellationToken.None;
			return Task.Run(() => process.Run(), cancel);
		}
	}
}
