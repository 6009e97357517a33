using System;
using System.Collections.Generic;
using GEst.Common;
using GEst.Expression;
using Process = RaldaVia.Common.Process;

namespace IXRARIX.Server.Expertise
{
	/// <summary>
	/// Критерий экспертизы: собирает атрибуты, которые читает, и решает, сработал ли он на объекте.
	/// Классы критериев CRITERIA_ITEM_CODE, собранные на сервере, реализуют этот интерфейс.
	/// </summary>
	public interface IResolver : IDisposable
	{
		/// <summary>Добавляет атрибуты, нужные для вычисления на объектах, выбираемых от obj.</summary>
		void CollectRequiredAttributes(PathsCollection pc, BaseObject obj);

		/// <summary>true, если критерий сработал (найдена ошибка); description - ее описание.</summary>
		bool Evaluate(BaseObject item, out string description);

		/// <summary>
		/// То же; errors получает пары [код ошибки; описание], найденные самим критерием,
		/// processes - процессы, которые нужно выполнить после проверки.
		/// </summary>
		bool Evaluate(BaseObject item, out string description, HashSet<Tuple<string, string>> errors, List<Process> processes);
	}
}
