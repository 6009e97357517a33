/*
 * Adds a "GetBDVersion" command to the base commands and answers it with the host runtime's
 * version, formatted by the host; every other command goes to base handling.
 */
using System;
using System.Collections.Generic;
using RaldaVia.Common;

namespace BuildVersion
{
    public class BdVersionPlugin : PluginBase
    {
        public override List<CommandDescriptor> GetCommands()
        {
            // Starting from the base list keeps the inherited commands listed beside the new one.
            List<CommandDescriptor> descriptions = Host.Commands.GetBaseCommands(this);
            descriptions.Add(new CommandDescriptor("GetBDVersion", (string)null));
            return descriptions;
        }

        public override void Execute(Process process, ProcessOutput output)
        {
            // Names that don't match fall through, so base commands still run.
            if (Host.Matching.AreEqual(Host.Requests.GetCommandName(process), "GetBDVersion"))
            {
                Version version = Host.Runtime.GetVersion();
                Host.Responses.WriteResult(output, process, Host.Formatter.FormatVersion(version));
            }
            else Host.Plugins.ExecuteBase(this, process, output);
        }
    }
}
