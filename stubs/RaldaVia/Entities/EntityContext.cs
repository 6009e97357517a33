// Stand-in for the framework's RaldaVia.Entities.EntityContext: a request context (the attributes an
// entity job asks of an object) that contexts such as IES's DiagramRequiredContext derive from.
namespace RaldaVia.Entities
{
	public partial class EntityContext : GEst.RequiredAttributeContext
	{
	}
}
