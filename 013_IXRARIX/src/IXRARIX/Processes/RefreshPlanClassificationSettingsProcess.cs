/*
 * Defines one name constant, which omits the class name's Process suffix.
 */
namespace IXRARIX.Processes
{
  public static class RefreshPlanClassificationSettingsProcess
  {
    public const string Name = "RefreshPlanClassificationSettings";
  }
}
