using System.Collections.Generic;
using IXRARIX.Entities;
using RaldaVia.Common;

namespace IXRARIX.Processes
{
	/// <summary>
	/// Акт к счёту, построенный на сервере (CreateSchetActXmlProcessHandler): SchetActXmlProcesss - файлы акта и
	/// отчётов по действию (имя - содержимое), в архиве при isZip; SchetActSignProcesss - архив счёта для подписи.
	/// actResult - режим (ActResult): ReCreateActFileWithoutName, CreateToSMO, ...
	/// </summary>
	public static class SchetActXmlProcesss
	{
		public const string Name = "SchetActXmlProcesss";
		public const string SignName = "SchetActSignProcesss";

		public static Dictionary<string, byte[]> Run(SCHET schet, bool isZip, string actResult = null)
		{
			Process process = new Process(Name, schet);
			process.SetParameterValue("IsZipActFile", isZip);
			process.SetParameterValue("ActResult", actResult);
			return process.Run()[process] as Dictionary<string, byte[]>;
		}

		public static byte[] GetActForSign(SCHET schet, out string fileName, string actResult = null)
		{
			Process process = new Process(SignName, schet);
			process.SetParameterValue("ActResult", actResult);
			ProcessOutput output = process.Run();
			fileName = output["FileName"] as string;
			return output[process] as byte[];
		}
	}
}
