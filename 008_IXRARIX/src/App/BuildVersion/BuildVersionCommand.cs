/*
 * Extends the plugin's base command set with "GetBDVersion", which answers with the System.Version
 * from DatabaseVersionProvider converted to a result, while any other process name is passed to
 * the base dispatcher.
 */
using System;
using RaldaVia.Common;
using RaldaVia.Tools;
using RaldaVia.Entities;
using System.Collections.Generic;

namespace App.BuildVersion {
    public class BuildVersionCommand : CommandPlugin {
        
        public override System.Collections.Generic.List<CommandDescriptor> GetCommandDescriptors() {
            // The new descriptor is appended after the base ones, so the base commands stay
            // listed.
            System.Collections.Generic.List<CommandDescriptor> functions = CommandDescriptorSource.GetBaseDescriptors(this);
            functions.Add(new CommandDescriptor("GetBDVersion", null));
            return functions;
        }
        
        public override void ExecuteCommand(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput output)
        {
            if (ProcessNameMatcher.Matches(ProcessNameReader.GetName(process), "GetBDVersion"))
            {
                System.Version bdVersion = DatabaseVersionProvider.GetVersion();
                ProcessOutputWriter.WriteResult(output, process, ResultConverter.ToResult(bdVersion)); 
            }
            else
            {
                // Without this fallback, the base commands that GetCommandDescriptors lists would
                // do nothing here.
                CommandDispatcher.ExecuteBase(this, process, output);
            }
        }
    }
}
