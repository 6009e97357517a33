// Stand-in for the framework's client module base (RaldaVia.Client.ClientModuleBase): the context a module
// opens its lists in and recognises its own objects by, the name it is registered under.
using RaldaVia.Common;

namespace RaldaVia.Client
{
    public abstract partial class ClientModuleBase
    {
        public string Context
        {
            get { return (Key as ComponentKey)?.Name; }
        }
    }
}
