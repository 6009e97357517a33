using System;
using System.Collections.Generic;
using GEst.Common;
using RaldaVia.Common;

namespace IXRARIX.Processes
{
	/// <summary>
	/// Отчёты по действию (IES.REPORT_ON_ACTION): сервер строит по объекту (счёту) отчёты, заданные для
	/// действия reportType, и возвращает их имена и содержимое.
	/// </summary>
	public static class ReportOnActionProcess
	{
		public const string Name = "ReportOnActionProcess";

		/// <summary>
		/// Построенный отчёт: имя файла, помещать ли его в архив, содержимое.
		/// </summary>
		[Serializable]
		public class RepInfo
		{
			public string Name;
			public bool InArchive;
			public byte[] Content;
		}

		public static List<RepInfo> Run(BaseObject obj, int reportType)
		{
			Process process = new Process(Name, obj);
			process.SetParameterValue("ReportType", reportType);
			return (List<RepInfo>)process.Run()[process];
		}
	}
}
