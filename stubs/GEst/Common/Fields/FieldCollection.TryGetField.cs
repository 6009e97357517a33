// Stand-in for the framework's GEst.Common.Fields.FieldCollection and IObjectField (part): a field found by
// name only when the object's entity has that attribute, and whether its value was set since it was read.
namespace GEst.Common
{
	public partial interface IObjectField
	{
		bool WasEdited { get; }
	}
}

namespace GEst.Common.Fields
{
	public partial class FieldCollection
	{
		public bool TryGetField(string name, out IObjectField field)
		{
			field = Contains(name) ? this[name] : null;
			return field != null;
		}
	}
}
