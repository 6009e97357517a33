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

		/// <summary>The object's default command starting the prepared process.</summary>
		public static ProcessCommand CreateForObjectDefault(string name, Process process, ProcessCommandPurpose purpose)
		{
			return new ProcessCommand(name, process.Name) { Default = true, process = process, Purpose = purpose };
		}

		public ProcessCommandPurpose Purpose { get; set; }
	}

	/// <summary>What a process command is for.</summary>
	public enum ProcessCommandPurpose
	{
		Simple
	}
}
