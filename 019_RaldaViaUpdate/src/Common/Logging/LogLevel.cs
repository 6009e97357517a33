namespace RaldaVia.Update.Common.Logging{
    /// <summary>
    /// Severity of a trace message, from the least to the most severe.
    /// </summary>
    public enum LogLevel{
        Trace,
        Debug,
        Information,
        Warning,
        Error,
        Critical
    }
}
