// Stands in for the monitoring connection's protocol, which no file holds: a connecting monitor
// is accepted and closed, so the server's accept loop runs on.
using System.Net.Sockets;

namespace IXRARIX.Server.ProcessDiagram
{
    public class DiagramMonitoringClient
    {
        public DiagramMonitoringClient(DiagramMonitoringServer server, TcpClient client)
        {
            client.Close();
        }
    }
}
