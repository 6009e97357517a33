using System.Collections.Generic;
using GEst.Common;
using RaldaVia.Common;

namespace IXRARIX.Processes.MultipleMdeEkmpFact
{
	/// <summary>
	/// Sets or clears the fact that the current expert (F042_TREKMP) reviewed the selected request
	/// items or subitems (KernelId[]) in a multidisciplinary EKMP; the server answers with the
	/// records it could not handle.
	/// </summary>
	public abstract class MultipleMdeEkmpFactProcess
	{
		public const string P_CurrentExpert = "CurrentExpert";

		protected static KernelId[] Run(string name, KernelId[] records, BaseObject currentExpert, string comment)
		{
			Process process = new Process(name, records);
			process.SetParameterValue(P_CurrentExpert, currentExpert);
			if (comment != null)
				process.SetParameterValue(SetMultipleMdeEkmpFactProcess.P_Comment, comment);
			return process.Run()[process] as KernelId[];
		}
	}

	public sealed class SetMultipleMdeEkmpFactProcess : MultipleMdeEkmpFactProcess
	{
		public const string Key = "SetMultipleMdeEkmpFactProcess";
		public const string P_Comment = "Comment";

		public static KernelId[] Run(KernelId[] records, BaseObject currentExpert, string comment) => Run(Key, records, currentExpert, comment);
	}

	public sealed class UnsetMultipleMdeEkmpFactProcess : MultipleMdeEkmpFactProcess
	{
		public const string Key = "UnsetMultipleMdeEkmpFactProcess";

		public static KernelId[] Run(KernelId[] records, BaseObject currentExpert) => Run(Key, records, currentExpert, null);
	}
}
