namespace IXRARIX.Entities
{
	/// <summary>
	/// Статусы счета (SCHET.Status), по именам, которыми к ним обращается сервер.
	/// </summary>
	public static class SchetKind
	{
		/// <summary>
		/// Исходный: статус нового счета (SCHET._Status._0)
		/// </summary>
		public const int Source = SCHET._Status._0;
	}
}
