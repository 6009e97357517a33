// Stands in for the framework's diagnostics log (RaldaVia.Diagnostics.Log): warnings written to Singleton.AppLog.
using System;
using RaldaVia.Common.Logging;

namespace RaldaVia.Diagnostics
{
    public static partial class Log
    {
        public static void LogWarning(Exception exception)
        {
            Singleton.AppLog.LogMsg(Singleton.Converter.ExceptionToString(exception), "Warning", LogLevel.Warning);
        }
    }
}
