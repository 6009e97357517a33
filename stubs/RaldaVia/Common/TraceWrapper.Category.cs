// Stands in for the framework's trace (RaldaVia.Common.TraceWrapper): a message under a category, at level Info.
using RaldaVia.Common.Logging;

namespace RaldaVia.Common
{
    public static partial class TraceWrapper
    {
        public static void WriteLine(string message, string category) { WriteLine(message, category, LogLevel.Info); }
    }
}
