/*
 * Client module for dispensary-observation data: it adds a button that loads a ZIP file and four
 * commands that open forms for loaded files, observation details, insured-person records and
 * observation-fact records. InitializeModule builds these menu entries, and GetServerCommands adds
 * the load command's name to the inherited list. ProcessCommand runs the load on the client: it
 * reads the chosen file, hands the bytes to an import process typed DN_EXCEPT, executes it, and
 * either confirms success or lets the user save each returned error file into a folder.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using RaldaVia.Client;
using RaldaVia.Common;
using GEst.Filtering.FilterClientCore;
using GEst.UI.Common;
using GEst.Client.ClientModules;
using System.IO;
using System.Xml.Serialization;
using System.Text;
using GEst.OM.Core;
using RaldaVia.Expressions;
using RaldaVia.Entities;
using BIProcessing;
using IXRARIX.Entities.Client.Editors.FormExport;
using System.Windows.Forms;
using static GEst.OM.Core.ProcessImportObject;

namespace IXRARIX.Client
{
	class DnListClientModule : ClientModuleBase, IClientModule
	{
		/// <summary>
		/// True when the framework reports a module registered under "IES" with this class name as
		/// loaded.
		/// </summary>
		public static bool IsLoaded { get { return GEst.Client.ClientModules.ClientModulesProcessor.IsModuleLoaded(new ClientModuleInfo("IES", "DnListClientModule")); } }
		public override void InitializeModule(ToolbarButtonsConfigCollection commands, Hashtable features)
		{
			// The action name "ManualLoadDnFile" ties this button to the registered server command
			// and to the matching case in ProcessCommand.
			commands.AddButtonsTo("Модуль реэкспертизы/Сервис/Загрузка", new GEst.OM.EditableClasses.Command("Загрузить файл сведений о диспансерном наблюдении", "ManualLoadDnFile"));
			var col = commands.GetButtonConfigCollection("Диспансерное наблюдение");
			GEst.OM.EditableClasses.Command command = null;
			// Each form command reuses one variable; a new Command object is built before each
			// Add, so the added entries are separate objects.
			command = new GEst.OM.EditableClasses.Command
			{
				Caption = "Загруженные файлы",
				ActionStr = "IES.DN_LIST_FILE",
				Module = this.Context,
				SendOnServer = true,
			};
			col.Add(GEst.OM.EditableClasses.CommandFactory.GetFormOpeningCommand(command));
			command = new GEst.OM.EditableClasses.Command
			{
				Caption = "Сведения о ДН",
				ActionStr = "IES.DN_LIST",
				Module = this.Context,
				SendOnServer = true,
			};
			col.Add(GEst.OM.EditableClasses.CommandFactory.GetFormOpeningCommand(command));
			command = new GEst.OM.EditableClasses.Command
			{
				Caption = "Записи о застрахованном",
				ActionStr = "IES.DN_LIST_PERS",
				Module = this.Context,
				SendOnServer = true,
			};
			col.Add(GEst.OM.EditableClasses.CommandFactory.GetFormOpeningCommand(command));
			command = new GEst.OM.EditableClasses.Command
			{
				Caption = "Записи о фактах диспансерного наблюдения",
				ActionStr = "IES.DN_LIST_PERS_DN_FACT",
				Module = this.Context,
				SendOnServer = true,
			};
			col.Add(GEst.OM.EditableClasses.CommandFactory.GetFormOpeningCommand(command));

		}
		public override List<GEst.Filtering.Entities.Command> GetServerCommands()
		{
			List<GEst.Filtering.Entities.Command> commands = base.GetServerCommands();
			// Without this entry the load command's name would not appear in the list this module
			// returns.
			commands.Add(new GEst.Filtering.Entities.Command("ManualLoadDnFile"));
			return commands;
		}
		public override void ProcessCommand(RaldaVia.Common.Process process, ProcessOutput processOutput)
		{
			var context = process.Name;
			// Only form opening and the manual load are handled; any other name passes through
			// untouched.
			switch (context)
			{
				case "COMMAND_OPEN_FORM":
					var cont = process.GetParameter("Context");
					var bo = (IddObjectBase)process.Object;
					// Form-open requests handled here are marked not to go on to the server.
					process.SendOnServer = false;
					break;
				case "ManualLoadDnFile":
					OpenFileDialog dialog = new OpenFileDialog();
					dialog.Multiselect = false;
					dialog.Filter = "ZIP файл (*.zip)|*.zip";
					// A cancelled dialog skips the import, and SendOnServer is still cleared
					// below.
					if (dialog.ShowDialog() == DialogResult.OK)
					{
						byte[] bytes = System.IO.File.ReadAllBytes(dialog.FileName);
						// A zero-length file is skipped with no message to the user.
						if (bytes.Length > 0)
						{
							var pio = (ProcessImportObject)IddObjectFactory.CreateProcess("IES.PROCESS_IMPORT_OBJECT");
							// Point id and import type are zero and IsMEK is false; TypeUC
							// DN_EXCEPT selects this import's kind.
							pio.IdPont = 0;
							pio.ImportationType = 0;
							pio.TypeUC = IESTypeUC.DN_EXCEPT;
							pio.IsMEK = false;
							pio.FilePathName = System.IO.Path.GetFileName(dialog.FileName);
							pio.Load(bytes);
							var pioResult = pio.Execute();
							// Success is judged only by Errors being null.
							if (pioResult.Errors is null)
							{
								MessageBox.Show("Успешно загружен", "Загрузка сведений о диспансерном наблюдении");
							}
							else
							{
								if (pioResult.LoadErrors.Count > 0)
								{
									FolderBrowserDialog dial = new FolderBrowserDialog();
									dial.ShowNewFolderButton = true;
									// The folder dialog opens in the ZIP file's own directory and
									// lets the user create a new folder.
									dial.SelectedPath = System.IO.Path.GetDirectoryName(dialog.FileName);
									if (dial.ShowDialog() == DialogResult.OK)
									{
										string path = dial.SelectedPath;
										foreach (var nameFile in pioResult.LoadErrors.Keys)
										{
											// For each key, e.g. a key "err.xml", Path.Combine
											// gives "<chosen folder>\err.xml", and that entry's
											// Base64 string is written as text in code page 1251,
											// replacing any existing file.
											System.IO.File.WriteAllText(System.IO.Path.Combine(path, nameFile), pioResult.LoadErrors[nameFile].Base64, Encoding.GetEncoding(1251));
										}
									}

								}
								else
								{
									// Errors exist but no error files came back, so the user only
									// gets a message.
									MessageBox.Show("Не загружен, обратитесь к разработчикам", "Ошибка загрузки сведений о диспансерном наблюдении");
								}
							}
						}
					}
					// Set on every path through this case, including cancel and empty file, so the
					// load never goes to the server.
					process.SendOnServer = false;
					break;
			}
			return;
		}
		/// <summary>
		/// Left empty: context-menu visibility is not changed by this module.
		/// </summary>
		public void SetContextMenuCommandsVisibility(ToolbarButtonsConfigCollection collection, IddObjectBase bo, string context, GEst.Filtering.Entities.RequestType requestType)
		{
		}
	}
}
