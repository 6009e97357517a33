/*
 * Hosts the update server either as a Windows service or as a console process through the generic
 * host, reading settings from environment variables and an optional appsettings.json. In service
 * mode a custom lifetime owns one AppService and runs its start and stop synchronously inside the
 * service callbacks; otherwise AppService is registered as an ordinary hosted service. AppService
 * configures .NET Remoting from the assembly's .config file, starts an HTTP service when
 * Configuration.HttpHostUrl is set, and on stop undoes both.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Console;
using Microsoft.Extensions.Logging.EventLog;
using System;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Threading.Tasks;
using RaldaVia.Update.Common;
using RaldaVia.Update.Server;
using RaldaVia.Update.Server.Logging;


namespace IXRARIX.UpdateServer
{
    class UpdateServerConsoleApplication
    {
        public async static Task Main(System.String[] args) =>
             await new HostBuilder()
                .UseWindowsService()
                .ConfigureAppConfiguration((hostingContext, config) =>
                {
                    config.AddEnvironmentVariables();
                    // Added after environment variables, so a key present in both sources takes
                    // its value from the JSON file.
                    config.AddJsonFile("appsettings.json", optional: true);
                })
                .ConfigureServices((hostContext, services) =>
                {
                    services.AddOptions();
                    // Only one branch registers AppService, so it is started once per process in
                    // either mode.
                    if (Microsoft.Extensions.Hosting.WindowsServices.WindowsServiceHelpers.IsWindowsService())
                        services.AddSingleton<IHostLifetime, IXRARIXServiceLifetime>();
                    else
                        services.AddSingleton<IHostedService, AppService>();
                })
                .ConfigureLogging((hostingContext, logging) =>
                {
                    var logSection = hostingContext.Configuration.GetSection("Logging");
                    logging.AddConfiguration(logSection);
                    logging.AddConsole();
                    logging.AddEventLog();
                    // The Syslog provider is added only when a Logging:Syslog section exists in
                    // configuration.
                    if (logSection.GetSection("Syslog").Exists())
                        logging.AddSyslog();
                })
                .RunAsync();
    }


    class AppService : IHostedService
    {
        private readonly ILogger _logger;
        private HttpService http = new HttpService();

        public AppService(ILogger<AppService> logger)
        {
            this._logger = logger;
            // Passes the host logger, wrapped in ServerLogger, to TraceWrapper.RegisterLogger.
            TraceWrapper.RegisterLogger(new RaldaVia.Update.Server.Logging.ServerLogger(logger));
        }

        async Task IHostedService.StartAsync(System.Threading.CancellationToken cancellationToken)
        {
            // Start blocks, so it runs on the thread pool; because Start catches its own
            // exceptions, a failed start is logged rather than failing host startup.
            await Task.Run(Start);
        }

        /// <summary>
        /// Выполняет запуск сервера
        /// </summary>
        private void Start()
        {
            try
            {
                // The path is the assembly location plus ".config", for example Server.exe becomes
                // Server.exe.config; false is passed as the ensureSecurity argument.
                RemotingConfiguration.Configure(Assembly.GetExecutingAssembly().Location + ".config", false);
                if (Configuration.HttpHostUrl != null)
                    http.StartService(new Uri(Configuration.HttpHostUrl));
            }
            catch (Exception ex)
            {
                String msg = "Ошибка старта службы. " + ex.ToString();
                // Caps the message at 32766 characters before the prefix is added, so a
                // 40000-character message keeps its first 32766.
                _logger.LogCritical("IXRARIX.Update.Server: " + msg.Substring(0, msg.Length > 32766 ? 32766 : msg.Length));
                try
                {
                    // Undoes a partial start, such as channels registered before the HTTP service
                    // threw.
                    Stop();
                }
                catch (Exception e)
                {
                    msg = "Ошибка остановки после неудачного старта службы. " + e.ToString();
                    _logger.LogCritical("IXRARIX.Update.Server: " + msg.Substring(0, msg.Length > 32766 ? 32766 : msg.Length));
                }
            }
        }

        async Task IHostedService.StopAsync(System.Threading.CancellationToken cancellationToken)
        {
            await Task.Run(Stop);
        }

        private void Stop()
        {
            try
            {
                // Iterates from the end because RegisteredChannels is read again after each
                // removal; with three channels it unregisters indices 2, 1, 0.
                for (int i = ChannelServices.RegisteredChannels.Length - 1; i >= 0; i--)
                    ChannelServices.UnregisterChannel(ChannelServices.RegisteredChannels[i]);
                // Uses the same condition as Start, so StopService is called only when
                // StartService could have been.
                if (Configuration.HttpHostUrl != null)
                    http.StopService();
            }
            catch (Exception ex)
            {
                var msg = ex.ToString();
                _logger.LogCritical("IXRARIX.Update.Server: " + msg.Substring(0, msg.Length > 32766 ? 32766 : msg.Length));
            }
        }
    }

    /// <inheritdoc/>
    class IXRARIXServiceLifetime : Microsoft.Extensions.Hosting.WindowsServices.WindowsServiceLifetime
    {
        private readonly AppService _service;

        /// <inheritdoc cref="Microsoft.Extensions.Hosting.WindowsServices.WindowsServiceLifetime.WindowsServiceLifetime(IHostEnvironment, IHostApplicationLifetime, ILoggerFactory, Microsoft.Extensions.Options.IOptions{HostOptions})"/>
        public IXRARIXServiceLifetime(
          ILogger<AppService> logger,
          IHostEnvironment environment,
          IHostApplicationLifetime applicationLifetime,
          ILoggerFactory loggerFactory,
          Microsoft.Extensions.Options.IOptions<HostOptions> optionsAccessor
      ) : base(environment, applicationLifetime, loggerFactory, optionsAccessor)
        {
            // The AppService is created here rather than taken from DI, which is why the logger
            // for AppService is injected into the lifetime.
            _service = new AppService(logger);
        }

        /// <inheritdoc/>
        protected override void OnStart(string[] args)
        {
            ((IHostedService)_service).StartAsync(System.Threading.CancellationToken.None).GetAwaiter().GetResult();
            // The server is started and waited on before the base lifetime reports the service as
            // started.
            base.OnStart(args);
        }

        /// <inheritdoc/>
        protected override void OnStop()
        {
            ((IHostedService)_service).StopAsync(System.Threading.CancellationToken.None).GetAwaiter().GetResult();
            // The server is stopped before the base lifetime handles the stop request.
            base.OnStop();
        }
    }
}
