/*
 * Registers a litigation module on the client: it builds the lawsuit journal menu, declares which
 * commands the module answers, and handles them when they arrive. Initialization adds one
 * active-lawsuit entry, a reference-book submenu and an archive entry, each opening the same or
 * related entity classes. ProcessCommand then routes "COMMAND_OPEN_FORM" to a form chosen by the
 * context object's class name. It routes "DoArchive" and "UndoArchive" to status changes that are
 * saved through DataHelper. AddArchiveMenuItem decides which of the two archive commands a
 * lawsuit's top menu offers, and CanLoad gates the whole module on another module being loaded.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Media;
using RaldaVia.Entities;
using RaldaVia.Expressions;
using RaldaVia.Common;
using RaldaVia.Client;
using RaldaVia.Client.Validation;
using GEst.UI.Common;
using GEst.Client.ClientModules;
using IXRARIX.Entities;
using AppServices;
using OperationModels;

namespace Litigation
{
	internal class LitigationClientModule : ClientModuleBase, ILoadableClientModule, IClientModule, IClientModule2
	{
		/// <summary>
		/// Returns true only when the registry reports the module keyed ("IES",
		/// "MedicalExpertiseClientModule") as loaded; CanLoad uses this as the module's load
		/// condition.
		/// </summary>
		public static bool IsLitigationModuleEnabled()
		{
			return ModuleRegistry.IsModuleLoaded(new ModuleKey("IES", "MedicalExpertiseClientModule"));
		}

		public override void InitializeModule(MenuNode pParentMenu, Hashtable pParameters)
		{
			// The command placement is added before any menu is built, under the same caption that
			// the journal node below uses.
			CommandPlacement cmdSetTreeLinks = new CommandPlacement("Журнал \"Судебные иски\"", "SetTreeLinks", string.Empty);
			ClientModuleUtils.CommandPlacements.Add(cmdSetTreeLinks);
			MenuNode menuRegression = ClientModuleUtils.AppendMenu(pParentMenu, "Журнал \"Судебные иски\"");
			MenuEntry cmRegressions = new MenuEntry();
			cmRegressions.Text = "Судебное дело";
			cmRegressions.Enable = true;
			cmRegressions.ClassName = "IES.REGRESSION_ACTION";
			cmRegressions.NewString = "IES.REGRESSION_ACTION";
			cmRegressions.ContextKey = "COLOR_TYPE";
			// Main journal entry shows only lawsuits whose Archived flag is false; the archive
			// entry at the end uses the same class with the opposite filter.
			cmRegressions.OnBeginLoadData = new BinEx(LawsuitItem.Archived, new BoolValue(false));
			menuRegression.Add(ClientModuleUtils.AppendMenu(cmRegressions));
			// Reference-book submenu: each entry below sets ClassName and NewString to the same
			// class name, and every one of those class names also gets an open-form binding in
			// GetCommandDefinitions.
			MenuNode menuSprav = ClientModuleUtils.AppendMenu(menuRegression, "Справочники");
			MenuEntry cmRADViolationDocType = new MenuEntry();
			cmRADViolationDocType.Text = "Вид судебного процесса";
			cmRADViolationDocType.ClassName = "IES.RAD_VID_LEG";
			cmRADViolationDocType.NewString = "IES.RAD_VID_LEG";
			cmRADViolationDocType.Enable = true;
			menuSprav.Add(ClientModuleUtils.AppendMenu(cmRADViolationDocType));
			MenuEntry cmRADResSubDoc = new MenuEntry();
			cmRADResSubDoc.Text = "Порядок производства";
			cmRADResSubDoc.ClassName = "IES.RAD_PROC";
			cmRADResSubDoc.NewString = "IES.RAD_PROC";
			cmRADResSubDoc.Enable = true;
			menuSprav.Add(ClientModuleUtils.AppendMenu(cmRADResSubDoc));
			MenuEntry cmRADRegrDoc = new MenuEntry();
			cmRADRegrDoc.Text = "Вид заявления/иного документа";
			cmRADRegrDoc.ClassName = "IES.RAD_VID_DOC";
			cmRADRegrDoc.NewString = "IES.RAD_VID_DOC";
			cmRADRegrDoc.Enable = true;
			menuSprav.Add(ClientModuleUtils.AppendMenu(cmRADRegrDoc));
			MenuEntry cmRADSubIsk = new MenuEntry();
			cmRADSubIsk.Text = "Предмет иска";
			cmRADSubIsk.ClassName = "IES.RAD_SUB_ISK";
			cmRADSubIsk.Enable = true;
			cmRADSubIsk.NewString = "IES.RAD_SUB_ISK";
			menuSprav.Add(ClientModuleUtils.AppendMenu(cmRADSubIsk));
			MenuEntry cmRADSud = new MenuEntry();
			cmRADSud.Text = "Суд";
			cmRADSud.ClassName = "IES.RAD_SUD";
			cmRADSud.NewString = "IES.RAD_SUD";
			cmRADSud.Enable = true;
			menuSprav.Add(ClientModuleUtils.AppendMenu(cmRADSud));
			MenuEntry cmRADRegrExam = new MenuEntry();
			cmRADRegrExam.Text = "Стадия рассмотрения дела";
			cmRADRegrExam.ClassName = "IES.RAD_EXAM_REGR_ISK";
			cmRADRegrExam.NewString = "IES.RAD_EXAM_REGR_ISK";
			cmRADRegrExam.ContextKey = "COLOR_TYPE";
			cmRADRegrExam.Enable = true;
			menuSprav.Add(ClientModuleUtils.AppendMenu(cmRADRegrExam));
			MenuEntry cmRADRegrRes = new MenuEntry();
			cmRADRegrRes.Text = "Результат рассмотрения дела";
			cmRADRegrRes.ClassName = "IES.RAD_RES_REGR_ISK";
			cmRADRegrRes.NewString = "IES.RAD_RES_REGR_ISK";
			cmRADRegrRes.ContextKey = "COLOR_TYPE";
			cmRADRegrRes.Enable = true;
			menuSprav.Add(ClientModuleUtils.AppendMenu(cmRADRegrRes));
			MenuEntry cmRADRegrMem = new MenuEntry();
			cmRADRegrMem.Text = "Вид лица, учавствующего в деле";
			cmRADRegrMem.ClassName = "IES.RAD_SPEC_REGR_ISK";
			cmRADRegrMem.NewString = "IES.RAD_SPEC_REGR_ISK";
			cmRADRegrMem.ContextKey = "COLOR_TYPE";
			cmRADRegrMem.Enable = true;
			menuSprav.Add(ClientModuleUtils.AppendMenu(cmRADRegrMem));
			MenuEntry cmRADOtvMem = new MenuEntry();
			cmRADOtvMem.Text = "Сведения об истце";
			cmRADOtvMem.ClassName = "IES.RAD_IST";
			cmRADOtvMem.NewString = "IES.RAD_IST";
			cmRADOtvMem.ContextKey = "COLOR_TYPE";
			cmRADOtvMem.Enable = true;
			menuSprav.Add(ClientModuleUtils.AppendMenu(cmRADOtvMem));
			MenuEntry cmRADItogOPrav = new MenuEntry();
			cmRADItogOPrav.Text = "Прокуратура";
			cmRADItogOPrav.ClassName = "IES.RAD_PROSE_OFF";
			cmRADItogOPrav.NewString = "IES.RAD_PROSE_OFF";
			cmRADItogOPrav.ContextKey = "COLOR_TYPE";
			cmRADItogOPrav.Enable = true;
			menuSprav.Add(ClientModuleUtils.AppendMenu(cmRADItogOPrav));
			MenuEntry cmRADInitSK = new MenuEntry();
			cmRADInitSK.Text = "Подразделения Федеральной службы судебных приставов";
			cmRADInitSK.ClassName = "IES.RAD_SERG_OFF";
			cmRADInitSK.NewString = "IES.RAD_SERG_OFF";
			cmRADInitSK.ContextKey = "COLOR_TYPE";
			cmRADInitSK.Enable = true;
			menuSprav.Add(ClientModuleUtils.AppendMenu(cmRADInitSK));
			MenuEntry cmRADLegNorm = new MenuEntry();
			cmRADLegNorm.Text = "Нормы";
			cmRADLegNorm.ClassName = "IES.RAD_LEG_NORM";
			cmRADLegNorm.NewString = "IES.RAD_LEG_NORM";
			cmRADLegNorm.ContextKey = "COLOR_TYPE";
			cmRADLegNorm.Enable = true;
			menuSprav.Add(ClientModuleUtils.AppendMenu(cmRADLegNorm));
			MenuEntry cmRegression = new MenuEntry();
			cmRegression.Text = "Статус";
			cmRegression.ClassName = "IES.RAD_STATUS";
			cmRegression.NewString = "IES.RAD_STATUS";
			cmRegression.ContextKey = "COLOR_TYPE";
			cmRegression.Enable = true;
			menuSprav.Add(ClientModuleUtils.AppendMenu(cmRegression));
			// Archive entry reuses the "IES.REGRESSION_ACTION" class but differs in NewString,
			// which ends in "_archive", and in loading only rows with Archived set to true.
			var cmRegrArchive = new MenuEntry();
			cmRegrArchive.Text = "Архив";
			cmRegrArchive.NewString = "IES.REGRESSION_ACTION_archive";
			cmRegrArchive.ClassName = "IES.REGRESSION_ACTION";
			cmRegrArchive.ContextKey = "COLOR_TYPE";
			cmRegrArchive.Enable = true;
			cmRegrArchive.OnBeginLoadData = new BinEx(LawsuitItem.Archived, new BoolValue(true));
			menuRegression.Add(ClientModuleUtils.AppendMenu(cmRegrArchive));
		}

		/// <summary>
		/// Starts from the list the operation registry supplies for this module and appends one
		/// open-form binding for each class the ProcessCommand switch handles (21 in all), plus the
		/// two archive commands, which are bound only to the lawsuit class.
		/// </summary>
		public override List<CommandBinding> GetCommandDefinitions() 
		{
			List<CommandBinding> ccs = OperationRegistry.GetCommandDefinitions(this);
			ccs.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.REGRESSION_ACTION"));
			ccs.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.RA_VICTIM"));
			ccs.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.RA_SLUCH"));
			ccs.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.RA_OPLATA"));
			ccs.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.RA_REGACTION_SPEC_REGR_ISK"));
			ccs.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.RA_REGACTION_VID_DOC"));
			ccs.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.RA_REFEREE"));
			ccs.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.RA_DEFENDANT"));
			ccs.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.RAD_VID_LEG"));
			ccs.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.RAD_PROC"));
			ccs.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.RAD_VID_DOC"));
			ccs.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.RAD_SUB_ISK"));
			ccs.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.RAD_SUD"));
			ccs.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.RAD_EXAM_REGR_ISK"));
			ccs.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.RAD_RES_REGR_ISK"));
			ccs.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.RAD_SPEC_REGR_ISK"));
			ccs.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.RAD_STATUS"));
			ccs.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.RAD_IST"));
			ccs.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.RAD_PROSE_OFF"));
			ccs.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.RAD_SERG_OFF"));
			ccs.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.RAD_LEG_NORM"));
			ccs.Add(new CommandBinding("DoArchive", "IES.REGRESSION_ACTION"));
			ccs.Add(new CommandBinding("UndoArchive", "IES.REGRESSION_ACTION"));
			return ccs;
		}

		/// <summary>
		/// Dispatches on the command name. The context object supplies the entity for form opening,
		/// and it must be a LawsuitItem for the archive commands, because the casts below throw
		/// InvalidCastException otherwise. Each recognised branch ends by setting Cancel to false,
		/// including the branches that stop early; an unrecognised command name leaves Cancel
		/// untouched.
		/// </summary>
		public override void ProcessCommand(Process command, ProcessOutput output)
		{
			// Stays null when the context is not a BusinessObject.
			BusinessObject regr = null;
			if (command.GetContext<Object>() is BusinessObject) 
			{
				regr = (BusinessObject)command.GetContext<Object>();
			}
			
			string currentCommand = command.GetCommand();
			if (currentCommand == "COMMAND_OPEN_FORM") 
			{
				command.GetParameter<string>("Context");
				IForm formToShow = null;
				// Lawsuit-related classes get a dedicated form each, while all thirteen
				// reference-book classes share the generic AutoDataForm.
				switch (regr.ClassName) 
				{
					case "IES.REGRESSION_ACTION":
						formToShow = new RegressionActionForm();
						break;
					case "IES.RA_VICTIM":
						formToShow = new VictimForm();
						break;
					case "IES.RA_SLUCH":
						formToShow = new SluchForm();
						break;
					case "IES.RA_OPLATA":
						formToShow = new OplataForm();
						break;
					case "IES.RA_REGACTION_SPEC_REGR_ISK":
						formToShow = new RegActionSpecForm();
						break;
					case "IES.RA_REGACTION_VID_DOC":
						formToShow = new RegActionDocForm();
						break;
					case "IES.RA_REFEREE":
						formToShow = new RefereeForm();
						break;
					case "IES.RA_DEFENDANT":
						formToShow = new DefendantForm();
						break;
					case "IES.RAD_VID_LEG":
					case "IES.RAD_PROC":
					case "IES.RAD_VID_DOC":
					case "IES.RAD_SUB_ISK":
					case "IES.RAD_SUD":
					case "IES.RAD_EXAM_REGR_ISK":
					case "IES.RAD_RES_REGR_ISK":
					case "IES.RAD_SPEC_REGR_ISK":
					case "IES.RAD_STATUS":
					case "IES.RAD_IST":
					case "IES.RAD_PROSE_OFF":
					case "IES.RAD_SERG_OFF":
					case "IES.RAD_LEG_NORM":
						formToShow = new AutoDataForm();
						break;
				}

				// A class name that matches no case leaves formToShow null, so no form is loaded
				// or sent, though Cancel is still set to false.
				if (formToShow != null) {
					// The entity is loaded into the form before the form is sent onward as a new
					// "COMMAND_OPEN_FORM" process.
					DataHelper.LoadEntityInForm(formToShow, regr);
					command.Send(new Process("COMMAND_OPEN_FORM", formToShow));
				}
				command.Cancel = false;
			}
			else if (currentCommand == "DoArchive") 
			{
				LawsuitItem lawsuit = (LawsuitItem)command.GetContext<Object>();
				// The flag is set on the in-memory object first, and is only persisted by the
				// SaveEntity call further down.
				lawsuit.ArchiveInfo.Archived = true;
				DataRequestArgs statusRequest = new DataRequestArgs("IES.RAD_STATUS", new BinEx(IStatusEntity.Name, new BoolValue("Закрыт")));
				// The lookup is capped at one row, so the count check below separates "status
				// found" (1) from "status missing".
				statusRequest.MaxCount = 1;
				ObjectList commonStatuses = DataQueryService.GetList(statusRequest);
				int commonStatusesCount = commonStatuses.Count;
				if (commonStatusesCount == 1) {
					// When the status is found, the lawsuit takes it; when it is missing, the
					// lawsuit keeps its current status after the user confirms.
					lawsuit.Status = (IStatusEntity)commonStatuses[0];
				} else {
					// If the user answers No, the method returns before SaveEntity, so nothing is
					// written.
					if (MessageBox.Show("В справочнике отсутсвует статус \'Закрыт\'. Иск будет отправлен в архив без присвоения статуса. Продолжить?", "Подтверждение", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) 
					{
						command.Cancel = false;
						return;
					}
					
				}
				
				// Saving happens only after the status decision, so the stored row gets the
				// archive flag and any new status together.
				DataHelper.SaveEntity(lawsuit);
				command.Cancel = false;
			}
			else if (currentCommand == "UndoArchive") 
			{
				LawsuitItem lawsuit = (LawsuitItem)command.GetContext<Object>();
				// Mirrors DoArchive, but looks up the status named "В работе".
				lawsuit.ArchiveInfo.Archived = false;
				DataRequestArgs statusRequest = new DataRequestArgs("IES.RAD_STATUS", new BinEx(IStatusEntity.Name, new BoolValue("В работе")));
				statusRequest.MaxCount = 1;
				ObjectList commonStatuses = DataQueryService.GetList(statusRequest);
				int commonStatusesCount = commonStatuses.Count;
				if (commonStatusesCount == 1) {
					lawsuit.Status = (IStatusEntity)commonStatuses[0];
				} else {
					if (MessageBox.Show("В справочнике отсутсвует статус \'В работе\'. Иск будет возвращён из архива с пустым статусом. Продолжить?", "Подтверждение", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) 
					{
						command.Cancel = false;
						return;
					}
					
					// Unlike DoArchive, a missing status here clears the lawsuit's status rather
					// than keeping the old one.
					lawsuit.Status = null;
				}
				
				DataHelper.SaveEntity(lawsuit);
				command.Cancel = false;
			}
			
		}

		/// <summary>
		/// Adds archive commands to a lawsuit's top menu and ignores other business objects. The
		/// top menu is created for any LawsuitItem, but a command is added only when contextKey is
		/// non-null. The check is a case-sensitive substring test, so a key such as
		/// "IES.REGRESSION_ACTION_archive" gets "UndoArchive" and any other non-null key gets
		/// "DoArchive".
		/// </summary>
		public void AddArchiveMenuItem(MenuNode sender, BusinessObject sd, string contextKey, ActionContext accessor) 
		{
			if (sd is LawsuitItem) {
				MenuFormHelper.CreateTopMenu(sender, BusinessObject.Expertise2);
				if (contextKey != null) {
					if (contextKey.Contains("archive")) {
						MenuFormHelper.AddTopMenuCommand(sender, MenuFormHelper.GetTopMenuNode("Вернуть из архива", "UndoArchive"), null, null);
					} else {
						MenuFormHelper.AddTopMenuCommand(sender, MenuFormHelper.GetTopMenuNode("В архив", "DoArchive"), null, null);
					}
					
				}
				
			}
			
		}

		public bool CanLoad()
		{
			return IsLitigationModuleEnabled();
		}
	}
}
