// Stands in for the framework's attribute description (GEst.Description.IAttributeDescription): whether the
// attribute is a list of child objects.
namespace GEst.Description
{
	public partial interface IAttributeDescription
	{
		bool IsChild { get; }
	}
}
