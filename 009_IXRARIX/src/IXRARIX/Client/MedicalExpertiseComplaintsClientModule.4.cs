/*
 * Registers the client-side navigation commands for claims, complaints, medical-expertise requests
 * and added bills, and maps their entities to edit forms. InitializeModule builds list commands,
 * two of which open the IES.MEDICAL_REQUEST list with filters that split active from archived
 * requests and, when the main-office module is absent, limit them to the current branch or its
 * company. GetProcessKeys announces which process/entity pairs this module handles, and Prepare
 * serves exactly those pairs on the client. DefineCommands adds the "CreateClaim" context command
 * for SMO acts, which Prepare then executes through PretensionListProcessor.
 */
using GEst.Client.ClientModules;
using GEst.Entities;
using GEst.UI.Common;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using RaldaVia.Client;
using RaldaVia.Common;
using IXRARIX.Entities;
using RaldaVia.Expressions;

namespace IXRARIX.Client
{
    class MedicalExpertiseComplaintsClientModule : ClientModuleBase, IContextCommandProvider
	{
		/// <summary>
		/// Подключён ли модуль.
		/// </summary>
		static public bool IsLoaded
		{
            // Static, so other modules can check whether this module is loaded without an
            // instance; the check uses the component key ("IES", class name).
            get { return ClientModulesProcessor.IsModuleLoaded(new RaldaVia.Common.ComponentKey("IES", "MedicalExpertiseComplaintsClientModule")); }
		}

		/// <summary>
		/// Создать команды модуля для клиентского приложения.
		/// </summary>
		/// <param name="commands">Коллекция команд.</param>
		/// <param name="features">Возможности текущего процесса формирования контекста команд.</param>
		public override void InitializeModule(RaldaVia.Commands.Commands commands, Hashtable features)
		{
			#region ПРЕТЕНЗИИ И ЖАЛОБЫ
			// The commands indexer returns the named group, and all claim and complaint lists are
			// placed in it.
			RaldaVia.Commands.Commands attachmentCommands = commands["Медицинская экспертиза"];

			attachmentCommands.Add(new OpenListCommand("Претензии", "IES.CLAIM"));


			attachmentCommands.Add(new OpenListCommand("Жалобы", "IES.EXPERTISE_COMPLAINT"));


			// Filter for non-archived requests. The inner Or group lets a request pass when its
			// archive flag is false or null, so requests with no flag set count as active.
			ConditionGroup requestContext = new ConditionGroup();
			ConditionGroup requestInvisibleExpression = new ConditionGroup(GroupOperator.Or);

            requestInvisibleExpression.Add(new CompareCondition(MEDICAL_REQUEST.siaIsArchive, new Constant(false)));
            requestInvisibleExpression.Add(new CompareCondition(MEDICAL_REQUEST.siaIsArchive, new Constant(null)));
            requestContext.Add(requestInvisibleExpression);
            // Restricts the list by the request's medical-expertise link, compared with a
            // reference to the IES.MEDICAL_EXPERTISE entity.
            requestContext.Add(new CompareCondition(new FieldPath(MEDICAL_REQUEST.sipMedicalExpertise), new RecordReference("IES.MEDICAL_EXPERTISE", null, null)));
			// Without the main-office module, requests are limited to the current location. If the
			// current branch has a company, the filter follows users → branch → company. Otherwise
			// it compares the user's branch with the current branch.
			if (!MainOfficeClientModule.IsLoaded())
			{
				BRANCH mainOfficeClientSettings = LocalConfiguration.CurrentBrunch;
				if (mainOfficeClientSettings != null && mainOfficeClientSettings.Company != null)
				{
                    requestContext.Add(new CompareCondition(new FieldPath(MEDICAL_REQUEST.sipUsers, USERS.sipBranch, BRANCH.sipCompany), new RecordReference(mainOfficeClientSettings.Company, null)));
                }
				else
				{
                    requestContext.Add(new CompareCondition(new FieldPath(MEDICAL_REQUEST.sipUsers, USERS.sipBranch), new RecordReference(LocalConfiguration.CurrentBrunch, null)));
				}
			}

			OpenListCommand cds;
			cds = new OpenListCommand("Заявки по жалобам и претензиям", "IES.MEDICAL_REQUEST");
			cds.ContextFilter = requestContext;
			attachmentCommands.Add(cds);

			// The archive subgroup holds a command with the same title and entity as the active
			// list, differing only in its filter.
			RaldaVia.Commands.Commands documentCommands = attachmentCommands["Архив"];

			ConditionGroup archiveContext = new ConditionGroup();

            // Only an explicit true matches here, so requests whose flag is null appear in the
            // active list and never in the archive.
            archiveContext.Add(new CompareCondition(MEDICAL_REQUEST.siaIsArchive, new Constant(true)));
            archiveContext.Add(new CompareCondition(new FieldPath(MEDICAL_REQUEST.sipMedicalExpertise), new RecordReference("IES.MEDICAL_EXPERTISE", null, null)));
			// Repeats the branch/company restriction of the active list; both blocks must be
			// changed together to keep the two lists consistent.
			if (!MainOfficeClientModule.IsLoaded())
			{
				BRANCH mainOfficeClientSettings = LocalConfiguration.CurrentBrunch;
				if (mainOfficeClientSettings != null && mainOfficeClientSettings.Company != null)
				{
                    archiveContext.Add(new CompareCondition(new FieldPath(MEDICAL_REQUEST.sipUsers, USERS.sipBranch, BRANCH.sipCompany), new RecordReference(mainOfficeClientSettings.Company, null)));
                }
				else
				{
                    archiveContext.Add(new CompareCondition(new FieldPath(MEDICAL_REQUEST.sipUsers, USERS.sipBranch), new RecordReference(LocalConfiguration.CurrentBrunch, null)));
				}
			}

			cds = new OpenListCommand("Заявки по жалобам и претензиям", "IES.MEDICAL_REQUEST");
			cds.ContextFilter = archiveContext;
			documentCommands.Add(cds);

			RaldaVia.Commands.Commands addedSchetCommands = commands["Счета-реестры"];
			addedSchetCommands.Add(new OpenListCommand("Добавленные счета", "IES.ADDED_SCHET"));
			#endregion
		}

		/// <summary>
		/// Создать команды - обработчики процессов для клиентского приложения.
		/// </summary>
		public override List<ProcessKey> GetProcessKeys()
		{
			// Each key pairs a process name with an entity name. Prepare must have a matching case
			// for every key added here.
			List<ProcessKey> commands = base.GetProcessKeys();
            commands.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.CLAIM_STATUS"));
			commands.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.CLAIM"));
			commands.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.CLAIM_ATTACHMENT_DOC"));
			commands.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.EXPERTISE_ATTACHMENT_DOC"));
			commands.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.EXPERTISE_COMPLAINT"));
			commands.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.EXPERTISE_COMPLAINT_DECLARANT"));
			commands.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.ADDED_SCHET"));
            // CreateClaim is registered for both act types, matching the entities for which
            // DefineCommands offers the command.
            commands.Add(new ProcessKey("CreateClaim", "IES.MAIN_SMO_ACT"));
            commands.Add(new ProcessKey("CreateClaim", "IES.SMO_ACT"));
			return commands;
		}

		/// <summary>
		/// Обработка процесса клиентом.
		/// </summary>
		/// <param name="process">Процесс.</param>
		/// <param name="processOutput">Выходные данные процесса.</param>
		public override void Prepare(RaldaVia.Common.Process process, ProcessOutput processOutput)
		{
			// The cast requires process.Object to be a BaseObject; any other type throws
			// InvalidCastException before the switch.
			GEst.Common.BaseObject bo = (GEst.Common.BaseObject)process.Object;

            switch (process.Name)
			{

                case "COMMAND_OPEN_FORM":
                    object context = process.GetParameter("Context");
                    RaldaViaDataForm form = null;

                    // The form is chosen by the entity's DataName. An unlisted name leaves form
                    // null, so no nested process is added.
                    switch (bo.DataName)
                    {

                        case CLAIM._Entity: form = new IXRARIX.Client.ClaimForm(); break;
                        case "IES.CLAIM_STATUS": form = new IXRARIX.Client.ClaimStatusForm(); break;
                        case "IES.EXPERTISE_COMPLAINT": form = new IXRARIX.Client.ExpertiseComplaintForm(); break;
                        case CLAIM_ATTACHMENT_DOC._Entity: form = new IXRARIX.Client.ClaimAttachmentDocForm(); break;
                        case "IES.EXPERTISE_ATTACHMENT_DOC": form = new IXRARIX.Client.ExpertiseAttachmentDocForm(); break;
                        // The declarant has no dedicated form and uses the generic AutoDataForm.
                        case "IES.EXPERTISE_COMPLAINT_DECLARANT": form = new AutoDataForm(); break;
                        case "IES.ADDED_SCHET": form = new AddedSchetForm(); break;
                    }

					if (form != null)
					{
						form.Data = bo;
						// The form is passed on as a child process of the same name. SendOnServer
						// is cleared even when no form matched, so the process never reaches the
						// server.
						process.Add(new RaldaVia.Common.Process("COMMAND_OPEN_FORM", form));
					}
					process.SendOnServer = false;
                    break;

                case "CreateClaim":
					process.SendOnServer = false;
					// Anything other than SMO_ACT is cast to MAIN_SMO_ACT; an object of another
					// type throws InvalidCastException and the message is not shown.
					if (process.Object is IXRARIX.Entities.SMO_ACT)
					{
						PretensionListProcessor.CreateClaims((IXRARIX.Entities.SMO_ACT)process.Object, null);
					}
					else
					{
						PretensionListProcessor.CreateClaims((IXRARIX.Entities.MAIN_SMO_ACT)process.Object, null);
					}
					// The message appears once CreateClaims returns, and no result is checked.
					System.Windows.Forms.MessageBox.Show("Выполнено! Проверьте результат!", "Формирование претензий");
                    break;
				}
			}
		/// <summary>
		/// Создание команд сущностей.
		/// </summary>
		/// <param name="collection">Коллекция команд.</param>
		/// <param name="bo">Сущность.</param>
		/// <param name="context">Контекст команды.</param>
		/// <param name="requestType">Тип запроса.</param>
		public void DefineCommands(CommandCollection collection, BaseObject bo, string context, GEst.CommandsRequestType requestType)
		{
			// Only SMO_ACT and MAIN_SMO_ACT objects get the command, and the command starts the
			// CreateClaim process handled in Prepare.
			if (bo is IXRARIX.Entities.SMO_ACT || bo is IXRARIX.Entities.MAIN_SMO_ACT)
			{
                collection.AddToAll(GEst.Common.ProcessCommand.CreateForObject("Отобрать для претензии", "CreateClaim"), null, null);
			}
		}
	}
}
