// Stands in for the framework's application log (Singleton.AppLog): lines "time [level] category: text"
// written to the console and, when File is set, appended to that file.
using System;
using System.IO;

namespace RaldaVia.Common.Logging
{
    public partial class AppLog
    {
        private readonly object sync = new object();

        /// <summary>
        /// Log file (null: console only).
        /// </summary>
        public string File { get; set; }

        public LogLevel MinLevel { get; set; } = LogLevel.Debug;

        public void LogMsg(string message, string category, LogLevel level)
        {
            if (level < MinLevel)
                return;
            string line = string.Format("{0:yyyy-MM-dd HH:mm:ss} [{1}] {2}: {3}", DateTime.Now, level, category, message);
            lock (sync)
            {
                Console.WriteLine(line);
                if (File != null)
                    System.IO.File.AppendAllText(File, line + Environment.NewLine);
            }
        }
    }
}
