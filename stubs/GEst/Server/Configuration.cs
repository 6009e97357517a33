// Stands in for the framework's server settings (GEst.Server.Configuration): the database connection
// strings, read from the exe.config's connectionStrings ("Default" is the main one).
using System.Collections.Generic;
using SystemConfiguration = System.Configuration;

namespace GEst.Server
{
    public static partial class Configuration
    {
        public static readonly Dictionary<string, string> ConnectionStrings = new Dictionary<string, string>();

        public static string ConnectionString
        {
            get
            {
                string value;
                if (ConnectionStrings.TryGetValue("Default", out value))
                    return value;
                return SystemConfiguration.ConfigurationManager.ConnectionStrings["Default"]?.ConnectionString;
            }
            set { ConnectionStrings["Default"] = value; }
        }
    }
}
