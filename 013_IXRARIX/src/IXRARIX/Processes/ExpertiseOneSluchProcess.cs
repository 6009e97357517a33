using System.Collections.Generic;
using IXRARIX.Entities;
using RaldaVia.Common;

namespace IXRARIX.Processes
{
	/// <summary>
	/// Расчет стоимости случая на сервере (ExpertiseOneSluchProcessHandler): строки расчета его TariffList.
	/// </summary>
	public static class ExpertiseOneSluchProcess
	{
		public const string Name = "ExpertiseOneSluchProcess";

		public static List<TariffItem> Run(SCHET_SLUCH sluch)
		{
			Process process = new Process(Name, sluch);
			return (process.Run()[process] as TariffList)?.TariffItems;
		}
	}
}
