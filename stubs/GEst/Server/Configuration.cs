// Stands in for the framework's server settings (GEst.Server.Configuration): the database connections by name,
// each a connection string and its provider, read from the exe.config's connectionStrings ("Default" is the
// main one, kept under the empty name).
using System.Collections.Generic;
using SystemConfiguration = System.Configuration;

namespace GEst.Server
{
    public static partial class Configuration
    {
        public static readonly Dictionary<string, (string cs, string provider)> ConnectionStrings = ReadConnectionStrings();

        private static Dictionary<string, (string cs, string provider)> ReadConnectionStrings()
        {
            var result = new Dictionary<string, (string cs, string provider)>();
            foreach (SystemConfiguration.ConnectionStringSettings settings in SystemConfiguration.ConfigurationManager.ConnectionStrings)
                result[settings.Name == "Default" ? string.Empty : settings.Name] = (settings.ConnectionString, settings.ProviderName);
            return result;
        }

        public static string ConnectionString
        {
            get
            {
                (string cs, string provider) value;
                return ConnectionStrings.TryGetValue(string.Empty, out value) ? value.cs : null;
            }
            set
            {
                (string cs, string provider) old;
                ConnectionStrings.TryGetValue(string.Empty, out old);
                ConnectionStrings[string.Empty] = (value, old.provider);
            }
        }
    }
}
