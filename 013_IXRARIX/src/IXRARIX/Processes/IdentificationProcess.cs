using RaldaVia.Common;
using IXRARIX.Entities;

namespace IXRARIX.Processes
{
	/// <summary>
	/// Идентификация застрахованных по записям счёта на сервере (процесс IdentificationProcess на IES.SCHET).
	/// outPath - очередь интеграции (INTEGRATION_QUEUE), в которую отправляется ответ, routingKey - её ключ в RabbitMQ.
	/// </summary>
	public static class IdentificationProcess
	{
		public const string Name = "IdentificationProcess";

		public static ProcessOutput Run(SCHET schet, string outPath = null, string routingKey = null)
		{
			Process process = new Process(Name, schet);
			if (outPath != null)
				process.SetParameterValue("OutPath", outPath);
			if (routingKey != null)
				process.SetParameterValue("RoutingKey", routingKey);
			return process.Run();
		}
	}
}
