using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Hosting;

namespace RaldaVia.Update.Server {
	public static class HostBuilderExtensions {
		/// <summary>
		/// Builds the host and runs it until it is stopped (Ctrl+C in a console, the service manager).
		/// </summary>
		public static Task RunAsync(this IHostBuilder builder, CancellationToken token = default(CancellationToken)) {
			return builder.Build().RunAsync(token);
		}
	}
}
