using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using GEst.Common;
using GEst.Common.XmlImport;
using GEst.Entities;
using GEst.Expression;
using GEst.Server;
using IXRARIX.Entities;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Server;
using RaldaVia.Server.BL;
using Xunit;

namespace Tests.IesServer
{
	/// <summary>The XML import (IMPORT_XML) of objects described by an import schema's appinfo mappings.</summary>
	[Collection("IXRARIX server")]
	public class XmlImportTests
	{
		static XmlImportTests()
		{
			SchemaEntities.RegisterObjectTypes(new Starter());
		}

		private const string Schema = @"<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema'>
  <xs:element name='root'>
    <xs:annotation><xs:appinfo><map/></xs:appinfo></xs:annotation>
    <xs:complexType><xs:sequence>
      <xs:element name='FILTER' maxOccurs='unbounded'>
        <xs:annotation><xs:appinfo><map Attribute='IES.HIDDEN_FILTER'/></xs:appinfo></xs:annotation>
        <xs:complexType>
          <xs:sequence>
            <xs:element name='LEXEM' type='xs:string' minOccurs='0'>
              <xs:annotation><xs:appinfo><map Attribute='Lexem'/></xs:appinfo></xs:annotation>
            </xs:element>
            <xs:element name='ROLE' minOccurs='0' maxOccurs='unbounded'>
              <xs:annotation><xs:appinfo><map Attribute='HiddenFilterRoless'/></xs:appinfo></xs:annotation>
              <xs:complexType>
                <xs:attribute name='NAME' type='xs:string'>
                  <xs:annotation><xs:appinfo><map Attribute='Roles' ParentKey='RoleName' IsKey='true'/></xs:appinfo></xs:annotation>
                </xs:attribute>
              </xs:complexType>
            </xs:element>
          </xs:sequence>
          <xs:attribute name='NAME' type='xs:string'>
            <xs:annotation><xs:appinfo><map Attribute='Name' IsKey='true' IsUnique='true'/></xs:appinfo></xs:annotation>
          </xs:attribute>
          <xs:attribute name='TYPE' type='xs:string'>
            <xs:annotation><xs:appinfo><map Attribute='FilterType'/></xs:appinfo></xs:annotation>
          </xs:attribute>
          <xs:attribute name='ENTITY' type='xs:string'>
            <xs:annotation><xs:appinfo><map Attribute='Entities' ParentKey='EntName'/></xs:appinfo></xs:annotation>
          </xs:attribute>
        </xs:complexType>
      </xs:element>
    </xs:sequence></xs:complexType>
  </xs:element>
</xs:schema>";

		private const string DeviceSchema = @"<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema'>
  <xs:element name='root'>
    <xs:annotation><xs:appinfo><map/></xs:appinfo></xs:annotation>
    <xs:complexType><xs:sequence>
      <xs:element name='DEVICE' maxOccurs='unbounded'>
        <xs:annotation><xs:appinfo><map Attribute='IXRARIX.EHR_TYPE_MEDICAL_DEVICES'/></xs:appinfo></xs:annotation>
        <xs:complexType>
          <xs:attribute name='ID' type='xs:int'>
            <xs:annotation><xs:appinfo><map Attribute='ID' IsKey='true'/></xs:appinfo></xs:annotation>
          </xs:attribute>
          <xs:attribute name='PARENT' type='xs:int'>
            <xs:annotation><xs:appinfo><map Attribute='PARENT' ParentKey='ID'/></xs:appinfo></xs:annotation>
          </xs:attribute>
        </xs:complexType>
      </xs:element>
    </xs:sequence></xs:complexType>
  </xs:element>
</xs:schema>";

		private static ProcessOutput Import(string xml, out string errors, string schema = Schema)
		{
			var process = new Process("IMPORT_XML");
			process.SetParameterValue("ImportXmlDocument", Encoding.UTF8.GetBytes(xml));
			process.SetParameterValue("SchemaRootElement", ImportXmlUtils.ReadSchema(XmlSchema.Read(new StringReader(schema), null)));
			var output = process.Run();
			errors = (string)output[process];
			return output;
		}

		private static void Start()
		{
			Apartment.ResetRoot();
			ProcessManager.Clear();
			ProcessManager.AddHandler(new GEst.Processes.KernelProcessHandler());
			var starter = new ModuleStarter();
			starter.AddComponent(GEst.Common.Holders.ParametersHolder.Key, typeof(IXRARIX.Server.ParametersHolder));
			starter.AddComponent(new ComponentKey("IES", "XmlImportProcessHandler"), Type.GetType("IXRARIX.Server.XmlImportProcessHandler, IES.Server", true));
			starter.StartSchemas();
			Process.Runner = new ApplicationServer(new string[0]);
			var apartment = new Apartment();
			foreach (string name in new[] { HIDDEN_FILTER._Entity, "IES.SCHET" })
				((ENTITIES)apartment.GetInstance(ENTITIES._Entity, true)).EntName.Value = name;
			((ROLES)apartment.GetInstance(ROLES._Entity, true)).RoleName.Value = "Эксперт";
			apartment.Commit();
		}

		// A file's elements become new objects with their values, choices, parents found by key and child lists; the
		// import log names each object made.
		[Fact]
		public void ImportMakesTheObjectsOfTheFileAndLogsThem()
		{
			Start();

			var output = Import(@"<root>
  <FILTER NAME='Закрытые счета' TYPE='Default' ENTITY='IES.SCHET'><LEXEM>Status = 1</LEXEM><ROLE NAME='Эксперт'/></FILTER>
  <FILTER NAME='Все' TYPE='Interactive'/>
</root>", out string errors);

			Assert.Null(errors);

			Assert.True((bool)output["ObjectsImported"]);
			var filters = Apartment.Root.GetObjects(HIDDEN_FILTER._Entity).Cast<HIDDEN_FILTER>().OrderBy(f => f.Name.Value).ToList();
			Assert.Equal(new[] { "Все", "Закрытые счета" }, filters.Select(f => f.Name.Value));
			Assert.Equal(HIDDEN_FILTER._FilterType.Default, filters[1].FilterType.Value);
			Assert.Equal("Status = 1", filters[1].Lexem.Value);
			Assert.Equal("IES.SCHET", filters[1].Entities.EntName.Value);
			Assert.Equal("Эксперт", ((HIDDEN_FILTER_ROLES)filters[1].HiddenFilterRoless.Single()).Roles.RoleName.Value);
			Assert.Null(filters[0].Entities);
			var log = (ImportLog)Apartment.Root.GetObjects(ImportLog._Entity).Single();
			Assert.Equal(HIDDEN_FILTER._Entity, log.EntityID.EntName.Value);
			Assert.Equal(2, log.Items.Count);
			Assert.All(log.Items.Cast<ImportLogItem>(), item => Assert.Equal((int)ImportAction.New, item.Action.Value));
		}

		// A node whose parent is not found, or whose unique value the store already holds, is returned as an error
		// with the node; with an error in the file nothing of it is saved.
		[Fact]
		public void ErrorsComeBackWithTheirNodesAndNothingIsSaved()
		{
			Start();
			Import("<root><FILTER NAME='Все'/></root>", out _);

			var output = Import("<root><FILTER NAME='Все'/><FILTER NAME='Новый' ENTITY='IES.NONE'/></root>", out string text);

			Assert.False((bool)output["ObjectsImported"]);
			var errors = new XmlDocument();
			errors.LoadXml(text);
			var nodes = errors.DocumentElement.ChildNodes.Cast<XmlElement>().ToList();
			Assert.Equal(2, nodes.Count);
			Assert.Contains("уже существует в БД", nodes[0].GetAttribute("text"));
			Assert.Contains("отсутствует объект Тип объекта", nodes[1].GetAttribute("text"));
			Assert.Equal("Новый", ((XmlElement)nodes[1].FirstChild).GetAttribute("NAME"));
			Assert.Single(Apartment.Root.GetObjects(HIDDEN_FILTER._Entity));
		}
		// A parent read from the store at once, named by an empty key, is reported as missing with its node.
		[Fact]
		public void AParentNamedByAnEmptyKeyIsReportedAsMissing()
		{
			Start();

			var output = Import("<root><FILTER NAME='Новый' ENTITY=''/></root>", out string text, Schema.Replace("ParentKey='EntName'/>", "ParentKey='EntName' IsCache='true'/>"));

			Assert.False((bool)output["ObjectsImported"]);
			var errors = new XmlDocument();
			errors.LoadXml(text);
			Assert.Contains("отсутствует объект Тип объекта", ((XmlElement)errors.DocumentElement.FirstChild).GetAttribute("text"));
			Assert.Empty(Apartment.Root.GetObjects(HIDDEN_FILTER._Entity));
		}

		// A parent read from the store at once and made when missing, named by an empty key, is left empty and the object saved.
		[Fact]
		public void AParentToMakeNamedByAnEmptyKeyIsLeftEmpty()
		{
			Start();

			var output = Import("<root><FILTER NAME='Новый' ENTITY=''/></root>", out string text, Schema.Replace("ParentKey='EntName'/>", "ParentKey='EntName' IsCache='true' CreateIfNotExist='true'/>"));

			Assert.Null(text);
			Assert.True((bool)output["ObjectsImported"]);
			Assert.Null(((HIDDEN_FILTER)Apartment.Root.GetObjects(HIDDEN_FILTER._Entity).Single()).Entities);
		}

		// Two objects of the file that refer to each other by the entity's own parent are both saved, each with the other as parent.
		[Fact]
		public void ObjectsOfTheFileThatReferToEachOtherAreSavedWithTheirParents()
		{
			Start();
			var apartment = new Apartment();
			((ENTITIES)apartment.GetInstance(ENTITIES._Entity, true)).EntName.Value = EHR_TYPE_MEDICAL_DEVICES._Entity;
			apartment.Commit();

			Import("<root><DEVICE ID='1' PARENT='2'/><DEVICE ID='2' PARENT='1'/></root>", out string errors, DeviceSchema);

			Assert.Null(errors);
			var devices = Apartment.Root.GetObjects(EHR_TYPE_MEDICAL_DEVICES._Entity).Cast<EHR_TYPE_MEDICAL_DEVICES>().OrderBy(d => d.ID.Value).ToList();
			Assert.Equal(new[] { 2, 1 }, devices.Select(d => d.PARENT.ID.Value));
		}

		// A root element's stored objects are written as the schema maps them: values, a choice by its text, a parent
		// by its key, a child list as elements.
		[Fact]
		public void ExportWritesTheStoredObjectsAsTheSchemaMapsThem()
		{
			Start();
			Import("<root><FILTER NAME='Закрытые счета' TYPE='Default' ENTITY='IES.SCHET'><LEXEM>Status = 1</LEXEM><ROLE NAME='Эксперт'/></FILTER></root>", out _);
			var process = new Process("EXPORT_XML", "filters.xsd");
			process.SetParameterValue("paramEXPORT_TO_XML", new Dictionary<ElementInfo, Lexem> { { ImportXmlUtils.ReadSchema(XmlSchema.Read(new StringReader(Schema), null)).Childs["FILTER"], null } });

			var output = process.Run();

			var result = (ExportResults)output[process];
			Assert.Equal("filters.XML", result.FileName);
			Assert.True((bool)output["IsFinished"]);
			var xml = new XmlDocument();
			xml.Load(new MemoryStream(result.FileContent));
			var filter = (XmlElement)xml.DocumentElement.SelectSingleNode("FILTER");
			Assert.Equal("Закрытые счета", filter.GetAttribute("NAME"));
			Assert.Equal("Default", filter.GetAttribute("TYPE"));
			Assert.Equal("IES.SCHET", filter.GetAttribute("ENTITY"));
			Assert.Equal("Status = 1", filter.SelectSingleNode("LEXEM").InnerText);
			Assert.Equal("Эксперт", ((XmlElement)filter.SelectSingleNode("ROLE")).GetAttribute("NAME"));
		}

		// The objects a file's elements name by their keys are deleted, and the log says so.
		[Fact]
		public void DeleteByXmlDeletesTheObjectsTheElementsName()
		{
			Start();
			Import("<root><FILTER NAME='Все'/><FILTER NAME='Старый'/></root>", out _);
			var process = new Process("DELETE_BY_XML");
			process.SetParameterValue("ImportXmlDocument", "<root><FILTER NAME='Старый'/><FILTER NAME='Нет такого'/></root>");
			process.SetParameterValue("SchemaRootElement", ImportXmlUtils.ReadSchema(XmlSchema.Read(new StringReader(Schema), null)));

			var output = process.Run();

			Assert.True((bool)output["ObjectsImported"]);
			Assert.Equal("Все", ((HIDDEN_FILTER)Apartment.Root.GetObjects(HIDDEN_FILTER._Entity).Single()).Name.Value);
			var log = Apartment.Root.GetObjects(ImportLog._Entity).Cast<ImportLog>().Single(l => l.Items.Count == 1);
			Assert.Equal((int)ImportAction.Delete, ((ImportLogItem)log.Items[0]).Action.Value);
		}
	}
}
