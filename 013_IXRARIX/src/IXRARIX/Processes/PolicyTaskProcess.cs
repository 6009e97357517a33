using System;
using RaldaVia.Common;

namespace IXRARIX.Processes
{
	/// <summary>
	/// Выполнение задач регистра полисов на сервере (процесс PolicyTaskProcess, объект: идентификаторы задач).
	/// </summary>
	public static class PolicyTaskProcess
	{
		public const string Name = "PolicyTaskProcess";

		public static void Run(Guid[] policyTaskIds)
		{
			new Process(Name, policyTaskIds).Run();
		}
	}
}
