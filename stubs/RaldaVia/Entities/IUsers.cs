// Stand-in for the framework's user and role interfaces (RaldaVia.Entities.IUsers, IRole): a user's roles
// (kept on the user object; the sign-in gives them) and the check by role name.
using System;
using System.Collections.Generic;
using System.Linq;

namespace RaldaVia.Entities
{
	public partial interface IRole
	{
		Guid Id { get; }
		string Name { get; }
	}

	public partial interface IUsers
	{
		IEnumerable<IRole> UserRoles { get; }
		bool IsInRole(string roleName);
	}

	public partial class ROLES : IRole
	{
		public Guid Id { get { return RoleID.Value; } }
		string IRole.Name { get { return RoleName.Value; } }
	}

	public partial class BASE_USERS : IUsers
	{
		[NonSerialized] private List<IRole> userRoles = new List<IRole>();

		/// <summary>The user's roles.</summary>
		public IEnumerable<IRole> UserRoles { get { return userRoles ?? (userRoles = new List<IRole>()); } }

		public void AddRole(IRole role)
		{
			((List<IRole>)UserRoles).Add(role);
		}

		public bool IsInRole(string roleName)
		{
			return UserRoles.Any(r => string.Equals(r.Name, roleName, StringComparison.OrdinalIgnoreCase));
		}
	}
}
