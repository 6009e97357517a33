using GEst.Common;
using RaldaVia.Common;

namespace IXRARIX.Processes
{
	/// <summary>
	/// Номер из пользовательского генератора номеров сервера (процесс ExecCustomGenerateNumberProcess).
	/// </summary>
	public static class ExecCustomGenerateNumberProcess
	{
		public const string Name = "ExecCustomGenerateNumberProcess";
		public const string pEntityID = "EntityID";
		public const string pNumberName = "NumberName";

		public static string Run(string entity, string numberName)
		{
			Process process = new Process(Name);
			process.SetParameterValue(pEntityID, BaseObject.GetObjectDescription(entity).Index);
			process.SetParameterValue(pNumberName, numberName);
			return (string)process.Run()[process];
		}
	}
}
