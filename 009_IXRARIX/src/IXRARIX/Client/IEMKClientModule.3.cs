/*
 * Puts one document-viewing action first in a command list for SCHET_SLUCH objects, with its
 * caption and process name fixed by the static constructor.
 */
using System.Collections;

using RaldaVia.Client;

using IXRARIX.Entities;

namespace IXRARIX.Client
{
	class IEMKClientModule : ClientModuleBase, IClientModule
	{
		/// <summary>
		/// Adds no commands when called with a feature table.
		/// </summary>
		public override void DefineCommands(IModuleActionList commands, Hashtable features)
		{
		}

		#region IClientModule Members

		public void DefineCommands(IModuleActionList collection, IBusinessObject bo, string context, ActionRequestType requestType)
		{
			// Any other object, or null, leaves the list unchanged.
			if (bo is SCHET_SLUCH)
			{
				var o = (SCHET_SLUCH)bo;

				if (requestType == ActionRequestType.ContextMenu)
					collection.AddFirst((ActionInfo)ClientManager.CreateActionItem(text_caption, localeProcessName), "IES.Client", "IES.Client.Resources.text_act.ico");
				else
					collection.AddFirst((ActionInfo)ClientManager.CreateActionItem(text_caption, localeProcessName), "IES.Client", "IES.Client.Resources.text_act.ico");
			}
		}

		#endregion

		/// <summary>
		/// Runs once before first use, so both values are set before any action item is created.
		/// </summary>
		static IEMKClientModule()
		{
			localeProcessName = "OpenFormITI-9";
			text_caption = "Просмотр документов из ЕИМК";
		}
	}
}
