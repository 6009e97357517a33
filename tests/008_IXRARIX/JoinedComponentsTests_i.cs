using System;
using System.Linq;
using GEst.Common;
using GEst.Expression;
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
	/// Components the starter registers that only other versions' folders held, each made as a component under the
	/// starter's key.
	/// </summary>
	[Collection("IXRARIX server")]
	public class JoinedComponentsTests_i
	{
		static JoinedComponentsTests_i()
		{
			SchemaEntities.RegisterObjectTypes(new Starter());
		}

		private static void StartServer(ComponentKey key, Type type)
		{
			Apartment.ResetRoot();
			ProcessManager.Clear();
			ProcessManager.AddHandler(new GEst.Processes.KernelProcessHandler());
			var starter = new ModuleStarter();
			starter.AddComponent(key, type);
			starter.StartSchemas();
			Process.Runner = new ApplicationServer(new string[0]);
		}

		private static F001_TFOMS Fund(Apartment apartment, string code)
		{
			var fund = F001_TFOMS.GetInstance(true, apartment);
			fund.TF_KOD.Value = code;
			return fund;
		}

		// Converting payment orders: an order on an incoming MTR invoice gets a new payment of type 1 numbered, when the
		// order has no number, by our fund's default, with a payee record for the invoice's fund holding that fund's
		// "...Out" requisites; an order on an invoice that is no MTR invoice is skipped and not counted.
		[Fact]
		public void PaymentConvertMakesAPaymentWithItsPayeeForAnMtrOrderOnly()
		{
			StartServer(IXRARIX.Server.Handlers.CreatePaymentOrderXmlProcessHandler.Key, typeof(IXRARIX.Server.Handlers.CreatePaymentOrderXmlProcessHandler));
			var apartment = new Apartment();
			var own = Fund(apartment, "45");
			own.OrderNum.Value = "17";
			var other = Fund(apartment, "77");
			other.OKPOOut.Value = "0123";
			other.AddressOut.Value = "Москва";
			other.OKPO.Value = "9999";
			var settings = COMPANY_SETTINGS.GetInstance(true, apartment);
			settings.Company = COMPANY.GetInstance(true, apartment);
			settings.Company.Tfoms = own;
			var mtr = MTR_SCHET_IN.GetInstance(true, apartment);
			mtr.SchetID.Value = Guid.NewGuid();
			mtr.Fields[MTR_SCHET.pTFOMS_IN].Value = other;
			var oms = OMS_SCHET.GetInstance(true, apartment);
			oms.SchetID.Value = Guid.NewGuid();
			var order = PAYMENT_ORDER.GetInstance(true, apartment);
			order.PaymentOrderID.Value = Guid.NewGuid();
			order.Schet = mtr;
			order.OrderDate.Value = new DateTime(2024, 3, 1);
			var skipped = PAYMENT_ORDER.GetInstance(true, apartment);
			skipped.PaymentOrderID.Value = Guid.NewGuid();
			skipped.Schet = oms;
			apartment.Commit();
			var holder = CompanySettingsHolder.CurrentHolder;
			new CompanySettingsHolder().Load();

			var process = new Process("PaymentConvertProcess", new QueryResult(new BaseObject[] { order, skipped }));
			try
			{
				Assert.Equal(1, process.Run()[process]);
			}
			finally
			{
				CompanySettingsHolder.CurrentHolder = holder;
			}

			var payment = (FOMS_PAYMENT)Assert.Single(new Query(FOMS_PAYMENT._Entity).Run());
			Assert.Same(payment, order.FomsPayment);
			Assert.Null(skipped.FomsPayment);
			Assert.Equal(1, payment.PaymentType.Value);
			Assert.Equal("17", payment.N_PLPR.Value);
			Assert.Equal(new DateTime(2024, 3, 1), payment.D_PLPR.Value);
			Assert.Equal("77", payment.PayerData.F001Tfoms.TF_KOD.Value);
			Assert.Equal("0123", payment.PayerData.OKPO.Value);
			Assert.Equal("Москва", payment.PayerData.Address.Value);
		}
	}
}
