using GEst.Expression;
using RaldaVia.Common;

namespace IXRARIX.Entities.Processes
{
	/// <summary>
	/// Сбор параметров выгрузки: объект процесса - процесс выгрузки, который клиент запустит снова
	/// с ответами пользователя (UQO_PARAM), RequiredParams - операнды, которые нужно запросить.
	/// </summary>
	public static class CollectExportParamsProcess
	{
		public const string Name = "CollectExportParamsProcess";

		public static Process Create(Process exportProcess, LexemList requiredParams)
		{
			var process = new Process(Name, exportProcess);
			process.SetParameterValue("RequiredParams", requiredParams);
			return process;
		}
	}
}
