// Stands in for the framework's log levels (RaldaVia.Common.Logging.LogLevel).
namespace RaldaVia.Common.Logging
{
    public enum LogLevel
    {
        All = 0,
        Debug = 1,
        Info = 2,
        Information = 2,
        Normal = 2,
        Warning = 3,
        High = 4,
        Error = 4,
        ALERT = 5,
        Fatal = 6
    }
}
