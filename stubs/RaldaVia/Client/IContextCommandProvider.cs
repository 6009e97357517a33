// Stand-in for the framework's RaldaVia.Client.IContextCommandProvider: a client module that adds
// commands to (or takes them from) the commands of an object in a context; BaseObject.GetCommands
// asks every loaded module that is one.
using GEst;
using GEst.Common;

namespace RaldaVia.Client
{
    public partial interface IContextCommandProvider
    {
        void DefineCommands(CommandCollection collection, BaseObject bo, string context, CommandsRequestType requestType);
    }
}
