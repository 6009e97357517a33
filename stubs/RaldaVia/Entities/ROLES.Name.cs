// Stand-in for the framework's entity RaldaVia.ROLES (part): the role's name as text.
namespace RaldaVia.Entities
{
	public partial class ROLES
	{
		public string Name { get { return RoleName.Value; } }
	}
}
