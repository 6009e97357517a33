namespace DBStructure
{
	/// <summary>
	/// The kind of change that a Column built from an attribute description, and GenerateXml, describe.
	/// </summary>
	public enum AttributeUpdType
	{
		CreateTable,
		AddAttribute,
		AlterAttribute,
		DropAttribute,
		ConvertToRefTable,
		CreateUniqueIndex
	}
}
