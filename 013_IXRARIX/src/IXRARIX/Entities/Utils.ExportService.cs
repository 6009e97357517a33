using System;
using System.Collections;
using GEst.Expression;

namespace IXRARIX.Entities
{
	public static partial class Utils
	{
		/// <summary>
		/// Значение параметра выгрузки по имени из таблицы ответов пользователя (UQO_PARAM: имя -
		/// константа или само значение); false, если его нет, оно пустое или другого типа.
		/// </summary>
		public static bool TryGetExportServiceParam<T>(IDictionary uqoTable, string name, out T value)
		{
			value = default(T);
			object obj = uqoTable == null || !uqoTable.Contains(name) ? null : uqoTable[name];
			if (obj is ConstOperand constOperand)
				obj = constOperand.Value;
			if (obj == null || obj is DBNull)
				return false;
			if (obj is T typed)
			{
				value = typed;
				return true;
			}
			try
			{
				value = (T)Convert.ChangeType(obj, typeof(T));
				return true;
			}
			catch (Exception ex) when (ex is InvalidCastException || ex is FormatException || ex is OverflowException)
			{
				return false;
			}
		}
	}
}
