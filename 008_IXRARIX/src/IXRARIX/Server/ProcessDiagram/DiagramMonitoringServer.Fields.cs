using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;

namespace IXRARIX.Server.ProcessDiagram
{
    /// <summary>
    /// Поля сервера мониторинга (the other half of the partial DiagramMonitoringServer.2.cs).
    /// </summary>
    public partial class DiagramMonitoringServer
    {
        static DiagramMonitoringServer currentMonitor;
        IPAddress ip;
        int port;
        TcpListener server;
        X509Certificate2 cert;
        volatile bool running;
        Dictionary<string, ClientInfo> apps;
        List<ClientInfo> activeClients;
    }

    /// <summary>
    /// Приложение мониторинга: его идентификатор и имя.
    /// </summary>
    public class ClientInfo
    {
        public readonly string id;
        public string name;

        public ClientInfo(string id)
        {
            this.id = id;
        }
    }
}
