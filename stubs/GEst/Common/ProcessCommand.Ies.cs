// Stand-in for the framework's GEst.Common.ProcessCommand, members the IES entities (013) call: a
// command for an entity that starts a prepared process (its name and parameters).
using System;
using RaldaVia.Common;

namespace GEst.Common
{
	public partial class ProcessCommand
	{
		/// <summary>The prepared process the command starts (null: a new one named ProcessName).</summary>
		[NonSerialized]
		private Process process;

		public Process Process
		{
			get { return process; }
		}

		public static ProcessCommand CreateForEntity(string name, Process process)
		{
			return new ProcessCommand(name, process.Name) { ForEntity = true, process = process };
		}
	}
}
