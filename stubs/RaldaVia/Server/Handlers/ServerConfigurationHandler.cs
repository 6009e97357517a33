// Stands in for the framework's handler of the client's questions about the server's settings
// (RaldaVia.Server.Handlers.ServerConfigurationHandler): the process ServerConfigurationProcess with the function's
// name as its object. The framework's own functions are not rebuilt; a plug-in overrides it to answer its own.
using System.Collections.Generic;
using GEst.Common;
using RaldaVia.Common;

namespace RaldaVia.Server.Handlers
{
    public partial class ServerConfigurationHandler : BaseHandler
    {
        public static readonly ComponentKey Key = new ComponentKey("RaldaVia", nameof(ServerConfigurationHandler));

        public const string ServerConfigurationProcess = "ServerConfigurationProcess";

        public override List<ProcessKey> GetProcessKeys()
        {
            return new List<ProcessKey> { new ProcessKey(ServerConfigurationProcess, null) };
        }

        public override void Prepare(Process process, ProcessOutput processOutput)
        {
        }
    }
}
