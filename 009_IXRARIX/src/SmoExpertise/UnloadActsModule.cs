/*
 * Unloads medical expertise acts from the server to local folders. InitializeModule turns option
 * keys into flags and adds menu commands, and ProcessCommand dispatches on the action name. Each
 * branch collects parameters or a form, runs a named server Process and gets back a Hashtable of
 * lists of DictionaryEntry (file name as Key, bytes as Value). It then writes those files into a
 * folder the user picks, and the folder is remembered per user under "UnloadActsPath".
 * HandleActionEvent adds the "Выгрузить акт" button on act forms, and that button leads to the
 * UnloadActProc branch.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using RaldaVia.Client;
using RaldaVia.Common;
using RaldaVia.Expressions;
using IXRARIX.Entities;
using RaldaVia.Entities;
using GEst.Common;
using RaldaVia.SDProcessing;
using OperationModels;

namespace SmoExpertise
{
	/// <summary>
	/// Клиентский модуль выгрузки актов
	/// </summary>
	internal partial class UnloadActsModule : ClientModuleBase, IClientModule2
	{
		/// <summary>
		/// The module loads only for users holding the "ActsUnloadClientModule" permission in the
		/// "IES" group.
		/// </summary>
		public static bool IsClientModuleLoaded() => CurrentUser.Permissions.Contains(new Permission("IES", "ActsUnloadClientModule"));
		/// <summary>
		/// Инициализация клиентского модуля
		/// </summary>
		/// <param name="rootMenu">Модуль главного меню</param>
		/// <param name="options">Параметры инициализации</param>
		public override void InitializeModule(MenuNode rootMenu, Hashtable options)
		{
			// Each flag is true whenever Get returns a non-null value for its key, so the option's
			// actual value is never inspected; UnloadOpenedAct is read later in HandleActionEvent.
			UnloadActsPeriod = options.Get("UnloadActsPeriod") != null;
			UnloadActsReportPeriod = options.Get("UnloadActsReportPeriod") != null;
			UnloadSMOActsRB = options.Get("UnloadSMOActsRBPeriod") != null;
			UnloadOpenedAct = options.Get("UnloadOpenedAct") != null;

			// The unload commands hang under the admin service "Выгрузка" node, which is created
			// if the path does not exist yet.
			MenuNode UnloadingModuleMenuItem = rootMenu.GetChildByPathOrCreateNew("Модуль Администратора/Сервис/Выгрузка");
			// Only two commands get main-menu entries here; unloading a single act is offered on
			// the act form through HandleActionEvent.
			if (UnloadActsReportPeriod)
			{
				UnloadingModuleMenuItem.AddChild(new MenuCommand("Выгрузка актов за отчетный период", "UnloadActsReportPeriod"));
			}
			if (UnloadSMOActsRB)
			{
				UnloadingModuleMenuItem.AddChild(new MenuCommand("Выгрузка актов МЭК, МЭЭ/ЭКМП", "UnloadSMOActsRB"));
			}
		}

		/// <summary>
		/// Adds the four action names that ProcessCommand compares against to the base bindings.
		/// </summary>
		public override List<CommandBinding> GetParameters()
		{
			List<CommandBinding> options = base.GetParameters();
			options.Add(new CommandBinding("UnloadActsPeriod"));
			options.Add(new CommandBinding("UnloadActProc"));
			options.Add(new CommandBinding("UnloadActsReportPeriod"));
			options.Add(new CommandBinding("UnloadSMOActsRB"));
			return options;
		}

		/// <summary>
		/// Each branch ends by closing the current form with false, including its early returns; an
		/// unmatched action does nothing.
		/// </summary>
		public override void ProcessCommand(Process context, ProcessOutput output)
		{
			context.ExtractArgument("Context");
			BusinessObject parentForm = null;

			// parentForm stays null when the current object is not a BusinessObject; only the
			// UnloadActProc branch uses it.
			if (context.CurrentObject is BusinessObject)
			{
				parentForm = (BusinessObject)context.CurrentObject;
			}

			string action = context.GetActionName();

			if (action == "UnloadSMOActsRB")
			{
				List<UserQuery> parameterControls = new List<UserQuery>()
				{
					new UserQuery(DataType.Date, "Дата закрытия с"),
					new UserQuery(DataType.Date, "Дата закрытия по"),
					new UserQuery(DataType.Boolean, "Выгрузить МЭК"),
					new UserQuery(DataType.Boolean, "Выгрузить МЭЭ/ЭКМП"),
				};

				// StructuredParameters yields entries keyed by the query label; null or fewer
				// entries than the four queries is treated as incomplete input.
				Dictionary<string, AccessRightItem> records = GUIForm.StructuredParameters(parameterControls);

				if (records == null || parameterControls.Count != records.Count)
				{
					MessageBox.Show("Повторите попытку, заполнив все поля.");
					output.CloseCurrentForm(false);
					return;
				}

				// The casts rely on the dialog returning DateTime and Boolean values under exactly
				// these labels.
				Process process = new Process("UnloadSMOActsRBProcess");
				process.AddArgument("DateBegin", (DateTime)records["Дата закрытия с"].Value);
				process.AddArgument("DateEnd", (DateTime)records["Дата закрытия по"].Value);
				process.AddArgument("isMEK", (Boolean)records["Выгрузить МЭК"].Value);
				process.AddArgument("isMEEEKMP", (Boolean)records["Выгрузить МЭЭ/ЭКМП"].Value);
				process.ShowWaitForm(true, true, true, 1000, "Выгрузка экспертизы");
				// A null or non-Hashtable result skips the folder dialog and just closes the form.
				Hashtable result = process.RequestToPerfom() as Hashtable;
				if (result != null)
				{
					FolderBrowserDialog fbd = new FolderBrowserDialog();

					// The folder chosen last time is preselected; the null-conditional skips this
					// when there is no customization object.
					string lastpath = CurrentUser.GetPermissionCustomization()?.Get("UnloadActsPath");
					if (lastpath != null && !string.IsNullOrEmpty(lastpath))
					{
						fbd.SelectedPath = lastpath;
					}
					fbd.Description = "Укажите путь выгрузки";
					if (fbd.ShowDialog() == DialogResult.OK)
					{
						// Stored before writing, so the next unload of any kind opens at this
						// folder.
						CurrentUser.GetPermissionCustomization().Set("UnloadActsPath", fbd.SelectedPath);
						string wayPath = fbd.SelectedPath;
						// Files from "RESULTS" are written flat into the chosen folder, with no
						// subfolders per kind.
						foreach (DictionaryEntry ActFile in (List<DictionaryEntry>)result.Get("RESULTS"))
						{
							FileBase.WriteAllBytes(Helper.CombinePath(wayPath, (string)ActFile.Key), (byte[])ActFile.Value);
						}
						MessageBox.Show("Все файлы выгружены!");
					}
				}
				output.CloseCurrentForm(false);
			}
			else if (action == "UnloadActsPeriod")
			{
				// The dialog supplies the date range, the МЭК/МЭЭ/ЭКМП choices and an optional
				// LPU.
				GUIReportPerNameUnloadingAct uReport = new GUIReportPerNameUnloadingAct();
				uReport.FillComboLPU(true);
				if (uReport.ShowDialog() == DialogResult.OK)
				{
					Process process = new Process("UnloadActsFormProcess");
					process.AddArgument("DateBegin", uReport.dtpBegin.Value);
					process.AddArgument("DateEnd", uReport.dtpEnd.Value);
					process.AddArgument("IsMEK", uReport.GetIsMEK());
					process.AddArgument("IsMEE", uReport.GetIsMEE());
					process.AddArgument("IsEKMP", uReport.GetIsEKMP());
					// The LPU argument is omitted entirely when none is selected.
					if (uReport.selectedLPU != null)
					{
						process.AddArgument("LPU", GEstExchange.Dctn.Department.Construct(uReport.selectedLPU.Oid));
					}
					process.ShowWaitForm(true, true, true, 1000, "Выгрузка актов за период...");
					Hashtable result = process.RequestToPerfom() as Hashtable;
					if (result != null)
					{
						FolderBrowserDialog fbd = new FolderBrowserDialog();

						string lastpath = CurrentUser.GetPermissionCustomization()?.Get("UnloadActsPath");
						if (lastpath != null && !string.IsNullOrEmpty(lastpath))
						{
							fbd.SelectedPath = lastpath;
						}
						fbd.Description = "Укажите путь выгрузки";
						if (fbd.ShowDialog() == DialogResult.OK)
						{
							string path = fbd.SelectedPath;
							CurrentUser.GetPermissionCustomization().Set("UnloadActsPath", fbd.SelectedPath);
							// Each kind the dialog has checked is written to its own subfolder
							// named after the result key, created if absent. For example, with MEK
							// and EKMP checked, files go to <path>\MEK and <path>\EKMP and nothing
							// is read from "MEE".
							if (uReport.GetIsMEK())
							{
								string pathMEK = Helper.CombinePath(path, "MEK");
								List<DictionaryEntry> files = (List<DictionaryEntry>)result.Get("MEK");
								if (!Directory.Exists(pathMEK))
								{
									Directory.CreateDirectory(pathMEK);
								}
								foreach (DictionaryEntry ActFile in files)
								{
									FileBase.WriteAllBytes(Helper.CombinePath(pathMEK, (string)ActFile.Key), (byte[])ActFile.Value);
								}
							}
							if (uReport.GetIsMEE())
							{
								string pathMEE = Helper.CombinePath(path, "MEE");
								List<DictionaryEntry> files = (List<DictionaryEntry>)result.Get("MEE");
								if (!Directory.Exists(pathMEE))
								{
									Directory.CreateDirectory(pathMEE);
								}
								foreach (DictionaryEntry ActFile in files)
								{
									FileBase.WriteAllBytes(Helper.CombinePath(pathMEE, (string)ActFile.Key), (byte[])ActFile.Value);
								}
							}
							if (uReport.GetIsEKMP())
							{
								string pathEKMP = Helper.CombinePath(path, "EKMP");
								List<DictionaryEntry> files = (List<DictionaryEntry>)result.Get("EKMP");
								if (!Directory.Exists(pathEKMP))
								{
									Directory.CreateDirectory(pathEKMP);
								}
								foreach (DictionaryEntry ActFile in files)
								{
									FileBase.WriteAllBytes(Helper.CombinePath(pathEKMP, (string)ActFile.Key), (byte[])ActFile.Value);
								}
							}
							MessageBox.Show("Все файлы выгружены!");
						}
					}
				}
				output.CloseCurrentForm(false);
			}
			else if (action == "UnloadActProc")
			{
				// Only an act form is unloaded; any other current object just closes the form.
				if (parentForm is ActAttributes)
				{
					// UnloadPath kept as the process's last argument decides whether to ask for a
					// folder. Null means the dialog is shown, a set path is reused without asking,
					// and an empty string, stored when the dialog was cancelled, stops
					// immediately.
					string path = context.GetLastArgument("UnloadPath") as string;
					// Proceeds unless the local LPU's Terminated is true; a null value counts as
					// not terminated.
					if (!LocalUser.Instance.LPU.Terminated.HasValue || !LocalUser.Instance.LPU.Terminated.Value)
					{
						ActAttributes frm = (ActAttributes)parentForm;

						if (path == null)
						{
							FolderBrowserDialog fbd = new FolderBrowserDialog();

							string lastpath = CurrentUser.GetPermissionCustomization()?.Get("UnloadActsPath");
							if (lastpath != null && !string.IsNullOrEmpty(lastpath))
							{
								fbd.SelectedPath = lastpath;
							}
							if (fbd.ShowDialog() == DialogResult.OK)
							{
								CurrentUser.GetPermissionCustomization().Set("UnloadActsPath", fbd.SelectedPath);
								path = fbd.SelectedPath;
								context.SetLastArgument("UnloadPath", path);
							}
							else
							{
								context.SetLastArgument("UnloadPath", string.Empty);
								output.CloseCurrentForm(false);
								return;
							}
						}
						else if (path == string.Empty)
						{
							output.CloseCurrentForm(false);
							return;
						}
						GEstExchange.Dctn.MedicalAct MEAct = (GEstExchange.Dctn.MedicalAct)frm;
						Process process = new Process("UnloadActsFormProcess");
						// The form's entry is filled into clICopy, updated from the form and
						// restored. clICopy's instance Oid then identifies the act for the server,
						// and its warnings are shown at the end.
						ActAttributeRule clICopy = new ActAttributeRule();
						frm.FillCurrentEntry(clICopy);
						frm.UpdateEntryFromForm(clICopy);
						frm.RestoreCurrentEntry(clICopy);
						process.AddArgument("MedActID", clICopy.Instance.Oid);
						// The corrected reason id picks the unload kind. 1 sends IsMEE only and
						// writes "MEE", 2 sends IsEKMP only and writes "EKMP", and 0 sends both
						// false and writes the "MEK" list. Any other value sends no request.
						if (CorrectHelper.CorrectReasonId(MEAct.ActResult) == 1)
						{
							process.AddArgument("IsMEE", true);
							process.AddArgument("IsEKMP", false);
							// No wait form here, unlike the period branches; a null result writes
							// nothing but still reaches the warning step.
							Hashtable result = process.RequestToPerfom() as Hashtable;
							if (result != null)
							{
								string pathMEE = Helper.CombinePath(path, "MEE");
								List<DictionaryEntry> files = (List<DictionaryEntry>)result.Get("MEE");
								if (!Directory.Exists(pathMEE))
								{
									Directory.CreateDirectory(pathMEE);
								}
								foreach (DictionaryEntry ActFile in files)
								{
									FileBase.WriteAllBytes(Helper.CombinePath(pathMEE, (string)ActFile.Key), (byte[])ActFile.Value);
								}
							}
						}
						else if (CorrectHelper.CorrectReasonId(MEAct.ActResult) == 2)
						{
							process.AddArgument("IsMEE", false);
							process.AddArgument("IsEKMP", true);
							Hashtable result = process.RequestToPerfom() as Hashtable;
							if (result != null)
							{
								string pathEKMP = Helper.CombinePath(path, "EKMP");
								List<DictionaryEntry> files = (List<DictionaryEntry>)result.Get("EKMP");
								if (!Directory.Exists(pathEKMP))
								{
									Directory.CreateDirectory(pathEKMP);
								}
								foreach (DictionaryEntry ActFile in files)
								{
									FileBase.WriteAllBytes(Helper.CombinePath(pathEKMP, (string)ActFile.Key), (byte[])ActFile.Value);
								}
							}
						}
						else if (CorrectHelper.CorrectReasonId(MEAct.ActResult) == 0)
						{
							process.AddArgument("IsMEE", false);
							process.AddArgument("IsEKMP", false);
							Hashtable result = process.RequestToPerfom() as Hashtable;
							if (result != null)
							{
								string pathMEK = Helper.CombinePath(path, "MEK");
								List<DictionaryEntry> files = (List<DictionaryEntry>)result.Get("MEK");
								if (!Directory.Exists(pathMEK))
								{
									Directory.CreateDirectory(pathMEK);
								}
								foreach (DictionaryEntry ActFile in files)
								{
									FileBase.WriteAllBytes(Helper.CombinePath(pathMEK, (string)ActFile.Key), (byte[])ActFile.Value);
								}
							}
						}
						// Warnings collected on clICopy are added to the form whichever reason
						// branch ran, including when no request was sent.
						frm.FormAttributes.AddMessage(context, clICopy.GetWarningMessages());
					}
				}
				output.CloseCurrentForm(false);
			}
			else if (action == "UnloadActsReportPeriod")
			{
				// The year is entered as an integer and the month is picked as a reference from
				// IES.SMO_EXPERTISE_ACT in MONTH format. Both values are cast to Int32 below.
				List<UserQuery> parameterControls = new List<UserQuery>()
				{
					new UserQuery(DataType.Integer, "Отчетный год"),
					new UserQuery(DataType.Reference, "Отчетный месяц"){SourceEntity = "IES.SMO_EXPERTISE_ACT", Format = "MONTH"}
				};

				Dictionary<string, AccessRightItem> records = GUIForm.StructuredParameters(parameterControls);

				// The same completeness check as above: both fields must produce entries.
				if (records == null || parameterControls.Count != records.Count)
				{
					MessageBox.Show("Повторите попытку, заполнив все поля.");
					output.CloseCurrentForm(false);
					return;
				}
				Process process = new Process("UnloadActsReportPeriodProcess");
				process.AddArgument("Year", (Int32)records["Отчетный год"].Value);
				process.AddArgument("Month", (Int32)records["Отчетный месяц"].Value);
				process.ShowWaitForm(true, true, true, 1000, "Выгрузка экспертизы за отчетный период");
				Hashtable result = process.RequestToPerfom() as Hashtable;
				if (result != null)
				{
					FolderBrowserDialog fbd = new FolderBrowserDialog();

					string lastpath = CurrentUser.GetPermissionCustomization()?.Get("UnloadActsPath");
					if (lastpath != null && !string.IsNullOrEmpty(lastpath))
					{
						fbd.SelectedPath = lastpath;
					}
					fbd.Description = "Укажите путь выгрузки";
					if (fbd.ShowDialog() == DialogResult.OK)
					{
						CurrentUser.GetPermissionCustomization().Set("UnloadActsPath", fbd.SelectedPath);
						string wayPath = fbd.SelectedPath;
						// This process returns its files under "ACTS", written flat into the
						// chosen folder.
						foreach (DictionaryEntry ActFile in (List<DictionaryEntry>)result.Get("ACTS"))
						{
							FileBase.WriteAllBytes(Helper.CombinePath(wayPath, (string)ActFile.Key), (byte[])ActFile.Value);
						}
						MessageBox.Show("Все файлы выгружены!");
					}
				}
				output.CloseCurrentForm(false);
			}
		}

		/// <summary>
		/// Adds the "Выгрузить акт" navigation button for act forms, where the command is handled
		/// by the UnloadActProc branch of ProcessCommand.
		/// </summary>
		public void HandleActionEvent(MenuNode menuItem, BusinessObject context, string currentAction, ActionContext openType)
		{
			if (context is ActAttributes)
			{
				ActAttributes frm = (ActAttributes)context;
				GEstExchange.Dctn.MedicalAct MEAct = (GEstExchange.Dctn.MedicalAct)frm;

				// In the Forms context, only a corrected reason id of 0 is required.
				if (openType == ActionContext.Forms)
				{
					if (CorrectHelper.CorrectReasonId(MEAct.ActResult) == 0)
					{
						MenuCommand unloadActsItem = new MenuCommand("Выгрузить акт", "UnloadActProc");
						CurrentUser.NavigationManager.CreateNavigationButton(menuItem, unloadActsItem);
					}
				}
				else if (CorrectHelper.CorrectReasonId(MEAct.ActResult) == 0)
				{
					// && binds tighter than ||, so the button shows when the act has no closed
					// status and the LPU is terminated, or whenever UnloadOpenedAct is set. For
					// example, a closed act with an active LPU still gets the button if the
					// UnloadOpenedAct option was present.
					if ((!MEAct.ActStatus.HasValue || !ActAttributes.ActClosedStatus.Contains(MEAct.ActStatus.Value))
						&& (LocalUser.Instance.LPU.Terminated == true)
						|| UnloadOpenedAct)
					{
						MenuCommand unloadActsItem = new MenuCommand("Выгрузить акт", "UnloadActProc");
						CurrentUser.NavigationManager.CreateNavigationButton(menuItem, unloadActsItem);
					}
				}
			}
		}
	}
}
