using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using System;
using System.Globalization;
using System.Threading.Tasks;

namespace IXRARIX.ServerApp
{
    class ServerConsoleApplication
    {
        public async static Task Main(System.String[] args)
        {
            // The program reads and writes dates and numbers in the ru-RU culture of the machines it was written for.
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = new CultureInfo("ru-RU");
            AppDomain.CurrentDomain.UnhandledException += AppService.CurrentDomain_UnhandledException;
            await new HostBuilder()
                .UseWindowsService()
                .ConfigureAppConfiguration((hostingContext, config) =>
                {
                    config.AddEnvironmentVariables();
                    config.AddJsonFile("appsettings.json", optional: true);
                })
                .ConfigureServices((hostContext, services) =>
                {
                    services.AddOptions();
                    // As a service the lifetime runs AppService from OnStart/OnStop; in a console it is a hosted service.
                    if (Microsoft.Extensions.Hosting.WindowsServices.WindowsServiceHelpers.IsWindowsService())
                        services.AddSingleton<IHostLifetime, IESServiceLifetime>();
                    else
                        services.AddSingleton<IHostedService, AppService>();
                })
                .ConfigureLogging((hostingContext, logging) =>
                {
                    logging.AddConfiguration(hostingContext.Configuration.GetSection("Logging"));
                    logging.AddConsole();
                })
                .Build()
                .RunAsync();
        }
    }
}
