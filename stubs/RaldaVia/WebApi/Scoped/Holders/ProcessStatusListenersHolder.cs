// Stands in for the framework's holder of the processes the web API runs in the background
// (RaldaVia.WebApi.Scoped.Holders.ProcessStatusListenersHolder): while one runs, its state (Status, StatusText) can be read here.
using System.Collections.Generic;
using System.Linq;
using RaldaVia.Common;

namespace RaldaVia.WebApi.Scoped.Holders
{
	public partial class ProcessStatusListenersHolder : HolderBase
	{
		public static readonly ComponentKey Key = new ComponentKey("RaldaVia", nameof(ProcessStatusListenersHolder));

		private readonly List<Process> running = new List<Process>();

		public IList<Process> Running
		{
			get { lock (running) return running.ToList(); }
		}

		public void Listen(Process process)
		{
			lock (running) running.Add(process);
		}

		public void Forget(Process process)
		{
			lock (running) running.Remove(process);
		}
	}
}
