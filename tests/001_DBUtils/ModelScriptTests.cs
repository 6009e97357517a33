using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml;
using DBStructure;
using DBUtils;
using Npgsql;
using Xunit;

namespace Tests.DBUtils
{
  /// <summary>
  /// The README's example: a model read by 003, turned into a PostgreSQL script by 001 and run on
  /// the PostgreSQL that .ci/run starts on 127.0.0.1 (user postgres, password postgres).
  /// </summary>
  public class ModelScriptTests
  {
    internal const string Server = "127.0.0.1";
    internal const string Login = "postgres";
    internal const string Password = "postgres";

    internal const string Model = @"<Databases><Database Name='shop'><Tables>
  <Table Name='CUSTOMER' Schema='sales'>
    <Columns>
      <Column Name='Id' Type='int' IsNullable='0' Identity='1'/>
      <Column Name='Code' Type='string' Length='20' IsNullable='0' Comment=""Customer's code""/>
      <Column Name='Active' Type='bool' IsNullable='0'><DefaultConstraint Name='DF_CUSTOMER_Active'><Value><![CDATA[True]]></Value></DefaultConstraint></Column>
    </Columns>
    <PrimaryKey Name='PK_CUSTOMER' Clustered='1'><Column Name='Id'/></PrimaryKey>
    <UniqueConstraints><UniqueConstraint Name='UQ_CUSTOMER_Code' KeyColumn='Id' IsColumnNullable='0'><Column Name='Code'/></UniqueConstraint></UniqueConstraints>
  </Table>
  <Table Name='ORDER' Schema='sales'>
    <Columns>
      <Column Name='Id' Type='guid' IsNullable='0'/>
      <Column Name='Customer' Type='int' IsNullable='0'/>
      <Column Name='Sum' Type='decimal' Precision='31' Scale='10' IsNullable='1'/>
    </Columns>
    <PrimaryKey Name='PK_ORDER' Clustered='1'><Column Name='Id'/></PrimaryKey>
    <ForeignKeys><ForeignKey Name='FK_CUSTOMER_ORDER_Customer' Column='Customer' Table='CUSTOMER' TableSchema='sales' TableColumn='Id' CascadeDelete='1' CascadeUpdate='0'/></ForeignKeys>
    <Indexes><Index Name='IX_ORDER_Customer' Unique='0' Clustered='0' Concurrently='0'><Column Name='Customer' Sorting='DESC'/></Index></Indexes>
    <CheckConstraints><CheckConstraint Name='CK_ORDER_Sum' Column='Sum'><Value><![CDATA[""Sum"" >= 0]]></Value></CheckConstraint></CheckConstraints>
  </Table>
</Tables></Database></Databases>";

    /// <summary>
    /// Runs body on a command of a new database that is dropped afterwards.
    /// </summary>
    internal static void WithDatabase(DBDialectBase dialect, Action<IDbCommand> body)
    {
      var dbName = "dbutils_test_" + Guid.NewGuid().ToString("N").Substring(0, 8);
      dialect.CreateDatabase(Server, dbName, Login, Password, false, "C");
      try
      {
        using (var connection = dialect.CreateConnection(Server, dbName, Login, Password, false))
        {
          connection.Open();
          using (var command = connection.CreateCommand())
            body(command);
        }
      }
      finally
      {
        dialect.DropDatabase(Server, dbName, Login, Password, false);
      }
    }

    static string Script(DBDialectBase dialect, string model)
    {
      return dialect.DoModelTransform(DatabaseProject.ReadXml(new XmlTextReader(new StringReader(model))).GetXml());
    }

    [Fact]
    public void ModelXmlBecomesTablesOnPostgreSQL()
    {
      var dialect = DBDialectBase.Create(DBDialectBase.POSTGRE);
      WithDatabase(dialect, command =>
      {
        command.CommandText = Script(dialect, Model);
        command.ExecuteNonQuery();
        command.CommandText = "select count(*) from information_schema.tables where table_schema = 'sales' and table_name in ('CUSTOMER', 'ORDER')";
        Assert.Equal(2L, Convert.ToInt64(command.ExecuteScalar()));

        // The keys, defaults and constraints hold: a default fills Active, the cascade removes the order.
        command.CommandText = @"insert into sales.""CUSTOMER"" (""Code"") values ('c1');
insert into sales.""ORDER"" values ('9b2f7a34-1111-4c4c-8888-000000000001', 1, 5);
delete from sales.""CUSTOMER"" where ""Active"";
select count(*) from sales.""ORDER"";";
        Assert.Equal(0L, Convert.ToInt64(command.ExecuteScalar()));
        foreach (var bad in new[] { @"insert into sales.""ORDER"" values ('9b2f7a34-1111-4c4c-8888-000000000002', 7, 1)",
          @"insert into sales.""CUSTOMER"" (""Code"") values ('c2'), ('c2')", @"insert into sales.""CUSTOMER"" (""Code"") values ('c3');
insert into sales.""ORDER"" values ('9b2f7a34-1111-4c4c-8888-000000000003', 2, -1)" })
        {
          command.CommandText = bad;
          Assert.Throws<PostgresException>(() => command.ExecuteNonQuery());
        }
        command.CommandText = @"select col_description('sales.""CUSTOMER""'::regclass, 2) || '|' || indexdef from pg_indexes where indexname = 'IX_ORDER_Customer'";
        Assert.Equal(@"Customer's code|CREATE INDEX ""IX_ORDER_Customer"" ON sales.""ORDER"" USING btree (""Customer"" DESC)", command.ExecuteScalar());
      });
    }

    [Fact]
    public void PostgreChangeListsKeepTheRows()
    {
      var dialect = DBDialectBase.Create(DBDialectBase.POSTGRE);
      WithDatabase(dialect, command =>
      {
        command.CommandText = @"create schema s; create table s.""P"" (""Id"" int primary key);
create table s.""T"" (""Id"" int primary key, ""State"" varchar(10), ""Sum"" int, ""Old"" int, ""P"" int constraint ""FK_P_T_P"" references s.""P"");
insert into s.""T"" values (1, 'open', null, 0), (2, 'closed', 3, 0), (3, 'open', 4, 0);";
        command.ExecuteNonQuery();
        // As GenerateXml hands it over: straight from GetXml, with what ReadXml would not read back.
        var model = new XmlDocument();
        model.LoadXml(@"<Databases><Database><Tables>
  <Table Name='STATE' Schema='s'><Columns><Column Name='Id' Type='int' IsNullable='0' Identity='1'/><Column Name='Value' Type='string' Length='10' IsNullable='0'/></Columns><PrimaryKey Name='PK_STATE'><Column Name='Id'/></PrimaryKey></Table>
  <Table Name='T' Schema='s'>
    <AddColumns><Column Name='Qty' Type='int' IsNullable='0' DefaultValue='7'/><Column Name='Note' Type='string' IsNullable='1' CheckExisting='1'/></AddColumns>
    <AlterColumns><Column Name='Sum' Type='decimal' Precision='10' Scale='2' IsNullable='0' DefaultValue='0'/></AlterColumns>
    <ConvertsToRefTable><ConvertToRefTable Name='STATE'><Column Name='State' Type='int' IsNullable='0'/></ConvertToRefTable></ConvertsToRefTable>
    <DropColumns><Column Name='Old'/></DropColumns>
    <ForeignKeys><ForeignKey Name='FK_STATE_T_State' Column='State' Table='STATE' TableSchema='s' TableColumn='Id' CheckExisting='1'/></ForeignKeys>
    <Indexes><Index Name='IX_T_Qty' Unique='0' CheckExisting='1'><Column Name='Qty'/><IncludingColumn Name='Note'/></Index></Indexes>
    <DropForeignKeys><ForeignKey Name='FK_P_T_P'/><ForeignKey Name='FK_GONE' CheckExisting='1'/></DropForeignKeys>
  </Table>
</Tables></Database></Databases>");
        command.CommandText = dialect.DoModelTransform(model);
        command.ExecuteNonQuery();
        command.CommandText = @"select string_agg(concat_ws(' ', t.""Id"", st.""Value"", t.""Sum"", t.""Qty"", t.""Note""), ',' order by t.""Id"")
  || ' ' || (select count(*) from s.""STATE"") || ' ' || (select count(*) from information_schema.columns where column_name = 'Old')
  || ' ' || (select string_agg(conname, ',') from pg_constraint where contype = 'f') || ' ' || (select indexdef from pg_indexes where indexname = 'IX_T_Qty')
  from s.""T"" t join s.""STATE"" st on st.""Id"" = t.""State""";
        Assert.Equal(@"1 open 0.00 7,2 closed 3.00 7,3 open 4.00 7 2 0 FK_STATE_T_State CREATE INDEX ""IX_T_Qty"" ON s.""T"" USING btree (""Qty"") INCLUDE (""Note"")", command.ExecuteScalar());
        command.CommandText = @"insert into s.""T"" (""Id"", ""State"", ""Sum"") values (4, 1, 1)";
        Assert.Throws<PostgresException>(() => command.ExecuteNonQuery());
      });
    }

    [Fact]
    public void MssqlScriptsTheModelInTransactSql()
    {
      var script = Script(DBDialectBase.Create(DBDialectBase.MSSQL2000), Model);

      Assert.Contains("IF OBJECT_ID('sales.CUSTOMER', 'U') IS NULL CREATE TABLE [sales].[CUSTOMER] (\n  [Id] int IDENTITY(1,1) NOT NULL,\n  [Code] varchar(20) NOT NULL,\n"
        + "  [Active] bit NOT NULL CONSTRAINT [DF_CUSTOMER_Active] DEFAULT 'True',\n  CONSTRAINT [PK_CUSTOMER] PRIMARY KEY CLUSTERED ([Id])\n);", script);
      Assert.Contains("EXEC sp_addextendedproperty 'MS_Description', 'Customer''s code', 'schema', 'sales', 'table', 'CUSTOMER', 'column', 'Code';", script);
      Assert.Contains("CREATE NONCLUSTERED INDEX [IX_ORDER_Customer] ON [sales].[ORDER] ([Customer] DESC);", script);
      Assert.EndsWith("ALTER TABLE [sales].[ORDER] ADD CONSTRAINT [FK_CUSTOMER_ORDER_Customer] FOREIGN KEY ([Customer]) REFERENCES [sales].[CUSTOMER] ([Id]) ON DELETE CASCADE;\n", script);
    }

    [Fact]
    public void DatabaseAttributesFillOnlyWhatTheModelLeavesOut()
    {
      var dialect = DBDialectBase.Create(DBDialectBase.MSSQL2000, new Dictionary<string, string> { { "CharacterSet", "Unicode" } });
      var doc = new XmlDocument();
      doc.LoadXml("<Databases><Database><Tables><Table Name='A'><Columns><Column Name='C' Type='string' Length='5' IsNullable='1'/></Columns></Table></Tables></Database>"
        + "<Database CharacterSet='Ansi'><Tables><Table Name='B'><Columns><Column Name='C' Type='string' Length='5' IsNullable='1'/></Columns></Table></Tables></Database></Databases>");

      var script = dialect.DoModelTransform(doc);

      Assert.Contains("CREATE TABLE [A] (\n  [C] nvarchar(5) NULL\n);", script);
      Assert.Contains("CREATE TABLE [B] (\n  [C] varchar(5) NULL\n);", script);
    }

    [Fact]
    public void DatabaseAttributesReachEveryDatabase()
    {
      var dialect = DBDialectBase.Create(DBDialectBase.MSSQL2000, new Dictionary<string, string> { { "CharacterSet", "Unicode" } });
      var doc = new XmlDocument();
      doc.LoadXml("<Databases><Database><Tables><Table Name='A'><Columns><Column Name='C' Type='string' Length='5' IsNullable='1'/></Columns></Table></Tables></Database>"
        + "<Database><Tables><Table Name='B'><Columns><Column Name='C' Type='string' Length='5' IsNullable='1'/></Columns></Table></Tables></Database></Databases>");

      var script = dialect.DoModelTransform(doc);

      Assert.Contains("CREATE TABLE [A] (\n  [C] nvarchar(5) NULL\n);", script);
      Assert.Contains("CREATE TABLE [B] (\n  [C] nvarchar(5) NULL\n);", script);
    }
  }
}
