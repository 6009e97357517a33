using System.Collections.Generic;
using IXRARIX.Entities;
using RaldaVia.Common;

namespace IXRARIX.Processes
{
	/// <summary>
	/// Вспомогательные процессы (SupportProcessHandler): формирование ответов по счёту (GenerateResponse) для
	/// очереди интеграции; результат - QueueResult обработчика.
	/// </summary>
	public static class SupportProcess
	{
		public static QueueResult GenerateResponseRun(SCHET schet, INTEGRATION_QUEUE queue, LOAD_HISTORY loadHistory = null, IDictionary<string, object> parameters = null, bool saveResult = true)
		{
			Process process = new Process("GenerateResponse", schet);
			process.SetParameterValue("Queue", queue);
			process.SetParameterValue("LoadHistory", loadHistory);
			process.SetParameterValue("SaveResult", saveResult);
			if (parameters != null)
				foreach (KeyValuePair<string, object> parameter in parameters)
					process.SetParameterValue(parameter.Key, parameter.Value);
			return process.Run()[process] as QueueResult;
		}
	}
}
