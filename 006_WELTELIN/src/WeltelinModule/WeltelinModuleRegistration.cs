/*
 * Registers the WELTELIN client modules with the registry when the application starts, under the
 * module name "WELTELIN". RegisterClientModules registers the dictionaries module, the command UI
 * handler and the administrator module. The start and stop hooks do nothing.
 */
using RaldaVia.Client;
using RaldaVia.Common;
using WeltelinAdministration;
using WeltelinDictionaries;

namespace WeltelinModule
{
    /// <summary>
    /// Регистрация клиентских модулей ФИАС
    /// </summary>
    public class WeltelinModuleRegistration : ModuleRegistrationBase
    {
        public WeltelinModuleRegistration(IModuleStarter starter) : base(starter)
        {
        }

        public override string ModuleName
        {
            get
            {
                return "WELTELIN";
            }
        }

        public override void RegisterMetadata()
        {
            // Metadata is loaded through Registry before the client modules are registered.
            Registry.LoadMetadata();
        }

        public override void RegisterClientModules()
        {
            Registry.RegisterModule(WeltelinDictionariesModule.Information, typeof(WeltelinDictionariesModule));
            // The UI handler has no static Information, so its ModuleInformation is built here
            // from ModuleName and the handler name.
            Registry.RegisterModule(new ModuleInformation(ModuleName, "WELTELINClientCommandUIHandler"), typeof(WELTELIN.Client.WELTELINClientCommandUIHandler));
            Registry.RegisterModule(WeltelinAdministratorModule.Information, typeof(WeltelinAdministratorModule));
        }

        public override void OnPreStart()
        {
        }

        public override void OnPostStart()
        {
        }

        public override void OnPreStop()
        {
        }
    }
}
