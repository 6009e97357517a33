// Stand-in for the framework's RaldaVia.Entities.Vars (static names the entities import with "using static").
namespace RaldaVia.Entities
{
	public static partial class Vars
	{
	}
}
