// Stands in for the framework's Singleton (global namespace): the shared log and the small converters,
// path and string helpers the server app calls.
using System;
using RaldaVia.Common.Logging;

public static partial class Singleton
{
    public static readonly AppLog AppLog = new AppLog();
    public static readonly ConverterHelper Converter = new ConverterHelper();
    public static readonly PathHelper Path = new PathHelper();
    public static readonly StrHelper Str = new StrHelper();

    public partial class ConverterHelper
    {
        /// <summary>
        /// An exception's full text; for other objects (e.g. UnhandledExceptionEventArgs) their text.
        /// </summary>
        public string ExceptionToString(object value)
        {
            var args = value as UnhandledExceptionEventArgs;
            if (args != null)
                return "UnhandledException, IsTerminating=" + args.IsTerminating + ": " + ExceptionToString(args.ExceptionObject);
            return value == null ? "<NULL>" : value.ToString();
        }

        public string StrFormat(string format, params object[] args) { return string.Format(format, args); }
    }

    public partial class PathHelper
    {
        public string GetExecutePath() { return AppDomain.CurrentDomain.BaseDirectory; }

        public string CombinePath(string path1, string path2) { return System.IO.Path.Combine(path1, path2); }
    }

    public partial class StrHelper
    {
        public string StrConcat(params string[] values) { return string.Concat(values); }

        public string Substring(string value, int start, int length) { return value.Substring(start, length); }

        public int len(string value) { return value == null ? 0 : value.Length; }
    }
}
