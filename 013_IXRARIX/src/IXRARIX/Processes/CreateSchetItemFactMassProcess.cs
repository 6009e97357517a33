namespace IXRARIX.Processes
{
  public static class CreateSchetItemFactMassProcess
  {
    /// <summary>
    /// Process key; the value differs from the class name.
    /// </summary>
    public const string Name = "CreateSchetItemFactsMass";
  }
}
