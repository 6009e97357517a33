// Stands in for the framework's server settings (GEst.Server.Configuration), the SQL dialect of the database
// ("MSSQL2000" or "POSTGRE"): appSettings "SqlDialect", else MSSQL2000.
namespace GEst.Server
{
    public static partial class Configuration
    {
        public static string SqlDialect => System.Configuration.ConfigurationManager.AppSettings["SqlDialect"] ?? "MSSQL2000";
    }
}
