using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using GEst.Common;
using GEst.Processes;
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
	/// JobSchedulerProcessHandler run by the server's dispatch on a scheduled action kept in its store.
	/// </summary>
	[Collection("IXRARIX server")]
	public class JobSchedulerTests
	{
		static JobSchedulerTests()
		{
			SchemaEntities.RegisterObjectTypes(new Starter());
		}

		/// <summary>The database's stored procedure: the parameters of each call.</summary>
		private class ProcedureCalls : BaseHandler
		{
			public readonly List<IDictionary> Calls = new List<IDictionary>();

			public override List<ProcessKey> GetProcessKeys()
			{
				var keys = base.GetProcessKeys();
				keys.Add(new ProcessKey(ExecStoredProcedureProcess.Name, null));
				return keys;
			}

			public override void Execute(Process process, ProcessOutput processOutput)
			{
				Calls.Add((IDictionary)process.GetParameterValue("Parameters"));
			}
		}

		[Fact]
		public void ScheduledXmlLoadHandsEachFileToTheScriptInNameOrderAndDeletesIt()
		{
			Apartment.ResetRoot();
			ProcessManager.Clear();
			var procedure = new ProcedureCalls();
			ProcessManager.AddHandler(procedure);
			var starter = new ModuleStarter();
			var type = Type.GetType("IXRARIX.Server.Handlers.JobSchedulerProcessHandler, IES.Server", true);
			starter.AddComponent(new ComponentKey("IES", "JobSchedulerProcessHandler"), type);
			starter.StartSchemas();
			Process.Runner = new ApplicationServer(new string[0]);

			string dir = Path.Combine(Path.GetTempPath(), "jobs-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
			Directory.CreateDirectory(dir);
			File.WriteAllText(dir + "b_rates.xml", "<RATES N=\"2\" />");
			File.WriteAllText(dir + "a_rates.xml", "<RATES N=\"1\" />");
			var scheduler = new ACTION_SCHEDULER();
			scheduler.Name.Value = "XmlLoadProcess";
			scheduler.ScriptName.Value = "p_LoadRates";
			scheduler.FilePath.Value = dir;
			scheduler._File.Value = "*.xml";
			scheduler.Cycle.Value = true;
			scheduler.IsDelete.Value = true;
			scheduler.SortType.Value = 4; // NameAsc
			KernelInsertProcess.Create(scheduler).Run();

			new Process("SCHEDULER_OPERATION_PROCESS", scheduler).Run();

			Assert.Equal(2, procedure.Calls.Count);
			Assert.Equal("a_rates", procedure.Calls[0]["TableName"]);
			Assert.Equal("<RATES N=\"1\" />", procedure.Calls[0]["xml"]);
			Assert.Equal("b_rates", procedure.Calls[1]["TableName"]);
			Assert.Empty(Directory.GetFiles(dir));
			Directory.Delete(dir);
		}

		// Outside cycle mode the first file of the pattern is loaded, in one pass, and the run ends without an error.
		[Fact]
		public void ScheduledXmlLoadOutsideCycleModeLoadsTheFirstFileOnlyAndLogsNoError()
		{
			Apartment.ResetRoot();
			ProcessManager.Clear();
			var procedure = new ProcedureCalls();
			ProcessManager.AddHandler(procedure);
			var starter = new ModuleStarter();
			starter.AddComponent(new ComponentKey("IES", "JobSchedulerProcessHandler"), Type.GetType("IXRARIX.Server.Handlers.JobSchedulerProcessHandler, IES.Server", true));
			starter.StartSchemas();
			Process.Runner = new ApplicationServer(new string[0]);
			string dir = Path.Combine(Path.GetTempPath(), "jobs-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
			Directory.CreateDirectory(dir);
			File.WriteAllText(dir + "b_rates.xml", "<RATES N=\"2\" />");
			File.WriteAllText(dir + "a_rates.xml", "<RATES N=\"1\" />");
			var scheduler = new ACTION_SCHEDULER();
			scheduler.Name.Value = "XmlLoadProcess";
			scheduler.ScriptName.Value = "p_LoadRates";
			scheduler.FilePath.Value = dir;
			scheduler._File.Value = "*.xml";
			scheduler.SqlTableName.Value = "RATES";
			scheduler.Cycle.Value = false;
			scheduler.SortType.Value = 4; // NameAsc
			KernelInsertProcess.Create(scheduler).Run();
			string log = Path.GetTempFileName(), logBefore = Singleton.AppLog.File;
			Singleton.AppLog.File = log;

			try
			{
				new Process("SCHEDULER_OPERATION_PROCESS", scheduler).Run();
			}
			finally
			{
				Singleton.AppLog.File = logBefore;
			}

			Assert.Equal("<RATES N=\"1\" />", Assert.Single(procedure.Calls)["xml"]);
			Assert.DoesNotContain("JobSchedulerProcessHandler", File.ReadAllText(log));
			Directory.Delete(dir, true);
			File.Delete(log);
		}
	}
}
