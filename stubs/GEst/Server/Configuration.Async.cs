// Stands in for the framework's server settings (GEst.Server.Configuration): whether the client's imports and the
// export service's operations run in the background (appSettings "AsyncClientImportData", "AsyncExportServiceOperate").
using System.Configuration;

namespace GEst.Server
{
    public static partial class Configuration
    {
        public static bool AsyncClientImportData
        {
            get { return bool.TryParse(ConfigurationManager.AppSettings["AsyncClientImportData"], out var value) && value; }
        }

        public static bool AsyncExportServiceOperate
        {
            get { return bool.TryParse(ConfigurationManager.AppSettings["AsyncExportServiceOperate"], out var value) && value; }
        }
    }
}
