namespace IXRARIX.Entities
{
	/// <summary>How a medical expertise was made (MEDICAL_EXPERTISE.GeneratedBy): 1 selected by a folder's filter
	/// (2: from SMO acts, set as a number by its handler).</summary>
	public enum ME_GENERATED_BY_VALUE
	{
		SelectFromFolder = 1,
	}

	/// <summary>The kind of a medical expertise folder (MEDICAL_EXPERTISE_FOLDER.FolderType): 0 the folders of
	/// expertise selections; the others hold re-expertises.</summary>
	public enum ME_FOLDER_TYPE_VALUE
	{
		Expertise = 0,
	}
}
