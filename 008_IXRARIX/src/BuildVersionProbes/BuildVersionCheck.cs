using System;
using RaldaVia.Common;

namespace BuildVersionProbes
{
    /// <summary>
    /// Handles the "GetBDVersion" request and passes every other request to the shared fallback
    /// handler.
    /// </summary>
    public class BuildVersionCheck : __nac48cc021fb0a62d0b9e63df.ToolCheckBase
    {
        public override System.Collections.Generic.List<__na28111a40f7f5b6363b86a16.ActionDescriptor> RegisterCommands()
        {
            System.Collections.Generic.List<__na28111a40f7f5b6363b86a16.ActionDescriptor> actions = c61c23d1941649b493f836d9df785f8e.CommandRegistry.psq(this);
            // The name here must match the one tested in ExecuteCommand, or the action is listed
            // but never answered.
            actions.Add(new __na28111a40f7f5b6363b86a16.ActionDescriptor("GetBDVersion", null));
            return actions;
        }

        public override void ExecuteCommand(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput outputMessage)
        {
            if (c61c23d1941649b493f836d9df785f8e.CommandMatcher.f2ba4c9845584a3cbed22822ea76c747(c61c23d1941649b493f836d9df785f8e.ProcessNames.iwy(process), "GetBDVersion"))
            {
                System.Version version = c61c23d1941649b493f836d9df785f8e.VersionProvider.add2e6154ada4a739a29e8bc9b7f9a2b();
                c61c23d1941649b493f836d9df785f8e.OutputWriter.c299a6bbb3d24e7b87fd444ea0d46450(outputMessage, process, c61c23d1941649b493f836d9df785f8e.VersionFormatter.eun(version));
                // Returning here keeps a handled request from also reaching the fallback handler.
                return;
            }
            // Any request other than "GetBDVersion" reaches this call, so the base handling still
            // applies to them.
            c61c23d1941649b493f836d9df785f8e.FallbackHandler.pst(this, process, outputMessage);
        }

    }
}
