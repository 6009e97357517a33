namespace IXRARIX.Processes
{
  public static class GroupAndConnectPlanFactProcess
  {
    /// <summary>
    /// Parameter names that this process's callers pass.
    /// </summary>
    public const string NeedValuesUpdateParam = "NeedValuesUpdate";
    public const string MonthParam = "MonthParameter";
    public const string QuarterParam = "QuarterParameter";
    public const string Name = "GroupAndConnectPlanFactProcess";
  }
}
