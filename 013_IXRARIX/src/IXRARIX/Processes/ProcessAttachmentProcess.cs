using IXRARIX.Entities;
using RaldaVia.Common;

namespace IXRARIX.Processes
{
	/// <summary>
	/// The processing of a loaded attachment file on the server (ProcessAttachmentProcessHandler): its records as the
	/// answer's JSON.
	/// </summary>
	public static class ProcessAttachmentProcess
	{
		public const string JsonName = "ProcessAttachmentProcessJson";

		public static object RunJson(PROCESS_IMPORT_OBJECT pio)
		{
			var process = new Process(JsonName, pio);
			return process.Run()[process];
		}
	}
}
