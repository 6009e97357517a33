using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using System;
using System.Configuration;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Threading;
using System.Threading.Tasks;
using GEst.Server;
using RaldaVia.Common;

namespace IXRARIX.ServerApp
{
    public partial class AppService
    {
        private ApplicationServer server;

        public AppService(ILogger<AppService> logger)
        {
            this._logger = logger;
        }

        async Task IHostedService.StartAsync(CancellationToken cancellationToken)
        {
            await Task.Run(Start);
        }

        async Task IHostedService.StopAsync(CancellationToken cancellationToken)
        {
            await Task.Run(Stop);
        }

        /// <summary>
        /// Starts the application server with the plug-ins named in appSettings "Plugins" ("Type, Assembly;...")
        /// and publishes it to the clients on the channels of the exe.config.
        /// </summary>
        private void Start()
        {
            try
            {
                RemotingConfiguration.Configure(Assembly.GetExecutingAssembly().Location + ".config", false);
                server = new ApplicationServer((ConfigurationManager.AppSettings["Plugins"] ?? "").Split(';'));
                server.Start();
                RemotingServices.Marshal(server, ApplicationServerInfo.ObjectUri, typeof(IApplicationServer));
                _logger.LogInformation("IES Server: сервер приложений запущен ({0})", ApplicationServerInfo.ObjectUri);
            }
            catch (Exception ex)
            {
                String msg = "Ошибка старта службы. " + ex.ToString();
                _logger.LogCritical("IES Server: " + msg.Substring(0, msg.Length > 32766 ? 32766 : msg.Length));
                try
                {
                    Stop();
                }
                catch (Exception e)
                {
                    msg = "Ошибка остановки после неудачного старта службы. " + e.ToString();
                    _logger.LogCritical("IES Server: " + msg.Substring(0, msg.Length > 32766 ? 32766 : msg.Length));
                }
            }
        }

        private void Stop()
        {
            try
            {
                if (server != null)
                {
                    RemotingServices.Disconnect(server);
                    server.Stop();
                    server = null;
                }
                for (int i = ChannelServices.RegisteredChannels.Length - 1; i >= 0; i--)
                    ChannelServices.UnregisterChannel(ChannelServices.RegisteredChannels[i]);
            }
            catch (Exception ex)
            {
                var msg = ex.ToString();
                _logger.LogCritical("IES Server: " + msg.Substring(0, msg.Length > 32766 ? 32766 : msg.Length));
            }
        }
    }
}
