/*
 * Defines only a string constant equal to the class's own name.
 */
namespace IXRARIX.Processes
{
  public static class ResolvePlanSectionProcess
  {
    public const string Name = "ResolvePlanSectionProcess";
  }
}
