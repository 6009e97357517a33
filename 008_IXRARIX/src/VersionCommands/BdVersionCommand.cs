/*
 * Adds a GetBDVersion command to the inherited command list and answers it with the database and
 * application versions joined by a colon, passing all other actions on.
 */
using System;
using System.Collections.Generic;
using RaldaVia.Entities;
using RaldaVia.Expressions;
using RaldaVia.SDProcessing;
using RaldaVia.Server;
using RaldaVia.Tools;
using RaldaVia.Common;

namespace VersionCommands
{
    public class BdVersionCommand : CommandProviderBase
    {
        public override List<CommandDescriptor> GetCommands()
        {
            // The new descriptor is appended to the list the helper returns for this provider, so
            // earlier commands stay in it.
            var commands = be29c1f72cf24e7f93ee4ac3f572484b.cjv.ptt(this);
            commands.Add(new CommandDescriptor("GetBDVersion", null));
            return commands;
        }

        public override void HandleBdVersionRequest(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput output)
        {
            if (be29c1f72cf24e7f93ee4ac3f572484b.b30204c590dd4dac9b1bc1daac8fa9bd.evk(be29c1f72cf24e7f93ee4ac3f572484b.a8ccd817a2f945c7885e4d6b2a79c25c.iwr(process), "GetBDVersion"))
            {
                Version databaseVersion = be29c1f72cf24e7f93ee4ac3f572484b.cjw.e2940bfd08d34344a5b54f3cb516777e();
                Version applicationVersion = be29c1f72cf24e7f93ee4ac3f572484b.cjw.ptw();
                // When the database version, or its formatted text, is null, the text "нет
                // подключения" takes its place, giving e.g. "нет подключения:" followed by the
                // application version.
                be29c1f72cf24e7f93ee4ac3f572484b.ama.jgr(output, process, be29c1f72cf24e7f93ee4ac3f572484b.f1c527c8755c484786424a7eaf59b040.fiv("{0}:{1}", (databaseVersion != null ? be29c1f72cf24e7f93ee4ac3f572484b.re.eud(databaseVersion) : null) ?? "нет подключения", applicationVersion));
                return;
            }
            // Any other action goes to the helper with this command, the process and the output.
            be29c1f72cf24e7f93ee4ac3f572484b.cjx.pty(this, process, output);
            return;
        }
    }
}
