/*
 * Builds the medical expertise and invoice-register menus, binds form-opening and claim-creation
 * commands to entity types, and carries out those commands. InitializeModule adds menu entries.
 * The request lists get filters built from the archive flag and expertise access, and on a client
 * also from the current scheme's SMO_OKATO or the current organization. GetCommandBindings
 * declares which entity types each command uid applies to, and ExecuteCommand handles the process
 * for those uids. AddCreateClaimOption offers "CreateClaim" in a context menu for act selections,
 * and ExecuteCommand's second branch handles that command.
 */
using System.Collections.Generic;
using System.Collections;
using RaldaVia.SDProcessing;
using RaldaVia.Common;
using RaldaVia.Entities;
using GEst.UI.Common;
using RaldaVia.Client;
using OperationModels;

namespace MedicalExpertiseComplaints
{
	class MedicalExpertiseComplaintsClientModule : ClientModuleBase, IClientModule2
	{
		/// <summary>
		/// Re-evaluated by GUtils.CheckModule on every access; nothing is cached.
		/// </summary>
		public static bool IsModuleAllowed
		{
			get
			{
				return GUtils.CheckModule(new ModuleName("IES", "MedicalExpertiseComplaintsClientModule"));
			}
		}

		public override void InitializeModule(MenuNode context, Hashtable moduleOptions)
        {
            MenuNode ouCategory = context.Add("Медицинская экспертиза");
            ouCategory.Add(new MenuEntry() { Name = "Претензии", ListFormAlias = "IES.CLAIM", CardFormAlias = "IES.CLAIM", ShowAsTable = false });
            ouCategory.Add(new MenuEntry() { Name = "Жалобы", ListFormAlias = "IES.EXPERTISE_COMPLAINT", CardFormAlias = "IES.EXPERTISE_COMPLAINT", ShowAsTable = false });

            // An unset flag counts as not archived, so false and null are joined with Or; checking
            // only false would hide requests whose flag was never set.
            FilterGroup notArchive = new FilterGroup(FilterOperation.Or);
            notArchive.Add(new GConditionN(ClaimFields.ArchiveFlag, new BoolValue(false)));
            notArchive.Add(new GConditionN(ClaimFields.ArchiveFlag, new BoolValue(null)));

            // The active and archive filters differ only in the archive condition; both require
            // ClaimFields.Expertise access to IES.MEDICAL_EXPERTISE.
            FilterGroup filterExpertise = new FilterGroup();
            filterExpertise.Add(notArchive);
            filterExpertise.Add(new GConditionN(new ParameterFactory.AccessList(ClaimFields.Expertise), new EntityReference("IES.MEDICAL_EXPERTISE", null, null)));
            FilterGroup filterArchive = new FilterGroup();
            filterArchive.Add(new GConditionN(ClaimFields.ArchiveFlag, new BoolValue(true)));
            filterArchive.Add(new GConditionN(new ParameterFactory.AccessList(ClaimFields.Expertise), new EntityReference("IES.MEDICAL_EXPERTISE", null, null)));
			
			// Scope conditions are added only off the server; on the server both filters keep just
			// the archive and expertise conditions.
			if(!GUtils.IsServer)
			{
				var curScheme = GCurrentSchemeUser.CurrentScheme;
				if(curScheme != null && curScheme.SMO_OKATO != null)
				{
					// With an SMO_OKATO on the scheme, that value is matched through organization,
					// territory and SMO access items instead of the current organization.
					ParameterFactory.AccessList filtr = new ParameterFactory.AccessList(new AccessRightItem[]{
						ClaimFields.Organization,
						PeriodSettings.Territory,
						ExpertiseContext.Smo
					});
					filterExpertise.Add(new GConditionN(filtr, new EntityReference(curScheme.SMO_OKATO, null)));
					filterArchive.Add(new GConditionN(filtr, new EntityReference(curScheme.SMO_OKATO, null)));
				} else {
                    filterExpertise.Add(new GConditionN(new ParameterFactory.AccessList(ClaimFields.Organization), new EntityReference(GCurrentSchemeUser.CurrentOrganization, null)));
                    filterArchive.Add(new GConditionN(new ParameterFactory.AccessList(ClaimFields.Organization), new EntityReference(GCurrentSchemeUser.CurrentOrganization, null)));
                }
			}

            // Defaults filters always use the current organization, whichever branch above ran.
            FilterGroup defaultsExpertise = new FilterGroup();
            defaultsExpertise.Add(new GConditionN(new ParameterFactory.AccessList(ClaimFields.Organization), new EntityReference(GCurrentSchemeUser.CurrentOrganization, null)));
            FilterGroup defaultsArchive = new FilterGroup();
            defaultsArchive.Add(new GConditionN(new ParameterFactory.AccessList(ClaimFields.Organization), new EntityReference(GCurrentSchemeUser.CurrentOrganization, null)));

            ouCategory.Add(new MenuEntry() { Name = "Заявки по жалобам и претензиям", ListFormAlias = "IES.MEDICAL_REQUEST", CardFormAlias = "IES.MEDICAL_REQUEST", ShowAsTable = true, ColorsListAlias = "COLOR_TYPE", Filter = filterExpertise, DefaultsFilter = defaultsExpertise });

            // ouCategory is reassigned, so the archive entry nests under "Архив" within the
            // expertise category; the next assignment starts a fresh top-level category from
            // context.
            ouCategory = ouCategory.Add("Архив");
            // Same list form as the active entry, but with the archive card alias and
            // filterArchive.
            ouCategory.Add(new MenuEntry() { Name = "Заявки по жалобам и претензиям", ListFormAlias = "IES.MEDICAL_REQUEST", CardFormAlias = "IES.MEDICAL_REQUEST_archive", ShowAsTable = true, ColorsListAlias = "COLOR_TYPE", Filter = filterArchive, DefaultsFilter = defaultsArchive });
            
            ouCategory = context.Add("Счета-реестры");

            ouCategory.Add(new MenuEntry() { Name = "Добавленные счета", ListFormAlias = "IES.ADDED_SCHET", CardFormAlias = "IES.ADDED_SCHET", ShowAsTable = false });
		}

		public override List<CommandBinding> GetCommandBindings()
		{
            // Base bindings are kept. Each COMMAND_OPEN_FORM type listed here has a matching case
            // in ExecuteCommand's switch.
            List<CommandBinding> res = base.GetCommandBindings();
			res.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.CLAIM_STATUS"));			
			res.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.CLAIM"));
			res.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.CLAIM_ATTACHMENT_DOC"));
			res.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.EXPERTISE_ATTACHMENT_DOC"));
			res.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.EXPERTISE_COMPLAINT"));
			res.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.EXPERTISE_COMPLAINT_DECLARANT"));
			res.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.ADDED_SCHET"));
			res.Add(new CommandBinding("CreateClaim", "IES.MAIN_SMO_ACT"));
			res.Add(new CommandBinding("CreateClaim", "IES.SMO_ACT"));
			return res;
		}
		public override void ExecuteCommand(Process process, ProcessOutput output)
		{
			// The cast runs before the uid is checked, so any input that is not a BusinessObject
			// throws here.
			BusinessObject f=(BusinessObject)process.Input;
			string action = process.GetUid();
			if(action == "COMMAND_OPEN_FORM")
			{
				process.RemoveLocal("Context");
				GEst.UI.Common.IForm frm = null;
				string formName=f.EntityType.Name;
				// An entity type name without a case leaves frm null: no form opens, but the
				// process is still marked incomplete.
				switch(formName)
				{
					case "IES.CLAIM":
						frm=new ClaimForm();
						break;
					case "IES.CLAIM_STATUS":
						frm=new ClaimStatusForm();
						break;
					case "IES.EXPERTISE_COMPLAINT":
						frm=new ExpertiseComplaintForm();
						break;
					case "IES.CLAIM_ATTACHMENT_DOC":
						frm=new ClaimAttachmentDocForm();
						break;
					case "IES.EXPERTISE_ATTACHMENT_DOC":
						frm=new ExpertiseAttachmentDocForm();
						break;
					case "IES.EXPERTISE_COMPLAINT_DECLARANT":
						frm=new RaldaVia.Client.AutoDataForm();
						break;
					case "IES.ADDED_SCHET":
						frm=new AddedSchetForm();
						break;
				}
				if(frm != null)
				{
                    frm.SetObject(f);
                    // The form is opened by queuing a follow-up process that carries it, not shown
                    // directly.
                    process.AddNextProcess(new Process("COMMAND_OPEN_FORM", frm));
				}
				
				process.SetCompleted(false);
				return;
			}
			// Other uids return without changing the completion state.
			if(action != "CreateClaim")
				return;
			process.SetCompleted(false);
			// Any input that is not a MainSmoAct is cast to SmoAct, so a different type throws
			// here.
			if(process.Input is MainSmoAct)
				MedExpert.CreateClaim((MainSmoAct)process.Input, null);
			else
				MedExpert.CreateClaimFromSmoAct((SmoAct)process.Input, null);
			// Shown after either creation call returns; no result is checked.
			StaticFunctions.ShowMessage("Выполнено! Проверьте результат!", "Формирование претензий");
		}

		public void AddCreateClaimOption(MenuNode context, BusinessObject selectedElement, string itemName, ActionContext executedCommands)
		{
            // Limited to the two act types that the CreateClaim branch casts to.
            if (selectedElement is SmoAct || selectedElement is MainSmoAct)
            {
                MenuCommand command = MenuCommand.Create("Отобрать для претензии", "CreateClaim");
                ((IMenuEntry)command).BeginGroup = true;
                GUtils.AddCommand(context, command, null, null);
            }
		}
	}
}
