// Stands in for the framework's server version handler (RaldaVia.Server.GetServerVersionHandler), a component
// of the server's starter under ("RaldaVia", "GetServerVersionHandler"): answers GetServerVersion with the
// server app's version and, under "System", the server machine's system.
using System.Collections.Generic;
using System.Reflection;
using GEst.Common;
using RaldaVia.Common;

namespace RaldaVia.Server
{
    public partial class GetServerVersionHandler : BaseHandler
    {
        public static readonly ComponentKey Key = new ComponentKey("RaldaVia", nameof(GetServerVersionHandler));

        public override List<ProcessKey> GetProcessKeys()
        {
            return new List<ProcessKey> { new ProcessKey("GetServerVersion", null) };
        }

        public override void Execute(Process process, ProcessOutput processOutput)
        {
            Assembly app = Assembly.GetEntryAssembly() ?? typeof(GetServerVersionHandler).Assembly;
            processOutput[process] = app.GetName().Version.ToString();
            processOutput["System"] = System.Environment.OSVersion.ToString();
        }
    }
}
