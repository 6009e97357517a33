namespace RaldaVia.Update.Common.Logging{
    /// <summary>
    /// Base class for all classes that provide trace logging capabilities.
    /// </summary>
    public abstract class Logger{
		#region public abstract methods

		/// <summary>
		/// Writes trace information to the log without any message category.
		/// </summary>
		/// <param name="traceInfo">Trace information to write to the log.</param>
		public abstract void WriteLine(string traceInfo);

		/// <summary>
		/// Writes trace information to the log with the specified message category.
		/// </summary>
		/// <param name="traceInfo">Trace information to write to the log.</param>
		/// <param name="category">The message category.</param>
		/// <param name="level">The log level.</param>
		public abstract void WriteLine(string traceInfo, string category, LogLevel level = LogLevel.Warning);

		/// <summary>
		/// Writes trace information to listeners.
		/// </summary>
		/// <param name="categoryName">the category name as a re category format</param>
		/// <param name="categoryParams">parameters of the category name to format</param>
		/// <param name="message">the message as a re message format</param>
		/// <param name="messageParams">parameters of the messages to format</param>
		/// <param name="value">any serializable object to dump into the logs</param>
		public abstract void WriteToTrace(string categoryName, object[] categoryParams, string message, object[] messageParams, object value);

		#endregion
	}
}
