/*
 * Declares client modules that each derive from ClientModuleBase and implement ICommandManagement
 * without defining any command. Five modules declare a public DefineCommands that takes a command
 * collection, business object, context string and request type. The other four override the base's
 * DefineCommands that takes a command collection and a feature hashtable. Every body is empty, so
 * none of these modules adds, removes or changes commands, and the modules share no state.
 */
using System.Collections;
using RaldaVia.Client;
using RaldaVia.Client.Commands;
using RaldaVia.Client.UI;
using RaldaVia.Entities;
using RaldaVia.SDProcessing;

namespace IXRARIX.Client
{
	internal class DispDirectClientModule : ClientModuleBase, ICommandManagement
	{
		/// <summary>
		/// Every argument is ignored, so the collection leaves this method exactly as it came in.
		/// </summary>
		public void DefineCommands(UICommandCollection collection, BusinessObject bo, string context, RequestType requestType)
		{
		}
	}

	internal class CancerReestrClientModule : ClientModuleBase, ICommandManagement
	{
		public void DefineCommands(UICommandCollection collection, BusinessObject bo, string context, RequestType requestType)
		{
		}
	}



	internal class DnListClientModule : ClientModuleBase, ICommandManagement
	{
		public void DefineCommands(UICommandCollection collection, BusinessObject bo, string context, RequestType requestType)
		{
		}
	}

	internal class ViewForForeignSMOClientModule : ClientModuleBase, ICommandManagement
	{
		/// <summary>
		/// The override does not call base, so it replaces the base implementation entirely and
		/// leaves the features table unread.
		/// </summary>
		public override void DefineCommands(UICommandCollection commands, Hashtable features)
		{
		}
	}


	internal class ControlRegistrationClientModule : ClientModuleBase, ICommandManagement
	{
		public void DefineCommands(UICommandCollection collection, BusinessObject bo, string context, RequestType requestType)
		{
		}
	}

	internal class SurveyClientModule : ClientModuleBase, ICommandManagement
	{
		public void DefineCommands(UICommandCollection collection, BusinessObject bo, string context, RequestType requestType)
		{
		}
	}

	internal class EconomistCashieringClientModule : ClientModuleBase, ICommandManagement
	{
		public override void DefineCommands(UICommandCollection commands, Hashtable features)
		{
		}
	}

	internal class VCRSClientModule : ClientModuleBase, ICommandManagement
	{
		public override void DefineCommands(UICommandCollection commands, Hashtable features)
		{	
		}
	}

	internal class IEMKClientModule : ClientModuleBase, ICommandManagement
	{
		public override void DefineCommands(UICommandCollection commands, Hashtable features)
		{
		}
	}
}
