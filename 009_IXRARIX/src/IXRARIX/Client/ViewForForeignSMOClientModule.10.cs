/*
 * Maps open-form requests for five OMS and temporary schet classes to their client forms, and
 * keeps those requests from going to the server. GetProcessSubscriptions names the classes,
 * OnProcess builds the matching form, and PreviewOpen trims the open menu. The module adds no menu
 * commands.
 */
using System;
using RaldaVia.Client;
using System.Collections.Generic;
using RaldaVia.Common;
using System.Collections;
using GEst.UI.Common;
using GEst.Expression;
using Service = GEst.Client.Service;
using GEst.Entity;

namespace IXRARIX.Client
{
	class ViewForForeignSMOClientModule : ClientModuleBase, Configuration.IClientModule
	{
		public override void IncludeMenuCommands(MenuCommandCollection commands, Hashtable features)
		{
		}

		public override List<ProcessSubscription> GetProcessSubscriptions()
		{
			var subscriptions = base.GetProcessSubscriptions();
			subscriptions.Add(new ProcessSubscription("COMMAND_OPEN_FORM", "IXRARIX.OMS_SCHET_SLUCH"));
			subscriptions.Add(new ProcessSubscription("COMMAND_OPEN_FORM", "IXRARIX.OMS_SCHET_ZAP"));
			subscriptions.Add(new ProcessSubscription("COMMAND_OPEN_FORM", "IXRARIX.OMS_SCHET_USL"));
			subscriptions.Add(new ProcessSubscription("COMMAND_OPEN_FORM", "IXRARIX.OMS_SCHET"));
			subscriptions.Add(new ProcessSubscription("COMMAND_OPEN_FORM", "IXRARIX.TEMP_SCHET"));
			return subscriptions;
		}

		public override void OnProcess(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
		{
			process.GetParameter("Context");
			IClientBusinessObject bo = null;
			// A soft type check is used, so a non-business object leaves bo null and no form is
			// built.
			if (process.Object is IClientBusinessObject) 
				bo = (IClientBusinessObject)process.Object;
			if (process.Name == "COMMAND_OPEN_FORM")
			{
				IForm frm = null;
				if (bo != null) {
					switch (bo.Class.Name) {
						case "IXRARIX.OMS_SCHET_ZAP":
							frm = new SchetZapForm();
							break;
						case "IXRARIX.OMS_SCHET_SLUCH":
							frm = new OmsSchetSluchForm();
							break;
						case "IXRARIX.OMS_SCHET_USL":
							frm = new SchetUslForm();
							break;
						case "IXRARIX.TEMP_SCHET":
						// TEMP_SCHET and OMS_SCHET share one form, and the data object decides
						// what it shows.
						case "IXRARIX.OMS_SCHET":
							frm = new SchetForm();
							break;
					}
				}
				// An unknown class leaves frm null; the request is still kept on the client.
				if (frm != null)
				{
					frm.Data = bo;
					process.Add(new RaldaVia.Common.Process("COMMAND_OPEN_FORM", frm));
				}
				process.SendOnServer = false;
			}
		}

		public void PreviewOpen(MenuCommandCollection collection, IClientBusinessObject bo, string context, SortViewControl.RequestType requestType)
		{
			// Unlike the patient module, this removes both entries for every object, whatever its
			// class.
			collection.Remove(IClientBusinessObject.ObjectName);
			collection.Remove(IClientBusinessObject.ClassName);
		}
	}
}
