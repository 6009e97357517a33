using System.Configuration;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Полные имена сущностей, к которым обращается загрузка счетов, и её настройки.
	/// </summary>
	public static class Configuration
	{
		public const string SCHET = "IES.SCHET";
		public const string SCHET_FILE = "IES.SCHET_FILE";
		public const string OMS_SCHET = "IES.OMS_SCHET";
		public const string TEMP_SCHET = "IES.TEMP_SCHET";
		public const string DISP_SCHET = "IES.DISP_SCHET";
		public const string COVID_SCHET = "IES.COVID_SCHET";
		public const string MTR_SCHET_IN = "IES.MTR_SCHET_IN";
		public const string MTR_SCHET_OUT = "IES.MTR_SCHET_OUT";
		public const string MTR_SCHET_LPU = "IES.MTR_SCHET_LPU";
		public const string MTR_SCHET_CORRECT = "IES.MTR_SCHET_CORRECT";
		public const string MAIN_SMO_ACT = "IES.MAIN_SMO_ACT";
		public const string SMO_ACT = "IES.SMO_ACT";
		public const string SMO_EXPERTISE_ACT = "IES.SMO_EXPERTISE_ACT";
		public const string OUTER_ACT = "IES.OUTER_ACT";
		public const string OUTER_ACT_FILE = "IES.OUTER_ACT_FILE";

		/// <summary>
		/// База, в которую массовая загрузка кладёт временные таблицы (appSettings TempLoadDbName).
		/// </summary>
		public static string TempLoadDbName => ConfigurationManager.AppSettings["TempLoadDbName"];
	}
}
