/*
 * Adds a GetBDVersion command to the base plugin's commands; for that request it sends
 * DatabaseManager's version string through ReturnXml, and hands every other request to the base
 * handler.
 */
using System;
using System.Collections.Generic;

using RaldaVia.Common;
using IES.Domain;
using Pc;

namespace VersionCommands
{
    public class BuildVersionPlugin : PluginBase
    {
        public override List<CommandDescriptor> GetCommands()
        {
            // Starts from the base list so that inherited commands stay advertised.
            List<CommandDescriptor> l = base.GetCommands();
            l.Add(new CommandDescriptor("GetBDVersion", null));
            return l;
        }

        public override void ExecuteCommand(Process process, ProcessOutput processOutput)
        {
            if (process.RequestType.Equals("GetBDVersion"))
            {
                var version = DatabaseManager.GetVersion();
                InsideLinkManagement.ReturnXml(processOutput, process, version.ToString());
                return;
            }
            // Any other request type falls through to the base plugin unchanged.
            base.ExecuteCommand(process, processOutput);
        }
    }
}
