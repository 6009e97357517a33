using System;
using GEst.Common;
using GEst.Processes;
using GEst.Processes.LowLevel;
using GEst.Server;
using IXRARIX.Entities;
using IXRARIX.Server;
using RaldaVia.Server.BL;
using Xunit;

namespace Tests.IesServer
{
	/// <summary>
	/// The holders of Server/ (J..Z), filled from the server's store and reached by its process dispatch, and its FLK errors.
	/// </summary>
	[Collection("IXRARIX server")]
	public class ServerHoldersTests_b
	{
		static ServerHoldersTests_b()
		{
			SchemaEntities.RegisterObjectTypes(new Starter());
		}

		private static void StartServer(params BaseHandler[] handlers)
		{
			Apartment.ResetRoot();
			ProcessManager.Clear();
			ProcessManager.AddHandler(new KernelProcessHandler());
			foreach (var handler in handlers)
				ProcessManager.AddHandler(handler);
			RaldaVia.Common.Process.Runner = new ApplicationServer(new string[0]);
		}

		[Fact]
		public void AStoredProcedureCallRunsItsReplacement()
		{
			var holder = new SPReplaceHolder();
			StartServer(holder);
			var replace = SP_REPLACE.GetInstance(true, new Apartment());
			replace.OriginalSPName.Value = "p_schet_calc";
			replace.CurrentSPName.Value = "p_schet_calc_v2";
			KernelInsertProcess.Create(replace).Run();
			holder.Load();

			var replaced = ExecStoredProcedureProcess.Create("p_schet_calc");
			ProcessManager.Run(replaced);
			var kept = ExecStoredProcedureProcess.Create("p_other");
			ProcessManager.Run(kept);

			Assert.Equal("p_schet_calc_v2", replaced.GetParameterValue("ParamSPName"));
			Assert.Equal("p_other", kept.GetParameterValue("ParamSPName"));
		}

		[Fact]
		public void AnFlkErrorKeepsTheRecordKeysOfTheElementsRead()
		{
			var error = new XmlErrorSchet();
			IXmlError keys = error;
			keys.SetAttribute("ZAP", "12");
			keys.SetAttribute("NSCHET", "R-7");
			keys.SetAttribute("IDSP", "31");
			keys.SetAttribute("UNKNOWN", "x");

			var copy = (XmlErrorSchet)((ICloneable)error).Clone();

			Assert.Equal(("12", "12", "R-7", "31"), (error.N_ZAP, error.ID_PAC, error.NSCHET, error.ID_ACT));
			Assert.Equal(("12", "R-7", "31"), (copy.ID_PAC, copy.NSCHET, copy.ID_ACT));
		}
	}
}
