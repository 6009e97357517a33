/*
 * Supplies the PostgreSQL SQL text and connection creation for the shared DatabaseDialect base.
 * Its query strings carry {0} and {1} placeholders, and the values for them are put in before the
 * SQL runs. A connection can be built from a full connection string, or from server, database and
 * credentials with an optional port after a colon. ParseConnectionInfo reads an Npgsql connection
 * string back into the common ConnectionInfo fields.
 */
using System;
using System.Data;
using Npgsql;
using a;
using cfb7077919914f519d84631dc973b2f3;

namespace DatabaseProviders.PostgreSql
{
    internal class PostgreSqlDialect : DatabaseDialect
    {
        public override string ProviderName => "POSTGRE";

        public override string HostPortSeparator => ":";

        /// <summary>
        /// The if/else sits in an anonymous DO block because PL/pgSQL control flow can't run as a
        /// plain statement. {0} is the table, {1} the condition, {2} the statement run when a row
        /// exists and {3} the statement run when none does.
        /// </summary>
        public override string ConditionalCreateBlock =>
            "do\r\n$$\r\nbegin\r\n\tif exists (select * from {0} where {1})\r\n\tthen\r\n\t\t{2};\r\n\telse\r\n\t\t{3};\r\n\tend if;\r\nend\r\n$$;\r\n";

        public override string DefaultDatabase => "postgres";

        public override string DatabaseExistsQuery => "SELECT count(*) FROM pg_catalog.pg_database WHERE datname='{0}'";

        /// <summary>
        /// Ends every other session on database {0}, leaving out the current one through
        /// pg_backend_pid, since PostgreSQL refuses DROP DATABASE while sessions are connected.
        /// </summary>
        public override string KillConnectionsQuery =>
            @"SELECT pg_terminate_backend(pg_stat_activity.pid) FROM pg_stat_activity WHERE pg_stat_activity.datname = '{0}' AND pid <> pg_backend_pid();";

        public override string DropDatabaseQuery => "DROP DATABASE \"{0}\";";

        /// <summary>
        /// {1} fills both LC_COLLATE and LC_CTYPE. Cloning template0 lets the locale differ from
        /// the template's, and CONNECTION LIMIT -1 means no limit.
        /// </summary>
        public override string CreateDatabaseQuery =>
            "CREATE DATABASE \"{0}\"  WITH OWNER = postgres ENCODING = 'UTF-8' TABLESPACE = pg_default LC_COLLATE = '{1}' LC_CTYPE = '{1}' CONNECTION LIMIT = -1  TEMPLATE template0;";

        public override string DefaultCollation => "Russian_Russia";

        public override string InitializationScript =>
            @"CREATE EXTENSION IF NOT EXISTS ""uuid-ossp"";CREATE EXTENSION IF NOT EXISTS ""pgcrypto"";CREATE EXTENSION IF NOT EXISTS ""xml2"";";

        public override IDbConnection CreateConnection(string connectionString) =>
            new NpgsqlConnection(connectionString);

        public override IDbConnection CreateConnection(string dbServer, string dbName, string userName, string password,
            bool isTrusted)
        {
            // For "db1:6000", pos is 3, so the server becomes "db1" and the port 6000. For "db1",
            // ":6000" (pos 0) or "db1:abc" (a failed parse), the server is left as given and the
            // port falls back to 5432. A null server gives an empty Server value.
            var pos = (dbServer ?? string.Empty).IndexOf(':');
            if (pos > 0 && Int32.TryParse(dbServer.Substring(pos + 1), out var dbPort))
                dbServer = dbServer.Substring(0, pos);
            else dbPort = 5432;
            return new NpgsqlConnection(
                $"Server={dbServer};Port={dbPort};Database={dbName};User Id={userName};Password={password};CommandTimeout=1200;Timeout=15;"
            );
        }

        protected override ConnectionInfo ParseConnectionInfo(string connectionString)
        {
            // Only Host is read, so any port in the string is not carried into DataSource.
            var sb = new NpgsqlConnectionStringBuilder(connectionString);
            return new ConnectionInfo
            {
                DataSource = sb.Host,
                DatabaseName = sb.Database,
                UserId = sb.Username,
                Password = sb.Password
            };
        }
    }
}
