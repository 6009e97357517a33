// Stand-in for the framework's entity description holder (GEst.Description.ObjectDescriptionHolder): its component
// key, which holders that read entity descriptions name as a reference (here the descriptions are
// ObjectDescriptionHelper's, loaded with the entity types).
using RaldaVia.Common;

namespace GEst.Description
{
	public partial class ObjectDescriptionHolder
	{
		public static readonly ComponentKey Key = new ComponentKey("GEst", nameof(ObjectDescriptionHolder));
	}
}
