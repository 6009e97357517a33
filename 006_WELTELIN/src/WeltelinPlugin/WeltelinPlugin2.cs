/*
 * Plugin builder for the WELTELIN module that registers three client-side UI handlers
 * (dictionaries, client commands and administration), each keyed by a ClientModuleTypeHandle.
 */
using WELTELIN.Client;
using WeltelinAdministration;
using WeltelinDictionaries;
using GEst.UI.Common;
using RaldaVia.Client;
using RaldaVia.Common;

namespace WeltelinPlugin
{
    public class WeltelinPlugin2 : ClientModuleBuilder
    {
        public WeltelinPlugin2(ClientStarter starter) : base(starter) { }

        public override string ModuleName => "WELTELIN";

        public override void RegisterServices()
        {
            // Empties the handler map, so handlers are present only if
            // RegisterClientSideUIHandlers runs after this.
            clientSideUIHandlers.Clear();
        }

        public override void RegisterClientSideUIHandlers()
        {

            {
                // Reuses the modules' static IDs, so registration and each module's IsAvailable
                // check share one key; the command handler's key is built from ModuleName.
                clientSideUIHandlers.Add(DictionariesModule.DictionariesModuleId, typeof(DictionariesModule));
                clientSideUIHandlers.Add(new ClientModuleTypeHandle(this.ModuleName, "WELTELINClientCommandUIHandler"), typeof(WELTELIN.Client.WELTELINClientCommandUIHandler));
                clientSideUIHandlers.Add(AdministratorModule.AdminModuleId, typeof(AdministratorModule));
            }

        }

        public override void Activate()
        {
        }

        public override void Deactivate()
        {
        }

        public override void Unload()
        {
        }
    }

}
