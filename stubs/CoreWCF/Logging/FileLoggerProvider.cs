// Stands in for CoreWCF's file logger (CoreWCF.Logging.FileLoggerProvider), which no served package holds:
// loggers that append their messages at or above a level to one file, one line each.
using System;
using System.IO;
using Microsoft.Extensions.Logging;

namespace CoreWCF.Logging
{
	public partial class FileLoggerProvider : ILoggerProvider
	{
		private readonly LogLevel minLevel;
		private readonly object fileLock = new object();
		private StreamWriter writer;

		/// <param name="append">false: the file is started anew.</param>
		public FileLoggerProvider(LogLevel minLevel, string filePath, bool append)
		{
			this.minLevel = minLevel;
			FilePath = filePath;
			writer = new StreamWriter(filePath, append) { AutoFlush = true };
		}

		public string FilePath { get; }

		public ILogger CreateLogger(string categoryName)
		{
			return new FileLogger(this);
		}

		public void Dispose()
		{
			lock (fileLock)
			{
				writer?.Dispose();
				writer = null;
			}
		}

		private void Write(string line)
		{
			lock (fileLock)
				writer?.WriteLine(line);
		}

		private sealed class FileLogger : ILogger
		{
			private readonly FileLoggerProvider provider;

			public FileLogger(FileLoggerProvider provider)
			{
				this.provider = provider;
			}

			public IDisposable BeginScope<TState>(TState state)
			{
				return null;
			}

			public bool IsEnabled(LogLevel logLevel)
			{
				return logLevel != LogLevel.None && logLevel >= provider.minLevel;
			}

			public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter)
			{
				if (IsEnabled(logLevel))
					provider.Write(formatter(state, exception) + (exception == null ? "" : Environment.NewLine + exception));
			}
		}
	}
}
