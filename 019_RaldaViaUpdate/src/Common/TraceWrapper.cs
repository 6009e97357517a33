using RaldaVia.Update.Common.Logging;

namespace RaldaVia.Update.Common{
    /// <summary>
    /// Outputs trace messages through the registered logger.
    /// </summary>
    public static class TraceWrapper{
        private static RaldaVia.Update.Common.Logging.Logger _logger;

        /// <summary>
        /// Returns the current active trace logger instance for the application.
        /// </summary>
        public static Logger Logger{
            get{
                // Lazy default: without a registered logger, output goes to the .NET Trace class.
                // This check is not synchronized across threads.
                if (_logger == null){
                    //Initialize if it has not been initialized.
                    _logger = new TraceLogger();
                }

                return _logger;
            }
        }

        /// <summary>
        /// Registers an instance of logger to be used for all logging information in the application.
        /// </summary>
        /// <param name="logger">The logger instance to use.</param>
        public static void RegisterLogger(Logger logger){
            // Replaces the logger for all later calls; passing null brings back a new TraceLogger
            // on the next access.
            _logger = logger;
        }

        /// <summary>
        /// Writes infomation to the trace listeners using the given info.
        /// </summary>
        /// <param name="traceInfo">The information to write.</param>
        public static void WriteLine(string traceInfo){
            Logger.WriteLine(traceInfo);
        }

        /// <summary>
        /// Writes infomation to the trace listeners using the given info.
        /// </summary>
        /// <param name="traceInfo">The information to write.</param>
        /// <param name="category">The category to which this trace log belongs.</param>
        /// <param name="logLevel">The log severity level. (<see cref="LogLevel.Warning"/> by default.)</param>
        public static void WriteLine(string traceInfo, string category, LogLevel logLevel = LogLevel.Warning){
            // Calls default to Warning, the lowest level that TraceLogger writes.
            Logger.WriteLine(traceInfo, category, logLevel);
        }

        /// <summary>
        /// Writes to the trace listeners
        /// </summary>
        /// <param name="categoryName">categoryName format</param>
        /// <param name="categoryParams">categoryName params</param>
        /// <param name="message">message format</param>
        /// <param name="messageParams">message params</param>
        /// <param name="value">value to trace</param>
        public static void WriteToTrace(string categoryName, object[] categoryParams, string message, object[] messageParams, object value){
            // With null parameter arrays, the category and message are used as given without
            // formatting.
            Logger.WriteToTrace(categoryName, categoryParams, message, messageParams, value);
        }
    }
}
