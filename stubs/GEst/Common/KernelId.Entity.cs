// Stand-in for the framework's GEst.Common.KernelId: an identity made from the entity's name and the key.
namespace GEst.Common
{
	public partial class KernelId
	{
		public KernelId(string entity, object primaryKeyValue)
		{
			Entity = entity;
			PrimaryKeyValue = primaryKeyValue;
		}
	}
}
