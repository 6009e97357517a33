// Stands in for the framework's plain log (RaldaVia.Logging.Logging): a message written to the trace log.
using RaldaVia.Common;
using RaldaVia.Common.Logging;

namespace RaldaVia.Logging
{
    public static partial class Logging
    {
        public static void WriteFine(string message)
        {
            TraceWrapper.WriteLine(message, "Logging", LogLevel.Info);
        }
    }
}
