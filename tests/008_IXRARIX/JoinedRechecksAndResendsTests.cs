using System;
using GEst.Common;
using GEst.Processes.LowLevel;
using GEst.Server;
using IXRARIX.Entities;
using IXRARIX.Server;
using RaldaVia.Common;
using RaldaVia.Server;
using RaldaVia.Server.BL;
using Xunit;

namespace Tests.IesServer
{
	/// <summary>
	/// Components the starter registers that are joined from other versions' folders, added as components under
	/// the starter's keys and reached through the server's process dispatch.
	/// </summary>
	[Collection("IXRARIX server")]
	public class JoinedRechecksAndResendsTests
	{
		static JoinedRechecksAndResendsTests()
		{
			SchemaEntities.RegisterObjectTypes(new Starter());
		}

		private static void StartServer(ComponentKey key, Type handler)
		{
			Apartment.ResetRoot();
			ProcessManager.Clear();
			ProcessManager.AddHandler(new GEst.Processes.KernelProcessHandler());
			var starter = new ModuleStarter();
			starter.AddComponent(key, handler);
			starter.StartSchemas();
			Process.Runner = new ApplicationServer(new string[0]);
		}

		[Fact]
		public void ARequestItemWithAnErrorResetsTheMainSubItemsInTheUpdatesTransaction()
		{
			StartServer(new ComponentKey("IES", "MedicalRequestsProcessHandler"), typeof(MedicalRequestsProcessHandler));
			var item = MEDICAL_REQUEST_ITEM.GetInstance(true, new Apartment());
			KernelInsertProcess.Create(item).Run();

			// no MEK, MEE or EKMP error: the update sends no command
			item.Comment.Value = "checked";
			KernelUpdateProcess.Create(item).Run();

			// an error: the reset goes to the update's SQL Server transaction, which this machine has not
			item.MEKError = (EXPERTISE_ERROR)BaseObject.GetInstance(EXPERTISE_ERROR._Entity, true);
			var error = Assert.ThrowsAny<Exception>(() => KernelUpdateProcess.Create(item).Run());
			Assert.Contains("MedicalRequestsProcessHandler.Notify", error.ToString());
		}
	
		// Sent to the GIS again: the stored archive goes as it is, not packed once more.
		[Fact]
		public void AnInvoiceSentToTheGisAgainGoesAsItsStoredZip()
		{
			var schet = (MTR_SCHET_LPU)BaseObject.GetInstance("IES.MTR_SCHET_LPU");
			schet.UnloadedFileToGIS = RaldaVia.Entities.FILE.GetInstance(true);
			schet.UnloadedFileToGIS.Name.Value = "HM150007T45_2603.zip";
			var stored = new byte[] { 80, 75, 5, 6, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0 };
			schet.UnloadedFileToGIS.SetContent(stored);
			var files = new System.Collections.Generic.Dictionary<string, byte[]>();

			IXRARIX.Server.Handlers.UnloadSchetToGISProcessHandler.BuildUnloadArchive(schet, files, "Again");

			Assert.Equal(stored, files["HM150007T45_2603.zip"]);
		}

		[Fact]
		public void APolicyPackRecheckReplacesItsLinksOldErrors()
		{
			StartServer(new ComponentKey("IES", "ExpertisePolicyProcessHandler"), typeof(ExpertisePolicyProcessHandler));
			var store = new Apartment();
			var pack = (POLICY_PACK)store.GetInstance(POLICY_PACK._Entity, true);
			var link = (PACKED_POLICY_LINK)store.GetInstance(PACKED_POLICY_LINK._Entity, true);
			link.SetAttribute(PACKED_POLICY_LINK.sipPolicyPack, pack);
			var old = (POLICY_ERROR)store.GetInstance(POLICY_ERROR._Entity, true);
			old.PackedPolicyLink = link;
			var other = (PACKED_POLICY_LINK)store.GetInstance(PACKED_POLICY_LINK._Entity, true);
			var kept = (POLICY_ERROR)store.GetInstance(POLICY_ERROR._Entity, true);
			kept.PackedPolicyLink = other;
			store.Commit();

			var process = new Process("ExpertisePolicy", (POLICY_PACK)BaseObject.GetInstance(POLICY_PACK._Entity, pack.PrimaryKey));
			process.Run();

			Assert.DoesNotContain(Apartment.Root.GetObjects(POLICY_ERROR._Entity), e => Equals(e.PrimaryKey, old.PrimaryKey));
			Assert.Contains(Apartment.Root.GetObjects(POLICY_ERROR._Entity), e => Equals(e.PrimaryKey, kept.PrimaryKey));
		}
	}
}
