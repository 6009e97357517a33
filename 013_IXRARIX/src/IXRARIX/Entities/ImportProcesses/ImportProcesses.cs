namespace IXRARIX.Entities.ImportProcesses
{
	/// <summary>Загрузка платежей казначейства (процесс записи импорта, IMPORT_RECORD.ProcessName).</summary>
	public static class TreasuryPayments
	{
		public const string Name = "TreasuryPayments";
	}

	/// <summary>Загрузка нарушений из ИСЗЛ (процесс записи импорта).</summary>
	public static class ViolationsFromIszl
	{
		public const string Name = "ViolationsFromIszl";
	}

	/// <summary>Загрузка списков направлений на ВМП (процесс записи импорта).</summary>
	public static class VmpDirectList
	{
		public const string Name = "VmpDirectList";
	}
}
