// Stand-in for the framework's connection to the server app (RaldaVia.Client.RemoteServer): the
// server's object registered as a well-known client type in the exe.config's system.runtime.remoting; each process
// sent carries the signed-in user's login (GEst.Authentication.SignIn).
using System;
using System.Runtime.Remoting;
using RaldaVia.Common;

namespace RaldaVia.Client
{
    public static partial class RemoteServer
    {
        /// <summary>Sends the process to the server app and answers its output.</summary>
        public static ProcessOutput Execute(Process process)
        {
            process.UserLogin = GEst.Authentication.SignIn.User?.Login.Value;
            return Server.Run(process);
        }

        static IApplicationServer Server
        {
            get
            {
                foreach (WellKnownClientTypeEntry entry in RemotingConfiguration.GetRegisteredWellKnownClientTypes())
                    if (entry.ObjectType == typeof(IApplicationServer))
                        return (IApplicationServer)Activator.GetObject(typeof(IApplicationServer), entry.ObjectUrl);
                throw new InvalidOperationException("The exe.config names no server (system.runtime.remoting/application/client/wellknown)");
            }
        }
    }
}
