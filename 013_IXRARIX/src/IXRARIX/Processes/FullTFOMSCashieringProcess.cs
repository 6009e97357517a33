using IXRARIX.Entities;
using RaldaVia.Common;

namespace IXRARIX.Processes
{
	/// <summary>
	/// Полное кассирование счета ТФОМС (процесс FullTFOMSCashiering, CashieringProcessHandler).
	/// </summary>
	public static class FullTFOMSCashieringProcess
	{
		public const string Name = "FullTFOMSCashiering";

		public static void FullTFOMSCashieringRun(OMS_SCHET schet)
		{
			new Process(Name, schet).Run();
		}
	}
}
