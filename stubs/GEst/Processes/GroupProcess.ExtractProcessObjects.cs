// Stands in for the framework's group of processes (GEst.Processes.GroupProcess), part: the objects of type T
// that the processes of a process's group (its head process and all below it) carry.
using System.Collections.Generic;
using System.Linq;
using RaldaVia.Common;

namespace GEst.Processes
{
	public partial class GroupProcess
	{
		public static IEnumerable<T> ExtractProcessObjects<T>(Process process)
		{
			return Below(process.GetHeadProcess()).Select(p => p.Object).OfType<T>().Distinct();
		}

		private static IEnumerable<Process> Below(Process process)
		{
			return new[] { process }.Concat(process.Processes.SelectMany(Below));
		}
	}
}
