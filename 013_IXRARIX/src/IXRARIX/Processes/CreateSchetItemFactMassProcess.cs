namespace IXRARIX.Processes
{
  public static class CreateSchetItemFactMassProcess
  {
    /// <summary>
    /// The lock that the mass calculation and the refresh of its settings take in turn, and how long the
    /// refresh waits for it.
    /// </summary>
    public const string LockerId = Name;
    public static readonly System.TimeSpan LockerTimeout = System.TimeSpan.FromSeconds(15);

    /// <summary>
    /// Process key; the value differs from the class name.
    /// </summary>
    public const string Name = "CreateSchetItemFactsMass";

    /// <summary>
    /// The mass fact calculation of a setting (008's PlanFactCalculationHolder): limited to the given
    /// invoices, recreating the facts already made and closing the setting when asked.
    /// </summary>
    public static RaldaVia.Common.Process Create(System.Guid factCalcSettingId, System.Collections.Generic.List<System.Guid> schetIds, bool recreate, bool closeSetting)
    {
      var process = new RaldaVia.Common.Process(Name, GEst.Common.BaseObject.GetInstance("IES.FACT_CALC_SETTING", factCalcSettingId));
      process.SetParameterValue("FactCalculationSchetIdsParam", schetIds);
      process.SetParameterValue("RECREATE", recreate);
      process.SetParameterValue("CLOSE_SETTING", closeSetting);
      return process;
    }
  }
}
