// Stands in for the framework's server settings (GEst.Server.Configuration), the timeout of long commands
// (seconds): appSettings "LongCommandTimeout", else an hour; of ordinary ones: "CommandTimeout".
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

        /// <summary>The timeout of ordinary commands: appSettings "CommandTimeout", else ADO.NET's 30 seconds.</summary>
        public static int CommandTimeout
        {
            get
            {
                int value;
                return int.TryParse(System.Configuration.ConfigurationManager.AppSettings["CommandTimeout"], out value) ? value : 30;
            }
        }
    }
}
