using System;
using System.Net.Sockets;
using System.Text;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Configuration;

namespace RaldaVia.Update.Server.Logging {
	/// <summary>
	/// Sends log messages as syslog datagrams (RFC 3164) to Logging:Syslog:ServerHost and ServerPort.
	/// </summary>
	[ProviderAlias("Syslog")]
	public class SyslogLoggerProvider : ILoggerProvider {
		private readonly UdpClient client = new UdpClient();
		private readonly string host;
		private readonly int port;

		public SyslogLoggerProvider(ILoggerProviderConfiguration<SyslogLoggerProvider> configuration) {
			var settings = configuration.Configuration;
			host = settings["ServerHost"] ?? "localhost";
			port = int.Parse(settings["ServerPort"] ?? "514");
		}

		public ILogger CreateLogger(string categoryName) {
			return new SyslogLogger(this, categoryName);
		}

		public void Dispose() {
			client.Close();
		}

		private class SyslogLogger : ILogger {
			private readonly SyslogLoggerProvider provider;
			private readonly string category;

			public SyslogLogger(SyslogLoggerProvider provider, string category) {
				this.provider = provider;
				this.category = category;
			}

			public IDisposable BeginScope<TState>(TState state) {
				return null;
			}

			public bool IsEnabled(LogLevel logLevel) {
				return logLevel != LogLevel.None;
			}

			public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter) {
				// Facility user (1); severities from debug (7) to critical (2).
				int[] severities = { 7, 7, 6, 4, 3, 2 };
				string text = string.Format("<{0}>{1:MMM dd HH:mm:ss} {2} IXRARIX.UpdateServer: {3}: {4}", 8 + severities[(int)logLevel],
					DateTime.Now, Environment.MachineName, category, formatter(state, exception));
				byte[] data = Encoding.UTF8.GetBytes(text);
				provider.client.Send(data, data.Length, provider.host, provider.port);
			}
		}
	}

	public static class SyslogLoggerExtensions {
		public static ILoggingBuilder AddSyslog(this ILoggingBuilder builder) {
			builder.AddConfiguration();
			builder.Services.TryAddEnumerable(ServiceDescriptor.Singleton<ILoggerProvider, SyslogLoggerProvider>());
			return builder;
		}
	}
}
