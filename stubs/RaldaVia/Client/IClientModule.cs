// Stand-in for the framework's RaldaVia.Client.IClientModule: what a client module is (ClientModuleBase
// implements it; modules name it too).
namespace RaldaVia.Client
{
    public partial interface IClientModule
    {
        void InitializeModule(RaldaVia.Commands.Commands commands, System.Collections.Hashtable features);
    }

    public abstract partial class ClientModuleBase : IClientModule
    {
    }
}
