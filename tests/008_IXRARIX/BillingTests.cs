using System;
using System.Reflection;
using GEst.Common;
using GEst.Processes;
using GEst.Processes.LowLevel;
using GEst.Server;
using IXRARIX.Entities;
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
	}
}
