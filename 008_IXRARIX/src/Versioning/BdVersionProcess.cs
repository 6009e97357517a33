/*
 * Answers the GetBDVersion command with a "current:max" version string, writing a fallback text in
 * place of the current version when none is returned. Other commands go to the base class.
 */
namespace Versioning;

using System;
using System.Collections.Generic;

public class BdVersionProcess : ProcessBaseCommand
{
	public override List<ActionDescriptor> GetEntries()
	{
		var namesList = base.GetEntries();
		namesList.Add(new("GetBDVersion", null));

		return namesList;
	}
	
	public override void ExecuteProcess(RaldaVia.Common.Process p, RaldaVia.Common.ProcessOutput params_)
	{
		var procText = p.GetName();
		if (procText == "GetBDVersion")
		{
			Version? current = GetVersionVmSmart5();
			Version max = GetMaxVersionVmSmart5();

			params_.SetOutput(p, $"{current?.ToString() ?? "нет подключения"}:{max}");
		}
		else base.ExecuteProcess(p, params_);
	}
}
