// Stands in for the framework's untyped field (GEst.Common.Fields.ObjectField_): what every field of an
// object is, whatever its value type (read, edited, its value and attribute).
namespace GEst.Common.Fields
{
	public partial interface ObjectField_ : IObjectField
	{
		bool WasReaded { get; }
	}

	public abstract partial class ObjectField : ObjectField_
	{
	}
}
