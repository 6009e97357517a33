/*
 * Holds the process and parameter names and builds the grouping process from a fact-calculation
 * setting. The year becomes the process object, and the period is split into separate month and
 * quarter parameters.
 */
using IXRARIX.Entities;
using IXRARIX.Processes.PlanFact;
using RaldaVia.Common;

namespace IXRARIX.Processes
{
  public static class GroupAndConnectPlanFactProcess
  {
    public const string NeedValuesUpdateParam = "NeedValuesUpdate";
    public const string MonthParam = "MonthParameter";
    public const string QuarterParam = "QuarterParameter";
    public const string Name = "GroupAndConnectPlanFactProcess";
    public const string GroupingFlagsParam = "GroupingFlagsParam";
    public const string InclusivePeriodParam = "InclusivePeriod";

    /// <summary>
    /// Группировка факта и сопоставление с планом за период настройки: объект процесса - год (PeriodYear),
    /// месяц (PeriodValue 1-12) или квартал (13-16) - параметры.
    /// </summary>
    public static Process Create(FACT_CALC_SETTING setting, GroupingFlags flags, InclusivePeriod inclusivePeriod)
    {
      // PeriodYear and PeriodValue must both have values, because reading Value on an empty
      // nullable throws InvalidOperationException.
      Process process = new Process(Name, setting.PeriodYear.Value);
      int period = setting.PeriodValue.Value;
      // Exactly one of the two parameters is nonzero. PeriodValue 7 gives month 7 and quarter 0,
      // while PeriodValue 14 gives month 0 and quarter 2.
      process.SetParameterValue(MonthParam, period <= 12 ? period : 0);
      process.SetParameterValue(QuarterParam, period > 12 ? period - 12 : 0);
      process.SetParameterValue(GroupingFlagsParam, (int)flags);
      process.SetParameterValue(InclusivePeriodParam, (int)inclusivePeriod);
      return process;
    }
  }
}
