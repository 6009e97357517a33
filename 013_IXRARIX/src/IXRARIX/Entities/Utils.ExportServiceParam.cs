using System;
using System.Collections;
using System.Globalization;

namespace IXRARIX.Entities
{
	public static partial class Utils
	{
		/// <summary>
		/// Параметр выгрузки (таблица UQO_PARAM: имя параметра - значение) как T; false, если его нет, он пуст или
		/// не приводится к T.
		/// </summary>
		public static bool TryGetExportServiceParam<T>(IDictionary table, string name, out T value)
		{
			value = default(T);
			object raw = table != null && table.Contains(name) ? table[name] : null;
			if (raw == null || raw is DBNull)
				return false;
			if (raw is T typed)
			{
				value = typed;
				return true;
			}
			try
			{
				value = (T)Convert.ChangeType(raw, typeof(T), CultureInfo.CurrentCulture);
				return true;
			}
			catch (Exception ex) when (ex is InvalidCastException || ex is FormatException || ex is OverflowException)
			{
				return false;
			}
		}
	}
}
