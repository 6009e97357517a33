namespace IXRARIX.Entities
{
	/// <summary>
	/// Ключи параметров настроек компании (COMPANY_SETTINGS_PARAMETER.ParamKey), читаемых CompanySettingsProcess.
	/// </summary>
	public static class CompanySettingsConst
	{
		/// <summary>Кассирование счетов МТР по дате.</summary>
		public const string IsByDateMTRCashering = "IsByDateMTRCashering";
		/// <summary>Проверка загружаемых файлов по схеме.</summary>
		public const string IsSchema = "IsSchema";
	}
}
