/*
 * Server extension module named WELTELIN. Initializing its resources registers process builders
 * from its own assembly. Registering handlers loads process resources from "WELTELIN.Server" and
 * binds WELTELINDataObject to a named process handler. The start, stop and unload hooks are empty.
 */
using RaldaVia.Server;
using RaldaVia.Server.BL;

namespace Weltelin
{
	public class WeltelinPlugin : ServerExtender
	{
		public WeltelinPlugin(ModuleStarter starter) : base(starter)
		{
		}

		public override string ModuleName
		{
			get
			{
				return "WELTELIN";
			}
		}

		public override void InitializeResources()
		{
			ProcessBuilder.AddBuilder(base.ExtensionAssembly);
		}

		public override void RegisterHandlers()
		{
			ProcessManager.AddResourceFromAssembly("WELTELIN.Server");
			// WeltelinEntity types are bound to the handler named "LoadWELTELINProcessHandler".
			TypeRuleManager.Add(base.ExtensionAssembly, new ProcessHandler(base.Starter, "LoadWELTELINProcessHandler"), typeof(WELTELIN.Entities.WELTELINDataObject));
		}

		public override void OnStart()
		{
		}

		public override void OnStop()
		{
		}

		public override void OnUnload()
		{
		}
	}
}
