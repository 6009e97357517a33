using System;
using System.IO;
using System.Linq;
using GEst.Common;
using IXRARIX.Entities;
using IXRARIX.Server;
using RaldaVia.Common;
using RaldaVia.Server;
using RaldaVia.Server.BL;
using GEst.Server;
using Xunit;
using File = System.IO.File;

namespace Tests.IesServer
{
	/// <summary>SIMPLE_XML_IMPORT: an invoice made from a header file and a personal-data file by their schemas' mappings.</summary>
	[Collection("IXRARIX server")]
	public class SimpleXmlImportTests
	{
		static SimpleXmlImportTests()
		{
			SchemaEntities.RegisterObjectTypes(new Starter());
		}

		private static string Map(string attribute)
		{
			return "<xs:annotation><xs:appinfo><map Attribute='" + attribute + "'/></xs:appinfo></xs:annotation>";
		}

		private static string Element(string name, string attribute, string content = null)
		{
			return "<xs:element name='" + name + "' minOccurs='0' maxOccurs='unbounded'>" + (attribute == null ? "" : Map(attribute))
				+ (content == null ? "" : "<xs:complexType><xs:sequence>" + content + "</xs:sequence></xs:complexType>") + "</xs:element>";
		}

		private static GEst.Common.XmlImport.ElementInfo Schema(string root)
		{
			string file = Path.GetTempFileName();
			File.WriteAllText(file, "<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema'>"
				+ new System.Text.RegularExpressions.Regex(" minOccurs='0' maxOccurs='unbounded'").Replace(root, "", 1) + "</xs:schema>");
			try
			{
				return DataLoadUtils.ReadSchemaForBill(file);
			}
			finally
			{
				File.Delete(file);
			}
		}

		// The header's records and cases are made in the invoice's lists; a person's data goes to the record whose
		// N_ZAP is its ID_PAC (a person of no record is skipped); the invoice is dated as received now.
		[Fact]
		public void InvoiceIsMadeFromTheHeaderAndItsRecordsGetThePersonsData()
		{
			Apartment.ResetRoot();
			ProcessManager.Clear();
			var starter = new ModuleStarter();
			starter.AddComponent(new ComponentKey("IES", "SimpleXmlImportProcessHandler"), Type.GetType("IXRARIX.Server.Handlers.SimpleXmlImportProcessHandler, IES.Server", true));
			starter.StartSchemas();
			Process.Runner = new ApplicationServer(new string[0]);
			var header = Schema(Element("ZL_LIST", OMS_SCHET._Entity,
				Element("ZGLV", null, Element("VERSION", "VERSION"))
				+ Element("SCHET", null, Element("CODE", "CODE") + Element("NSCHET", "NSCHET"))
				+ Element("ZAP", OMS_SCHET_ZAP._Entity, Element("N_ZAP", "N_ZAP")
					+ Element("SLUCH", "SchetSluchs", Element("IDCASE", "IDCASE") + Element("SUMV", "SUMV")))));
			var persons = Schema(Element("PERS_LIST", null,
				Element("PERS", OMS_SCHET_ZAP._Entity, Element("ID_PAC", null) + Element("FAM", "FAM") + Element("DR", "DR"))));

			var process = new Process("SIMPLE_XML_IMPORT");
			process.SetParameterValue("H_FILE", @"<ZL_LIST><ZGLV><VERSION>3.2</VERSION></ZGLV><SCHET><CODE>7</CODE><NSCHET>12</NSCHET></SCHET>
<ZAP><N_ZAP>1</N_ZAP><SLUCH><IDCASE>5</IDCASE><SUMV>1500.50</SUMV></SLUCH></ZAP><ZAP><N_ZAP>2</N_ZAP></ZAP></ZL_LIST>");
			process.SetParameterValue("L_FILE", @"<PERS_LIST><PERS><ID_PAC>2</ID_PAC><FAM>Иванов</FAM><DR>1980-05-01</DR></PERS>
<PERS><ID_PAC>9</ID_PAC><FAM>Никто</FAM></PERS></PERS_LIST>");
			process.SetParameterValue("H_XSD", header);
			process.SetParameterValue("L_XSD", persons);
			var schet = (OMS_SCHET)process.Run()[process];

			Assert.Equal("3.2", schet.VERSION.Value);
			Assert.Equal("12", schet.NSCHET.Value);
			Assert.Equal(DateTime.Today, schet.ReceivedDate.Value);
			var zaps = schet.SchetZaps.Cast<OMS_SCHET_ZAP>().ToList();
			Assert.Equal(new[] { 1, 2 }, zaps.Select(z => z.N_ZAP.Value));
			var sluch = (SCHET_SLUCH)zaps[0].SchetSluchs.Single();
			Assert.Equal(1500.50m, sluch.SUMV.Value);
			Assert.Null(zaps[0].FAM.Value);
			Assert.Equal("Иванов", zaps[1].FAM.Value);
			Assert.Equal(new DateTime(1980, 5, 1), zaps[1].DR.Value);
		}
	}
}
