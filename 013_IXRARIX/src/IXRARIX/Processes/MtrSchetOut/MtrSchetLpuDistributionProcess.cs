using System;
using System.Collections.Generic;
using System.Linq;
using GEst.Common;
using RaldaVia.Common;

namespace IXRARIX.Entities.Processes.MtrSchetOut
{
	/// <summary>
	/// Раскассирование счетов МТР от МО по исходящим счетам (процесс MtrSchetLpuDistributionProcess; объект -
	/// идентификаторы счетов KernelId[] или лексема-фильтр).
	/// </summary>
	public static class MtrSchetLpuDistributionProcess
	{
		public const string Key = nameof(MtrSchetLpuDistributionProcess);

		public static Process Create(IEnumerable<MTR_SCHET_LPU> schets, bool recalcNeeded = false)
		{
			Process process = new Process(Key, schets.Select(s => s.KernelId).ToArray());
			process.SetParameterValue(SaveMtrSchetOutProcess.pIsRecalcNeeded, recalcNeeded);
			return process;
		}

		/// <summary>
		/// Раскассирует счёт; пересчёт сумм остаётся вызывающему: возвращаются идентификаторы счетов для пересчёта.
		/// </summary>
		public static List<Guid> Run(MTR_SCHET_LPU schet)
		{
			Create(new[] { schet }).Run();
			return new List<Guid> { schet.SchetID.Value };
		}
	}
}
