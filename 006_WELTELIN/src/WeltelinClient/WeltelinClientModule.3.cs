/*
 * Defines the client module named WELTELIN; it passes one shared field to a command call and adds
 * three handler entries under that same field, each paired with a value computed from a class type
 * handle.
 */
namespace WeltelinClient
{
    public class WeltelinClientModule : __nc2035286b286adbd1e3ffa87.__n68045133f25f5e401a3f45ec
    {
        /// <summary>
        /// Does nothing beyond handing the starter to the base class.
        /// </summary>
        public WeltelinClientModule(__ned09cf7935939435d9499cec.dc4e35137b344adf939f574f30d13683 starter) : base(starter)
        {
        }

        [System.Runtime.CompilerServices.SpecialName]
        public override string ModuleName()
        {
            // Returns a fixed name matching the upper-case prefix of the handler class named in
            // RegisterHandlers.
            return "WELTELIN";
        }

        public override void RegisterCommands()
        {
            App.Singletons.cs.rf(__n4dc6b6690a029680e3673a64);
        }

        public override void RegisterHandlers()
        {
            // All three calls share the same first argument, so every handler here is grouped
            // under it.
            App.Singletons.ct.rh(__n4dc6b6690a029680e3673a64, global::DictionariesModules.DictionariesClientModule.fba3afe62f6f4848b21a2907b5728be2, App.Singletons.dc78c9540db441ac804b2ca185f1dfbe.fy(typeof(global::DictionariesModules.DictionariesClientModule).TypeHandle));
            // The string names this handler and must equal the name of the
            // WELTELINClientCommandUIHandler class registered with it.
            App.Singletons.ct.rh(__n4dc6b6690a029680e3673a64, new __n2f30d86601a2da0d6a45a6cc.__n54bf1689d611872cadb82654(App.Singletons.caebd5896f354a2eb2ff627a3f05e75a.f56c35f3c6114529b7e7f80550f0d3c7(this), "WELTELINClientCommandUIHandler"), App.Singletons.dc78c9540db441ac804b2ca185f1dfbe.fy(typeof(global::WELTELIN.Client.WELTELINClientCommandUIHandler).TypeHandle));
            App.Singletons.ct.rh(__n4dc6b6690a029680e3673a64, global::WeltelinModules.AdministratorClientModule.dn, App.Singletons.dc78c9540db441ac804b2ca185f1dfbe.fy(typeof(global::WeltelinModules.AdministratorClientModule).TypeHandle));
        }

        /// <summary>
        /// These three overrides are empty, so nothing runs for this module when they are called.
        /// </summary>
        public override void __ne9071003d8746210c6845d85()
        {
        }

        public override void __n723d068c7ec29ec74752c79d()
        {
        }

        public override void __n58e9352750a5e9fba9b11142()
        {
        }
    }
}
