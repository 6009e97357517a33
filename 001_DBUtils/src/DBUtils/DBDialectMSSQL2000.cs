/*
 * Supplies the SQL Server templates and connections for the base class: administrative work runs
 * in master, names go inside square brackets, and every session on a database is killed before it
 * is dropped.
 */
using System.Data;
using Microsoft.Data.SqlClient;


namespace DBUtils
{
  internal class DBDialectMSSQL2000 : DBDialectBase
  {
    public override string Name => MSSQL2000;
    public override string ParameterPrefix => "@";
    /// <summary>
    /// {2} runs when a row with the DivisionID value {1} exists in table {0}; {3} runs otherwise.
    /// </summary>
    public override string UpdateInsertRecordFormat => "if exists (select * from {0} where DivisionID = {1})\r\n\t{2}\r\nelse\r\n\t{3}";
    public override string AdministrativeDBName => "master";
    public override string CheckDBExistsFormat => "select count(*) from sysdatabases where name = '{0}'";
    /// <summary>
    /// Concatenates one kill statement for each session whose dbid matches the target and runs them
    /// together; when no session matches, the string stays empty.
    /// </summary>
    public override string PrepareDropDBFormat => "DECLARE @kill varchar(8000) = '';\nSELECT @kill = @kill + 'kill ' + CONVERT(varchar(5), spid) + ';'\nFROM master..sysprocesses\n WHERE dbid = db_id('{0}')\nEXEC(@kill);";
    public override string DropDBFormat => "DROP DATABASE [{0}]";
    public override string CreateDBFormat => "CREATE DATABASE [{0}] COLLATE {1}";
    public override string DefaultCollation => "Cyrillic_General_CI_AS";
    public override string PrepareDBCommand => null;

    /// <summary>
    /// Inside brackets only ] needs doubling, e.g. a]b becomes a]]b.
    /// </summary>
    protected override string EscapeDBName(string dbName)
    {
      return dbName?.Replace("]", "]]");
    }

    public override IDbConnection CreateConnection(string connectionString)
    {
      return new SqlConnection(connectionString);
    }

    public override IDbConnection CreateConnection(string server, string dbName, string login, string password, bool sspi)
    {
      // The sspi flag is formatted as True or False for the integrated security key.
      return new SqlConnection(string.Format("server={0};database={1};user id={2};password={3};TrustServerCertificate=True;Encrypt=False;integrated security={4};persist security info=True;connection lifetime=500", server, dbName, login, password, sspi));
    }

    /// <summary>
    /// Maps the builder's fields back to the parts that the base overloads pass to
    /// CreateConnection.
    /// </summary>
    protected override DBConnectionInfo ParseConnectionString(string connectionString)
    {
      var ccsb = new SqlConnectionStringBuilder(connectionString);
      var info = new DBConnectionInfo() { DBName = ccsb.InitialCatalog, Login = ccsb.UserID, Password = ccsb.Password, Server = ccsb.DataSource, Sspi = ccsb.IntegratedSecurity };
      return info;
    }
  }
}
