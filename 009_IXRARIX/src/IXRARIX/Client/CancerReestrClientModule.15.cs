/*
 * Client module for cancer-patient data: it adds a button that loads a ZIP file and two commands
 * that open forms for loaded files and records. InitializeModule builds the menu entries,
 * GetServerCommands registers the load command's name, and ProcessCommand handles that command on
 * the client. The load path reads the chosen file, passes its bytes to an import process of type
 * CANCER_EXCEPT, runs it, then reports success or saves the returned error files to a folder the
 * user picks.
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
using System.Windows.Forms;
using static GEst.OM.Core.ProcessImportObject;

namespace IXRARIX.Client
{
	class CancerReestrClientModule : ClientModuleBase, IClientModule
	{
		/// <summary>
		/// True when the framework reports a module registered under "IES" with this class name as
		/// loaded.
		/// </summary>
		public static bool IsLoaded { get { return GEst.Client.ClientModules.ClientModulesProcessor.IsModuleLoaded(new ClientModuleInfo("IES", "CancerReestrClientModule")); } }
		public override void InitializeModule(ToolbarButtonsConfigCollection commands, Hashtable features)
		{
			// "ManualLoadCancerFile" must match the name added in GetServerCommands and the case
			// in ProcessCommand.
			commands.AddButtonsTo("Модуль реэкспертизы/Сервис/Загрузка", new GEst.OM.EditableClasses.Command("Загрузить файл со сведениями о онкобольных", "ManualLoadCancerFile"));
			var col = commands.GetButtonConfigCollection("Онкобольные");
			GEst.OM.EditableClasses.Command command = null;
			// ActionStr names the object type whose form opens; the command carries this module's
			// context.
			command = new GEst.OM.EditableClasses.Command
			{
				Caption = "Загруженные файлы",
				ActionStr = "IES.ROD_FILE",
				Module = this.Context,
				SendOnServer = true,
			};
			col.Add(GEst.OM.EditableClasses.CommandFactory.GetFormOpeningCommand(command));
			command = new GEst.OM.EditableClasses.Command
			{
				Caption = "Записи",
				ActionStr = "IES.ROD_ITEM",
				Module = this.Context,
				SendOnServer = true,
			};
			col.Add(GEst.OM.EditableClasses.CommandFactory.GetFormOpeningCommand(command));
		}
		public override List<GEst.Filtering.Entities.Command> GetServerCommands()
		{
			// Extends the inherited list rather than replacing it.
			List<GEst.Filtering.Entities.Command> commands = base.GetServerCommands();
			commands.Add(new GEst.Filtering.Entities.Command("ManualLoadCancerFile"));
			return commands;
		}
		public override void ProcessCommand(RaldaVia.Common.Process process, ProcessOutput processOutput)
		{
			// Process names not matched below leave the process unchanged.
			var context = process.Name;
			switch (context)
			{
				case "COMMAND_OPEN_FORM":
					var cont = process.GetParameter("Context");
					var bo = (IddObjectBase)process.Object;
					process.SendOnServer = false;
					break;
				case "ManualLoadCancerFile":
					OpenFileDialog dialog = new OpenFileDialog();
					dialog.Multiselect = false;
					dialog.Filter = "ZIP файл (*.zip)|*.zip";
					// Cancelling skips the import but still reaches the SendOnServer reset after
					// the block.
					if (dialog.ShowDialog() == DialogResult.OK)
					{
						byte[] bytes = System.IO.File.ReadAllBytes(dialog.FileName);
						// An empty file is ignored without any message.
						if (bytes.Length > 0)
						{
							var pio = (ProcessImportObject)IddObjectFactory.CreateProcess("IES.PROCESS_IMPORT_OBJECT");
							pio.IdPont = 0;
							pio.ImportationType = 0;
							// Only TypeUC differs from the dispensary-observation import, which
							// sets DN_EXCEPT instead.
							pio.TypeUC = IESTypeUC.CANCER_EXCEPT;
							pio.IsMEK = false;
							pio.FilePathName = System.IO.Path.GetFileName(dialog.FileName);
							pio.Load(bytes);
							var pioResult = pio.Execute();
							// A null Errors counts as success; otherwise LoadErrors decides
							// whether anything can be saved.
							if (pioResult.Errors is null)
							{
								MessageBox.Show("Успешно загружен", "Загрузка сведений о онкобольных");
							}
							else
							{
								if (pioResult.LoadErrors.Count > 0)
								{
									FolderBrowserDialog dial = new FolderBrowserDialog();
									dial.ShowNewFolderButton = true;
									dial.SelectedPath = System.IO.Path.GetDirectoryName(dialog.FileName);
									if (dial.ShowDialog() == DialogResult.OK)
									{
										string path = dial.SelectedPath;
										foreach (var nameFile in pioResult.LoadErrors.Keys)
										{
											// Each LoadErrors key becomes a file name in the
											// chosen folder, and its Base64 text is written in
											// code page 1251, overwriting any file of that name.
											System.IO.File.WriteAllText(System.IO.Path.Combine(path, nameFile), pioResult.LoadErrors[nameFile].Base64, Encoding.GetEncoding(1251));
										}
									}

								}
								else
								{
									// Reached when Errors is set but LoadErrors is empty, so there
									// is nothing to save.
									MessageBox.Show("Не загружен, обратитесь к разработчикам", "Ошибка загрузки сведений о онкобольных");
								}
							}
						}
					}
					// The load runs entirely on the client, so the command is not forwarded to the
					// server.
					process.SendOnServer = false;
					break;
			}
			return;
		}
		public void SetContextMenuCommandsVisibility(ToolbarButtonsConfigCollection collection, IddObjectBase bo, string context, GEst.Filtering.Entities.RequestType requestType)
		{
		}
	}
}
