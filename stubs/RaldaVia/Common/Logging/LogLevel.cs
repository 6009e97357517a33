// Stands in for the framework's log levels (RaldaVia.Common.Logging.LogLevel).
namespace RaldaVia.Common.Logging
{
    public enum LogLevel
    {
        All = 0,
        Debug = 10,
        Info = 20,
        Information = 21,
        Normal = 22,
        Warning = 30,
        High = 35,
        Error = 40,
        ALERT = 45,
        Fatal = 50
    }
}
