/*
 * Plugs a command module named WELTELIN into the host: activation registers it with the loader,
 * and three handlers are registered, each keyed by a type.
 */
using ValmeVio.CoreFramework.Interfaces;
using ValmeVio.Entities;
using ValmeVio.Common;
using ValmeVio.CoreFramework;
using ValmeVio.CoreFramework.Designer.Utility;
using ValmeVio.CoreFramework.Designer;
using WELTELIN.Entities;
using ValmeVio.Expressions;
using WELTELIN.Client;

namespace Weltelin.Commands
{
    public class WeltelinMenuCommand : CommandModule
    {
        public WeltelinMenuCommand(ServiceStarter starter) : base(starter) { }

        public override string CommandName()
        {
            return "WELTELIN";
        }

        public override void Activate()
        {
            Loader.RegisterModule(_starter);
        }

        public override void RegisterCommandHandlers()
        {
            CommandRegistry.RegisterCommand(_starter, ShowUi.Instance, typeof(ShowUi));
            // Unlike the two singleton handlers, this one is a new instance that is given this
            // module and a name string.
            CommandRegistry.RegisterCommand(_starter, new ClientCommandUiHandler(this, "WELTELINClientCommandUIHandler"), typeof(WELTELINClientCommandUIHandler));
            CommandRegistry.RegisterCommand(_starter, MenuItem.Instance, typeof(MenuItem));
        }

        /// <summary>
        /// This class has no fields of its own, so these hooks have nothing to release.
        /// </summary>
        public override void OnDeactivate()
        {
        }

        public override void OnSuspend()
        {
        }

        public override void OnDispose()
        {
        }
    }
}
