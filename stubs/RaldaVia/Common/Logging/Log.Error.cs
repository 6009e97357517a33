// Stands in for the framework's log facade (RaldaVia.Common.Logging.Log): an error written to the trace log.
namespace RaldaVia.Common.Logging
{
    public static partial class Log
    {
        public static void Error(string message)
        {
            TraceWrapper.WriteLine(message, "Error", LogLevel.Error);
        }
    }
}
