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

		/// <summary>The DBF load: the bytes it is given.</summary>
		private class DbfLoads : BaseHandler
		{
			public readonly List<byte[]> Files = new List<byte[]>();

			public override List<ProcessKey> GetProcessKeys()
			{
				var keys = base.GetProcessKeys();
				keys.Add(new ProcessKey("DBFLoadProcess", null));
				return keys;
			}

			public override void Execute(Process process, ProcessOutput processOutput)
			{
				Files.Add((byte[])process.Object);
			}
		}

		/// <summary>Starts the job scheduler among the given handlers; returns a new folder for the job's files.</summary>
		private static string StartScheduler(params BaseHandler[] handlers)
		{
			Apartment.ResetRoot();
			ProcessManager.Clear();
			foreach (var handler in handlers)
				ProcessManager.AddHandler(handler);
			var starter = new ModuleStarter();
			starter.AddComponent(new ComponentKey("IES", "JobSchedulerProcessHandler"), Type.GetType("IXRARIX.Server.Handlers.JobSchedulerProcessHandler, IES.Server", true));
			starter.StartSchemas();
			Process.Runner = new ApplicationServer(new string[0]);
			string dir = Path.Combine(Path.GetTempPath(), "jobs-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
			Directory.CreateDirectory(dir);
			return dir;
		}

		[Fact]
		public void ScheduledXmlLoadHandsEachFileToTheScriptInNameOrderAndDeletesIt()
		{
			var procedure = new ProcedureCalls();
			string dir = StartScheduler(procedure);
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
			var procedure = new ProcedureCalls();
			string dir = StartScheduler(procedure);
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

		// A DBF file goes to the DBF load byte for byte, its codepage text and binary header as they are.
		[Fact]
		public void ScheduledDbfLoadHandsTheFileBytesAsTheyAre()
		{
			var loads = new DbfLoads();
			string dir = StartScheduler(new ProcedureCalls(), loads);
			byte[] dbf = { 0x03, 0x7D, 0x0C, 0x1F, 0x01, 0x00, 0x00, 0x00, 0x41, 0x00, 0xE0, 0xAE, 0xA4, 0x0D };
			File.WriteAllBytes(dir + "rates.dbf", dbf);
			var scheduler = new ACTION_SCHEDULER();
			scheduler.Name.Value = "JobDBFLoadProcess";
			scheduler.ScriptName.Value = "p_LoadRates";
			scheduler.FilePath.Value = dir;
			scheduler._File.Value = "*.dbf";
			scheduler.Cycle.Value = true;
			KernelInsertProcess.Create(scheduler).Run();

			new Process("SCHEDULER_OPERATION_PROCESS", scheduler).Run();

			Assert.Equal(dbf, Assert.Single(loads.Files));
			Directory.Delete(dir, true);
		}
	}
}
