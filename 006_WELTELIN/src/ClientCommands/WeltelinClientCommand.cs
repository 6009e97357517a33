/*
 * Defines the "WELTELIN" command: Enable passes its service container to CommandActivator, and
 * RegisterServices puts three services into that same container. The start, stop and reset hooks
 * do nothing.
 */
using System.Windows.Forms;

namespace ClientCommands
{
	public class WeltelinClientCommand : CommandBase
	{
		public WeltelinClientCommand(CommandContext starter)
			: base(starter)
		{
		}

		[System.Runtime.CompilerServices.SpecialName]
		public override string Name()
		{
			return "WELTELIN";
		}

		public override void Enable()
		{
			CommandActivator.Activate(ServiceContainer);
		}

		public override void RegisterServices()
		{
			ServiceRegistration.Register(ServiceContainer, ClientCommandKey.Instance, typeof(ClientCommandKey));
			// The UI handler is built from this command and wrapped in a NamedService under a
			// fixed name.
			ServiceRegistration.Register(ServiceContainer, new NamedService(CommandFactory.CreateUIHandler(this), "WELTELINClientCommandUIHandler"), typeof(WELTELIN.Client.WELTELINClientCommandUIHandler));
			ServiceRegistration.Register(ServiceContainer, ClientServices.Instance, typeof(ClientServices));
		}

		/// <summary>
		/// Left empty, so lifecycle events cause no action.
		/// </summary>
		public override void OnStart()
		{
		}

		public override void OnStop()
		{
		}

		public override void OnReset()
		{
		}
	}
}
