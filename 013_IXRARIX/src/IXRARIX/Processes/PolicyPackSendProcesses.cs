using RaldaVia.Common;
using IXRARIX.Entities;

namespace IXRARIX.Processes
{
	/// <summary>
	/// Файл пакета полисов для отправки (процесс CreatePackFile на IES.POLICY_PACK): the pack's XML as an archive;
	/// null when the pack has no XML.
	/// </summary>
	public static class CreatePackFile
	{
		public const string Name = "CreatePackFile";

		public static PACK_FILE_XML Run(POLICY_PACK pack)
		{
			Process process = new Process(Name, pack);
			return process.Run()[process] as PACK_FILE_XML;
		}
	}

	/// <summary>
	/// Отправка файла пакета полисов через RabbitMQ (процесс SendPPByRabbit; содержимое файла - объект процесса,
	/// имя - параметр FileNameParam, настройки компании - параметр CompanySettingsParam).
	/// </summary>
	public static class SendPPByRabbit
	{
		public const string Name = "SendPPByRabbit";
		public const string pFileName = "FileNameParam";
		public const string pCompanySettings = "CompanySettingsParam";

		public static ProcessOutput Run(string fileName, byte[] content, COMPANY_SETTINGS settings)
		{
			Process process = new Process(Name, content);
			process.SetParameterValue(pFileName, fileName);
			process.SetParameterValue(pCompanySettings, settings);
			return process.Run();
		}
	}
}
