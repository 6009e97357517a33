using System.Collections.Generic;
using RaldaVia.Common;

namespace IXRARIX.Entities.Processes.MtrSchetOut
{
	/// <summary>
	/// Сохранение исходящего счёта МТР со ссылками на счета МО, из которых он сформирован (процесс
	/// SaveMtrSchetOutProcess на IES.MTR_SCHET_OUT); при RecalcNeeded эти счета пересчитываются.
	/// </summary>
	public static class SaveMtrSchetOutProcess
	{
		public const string Name = "SaveMtrSchetOutProcess";
		public const string pRecalcNeeded = "RecalcNeeded";
		public const string pSourceSchets = "SourceSchets";

		public static Process Create(MTR_SCHET_OUT schetOut, bool recalcNeeded)
		{
			Process process = new Process(Name, schetOut);
			process.SetRecalcNeeded(recalcNeeded);
			return process;
		}

		public static void SetRecalcNeeded(this Process process, bool recalcNeeded)
		{
			process.SetParameterValue(pRecalcNeeded, recalcNeeded);
		}

		public static bool IsRecalcNeeded(this Process process)
		{
			return process.GetParameter(pRecalcNeeded) as bool? == true;
		}

		/// <summary>Счёт МО, случаи которого вошли в исходящий счёт процесса.</summary>
		public static void PushSourceSchet(this Process process, MTR_SCHET_LPU schet)
		{
			List<MTR_SCHET_LPU> schets = process.GetParameter(pSourceSchets) as List<MTR_SCHET_LPU>;
			if (schets == null)
				process.SetParameterValue(pSourceSchets, schets = new List<MTR_SCHET_LPU>());
			if (!schets.Contains(schet))
				schets.Add(schet);
		}

		public static IEnumerable<MTR_SCHET_LPU> GetSourceSchets(this Process process)
		{
			return process.GetParameter(pSourceSchets) as List<MTR_SCHET_LPU> ?? new List<MTR_SCHET_LPU>();
		}
	}
}
