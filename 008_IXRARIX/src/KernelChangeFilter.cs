/*
 * Stops kernel insert, update and delete processes unless their BASE_OBJECT_PROCESSOR value is a
 * BaseObjectProcessor. Other processes go straight to the base handler.
 */
using System;
using FOMS_commons;
using FOMS_dotNetX;
using RaldaVia.Common;
using RaldaVia.Expressions;
using RaldaVia.Server;
using RaldaVia.Tools;

internal class KernelChangeFilter : ProcessHandler
{
	/// <summary>
	/// Проведение процесса.
	/// </summary>
	public override void Process(Process process, ProcessOutput output)
	{
		var name = ProcessManager.Service.GetFullName(process);

		if (ScriptingEngine.StringComparer.Equals(name, "KERNEL_INSERT") ||
			ScriptingEngine.StringComparer.Equals(name, "KERNEL_UPDATE") ||
			ScriptingEngine.StringComparer.Equals(name, "KERNEL_DELETE"))
		{
			// A null or missing value also fails this type check.
			if (!(process.Value("BASE_OBJECT_PROCESSOR") is BaseObjectProcessor))
			{
				// Returning skips base.Process, so the process is never handled further.
				return;
			}
		}

		base.Process(process, output);
	}
}
