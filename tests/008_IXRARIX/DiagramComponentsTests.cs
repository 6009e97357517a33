using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using BusinessDiagramModel.ServerLibrary;
using GEst.Common;
using GEst.Processes;
using GEst.Server;
using IXRARIX.Entities;
using IXRARIX.Server;
using IXRARIX.Server.ProcessDiagram;
using RaldaVia.Common;
using RaldaVia.Server;
using RaldaVia.Server.BL;
using Xunit;

namespace Tests.IesServer
{
	/// <summary>
	/// ComponentsDiagram and the components that wait on it, added under the starter's keys over the in-memory store.
	/// </summary>
	[Collection("IXRARIX server")]
	public class DiagramComponentsTests
	{
		static DiagramComponentsTests()
		{
			SchemaEntities.RegisterObjectTypes(new Starter());
		}

		/// <summary>Takes one process name and keeps the objects it saw.</summary>
		private class Taking : BaseHandler
		{
			private readonly string name;
			public readonly List<object> Seen = new List<object>();
			public Taking(string name) { this.name = name; }
			public override List<ProcessKey> GetProcessKeys()
			{
				var keys = base.GetProcessKeys();
				keys.Add(new ProcessKey(name, null));
				return keys;
			}
			public override void Prepare(Process process, ProcessOutput processOutput) { Seen.Add(process.Object); }
		}

		private static ModuleStarter Starter(BaseHandler handler, params (ComponentKey Key, string Type)[] components)
		{
			Apartment.ResetRoot();
			ProcessManager.Clear();
			if (handler != null)
				ProcessManager.AddHandler(handler);
			var starter = new ModuleStarter();
			foreach (var component in components)
				starter.OverrideComponent(component.Key, typeof(ComponentsDiagram).Assembly.GetType(component.Type, true));
			return starter;
		}

		[Fact]
		public void TheServerVersionHandlerAnswersTheDiagramServersVersionOrNoConnection()
		{
			var starter = Starter(null, (new ComponentKey("RaldaVia", "GetServerVersionHandler"), "IXRARIX.Server.Handlers.GetIESServerVersionHandler"));
			starter.StartSchemas();
			Process.Runner = new ApplicationServer(new string[0]);
			new ComponentsDiagram();

			var version = new Process("GetBDVersion");
			var about = new Process("GetServerVersion");

			Assert.Equal("нет подключения:1.0.9.1", version.Run()[version]);
			Assert.NotNull(about.Run()[about]);
		}

		[Fact]
		public void ATempFileThatStandsIsKeptAndAMissingOneIsRefusedWithoutTheDiagram()
		{
			var starter = Starter(null, (RaldaVia.Server.Holders.TempFileHolder.Key, "IXRARIX.Server.Holders.TempFileHolder"),
				(new ComponentKey("IES", "TempFileRepairingHandler"), "IXRARIX.Server.Handlers.TempFileRepairingHandler"));
			starter.StartSchemas();
			Process.Runner = new ApplicationServer(new string[0]);
			string path = Path.GetTempFileName();
			try
			{
				Process Repair(string file)
				{
					var process = new Process("RepairTempFileProcess");
					process.SetParameterValue("FilePath", file);
					process.SetParameterValue("ID", Guid.NewGuid());
					return process;
				}
				var kept = Repair(path);

				Assert.Equal(path, kept.Run()[kept]);
				var error = Assert.ThrowsAny<Exception>(() => Repair(path + ".gone").Run());
				Assert.Contains("Бизнес-Диаграмма", error.ToString());
			}
			finally
			{
				System.IO.File.Delete(path);
			}
		}

		[Fact]
		public void AnInvoiceAtADiagramItemRunsItsProcessAndAsksTheDiagramServerToMoveItOn()
		{
			var flk = new Taking("FLK_Process");
			var starter = Starter(flk, (ComponentsDiagram.Key, "IXRARIX.Server.ProcessDiagram.ComponentsDiagram"));
			Guid startId = Guid.NewGuid(), flkId = Guid.NewGuid();
			var scheme = new DiagramScheme();
			scheme.BaseProcessItems.Add(new BaseProcessItem(startId, "StartProcessItem", null));
			scheme.BaseProcessItems.Add(new BaseProcessItem(flkId, "SchetFlkProcessItem", null));
			scheme.BaseProcessItemPaths.Add(new BaseProcessItemPath { ID = Guid.NewGuid(), FromID = startId, ToID = flkId, IsActive = true });
			var requests = new List<(string Method, string Path, byte[] Body)>();
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			var server = new HttpListener();
			server.Prefixes.Add($"http://127.0.0.1:{port}/diagram/");
			server.Start();
			new Thread(() =>
			{
				while (server.IsListening)
				{
					HttpListenerContext context;
					try { context = server.GetContext(); } catch (Exception) { return; }
					var body = new MemoryStream();
					context.Request.InputStream.CopyTo(body);
					string call = context.Request.Url.AbsolutePath;
					lock (requests)
						requests.Add((context.Request.HttpMethod, call, body.ToArray()));
					byte[] answer = call.EndsWith("/version") ? Encoding.UTF8.GetBytes("1.0.9.1")
						: call.EndsWith("/scheme") ? MessageTools.Pack(scheme) : new byte[0];
					context.Response.OutputStream.Write(answer, 0, answer.Length);
					context.Response.Close();
				}
			}) { IsBackground = true }.Start();
			var settingsId = Guid.NewGuid();
			starter.TryGetComponentInfo(ComponentsDiagram.Key, out var info);
			info.Parameters["SettingsID"] = settingsId.ToString();
			info.Parameters["ServerPath"] = $"http://127.0.0.1:{port}/diagram";
			var apartment = new Apartment();
			var user = (USERS)apartment.GetInstance("IES.USERS", true);
			user.Branch = (BRANCH)apartment.GetInstance("IES.BRANCH", true);
			user.Branch.Company = (COMPANY)apartment.GetInstance("IES.COMPANY", true);
			user.Branch.Company.CompanySettings = (COMPANY_SETTINGS)apartment.GetInstance("IES.COMPANY_SETTINGS", true);
			apartment.Commit();
			new CompanySettingsHolder().Load();
			user.Branch.Company.CompanySettings.CompanySettingsParameters.OfType<COMPANY_SETTINGS_PARAMETER>()
				.Single(p => p.ParamKey.Value == "IsUsingDiagram").ParamValue.Value = "true";
			var pos = PROCESS_OBJECT_SCHET.GetInstance(true, apartment);
			apartment.Commit();
			LocalConfiguration.CurrentUser = user;
			try
			{
				starter.StartSchemas();
				Process.Runner = new ApplicationServer(new string[0]);
				ProcessManager.Start();
				var diagram = (ComponentsDiagram)starter.GetComponent(ComponentsDiagram.Key);
				var po = new ProcessObject { Object = pos, ProcessItemID = startId };
				diagram.AddNewProcess(new ProcessInfo { ProcessObject = po });
				diagram.Thread.Push(po);

				Assert.True(diagram.DoWork(new ProcessObject { Object = pos, ProcessItemID = flkId }));

				Assert.IsType<SchetFlkProcessItem>(diagram.GetProcessItem(flkId));
				Assert.Equal(flkId, diagram.ProcessItemPaths.Single().To.ID);
				Assert.Same(pos, Assert.Single(flk.Seen));
				Assert.Equal(flkId, pos.ProcessItemID.Value);
				List<(string Method, string Path, byte[] Body)> seen;
				lock (requests)
					seen = requests.ToList();
				Assert.Contains(("POST", $"/diagram/{settingsId}/connect"), seen.Select(r => (r.Method, r.Path)));
				var moves = seen.Where(r => r.Path.EndsWith("/move")).ToList();
				Assert.Equal(2, moves.Count);
				Assert.Equal(new[] { startId, flkId }, moves.Select(m => ((WrappedID)MessageTools.Unpack(m.Body)).ID));
				Assert.All(moves, m => Assert.Equal($"/diagram/{settingsId}/objects/{pos.ProcessObjectID.Value}/move", m.Path));
			}
			finally
			{
				LocalConfiguration.CurrentUser = null;
				ProcessManager.Stop();
				server.Close();
			}
		}
		[Fact]
		public void TheDiagramsFrzlStepMessagesTheInvoicesRecordsThatHaveNoMessageYet()
		{
			var starter = Starter(new KernelProcessHandler(), (new ComponentKey("IES", "FrzlCreateProcessHandler"), "IXRARIX.Server.FrzlCreateProcessHandler"),
				(new ComponentKey("IES", "DIAG_FrzlProcessHandler"), "IXRARIX.Server.DIAG_FrzlProcessHandler"));
			var apartment = new Apartment();
			COMPANY_SETTINGS.GetInstance(true, apartment).Company = COMPANY.GetInstance(true, apartment);
			apartment.Commit();
			new CompanySettingsHolder().Load();
			starter.StartSchemas();
			ProcessManager.Start();
			Process.Runner = new ApplicationServer(new string[0]);
			apartment = new Apartment();
			SCHET schet = MTR_SCHET_OUT.GetInstance(true, apartment);
			SCHET_ZAP Record(SCHET owner, string fam)
			{
				var record = SCHET_ZAP.GetInstance(true, apartment);
				record.Schet = owner;
				record.FAM.Value = fam;
				return record;
			}
			Record(schet, "Иванов");
			FRZL_MESSAGE_ZP.GetInstance(true, apartment).SchetZap = Record(schet, "Петров");
			Record(MTR_SCHET_OUT.GetInstance(true, apartment), "Сидоров");
			var pos = PROCESS_OBJECT_SCHET.GetInstance(true, apartment);
			pos.Schet = schet;
			apartment.Commit();
			var process = new Process("CreateFrzlMessage", pos);
			process.SetParameterValue("MessageType", 1);
			process.SetParameterValue("BitKeyList", COMPANY_SETTINGS._FrzlMaskBit._8);

			process.Run();

			var messages = Apartment.Root.GetObjects(FRZL_MESSAGE_ZP._Entity).Cast<FRZL_MESSAGE_ZP>().ToList();
			Assert.Equal(new[] { "Иванов", "Петров" }, messages.Select(m => m.SchetZap.FAM.Value).OrderBy(f => f));
			Assert.Same(Assert.Single(Apartment.Root.GetObjects(FRZL_MESSAGE_PACK._Entity)), messages.Single(m => m.SchetZap.FAM.Value == "Иванов").FrzlMessagePack);
		}
		[Fact]
		public void TheCashieringStepClearsTheInvoicesEarlierCasesClosesItAndHandsOnANewProcessObject()
		{
			var starter = Starter(new KernelProcessHandler());
			var apartment = new Apartment();
			COMPANY_SETTINGS.GetInstance(true, apartment).Company = COMPANY.GetInstance(true, apartment);
			var schet = MTR_SCHET_LPU.GetInstance(true, apartment);
			var zap = OMS_SCHET_ZAP.GetInstance(true, apartment);
			zap.Schet = schet;
			var sluch = OMS_SCHET_SLUCH.GetInstance(true, apartment);
			sluch.SchetZap = zap;
			var outZap = MTR_SCHET_ZAP.GetInstance(true, apartment);
			outZap.Schet = MTR_SCHET_OUT.GetInstance(true, apartment);
			var cashiered = MTR_SCHET_SLUCH.GetInstance(true, apartment);
			cashiered.SchetZap = outZap;
			cashiered.OmsSchetSluch = sluch;
			var pos = PROCESS_OBJECT_SCHET.GetInstance(true, apartment);
			pos.Schet = schet;
			pos.NSCHET.Value = "17";
			apartment.Commit();
			new CompanySettingsHolder().Load();
			starter.StartSchemas();
			ProcessManager.Start();
			Process.Runner = new ApplicationServer(new string[0]);
			var po = new ProcessObject { Object = pos };

			new SchetMtrOutCreateProcessItem().RunProcess(new ProcessInfo(), po);

			Assert.Empty(Apartment.Root.GetObjects(MTR_SCHET_SLUCH._Entity));
			Assert.Equal(1, schet.ALRITOCheckStatus.Value);
			var next = Assert.IsType<PROCESS_OBJECT_SCHET>(po.Object);
			Assert.NotSame(pos, next);
			Assert.Equal("17", next.NSCHET.Value);
			Assert.Equal(schet.SchetID.Value, next.Schet.SchetID.Value);
		}
		[Fact]
		public void AnExceptionItemStopsTheObjectWithItsMessageOnlyWhenItsConditionHolds()
		{
			var item = new ExceptionProcessItem();
			item.Parameters["Message"].Value = "Счет не прошел проверку";
			var po = new ProcessObject { Object = new PROCESS_OBJECT_SCHET() };

			item.RunProcess(new ProcessInfo(), po);
			item.Parameters["Condition"].Value = new GEst.Expression.ConstOperand(false);
			item.RunProcess(new ProcessInfo(), po);
			item.Parameters["Condition"].Value = new GEst.Expression.ConstOperand(true);

			Assert.Equal("Счет не прошел проверку", Assert.Throws<Exception>(() => item.RunProcess(new ProcessInfo(), po)).Message);
		}
	}
}
