namespace IXRARIX.Server
{
    /// <summary>
    /// Values the server's handlers write: the cut reason that marks an item the user excluded from the
    /// plan cut (the one SchetItemFactRow reads as excluded by the user).
    /// </summary>
    internal static class HandlersConstants
    {
        internal static class PlanCutConstants
        {
            public const int CutReason_ExcludeFromCut = (int)IXRARIX.Processes.PlanFact.PlanCutReason.ExcludeFromCut;
        }
    }
}
