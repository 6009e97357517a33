using System.Data;
using RaldaVia.Common;

namespace IXRARIX.Entities.Processes
{
	/// <summary>
	/// Builds the answer file of an invoice's MEK act (SCHET_ACT) for its load history (that of the import
	/// object given, else the invoice's); the server answers with the load's QueueResult.
	/// </summary>
	public static class GenerateAnswerFromActProcess
	{
		public const string Name = "GenerateAnswerFromActProcess";

		public static Process Create(SCHET_ACT act, PROCESS_IMPORT_OBJECT importObject = null, IsolationLevel? isolationLevel = null)
		{
			var process = new Process(Name, act);
			if (importObject != null)
				process.SetParameterValue("GenerateAnswerImportObjectParameter", importObject);
			if (isolationLevel.HasValue)
				process.SetParameterValue("GenerateAnswerIsolationLevelParameter", isolationLevel.Value);
			return process;
		}

		public static QueueResult Run(SCHET_ACT act, PROCESS_IMPORT_OBJECT importObject = null, IsolationLevel? isolationLevel = null)
		{
			var process = Create(act, importObject, isolationLevel);
			return process.Run()[process] as QueueResult;
		}
	}
}
