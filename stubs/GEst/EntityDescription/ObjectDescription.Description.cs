// Stands in for the framework's entity description (GEst.Description.IObjectDescription): its description,
// the entity's caption as messages show it.
namespace GEst.Description
{
	public partial interface IObjectDescription
	{
		string Description { get; }
	}
}

namespace GEst.EntityDescription
{
	public partial class ObjectDescription
	{
		public string Description { get { return Caption; } }
	}
}
