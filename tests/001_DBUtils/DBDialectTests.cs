using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Diagnostics;
using System.IO;
using DBUtils;
using Microsoft.Extensions.Logging;
using Npgsql;
using Xunit;

namespace Tests.DBUtils
{
  /// <summary>
  /// Job 1 against the PostgreSQL that .ci/run starts on 127.0.0.1; SQL Server's dialect is
  /// followed as far as it goes without a server.
  /// </summary>
  public class DBDialectTests
  {
    const string Server = ModelScriptTests.Server, Login = ModelScriptTests.Login, Password = ModelScriptTests.Password;

    [Fact]
    public void PostgreCreatesChecksAndDropsADatabase()
    {
      var dialect = DBDialectBase.Create(DBDialectBase.POSTGRE);
      var name = "dbutils_job1_" + Guid.NewGuid().ToString("N").Substring(0, 8);
      var connectionString = $"Host={Server};Port=5432;Database={name};Username={Login};Password={Password}";

      Assert.False(dialect.DatabaseExists(connectionString));
      dialect.CreateDatabase(connectionString, "C");
      Assert.True(dialect.DatabaseExists(connectionString));

      // An open session on the database does not stop the drop.
      using (var other = dialect.CreateConnection(connectionString))
      {
        other.Open();
        using (var command = other.CreateCommand())
        {
          command.CommandText = "select string_agg(extname, ',' order by extname) from pg_extension where extname in ('uuid-ossp', 'pgcrypto', 'xml2')";
          Assert.Equal("pgcrypto,uuid-ossp,xml2", command.ExecuteScalar());
        }
        dialect.DropDatabase(connectionString);
      }
      Assert.False(dialect.DatabaseExists(connectionString));
    }

    [Fact]
    public void PostgreNamesWithQuotesStayOneName()
    {
      var dialect = DBDialectBase.Create(DBDialectBase.POSTGRE);
      var name = "dbutils_o'q\"" + Guid.NewGuid().ToString("N").Substring(0, 8);

      dialect.CreateDatabase(Server, name, Login, Password, false, "C");
      try
      {
        Assert.True(dialect.DatabaseExists(Server, name, Login, Password, false));
      }
      finally
      {
        dialect.DropDatabase(Server, name, Login, Password, false);
      }
      Assert.False(dialect.DatabaseExists(Server, name, Login, Password, false));
    }

    [Theory]
    [InlineData("db1:5433", "db1", 5433)]
    [InlineData("db1", "db1", 5432)]
    [InlineData("db1:x", "db1:x", 5432)]
    public void PostgreServerGivesHostAndPort(string server, string host, int port)
    {
      var connection = (NpgsqlConnection)DBDialectBase.Create(DBDialectBase.POSTGRE).CreateConnection(server, "d", "u", "p", false);

      var builder = new NpgsqlConnectionStringBuilder(connection.ConnectionString);
      Assert.Equal(host, builder.Host);
      Assert.Equal(port, builder.Port);
    }

    [Fact]
    public void PostgreUpdateInsertRecordFormatInsertsThenUpdates()
    {
      var dialect = DBDialectBase.Create(DBDialectBase.POSTGRE);
      Assert.Equal(":", dialect.ParameterPrefix);
      ModelScriptTests.WithDatabase(dialect, command =>
      {
        command.CommandText = "create table t (id int, v text)";
        command.ExecuteNonQuery();
        command.CommandText = string.Format(dialect.UpdateInsertRecordFormat, "t", "id = 1", "update t set v = 'new' where id = 1", "insert into t values (1, 'old')");
        command.ExecuteNonQuery();
        command.ExecuteNonQuery();
        command.CommandText = "select string_agg(v, ',') from t";
        Assert.Equal("new", command.ExecuteScalar());
      });
    }

    [Fact]
    public void MssqlConnectsWithTheGivenSettings()
    {
      var dialect = DBDialectBase.Create(DBDialectBase.MSSQL2000);
      Assert.Equal("@", dialect.ParameterPrefix);
      Assert.StartsWith("if exists (select * from T where DivisionID = 5)", string.Format(dialect.UpdateInsertRecordFormat, "T", 5, "u", "i"));

      var builder = new DbConnectionStringBuilder { ConnectionString = dialect.CreateConnection("srv", "db", "sa", "pw", true).ConnectionString };
      Assert.Equal(new object[] { "srv", "db", "sa", "True" }, new[] { builder["server"], builder["database"], builder["user id"], builder["integrated security"] });

      // No SQL Server listens here: the dialect reaches the network and fails there.
      Assert.ThrowsAny<DbException>(() => dialect.DatabaseExists("Server=127.0.0.1,1;Database=db;User Id=sa;Password=pw;Connect Timeout=2"));
    }

    [Fact]
    public void UnknownDialectThrows()
    {
      var e = Assert.Throws<Exception>(() => DBDialectBase.Create(DBDialectBase.ORACLE));
      Assert.Equal("Unknown SQL dialect: ORACLE", e.Message);
    }

    class ListLogger : ILogger
    {
      public List<string> Lines = new List<string>();
      public IDisposable BeginScope<TState>(TState state) => null;
      public bool IsEnabled(LogLevel logLevel) => true;
      public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter)
      {
        Lines.Add(logLevel + " " + formatter(state, exception));
      }
    }

    [Fact]
    public void TraceWrapperWritesToTheLoggerElseToTrace()
    {
      var logger = new ListLogger();
      var listener = new TextWriterTraceListener(new StringWriter());
      Trace.Listeners.Add(listener);
      try
      {
        DBTraceWrapper.RegisterLogger(logger);
        DBTraceWrapper.WriteInfo("to logger");
        DBTraceWrapper.RegisterLogger(null);
        DBTraceWrapper.WriteInfo("to trace", "db");
      }
      finally
      {
        Trace.Listeners.Remove(listener);
      }

      Assert.Single(logger.Lines);
      Assert.Matches(@"^Information \d\d:\d\d:\d\d\.\d{3}: to logger$", logger.Lines[0]);
      Assert.Matches(@"^db: information: \d\d:\d\d:\d\d\.\d{3}: to trace", listener.Writer.ToString());
    }
  }
}
