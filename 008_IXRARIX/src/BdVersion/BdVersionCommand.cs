/*
 * Adds a GetBDVersion command to the base command list and, when a process names it, writes the
 * formatted version as the result; other commands go to the default handler.
 */
using System;
using RaldaVia.Common;
using System.Collections.Generic;

namespace BdVersion
{
    public class BdVersionCommand : CommandBase
    {
        public override List<CommandDescriptor> GetCommands()
        {
            List<CommandDescriptor> inputs = ServiceHub.CommandCatalog.GetBaseCommands(this);
            inputs.Add(new CommandDescriptor("GetBDVersion", null));
            return inputs;
        }

        public override void Execute(Process proc, ProcessOutput output)
        {
            // The return after writing keeps the default handler from also running.
            if (ServiceHub.ProcessNameMatcher.Matches(ServiceHub.ProcessNames.GetCommandName(proc), "GetBDVersion"))
            {
                Version args = ServiceHub.VersionProvider.GetVersion();
                ServiceHub.OutputWriter.WriteResult(output, proc, ServiceHub.VersionFormatter.Format(args));
                return;
            }

            // Base commands and unmatched names end here.
            ServiceHub.DefaultCommandHandler.Handle(this, proc, output);
        }
    }
}
