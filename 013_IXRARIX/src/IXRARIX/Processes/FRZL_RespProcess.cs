using RaldaVia.Common;
using IXRARIX.Entities;

namespace IXRARIX.Processes
{
	/// <summary>
	/// Обработка ответа сервиса ФРЗЛ на запрос (процесс FRZL_RespProcess на IES.FRZL_MESSAGE; ответ - параметр
	/// FRZL_RespProcess_response).
	/// </summary>
	public static class FRZL_RespProcess
	{
		public const string Name = "FRZL_RespProcess";
		public const string pResponse = "FRZL_RespProcess_response";

		public static ProcessOutput Run(FRZL_MESSAGE message, object response)
		{
			Process process = new Process(Name, message);
			process.SetParameterValue(pResponse, response);
			return process.Run();
		}
	}
}
