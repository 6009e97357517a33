// Stands in for the framework's task form of running a process (RaldaVia.Server.ProcessTaskExtensions): a run in the
// background whose state a status holder shows while it runs, and whose output goes to a result function when it ends.
using System.Threading.Tasks;
using RaldaVia.Common;
using RaldaVia.WebApi.Scoped.Holders;

namespace RaldaVia.Server.ProcessTaskExtensions
{
	public delegate void ResultFunction(Process process, ProcessOutput processOutput);

	public static partial class ProcessExtensions
	{
		public static Task<ProcessOutput> RunProcessAsync(this Process process, ProcessStatusListenersHolder progressReceiver, ResultFunction resultHolder)
		{
			progressReceiver?.Listen(process);
			return Task.Run(() =>
			{
				try
				{
					var output = process.Run();
					resultHolder?.Invoke(process, output);
					return output;
				}
				finally
				{
					progressReceiver?.Forget(process);
				}
			});
		}
	}
}
