#define TRACE
using System;
using System.Text;

namespace RaldaVia.Update.Common.Logging{
	/// <summary>
	/// Uses the .NET Trace class as a way to log messages.
	/// </summary>
	public class TraceLogger : Logger{
		#region Overriden members (public)

		/// <summary>
		/// <see cref="Logger.WriteLine(string)"/>
		/// </summary>
		public override void WriteLine(string traceInfo){
			try{
				// Each line is stamped with local time, e.g. "14:03:07.125: text", and flushed
				// immediately so that nothing is lost if the process ends.
				System.Diagnostics.Trace.WriteLine(string.Format("{1:HH:mm:ss.fff}: {0}", traceInfo, DateTime.Now));
				System.Diagnostics.Trace.Flush();
			}
			catch{
				// Intentionally left blank.
			}
		}

		/// <summary>
		/// <see cref="Logger.WriteLine(string, string, LogLevel)"/>
		/// </summary>
		public override void WriteLine(string traceInfo, string category, LogLevel logLevel = LogLevel.Warning){
			try{
				// Levels below Warning are dropped silently.
				if (logLevel >= LogLevel.Warning){
					System.Diagnostics.Trace.WriteLine(string.Format("{1:HH:mm:ss.fff}: {0}", traceInfo, DateTime.Now),
						category);
					System.Diagnostics.Trace.Flush();
				}
			}
			catch{
				// Intentionally left blank.
			}
		}

		/// <summary>
		/// <see cref="Logger.WriteToTrace(string, object[], string, object[], object)"/>
		/// </summary>
		public override void WriteToTrace(string categoryName, object[] categoryParams, string message,
			object[] messageParams, object value){
			// Format errors here are not caught, unlike in WriteLine, so a bad format string
			// throws to the caller.
			if (categoryParams != null)
				categoryName = string.Format(categoryName, categoryParams);

			StringBuilder trace = null;
			if (messageParams != null){
				trace = new StringBuilder();
				trace.AppendFormat(message, messageParams);
			}
			else{
				trace = new StringBuilder(message);
			}

			if (value != null){
				// The value goes on its own line after the message, using its ToString output.
				trace.AppendLine().Append(value).AppendLine();
			}

			WriteLine(trace.ToString(), categoryName, LogLevel.Warning);
		}

		#endregion
	}
}
