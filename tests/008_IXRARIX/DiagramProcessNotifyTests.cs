using System.Linq;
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
	/// The invoice diagram's process (DIAGRAMM_PROCESS) heard by DiagrammProcessNotifyHandler under its key, as the
	/// starter adds it, over the in-memory store.
	/// </summary>
	[Collection("IXRARIX server")]
	public class DiagramProcessNotifyTests
	{
		static DiagramProcessNotifyTests()
		{
			SchemaEntities.RegisterObjectTypes(new Starter());
		}

		/// <summary>Stands for the diagram, which runs DIAGRAMM_PROCESS (it answers nothing).</summary>
		private class Diagram : BaseHandler
		{
			public override System.Collections.Generic.List<ProcessKey> GetProcessKeys()
			{
				var keys = base.GetProcessKeys();
				keys.Add(new ProcessKey("DIAGRAMM_PROCESS", null));
				return keys;
			}
		}

		[Fact]
		public void AnInvoiceEnteringTheDiagramGetsItsLoadHistoryOnceOfTheTypeItsFileNames()
		{
			Apartment.ResetRoot();
			ProcessManager.Clear();
			ProcessManager.AddHandler(new KernelProcessHandler());
			ProcessManager.AddHandler(new Diagram());
			var starter = new ModuleStarter();
			var handler = typeof(IXRARIX.Server.FrzlAutorizationHander).Assembly.GetType("IXRARIX.Server.Handlers.DiagrammProcessNotifyHandler", true);
			starter.AddComponent((ComponentKey)handler.GetField("Key").GetValue(null), handler);
			starter.StartSchemas();
			Process.Runner = new ApplicationServer(new string[0]);
			var apartment = new Apartment();
			COMPANY_SETTINGS.GetInstance(true, apartment).Company = COMPANY.GetInstance(true, apartment);
			apartment.Commit();
			new CompanySettingsHolder().Load();
			var pos = PROCESS_OBJECT_SCHET.GetInstance(true, apartment);
			pos.ImportRecord = IMPORT_RECORD.GetInstance(true, apartment);
			pos.ImportRecord.ProcessName.Value = "MtrSchetInImport";
			pos.Filename.Value = "D420001.xml";

			new Process("DIAGRAMM_PROCESS", pos).Run();
			var first = (SCHET_LOAD_HISTORY)pos.LoadHistory;
			new Process("DIAGRAMM_PROCESS", pos).Run();

			Assert.Equal(("D420001.xml", 0, MTR_SCHET_CORRECT._Entity), (first.FileName.Value, first.LoadType.Value, first.SchetTypeName.Value));
			Assert.Same(first, pos.LoadHistory);
			Assert.Single(Apartment.Root.GetObjects(SCHET_LOAD_HISTORY._Entity));
		}
	}
}
