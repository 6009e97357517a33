using System;

namespace WELTELIN.Client
{
    /// <summary>
    /// Where the client application keeps its files: ReportService finds reports.config beside AllDataAppPath.
    /// </summary>
    public static class ApplicationConfig
    {
        /// <summary>
        /// The application's configuration file (the exe.config).
        /// </summary>
        public static string AllDataAppPath
        {
            get { return AppDomain.CurrentDomain.SetupInformation.ConfigurationFile; }
        }
    }
}
