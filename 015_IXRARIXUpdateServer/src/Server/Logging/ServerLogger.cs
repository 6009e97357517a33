using System;
using System.Text;
using Microsoft.Extensions.Logging;
using Logger = RaldaVia.Update.Common.Logging.Logger;
using LogLevel = RaldaVia.Update.Common.Logging.LogLevel;

namespace RaldaVia.Update.Server.Logging {
	/// <summary>
	/// Passes the trace output of the update library to the host's logger.
	/// </summary>
	public class ServerLogger : Logger {
		private readonly ILogger logger;

		public ServerLogger(ILogger logger) {
			this.logger = logger;
		}

		public override void WriteLine(string traceInfo) {
			logger.LogInformation(traceInfo);
		}

		public override void WriteLine(string traceInfo, string category, LogLevel level = LogLevel.Warning) {
			logger.Log((Microsoft.Extensions.Logging.LogLevel)level, "{Category}: {Message}", category, traceInfo);
		}

		public override void WriteToTrace(string categoryName, object[] categoryParams, string message, object[] messageParams, object value) {
			StringBuilder trace = new StringBuilder(messageParams != null ? string.Format(message, messageParams) : message);
			if (value != null) {
				trace.AppendLine().Append(value);
			}
			WriteLine(trace.ToString(), categoryParams != null ? string.Format(categoryName, categoryParams) : categoryName);
		}
	}
}
