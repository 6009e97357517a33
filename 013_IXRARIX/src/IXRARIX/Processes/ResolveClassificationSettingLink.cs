namespace IXRARIX.Processes
{
  public static class ResolveClassificationSettingLink
  {
    /// <summary>
    /// Key under which this process is looked up.
    /// </summary>
    public const string Name = "ResolveClassificationSettingLink";
  }
}
