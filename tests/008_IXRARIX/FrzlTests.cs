using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using FRZL.FrzlService;
using GEst.Common;
using GEst.Processes;
using GEst.Server;
using IXRARIX.Entities;
using RaldaVia.Common;
using RaldaVia.Server;
using RaldaVia.Server.BL;
using Xunit;

namespace Tests.IesServer
{
	/// <summary>
	/// FRZL (the federal register of insured persons): the request built for an invoice record and the answer stored,
	/// through the handlers the starter registers, over the in-memory store.
	/// </summary>
	[Collection("IXRARIX server")]
	public class FrzlTests
	{
		static FrzlTests()
		{
			SchemaEntities.RegisterObjectTypes(new Starter());
		}

		private static void StartServer(int frzlMaskBit, params string[] handlers)
		{
			Apartment.ResetRoot();
			ProcessManager.Clear();
			ProcessManager.AddHandler(new KernelProcessHandler());
			var apartment = new Apartment();
			var settings = COMPANY_SETTINGS.GetInstance(true, apartment);
			settings.Company = COMPANY.GetInstance(true, apartment);
			settings.FrzlMaskBit.Value = frzlMaskBit;
			apartment.Commit();
			new CompanySettingsHolder().Load();
			var starter = new ModuleStarter();
			foreach (var name in handlers)
				starter.AddComponent(new ComponentKey("IES", name), typeof(IXRARIX.Server.FrzlAutorizationHander).Assembly.GetType("IXRARIX.Server." + name, true));
			starter.StartSchemas();
			ProcessManager.Start();
			Process.Runner = new ApplicationServer(new string[0]);
		}

		private static FRZL_MESSAGE_ZP MessageOf(SCHET_ZAP record)
		{
			var message = FRZL_MESSAGE_ZP.GetInstance(true, new Apartment());
			message.SchetZap = record;
			return message;
		}

		private static SCHET_ZAP Record(string novor)
		{
			var record = SCHET_ZAP.GetInstance(true, new Apartment());
			record.ENP.Value = " 7700000000000001 ";
			record.SNILS.Value = "123-456-789 00";
			record.FAM.Value = "Иванов ";
			record.IM.Value = "Пётр";
			record.DR.Value = new DateTime(1980, 5, 1);
			record.FAM_P.Value = "Иванова";
			record.IM_P.Value = "Анна";
			record.DR_P.Value = new DateTime(1955, 2, 3);
			record.NOVOR.Value = novor;
			return record;
		}

		// The whole send: a pack's message goes through FrzlMessagePackHolder's pool to the FRZL service (a SOAP
		// listener on loopback that answers one person) and the answer is stored.
		[Fact]
		public void APackSentToTheServiceGetsItsAnswerStored()
		{
			var listener = new HttpListener();
			var free = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
			free.Start();
			int port = ((IPEndPoint)free.LocalEndpoint).Port;
			free.Stop();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/frzl/");
			listener.Start();
			string request = null, token = null;
			listener.BeginGetContext(ar =>
			{
				var context = listener.EndGetContext(ar);
				token = context.Request.Headers["X-Auth-Token"];
				request = new StreamReader(context.Request.InputStream).ReadToEnd();
				var body = Encoding.UTF8.GetBytes("<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body>"
					+ "<getPersonDataHistoryResponse xmlns=\"http://frzl\"><getPersonDataHistoryResult xmlns:a=\"http://schemas.datacontract.org/2004/07/FRZL.FrzlService\">"
					+ "<a:pd><a:person><a:Person><a:birthDay>1980-05-01T00:00:00</a:birthDay><a:firstName>Пётр</a:firstName><a:gender>1</a:gender>"
					+ "<a:surname>Иванов</a:surname></a:Person></a:person></a:pd></getPersonDataHistoryResult></getPersonDataHistoryResponse></s:Body></s:Envelope>");
				context.Response.ContentType = "text/xml; charset=utf-8";
				context.Response.OutputStream.Write(body, 0, body.Length);
				context.Response.Close();
			}, null);
			try
			{
				StartServer(COMPANY_SETTINGS._FrzlMaskBit._4, "FrzlCreateProcessHandler", "FrzlResponseProcessHandler", "FrzlMessagePackHolder");
				var settings = CompanySettingsHolder.CurrentHolder.GetValues()[0];
				settings.FrzlAddress.Value = "http://127.0.0.1:" + port + "/frzl/";
				settings.FrzlToken.Value = "token-1";
				var apartment = new Apartment();
				var pack = FRZL_MESSAGE_PACK.GetInstance(true, apartment);
				var message = FRZL_MESSAGE_ZP.GetInstance(true, apartment);
				message.SchetZap = Record("0");
				message.FrzlMessagePack = pack;
				pack.FrzlMessages.Add(message);
				apartment.Commit();

				new Process("FRZL_Send_Process", pack).Run();

				var deadline = DateTime.Now.AddSeconds(30);
				while (!Apartment.Root.GetObjects(FRZL_PERSON_DATA._Entity).Any() && DateTime.Now < deadline)
					System.Threading.Thread.Sleep(100);
				var person = Apartment.Root.GetObjects(FRZL_PERSON_DATA._Entity).Cast<FRZL_PERSON_DATA>().Single();
				Assert.Equal(("Иванов", "Пётр"), (person.SurName.Value, person.FirstName.Value));
				Assert.Equal("token-1", token);
				Assert.Contains("7700000000000001", request);
			}
			finally
			{
				ProcessManager.Stop();
				ProcessManager.Clear();
				listener.Close();
			}
		}

		// A pack sent again while its message is still being sent: the pool does not send that message a second time.
		[Fact]
		public void AMessageStillBeingSentIsNotSentAgain()
		{
			var listener = new HttpListener();
			var free = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
			free.Start();
			int port = ((IPEndPoint)free.LocalEndpoint).Port;
			free.Stop();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/frzl/");
			listener.Start();
			int requests = 0;
			var hold = new System.Threading.ManualResetEventSlim(false);
			new System.Threading.Thread(() =>
			{
				try
				{
					while (true)
					{
						var context = listener.GetContext();
						System.Threading.ThreadPool.QueueUserWorkItem(_ =>
						{
							// the first send is held until the pack has been sent again
							if (System.Threading.Interlocked.Increment(ref requests) == 1)
								hold.Wait(TimeSpan.FromSeconds(30));
							new StreamReader(context.Request.InputStream).ReadToEnd();
							var body = Encoding.UTF8.GetBytes("<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body>"
								+ "<getPersonDataHistoryResponse xmlns=\"http://frzl\"><getPersonDataHistoryResult xmlns:a=\"http://schemas.datacontract.org/2004/07/FRZL.FrzlService\">"
								+ "<a:pd><a:person><a:Person><a:birthDay>1980-05-01T00:00:00</a:birthDay><a:firstName>Пётр</a:firstName><a:gender>1</a:gender>"
								+ "<a:surname>Иванов</a:surname></a:Person></a:person></a:pd></getPersonDataHistoryResult></getPersonDataHistoryResponse></s:Body></s:Envelope>");
							context.Response.ContentType = "text/xml; charset=utf-8";
							context.Response.OutputStream.Write(body, 0, body.Length);
							context.Response.Close();
						});
					}
				}
				catch (Exception) { }
			}) { IsBackground = true }.Start();
			try
			{
				StartServer(COMPANY_SETTINGS._FrzlMaskBit._4, "FrzlCreateProcessHandler", "FrzlResponseProcessHandler", "FrzlMessagePackHolder");
				var settings = CompanySettingsHolder.CurrentHolder.GetValues()[0];
				settings.FrzlAddress.Value = "http://127.0.0.1:" + port + "/frzl/";
				settings.FrzlToken.Value = "token-1";
				var apartment = new Apartment();
				var pack = FRZL_MESSAGE_PACK.GetInstance(true, apartment);
				var message = FRZL_MESSAGE_ZP.GetInstance(true, apartment);
				message.SchetZap = Record("0");
				message.FrzlMessagePack = pack;
				pack.FrzlMessages.Add(message);
				apartment.Commit();

				new Process("FRZL_Send_Process", pack).Run();
				var deadline = DateTime.Now.AddSeconds(30);
				while (System.Threading.Volatile.Read(ref requests) == 0 && DateTime.Now < deadline)
					System.Threading.Thread.Sleep(100);
				new Process("FRZL_Send_Process", pack).Run();
				System.Threading.Thread.Sleep(3000);
				int sent = System.Threading.Volatile.Read(ref requests);
				hold.Set();
				deadline = DateTime.Now.AddSeconds(30);
				while (!Apartment.Root.GetObjects(FRZL_PERSON_DATA._Entity).Any() && DateTime.Now < deadline)
					System.Threading.Thread.Sleep(100);

				Assert.Equal(1, sent);
				Assert.NotEmpty(Apartment.Root.GetObjects(FRZL_PERSON_DATA._Entity));
			}
			finally
			{
				hold.Set();
				ProcessManager.Stop();
				ProcessManager.Clear();
				listener.Close();
			}
		}

		[Fact]
		public void ARecordBecomesAPersonDataRequestWithTheKeysTheSettingsChoose()
		{
			StartServer(COMPANY_SETTINGS._FrzlMaskBit._4, "FrzlCreateProcessHandler");
			var message = MessageOf(Record("0"));

			var process = new Process("FRZL_Processes", message);
			var request = (getPersonDataHistoryRequest)process.Run()[process];

			Assert.Equal(message.FrzlMessageID.Value.ToString(), request.ExternalRequestId);
			var search = request.SearchParams;
			Assert.Equal(("Иванов", "Пётр", null), (search.Fam, search.Im, search.Ot));
			Assert.Equal("7700000000000001", search.PersonCommonSearchParams.PcyData.Enp);
			// Key 4 sends the SNILS with the birth date and no identity document.
			Assert.Equal(("123-456-789 00", new DateTime(1980, 5, 1)), (search.PersonCommonSearchParams.SnilsDrData.Snils, search.PersonCommonSearchParams.SnilsDrData.BirthDate));
			Assert.Null(search.PersonCommonSearchParams.PersonDocIdentSerNum);
		}

		[Fact]
		public void ANewbornRecordIsSearchedByItsRepresentativeAndOtherKeysLeaveTheSnilsOut()
		{
			StartServer(COMPANY_SETTINGS._FrzlMaskBit._2, "FrzlCreateProcessHandler");

			var process = new Process("FRZL_Processes", MessageOf(Record("1")));
			var search = ((getPersonDataHistoryRequest)process.Run()[process]).SearchParams;

			Assert.Equal(("Иванова", "Анна"), (search.Fam, search.Im));
			Assert.Null(search.PersonCommonSearchParams.SnilsDrData);
		}

		[Fact]
		public void AnAnswerIsStoredWithItsPersonsAndPoliciesAndTheMessageMarkedDone()
		{
			StartServer(COMPANY_SETTINGS._FrzlMaskBit._1, "FrzlResponseProcessHandler");
			var message = MessageOf(Record("0"));
			var answer = new getPersonDataResponse
			{
				pd = new PersonData
				{
					person = new[] { new Person { surname = "Иванов", firstName = "Пётр", birthDay = new DateTime(1980, 5, 1), gender = "1" } },
					policy = new[] { new OmsPolicy { enp = "7700000000000001", pcyType = "П", pcyDateB = new DateTime(2011, 1, 1), insurfName = "СМО" } }
				}
			};

			IXRARIX.Processes.FRZL_RespProcess.Run(message, answer);

			var person = Apartment.Root.GetObjects(FRZL_PERSON_DATA._Entity).Cast<FRZL_PERSON_DATA>().Single();
			Assert.Equal(("Иванов", "Пётр", 1), (person.SurName.Value, person.FirstName.Value, person.Gender.Value));
			var policy = Apartment.Root.GetObjects(FRZL_POLICY_ITEM._Entity).Cast<FRZL_POLICY_ITEM>().Single();
			Assert.Equal(("7700000000000001", new DateTime(2011, 1, 1)), (policy.ENP.Value, policy.pcyDateB.Value));
			Assert.Same(person.FrzlResponseParseDatahistory, policy.FrzlResponseParseDatahistory);
			Assert.Equal(1, message.Status.Value);
		}

		[Fact]
		public void AnAnswerWithErrorsStoresOnlyTheErrors()
		{
			StartServer(COMPANY_SETTINGS._FrzlMaskBit._1, "FrzlResponseProcessHandler");
			var message = MessageOf(Record("0"));
			var answer = new getPersonDataResponse
			{
				errors = new[] { new ResponseErrorData { code = "E01", message = "Не найден" } },
				pd = new PersonData { person = new[] { new Person { surname = "Иванов" } } }
			};

			IXRARIX.Processes.FRZL_RespProcess.Run(message, answer);

			var error = Apartment.Root.GetObjects(FRZL_ERROR_ITEM._Entity).Cast<FRZL_ERROR_ITEM>().Single();
			Assert.Equal(("E01", "Не найден"), (error.Code.Value, error.Message.Value));
			Assert.Empty(Apartment.Root.GetObjects(FRZL_PERSON_DATA._Entity));
			Assert.Equal(2, message.Status.Value);
		}

		[Fact]
		public void TheDiagramsChoiceOfRecordsBecomesOnePackOfMessagesWithItsTypeAndKeys()
		{
			StartServer(COMPANY_SETTINGS._FrzlMaskBit._1, "FrzlCreateProcessHandler");
			var apartment = new Apartment();
			foreach (var fam in new[] { "Иванов", "Петров", "Иванов" })
				SCHET_ZAP.GetInstance(true, apartment).FAM.Value = fam;
			apartment.Commit();
			var criteria = new GEst.Expression.Criteria();
			criteria.Add(new GEst.Expression.Criterion(new GEst.Expression.Path(SCHET_ZAP.siaFAM), new GEst.Expression.ConstOperand("Иванов")));

			IXRARIX.Processes.FRZL_Process_PersonData.Run(criteria, 1, COMPANY_SETTINGS._FrzlMaskBit._8);

			var messages = Apartment.Root.GetObjects(FRZL_MESSAGE_ZP._Entity).Cast<FRZL_MESSAGE_ZP>().ToList();
			Assert.Equal(new[] { "Иванов", "Иванов" }, messages.Select(m => m.SchetZap.FAM.Value));
			Assert.All(messages, m => Assert.Equal((1, 8, 0), (m.MessageType.Value, m.FrzlMaskBit.Value, m.Status.Value)));
			var pack = Assert.Single(Apartment.Root.GetObjects(FRZL_MESSAGE_PACK._Entity));
			Assert.All(messages, m => Assert.Same(pack, m.FrzlMessagePack));
		}

	}
}
