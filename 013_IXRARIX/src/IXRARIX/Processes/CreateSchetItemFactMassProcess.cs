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
  }
}
