namespace IXRARIX.Processes.PlanFact
{
	public partial struct LinkAttributeKey
	{
		/// <summary>
		/// Index of the owner's object description.
		/// </summary>
		public int OdIndex { get; }

		/// <summary>
		/// Name of the link attribute.
		/// </summary>
		public string LinkName { get; }
	}
}
