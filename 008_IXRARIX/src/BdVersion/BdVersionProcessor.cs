/*
 * Adds a GetBDVersion command to the commands registered for this provider and answers it by
 * writing the formatted current version to the output, while other process names go to the default
 * handler.
 */
using System;
using RaldaVia.Common;
using System.Collections.Generic;
using KernelProcessing;

namespace BdVersion
{
    public class BdVersionProcessor : __nfad554aa925c12e62ec6af98.CommandProviderBase
    {
        public override List<Commands.CommandDescriptor> GetCommands()
        {
            List<Commands.CommandDescriptor> commands = ec.CommandRegistry.GetCommands(this);

            commands.Add(new Commands.CommandDescriptor("GetBDVersion", null));

            return commands;
        }

        public override void Run(Process process, ProcessOutput output)
        {
            // The name match ignores case, so a process named getbdversion also takes this branch.
            if (ec.StringUtils.EqualsIgnoreCase(ec.ProcessNames.GetName(process), "GetBDVersion"))
            {
                Version version = ec.VersionProvider.GetVersion();

                ec.OutputWriter.WriteResult(
                    output, process, ec.VersionFormatter.Format(version));

                return;
            }

            ec.DefaultProcessHandler.Handle(
                this,
                process, output);
        }

    }
}
