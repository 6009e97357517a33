/*
 * Adds the oncology monitor form button and an optional monitor-refresh toolbar command, declares
 * which command and table-code pairs this module handles, and runs those commands.
 * InitializeModule builds the toolbar entries, GetCommandEntries routes the bound commands to
 * HandleProcess, and AddTreeCommands decides when the tree menu offers the expertise command.
 * HandleProcess reads the message name and the context entity, then acts on them. Each of its
 * three handled branches ends by closing the process connection.
 */
using System.Collections;
using System.Collections.Generic;
using RaldaVia.Client;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Expressions;
using GEst.UI.Common;
using GEst.Client;
using GEst.Client.ClientModules;

namespace Oncology
{
	public class OncologyClientModule : ClientModuleBase, IClientModule2
	{
		public override void InitializeModule(MenuNode administrationToolbar, Hashtable parameters)
		{
			// Only the key's presence matters: any non-null value, whatever it holds, enables the
			// refresh button.
			_isOncologyMonitorUpdate = parameters["IsOncologyMonitorUpdate"] != null;
			if (_isOncologyMonitorUpdate)
				AddToToolbarHelper.AddButtonOnToolbar(administrationToolbar.GetToolbar("Модуль Администратора/Сервис"), new MenuCommand("Обновить монитор онкологии", "OncologyMonitorUpdate"));
			CommonForms.GetCommandPlacements().Add(new CommandPlacement("Мониторинг онкологии", "SetTreeLinks", string.Empty));

			MenuEntry form = new MenuEntry();

			form.Name = "Мониторинг онкологии";
			
			(form as ICodedObject).TableTypeCode = "IXRARIX.ONCOLOGY_MONITOR";

			(form as ICodedObject).SetAccess = "operator";

			administrationToolbar.Add((IMenuEntry)HelperFunctions.CreateToolbar(AddFormButtonHelper.GetFormButton(form)));	
		}			

		public static bool IsModuleRegistered()
		{
			// The module counts as registered when the entity provider reports person access for
			// the IXRARIX and OncologyClientModule pair.
			return EntityProvider.HasPersonAccess(new PersonAccess("IXRARIX", "OncologyClientModule"));
		}

		public override List<CommandBinding> GetCommandEntries()
		{
			// The default entries come first and the module's own bindings are appended;
			// OncologyMonitorUpdate is bound with a null table code instead of a table.
			List<CommandBinding> processes = AppServices.OperationRegistry.GetDefaultEntries(this);
			processes.Add(new CommandBinding("COMMAND_OPEN_FORM", "IXRARIX.ONCOLOGY_MONITOR"));
			processes.Add(new CommandBinding("COMMAND_OPEN_FORM", "IXRARIX.ONCOLOGY_SLUCH"));
			processes.Add(new CommandBinding("AddToExpertise", "IXRARIX.ONCOLOGY_SLUCH"));
			processes.Add(new CommandBinding("OncologyMonitorUpdate", (string)null));
			return processes;
		}

		public override void HandleProcess(Process process, ProcessOutput processOutput)
		{
			SetReceiveResult(process, "Context");
			BusinessObject entity = null;
			// When the context value is not a BusinessObject, entity stays null, so the open and
			// expertise branches only close the connection.
			if (GetPropertyValue(process) is BusinessObject)
			{
				entity = (BusinessObject)GetPropertyValue(process);
			}
			string command = ReceiveMessageName(process);

			//Открытие вкладки
			if (command == "COMMAND_OPEN_FORM")
			{
				IForm form = null;
				if (entity != null)
				{
					// Only a ServiceFolder creates a form. A CaseNode is configured in place, so
					// form stays null and no open message is sent below.
					if (entity is ServiceFolder)
					{
						form = new MonitorForm();
						CommonProcedures.OpenEntityObjectFromEntity(form, entity);
						MessageHelper.DoShowForm(form, true);
					}
					else
					{
						CaseNode oncologyEntity = entity as CaseNode;
						if(oncologyEntity != null)
						{
							AttributeRuleHelper.ApplyRule(oncologyEntity, new ActAttributeRule());
							AccessLevelHelper.SetAccessLevel(CaseDataHelper.GetDataValues(oncologyEntity), AccessLevel.Edit);
							// Here the access list is built from CaseNode.Default alone, cast to
							// AccessLevel; AddToExpertise instead passes Default together with
							// ReadOnly.
							AppServices.DataValueService.SetAccessList(CaseDataHelper.GetDataValues(oncologyEntity), new ParameterFactory.AccessList((AccessLevel)CaseNode.Default));
							ConfigurationHelper.ConfigureAllProperties(oncologyEntity);
							// Takes the parent entity out of edit mode for the operator role after
							// its child case is configured.
							EditModeHelper.SetEditMode(ParameterHelper.GetParentEntity(oncologyEntity), false, "operator");
						}
					}
				}
				if (form != null)
				{
					ProcessHelper.SendMessage(process, new Process("COMMAND_OPEN_FORM", form));
				}
				ConnectionManager.CloseProcessConnection(process, false);
			}
			//Обновление монитора онкологии
			else if (command == "OncologyMonitorUpdate")
			{
				Process OncologyAdminProcess = new Process("OncologyProcess");
				OncologyAdminProcess.Configure(true, true, true, 100, "Обновление онкологического монитора...");

				ProcessHelper.StartManagedConnection(OncologyAdminProcess);
				MessageHelper.ShowMessage("Обновление онкологического регистра завершено", "Обновление онкологического монитора");
				ConnectionManager.CloseProcessConnection(process, false);
			}
			else if(command == "AddToExpertise")
			{
				CaseNode ocEntity = entity as CaseNode;
				if (ocEntity != null)
				{
					AttributeRuleHelper.ApplyRule(ocEntity, new ActAttributeRule());
					AppServices.DataValueService.SetAccessList(CaseDataHelper.GetDataValues(ocEntity), new ParameterFactory.AccessList(new AccessRightItem[] { CaseNode.Default, AccessRights.ReadOnly }));
					ConfigurationHelper.ConfigureAllProperties(ocEntity);
					// This null check guards the nested calls, each of which passes the parent
					// entity on to get the visit entity.
					if(ParameterHelper.GetParentEntity(ocEntity) != null)
					{
						// The lock and reloader run when editing is available on the visit entity
						// or that entity is not locked; the same condition gates the menu command
						// in AddTreeCommands.
						if(AccessManager.EditAvailable(PathHelper.GetVisitEntity(ParameterHelper.GetParentEntity(ocEntity))) || !EntityLockManager.IsEntityLock(PathHelper.GetVisitEntity(ParameterHelper.GetParentEntity(ocEntity))))
						{
								EntityLockManager.LockParentEntity(PathHelper.GetVisitEntity(ParameterHelper.GetParentEntity(ocEntity)), true);
								ChangeHandler.ActivateSluchReloader(ParameterHelper.GetParentEntity(ocEntity));
						}
					}
				}

				ConnectionManager.CloseProcessConnection(process, false);
			}

		}

		public void AddTreeCommands(MenuNode menu, BusinessObject entity, string pathAction, ActionContext action)
		{
			if (entity is ServiceFolder || entity is CaseNode)
			{
				// Both entity kinds lose these two commands before any command is added.
				MenuHelper.RemoveCommand(menu, BusinessObject.Expertise2);
				MenuHelper.RemoveCommand(menu, BusinessObject.Monitor);
			}

			CaseNode checkEntity = entity as CaseNode;
			if (checkEntity != null)
			{
				// In the default action context the command is offered unconditionally and the
				// method returns early, skipping the edit and lock check below.
				if (action == ActionContext.Default)
				{
					MenuHelper.AddCommand(menu, MenuHelper.CreateCommand("Выставить на экспертизу", "AddToExpertise"), null, null);
					return;
				}
				if (ParameterHelper.GetParentEntity(checkEntity) != null)
				{
					if (AccessManager.EditAvailable(PathHelper.GetVisitEntity(ParameterHelper.GetParentEntity(checkEntity))) || !EntityLockManager.IsEntityLock(PathHelper.GetVisitEntity(ParameterHelper.GetParentEntity(checkEntity))))
					{
						MenuHelper.AddCommand(menu, MenuHelper.CreateCommand("Выставить на экспертизу", "AddToExpertise"), null, null);
					}
				}
			}
		}
	}
}
