using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using GEst.Common;
using GEst.Expression;
using GEst.Processes.LowLevel;
using GEst.Server;
using IXRARIX.Entities;
using RaldaVia.Common;
using RaldaVia.Server;
using RaldaVia.Server.BL;
using Xunit;

namespace Tests.IesServer
{
	/// <summary>
	/// Components the starter registers that only other versions' folders held, each made as a component under the
	/// starter's key.
	/// </summary>
	[Collection("IXRARIX server")]
	public class JoinedPaymentsAndUnloadsTests
	{
		static JoinedPaymentsAndUnloadsTests()
		{
			SchemaEntities.RegisterObjectTypes(new Starter());
		}

		private static void StartServer(ComponentKey key, Type type)
		{
			Apartment.ResetRoot();
			ProcessManager.Clear();
			ProcessManager.AddHandler(new GEst.Processes.KernelProcessHandler());
			var starter = new ModuleStarter();
			starter.AddComponent(key, type);
			starter.StartSchemas();
			Process.Runner = new ApplicationServer(new string[0]);
		}

		private static F001_TFOMS Fund(Apartment apartment, string code)
		{
			var fund = F001_TFOMS.GetInstance(true, apartment);
			fund.TF_KOD.Value = code;
			return fund;
		}

		// Converting payment orders: an order on an incoming MTR invoice gets a new payment of type 1 numbered, when the
		// order has no number, by our fund's default, with a payee record for the invoice's fund holding that fund's
		// "...Out" requisites; an order on an invoice that is no MTR invoice is skipped and not counted.
		[Fact]
		public void PaymentConvertMakesAPaymentWithItsPayeeForAnMtrOrderOnly()
		{
			StartServer(IXRARIX.Server.Handlers.CreatePaymentOrderXmlProcessHandler.Key, typeof(IXRARIX.Server.Handlers.CreatePaymentOrderXmlProcessHandler));
			var apartment = new Apartment();
			var own = Fund(apartment, "45");
			own.OrderNum.Value = "17";
			var other = Fund(apartment, "77");
			other.OKPOOut.Value = "0123";
			other.AddressOut.Value = "Москва";
			other.OKPO.Value = "9999";
			var settings = COMPANY_SETTINGS.GetInstance(true, apartment);
			settings.Company = COMPANY.GetInstance(true, apartment);
			settings.Company.Tfoms = own;
			var mtr = MTR_SCHET_IN.GetInstance(true, apartment);
			mtr.SchetID.Value = Guid.NewGuid();
			mtr.Fields[MTR_SCHET.pTFOMS_IN].Value = other;
			var oms = OMS_SCHET.GetInstance(true, apartment);
			oms.SchetID.Value = Guid.NewGuid();
			var order = PAYMENT_ORDER.GetInstance(true, apartment);
			order.PaymentOrderID.Value = Guid.NewGuid();
			order.Schet = mtr;
			order.OrderDate.Value = new DateTime(2024, 3, 1);
			var skipped = PAYMENT_ORDER.GetInstance(true, apartment);
			skipped.PaymentOrderID.Value = Guid.NewGuid();
			skipped.Schet = oms;
			apartment.Commit();
			var holder = CompanySettingsHolder.CurrentHolder;
			new CompanySettingsHolder().Load();

			var process = new Process("PaymentConvertProcess", new QueryResult(new BaseObject[] { order, skipped }));
			try
			{
				Assert.Equal(1, process.Run()[process]);
			}
			finally
			{
				CompanySettingsHolder.CurrentHolder = holder;
			}

			var payment = (FOMS_PAYMENT)Assert.Single(new Query(FOMS_PAYMENT._Entity).Run());
			Assert.Same(payment, order.FomsPayment);
			Assert.Null(skipped.FomsPayment);
			Assert.Equal(1, payment.PaymentType.Value);
			Assert.Equal("17", payment.N_PLPR.Value);
			Assert.Equal(new DateTime(2024, 3, 1), payment.D_PLPR.Value);
			Assert.Equal("77", payment.PayerData.F001Tfoms.TF_KOD.Value);
			Assert.Equal("0123", payment.PayerData.OKPO.Value);
			Assert.Equal("Москва", payment.PayerData.Address.Value);
		}

		/// <summary>sp_GetMedicalActXml on this machine: one act XML with Cyrillic text.</summary>
		private class ActXmlProcedure : BaseHandler
		{
			public override System.Collections.Generic.List<ProcessKey> GetProcessKeys()
			{
				var keys = base.GetProcessKeys();
				keys.Add(new ProcessKey(GEst.Processes.ExecStoredProcedureProcess.Name, null));
				return keys;
			}

			public override void Execute(Process process, ProcessOutput processOutput)
			{
				var table = new System.Data.DataTable();
				table.Columns.Add("xml");
				table.Rows.Add("<ACT>Акт</ACT>");
				var handlers = (GEst.Processes.ExecStoredProcedureProcess.ResultHandler[])process.GetParameterValue("ResultHandlers");
				handlers[0](process, processOutput, table.CreateDataReader());
			}
		}

		// An invoice's acts as XML (GetMedicalActXmlProcess, as the expertise module asks them): the file in the archive
		// declares the code page its bytes are in, so it reads back.
		[Fact]
		public void MedicalActXmlDeclaresTheEncodingOfItsBytes()
		{
			StartServer(IXRARIX.Server.GetMedicalActXmlProcessHandler.Key, typeof(IXRARIX.Server.GetMedicalActXmlProcessHandler));
			ProcessManager.AddHandler(new ActXmlProcedure());
			var apartment = new Apartment();
			var schet = OMS_SCHET.GetInstance(true, apartment);
			schet.SchetID.Value = Guid.NewGuid();
			schet.NSCHET.Value = "7";
			schet.DSCHET.Value = new DateTime(2024, 3, 5);
			schet.CODE_MO = F003_MO.GetInstance(true, apartment);
			schet.PLAT = F002_SMO.GetInstance(true, apartment);
			apartment.Commit();

			var process = new Process("GetMedicalActXmlProcess", schet);
			var archive = new ZipArchive(new MemoryStream((byte[])process.Run()[process]));

			var act = new System.Xml.XmlDocument();
			act.Load(Assert.Single(archive.Entries).Open());
			Assert.Equal("Акт", act.DocumentElement.InnerText);
		}

		/// <summary>sp_CreateAllPolicyPacks on this machine: the packs are already made.</summary>
		private class PacksMade : BaseHandler
		{
			public override System.Collections.Generic.List<ProcessKey> GetProcessKeys()
			{
				var keys = base.GetProcessKeys();
				keys.Add(new ProcessKey(GEst.Processes.ExecStoredProcedureProcess.Name, null));
				return keys;
			}

			public override void Execute(Process process, ProcessOutput processOutput)
			{
			}
		}

		// The policy pack unload (UnloadPolicyPackStartProcess) into a folder that cannot be made: the pack whose file was
		// not written stays unfinished, so a later pass writes it.
		[Fact]
		public void APackWhoseFileWasNotWrittenStaysUnfinished()
		{
			StartServer(new ComponentKey("IES", "UnloadPolicyPackProcessHandler"), typeof(IXRARIX.Server.GetMedicalActXmlProcessHandler).Assembly.GetType("IXRARIX.Server.UnloadPolicyPackProcessHandler", true));
			ProcessManager.AddHandler(new PacksMade());
			// a file stands where the folder's parent should be
			string blocker = System.IO.Path.GetTempFileName();
			var apartment = new Apartment();
			var folder = COMPANY_SETTINGS_PARAMETER.GetInstance(true, apartment);
			folder.ParamKey.Value = "UnloadPolicyPackHolder2UnloadPathParametr";
			folder.ParamValue.Value = System.IO.Path.Combine(blocker, "packs");
			var delay = COMPANY_SETTINGS_PARAMETER.GetInstance(true, apartment);
			delay.ParamKey.Value = "UnloadPolicyPackHolder2UDelayTimeParametr";
			delay.ParamValue.Value = "1";
			var pack = POLICY_PACK.GetInstance(true, apartment);
			pack.IsFinished.Value = false;
			pack.PackFileXml = PACK_FILE_XML.GetInstance(true, apartment);
			pack.PackFileXml.Name.Value = "pack.xml";
			pack.PackFileXml.Content.Value = Encoding.UTF8.GetBytes("<PACK/>");
			apartment.Commit();

			try
			{
				new Process("UnloadPolicyPackStartProcess", null).Run();
				System.Threading.Thread.Sleep(3000);
			}
			finally
			{
				new Process("UnloadPolicyPackStopProcess", null).Run();
				File.Delete(blocker);
			}

			Assert.False(Apartment.Root.GetObjects(POLICY_PACK._Entity).Cast<POLICY_PACK>().Single().IsFinished.Value);
		}

		// The SSTU unload: each card the condition selects becomes one JSON file in the archive, its two attachments
		// packed into one base64 zip attach, the health mark's view sent as Eview, and its export counter starts at 1;
		// a card the condition leaves out keeps its counter.
		[Fact]
		public void SstuUnloadWritesAJsonFilePerSelectedCardAndCountsItsExport()
		{
			StartServer(IXRARIX.Server.UnloadFilesProcessHandler.Key, typeof(IXRARIX.Server.UnloadFilesProcessHandler));
			var apartment = new Apartment();
			var policy = INSURED_POLICY.GetInstance(Guid.NewGuid(), apartment);
			policy.HEALTH_INC_MARK = (HEALTH_INC_MARK)apartment.GetInstance(HEALTH_INC_MARK._Entity, true);
			policy.HEALTH_INC_MARK.InsuredeView.Value = "Disabled";
			var protect = INSURED_RIGTH_PROTECT.GetInstance(true, apartment);
			foreach (var name in new[] { "a.txt", "b.txt" })
			{
				var doc = IRP_ATTACHMENT_DOC.GetInstance(true, apartment);
				doc.Name.Value = name;
				doc.ContentB64.Value = Convert.ToBase64String(Encoding.ASCII.GetBytes(name));
				doc.InsuredRigthProtect = protect;
				protect.IrpAttachmentDocs.Add(doc);
			}
			var card = CONTROL_REGISTRATION_CARD.GetInstance(Guid.NewGuid(), apartment);
			card.Number.Value = "77-1";
			card.Source.Value = 1;
			card.DateCall.Value = new DateTime(2024, 5, 6);
			card.InsuredPolicy = policy;
			card.InsuredRigthProtect = protect;
			var other = CONTROL_REGISTRATION_CARD.GetInstance(Guid.NewGuid(), apartment);
			other.Number.Value = "77-2";
			apartment.Commit();

			var process = new Process("UnloadSSTUCRCProcess");
			process.SetParameterValue("lexem", new Criterion(new GEst.Expression.Path(CONTROL_REGISTRATION_CARD.siaNumber), new ConstOperand("77-1")));
			var archive = new ZipArchive(new MemoryStream((byte[])process.Run()[process]));

			var entry = Assert.Single(archive.Entries);
			Assert.Equal("77-1.json", entry.Name);
			string json = new StreamReader(entry.Open(), Encoding.Default).ReadToEnd();
			Assert.Contains("\"MotelFlag\":true", json);
			Assert.Contains("\"Eview\":\"Disabled\"", json);
			Assert.Contains("\"BirthDate\":\"2024-05-06\"", json);
			Assert.Contains("\"FileName\":\"attachment.zip\"", json);
			Assert.Equal(1, card.Counter.Value);
			Assert.True(other.Counter.IsNull);
		}
	}
}
