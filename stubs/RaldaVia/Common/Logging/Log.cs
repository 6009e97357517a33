// Stands in for the framework's log facade (RaldaVia.Common.Logging.Log): a message written to the trace log under its module's name.
namespace RaldaVia.Common.Logging
{
    public static partial class Log
    {
        public static void Debug(string message, string category, LogLevel level)
        {
            TraceWrapper.WriteLine(message, category, level);
        }
    }
}
