/*
 * Opens patient records on the client and adds an administrator command that refreshes the
 * insured-patient monitor. IncludeMenuCommands adds the menu entries, GetProcessSubscriptions
 * routes the matching processes back to this module, and OnProcess handles them. Patient records
 * open in a read-only form. A PATIENT_SLUCH record is not opened itself; its linked SchetSluch
 * record is opened instead.
 */
using System;
using Service = GEst.Client.Service;
using RaldaVia.Client;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.Collections;
using GEst.Expression;
using GEst.Entity;
using GEst.UI.Common;
using System.Xaml;
using System.Xml.Linq;

namespace IXRARIX.Client
{
	partial class PatientClientModule : ClientModuleBase, Configuration.IClientModule
	{	
		public override void IncludeMenuCommands(MenuCommandCollection commands, Hashtable features)
		{
			// Only the presence of the key counts, not its value; this flag decides whether the
			// refresh command is offered.
			IsPatientMonitorUpdate = features["IsPatientMonitorUpdate"] != null;
			if (IsPatientMonitorUpdate)
				commands.InModule("Модуль Администратора/Сервис").Add(new MenuCommand("Обновить монитор застрахованных", PatientMonitorUpdate));

			GEst.Client.Configuration.CommandPlacements.Add(new GEst.Client.ClientModules.CommandPlacement("Мониторинг застрахованных", "SetTreeLinks", string.Empty));
			var p = new MenuCommandData() { Caption = "Мониторинг застрахованных", Type = "IXRARIX.PATIENT", Context = Context };

			commands.Add(MenuCommand.Create(MenuCommand.Create(p)));
		}

		public override List<ProcessSubscription> GetProcessSubscriptions()
		{

			var l = base.GetProcessSubscriptions();
			l.Add(new ProcessSubscription("COMMAND_OPEN_FORM", "IXRARIX.PATIENT"));
			l.Add(new ProcessSubscription("COMMAND_OPEN_FORM", "IXRARIX.PATIENT_SLUCH"));
			// Subscribing to PatientMonitorUpdate with no class lets the refresh command's process
			// reach OnProcess below.
			l.Add(new ProcessSubscription(PatientMonitorUpdate, null));
			return l;
		}

		public override void OnProcess(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
		{
			switch (process.Name)
			{
				case "COMMAND_OPEN_FORM":
					process.GetParameter("Context");
					// A direct cast is used, so the process object must be an
					// IClientBusinessObject.
					var bo = (IClientBusinessObject)process.Object;
					IForm frm = null;
					switch (bo.Class.Name)
					{
						case "IXRARIX.PATIENT":
							frm = new PatientForm();
							frm.ForceReadOnly = true;
							break;
						case "IXRARIX.PATIENT_SLUCH":
							var patientSluch = (Entities.PATIENT_SLUCH)bo;
							// Options are set before Load so that the SchetSluch link is fetched
							// in the same load; OpenForm then reads it.
							patientSluch.SetLoadOptions(new LoadOptions());
							patientSluch.LoadOptions.Include(PropertyInfo.All);
							patientSluch.LoadOptions.IncludePath(new GEst.Expression.Path(Entities.PATIENT_SLUCH.sipSchetSluch));
							patientSluch.Load();
							// frm stays null here, so this branch adds no child process and only
							// the linked record's form opens.
							Service.OpenForm(patientSluch.SchetSluch, false, Context);
							break;
					}
					if (frm != null)
					{
						frm.Data = bo;
						process.Add(new RaldaVia.Common.Process("COMMAND_OPEN_FORM", frm));
					}
					// Marks the request as handled on the client; this is set whether or not a
					// form was found.
					process.SendOnServer = false;
					break;
				case PatientMonitorUpdate:
					RaldaVia.Common.Process pr = new RaldaVia.Common.Process("PatientProcess");
					pr.SetIndicationMode(true, true, true, 100, "Обновление мониторинга застрахованных...");
					// The message box is shown only after Run returns.
					pr.Run();
					System.Windows.MessageBox.Show("Обновление мониторинга застрахованных завершено", "Обновление мониторинга застрахованных");
					process.SendOnServer = false;
					break;
			}
		}

		public void PreviewOpen(MenuCommandCollection collection, IClientBusinessObject bo, string context, SortViewControl.RequestType requestType)
		{
			// For patient entities, the class-name and object-name entries are removed from the
			// open menu.
			if (bo is Entities.PATIENT || bo is Entities.PATIENT_SLUCH)
			{
				collection.Remove(IClientBusinessObject.ClassName);
				collection.Remove(IClientBusinessObject.ObjectName);
			}
		}
	}
}
