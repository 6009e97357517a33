using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using GEst.Common;
using GEst.Processes;
using GEst.Processes.LowLevel;
using GEst.Server;
using IXRARIX.Entities;
using IXRARIX.Server;
using RaldaVia.Server.BL;
using Xunit;

namespace Tests.IesServer
{
	/// <summary>
	/// The holders of Server/, filled from the server's store and reached by its process dispatch, and its FLK errors.
	/// </summary>
	[Collection("IXRARIX server")]
	public class ServerHoldersAndFlkTests
	{
		static ServerHoldersAndFlkTests()
		{
			SchemaEntities.RegisterObjectTypes(new Starter());
		}

		private static void StartServer(params BaseHandler[] handlers)
		{
			Apartment.ResetRoot();
			ProcessManager.Clear();
			ProcessManager.AddHandler(new KernelProcessHandler());
			foreach (var handler in handlers)
				ProcessManager.AddHandler(handler);
			RaldaVia.Common.Process.Runner = new ApplicationServer(new string[0]);
		}

		[Fact]
		public void AStoredProcedureCallRunsItsReplacement()
		{
			var holder = new SPReplaceHolder();
			StartServer(holder);
			var replace = SP_REPLACE.GetInstance(true, new Apartment());
			replace.OriginalSPName.Value = "p_schet_calc";
			replace.CurrentSPName.Value = "p_schet_calc_v2";
			KernelInsertProcess.Create(replace).Run();
			holder.Load();

			var replaced = ExecStoredProcedureProcess.Create("p_schet_calc");
			ProcessManager.Run(replaced);
			var kept = ExecStoredProcedureProcess.Create("p_other");
			ProcessManager.Run(kept);

			Assert.Equal("p_schet_calc_v2", replaced.GetParameterValue("ParamSPName"));
			Assert.Equal("p_other", kept.GetParameterValue("ParamSPName"));
		}

		[Fact]
		public void AnFlkErrorKeepsTheRecordKeysOfTheElementsRead()
		{
			var error = new XmlErrorSchet();
			IXmlError keys = error;
			keys.SetAttribute("ZAP", "12");
			keys.SetAttribute("NSCHET", "R-7");
			keys.SetAttribute("IDSP", "31");
			keys.SetAttribute("UNKNOWN", "x");

			var copy = (XmlErrorSchet)((ICloneable)error).Clone();

			Assert.Equal(("12", "12", "R-7", "31"), (error.N_ZAP, error.ID_PAC, error.NSCHET, error.ID_ACT));
			Assert.Equal(("12", "R-7", "31"), (copy.ID_PAC, copy.NSCHET, copy.ID_ACT));
		}

		private static FLK_SCHEMA_ITEM SchemaItem(string name, int condition, int order, FLK_SCHEMA_ITEM parent, FLK_SCHEMA_TYPE type = null)
		{
			var item = FLK_SCHEMA_ITEM.GetInstance(true, new Apartment());
			item.Name.Value = name;
			item.Condition.Value = condition;
			item.OrderNum.Value = order;
			item.FlkSchemaItem = parent;
			item.FlkSchemaType = type;
			KernelInsertProcess.Create(item).Run();
			return item;
		}

		[Fact]
		public void FlkSettingsGiveTheSchemaTheFilesAreCheckedWith()
		{
			StartServer();
			var sum = FLK_SCHEMA_TYPE.GetInstance(true, new Apartment());
			sum.Name.Value = "T_SUM";
			sum.Data_type.Value = 2;
			sum.fractionDigits.Value = 2;
			sum.maxInclusive.Value = "99999.99";
			KernelInsertProcess.Create(sum).Run();
			var root = SchemaItem("ZL_LIST", 1, 0, null);
			var zap = SchemaItem("ZAP", 3, 2, root);
			SchemaItem("NSCHET", 1, 1, root);
			SchemaItem("SUMV", 1, 1, zap, sum);
			var schema = FLK_SCHEMA.GetInstance(true, new Apartment());
			schema.FlkSchemaItem = root;
			KernelInsertProcess.Create(schema).Run();
			var settings = FLK_SETTINGS.GetInstance(true, new Apartment());
			KernelInsertProcess.Create(settings).Run();
			var group = (FLK_SETTINGS_ITEM)BaseObject.GetInstance(FLK_SETTINGS_ITEM._Entity, true);
			group.FlkSettings = settings;
			group.FlkSchema = schema;
			KernelInsertProcess.Create(group).Run();

			var xsd = new SchemaSettings(settings).SchemaGroups.Values.Single();

			var schemas = new XmlSchemaSet();
			schemas.Add(null, XmlReader.Create(new StringReader(xsd)));
			Func<string, List<string>> check = xml =>
			{
				var errors = new List<string>();
				new XDocument(XDocument.Parse(xml)).Validate(schemas, (o, e) => errors.Add(e.Message));
				return errors;
			};
			Assert.Empty(check("<ZL_LIST><NSCHET>7</NSCHET><ZAP><SUMV>10.50</SUMV></ZAP><ZAP><SUMV>1</SUMV></ZAP></ZL_LIST>"));
			Assert.Single(check("<ZL_LIST><NSCHET>7</NSCHET><ZAP><SUMV>100000</SUMV></ZAP></ZL_LIST>"));
			Assert.Single(check("<ZL_LIST><ZAP><SUMV>1</SUMV></ZAP><NSCHET>7</NSCHET></ZL_LIST>"));
		}

		// An XSD loaded as an FLK schema (LOAD_FLK_SCHEMA) keeps a group used before its definition, a simple type
		// declared after its use, and its enumeration joined without an empty alternative.
		[Fact]
		public void AnFlkSchemaIsLoadedWithItsGroupsAndTypesDeclaredLater()
		{
			StartServer();
			string xsd = Path.Combine(Path.GetTempPath(), "FLK" + Guid.NewGuid().ToString("N") + ".xsd");
			System.IO.File.WriteAllText(xsd, "<xs:schema xmlns:xs=\"http://www.w3.org/2001/XMLSchema\">"
				+ "<xs:element name=\"ROOT\"><xs:complexType><xs:sequence><xs:group ref=\"G\" /><xs:element name=\"CODE\" type=\"T_CODE\" />"
				+ "</xs:sequence></xs:complexType></xs:element>"
				+ "<xs:group name=\"G\"><xs:sequence><xs:element name=\"N\" type=\"xs:string\" /></xs:sequence></xs:group>"
				+ "<xs:simpleType name=\"T_CODE\"><xs:restriction base=\"xs:string\"><xs:enumeration value=\"A\" /><xs:enumeration value=\"B\" />"
				+ "<xs:maxLength value=\"1\" /></xs:restriction></xs:simpleType></xs:schema>");

			new FlkSettingsHolder().Prepare(new RaldaVia.Common.Process("LOAD_FLK_SCHEMA", xsd), new RaldaVia.Common.ProcessOutput());

			var schema = (FLK_SCHEMA)Assert.Single(Apartment.Root.GetObjects(FLK_SCHEMA._Entity));
			var items = schema.FlkSchemaItem.FlkSchemaItems.Cast<FLK_SCHEMA_ITEM>().ToList();
			Assert.Equal(new[] { "N", "CODE" }, items.Select(i => i.Name.Value));
			Assert.Equal("A|B", items[1].FlkSchemaType.Valid.Value);
			System.IO.File.Delete(xsd);
		}

		// A bulk-load mapping (LOAD_FLK_SCHEMA, not .xsd) gives each element its attribute type, the first one too.
		[Fact]
		public void ABulkMappingGivesTheFirstElementOfATypeItsType()
		{
			StartServer();
			string xml = Path.Combine(Path.GetTempPath(), "FLK" + Guid.NewGuid().ToString("N") + ".xml");
			System.IO.File.WriteAllText(xml, "<Schema xmlns:sql=\"urn:schemas-microsoft-com:xml-sql\"><AttributeType name=\"T\" sql:datatype=\"int\" />"
				+ "<ElementType name=\"ROOT\" sql:is-constant=\"1\"><element type=\"T\" /><element type=\"T\" /></ElementType></Schema>");

			new FlkSettingsHolder().Prepare(new RaldaVia.Common.Process("LOAD_FLK_SCHEMA", xml), new RaldaVia.Common.ProcessOutput());

			var schema = (FLK_SCHEMA)Assert.Single(Apartment.Root.GetObjects(FLK_SCHEMA._Entity));
			var items = schema.FlkSchemaItem.FlkSchemaItems.Cast<FLK_SCHEMA_ITEM>().ToList();
			Assert.Equal(new[] { "T", "T" }, items.Select(i => i.FlkSchemaType?.Name.Value));
			System.IO.File.Delete(xml);
		}

		// A field of type code 4 (an identifier) is restricted to a type the XSD language has.
		[Fact]
		public void AnIdentifierFieldGivesAnXsdThatCompiles()
		{
			StartServer();
			string type = new SchemaSettings(FLK_SETTINGS.GetInstance(true, new Apartment())).CaseDataType(4);

			var schemas = new XmlSchemaSet();
			schemas.Add(null, XmlReader.Create(new StringReader("<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema'><xs:simpleType name='T_ID'><xs:restriction base='xs:" + type + "' /></xs:simpleType></xs:schema>")));
			schemas.Compile();
		}

		[Fact]
		public void AnExportAsksForTheUserQueriesOfItsParameters()
		{
			StartServer(new IXRARIX.Server.Scoped.Handlers.CollectExportParamsScopedHandler());
			var export = new RaldaVia.Common.Process("ExportDataProcess", null);
			var year = new GEst.Expression.UserQueryOperand(GEst.Common.DataType.Int, "Отчетный год");
			var month = new GEst.Expression.UserQueryOperand(GEst.Common.DataType.Int, "Отчетный месяц");
			var collect = new RaldaVia.Common.Process("CollectExportParamsProcess", export);
			collect.SetParameterValue("RequiredParams", new GEst.Expression.LexemList(year,
				new GEst.Expression.Criterion(SP_REPLACE.siaOriginalSPName, month), new GEst.Expression.ConstOperand(1)));

			var output = ProcessManager.Run(collect);

			Assert.Equal(new[] { year, month }, (List<GEst.Expression.UserQueryOperand>)output[export]);
		}

		[Fact]
		public void AVictimCreatedOnTheWebIsTakenFromItsInsuredPerson()
		{
			StartServer(new IXRARIX.Server.Scoped.Handlers.RaVictimInitializer());
			var insured = INSURED.GetInstance(true, new Apartment());
			insured.LastName.Value = "Иванов";
			insured.ENP.Value = "4256789012345678";
			KernelInsertProcess.Create(insured).Run();
			var orphan = RA_VICTIM.GetInstance(true, new Apartment());
			var victim = RA_VICTIM.GetInstance(true, new Apartment());
			victim.Insured = (INSURED)BaseObject.GetInstance(INSURED._Entity, insured.PrimaryKey);

			var refused = Assert.Throws<RaldaVia.Exceptions.ClientInformationException>(() => ProcessManager.Run(new RaldaVia.Common.Process("WebCreateObjectProcess", orphan)));
			ProcessManager.Run(new RaldaVia.Common.Process("WebCreateObjectProcess", victim));

			Assert.Contains("застрахованное лицо", refused.Message);
			Assert.Equal(("Иванов", "4256789012345678"), (victim.FAM_POST.Value, victim.ENP.Value));
		}

		private static T Stored<T>(T bo) where T : BaseObject
		{
			KernelInsertProcess.Create(bo).Run();
			return bo;
		}

		[Fact]
		public void PolicyTasksOfOneInsurerGoToOneStopList()
		{
			StartServer(new PolicyTaskProcessHandler(), new GEst.Processes.GenerateNumberHandler());
			var smo = F002_SMO.GetInstance(true, new Apartment());
			smo.SMOCOD.Value = "42001";
			// A new policy takes its period from the temporary-policy holder: this one is made with its key.
			var policy = (INSURED_POLICY)new Apartment().GetInstance(INSURED_POLICY._Entity, Guid.NewGuid());
			policy.SMO = smo;
			Stored(policy);
			var lost = R001_CHANGE_REASON.GetInstance(true, new Apartment());
			lost.Kod.Value = "П022";
			var other = R001_CHANGE_REASON.GetInstance(true, new Apartment());
			other.Kod.Value = "П021";
			Func<R001_CHANGE_REASON, int, POLICY_TASK> task = (reason, type) =>
			{
				var t = POLICY_TASK.GetInstance(true, new Apartment());
				t.InsuredPolicy = policy;
				t.R001ChangeReason = reason;
				t.TaskType.Value = type;
				return Stored(t);
			};
			var first = task(lost, 0);
			var second = task(other, 0);
			var skipped = task(lost, 1);

			ProcessManager.Run(new RaldaVia.Common.Process("PolicyTaskProcess", new[] { first.PolicyTaskID.Value, second.PolicyTaskID.Value, skipped.PolicyTaskID.Value }));

			Func<POLICY_TASK, POLICY_TASK> read = t => POLICY_TASK.GetInstance(t.PolicyTaskID.Value, new Apartment());
			var stopList = read(first).StopList;
			Assert.Equal("S420010" + DateTime.Now.ToString("MMyy") + "0001", stopList.FILENAME.Value);
			Assert.Equal(stopList.PrimaryKey, read(second).StopList.PrimaryKey);
			Assert.Equal(("2.4", "2.2"), (read(first).StopListReason.Value, read(second).StopListReason.Value));
			Assert.Null(read(skipped).StopList);
		}

		// With WELTELIN loaded too (its builder numbers on SQL Server), an IES entity's number is IES's.
		[Fact]
		public void AnIesNumberIsNotTakenByWeltelinsNumbering()
		{
			StartServer(new GEst.Processes.GenerateNumberHandler());
			var starter = new RaldaVia.Server.ModuleStarter();
			var weltelin = new Weltelin.WeltelinPlugin(starter);
			starter.Extenders.Add(weltelin);
			weltelin.InitializeResources();

			Assert.Equal(1, GenerateNumberProceses.Run(STOP_LIST._Entity, "StopList-1"));
			Assert.Equal(2, GenerateNumberProceses.Run(STOP_LIST._Entity, "StopList-1"));
		}

		[Fact]
		public void TheClientBrowsesUploadsAndDownloadsServerFiles()
		{
			StartServer(new IXRARIX.Server.Handlers.FileAccessProcessHandler());
			var folder = Directory.CreateDirectory(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "s008b-" + Guid.NewGuid()));
			folder.CreateSubdirectory("acts");
			var file = System.IO.Path.Combine(folder.FullName, "a.xml");
			try
			{
				var upload = new RaldaVia.Common.Process("FileAccessProcessUpload", null);
				upload.SetParameterValue("FileName", file);
				upload.SetParameterValue("Content", new byte[] { 1, 2, 3 });
				ProcessManager.Run(upload);
				var get = new RaldaVia.Common.Process("FileAccessProcessGet", null);
				get.SetParameterValue("Folder", new IXRARIX.Processes.FileAccessProcess.FolderRequest { Type = IXRARIX.Processes.FileAccessProcess.DefualtFolders.GetFs, Path = folder.FullName });
				var listing = (IXRARIX.Processes.FileAccessProcess.FolderResponse)ProcessManager.Run(get)[get];
				var download = new RaldaVia.Common.Process("FileAccessProcessDownload", null);
				download.SetParameterValue("FileName", listing.Files.Single().FullName);

				Assert.Equal("acts", listing.Folders.Single().Name);
				Assert.Equal(new byte[] { 1, 2, 3 }, (byte[])ProcessManager.Run(download)[download]);
			}
			finally
			{
				folder.Delete(true);
			}
		}
	}
}
