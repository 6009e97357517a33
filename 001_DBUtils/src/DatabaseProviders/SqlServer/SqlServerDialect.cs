/*
 * Supplies the SQL Server SQL text and connection creation for the DatabaseDialect base, with the
 * same kind of placeholders. Connections come from a full string or from parts, where isTrusted
 * switches integrated security. ParseConnectionInfo reads a SqlClient connection string back into
 * ConnectionInfo, including IntegratedSecurity.
 */
using System.Data;
using System.Data.SqlClient;
using a;
using cfb7077919914f519d84631dc973b2f3;

namespace DatabaseProviders.SqlServer
{
    internal class SqlServerDialect : DatabaseDialect
    {
        public override string ProviderName => "MSSQL2000";

        public override string ParameterPrefix => "@";

        /// <summary>
        /// {0} is the table, {1} the DivisionID value to match, {2} the statement run when a match
        /// exists and {3} the statement run when none does.
        /// </summary>
        public override string ConditionalCreateTemplate =>
            "if exists (select * from {0} where DivisionID = {1})\r\n\t{2}\r\nelse\r\n\t{3}";

        public override string DefaultDatabase => "master";

        public override string DatabaseExistsQuery => "select count(*) from sysdatabases where name = '{0}'";

        public override string KillConnectionsQuery =>
            "DECLARE @kill varchar(8000) = '';\nSELECT @kill = @kill + 'kill ' + CONVERT(varchar(5), spid) + ';'\nFROM master..sysprocesses\n WHERE dbid = db_id('{0}')\nEXEC(@kill);";

        /// <summary>
        /// The name is not quoted, so {0} must already be a valid identifier.
        /// </summary>
        public override string DropDatabaseQuery => "DROP DATABASE {0}";

        public override string CreateDatabaseQuery => "CREATE DATABASE {0} COLLATE {1}";

        public override string DefaultCollation => "Cyrillic_General_CI_AS";

        /// <summary>
        /// null means this provider runs no initialization script.
        /// </summary>
        public override string InitializationScript => null;

        public override IDbConnection CreateConnection(string connectionString) => new SqlConnection(connectionString);

        public override IDbConnection CreateConnection(string dbServer, string dbName, string userName, string password,
            bool isTrusted) =>
            new SqlConnection($"server={dbServer};database={dbName};user id={userName};password={password};integrated security={isTrusted};persist security info=True;connection lifetime=500");

        protected override ConnectionInfo ParseConnectionInfo(string connectionString)
        {
            var sb = new SqlConnectionStringBuilder(connectionString);
            return new ConnectionInfo
            {
                DataSource = sb.DataSource,
                DatabaseName = sb.InitialCatalog,
                UserId = sb.UserID,
                Password = sb.Password,
                IntegratedSecurity = sb.IntegratedSecurity
            };
        }
    }
}
