using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Linq;
using GEst.Common;
using GEst.Processes;
using GEst.Server;
using IXRARIX.Entities;
using IXRARIX.Entities.ViewModels.UnloadSchet;
using IXRARIX.Server;
using RabbitMQ.Client;
using RaldaVia.Common;
using RaldaVia.Server;
using RaldaVia.Server.BL;
using Xunit;

namespace Tests.IesServer
{
	/// <summary>
	/// The invoices' unload for a period (UnloadSchetProcess with the client's UnloadSchetSettings), run by
	/// SchetUnloadToDataBusProcessHandler under the starter's key.
	/// </summary>
	[Collection("IXRARIX server")]
	public class SchetUnloadTests
	{
		static SchetUnloadTests()
		{
			SchemaEntities.RegisterObjectTypes(new Starter());
		}

		/// <summary>sp_GetSchetOmsXml on this machine: one register XML per invoice, named after the invoice's key.</summary>
		private class SchetXmlProcedure : BaseHandler
		{
			public override List<ProcessKey> GetProcessKeys()
			{
				var keys = base.GetProcessKeys();
				keys.Add(new ProcessKey(ExecStoredProcedureProcess.Name, null));
				return keys;
			}

			public override void Execute(Process process, ProcessOutput processOutput)
			{
				var schetId = ((System.Collections.IDictionary)process.GetParameterValue("Parameters"))["SchetID"];
				var table = new DataTable();
				table.Columns.Add("fname");
				table.Columns.Add("xml");
				table.Rows.Add("HM" + schetId + ".XML", "<ZL_LIST><SCHET>" + schetId + "</SCHET></ZL_LIST>");
				var handlers = (ExecStoredProcedureProcess.ResultHandler[])process.GetParameterValue("ResultHandlers");
				handlers[0](process, processOutput, table.CreateDataReader());
			}
		}

		private static void StartServer()
		{
			Apartment.ResetRoot();
			ProcessManager.Clear();
			ProcessManager.AddHandler(new KernelProcessHandler());
			ProcessManager.AddHandler(new SchetXmlProcedure());
			var starter = new ModuleStarter();
			starter.AddComponent(SPReplaceHolder.Key, typeof(SPReplaceHolder));
			starter.AddComponent(SchetUnloadToDataBusProcessHandler.Key, typeof(SchetUnloadToDataBusProcessHandler));
			starter.AddComponent(SchetUnloadProcess.Key, typeof(SchetUnloadProcess));
			starter.StartSchemas();
			Process.Runner = new ApplicationServer(new string[0]);
		}

		private static OMS_SCHET Schet(Apartment apartment, string fileName, string mcod, DateTime closeDate)
		{
			var mo = F003_MO.GetInstance(true, apartment);
			mo.MCOD.Value = mcod;
			var smo = F002_SMO.GetInstance(true, apartment);
			smo.SMOCOD.Value = "45001";
			var close = REESTR_CLOSE_INFO.GetInstance(true, apartment);
			close.CloseDate.Value = closeDate;
			var schet = OMS_SCHET.GetInstance(true, apartment);
			schet.SchetID.Value = Guid.NewGuid();
			schet.FILENAME.Value = fileName;
			schet.CODE_MO = mo;
			schet.PLAT = smo;
			schet.ReestrCloseInfo = close;
			return schet;
		}

		[Fact]
		public void InvoicesClosedInThePeriodAreUnloadedAsZipsUnderTheRecipientsNames()
		{
			StartServer();
			var apartment = new Apartment();
			var inPeriod = Schet(apartment, "HM150007S45001_2603", "150007", new DateTime(2026, 3, 31, 18, 0, 0));
			Schet(apartment, "HM150008S45001_2604", "150008", new DateTime(2026, 4, 1));
			apartment.Commit();

			// the client's settings: March, MO's and insurer's copies, the insurer's under a name made of the invoice
			var settings = new UnloadSchetSettings { DateBegin = new DateTime(2026, 3, 1), DateEnd = new DateTime(2026, 3, 31), IsMO = true, IsSMO = true };
			settings.FileNameSmoLexemString = "FILENAME";
			Assert.True(settings.ResolveUserQueryOperands());
			var process = new Process("UnloadSchetProcess");
			process.SetParameterValue("UnloadSchetSettingsParam", settings);

			var files = (Dictionary<string, byte[]>)process.Run()[process];

			var zipName = "HM" + inPeriod.SchetID.Value + ".ZIP";
			Assert.Equal(new[] { "150007/" + zipName, "HM150007S45001_2603" }, files.Keys.OrderBy(k => k).ToArray());
			using (var zip = new ZipArchive(new MemoryStream(files["150007/" + zipName])))
			using (var reader = new StreamReader(zip.Entries.Single().Open()))
				Assert.Contains("<SCHET>" + inPeriod.SchetID.Value + "</SCHET>", reader.ReadToEnd());

			// with no recipient (ByFolder) nothing is made
			settings.UnloadType = UnloadType.ByFolder;
			var byFolder = new Process("UnloadSchetProcess");
			byFolder.SetParameterValue("UnloadSchetSettingsParam", settings);
			Assert.Null(byFolder.Run()[byFolder]);
		}

		// The economist's unload (UnloadSchetsProcess, as EconomistOMSClientModule sends it): the period's zips by insurer,
		// then by MO.
		[Fact]
		public void TheEconomistsUnloadGivesThePeriodsZipsByInsurerAndMo()
		{
			StartServer();
			var apartment = new Apartment();
			var inPeriod = Schet(apartment, "HM150007S45001_2603", "150007", new DateTime(2026, 3, 31, 18, 0, 0));
			Schet(apartment, "HM150008S45001_2604", "150008", new DateTime(2026, 4, 1));
			apartment.Commit();
			var process = new Process("UnloadSchetsProcess");
			process.SetParameterValue("DateBegin", new DateTime(2026, 3, 1));
			process.SetParameterValue("DateEnd", new DateTime(2026, 3, 31));

			var result = (System.Collections.Hashtable)process.Run()[process];

			var files = (System.Collections.Hashtable)((System.Collections.Hashtable)result["45001"])["FILES"];
			var zip = Assert.Single((List<System.Collections.DictionaryEntry>)files["150007"]);
			Assert.Equal(("HM" + inPeriod.SchetID.Value + ".zip", 1), ((string)zip.Key, files.Count));
		}

		// The register XML in an unloaded zip declares the encoding its bytes are in, so an XML reader loads it.
		[Fact]
		public void AnUnloadedRegisterXmlLoadsInTheEncodingItDeclares()
		{
			StartServer();
			var apartment = new Apartment();
			var schet = Schet(apartment, "HM150007S45001_2603", "150007", new DateTime(2026, 3, 31));
			apartment.Commit();
			var process = new Process("UnloadSchetsProcess");
			process.SetParameterValue("DateBegin", new DateTime(2026, 3, 1));
			process.SetParameterValue("DateEnd", new DateTime(2026, 3, 31));

			var files = (System.Collections.Hashtable)((System.Collections.Hashtable)((System.Collections.Hashtable)process.Run()[process])["45001"])["FILES"];

			var zip = Assert.Single((List<System.Collections.DictionaryEntry>)files["150007"]);
			using (var archive = new ZipArchive(new MemoryStream((byte[])zip.Value)))
			{
				var xml = new System.Xml.XmlDocument();
				xml.Load(archive.Entries.Single().Open());
				Assert.Equal(schet.SchetID.Value.ToString(), xml.SelectSingleNode("ZL_LIST/SCHET").InnerText);
			}
		}

		// One invoice sent to the fund's integration bus (the local broker, .ci/run starts it): its register zip, to the
		// exchange of the company settings' IntegrationBusQueue, under the insurer's code.
		[Fact]
		public void AnInvoiceGoesToTheIntegrationBusAsItsRegisterZipUnderTheInsurersCode()
		{
			StartServer();
			var apartment = new Apartment();
			var schet = Schet(apartment, "HM150007S45001_2603", "150007", new DateTime(2026, 3, 31));
			var settings = COMPANY_SETTINGS.GetInstance(true, apartment);
			settings.CompanySettingsID.Value = Guid.NewGuid();
			settings.RCSServer.Value = "127.0.0.1";
			settings.RCSUserName.Value = "guest";
			settings.RCSPassword.Value = "guest";
			settings.IntegrationBusQueue.Value = "ies.schet-unload";
			var company = COMPANY.GetInstance(true, apartment);
			company.Smo = schet.PLAT;
			settings.Company = company;
			company.CompanySettings = settings;
			var user = USERS.GetInstance(true, apartment);
			user.Branch = BRANCH.GetInstance(true, apartment);
			user.Branch.Company = company;
			apartment.Commit();
			new CompanySettingsHolder().Load();

			var factory = new ConnectionFactory { HostName = "127.0.0.1", UserName = "guest", Password = "guest" };
			using (var connection = factory.CreateConnection())
			using (var channel = connection.CreateModel())
			{
				channel.ExchangeDeclare("ies.schet-unload", ExchangeType.Topic);
				string queue = channel.QueueDeclare().QueueName;
				channel.QueueBind(queue, "ies.schet-unload", "#");
				LocalConfiguration.CurrentUser = user;
				try
				{
					new Process("SchetUnloadToDataBus", schet).Run();
				}
				finally
				{
					LocalConfiguration.CurrentUser = null;
				}

				var message = channel.BasicGet(queue, true);
				Assert.Equal("45001", message.RoutingKey);
				var body = Newtonsoft.Json.Linq.JObject.Parse(System.Text.Encoding.UTF8.GetString(message.Body.ToArray()));
				Assert.Equal("SMOUnload", (string)body["Result"]);
				Assert.Equal("HM150007S45001_2603.ZIP", (string)body["File"]["Name"]);
			}
		}
	}
}
