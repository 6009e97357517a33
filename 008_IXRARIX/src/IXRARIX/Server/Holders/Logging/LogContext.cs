/*
 * Writes timestamped messages through a logger shared by all contexts opened on the same process.
 * The logger and the start time are stored in the process data, so a context created while another
 * is open reuses both. Only the context that found neither value clears them again on Dispose.
 * With no stored logger and no provider, every log call does nothing.
 */
using System;

using RaldaVia.Common;

using Microsoft.Extensions.Logging;

namespace IXRARIX.Server.Holders.Logging
{
    /// <summary>
    /// Контекст логирования
    /// </summary>
    internal class LogContext : IDisposable
    {
        /// <summary>
        /// Keys in the process data under which the shared logger and start time are kept.
        /// </summary>
        private const string LoggerKey = nameof(LoggerKey);
        private const string LogStartDateTimeKey = nameof(LogStartDateTimeKey);

        /// <summary>
        /// Текущее время (для соответствия времени начала логгирования времени отдельных событий)
        /// </summary>
        private string CurrentTime => DateTime.Now.ToString("HH:mm:ss.fff");

        private Process? _originalProcess;
        private ILogger _logger;
        public readonly DateTime LogStartTime;
        
        public LogContext(Process process, ILoggerProvider provider, string category)
        {
            var logger = process.GetDataValue(LoggerKey);
            _logger = logger as ILogger ?? provider?.CreateLogger(category);
            var startDataTime = process.GetDataValue(LogStartDateTimeKey);
            // A nested context reports the start time of the outermost context, not its own
            // creation time.
            LogStartTime = startDataTime is DateTime dt ? dt : DateTime.Now;
            if (logger is null && startDataTime is null)
            {
                _originalProcess = process;
            }
            process.SetDataValue(LoggerKey, _logger);
            process.SetDataValue(LogStartDateTimeKey, LogStartTime);
        }

        public virtual void LogTrace(string message)
        {
            // Each message begins with the wall-clock time to milliseconds, such as 14:03:27.415,
            // followed by the text from FormatLogMessage.
            _logger?.LogTrace(CurrentTime + " " + FormatLogMessage(message));
        }

        public virtual void LogDebug(string message)
        {
            _logger?.LogDebug(CurrentTime + " " + FormatLogMessage(message));
        }

        public virtual void LogInformation(string message)
        {
            _logger?.LogInformation(CurrentTime + " " + FormatLogMessage(message));
        }

        public virtual void LogWarning(string message)
        {
            _logger?.LogWarning(CurrentTime + " " + FormatLogMessage(message));
        }

        public virtual void LogError(string message)
        {
            _logger?.LogError(CurrentTime + " " + FormatLogMessage(message));
        }

        public virtual void LogError(Exception ex, string message)
        {
            _logger?.LogError($"{CurrentTime} {FormatLogMessage(message)}{Environment.NewLine}{ex}");
        }

        protected virtual string FormatLogMessage(string message)
        {
            return message;
        }

        public virtual void Dispose()
        {
            // Only the owning context resets the keys, so a later context on the same process
            // creates a fresh logger and start time.
            _originalProcess?.SetDataValue(LoggerKey, null);
            _originalProcess?.SetDataValue(LogStartDateTimeKey, null);
            (_logger as IDisposable)?.Dispose();
            _logger = null;
        }
    }
}
