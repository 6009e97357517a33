/*
 * Runs a TCP listener for monitoring connections and hands each accepted connection to a new
 * DiagramMonitoringClient built with this server. A constructor prepares the listener. StartServer
 * loads an optional server.pfx certificate, starts listening and registers the thread with
 * ThreadsMonitor. Loop then accepts clients while running is true, and StopServer undoes these
 * steps.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.IO;
using System.Threading;
using RaldaVia.Common;
using IXRARIX.Entities;
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;
using RaldaVia.WebApi;
using RaldaVia.Server;
using GEst.Threading;
using RaldaVia.Logging;

namespace IXRARIX.Server.ProcessDiagram
{
    public partial class DiagramMonitoringServer : SafeLoopThread
    {
        public DiagramMonitoringServer(string threadName): base(threadName)
        {
            ip = IPAddress.Parse("0.0.0.0");
            port = 10433;
            apps = new Dictionary<string, ClientInfo>();
            activeClients = new List<ClientInfo>();
            // The port is the company parameter MONITORING_PORT; without that parameter this throws.
            var ss = CompanySettingsHolder.CurrentHolder.TryGetParamValue("MONITORING_PORT");
            // An empty MONITORING_PORT falls back to the default port; a non-numeric
            // value makes int.Parse throw here, before the listener exists.
            server = new TcpListener(ip, ss.IsNullOrEmpty()?port:int.Parse(ss));
            // Each construction overwrites currentMonitor, so it refers to the most recently
            // created server.
            currentMonitor = this;
        }
        public DiagramMonitoringServer(string threadName, IPrincipal principal) : base(threadName, principal)
        {
            ip = IPAddress.Parse("0.0.0.0");
            port = 10433;
            apps = new Dictionary<string, ClientInfo>();
            activeClients = new List<ClientInfo>();
            var ss = CompanySettingsHolder.CurrentHolder.TryGetParamValue("MONITORING_PORT");
            server = new TcpListener(ip, ss.IsNullOrEmpty()?port:int.Parse(ss));
            currentMonitor = this;
        }
        public void StartServer()
        {
            try
            {
                string path = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                path = Path.Combine($"{path}", $"server.pfx");
                // Without server.pfx beside the assembly, cert is not set and the listener still
                // starts.
                if (System.IO.File.Exists(path))
                {
                    cert = new X509Certificate2(path, "PFX_PASSWORD_PLACEHOLDER");
                }
                // If Start fails, for example because the port is in use, running is not set, the
                // thread is not registered and the exception is only logged.
                server.Start();
                running = true;
                ThreadsMonitor.Instance.RegisterThread(this);
                Logging.WriteFine("Сервер мониторинга серверных процессов стартован");
            }
            catch (Exception e)
            {
                Logging.WriteFine($"Не удалось стартовать сервер мониторинга серверных процессов!{IXRARIXHandler.MessageWithInner(e)}");
            }

        }
        public void StopServer()
        {
            // Stopping the listener makes a pending AcceptTcpClient in Loop end with an exception;
            // clearing running alone would not wake the blocked accept.
            server.Stop();
            running = false;
            ThreadsMonitor.Instance.Unregister(this);
        }
        protected override bool Loop(out TimeSpan timeout)
        {    
            // StartServer must run first, because AcceptTcpClient throws on a listener that has
            // not been started.
            while (running)
            {
                TcpClient client = server.AcceptTcpClient(); // приостановка потока до установки соединения с клиентом.
                var c = new DiagramMonitoringClient(this, client);
            }
            // Reached only once running is false.
            timeout = TimeSpan.FromSeconds(10);
            return false;
        }
        public void LoadApps()
        {
            try
            {
                // Replaces any earlier entries with the single fixed IXRARIX.Monitor entry.
                apps = new Dictionary<string, ClientInfo>();
                apps.Add("67EA2AE9-2755-47E7-B16E-436D208B97E4", new ClientInfo("67EA2AE9-2755-47E7-B16E-436D208B97E4") { name = "IXRARIX.Monitor" });
            }
            catch
            {
            }
        }
    }
}
