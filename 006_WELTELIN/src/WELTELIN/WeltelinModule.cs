namespace Weltelin
{
    /// <summary>
    /// Host module for WELTELIN; its factory, UI handler and strategy are registered in
    /// RegisterCommandHandlers.
    /// </summary>
    public class WeltelinModule : ModuleBase
    {
        #region Public properties

        /// <summary>
        /// Code of this module.
        /// </summary>
        public override string ModuleCode { get { return "WELTELIN"; } }
        #endregion

        public WeltelinModule(IModuleStarter starter)
            : base(starter)
        {

        }

        public override void OnLoad()
        {
            
        }

        public override void RegisterCommandHandlers()
        {
            // create factories and strategies
            FactoryHelper.Register(register, WeltelinFactory.Instance, typeof(WeltelinFactory));

            // The descriptor pairs the WELTELIN command files with the handler name, and is registered
            // under the WELTELINClientCommandUIHandler type.
            FactoryHelper.Register(register, new UIHandlerDescriptor(GetWELTELINCommandFiles(), "WELTELINClientCommandUIHandler"), typeof(WELTELIN.Client.WELTELINClientCommandUIHandler));

            FactoryHelper.Register(register, WeltelinStrategy.Instance, typeof(WeltelinStrategy));
        }

        public override void RegisterService()
        {

            // create configurations settings
            configurationSettingsFactory.CreateAll(this);
        }

        /// <summary>
        /// Grammars are regenerated on every refresh, not once at load.
        /// </summary>
        public override void OnRefresh()
        {

            // create grammars
            base.grammarGenerator.CreateAll(this);
        }

        public override void OnUnload()
        {
        }
    }
}
