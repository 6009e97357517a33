using System;

namespace IXRARIX.Processes.PlanFact
{
	/// <summary>
	/// Режим группировки плана и факта (параметр GroupingFlagsParam процесса GroupAndConnectPlanFactProcess):
	/// CutPlan - с обрезкой плана по срезу, AlternativePlanCut - с альтернативной обрезкой, NoTransitions - без
	/// переходов между разделами (словарь среза в статусе 2); Full - полная группировка с обрезкой.
	/// </summary>
	[Flags]
	public enum GroupingFlags
	{
		None = 0,
		CutPlan = 1,
		AlternativePlanCut = 2,
		NoTransitions = 4,
		Full = CutPlan,
	}

	/// <summary>
	/// Какие записи выбранного периода входят в расчёт (параметр InclusivePeriod, байт флагов): изменения плана
	/// (ItemPlanModification) - с начала периода, факт (ItemFactSI, и Fact - сброс NeedValuesUpdate у сгруппированных
	/// записей) - до его конца; без флага учитываются только предыдущие периоды.
	/// </summary>
	[Flags]
	public enum InclusivePeriod : byte
	{
		ItemPlanModification = 1,
		ItemFactSI = 2,
		Fact = 4,
		Start = ItemPlanModification,
		End = ItemFactSI | Fact,
		ExclusiveEnd = Start,
		InclusiveFlagsInlcudeAll = Start | End,
	}
}
