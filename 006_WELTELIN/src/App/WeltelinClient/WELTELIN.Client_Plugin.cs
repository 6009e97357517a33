/*
 * Client module named "WELTELIN" that sets up the component registry from its module context on
 * start and registers three command handler types; stop, pause and resume do nothing.
 */
namespace App.WeltelinClient {
    public class WeltelinClientModule : ClientModuleBase {

        public WeltelinClientModule(ModuleBootstrapper starter) : base(starter) { }

        public override string GetModuleName() {
            return "WELTELIN";
        }

        public override void Start() {
            ComponentRegistry.Initialize(ModuleContext);
        }

        public override void RegisterCommands() {
            // Each registration maps a key to a type handle within the module context.
            ServiceRegistry.Register(ModuleContext, UiCommandHandler.Key, TypeHandles.Get(typeof(UiCommandHandler).TypeHandle));
            // This key is built from this module's resolved object plus a handler name string.
            ServiceRegistry.Register(ModuleContext, new CommandHandlerKey(ObjectResolver.Resolve(this), "WELTELINClientCommandUIHandler"), TypeHandles.Get(typeof(WELTELIN.Client.WELTELINClientCommandUIHandler).TypeHandle));
            ServiceRegistry.Register(ModuleContext, CommandBindings.Key, TypeHandles.Get(typeof(CommandBindings).TypeHandle));

        }

        public override void Stop() {

        }

        public override void Pause() {

        }

        public override void Resume() {

        }

    }
}
