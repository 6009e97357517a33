namespace IXRARIX.Entities.PlanFact
{
	/// <summary>
	/// Values of PLAN_SECTION.ClassificationType (PLAN_SECTION._ClassificationType): 0 - a classifier,
	/// 1 - selection parameters whose values come from the calculation settings (the section's setting link).
	/// </summary>
	public enum ClassificationType
	{
		Classifier = 0,
		Value = 1,
		AccountAndPosition = Value,
	}

	/// <summary>The section kinds of PLAN_SECTION.ClassificationType as the plan cut reads them.</summary>
	public enum PlanSectionType
	{
		Structural = ClassificationType.Classifier,
		Parameters = ClassificationType.Value,
	}

	/// <summary>The section kinds of PLAN_SECTION.ClassificationType as the section sums read them.</summary>
	public enum SectionType
	{
		Plan = ClassificationType.Classifier,
		Parameters = ClassificationType.Value,
	}

	/// <summary>
	/// Values of PLAN_CUT_DICTIONARY.Status (PLAN_CUT_DICTIONARY._Status): new, a preferred (preliminary)
	/// cut made, the final cut made.
	/// </summary>
	public enum PlanCutStatus
	{
		New = 0,
		Preferred = 1,
		Final = 2,
	}
}
