// Stand-in for the framework's manager of the entities' history (GEst.Server.ObjectsHistoryManagerHolder): the entity
// that keeps an entity's history, named by its description's setting "HistoryEntity".
using GEst.Common;
using RaldaVia.Common;

namespace GEst.Server
{
	public partial class ObjectsHistoryManagerHolder : HolderBase
	{
		public static readonly ComponentKey Key = new ComponentKey("RaldaVia", nameof(ObjectsHistoryManagerHolder));

		public string GetHistoryEntity(int entityIndex)
		{
			return BaseObject.GetObjectDescription(entityIndex)?.Custom["HistoryEntity"];
		}
	}
}
