// Stand-in for the framework's client command preparation (RaldaVia.Client.ClientCommands): a named
// command made ready for a menu (here: the command itself).
namespace RaldaVia.Client
{
    public static partial class ClientCommands
    {
        public static RaldaVia.Commands.Command Prepare(RaldaVia.Client.UI.Command command)
        {
            return command;
        }
    }
}
