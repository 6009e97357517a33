// Stands in for the framework's GEst.Authentication.ConnectedUser: the principal of a client connected to the
// server; processes sent to it wait in its queue until the client takes them.
using System.Collections.Generic;
using System.Security.Principal;
using RaldaVia.Common;

namespace GEst.Authentication
{
    public partial class ConnectedUser : GenericPrincipal
    {
        private readonly Queue<Process> sentProcesses = new Queue<Process>();

        public ConnectedUser(string login) : base(new GenericIdentity(login), new string[0]) { }

        /// <summary>Sends the process to the user's client.</summary>
        public void SendProcess(Process process)
        {
            lock (sentProcesses)
                sentProcesses.Enqueue(process);
        }

        /// <summary>The processes sent to the client since it last took them.</summary>
        public IList<Process> TakeSentProcesses()
        {
            lock (sentProcesses)
            {
                var list = new List<Process>(sentProcesses);
                sentProcesses.Clear();
                return list;
            }
        }
    }
}
