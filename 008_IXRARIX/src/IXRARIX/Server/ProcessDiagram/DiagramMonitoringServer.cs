/*
 * Accepts TCP connections for monitoring server processes and hands each one to its own
 * DiagramMonitoringClient. The constructor picks the port, builds the listener and starts it at
 * once through StartServer. StartServer loads an optional certificate, starts listening and then
 * starts the pooled worker, whose RunAcceptLoop blocks on accepts while the running flag is set.
 * Registered apps are kept in a dictionary that LoadApps rebuilds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using RaldaVia.Common;
using System.IO;
using IXRARIX.Entities;
using RaldaVia.Expressions;
using RaldaVia.Entities;

namespace IXRARIX.Server.ProcessDiagram
{
    public partial class DiagramMonitoringServer : PoolThreadBase
    {
        public DiagramMonitoringServer(string threadName):base(threadName)
        {
            // активируем сетевой слушатель
            // строки ниже - для запуска сервера на компе, к которому не привязан IP c именем узла при подключении
            ip = IPAddress.Parse("0.0.0.0");
            port = 10433;
            apps = new Dictionary<string, ClientInfo>();
            activeClients = new List<ClientInfo>();
            var settings = CompanySettingsHolder.CurrentHolder.GetSettings();
            // The port comes from WS_PORT_NM of the first settings entry, or is 10433 when that is
            // empty; a non-numeric value throws here, outside StartServer's try block.
            server = new TcpListener(ip, string.IsNullOrEmpty(settings.First().Value.WS_PORT_NM) ? port : Convert.ToInt32(settings.First().Value.WS_PORT_NM));
            StartServer();
        }

        public void StartServer()
        {
            try
            {
                String fname = System.Reflection.Assembly.GetExecutingAssembly().Location;
                fname = Path.Combine(Path.GetDirectoryName(fname), "server.pfx");
                if (File.Exists(fname))
                    cert = new X509Certificate2(fname, "<certificate-password>");
                server.Start();
                // The flag is set before StartProcess because RunAcceptLoop leaves its loop as
                // soon as it reads false.
                running = true;
                StartProcess();
                ControlThread.Log("Сервер мониторинга серверных процессов стартован");
            }
            catch (Exception e)
            {
                ControlThread.Log("Не удалось стартовать сервер мониторинга серверных процессов!" + e.Message);
            }
        }

        protected override bool RunAcceptLoop(out TimeSpan timeout)
        {
            while (running)
            {
                // Blocks until a client connects; the new client object gets the server and the
                // connection, and no reference to it is stored here.
                TcpClient client = server.AcceptTcpClient();
                new DiagramMonitoringClient(this, client);//начинается соединение

            }
            timeout = TimeSpan.FromSeconds(10);
            return false;
        }


        public void LoadApps()
        {
            try
            {
                // Replaces any earlier dictionary, so only the single entry below remains; an
                // exception is swallowed and leaves the new dictionary as it stands.
                apps = new Dictionary<string, ClientInfo>();
                apps.Add("67EA2AE9-2755-47E7-B16E-436D208B97E4", new ClientInfo("67EA2AE9-2755-47E7-B16E-436D208B97E4") { Name = "IES.Monitor" });

            }
            catch { }
        }
    }

}
