/*
 * Two client modules override the base DefineCommands(commands, features) to append command
 * objects, ignoring the features table, so every call adds the same command types as new
 * instances.
 */
using System.Collections;
using IES.Features;
using IES.Commands;

namespace IXRARIX.Client
{
	class EconomistCashieringClientModule : RaldaVia.Client.ClientModuleBase, IIES.IClientModule
	{
		public override void DefineCommands( IXRARIX.Commands.CommandCollection commands, System.Collections.Hashtable features )
		{
			commands.Add( new EconomistCashieringCommand() );
		}
	}

	class VCRSClientModule : RaldaVia.Client.ClientModuleBase, IIES.IClientModule
	{
		public override void DefineCommands( IXRARIX.Commands.CommandCollection commands, System.Collections.Hashtable features )
		{
			commands.Add( new ViewPeopleCommand() );
			commands.Add( new FillVCRSCommand() );
		}
	}
}
