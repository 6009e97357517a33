using System.Collections.Generic;
using IXRARIX.Entities;
using RaldaVia.Common;

namespace IXRARIX.Processes
{
	/// <summary>
	/// Загрузка данных на сервере: объект загрузки (IES.PROCESS_IMPORT_OBJECT) передаётся процессу, имя которого
	/// задаёт его запись импорта (IMPORT_RECORD.ProcessName, при загрузке через диаграмму - DiagramProcessName);
	/// результат - QueueResult обработчика.
	/// </summary>
	public static class ImportDataProcess
	{
		/// <summary>
		/// Источник загрузки (PROCESS_IMPORT_OBJECT.LoadFrom, LOAD_HISTORY.LoadSource).
		/// </summary>
		public enum LoadFrom
		{
			Table = 0,
			FileSystem = 1,
			Rabbit = 2,
			MailBox = 3,
			SdRouting = 4,
		}

		public static Process Create(PROCESS_IMPORT_OBJECT pio, bool usingDiagram = false, IDictionary<string, object> parameters = null)
		{
			Process process = new Process(usingDiagram ? pio.ImportRecord.DiagramProcessName.Value : pio.ImportRecord.ProcessName.Value, pio);
			if (parameters != null)
				foreach (KeyValuePair<string, object> parameter in parameters)
					process.SetParameterValue(parameter.Key, parameter.Value);
			return process;
		}

		public static QueueResult Run(PROCESS_IMPORT_OBJECT pio, IDictionary<string, object> parameters = null)
		{
			Process process = Create(pio, false, parameters);
			return process.Run()[process] as QueueResult;
		}

		/// <summary>
		/// Загрузка с результатом, возвращаемым вызывающему как есть; defaultParameters - параметры процесса.
		/// </summary>
		public static QueueResult RunWithDefaultDeployer(PROCESS_IMPORT_OBJECT pio, bool usingDiagram = false, IDictionary<string, object> defaultParameters = null)
		{
			Process process = Create(pio, usingDiagram, defaultParameters);
			return process.Run()[process] as QueueResult;
		}
	}
}
