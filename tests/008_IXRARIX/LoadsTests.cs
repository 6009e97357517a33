using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using GEst.Common;
using GEst.Processes;
using GEst.Processes.LowLevel;
using GEst.Server;
using IXRARIX.Entities;
using IXRARIX.Server;
using File = System.IO.File;
using RaldaVia.Common;
using RaldaVia.Server;
using RaldaVia.Server.BL;
using Xunit;

namespace Tests.IesServer
{
	/// <summary>
	/// The invoice loads: the FLK check of a file against its schema, and the invoice register handlers run by the
	/// server's dispatch on objects kept in its store.
	/// </summary>
	[Collection("IXRARIX server")]
	public class LoadsTests
	{
		static LoadsTests()
		{
			SchemaEntities.RegisterObjectTypes(new Starter());
		}

		/// <summary>A server with the named handlers of IES.Server added as components under their keys.</summary>
		private static void StartServer(params string[] handlers)
		{
			Apartment.ResetRoot();
			ProcessManager.Clear();
			ProcessManager.AddHandler(new KernelProcessHandler());
			var starter = new ModuleStarter();
			foreach (var name in handlers)
			{
				var type = typeof(DataLoadUtils).Assembly.GetType(name, true);
				starter.AddComponent((ComponentKey)type.GetField("Key")?.GetValue(null) ?? new ComponentKey("IES", type.Name), type);
			}
			starter.StartSchemas();
			Process.Runner = new ApplicationServer(new string[0]);
		}

		private const string Xsd = @"<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema'>
  <xs:simpleType name='DATE'>
    <xs:annotation><xs:appinfo>904</xs:appinfo><xs:documentation>Неверный формат даты</xs:documentation></xs:annotation>
    <xs:restriction base='xs:date' />
  </xs:simpleType>
  <xs:element name='ZL_LIST'><xs:complexType><xs:sequence>
    <xs:element name='SCHET'><xs:complexType><xs:sequence>
      <xs:element name='NSCHET' type='xs:string' />
      <xs:element name='DSCHET' type='DATE' />
    </xs:sequence></xs:complexType></xs:element>
  </xs:sequence></xs:complexType></xs:element>
</xs:schema>";

		[Fact]
		public void FlkCheckGivesTheSchemaCodeAndTextAndTheProtocolNamesTheElement()
		{
			string xsd = Path.GetTempFileName();
			File.WriteAllText(xsd, Xsd);
			try
			{
				byte[] content = Encoding.UTF8.GetBytes("<ZL_LIST><SCHET><NSCHET>12</NSCHET><DSCHET>31.01.2024</DSCHET></SCHET></ZL_LIST>");

				var errors = DataLoadUtils.CheckFileByXsdAndCollectErrors(xsd, content);

				var error = Assert.Single(errors);
				Assert.Equal("904", error.Code);
				Assert.Equal("Неверный формат даты", error.Message);
				var protocol = DataLoadUtils.CreateErrFile(errors, "HM123.XML");
				Assert.Equal("904", protocol.SelectSingleNode("/FLK_P/PR/OSHIB").InnerText);
				Assert.Equal("DSCHET", protocol.SelectSingleNode("/FLK_P/PR/IM_POL").InnerText);
				Assert.NotNull(protocol.SelectSingleNode("/FLK_P/PR/CONT_ER"));
				Assert.Null(DataLoadUtils.CreateErrFile(DataLoadUtils.CheckFileByXsdAndCollectErrors(xsd,
					Encoding.UTF8.GetBytes("<ZL_LIST><SCHET><NSCHET>12</NSCHET><DSCHET>2024-01-31</DSCHET></SCHET></ZL_LIST>")), "HM123.XML"));
			}
			finally
			{
				File.Delete(xsd);
			}
		}

		[Fact]
		public void CloseSchetClosesOnceAndKeepsTheFirstCloseDate()
		{
			StartServer("IXRARIX.Server.SchetReestrProcessHandler");
			var schet = (OMS_SCHET)BaseObject.GetInstance("IES.OMS_SCHET", true);
			KernelInsertProcess.Create(schet).Run();

			var close = new Process("CloseSchet", schet);
			close.SetParameterValue("CloseDate", new DateTime(2024, 2, 1));
			close.Run();
			var again = new Process("CloseSchet", schet);
			again.SetParameterValue("CloseDate", new DateTime(2024, 3, 1));
			again.Run();

			Assert.Equal(1, ((SCHET)BaseObject.GetInstance(schet.DataName, schet.PrimaryKey)).Status.Value);
			var closeInfo = (REESTR_CLOSE_INFO)Assert.Single(Apartment.Root.GetObjects("IES.REESTR_CLOSE_INFO"));
			Assert.Equal(new DateTime(2024, 2, 1), closeInfo.CloseDate.Value);
		}

		[Fact]
		public void SetHoldDateOnAnAccomplishedCaseDatesEachOfItsCases()
		{
			StartServer("IXRARIX.Server.SchetReestrProcessHandler");
			var accomplished = (SCHET_SLUCH_ACCOMPLISHED)BaseObject.GetInstance("IES.SCHET_SLUCH_ACCOMPLISHED", true);
			var first = (SCHET_SLUCH)accomplished.SchetSluchs.AddNewChild();
			var second = (SCHET_SLUCH)accomplished.SchetSluchs.AddNewChild();
			KernelInsertProcess.Create(accomplished).Run();

			var process = new Process("SetHoldDate", accomplished);
			process.SetParameterValue("HoldDate", new DateTime(2024, 4, 15));
			process.Run();

			Assert.Equal(new DateTime(2024, 4, 15), ((SCHET_SLUCH)BaseObject.GetInstance(first.DataName, first.PrimaryKey)).HoldDate.Value);
			Assert.Equal(new DateTime(2024, 4, 15), ((SCHET_SLUCH)BaseObject.GetInstance(second.DataName, second.PrimaryKey)).HoldDate.Value);
		}

		[Fact]
		public void ReloadSchetListsAnInvoiceWithoutFileAndReloadsNothing()
		{
			StartServer("IXRARIX.Server.Handlers.ReloadSchetProcessHandler");
			var apartment = new Apartment();
			COMPANY_SETTINGS.GetInstance(true, apartment).Company = COMPANY.GetInstance(true, apartment);
			apartment.Commit();
			new CompanySettingsHolder().Load();
			var schet = (OMS_SCHET)BaseObject.GetInstance("IES.OMS_SCHET", true);
			KernelInsertProcess.Create(schet).Run();

			var process = new Process("ReloadSchet", new List<Guid> { schet.SchetID.Value });
			process.SetParameterValue("FromWebApi", true);
			var output = process.Run();

			var text = ((ProcessResultInfo)output[ProcessResultInfo.OutputKey]).Message;
			Assert.Contains("Счета без файлов (1):", text);
			Assert.DoesNotContain("Счета отправленные на перезагрузку", text);
			Assert.False(output.Contains(process));
		}

		[Fact]
		public void LoadHistoryWithoutStoredFilesIsNotReimported()
		{
			StartServer("IXRARIX.Server.Handlers.LoadHistoryProcessHandler");
			var history = (LOAD_HISTORY)BaseObject.GetInstance("IES.LOAD_HISTORY", true);
			KernelInsertProcess.Create(history).Run();

			var error = Assert.Throws<RaldaVia.Exceptions.ClientInformationException>(() => new Process("LoadHistoryProcessImport", history).Run());
			Assert.Equal("История загрузок не содержит загруженного файла!", error.Message);
		}

		/// <summary>The database's stored procedures: the parameters of each call by name.</summary>
		private class ProcedureCalls : BaseHandler
		{
			public readonly List<KeyValuePair<string, System.Collections.IDictionary>> Calls = new List<KeyValuePair<string, System.Collections.IDictionary>>();

			public override List<ProcessKey> GetProcessKeys()
			{
				var keys = base.GetProcessKeys();
				keys.Add(new ProcessKey(ExecStoredProcedureProcess.Name, null));
				return keys;
			}

			public override void Execute(Process process, ProcessOutput processOutput)
			{
				Calls.Add(new KeyValuePair<string, System.Collections.IDictionary>((string)process.GetParameterValue("ParamSPName"),
					(System.Collections.IDictionary)process.GetParameterValue("Parameters")));
			}
		}

		[Fact]
		public void StopListLoadClosesTheOpenPoliciesOfItsItemsByTheConfiguredReasons()
		{
			StartServer("IXRARIX.Server.ImportTFOMSXmlFilesProcessHandler");
			var procedures = new ProcedureCalls();
			ProcessManager.AddHandler(procedures);
			string settings = DataLoadUtils.GetImportSettingsPath();
			Directory.CreateDirectory(settings);
			File.WriteAllText(DataLoadUtils.GetXmlFileNameWithPath("stoplist.xsd"), @"<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema'>
  <xs:element name='SL'><xs:complexType><xs:sequence><xs:element name='ZAP' type='xs:string' maxOccurs='unbounded' /></xs:sequence></xs:complexType></xs:element>
</xs:schema>");
			try
			{
				var apartment = new Apartment();
				var user = (USERS)apartment.GetInstance("IES.USERS", true);
				user.Branch = (BRANCH)apartment.GetInstance("IES.BRANCH", true);
				user.Branch.Company = (COMPANY)apartment.GetInstance("IES.COMPANY", true);
				user.Branch.Company.CompanySettings = (COMPANY_SETTINGS)apartment.GetInstance("IES.COMPANY_SETTINGS", true);
				var reason = (COMPANY_STOP_LIST_SETTINGS)user.Branch.Company.CompanySettings.CompanyStopListSettings.AddNewChild();
				reason.REASON.Value = 3;
				reason.ActionType.Value = (int)StopListDirectionEnum.FromRspToCompany;
				reason.R001ChangeReason = (R001_CHANGE_REASON)apartment.GetInstance("IES.R001_CHANGE_REASON", true);
				var stoplist = (STOP_LIST)apartment.GetInstance("IES.STOP_LIST", true);
				STOP_LIST_ITEM Item(int number, DateTime? closed)
				{
					var item = (STOP_LIST_ITEM)apartment.GetInstance("IES.STOP_LIST_ITEM", true);
					item.StopList = stoplist;
					item.DSTOP.Value = new DateTime(2024, 5, 20);
					item.Reason = (STOP_LIST_ERROR)apartment.GetInstance("IES.STOP_LIST_ERROR", true);
					item.Reason.Number.Value = number;
					item.InsuredPolicy = (INSURED_POLICY)apartment.GetInstance(INSURED_POLICY._Entity, Guid.NewGuid());
					if (closed != null)
						item.InsuredPolicy.DateStop.Value = closed.Value;
					return item;
				}
				var open = Item(3, null);
				var closedBefore = Item(3, new DateTime(2024, 1, 1));
				var otherReason = Item(7, null);
				apartment.Commit();
				LocalConfiguration.CurrentUser = user;

				var process = new Process("ImportTFOMSXmlFilesProcess", stoplist);
				process.SetParameterValue("FileToLoad", Encoding.UTF8.GetBytes("<SL><ZAP>1</ZAP></SL>"));
				process.SetParameterValue("IsArchive", false);
				process.SetParameterValue("FileName", "SL0124.xml");
				process.Run();

				STOP_LIST_ITEM Stored(STOP_LIST_ITEM item) => (STOP_LIST_ITEM)BaseObject.GetInstance(item.DataName, item.PrimaryKey);
				open = Stored(open);
				closedBefore = Stored(closedBefore);
				otherReason = Stored(otherReason);
				var call = Assert.Single(procedures.Calls);
				Assert.Equal("sp_StopListLoad", call.Key);
				Assert.Equal("<SL><ZAP>1</ZAP></SL>", call.Value["stoplistxml"]);
				Assert.Equal(new DateTime(2024, 5, 20), open.InsuredPolicy.DateStop.Value);
				Assert.Same(reason.R001ChangeReason, open.InsuredPolicy.ChangeReason);
				Assert.Equal((int)StopListResult.APPLY, open.StopListResult.Value);
				Assert.Equal(new DateTime(2024, 1, 1), closedBefore.InsuredPolicy.DateStop.Value);
				Assert.Equal((int)StopListResult.AVAIL, closedBefore.StopListResult.Value);
				Assert.True(otherReason.InsuredPolicy.DateStop.IsNull);
				Assert.Equal("SL0124.xml", stoplist.XmlFile.Name.Value);

				process = new Process("ImportTFOMSXmlFilesProcess", stoplist);
				process.SetParameterValue("FileToLoad", Encoding.UTF8.GetBytes("<SL />"));
				process.SetParameterValue("IsArchive", false);
				process.SetParameterValue("FileName", "SL0224.xml");
				Assert.Throws<ArgumentException>(() => process.Run());
				Assert.Single(procedures.Calls);
			}
			finally
			{
				LocalConfiguration.CurrentUser = null;
				File.Delete(DataLoadUtils.GetXmlFileNameWithPath("stoplist.xsd"));
			}
		}

		// A report list uploaded as its F file alone (the records the check refused) loads that file.
		[Fact]
		public void AReportListOfAnFFileAloneLoadsIt()
		{
			StartServer("IXRARIX.Server.ImportTFOMSXmlFilesProcessHandler");
			var procedures = new ProcedureCalls();
			ProcessManager.AddHandler(procedures);
			var replist = (REP_LIST)new Apartment().GetInstance("IES.REP_LIST", true);

			var process = new Process("ImportTFOMSXmlFilesProcess", replist);
			process.SetParameterValue("FileToLoad", Encoding.UTF8.GetBytes("<FLK_P><PR /></FLK_P>"));
			process.SetParameterValue("IsArchive", false);
			process.SetParameterValue("FileName", "F450001_240101.xml");
			process.Run();

			var call = Assert.Single(procedures.Calls);
			Assert.Equal("sp_FlkListLoad", call.Key);
			Assert.Equal("<FLK_P><PR /></FLK_P>", call.Value["replistxml"]);
		}
	}
}
