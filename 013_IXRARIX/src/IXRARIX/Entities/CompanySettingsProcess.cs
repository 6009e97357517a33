using System.Linq;

namespace IXRARIX.Entities
{
	/// <summary>
	/// Параметры настроек компании текущего пользователя (COMPANY_SETTINGS_PARAMETER).
	/// </summary>
	public static class CompanySettingsProcess
	{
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
