namespace IXRARIX.Entities
{
	public static partial class Utils
	{
		/// <summary>
		/// Есть ли ошибки у записей акта законченного случая записи счета.
		/// </summary>
		public static bool HavingActItemError(this SCHET_ZAP zap)
		{
			return zap.SchetSluchAccomplished != null && HavingActItemError(zap.SchetSluchAccomplished);
		}
	}
}
