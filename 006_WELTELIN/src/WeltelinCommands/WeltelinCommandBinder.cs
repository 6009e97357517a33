/*
 * Names the module and fills the inherited Registry with its command message, client UI handler
 * and logger types; the enter, exit and stop hooks do nothing.
 */
namespace WeltelinCommands
{
    using WELTELIN.Client;
    using WELTELIN.Entities.Common;

    public class WeltelinCommandBinder : ModuleBinder
    {
        public WeltelinCommandBinder(ModuleStarter starter)
            : base(starter)
        { }

        public override string ModuleName()
        {
            return "WELTELIN";
        }

        public override void RegisterCommands()
        {
            VCAppCommand.PreserveVCAppCommandType(Registry);
        }

        public override void RegisterCommandTypes()
        {
            Registry.RegisterType(WELTELINCommandMessage.TypeKey, typeof(WELTELINCommandMessage));
            // Unlike its neighbours, this key is a VCAppCommand built from this binder and a
            // handler name, not a static TypeKey.
            Registry.RegisterType(new VCAppCommand(this,"WELTELINClientCommandUIHandler"), typeof(WELTELIN.Client.WELTELINClientCommandUIHandler));
            Registry.RegisterType(ICommandLogger.TypeKey, typeof(ICommandLogger));
        }

        /// <summary>
        /// Left empty, so entering the module adds no work here.
        /// </summary>
        public override void OnEnter()
        {
        }

        public override void OnExit()
        {
        }

        public override void OnStop()
        {
        }
    }
}
