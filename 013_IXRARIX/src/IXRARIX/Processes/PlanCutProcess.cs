/*
 * Defines three process-name constants: the cut process, a preferred cut and a final cut.
 */
namespace IXRARIX.Processes
{
  public static class PlanCutProcess
  {
    public const string Name = "PlanCutProcess";
    public const string PlanPreferedCut = "PlanPreferedCutProcess";
    public const string PlanFinalCut = "PlanFinalCutProcess";
  }
}
