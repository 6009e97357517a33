using System;
using System.Collections;
using System.Collections.Generic;
using GEst.Common;
using GEst.Processes;
using GEst.Server;
using IXRARIX.Communication;
using IXRARIX.Entities;
using RaldaVia.Common;
using RaldaVia.Server;
using RaldaVia.Server.BL;
using Xunit;

namespace Tests.IesServer
{
	/// <summary>
	/// Components SchemaServerStarter registers that no other file held: reached by the server's process dispatch.
	/// </summary>
	[Collection("IXRARIX server")]
	public class StarterComponentsTests
	{
		static StarterComponentsTests()
		{
			SchemaEntities.RegisterObjectTypes(new Starter());
		}

		/// <summary>Answers one process name with a text made of the process's object, and keeps the processes it saw.</summary>
		private class Answering : BaseHandler
		{
			private readonly string name;
			public readonly List<Process> Seen = new List<Process>();
			public Answering(string name) { this.name = name; }
			public override List<ProcessKey> GetProcessKeys()
			{
				var keys = base.GetProcessKeys();
				keys.Add(new ProcessKey(name, null));
				return keys;
			}
			public override void Prepare(Process process, ProcessOutput processOutput)
			{
				Seen.Add(process);
				processOutput[process] = "<answer>" + process.Object + "</answer>";
			}
		}

		private static void StartServer(BaseHandler handler, params string[] components)
		{
			Apartment.ResetRoot();
			ProcessManager.Clear();
			ProcessManager.AddHandler(handler);
			var starter = new ModuleStarter();
			foreach (var name in components)
			{
				var type = typeof(MsgService).Assembly.GetType(name, true);
				starter.AddComponent((ComponentKey)type.GetField("Key").GetValue(null), type);
			}
			starter.StartSchemas();
			Process.Runner = new ApplicationServer(new string[0]);
		}

		[Fact]
		public void AMessageRunsAsTheProcessOfItsName()
		{
			StartServer(new Answering("GetPolicys"));

			var response = new MsgService().Call(new MsgRequest { Name = "GetPolicys", XML = "<ULPATIENTS/>" });

			Assert.Equal("GetPolicys", response.ResultName);
			Assert.Equal("<answer><ULPATIENTS/></answer>", response.XML);
		}

		[Fact]
		public void AnInvoiceRecalculationCallsItsProcedureOnlyWithAnInvoiceAndAnOutputName()
		{
			var procedure = new Answering(ExecStoredProcedureProcess.Name);
			StartServer(procedure, "IXRARIX.Server.Handlers.SchetRecalcProcessHandler");
			var schetId = Guid.NewGuid();

			Assert.ThrowsAny<Exception>(() => new Process("SchetRecalc", "not an invoice").Run());
			Assert.ThrowsAny<Exception>(() => new Process("SchetRecalc", schetId).Run());
			Assert.Empty(procedure.Seen);

			var recalc = new Process("SchetRecalc", schetId);
			recalc.SetParameterValue("OutputProcessName", "SchetRecalcOut");
			recalc.Run();

			var call = Assert.Single(procedure.Seen);
			Assert.Equal("sp_SchetRecalc", call.GetParameterValue("ParamSPName"));
			var parameters = (IDictionary)call.GetParameterValue("Parameters");
			Assert.Equal(schetId, parameters["SchetID"]);
			Assert.Equal("SchetRecalcOut", parameters["ProcessName"]);
		}
	}
}
