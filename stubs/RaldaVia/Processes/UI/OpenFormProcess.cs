// Stand-in for the framework's client process RaldaVia.Processes.UI.OpenFormProcess: opening an
// object's form, made as the client's COMMAND_OPEN_FORM process carrying the object, the flag and the command context.
using RaldaVia.Common;

namespace RaldaVia.Processes.UI
{
	public static partial class OpenFormProcess
	{
		public const string Name = "COMMAND_OPEN_FORM";
		public const string pReadOnly = "ReadOnly";
		public const string pContext = "Context";

		public static Process Create(object obj, bool readOnly = false, string context = null)
		{
			var process = new Process(Name, obj);
			process.SetParameterValue(pReadOnly, readOnly);
			process.SetParameterValue(pContext, context);
			return process;
		}
	}
}
