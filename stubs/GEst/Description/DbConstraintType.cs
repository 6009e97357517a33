// Stands in for the framework's DbConstraintType and IAttributeMappingInfo.ParentConstraintType: what the
// database does with a row when its parent row is deleted (null for an attribute with no parent constraint).
namespace GEst.Description
{
	public enum DbConstraintType
	{
		NoAction, Cascade
	}

	public partial interface IAttributeMappingInfo
	{
		DbConstraintType? ParentConstraintType { get; }
	}
}

namespace GEst.EntityDescription
{
	public partial class AttributeMappingInfo
	{
		public GEst.Description.DbConstraintType? ParentConstraintType { get; set; }
	}
}
