namespace IXRARIX.Processes
{
	/// <summary>
	/// Выгрузка актов экспертизы за отчётный период (год, месяц): архивы XML, которые готовит
	/// процедура sp_GetActsReportPeriodXml.
	/// </summary>
	public static class UnloadActsReportPeriod
	{
		public const string Name = nameof(UnloadActsReportPeriod);
	}
}
