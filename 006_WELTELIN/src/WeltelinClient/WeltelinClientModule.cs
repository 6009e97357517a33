/*
 * Plugs the WELTELIN protocol into the client module base: Initialize empties the registry, and
 * RegisterHandlers then adds a command key, a named UI handler component and the UI command set,
 * each paired with a type.
 */
namespace WeltelinClient
{
	public class WeltelinClientModule : ClientModuleBase
	{
		public WeltelinClientModule(ModuleStarter starter)
			: base(starter)
		{
		}

		public override string ProtocolName
		{
			get
			{
				return "WELTELIN";
			}
		}

		public override void Initialize()
		{
			// Calling Initialize after RegisterHandlers would drop every entry that
			// RegisterHandlers added.
			Registry.Clear();
		}

		public override void RegisterHandlers()
		{
			Registry.Register(ClientCommandKey.Default, typeof(ClientCommandKey));
			Registry.Register(new NamedComponent(Starter, "WELTELINClientCommandUIHandler"), typeof(WELTELIN.Client.WELTELINClientCommandUIHandler));
			Registry.Register(UiCommandSet.Instance, typeof(UiCommandSet));
		}

		public override void Shutdown()
		{
		}

		public override void Pause()
		{
		}

		public override void Resume()
		{
		}
	}
}
