/*
 * Hooks an AppService into the Windows service start and stop events, running it synchronously
 * before the base lifetime handles each event.
 */
using System.Threading;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Hosting.WindowsServices;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace IXRARIX.ServerApp
{
    public class IESServiceLifetime : WindowsServiceLifetime
    {
        private readonly IHostedService _service;

        public IESServiceLifetime(ILogger<AppService> logger, IHostEnvironment environment, IHostApplicationLifetime applicationLifetime, ILoggerFactory loggerFactory, IOptions<HostOptions> optionsAccessor)
            : base(environment, applicationLifetime, loggerFactory, optionsAccessor)
        {
            // The service is built here from only the logger rather than taken from the container.
            _service = new AppService(logger);
        }

        protected override void OnStart(string[] args)
        {
            // Blocks the start callback until StartAsync finishes, and CancellationToken.None
            // means the start cannot be cancelled.
            _service.StartAsync(CancellationToken.None).GetAwaiter().GetResult();
            base.OnStart(args);
        }

        protected override void OnStop()
        {
            // Stops the service before the base lifetime handles the stop request.
            _service.StopAsync(CancellationToken.None).GetAwaiter().GetResult();
            base.OnStop();
        }
    }
}
