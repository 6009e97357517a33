// Stands in for the framework's current user (RaldaVia.Entities.BASE_USERS.GetCurrentUser): the client's signed-in
// user (GEst.Authentication.SignIn), else the stored user whose Login is the name of the identity the thread runs
// under (on the server, the user who sent the running process: ApplicationServer.Run), or the OS user's name (null
// when there is none); and its entity's name.
using System.Linq;
using System.Threading;
using GEst.Authentication;
using GEst.Common;

namespace RaldaVia.Entities
{
    public partial class BASE_USERS
    {
        public const string ObjectName = _Entity;

        public static BASE_USERS GetCurrentUser()
        {
            return SignIn.User ?? GetUser(CurrentLogin);
        }

        /// <summary>The name of the identity the thread runs under, else the OS user's name.</summary>
        public static string CurrentLogin
        {
            get
            {
                string login = Thread.CurrentPrincipal?.Identity?.Name;
                return string.IsNullOrEmpty(login) ? System.Environment.UserName : login;
            }
        }

        /// <summary>The stored user of that login (null when none has it).</summary>
        public static BASE_USERS GetUser(string login)
        {
            return Apartment.Root.GetObjects(_Entity).OfType<BASE_USERS>().FirstOrDefault(u => u.Login.Value == login);
        }
    }
}
