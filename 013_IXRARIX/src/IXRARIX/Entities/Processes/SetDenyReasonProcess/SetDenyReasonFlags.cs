using System;

namespace IXRARIX.Entities.Processes.SetDenyReasonProcess
{
	/// <summary>
	/// Флаги процесса SetDenyReasonProcess (параметр SetDenyReasonFlagsParam): PaySetted - отметить позицию
	/// рассмотренной для текущего вида экспертизы, UpdateDate - заменённым нарушениям оставить прежние записи и даты.
	/// </summary>
	[Flags]
	public enum SetDenyReasonFlags
	{
		None = 0,
		PaySetted = 1,
		UpdateDate = 2,
	}
}
