// Stands in for the framework's sign-in service (a plain stand-in): at the client's start, before its modules load
// (ClientStarter), the client signs in as the user whose login appSettings `Login` of its exe.config names (without
// it, the name BASE_USERS.GetCurrentUser reads: the thread's identity, else the OS user's), looked up in the store
// (the server app's); a login no stored user has is refused. The signed-in user is then the client's current user
// (BASE_USERS.GetCurrentUser), and each process the client sends carries its login (Process.UserLogin); the session
// variable CURRENT_INSURANCE that the lists' conditions read (VariableExpression) is the company of the user's branch,
// as the server's parameters holder gives it.
using System.Configuration;
using GEst.Common;
using GEst.Expression;
using RaldaVia.Entities;
using RaldaVia.Exceptions;
using RaldaVia.Expressions;

namespace GEst.Authentication
{
    public static partial class SignIn
    {
        /// <summary>The exe.config's appSettings key of the login.</summary>
        public const string LoginSetting = "Login";

        /// <summary>The signed-in user; null before the sign-in and after the client stops.</summary>
        public static BASE_USERS User { get; private set; }

        public static BASE_USERS Enter()
        {
            string login = ConfigurationManager.AppSettings[LoginSetting];
            if (string.IsNullOrEmpty(login))
                login = BASE_USERS.CurrentLogin;
            BASE_USERS user = BASE_USERS.GetUser(login);
            if (user == null)
                throw new ClientInformationException("Пользователь «" + login + "» не зарегистрирован: вход в систему невозможен", "Вход в систему");
            VariableExpression.Values["CURRENT_INSURANCE"] = (user.GetAttribute(new Path(new StepString("Branch"), new StepString("Company"))) as BaseObject)?.PrimaryKey;
            return User = user;
        }

        public static void Exit()
        {
            User = null;
            VariableExpression.Values.TryRemove("CURRENT_INSURANCE", out _);
        }
    }
}
