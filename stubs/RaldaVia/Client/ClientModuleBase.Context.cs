// Stand-in for the framework's client module base (RaldaVia.Client.ClientModuleBase): the context a module opens
// its lists in and recognises its own objects by, the signed-in user's role context. The role comes with the
// sign-in, which is not had: the operators' context "operator", which the modules' own contexts are named after
// ("operator_archive", "operator_smo", "operatorSecondLevel", ...).
namespace RaldaVia.Client
{
    public abstract partial class ClientModuleBase
    {
        public string Context
        {
            get { return "operator"; }
        }
    }
}
