using System.Collections.Generic;
using System.Data;
using DBStructure;
using DBUtils;
using GEst.Common;
using RaldaVia.Expressions.Enums;
using Tests.DBUtils;
using ZENDATRA.Entities;
using Xunit;

namespace Tests.DBStructure
{
  /// <summary>
  /// GenerateXml on the ZENDATRA entities as their package registers them, with IES's entities derived from
  /// them (IES.LOAD_SETTINGS, IES.INTEGRATION_QUEUE) registered as 014 registers both: the change XML, turned
  /// into a script by 001's POSTGRE dialect, run on the PostgreSQL that .ci/run starts.
  /// </summary>
  public class GenerateXmlTests
  {
    static GenerateXmlTests()
    {
      SchemaEntities.RegisterObjectTypes(new Starter());
      IXRARIX.Entities.SchemaEntities.RegisterObjectTypes(new Starter());
    }

    /// <summary>The framework's table of entities, which a base table's type_ column refers to.</summary>
    static void CreateEntitiesTable(IDbCommand command)
    {
      command.CommandText = "create schema \"RaldaVia\"; create table \"RaldaVia\".\"T_ENTITIES\" (\"EntityID\" int primary key); insert into \"RaldaVia\".\"T_ENTITIES\" values (1)";
      command.ExecuteNonQuery();
    }

    static void Run(DBDialectBase dialect, IDbCommand command, System.Xml.XmlDocument changes)
    {
      command.CommandText = dialect.DoModelTransform(changes);
      command.ExecuteNonQuery();
    }

    static object Scalar(IDbCommand command, string sql)
    {
      command.CommandText = sql;
      return command.ExecuteScalar();
    }

    [Fact]
    public void EntityTablesAreCreatedOnPostgreSQL()
    {
      var dialect = DBDialectBase.Create(DBDialectBase.POSTGRE);
      ModelScriptTests.WithDatabase(dialect, command =>
      {
        CreateEntitiesTable(command);
        foreach (string entity in new[] { LOAD_SETTINGS._Entity, VERIFICATION_PATTERN._Entity, FILE_PATTERN._Entity,
          LOAD_SETTINGS_PATTERNS._Entity, INTEGRATION_QUEUE._Entity })
          Run(dialect, command, GenerateXml.GetCreateTableXml(entity));

        Assert.Equal(5L, Scalar(command, "select count(*) from information_schema.tables where table_schema = 'ZENDATRA'"));
        Assert.Equal("uuid", Scalar(command, "select data_type from information_schema.columns where table_name = 'T_INTEGRATION_QUEUE' and column_name = 'LoadSettings'"));
        Assert.Equal("T_LOAD_SETTINGS", Scalar(command, "select ccu.table_name from information_schema.table_constraints tc join information_schema.constraint_column_usage ccu"
          + " on ccu.constraint_name = tc.constraint_name where tc.table_name = 'T_INTEGRATION_QUEUE' and tc.constraint_type = 'FOREIGN KEY' and ccu.table_schema = 'ZENDATRA'"));
        Assert.Equal("LoadSettingsID", Scalar(command, "select kcu.column_name from information_schema.table_constraints tc join information_schema.key_column_usage kcu"
          + " on kcu.constraint_name = tc.constraint_name where tc.table_name = 'T_LOAD_SETTINGS' and tc.constraint_type = 'PRIMARY KEY'"));
        // a child list is one-to-many: its parent column gets no unique constraint
        Assert.Equal(0L, Scalar(command, "select count(*) from information_schema.table_constraints where table_schema = 'ZENDATRA' and constraint_type = 'UNIQUE'"));
      });
    }

    [Fact]
    public void AttributesAreDroppedAddedAndIndexedInAnExistingTable()
    {
      var dialect = DBDialectBase.Create(DBDialectBase.POSTGRE);
      const string columns = "select string_agg(column_name, ',' order by ordinal_position) from information_schema.columns where table_name = 'T_LOAD_SETTINGS'";
      ModelScriptTests.WithDatabase(dialect, command =>
      {
        CreateEntitiesTable(command);
        Run(dialect, command, GenerateXml.GetCreateTableXml(LOAD_SETTINGS._Entity));
        var attributes = new[] { LOAD_SETTINGS.aName, LOAD_SETTINGS.aIsBulk };

        Run(dialect, command, GenerateXml.GetUpdateAttributesXml(LOAD_SETTINGS._Entity, attributes, AttributeUpdType.DropAttribute, CharacterSet.Default));
        Assert.Equal("LoadSettingsID,CreateData,IsAdditional,type_", Scalar(command, columns));

        Run(dialect, command, GenerateXml.GetUpdateAttributesXml(LOAD_SETTINGS._Entity, attributes, AttributeUpdType.AddAttribute, CharacterSet.Default));
        Run(dialect, command, GenerateXml.GetUpdateAttributesXml(LOAD_SETTINGS._Entity, attributes, AttributeUpdType.AlterAttribute, CharacterSet.Default));
        Assert.Equal("LoadSettingsID,CreateData,IsAdditional,type_,Name,IsBulk", Scalar(command, columns));
        Assert.Equal(255, Scalar(command, "select character_maximum_length from information_schema.columns where table_name = 'T_LOAD_SETTINGS' and column_name = 'Name'"));

        Run(dialect, command, GenerateXml.GetUpdateAttributesXml(LOAD_SETTINGS._Entity, attributes, AttributeUpdType.CreateUniqueIndex, CharacterSet.Default, true));
        command.CommandText = "insert into \"ZENDATRA\".\"T_LOAD_SETTINGS\" (\"LoadSettingsID\", \"Name\", \"IsBulk\", \"type_\") values (gen_random_uuid(), 'a', true, 1)";
        command.ExecuteNonQuery();
        Assert.ThrowsAny<System.Exception>(() => command.ExecuteNonQuery());
      });
    }

    [Fact]
    public void NewIndexKeepsSortingAndIncludedColumns()
    {
      var xml = GenerateXml.GetNewIndexXml(INTEGRATION_QUEUE._Entity, new Dictionary<string, string> { { INTEGRATION_QUEUE.aName, "DESC" } },
        new List<string> { INTEGRATION_QUEUE.aThreadCount }, false, false, false, true);

      Assert.EndsWith("\nCREATE INDEX CONCURRENTLY \"IX_T_INTEGRATION_QUEUE_Name\" ON \"ZENDATRA\".\"T_INTEGRATION_QUEUE\" (\"Name\" DESC) INCLUDE (\"ThreadCount\");",
        DBDialectBase.Create(DBDialectBase.POSTGRE).DoModelTransform(xml).TrimEnd());
    }
  }
}
