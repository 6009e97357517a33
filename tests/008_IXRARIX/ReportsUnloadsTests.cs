using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using GEst.Authentication;
using GEst.Common;
using GEst.Processes.LowLevel;
using GEst.Server;
using IXRARIX.Entities;
using IXRARIX.Server;
using RaldaVia.Common;
using RaldaVia.Common.Collections;
using RaldaVia.Exceptions;
using RaldaVia.Processes;
using RaldaVia.Server;
using RaldaVia.Server.BL;
using Xunit;

namespace Tests.IesServer
{
	/// <summary>
	/// Reports, unloads and exports: the batch report unload, the report menu's background run, the register list
	/// for the queue and the mass unloads' parameters, each handler made as a component under the starter's key.
	/// </summary>
	[Collection("IXRARIX server")]
	public class ReportsUnloadsTests
	{
		static ReportsUnloadsTests()
		{
			SchemaEntities.RegisterObjectTypes(new Starter());
		}

		/// <summary>The report engine (REPORT_CREATE): the files it is told to answer, and the reports' names asked for.</summary>
		private class ReportEngine : BaseHandler
		{
			public readonly List<string> Names = new List<string>();
			public ReportResults Answer = new ReportResults { new ReportResult("rep.txt", new byte[] { 1, 2, 3 }) };

			public override List<ProcessKey> GetProcessKeys()
			{
				var keys = base.GetProcessKeys();
				keys.Add(new ProcessKey("REPORT_CREATE", null));
				return keys;
			}

			public override void Execute(Process process, ProcessOutput processOutput)
			{
				Names.Add((string)process.GetParameterValue("REPORT_NAME"));
				processOutput[process] = new Process("ReportDone", Answer);
			}
		}

		private static ModuleStarter StartServer(params (ComponentKey key, Type type)[] components)
		{
			Apartment.ResetRoot();
			ProcessManager.Clear();
			ProcessManager.AddHandler(new GEst.Processes.KernelProcessHandler());
			var starter = new ModuleStarter();
			foreach (var component in components)
				starter.AddComponent(component.key, component.type);
			starter.StartSchemas();
			Process.Runner = new ApplicationServer(new string[0]);
			return starter;
		}

		private static ComponentKey Key(string name)
		{
			return new ComponentKey("IES", name);
		}

		private static T Insert<T>(T bo) where T : BaseObject
		{
			KernelInsertProcess.Create(bo).Run();
			return bo;
		}

		private static REPORT_UNLOAD_SIMPLE SimpleUnload(int resultsHandling, string savePath)
		{
			var report = (RaldaVia.Entities.Report)BaseObject.GetInstance(RaldaVia.Entities.Report._Entity, true);
			report.RepName.Value = "Реестр счетов";
			Insert(report);
			var unload = REPORT_UNLOAD_SIMPLE.GetInstance(true);
			unload.Name.Value = "Пакетная выгрузка";
			unload.Report = report;
			unload.ResultsHandling.Value = resultsHandling;
			unload.SavePath.Value = savePath;
			return Insert(unload);
		}

		[Fact]
		public void SimpleUnloadSavesTheReportFilesInTheFolderOnTheServerAndRefusesANameOutsideIt()
		{
			var engine = new ReportEngine();
			StartServer((Key("ReportUnloadSimpleProcessHandler"), typeof(IXRARIX.Server.Handlers.ReportUnload.ReportUnloadSimpleProcessHandler)));
			ProcessManager.AddHandler(engine);
			var folder = Path.Combine(Path.GetTempPath(), "unload" + Guid.NewGuid().ToString("N"));
			var unload = SimpleUnload(REPORT_UNLOAD._ResultsHandling.OnServer, folder);

			new Process("ReportUnloadProcess", unload).Run();

			Assert.Equal(new[] { "Реестр счетов" }, engine.Names);
			Assert.Equal(new byte[] { 1, 2, 3 }, System.IO.File.ReadAllBytes(Path.Combine(folder, "rep.txt")));
			Assert.False(GEst.Common.SecurityManager.BypassSecurity);

			engine.Answer = new ReportResults { new ReportResult("../" + Path.GetFileName(folder) + "2/rep.txt", new byte[] { 4 }) };
			var e = Assert.Throws<ClientInformationException>(() => new Process("ReportUnloadProcess", unload).Run());
			Assert.Contains("Недопустимое имя файла отчёта", e.Message);
			Assert.False(Directory.Exists(folder + "2"));
			Directory.Delete(folder, true);
		}

		[Fact]
		public void ReportMenuRunsTheUnloadInTheBackgroundAndSendsTheUserItsMonitorThenItsFiles()
		{
			var engine = new ReportEngine();
			StartServer((Key("ReportUnloadSimpleProcessHandler"), typeof(IXRARIX.Server.Handlers.ReportUnload.ReportUnloadSimpleProcessHandler)),
				(RaldaVia.Server.Holders.ReportMenuHolder.Key, typeof(IXRARIX.Server.Holders.ReportMenuHolder)));
			ProcessManager.AddHandler(engine);
			var unload = SimpleUnload(REPORT_UNLOAD._ResultsHandling.FromApiOnServer, null);
			var user = new ConnectedUser("economist");
			var principal = Thread.CurrentPrincipal;
			Thread.CurrentPrincipal = user;
			try
			{
				new Process("MENU_REPORT_CREATE", unload).Run();
			}
			finally
			{
				Thread.CurrentPrincipal = principal;
			}

			var sent = new List<Process>();
			for (int i = 0; i < 100 && sent.Count < 2; i++)
			{
				sent.AddRange(user.TakeSentProcesses());
				Thread.Sleep(50);
			}
			// the run may end before the monitor is sent: the client finds the result by the run's Guid either way
			var monitor = sent.Single(p => p.Name == AddClientMonitorProcess.Name);
			var result = sent.Single(p => p.Name == AddClientResultProcess.Name);
			Assert.Equal("Пакетная выгрузка", monitor.GetParameterValue("Caption"));
			var open = (Process)result.Object;
			Assert.Equal(ExtraUIReportOpenProcess.Name, open.Name);
			Assert.Equal("rep.txt", ((ReportResults)open.Object).Single().FileName);
		}

		[Fact]
		public void RegisterListForTheQueueIsTheReportXmlZippedUnderItsFileNameAndKeptOnThePack()
		{
			StartServer((Key("RepListProcessHandler"), typeof(RepListProcessHandler)));
			var pack = POLICY_PACK.GetInstance(true);
			pack.RepXml.Value = "<REPLIST><FILENAME>R01.xml</FILENAME></REPLIST>";
			Insert(pack);
			var process = new Process("CreateRabbitRepListFile", pack);

			var messages = (List<IMessageObject>)process.Run()[process];

			var json = messages.Single().GetJsonObject();
			Assert.Equal("R01.zip", json["Name"]);
			Assert.Equal("R01.zip", pack.RepFileXml.Name.Value);
			using (var zip = new ZipArchive(new MemoryStream(pack.RepFileXml.Content.Value)))
			using (var reader = new StreamReader(zip.Entries.Single(f => f.Name == "R01.xml").Open()))
				Assert.Equal(pack.RepXml.Value, reader.ReadToEnd());
		}

		[Fact]
		public void MassReportUnloadRefusesAPeriodThatEndsBeforeItBegins()
		{
			StartServer((IXRARIX.Server.Handlers.ExportServiceHandlers.MassReportUnloadHandler.Key, typeof(IXRARIX.Server.Handlers.ExportServiceHandlers.MassReportUnloadHandler)));
			var process = new Process("MassReportUnload");
			process.SetParameterValue("UQO_PARAM", new Hashtable { { "DateBegin", new DateTime(2026, 3, 1) }, { "DateEnd", new DateTime(2026, 2, 1) } });

			var e = Assert.Throws<ClientInformationException>(() => process.Run());

			Assert.Equal("Указан некорректный диапазон дат выгрузки", e.Message);
		}
	}
}
