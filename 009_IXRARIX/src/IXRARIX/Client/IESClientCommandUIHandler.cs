// The IES schema's handler of the client window's commands, which SchemaClientStarter registers;
// no file held it. It handles them as the framework's handler does.
using GEst.UI.UserInterface;

namespace IXRARIX.Client
{
    public class IESClientCommandUIHandler : ClientCommandUIHandler
    {
    }
}
