/*
 * Adds this module's menu commands to the client and handles the client side of the processes
 * those commands start. CreateCommands adds a service item that starts the "ManualLoadDnFile"
 * process and a menu group that opens four "IES." lists. GetParameters registers that process
 * name, and AfterProcessClient picks its handling by process name. Both handled cases set
 * SendOnServer to false.
 */
using GEst.UI.Common;
using System;
using System.Collections;
using System.Collections.Generic;
using RaldaVia.Client;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.WinForms.Controls;

namespace IXRARIX.Client
{
	class DnListClientModule : ClientModuleBase, IWeltelinFormsCreator.IBOModule
	{
		/// <summary>
		/// Static, so callers can check without an instance; it asks the module processor about the
		/// ("IES", "DnListClientModule") pair.
		/// </summary>
		public static bool IsLoaded
		{
			get
			{
				return GEst.Client.ClientModules.ClientModulesProcessor.IsModuleLoaded
					(new Tuple<string, string>("IES", "DnListClientModule"));
			}
		}

		public override void CreateCommands(RaldaVia.CommandManagement.WeltelinCmdCollection commands, Hashtable features)
		{
			// The second MenuItem argument is the process name matched in GetParameters and
			// AfterProcessClient, so all three strings must stay identical.
			commands.AddCommand("Модуль реэкспертизы/Сервис/Загрузка")
				.AddMenuItem(new RaldaVia.CommandManagement.MenuItem("Загрузить файл сведений о диспансерном наблюдении", "ManualLoadDnFile"));
			var menuitems = commands.AddCommand("Диспансерное наблюдение");
			// Each list entry carries the module's Context and has ExpandHierarchy set; the second
			// argument names the list to open.
			menuitems.Add(new RaldaVia.CommandManagement.Front.MenuItem(new RaldaVia.CommandManagement.MenuItem("Загруженные файлы", "IES.DN_LIST_FILE") { Context = Context, ExpandHierarchy = true }));
			menuitems.Add(new RaldaVia.CommandManagement.Front.MenuItem(new RaldaVia.CommandManagement.MenuItem("Сведения о ДН", "IES.DN_LIST") { Context = Context, ExpandHierarchy = true }));
			menuitems.Add(new RaldaVia.CommandManagement.Front.MenuItem(new RaldaVia.CommandManagement.MenuItem("Записи о застрахованном", "IES.DN_LIST_PERS") { Context = Context, ExpandHierarchy = true }));
			menuitems.Add(new RaldaVia.CommandManagement.Front.MenuItem(new RaldaVia.CommandManagement.MenuItem("Записи о фактах диспансерного наблюдения", "IES.DN_LIST_PERS_DN_FACT") { Context = Context, ExpandHierarchy = true }));
		}
		public override List<RaldaVia.Expressions.SmartQuery.Parameter> GetParameters()
		{
			List<RaldaVia.Expressions.SmartQuery.Parameter> list = base.GetParameters();
			// Adds the process name to the base list with a null value, next to the inherited
			// parameters.
			list.Add(new RaldaVia.Expressions.SmartQuery.Parameter("ManualLoadDnFile", null));
			return list;
		}
		public override void AfterProcessClient(Process process, ProcessOutput processOutput)
		{
			string processName = process.Name;
			switch (processName)
			{
				case "ManualLoadDnFile":
					// The filter string limits the file dialog to .zip files, and no settings
					// dictionary is passed.
					Utils.LoadSelectedFile("ZIP файл (*.zip)|*.zip", 0, 0xF, Join: false, DifferentSchema: false, dictionary_for_setting: null, title: "Загрузка сведений о диспансерном наблюдении");
					// The file load runs here on the client, so the process is flagged not to go
					// on to the server.
					process.SendOnServer = false;
					break;
				case "COMMAND_OPEN_FORM":
					string context = process.GetParameter("Context");
					var BO = (RaldaVia.Entities.BO_Instance)process.Object;
					IForm form = null;
					if (form != null)
					{
						form.Data = BO;
						process.Add(new Process("COMMAND_OPEN_FORM", form));
					}
					process.SendOnServer = false;
					break;
			}

		}

		public void CreateItem(BO_Collection collection, BO_Instance bo, string context, RaldaVia.Expressions.SmartQuery.RequestType requestType)
		{

		}

	}
}
