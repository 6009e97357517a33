using GEst.Common;
using RaldaVia.Common;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Очередной номер сущности от генератора номеров сервера (процесс GenerateNumberProcess).
	/// </summary>
	public static class GenerateNumberProceses
	{
		public const string Name = "GenerateNumberProcess";
		public const string pEntityID = "EntityID";
		public const string pNumberName = "NumberName";

		public static int Run(string entity, string numberName)
		{
			Process process = new Process(Name);
			process.SetParameterValue(pEntityID, BaseObject.GetObjectDescription(entity).Index);
			process.SetParameterValue(pNumberName, numberName);
			return (int)process.Run()[process];
		}
	}
}
