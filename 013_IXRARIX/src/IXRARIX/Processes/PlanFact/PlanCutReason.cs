namespace IXRARIX.Processes.PlanFact
{
	/// <summary>
	/// Values of PLAN_CUT_ITEM.CutReason (PLAN_CUT_ITEM._CutReason): none, the bill is over the plan and
	/// cut in full, the plan is spent (the bill is cut in part), excluded from the cut by the user.
	/// </summary>
	public enum PlanCutReason
	{
		None = 0,
		ProperCut = 1,
		Expired = 2,
		ExcludeFromCut = 3,
	}
}
