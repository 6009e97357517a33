namespace IXRARIX.Entities
{
	/// <summary>
	/// The name of an expertise type as the users read it in messages.
	/// </summary>
	public static class ExpertiseTypeExtensions
	{
		public static string GetText(this ExpertiseHelper.ExpertiseType type) =>
			type == ExpertiseHelper.ExpertiseType.MEK ? "МЭК" : type == ExpertiseHelper.ExpertiseType.MEE ? "МЭЭ" : "ЭКМП";
	}
}
