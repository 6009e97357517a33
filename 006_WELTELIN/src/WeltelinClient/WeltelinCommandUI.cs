namespace WeltelinClient
{
    public class WeltelinCommandUI : ClientModule
    {
        public WeltelinCommandUI(Startup.StarterContext starter) : base(starter) { }

        public override string ProtocolCode() {
            return "WELTELIN";
        }

        public override void Initialize() {
            Host.Commands.Register(ModuleScope);
        }

        public override void RegisterComponents() {
            Host.Registry.Add(ModuleScope, Views.WeltelinView.Descriptor, Host.TypeLookup.Resolve(typeof(Views.WeltelinView).TypeHandle));
            // Unlike the view and menu, the handler registers under a fixed name with a context
            // for this module.
            Host.Registry.Add(ModuleScope, new Bindings.NamedHandler(Host.ContextProvider.Get(this), "WELTELINClientCommandUIHandler"), Host.TypeLookup.Resolve(typeof(WELTELIN.Client.WELTELINClientCommandUIHandler).TypeHandle));
            Host.Registry.Add(ModuleScope, Ui.Menu.Descriptor, Host.TypeLookup.Resolve(typeof(Ui.Menu).TypeHandle));
        }

        /// <summary>
        /// Load, unload and session end do nothing; all setup happens in Initialize and
        /// RegisterComponents.
        /// </summary>
        public override void OnLoad() {
        }

        public override void OnUnload() {
        }

        public override void OnSessionEnd() {
        }
    }
}
