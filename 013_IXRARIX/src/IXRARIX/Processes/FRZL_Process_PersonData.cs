using RaldaVia.Common;
using GEst.Expression;

namespace IXRARIX.Processes
{
	/// <summary>
	/// Пакет сообщений в ФРЗЛ по записям счетов, отобранным условием (процесс FRZL_Process_PersonData; условие -
	/// параметр FrzlPersonDataLexemParameter, тип сообщения - MessageType, ключи поиска - BitKeyList).
	/// </summary>
	public static class FRZL_Process_PersonData
	{
		public const string Name = "FRZL_Process_PersonData";
		public const string pCriteria = "FrzlPersonDataLexemParameter";
		public const string pMessageType = "MessageType";
		public const string pBitKeyList = "BitKeyList";

		public static ProcessOutput Run(Criteria criteria, object messageType, object bitKeyList)
		{
			Process process = new Process(Name);
			process.SetParameterValue(pCriteria, criteria);
			process.SetParameterValue(pMessageType, messageType);
			process.SetParameterValue(pBitKeyList, bitKeyList);
			return process.Run();
		}
	}
}
