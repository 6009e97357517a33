/*
 * Declares a client module whose only member, a four-parameter DefineCommands, has an empty body,
 * so calling it adds nothing.
 */
using System.Windows.Forms;

namespace IXRARIX.Client
{
	class CrutchClientModule : RaldaVia.Client.ClientModuleBase, IIES.IClientModule
	{
		#region IClientModule Members

		public void DefineCommands( IXRARIX.Commands.CommandCollection collection, IXRARIX.BusinessObjects.BusinessObject bo, string context, IXRARIX.CityServices.RequestType requestType )
		{
		}

		#endregion		
	}
}
