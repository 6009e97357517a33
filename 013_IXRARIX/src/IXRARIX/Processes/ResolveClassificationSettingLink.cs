using IXRARIX.Processes.PlanFact;
using RaldaVia.Common;

namespace IXRARIX.Processes
{
  public static class ResolveClassificationSettingLink
  {
    /// <summary>
    /// Key under which this process is looked up.
    /// </summary>
    public const string Name = "ResolveClassificationSettingLink";

    /// <summary>
    /// The link attribute by which the entity's records point at their classification settings (the plan
    /// section holder answers it).
    /// </summary>
    public static LinkAttributeKey Run(string entityName)
    {
      Process process = new Process(Name, entityName);
      return (LinkAttributeKey)process.Run()[process];
    }
  }
}
