using System;
using System.Linq;
using GEst.Common;
using GEst.Processes;
using GEst.Processes.LowLevel;
using GEst.Server;
using IXRARIX.Entities;
using IXRARIX.Server.Handlers;
using RaldaVia.Common;
using RaldaVia.Server.BL;
using Xunit;

namespace Tests.IesServer
{
	/// <summary>
	/// The handlers of Server/Handlers run by the server's process dispatch on objects kept in its store.
	/// </summary>
	[Collection("IXRARIX server")]
	public class ServerHandlersTests_c
	{
		static ServerHandlersTests_c()
		{
			SchemaEntities.RegisterObjectTypes(new Starter());
		}

		/// <summary>A server with the framework's object handler and the named handlers of IES.Server.</summary>
		private static void StartServer(params string[] handlers)
		{
			Apartment.ResetRoot();
			ProcessManager.Clear();
			ProcessManager.AddHandler(new KernelProcessHandler());
			foreach (var name in handlers)
				ProcessManager.AddHandler((BaseHandler)Activator.CreateInstance(typeof(MtrSchetOutDeleteNotify).Assembly.GetType("IXRARIX.Server.Handlers." + name, true), true));
			Process.Runner = new ApplicationServer(new string[0]);
		}

		private static T Insert<T>(T bo) where T : BaseObject
		{
			KernelInsertProcess.Create(bo).Run();
			return bo;
		}

		private static bool Stored(BaseObject bo)
		{
			return Apartment.Root.GetObjects(bo.DataName).Any(o => Equals(o.PrimaryKey, bo.PrimaryKey));
		}

		[Fact]
		public void DeletingARegressionActionTakesItsVictimsAndDefendantsAlong()
		{
			StartServer("RegressionActionDeleteNotifyHandler");
			// A new action takes its number from a stored procedure: this one is made with its key.
			var action = Insert(REGRESSION_ACTION.GetInstance((object)Guid.NewGuid(), new Apartment()));
			var victim = RA_VICTIM.GetInstance(true, new Apartment());
			victim.RegressionAction = action;
			Insert(victim);
			var defendant = RA_DEFENDANT.GetInstance(true, new Apartment());
			defendant.RegressionAction = action;
			defendant.RaExecution = Insert(RA_EXECUTION.GetInstance(true, new Apartment()));
			Insert(defendant);
			var otherVictim = Insert(RA_VICTIM.GetInstance(true, new Apartment()));

			// The client sends a copy of the action that holds none of its children.
			var output = DeleteProcess.Run((REGRESSION_ACTION)BaseObject.GetInstance(REGRESSION_ACTION._Entity, action.PrimaryKey));

			Assert.Empty(output.Errors);
			Assert.False(Stored(action));
			Assert.False(Stored(victim));
			Assert.False(Stored(defendant));
			Assert.True(Stored(otherVictim));
		}

		[Fact]
		public void DeletingALinkDeletesItsOutgoingInvoiceOnlyWhenAsked()
		{
			StartServer("MtrSchetOutDeleteNotify");
			var kept = Insert(MTR_SCHET_OUT.GetInstance(true, new Apartment()));
			var keptLink = MTR_SCHET_OUT_LINK.GetInstance(true, new Apartment());
			keptLink.MtrSchetOut = kept;
			Insert(keptLink);
			var dropped = Insert(MTR_SCHET_OUT.GetInstance(true, new Apartment()));
			var droppedLink = MTR_SCHET_OUT_LINK.GetInstance(true, new Apartment());
			droppedLink.MtrSchetOut = dropped;
			Insert(droppedLink);

			DeleteProcess.Run(keptLink);
			var delete = DeleteProcess.Create(droppedLink);
			delete.SetParameter("DeleteOutSchet", true);
			delete.Run();

			Assert.False(Stored(keptLink));
			Assert.True(Stored(kept));
			Assert.False(Stored(droppedLink));
			Assert.False(Stored(dropped));
		}
	}
}
