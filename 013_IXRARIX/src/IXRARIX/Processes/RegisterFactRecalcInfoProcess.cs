/*
 * Defines only a string constant equal to the class's own name.
 */
namespace IXRARIX.Processes
{
  public static class RegisterFactRecalcInfoProcess
  {
    public const string Name = "RegisterFactRecalcInfoProcess";
  }
}
