/*
 * Sends timestamped information messages to the registered ILogger, or to System.Diagnostics.Trace
 * when none is registered. The logger is held in one static field shared by all callers, so
 * registering one, or null, changes where every later message goes.
 */
using System;
using System.Diagnostics;

using Microsoft.Extensions.Logging;


namespace DBUtils
{
  public static class DBTraceWrapper
  {
    private static ILogger _logger = null;

    public static void RegisterLogger(ILogger logger)
    {
      _logger = logger;
    }

    public static void WriteInfo(string traceInfo)
    {
      if (_logger != null)
      {
        // The local time is added as HH:mm:ss.fff before the text.
        _logger.LogInformation(string.Format("{1:HH:mm:ss.fff}: {0}", traceInfo, DateTime.Now));
      }
      else
      {
        WriteLine(traceInfo, null, "information");
      }

    }

    public static void WriteInfo(string traceInfo, string category)
    {
      if (_logger != null)
      {
        _logger.LogInformation(string.Format("{1:HH:mm:ss.fff}: {0}", traceInfo, DateTime.Now), category);
      }
      else
      {
        WriteLine(traceInfo, category, "information");
      }

    }

    /// <summary>
    /// Output looks like "information: 14:03:07.125: text". Trace listeners can throw, so
    /// exceptions are swallowed, and Flush pushes each line out at once.
    /// </summary>
    private static void WriteLine(string traceInfo, string category, string logLevel)
    {
      try
      {
        Trace.WriteLine(string.Format("{2}: {1:HH:mm:ss.fff}: {0}", traceInfo, DateTime.Now, logLevel), category);
        Trace.Flush();
      }
      catch
      {
      }
    }
  }
}
