namespace IXRARIX.Server.Holders.PlanFactCalculation
{
    /// <summary>
    /// What PlanFactCalculationHolder collects classifiers for: the fact calculation (every plan
    /// section) or the plan/fact grouping (sections of classification type 1).
    /// </summary>
    internal enum ClassifiersRequestType
    {
        Calculate,
        Group
    }
}
