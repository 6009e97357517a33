// Stand-in for the framework's process (RaldaVia.Common.Process): who sent it. The client stamps each process it
// sends with its signed-in user's login (RemoteServer.Execute); the server runs it as that user (ApplicationServer.Run).
namespace RaldaVia.Common
{
    public partial class Process
    {
        /// <summary>The login of the user whose client sent the process; null for a process made on the server.</summary>
        public string UserLogin { get; set; }
    }
}
