using System;
using System.Collections.Generic;
using System.Linq;
using GEst.Common;
using GEst.Expression;
using GEst.Processes.LowLevel;
using IXRARIX.Entities;
using RaldaVia.Common;

namespace IXRARIX.Server
{
	/// <summary>
	/// The cases distributed (cashiered) from an invoice into outgoing MTR invoices: the MTR_SCHET_SLUCH whose OmsSchetSluch
	/// is one of its cases, and the invoices' check statuses (written from its caller, SchetMtrOutCreateProcessItem).
	/// </summary>
	internal static class CashieringHelper
	{
		public static List<Guid> GetCashieredCaseIds(SCHET schet, Apartment apartment)
		{
			var query = new Query(MTR_SCHET_SLUCH._Entity, new Criterion(
				new Path(MTR_SCHET_SLUCH.sipOmsSchetSluch, SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet), new ConstOperand(schet)));
			return query.Run().OfType<SCHET_SLUCH>().Select(s => s.SchetSluchID.Value).ToList();
		}

		/// <summary>Deletes the cases in one transaction.</summary>
		public static void DeleteCashieredCases(List<Guid> ids)
		{
			var process = new Process("BLANK_PROCESS");
			process.NeedTransaction = true;
			foreach (Guid id in ids)
				process.Add(KernelDeleteProcess.Create(BaseObject.GetInstance(MTR_SCHET_SLUCH._Entity, id)));
			process.Run();
		}

		/// <summary>Sets the invoice's check status (ALRITOCheckStatus) and saves it.</summary>
		public static void UpdateStatus(this MTR_SCHET_LPU schet, int status)
		{
			schet.ALRITOCheckStatus.Value = status;
			KernelUpdateProcess.Create(schet).Run();
		}

		/// <summary>Sets the OMS invoice's check status (ALRITOCheckStatusOMS) and saves it.</summary>
		public static void UpdateStatus(this OMS_SCHET schet, int status)
		{
			schet.ALRITOCheckStatusOMS.Value = status;
			KernelUpdateProcess.Create(schet).Run();
		}
	}
}
