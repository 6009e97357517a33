// Stands in for the framework's server settings (GEst.Server.Configuration), the timeout of long commands
// (seconds): appSettings "LongCommandTimeout", else an hour.
namespace GEst.Server
{
    public static partial class Configuration
    {
        public static int LongCommandTimeout
        {
            get
            {
                int value;
                return int.TryParse(System.Configuration.ConfigurationManager.AppSettings["LongCommandTimeout"], out value) ? value : 3600;
            }
        }
    }
}
