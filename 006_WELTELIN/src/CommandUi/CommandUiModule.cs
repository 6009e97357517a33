/*
 * Module whose Initialize calls SetStarterApp and whose RegisterCommands adds three singletons to
 * DependencyRegister; its unload, stop and reset hooks do nothing.
 */
using WELTELIN.Client;
using Domain;
using Hosting;
using Messaging;
using Services;

namespace CommandUi {
	public class CommandUiModule : ModuleBase {
		public CommandUiModule(ModuleStarter starter) : base(starter) {}

		public override string ModuleName {
			get {
				return "WELTELIN";
			}
		}

		public override void Initialize() {
			DependencyRegister.SetStarterApp();
		}

		public override void RegisterCommands() {
			DependencyRegister.AddSingleton(CommandTarget.Instance, typeof(CommandTarget));
			// The handler is keyed by this module's key paired with a fixed handler name rather
			// than by a shared instance.
			DependencyRegister.AddSingleton(new CommandHandlerKey(this.GetModuleKey(), "WELTELINClientCommandUIHandler"), typeof(WELTELINClientCommandUIHandler));
			DependencyRegister.AddSingleton(ViewDescriptor.Default, typeof(ViewDescriptor));
		}

		/// <summary>
		/// Left empty, so these lifecycle hooks do nothing for this module.
		/// </summary>
		public override void OnUnload() {
		}

		public override void OnStop() {
		}

		public override void OnReset() {
		}
	}
}
