// Stands in for the framework's group of processes (GEst.Processes.GroupProcess): one process that carries
// the given processes as its children, which the server runs in their order after it.
using System;
using System.Collections.Generic;
using RaldaVia.Common;

namespace GEst.Processes
{
	[Serializable]
	public partial class GroupProcess : Process
	{
		public const string GroupProcessName = "GroupProcess";

		public GroupProcess() : base(GroupProcessName)
		{
		}

		public static GroupProcess Create(IEnumerable<Process> processes, bool needTransaction = true, object parameters = null)
		{
			var group = new GroupProcess { NeedTransaction = needTransaction };
			foreach (var process in processes)
				group.Add(process);
			return group;
		}

		public static ProcessOutput Run(IEnumerable<Process> processes, bool needTransaction = true, object parameters = null)
		{
			return Create(processes, needTransaction, parameters).Run();
		}
	}
}
