// Stands in for the framework's current user (RaldaVia.Entities.BASE_USERS.GetCurrentUser): the stored user
// whose Login is the name of the identity the process runs under (null when there is none), and its entity's name.
using System.Linq;
using System.Threading;
using GEst.Common;

namespace RaldaVia.Entities
{
    public partial class BASE_USERS
    {
        public const string ObjectName = _Entity;

        public static BASE_USERS GetCurrentUser()
        {
            string login = Thread.CurrentPrincipal?.Identity?.Name;
            if (string.IsNullOrEmpty(login))
                login = System.Environment.UserName;
            return Apartment.Root.GetObjects(_Entity).OfType<BASE_USERS>().FirstOrDefault(u => u.Login.Value == login);
        }
    }
}
