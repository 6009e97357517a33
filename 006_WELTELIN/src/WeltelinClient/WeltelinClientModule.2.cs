/*
 * Plugs the module into the host: Attach wires it to the container, and RegisterHandlers adds
 * three registrations keyed by type, while the unload, suspend and resume hooks do nothing.
 */
namespace WeltelinClient
{
  public class WeltelinClientModule : ModuleBase
  {
    public WeltelinClientModule(ModuleStarter starter)
      : base(starter) 
    { }
    public override string ModuleName
    {
      get 
      {
        return "WELTELIN";
      }
    }

    public override void Attach()
    {
      ModuleSupport.ModuleAttacher.Attach(Container);
    }

    public override void RegisterHandlers()
    {
      ModuleSupport.ServiceRegistration.Register(Container, Configuration.ClientSettings.Default, typeof(Configuration.ClientSettings));
      // The handler's settings come from a section named after it under this module's settings
      // root.
      ModuleSupport.ServiceRegistration.Register(Container, new Extensions.ConfigSection(ModuleSupport.ModuleAccess.GetSettingsRoot(this), "WELTELINClientCommandUIHandler"), typeof(WELTELIN.Client.WELTELINClientCommandUIHandler));
      // Registers whatever context is current when this call runs.
      ModuleSupport.ServiceRegistration.Register(Container, Common.ClientContext.Current, typeof(Common.ClientContext));
    }

    public override void Unload()
    {

    }

    public override void Suspend()
    {

    }

    public override void Resume()
    {

    }
  }
}
