/*
 * One module overrides DefineCommands to add a single command built from the current context; the
 * other two declare empty four-parameter overloads that add nothing.
 */
namespace IXRARIX.Client
{
	class ViewForForeignSMOClientModule : RaldaVia.Client.ClientModuleBase, IIES.IClientModule
	{
		public override void DefineCommands(IXRARIX.Commands.CommandCollection commands, System.Collections.Hashtable features)
		{
			// IESContext.STContext is read on each call, so the command receives whatever it holds
			// when commands are defined.
			commands.Add(new IXRARIX.Commands.ViewForForeignSMOCommand(IESContext.STContext));
		}
	}

	class ControlRegistrationClientModule : RaldaVia.Client.ClientModuleBase, IIES.IClientModule
	{
		#region IClientModule Members

		/// <summary>
		/// This is an overload, not an override, so the inherited DefineCommands(commands,
		/// features) is left unchanged.
		/// </summary>
		public void DefineCommands( IXRARIX.Commands.CommandCollection collection, IXRARIX.BusinessObjects.BusinessObject bo, string context, IXRARIX.CityServices.RequestType requestType )
		{
		}

		#endregion
	}

	class SurveyClientModule : RaldaVia.Client.ClientModuleBase, IIES.IClientModule
	{
		#region IClientModule Members

		public void DefineCommands( IXRARIX.Commands.CommandCollection collection, IXRARIX.BusinessObjects.BusinessObject bo, string context, IXRARIX.CityServices.RequestType requestType )
		{
		}

		#endregion
	}
}
