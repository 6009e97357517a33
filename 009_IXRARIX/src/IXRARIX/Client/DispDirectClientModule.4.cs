/*
 * Declares three client modules that differ only in name; each declares an empty four-parameter
 * DefineCommands, so a call leaves the collection and other arguments untouched.
 */
namespace IXRARIX.Client
{
	class DispDirectClientModule : RaldaVia.Client.ClientModuleBase, IIES.IClientModule
	{		
		#region IClientModule Members

		/// <summary>
		/// This is a separate overload, not an override of the base DefineCommands(commands,
		/// features) that other modules use, so that base method stays as inherited.
		/// </summary>
		public void DefineCommands( IXRARIX.Commands.CommandCollection collection, IXRARIX.BusinessObjects.BusinessObject bo, string context, IXRARIX.CityServices.RequestType requestType )
		{
		}

		#endregion
	}

	class CancerReestrClientModule : RaldaVia.Client.ClientModuleBase, IIES.IClientModule
	{
		#region IClientModule Members

		public void DefineCommands( IXRARIX.Commands.CommandCollection collection, IXRARIX.BusinessObjects.BusinessObject bo, string context, IXRARIX.CityServices.RequestType requestType )
		{
		}

		#endregion
	}

	class DnListClientModule : RaldaVia.Client.ClientModuleBase, IIES.IClientModule
	{
		#region IClientModule Members

		public void DefineCommands( IXRARIX.Commands.CommandCollection collection, IXRARIX.BusinessObjects.BusinessObject bo, string context, IXRARIX.CityServices.RequestType requestType )
		{
		}

		#endregion
	}
}
