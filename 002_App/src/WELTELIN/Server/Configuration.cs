using SystemConfiguration = System.Configuration;

namespace WELTELIN.Server
{
    /// <summary>
    /// WELTELIN's server settings (appSettings of the server app).
    /// </summary>
    public static class Configuration
    {
        /// <summary>
        /// Address of the GAR version list service that WeltelinVersionsUpdate asks.
        /// </summary>
        public static string GAR_URI
        {
            get { return SystemConfiguration.ConfigurationManager.AppSettings["GAR_URI"]; }
        }
    }
}
