/*
 * Declares the client-side modules that contribute commands to the user interface, plus one schema
 * starter class. Most modules have an empty DefineCommands, so they add nothing through it. Three
 * modules override OnCreateCommands. Each of those three calls the base version first, and two of
 * them then append command starters: the cashiering module adds four without a group, and the VCRS
 * and IEMK modules add theirs under a fixed group value. SchemaClientStarter overrides two data
 * hooks with empty bodies.
 */
using System.Collections;
using System.Windows.Forms;
using TALTETIA.Localization;
using TALTETIA.PersonSearch;
using TALTETIA.IESystem.Controls;
using TALTETIA.IESystem.Documents;
using TALTETIA.SchemaProxy;
using TALTETIA.RaldaVia;
using TALTETIA.RaldaVia.Controls;
using TALTETIA.Controls;
using TALTETIA.QueryOptions;
using VF.Core;
using RaldaVia.Client;
using VF.Client.StandartComponents;

namespace IXRARIX.Client
{
	internal class CrutchClientModule: ClientModuleBase, IClientModule
	{
		#region IClientModule Members

		/// <summary>
		/// Ignores every argument and leaves the collection unchanged; the same empty body is
		/// repeated in the other DefineCommands implementations below.
		/// </summary>
		public void DefineCommands(TALTETIA.ILogic.Commands.CommandCollection collection, BusinessObject bo, string context, RequestType requestType)
		{
		}
		#endregion
	}


	internal class DispDirectClientModule: ClientModuleBase, IClientModule
	{
		#region IClientModule Members

		public void DefineCommands(TALTETIA.ILogic.Commands.CommandCollection collection, BusinessObject bo, string context, RequestType requestType)
		{
		}
		#endregion
	}

	internal class CancerReestrClientModule: ClientModuleBase, IClientModule
	{
		#region IClientModule Members

		public void DefineCommands(TALTETIA.ILogic.Commands.CommandCollection collection, BusinessObject bo, string context, RequestType requestType)
		{
		}
		#endregion
	}


	internal class DnListClientModule: ClientModuleBase, IClientModule
	{
		#region IClientModule Members

		public void DefineCommands(TALTETIA.ILogic.Commands.CommandCollection collection, BusinessObject bo, string context, RequestType requestType)
		{
		}
		#endregion
	}


	internal class ViewForForeignSMOClientModule : RaldaVia.Client.ClientModuleBase, IClientModule
	{
		/// <summary>
		/// Only forwards to the base class, so this module's commands are exactly the inherited
		/// ones.
		/// </summary>
		public override void OnCreateCommands(TALTETIA.ILogic.Commands.CommandCollection commands, Hashtable features)
		{
			base.OnCreateCommands(commands, features);
		}
	}



	internal class ControlRegistrationClientModule: ClientModuleBase, IClientModule
	{
		#region IClientModule Members

		public void DefineCommands(TALTETIA.ILogic.Commands.CommandCollection collection, BusinessObject bo, string context, RequestType requestType)
		{
		}
		#endregion
	}

	internal class SurveyClientModule: ClientModuleBase, IClientModule
	{
		#region IClientModule Members

		public void DefineCommands(TALTETIA.ILogic.Commands.CommandCollection collection, BusinessObject bo, string context, RequestType requestType)
		{
		}
		#endregion
	}

	internal class EconomistCashieringClientModule : RaldaVia.Client.ClientModuleBase, IClientModule
	{
		public override void OnCreateCommands(TALTETIA.ILogic.Commands.CommandCollection commands, Hashtable features)
		{
			// Runs the inherited command setup before the four additions below, so the base class
			// contributes its commands first.
			base.OnCreateCommands(commands, features);

			commands.Add(RaldaVia.UIS.CommandStarters.CashieringKSGPrintCommand);
			commands.Add(RaldaVia.UIS.CommandStarters.CashieringAKPrintCommand);
			commands.Add(RaldaVia.UIS.CommandStarters.DocumentCPrintCommand);
			commands.Add(RaldaVia.UIS.CommandStarters.DocLogCommand);
		}
	}


	internal class VCRSClientModule : RaldaVia.Client.ClientModuleBase, IClientModule
	{
		public override void OnCreateCommands(TALTETIA.ILogic.Commands.CommandCollection commands, Hashtable features)
		{
			base.OnCreateCommands(commands, features);

			// One local value is passed with every Add below, so all four VCRS export commands
			// share a group; changing it moves all four together.
			int groupID = 0x20000090;

			commands.Add(groupID, IXRARIX.Common.Collection.CommandStarters.CreateVCRSFullPackage);
			commands.Add(groupID, IXRARIX.Common.Collection.CommandStarters.ExportVCRSRequestsToXML);
			commands.Add(groupID, IXRARIX.Common.Collection.CommandStarters.ExportVCRSRequestsToTxt);
			commands.Add(groupID, IXRARIX.Common.Collection.CommandStarters.ExportVCRSRequestsToXML_New_ver);
		}
	}

	internal class IEMKClientModule : RaldaVia.Client.ClientModuleBase, IClientModule
	{
		public override void OnCreateCommands(TALTETIA.ILogic.Commands.CommandCollection commands, Hashtable features)
		{
			base.OnCreateCommands(commands, features);

			// Same pattern as the VCRS module but with a different group value, which keeps the
			// three IEMK commands in a group separate from the VCRS ones.
			int groupID = 0x20000070;

			commands.Add(groupID, RaldaVia.UIS.CommandStarters.IEMKExecExportCommand);
			commands.Add(groupID, RaldaVia.UIS.CommandStarters.IEMKPackageExportCommand);
			commands.Add(groupID, RaldaVia.UIS.CommandStarters.IEMKLinkConfirmCommand);
		}
	}


	public class SchemaClientStarter: VF.Client.StandartComponents.SchemaClientModuleBase
	{
		/// <summary>
		/// Empty override, so nothing module-specific runs after data loads; OnDataClearing below
		/// is likewise empty.
		/// </summary>
		public override void OnDataLoadedAfter()
		{
		}

		public override void OnDataClearing()
		{
		}
	}
}
