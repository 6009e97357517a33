// Stands in for the framework's GEst.Description.AttributeDescriptionCollection: an entity's attribute found by name.
namespace GEst.Description
{
	public partial class AttributeDescriptionCollection
	{
		public bool TryGetValue(string name, out IAttributeDescription attribute)
		{
			return byName.TryGetValue(name, out attribute);
		}
	}
}
