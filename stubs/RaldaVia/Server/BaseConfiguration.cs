// Stands in for the framework's server settings (RaldaVia.Server.BaseConfiguration), what the IES handlers read: the
// server's ID (appSettings "ServerID", else one made for this run), by which the client's monitor finds a background
// run, and the folder where the server keeps files (appSettings "FileStorageFolder", else FileStorage under the app).
using System;
using System.Configuration;
using System.IO;

namespace RaldaVia.Server
{
    public static partial class BaseConfiguration
    {
        private static readonly Guid runId = Guid.NewGuid();

        public static Guid ServerID
        {
            get
            {
                Guid id;
                return Guid.TryParse(ConfigurationManager.AppSettings["ServerID"], out id) ? id : runId;
            }
        }

        public static string FileStorageFolder
        {
            get
            {
                return ConfigurationManager.AppSettings["FileStorageFolder"]
                    ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FileStorage");
            }
        }
    }
}
