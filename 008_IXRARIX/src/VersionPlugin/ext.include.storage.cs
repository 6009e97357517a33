/*
 * Registers a "GetBDVersion" command and answers it with the database version serialized to JSON,
 * leaving all other processes to the base class.
 */
using System.Collections.Generic;
using RaldaVia.Common;

namespace VersionPlugin
{
    public class BdVersionCommand : CommandPluginBase
    {

        public override List<CommandDescriptor> BuildCommandList()
        {
            var list = base.BuildCommandList();
            // Appended to the base list so inherited commands stay registered.
            list.Add(new CommandDescriptor("GetBDVersion", null));

            return list;
        }

        public override void HandleProcess(Process common, ProcessOutput output)
        {
            if (Core.ProcessNames.IsNamedProcess(Core.ProcessInfo.GetProcessName(common), "GetBDVersion"))
            {
                var version = Core.DatabaseInfo.GetVersion();
                Core.OutputHelpers.OutputIsString(output, common, Core.JsonHelper.Serialize(version));
                // Returns early so the base handler does not also process this command.
                return;
            }

            base.HandleProcess(common, output);
        }

    }
}
