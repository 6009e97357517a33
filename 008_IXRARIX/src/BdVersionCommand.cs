/*
 * Adds a "GetBDVersion" command to the commands inherited from the base module and answers it with
 * the protocol data revision, encoded as a number. Any other process name goes on to the base
 * handler.
 */
using System;
using System.Collections.Generic;
using FOMS_commons.Entities;
using FOMS_dotNetX;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Expressions;
using RaldaVia.Server;
using RaldaVia.Tools;

public partial class BdVersionCommand : CommandModuleBase
{
	/// <summary>
	/// Группа методов сервиса.
	/// </summary>
	public override List<MethodDesc> GetCommands()
	{
		List<MethodDesc> s = base.GetCommands();
		s.Add(new MethodDesc("GetBDVersion", null));
		return s;
	}

	#region GetBDVersion

	/// <summary>
	/// Сервис <b>Получение версии базы данных</b>
	/// </summary>
	public override void Process(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput output)
	{
		if (ScriptingEngine.StringComparer.Equals(ProcessManager.Service.GetFullName(process),
			"GetBDVersion"))
		{
			System.Version version = GetProtocolDataRevision();
			// The version is packed into a single number before it is sent as the response.
			NoteNumberResponse(output, process, NmspUtils.EncodeVersion(version));
			return;
		}

		// Falling through here lets the base module still serve its own commands.
		base.Process(process, output);
	}

	#endregion
}
