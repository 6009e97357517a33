// Stand-in for the framework's client module base (RaldaVia.Client.ClientModuleBase), the form an IES
// module builds its menus in: the main window's command tree, submenus by slash-separated path.
using System.Collections;

namespace RaldaVia.Client
{
    public abstract partial class ClientModuleBase
    {
        public virtual void InitializeModule(RaldaVia.Commands.Commands commands, Hashtable features)
        {
        }
    }
}
