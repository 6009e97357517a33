/*
 * Defines only a string constant equal to the class's own name.
 */
namespace IXRARIX.Processes
{
  public static class ProcessFactRecalcInfo
  {
    public const string Name = "ProcessFactRecalcInfo";
  }
}
