using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using GEst.Common;
using GEst.Processes;
using GEst.Processes.LowLevel;
using GEst.Server;
using IXRARIX.Entities;
using IXRARIX.Entities.Holders;
using RaldaVia.Common;
using RaldaVia.Exceptions;
using RaldaVia.Server.BL;
using Xunit;

namespace Tests.IesServer
{
	/// <summary>
	/// Billing and the rest: the delete and save rules that IES adds to every Delete and Save.
	/// </summary>
	[Collection("IXRARIX server")]
	public class BillingTests
	{
		private static readonly Assembly Server = typeof(IXRARIX.Server.Holders.DataAccessEntryHolder).Assembly;

		static BillingTests()
		{
			SchemaEntities.RegisterObjectTypes(new Starter());
		}

		private static BaseHandler Handler(string type)
		{
			Apartment.ResetRoot();
			ProcessManager.Clear();
			ProcessManager.AddHandler(new KernelProcessHandler());
			Process.Runner = new ApplicationServer(new string[0]);
			return (BaseHandler)Activator.CreateInstance(Server.GetType(type, true));
		}

		[Fact]
		public void AClosedActOrOneWithExtraOutgoingBillsIsNotDeleted()
		{
			var handler = Handler("IXRARIX.Server.DeleteNotifyHandler");
			var act = MEDICAL_ACT.GetInstance(true, new Apartment());
			act.MedicalActID.Value = Guid.NewGuid();
			act.IsConfirm.Value = true;
			KernelInsertProcess.Create(act).Run();

			var closed = Assert.Throws<ClientInformationException>(() => handler.Notify(NotifyStage.ParametersChecking, new Process("Delete", act), new ProcessOutput()));
			Assert.Contains("Акт закрыт", closed.Message);

			act.IsConfirm.Value = false;
			KernelUpdateProcess.Create(act).Run();
			handler.Notify(NotifyStage.ParametersChecking, new Process("Delete", act), new ProcessOutput());
		}

		[Fact]
		public void AnMtrInvoiceWithClosedDerivedInvoicesIsNotDeleted()
		{
			var handler = Handler("IXRARIX.Server.DeleteNotifyHandler");
			var apartment = new Apartment();
			var lpu = MTR_SCHET_LPU.GetInstance(true, apartment);
			lpu.SchetID.Value = Guid.NewGuid();
			for (int i = 0; i < 2; i++)
			{
				var derived = OMS_SCHET.GetInstance(true, apartment);
				derived.SchetID.Value = Guid.NewGuid();
				derived.SchetMain = lpu;
				derived.Status.Value = 1;
			}
			apartment.Commit();

			var refused = Assert.Throws<ClientInformationException>(() => handler.Notify(NotifyStage.ParametersChecking, new Process("Delete", lpu), new ProcessOutput()));
			Assert.Contains("закрытые территориальные счета", refused.Message);
		}

		[Fact]
		public void ASavedRequestCountsItsItemsAgain()
		{
			var handler = Handler("IXRARIX.Server.Handlers.SaveNotifyHandler");
			var request = MEDICAL_REQUEST.GetInstance(true, new Apartment());
			request.MedicalRequestID.Value = Guid.NewGuid();
			KernelInsertProcess.Create(request).Run();
			for (int i = 0; i < 2; i++)
			{
				var item = (MEDICAL_REQUEST_ITEM)new Apartment().GetInstance("IES.MEDICAL_REQUEST_ITEM", true);
				item.MedicalRequestItemID.Value = Guid.NewGuid();
				item.MedicalRequest = request;
				KernelInsertProcess.Create(item).Run();
			}

			handler.Notify(NotifyStage.AfterRun, new Process("Save", request), new ProcessOutput());
			Assert.Equal(2, request.ItemsCount.Value);
		}
	
		// Cashiering by insurer: the records of an active insurer move, with their accomplished cases, to a new invoice of
		// that insurer (one of an inactive insurer does not move), the original keeps that one and both are recalculated.
		[Fact]
		public void EconomistCashieringSplitsAnInvoiceByInsurer()
		{
			var handler = Handler("IXRARIX.Server.CashieringProcessHandler");
			ProcessManager.AddHandler(handler);
			var recalc = new RecalcProbe();
			ProcessManager.AddHandler(recalc);
			var apartment = new Apartment();
			var mo = F003_MO.GetInstance(true, apartment);
			mo.MCOD.Value = "150007";
			var schet = OMS_SCHET.GetInstance(true, apartment);
			schet.SchetID.Value = Guid.NewGuid();
			schet.FILENAME.Value = "HM1T2_2201";
			schet.CODE_MO = mo;
			var active = F002_SMO.GetInstance(true, apartment);
			active.IsActive.Value = true;
			var inactive = F002_SMO.GetInstance(true, apartment);
			inactive.IsActive.Value = false;
			foreach (var smo in new[] { active, inactive, active })
			{
				var zap = OMS_SCHET_ZAP.GetInstance(true, apartment);
				zap.SchetZapID.Value = Guid.NewGuid();
				zap.Schet = schet;
				schet.SchetZaps.Add(zap);
				zap.SMO = smo;
				var accomplished = (SCHET_SLUCH_ACCOMPLISHED)apartment.GetInstance("IES.SCHET_SLUCH_ACCOMPLISHED", true);
				accomplished.SchetSluchAccomplishedID.Value = Guid.NewGuid();
				zap.SchetSluchAccomplished = accomplished;
			}
			apartment.Commit();

			var output = new Process("EconomistCashiering", schet).Run();
			Assert.Empty(output.Errors);

			// (other tests leave data access rules on these entities)
			using (RaldaVia.Server.Holders.DataAccessEntryHolder.BypassDataAccessSection())
			{
				var schets = new GEst.Expression.Query("IES.OMS_SCHET").Run().Cast<OMS_SCHET>().ToList();
				Assert.Contains(schets, s => s.SchetID.Value == schet.SchetID.Value);
				var split = Assert.Single(schets, s => s.SchetID.Value != schet.SchetID.Value);
				Assert.StartsWith("HM150007S", split.FILENAME.Value);
				Assert.Equal(2, new GEst.Expression.Query("IES.OMS_SCHET_ZAP").Run().Cast<OMS_SCHET_ZAP>().Count(z => z.Schet == split && z.SchetSluchAccomplished.Schet == split));
				Assert.Equal(new object[] { schet.SchetID.Value, split.SchetID.Value }, recalc.Objects.ToArray());
			}
		}

		[Fact]
		public void APolicyPackFileLoadedBeforeIsRefused()
		{
			var handler = Handler("IXRARIX.Server.PolicyPackProcessHandler");
			ProcessManager.AddHandler(handler);
			var pack = POLICY_PACK.GetInstance(true, new Apartment());
			pack.PolicyPackID.Value = Guid.NewGuid();
			pack.FILENAME.Value = "I45001_240101";
			KernelInsertProcess.Create(pack).Run();

			var refused = Assert.IsType<Exception>(IXRARIX.Processes.LoadPP.Run(new byte[] { 60 }, "I45001_240101.ZIP", IXRARIX.Processes.LoadPP.From.FOMS));
			Assert.Equal("Такой файл уже был загружен!", refused.Message);
		}

		// The folder robot loads the queue's Input files in its OrderingType through the import record's process,
		// writes the answers to Output and deletes the loaded files; a file that fails is counted and moved to FailPath.
		[Fact]
		public void TheFolderRobotLoadsTheQueuesFilesInOrderAndSetsAsideABadOne()
		{
			var import = new FolderImportProbe();
			var holder = Handler("IXRARIX.Server.RobotFolderHolder");
			ProcessManager.AddHandler(import);
			var apartment = new Apartment();
			IMPORT_RECORD.GetInstance(true, apartment).ProcessName.Value = "FolderProbeImport";
			COMPANY_SETTINGS.GetInstance(true, apartment).Company = COMPANY.GetInstance(true, apartment);
			apartment.Commit();
			new CompanySettingsHolder().Load();
			new ImportRecordHolder().Load();
			string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
			var queue = FOLDER_QUEUE.GetInstance(true, new Apartment());
			queue.IntegrationQueueID.Value = Guid.NewGuid();
			queue.Input.Value = Path.Combine(root, "in");
			queue.Output.Value = Path.Combine(root, "out");
			queue.FailPath.Value = Path.Combine(root, "fail");
			queue.OrderingType.Value = FOLDER_QUEUE._OrderingType._5;
			queue.TimeOut.Value = 1;
			queue.ImportRecordName.Value = "FolderProbeImport";
			Directory.CreateDirectory(queue.Input.Value);
			foreach (var name in new[] { "A.XML", "BAD.XML", "C.XML" })
				System.IO.File.WriteAllText(Path.Combine(queue.Input.Value, name), name);
			try
			{
				holder.GetType().GetMethod("StartQueue").Invoke(holder, new object[] { queue });
				for (int i = 0; i < 100 && Directory.GetFiles(queue.Input.Value).Length > 0; i++)
					Thread.Sleep(100);
				holder.GetType().GetMethod("StopQueue").Invoke(holder, new object[] { queue });

				Assert.Equal(new[] { "C.XML", "BAD.XML", "A.XML" }, import.Names.ToArray());
				Assert.Equal(new[] { "A.XML.ANSWER", "C.XML.ANSWER" }, Directory.GetFiles(queue.Output.Value).Select(Path.GetFileName).OrderBy(n => n).ToArray());
				Assert.Equal(new[] { "BAD.XML" }, Directory.GetFiles(queue.FailPath.Value).Select(Path.GetFileName).ToArray());
				var bad = (Dictionary<string, int>)holder.GetType().GetMethod("GetQueueBadFiles").Invoke(holder, new object[] { queue.IntegrationQueueID.Value });
				Assert.Equal(1, bad["BAD.XML"]);
			}
			finally
			{
				Directory.Delete(root, true);
			}
		}

		// An insurance lookup whose service does not answer (nothing listens at the company's ServiceAddres) is an error,
		// not an empty list of matches.
		[Fact]
		public void AnUnreachableInsuranceLookupServiceIsAnError()
		{
			var handler = Handler("IXRARIX.Server.ServiceLinkQueryProcessHandler");
			var free = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
			free.Start();
			int port = ((System.Net.IPEndPoint)free.LocalEndpoint).Port;
			free.Stop();
			var apartment = new Apartment();
			var settings = COMPANY_SETTINGS.GetInstance(true, apartment);
			settings.Company = COMPANY.GetInstance(true, apartment);
			settings.Company.CompanySettings = settings;
			settings.ServiceAddres.Value = "http://127.0.0.1:" + port + "/";
			SERVICE_LINK.GetInstance(true, apartment).CompanySettings = settings;
			apartment.Commit();
			new CompanySettingsHolder().Load();
			LocalConfiguration.CurrentUser = USERS.GetInstance(true);
			LocalConfiguration.CurrentUser.Branch = BRANCH.GetInstance(true);
			LocalConfiguration.CurrentUser.Branch.Company = settings.Company;
			var process = new Process("GetServLinkProcess");
			process.SetParameterValue("dt", new DateTime(1980, 5, 1));
			process.SetParameterValue("type", 0);
			process.SetParameterValue("insDt", new DateTime(2024, 1, 1));
			try
			{
				Assert.ThrowsAny<System.ServiceModel.CommunicationException>(() => handler.Prepare(process, new ProcessOutput()));
			}
			finally
			{
				LocalConfiguration.CurrentUser = null;
			}
		}

		/// <summary>SchetRecalc (a stored procedure on SQL Server): keeps the invoices it is asked to recalculate.</summary>
		private class RecalcProbe : BaseHandler
		{
			public readonly List<object> Objects = new List<object>();

			public override List<ProcessKey> GetProcessKeys()
			{
				return new List<ProcessKey> { new ProcessKey("SchetRecalc", null) };
			}

			public override void Prepare(Process process, ProcessOutput processOutput)
			{
				Objects.Add(process.Object);
			}
		}

		/// <summary>The import record's process: answers a loaded file with one file, refuses BAD.XML.</summary>
		private class FolderImportProbe : BaseHandler
		{
			public readonly List<string> Names = new List<string>();

			public override List<ProcessKey> GetProcessKeys()
			{
				return new List<ProcessKey> { new ProcessKey("FolderProbeImport", null) };
			}

			public override void Prepare(Process process, ProcessOutput processOutput)
			{
				var pio = (PROCESS_IMPORT_OBJECT)process.Object;
				Names.Add(pio.Filename.Value);
				if (pio.Filename.Value == "BAD.XML")
					throw new InvalidDataException("bad file");
				var answer = new QueueResult((KernelId)null);
				answer.Files.Add(pio.Filename.Value + ".ANSWER", new SingleResult(new byte[] { 1 }));
				processOutput[process] = answer;
			}
		}
	}
}
