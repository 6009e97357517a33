using System.Linq;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Параметры настроек компании текущего пользователя (COMPANY_SETTINGS_PARAMETER).
	/// </summary>
	public static class CompanySettingsProcess
	{
		/// <summary>Кассировать счета МТР, отклонённые ФФОМС.</summary>
		public const string IsCasheringRejectedMtr = "IsCasheringRejectedMtr";
		/// <summary>Кассировать случаи счетов МТР от МО с результатами МЭЭ/ЭКМП.</summary>
		public const string IsMtrLpuMeeEkmpCashering = "IsMtrLpuMeeEkmpCashering";

		/// <summary>
		/// Значение логического параметра по ключу; false when the parameter is missing or not a bool.
		/// </summary>
		public static bool GetBoolParamValue(string key)
		{
			COMPANY_SETTINGS settings = LocalConfiguration.CurrentBrunch?.Company?.CompanySettings;
			COMPANY_SETTINGS_PARAMETER param = settings?.CompanySettingsParameters.OfType<COMPANY_SETTINGS_PARAMETER>().FirstOrDefault(p => p.ParamKey.Value == key);
			return param != null && bool.TryParse(param.ParamValue.Value, out bool value) && value;
		}
	}
}
