// Stands in for the framework's trace (RaldaVia.Common.TraceWrapper): writes to Singleton.AppLog.
using RaldaVia.Common.Logging;

namespace RaldaVia.Common
{
    public static partial class TraceWrapper
    {
        public static void WriteLine(string message) { WriteLine(message, "Trace", LogLevel.Debug); }

        public static void WriteLine(string message, string category, LogLevel level)
        {
            Singleton.AppLog.LogMsg(message, category, level);
        }
    }
}
