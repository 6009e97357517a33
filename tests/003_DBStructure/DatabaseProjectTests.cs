using System;
using System.IO;
using System.Xml;
using DBStructure;
using Xunit;

namespace Tests.DBStructure
{
  public class DatabaseProjectTests
  {
    // Written in the order and form that GetXml writes, so a read and a write give it back.
    const string Model = @"<Databases>
  <Database Name='shop' Server='srv' Type='POSTGRE'>
    <Types><Type Name='code' BaseType='varchar(10)' AllowNulls='1' /></Types>
    <Schemas><Schema Name='sales' /></Schemas>
    <Tables>
      <Table Name='ORDER' Schema='sales'>
        <Columns>
          <Column Name='Id' Type='int' Identity='1' IsNullable='0' />
          <Column Name='Sum' Type='decimal' Precision='31' Scale='10' Comment='total' IsNullable='1'>
            <DefaultConstraint Name='DF_ORDER_Sum'><Value><![CDATA[0]]></Value></DefaultConstraint>
          </Column>
        </Columns>
        <PrimaryKey Name='PK_ORDER' Clustered='1'><Column Name='Id' Sorting='ASC' Order='ASC' /></PrimaryKey>
        <AddColumns><Column Name='Qty' Type='int' IsNullable='0' DefaultValue='0' CheckExisting='1' /></AddColumns>
        <AlterColumns><Column Name='Note' Type='string' Length='50' IsNullable='1' /></AlterColumns>
        <DropColumns><Column Name='Old' IsNullable='0' /></DropColumns>
        <ConvertsToRefTable><ConvertToRefTable Name='STATE'><Column Name='State' Type='int' IsNullable='0' /></ConvertToRefTable></ConvertsToRefTable>
        <ForeignKeys><ForeignKey Name='FK_CUSTOMER_ORDER_Customer' Column='Customer' Table='CUSTOMER' TableSchema='sales' TableColumn='Id' CascadeDelete='1' CascadeUpdate='0' /></ForeignKeys>
        <Indexes><Index Name='IX_ORDER_Sum' Unique='0' Clustered='0' Concurrently='0'><Column Name='Sum' Sorting='DESC' Order='DESC' /></Index></Indexes>
        <UniqueConstraints><UniqueConstraint Name='UQ_ORDER_Note' KeyColumn='Id' IsColumnNullable='1'><Column Name='Note' /></UniqueConstraint></UniqueConstraints>
        <CheckConstraints><CheckConstraint Name='CK_ORDER_Sum' Column='Sum'><Value><![CDATA[Sum < 1000]]></Value></CheckConstraint></CheckConstraints>
      </Table>
    </Tables>
    <Views><View Name='V'><Text><![CDATA[select 1]]></Text></View></Views>
    <StoredProcedures><StoredProcedure Name='P'><Text><![CDATA[select 2]]></Text></StoredProcedure></StoredProcedures>
    <Functions><Function Name='F'><Text><![CDATA[select 3]]></Text></Function></Functions>
  </Database>
</Databases>";

    static XmlDocument Load(string xml)
    {
      var doc = new XmlDocument();
      doc.LoadXml(xml);
      return doc;
    }

    static DatabaseProject Read(string xml)
    {
      return DatabaseProject.ReadXml(new XmlTextReader(new StringReader(xml)));
    }

    [Fact]
    public void ModelIsReadAndWrittenBack()
    {
      var file = Path.GetTempFileName();
      File.WriteAllText(file, Model);
      var project = DatabaseProject.ReadXml(file);
      File.Delete(file);

      var table = project.GetTable("sales.ORDER");
      var sum = (Column)table.Columns[1];
      Assert.Equal(new object[] { true, false, "0", "Sum < 1000", 1, "31", "Qty" },
        new object[] { ((Column)table.Columns[0]).IsIdentity, sum.IsIdentity, sum.DefaultConstraint.Value, ((CheckConstraint)table.CheckConstraints[0]).Value,
          ((ForeignKey)table.ForeignKeys[0]).CascadeDelete, sum.Precision, ((Column)table.AddColumns[0]).Name });

      var writer = new StringWriter();
      using (var xmlWriter = XmlWriter.Create(writer))
        project.WriteXml(xmlWriter);
      Assert.Equal(Load(Model).DocumentElement.OuterXml, Load(writer.ToString()).DocumentElement.OuterXml);
    }

    [Theory]
    [InlineData("<Databases><Database><Tables><Table Name='A' /><Table Name='A' /></Tables></Database></Databases>", typeof(ArgumentException))]
    [InlineData("<Databases><Database><Tables><Table Name='A'><Columns><Column Name='C' IsNullable='yes' /></Columns></Table></Tables></Database></Databases>", typeof(FormatException))]
    public void BrokenModelsAreRefused(string xml, Type error)
    {
      Assert.Throws(error, () => Read(xml));
    }

    [Fact]
    public void ConcurrentIndexIsReadBackConcurrent()
    {
      var xml = Read("<Databases><Database><Tables><Table Name='T'><Indexes><Index Concurrently='1'><Column Name='A' /></Index></Indexes></Table></Tables></Database></Databases>").GetXml();

      Assert.Equal("1", xml.SelectSingleNode("//Index/@Concurrently").Value);
    }

    [Fact]
    public void ConcatenateXmlsAddsWhatTheSecondLacks()
    {
      var first = Read("<Databases><Database><Tables><Table Name='A' Schema='s'><Columns><Column Name='X' /></Columns></Table><Table Name='B' Schema='s' /></Tables></Database></Databases>").GetXml();
      var second = Read("<Databases><Database><Tables><Table Name='A' Schema='s'><Columns><Column Name='Y' /></Columns></Table></Tables></Database></Databases>").GetXml();

      var tables = Read(DBSHelper.ConcatenateXmls(first, second).OuterXml).GetAllTables();

      Assert.Equal(new[] { "s.A", "s.B" }, tables.Keys);
      Assert.Equal("Y", ((Column)tables["s.A"].Columns[0]).Name);
    }

    [Fact]
    public void ObjectsAreNamedByTheirRules()
    {
      var table = new Table("Orders", "dbo");
      var index = new Index();
      index.IndexColumns.Add(new IndexColumn { Name = "A" });
      index.IndexColumns.Add(new IndexColumn { Name = "B" });
      table.AddIndex(index);
      var ix = index.Name;
      index.Unique = 1;

      Assert.Equal(new[] { "dbo.Orders", "PK_ORDERS", "FK_ORDERS_USERS_Id", "UQ_ORDERS_Code", "DF_ORDERS_Qty", "IX_Orders_A_B", "UQ_Orders_A_B" },
        new[] { table.Name, PrimaryKey.MakePKName("Orders"), ForeignKey.MakeFKName("orders", "users", "Id"), UniqueConstraint.MakeUQName("orders", "Code"),
          DefaultConstraint.MakeDFName("orders", "Qty"), ix, index.Name });

      // PostgreSQL keeps 63 characters of a name: longer foreign key names carry a short one.
      var name63 = ForeignKey.MakeFKName(new string('A', 30), new string('B', 26), "Id");
      Assert.Equal(63, name63.Length);
      Assert.Null(new ForeignKey(name63, "T", "dbo", "Id", "C").ShortName);
      Assert.True(new ForeignKey(name63 + "x", "T", "dbo", "Id", "C").ShortName.Length <= 63);
    }

    [Fact]
    public void LookupsFollowTheirOrderAndCase()
    {
      var project = Read(@"<Databases>
  <Database Name='One' Server='S'><Tables><Table Name='T' Schema='s'><Columns><Column Name='First' /></Columns></Table></Tables></Database>
  <Database Name='Two'><Tables><Table Name='T' Schema='s'><Columns><Column Name='Second' /></Columns>
    <ForeignKeys><ForeignKey Name='FK' Column='C' Table='U' TableColumn='Id' /></ForeignKeys></Table></Tables></Database>
</Databases>");

      Assert.Equal("One", project.GetDatabase("one").Name);
      Assert.Null(project.GetDatabase("One", null));
      Assert.Equal("One", project.GetDatabase("ONE", "s").Name);
      Assert.Equal("First", ((Column)project.GetTable("s.T").Columns[0]).Name);
      Assert.Equal("Second", ((Column)project.GetAllTables()["s.T"].Columns[0]).Name);
      Assert.Single(project.GetDatabase("Two").GetReferencedFKs("U", "Id"));
      Assert.Null(project.GetAllViewNames());
    }
  }
}
