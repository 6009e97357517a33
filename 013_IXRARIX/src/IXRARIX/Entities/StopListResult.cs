namespace IXRARIX.Entities
{
	/// <summary>
	/// Результат применения записи стоп-листа (STOP_LIST_ITEM.StopListResult): AVAIL - полис уже был закрыт, APPLY - полис закрыт по записи.
	/// </summary>
	public enum StopListResult
	{
		AVAIL = STOP_LIST_ITEM._StopListResult._0,
		APPLY = STOP_LIST_ITEM._StopListResult._1
	}
}
