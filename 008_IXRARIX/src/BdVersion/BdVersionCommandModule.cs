/*
 * Answers the GetBDVersion command by writing the database version as text to the output, and
 * passes every other command to the default dispatcher.
 */
using System;
using System.Collections.Generic;

using n3 = RaldaVia.Common;

namespace BdVersion
{
	public class BdVersionCommandModule : Modules.CommandModuleBase
	{
		public override List<Commands.CommandDescriptor> GetCommandDescriptors()
		{
			List<Commands.CommandDescriptor> descriptors = Engine.CommandRegistry.GetBaseDescriptors(this);
			descriptors.Add(new Commands.CommandDescriptor("GetBDVersion", null));
			return descriptors;
		}

		public override void ExecuteCommand(n3.Process process, n3.ProcessOutput output)
		{
			// Only the command name decides the branch; GetBDVersion reads nothing else from the
			// process.
			if (Engine.Text.AreEqual(Engine.Processes.GetCommandName(process), "GetBDVersion"))
			{
				Version version = Engine.Database.GetVersion();
				Engine.Output.WriteResult(output, process, Engine.Serialization.ToText(version));
			}
			else
			{
				Engine.CommandDispatcher.ExecuteDefault(this, process, output);
			}
		}
	}
}
