/*
 * Startup provider that runs only the base startup steps and does nothing after startup.
 */
using RaldaVia.Client.Startup;

namespace IXRARIX.Client
{
	public class SchemaClientStarter : StartUpProcessingProvider
	{
		public override void StartUpActions()
		{
			base.StartUpActions();
		}

		public override void AfterStartUpActions()
		{
		}

	}
}
