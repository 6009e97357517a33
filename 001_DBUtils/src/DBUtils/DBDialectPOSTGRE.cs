/*
 * Supplies the PostgreSQL templates and connections for the base class: administrative work runs
 * in the postgres database, names go inside double quotes, and the server string may carry a port
 * after a colon. After creation, a setup command installs extensions in the new database.
 */
using System;
using System.Data;
using Npgsql;


namespace DBUtils
{
  internal class DBDialectPOSTGRE : DBDialectBase
  {
    public override string Name => POSTGRE;
    public override string ParameterPrefix=> ":";
    /// <summary>
    /// Unlike the SQL Server template, {1} here is a whole condition, and the branch runs inside an
    /// anonymous DO block.
    /// </summary>
    public override string UpdateInsertRecordFormat => "do\r\n$$\r\nbegin\r\n\tif exists (select * from {0} where {1})\r\n\tthen\r\n\t\t{2};\r\n\telse\r\n\t\t{3};\r\n\tend if;\r\nend\r\n$$;\r\n";
    public override string AdministrativeDBName => "postgres";
    public override string CheckDBExistsFormat => "SELECT count(*) FROM pg_catalog.pg_database WHERE datname='{0}'";
    /// <summary>
    /// Ends every other backend connected to the target, leaving out this connection's own pid.
    /// </summary>
    public override string PrepareDropDBFormat => "SELECT pg_terminate_backend(pg_stat_activity.pid) FROM pg_stat_activity WHERE pg_stat_activity.datname = '{0}' AND pid <> pg_backend_pid();";
    public override string DropDBFormat => "DROP DATABASE \"{0}\";";
    /// <summary>
    /// The collation fills both LC_COLLATE and LC_CTYPE, and template0 is used as the template.
    /// </summary>
    public override string CreateDBFormat => "CREATE DATABASE \"{0}\"  WITH OWNER = postgres ENCODING = 'UTF-8' TABLESPACE = pg_default LC_COLLATE = '{1}' LC_CTYPE = '{1}' CONNECTION LIMIT = -1  TEMPLATE template0;";
    public override string DefaultCollation => "Russian_Russia";
    public override string PrepareDBCommand => "CREATE EXTENSION IF NOT EXISTS \"uuid-ossp\";CREATE EXTENSION IF NOT EXISTS \"pgcrypto\";CREATE EXTENSION IF NOT EXISTS \"xml2\";";

    protected override string EscapeDBName(string dbName)
    {
      return dbName?.Replace("\"", "\"\"");
    }

    public override IDbConnection CreateConnection(string connectionString)
    {
      return new NpgsqlConnection(connectionString);
    }

    /// <summary>
    /// The sspi flag is not used. Worked examples: "db:5433" gives Server=db and Port=5433, and
    /// "db" gives port 5432. A colon at index 0, or a non-numeric part after the colon, leaves the
    /// whole string as the server and uses 5432.
    /// </summary>
    public override IDbConnection CreateConnection(string server, string dbName, string login, string password, bool sspi)
    {
      var i = (server ?? string.Empty).IndexOf(':');

      int port;
      if (i > 0 && int.TryParse(server.Substring(i + 1), out port))
      {
        server = server.Substring(0, i);
      }
      else
      {
        port = 5432;
      }

      return new NpgsqlConnection($"Server={server};Port={port};Database={dbName};User Id={login};Password={password};CommandTimeout=1200;Timeout=15;");
    }

    protected override DBConnectionInfo ParseConnectionString(string connectionString)
    {
      var ccsb = new NpgsqlConnectionStringBuilder(connectionString);
      // Inverse of the port split in CreateConnection: a port other than the default is written
      // back as host:port, so parsing and reconnecting give the same endpoint. Sspi stays false.
      var server = ccsb.Port != 5432 && !string.IsNullOrEmpty(ccsb.Host) ? $"{ccsb.Host}:{ccsb.Port}" : ccsb.Host;
      var info = new DBConnectionInfo() { DBName = ccsb.Database, Login = ccsb.Username, Password = ccsb.Password, Server = server };
      return info;
    }
  }
}
