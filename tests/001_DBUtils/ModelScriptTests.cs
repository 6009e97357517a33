using System;
using System.IO;
using System.Xml;
using DBStructure;
using DBUtils;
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

    [Fact]
    public void ModelXmlBecomesTablesOnPostgreSQL()
    {
      var dialect = DBDialectBase.Create(DBDialectBase.POSTGRE);
      var dbName = "dbutils_example_" + Guid.NewGuid().ToString("N").Substring(0, 8);
      dialect.CreateDatabase(Server, dbName, Login, Password, false, "C");
      try
      {
        var project = DatabaseProject.ReadXml(new XmlTextReader(new StringReader(Model)));
        var script = dialect.DoModelTransform(project.GetXml());
        using (var connection = dialect.CreateConnection(Server, dbName, Login, Password, false))
        {
          connection.Open();
          using (var command = connection.CreateCommand())
          {
            command.CommandText = script;
            command.ExecuteNonQuery();
            command.CommandText = "select count(*) from information_schema.tables where table_schema = 'sales' and table_name in ('CUSTOMER', 'ORDER')";
            Assert.Equal(2L, Convert.ToInt64(command.ExecuteScalar()));
          }
        }
      }
      finally
      {
        dialect.DropDatabase(Server, dbName, Login, Password, false);
      }
      Assert.False(dialect.DatabaseExists(Server, dbName, Login, Password, false));
    }
  }
}
