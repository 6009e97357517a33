/*
 * Plugs control registration cards into the client shell. ProvideCommands reads feature flags and
 * registers an active journal and an archive journal for the card entity.
 * GetMyCommandsAdditionalInfo declares which process names and entities this module answers.
 * HandleMessage runs those processes on the client, and DefineCommands adds per-card commands. The
 * flags set in ProvideCommands are later read by HandleMessage (form options) and DefineCommands
 * (delete lock), so they hold their configured values only after ProvideCommands has run. The
 * archive journal's context contains "archive", which DefineCommands uses to offer un-archiving
 * instead of archiving.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using RaldaVia.Common;
using GEst.Client.ClientModules;
using GEst.Config.ClientConfigs;
using GEst.Expression;
using GEst.Processes.UI;
using GEst.UI.Common;
using RaldaVia.Client;
using IXRARIX.Entities;
using GEst.Entities;


namespace IXRARIX.Client
{
	partial class ControlRegistrationClientModuleSecondLevel:ClientModuleBase, IControlRegistrationClientModuleSecondLevel
	{
		#region IControlRegistrationClientModuleSecondLevel Members

		/// <summary>
		/// Asks the module processor whether a module is loaded, using the fixed name string; other
		/// modules test this module the same way this code tests LocalAdminClientModule and
		/// InsuredRightsClientModule.
		/// </summary>
		public static bool IsLoaded
		{
			get { return ClientModulesProcessor.IsModuleLoaded("IES.ControlRegistrationClientModuleSecondLevel");	}
		}
		
		public override void ProvideCommands(GEst.Client.ClientModules.Commands.CommandDefinitionCollection commands, Hashtable features)
		{
#region Features
			// A flag turns on when its key is merely present with a non-null value, so
			// features["CantDeleteCRC"] = "0" still yields true; an absent key yields false.
			CantDeleteCRC = features["CantDeleteCRC"] != null;
			AddMoAttribute = features["addMoAttribute2"] != null;
			OpenSecondTab = features["openSecondTab2"] != null;
			ForSPSecondLevel = features["ForSPSecondLevelCheckBox"] != null;
			MassUnloadSSTU = features["MassUnloadSSTU"] != null;
#endregion
			// Only the menu entry depends on this flag; the UnloadSSTUCRC process itself is
			// registered unconditionally in GetMyCommandsAdditionalInfo.
			if(this.MassUnloadSSTU)
			{
				commands.GetGroup("Модуль Администратора/Сервис").Add(new RaldaVia.Common.CommandDefinition("Выгрузка карт в ССТУ", "UnloadSSTUCRC"));
			}
#region Cards Command Definition
			var cardsGroup = commands.GetGroup("Защита прав застрахованных");
			// The active journal uses the module's own Context, which HandleMessage later matches
			// when deciding whether to open the card form.
			var registrationJournalDefinition = new RaldaVia.Common.TableJournal
			{
				Name = "Электронный журнал", 
				EntityName = IXRARIX.Entities.CONTROL_REGISTRATION_CARD.EntityName,
				Context=this.Context,
				Immadiate=true,
				ColorScheme="COLOR_TYPE2"
			};
			// Without the local admin module, rows are limited to cards tied to the current
			// insurance company, and an edit filter is also set; with it, only the archive-state
			// filter applies.
			if(!LocalAdminClientModule.IsLoaded)
			{
				// Top-level AND: the company condition group and the not-archived group must both
				// hold.
				var registrationFilter = new GroupNode();
				// Any one of these company conditions admits a card: the creator-and-SMO branch,
				// the card's company, the creator's branch company, the creation user's branch
				// company, or the TFOMS branch.
				var companyFilter = new GroupNode(GroupOperator.Or);
				// AND branch: the rights-protection creator belongs to the current company and one
				// of the SMO code matches below holds.
				var creatorSmoFilter = new GroupNode();
				creatorSmoFilter.Add(
					new RelationNode(
						new Path(IXRARIX.Entities.CONTROL_REGISTRATION_CARD.sipInsuredRigthProtect, IXRARIX.Entities.INSURED_RIGTH_PROTECT.sipCreatorUser, IXRARIX.Entities.USERS.sipBranch, IXRARIX.Entities.BRANCH.sipCompany, IXRARIX.Entities.COMPANY.siaCompanyID),
						new ParameterValueNode(new ParameterNode("CURRENT_INSURANCE"))
					)
				);
				var smoFilter = new GroupNode(GroupOperator.Or);
				// Single-row subquery yielding the SMO code of the company whose id equals
				// CURRENT_INSURANCE, compared against the SMO on the card's insured policy.
				var policySmoQuery = new SubQueryNode();
				policySmoQuery.Top = 1;
				policySmoQuery.SetEntityName("IES.COMPANY");
				policySmoQuery.SelectNode = new Path(IXRARIX.Entities.COMPANY.sipSmo, IXRARIX.Entities.F002_SMO.siaSMOCOD);
				policySmoQuery.Filter = new RelationNode(
					new Path(IXRARIX.Entities.COMPANY.siaCompanyID),
					new ParameterValueNode(new ParameterNode("CURRENT_INSURANCE"))
				);
				smoFilter.Add(
					new RelationNode(
						new Path(IXRARIX.Entities.CONTROL_REGISTRATION_CARD.sipInsuredPolicy, IXRARIX.Entities.INSURED_POLICY.sipSMO, IXRARIX.Entities.F002_SMO.siaSMOCOD),
						policySmoQuery
					)
				);
				// Same subquery built again as a separate node, this time compared against the SMO
				// set directly on the card.
				var cardSmoQuery = new SubQueryNode();
				cardSmoQuery.Top = 1;
				cardSmoQuery.SetEntityName("IES.COMPANY");
				cardSmoQuery.SelectNode = new Path(IXRARIX.Entities.COMPANY.sipSmo, IXRARIX.Entities.F002_SMO.siaSMOCOD);
				cardSmoQuery.Filter = new RelationNode(
					new Path(IXRARIX.Entities.COMPANY.siaCompanyID),
					new ParameterValueNode(new ParameterNode("CURRENT_INSURANCE"))
				);
				smoFilter.Add(
					new RelationNode(
						new Path(IXRARIX.Entities.CONTROL_REGISTRATION_CARD.sipSMO, IXRARIX.Entities.F002_SMO.siaSMOCOD),
						cardSmoQuery
					)
				);
				creatorSmoFilter.Add(smoFilter);
				companyFilter.Add(creatorSmoFilter);
				companyFilter.Add(
					new RelationNode(
						new Path(IXRARIX.Entities.CONTROL_REGISTRATION_CARD.sipCompany, IXRARIX.Entities.COMPANY.siaCompanyID),
						new ParameterValueNode(new ParameterNode("CURRENT_INSURANCE"))
					)
				);
				companyFilter.Add(
					new RelationNode(
						new Path(IXRARIX.Entities.CONTROL_REGISTRATION_CARD.sipInsuredRigthProtect, IXRARIX.Entities.INSURED_RIGTH_PROTECT.sipCreatorUser, IXRARIX.Entities.USERS.sipBranch, IXRARIX.Entities.BRANCH.sipCompany, IXRARIX.Entities.COMPANY.siaCompanyID),
						new ParameterValueNode(new ParameterNode("CURRENT_INSURANCE"))
					)
				);
				companyFilter.Add(
					new RelationNode(
						new Path(IXRARIX.Entities.CONTROL_REGISTRATION_CARD.sipCreationUser, IXRARIX.Entities.USERS.sipBranch, IXRARIX.Entities.BRANCH.sipCompany, IXRARIX.Entities.COMPANY.siaCompanyID),
						new ParameterValueNode(new ParameterNode("CURRENT_INSURANCE"))
					)
				);
				// AND branch: the current company's TFOMS relation, compared with a null TFOMS
				// constant using the third RelationNode argument, plus the creation user's branch
				// company equalling the current company.
				var tfomsFilter = new GroupNode();
				var tfomsQuery = new SubQueryNode();
				tfomsQuery.Top = 1;
				tfomsQuery.SetEntityName("IES.COMPANY");
				tfomsQuery.SelectNode = new Path(IXRARIX.Entities.COMPANY.sipTfoms);
				tfomsQuery.Filter = new RelationNode(
					new Path(IXRARIX.Entities.COMPANY.siaCompanyID),
					new ParameterValueNode(new ParameterNode("CURRENT_INSURANCE"))
				);
				tfomsFilter.Add(
					new RelationNode(
						tfomsQuery,
						new EntityConstantNode("IES.F001_TFOMS", null, null),
						true
					)
				);
				tfomsFilter.Add(
					new RelationNode(
						new Path(IXRARIX.Entities.CONTROL_REGISTRATION_CARD.sipCreationUser, IXRARIX.Entities.USERS.sipBranch, IXRARIX.Entities.BRANCH.sipCompany, IXRARIX.Entities.COMPANY.siaCompanyID),
						new ParameterValueNode(new ParameterNode("CURRENT_INSURANCE"))
					)
				);
				companyFilter.Add(tfomsFilter);
				registrationFilter.Add(companyFilter);
				// A card passes when it has no rights-protection record (compared with a null
				// entity constant) or that record's IsArchive is false.
				var notArchivedFilter = new GroupNode(GroupOperator.Or);
				notArchivedFilter.Add(
					new RelationNode(
						new Path(IXRARIX.Entities.CONTROL_REGISTRATION_CARD.sipInsuredRigthProtect),
						new EntityConstantNode(IXRARIX.Entities.INSURED_RIGTH_PROTECT.EntityName, null, null)
					)
				);
				notArchivedFilter.Add(
					new RelationNode(
						new Path(IXRARIX.Entities.CONTROL_REGISTRATION_CARD.sipInsuredRigthProtect, IXRARIX.Entities.INSURED_RIGTH_PROTECT.siaIsArchive),
						new ConstantNode(false)
					)
				);
				registrationFilter.Add(notArchivedFilter);
				registrationJournalDefinition.Filter = registrationFilter;

				// Edit rights are granted when any of three links leads to the current company;
				// the last two paths end at the company itself rather than its siaCompanyID,
				// unlike the view filter.
				var registrationEditFilter = new GroupNode(GroupOperator.Or);
				registrationEditFilter.Add(
					new RelationNode(
						new Path(IXRARIX.Entities.CONTROL_REGISTRATION_CARD.sipCompany, IXRARIX.Entities.COMPANY.siaCompanyID),
						new ParameterValueNode(new ParameterNode("CURRENT_INSURANCE"))
					)
				);
				registrationEditFilter.Add(
					new RelationNode(
						new Path(IXRARIX.Entities.CONTROL_REGISTRATION_CARD.sipInsuredRigthProtect, IXRARIX.Entities.INSURED_RIGTH_PROTECT.sipCreatorUser, IXRARIX.Entities.USERS.sipBranch, IXRARIX.Entities.BRANCH.sipCompany),
						new ParameterValueNode(new ParameterNode("CURRENT_INSURANCE"))
					)
				);
				registrationEditFilter.Add(
					new RelationNode(
						new Path(IXRARIX.Entities.CONTROL_REGISTRATION_CARD.sipCreationUser, IXRARIX.Entities.USERS.sipBranch, IXRARIX.Entities.BRANCH.sipCompany),
						new ParameterValueNode(new ParameterNode("CURRENT_INSURANCE"))
					)
				);
				registrationJournalDefinition.EditFilter = registrationEditFilter;
			}
			else
			{
				// Local admin case: no company scoping, only the same not-archived OR group as
				// above.
				var notArchivedFilter = new GroupNode(GroupOperator.Or);
				notArchivedFilter.Add(
					new RelationNode(
						new Path(IXRARIX.Entities.CONTROL_REGISTRATION_CARD.sipInsuredRigthProtect),
						new EntityConstantNode(IXRARIX.Entities.INSURED_RIGTH_PROTECT.EntityName, null, null)
					)
				);
				notArchivedFilter.Add(
					new RelationNode(
						new Path(IXRARIX.Entities.CONTROL_REGISTRATION_CARD.sipInsuredRigthProtect, IXRARIX.Entities.INSURED_RIGTH_PROTECT.siaIsArchive),
						new ConstantNode(false)
					)
				);
				registrationJournalDefinition.Filter = notArchivedFilter;
			}

			cardsGroup.Add(
				new GroupItemDefinition(
					registrationJournalDefinition
				)
			);

			// The archive journal sits in a nested "Архив" group and uses a fixed context
			// containing "archive", which drives the command choice in DefineCommands.
			var archiveGroup = cardsGroup.GetGroup("Архив");
			var archiveJournalDefinition = new RaldaVia.Common.TableJournal
			{
				Name = "Электронный журнал", 
				EntityName = IXRARIX.Entities.CONTROL_REGISTRATION_CARD.EntityName,
				Context="operatorSecondLevel_archive",
				Immadiate=true,
				ColorScheme="COLOR_TYPE"
			};
			// Same company scoping and edit filter as the active journal; only the archive-state
			// group differs.
			if(!LocalAdminClientModule.IsLoaded)
			{
				var archiveFilter = new GroupNode();
				var companyFilter = new GroupNode(GroupOperator.Or);
				var creatorSmoFilter = new GroupNode();
				creatorSmoFilter.Add(
					new RelationNode(
						new Path(IXRARIX.Entities.CONTROL_REGISTRATION_CARD.sipInsuredRigthProtect, IXRARIX.Entities.INSURED_RIGTH_PROTECT.sipCreatorUser, IXRARIX.Entities.USERS.sipBranch, IXRARIX.Entities.BRANCH.sipCompany, IXRARIX.Entities.COMPANY.siaCompanyID),
						new ParameterValueNode(new ParameterNode("CURRENT_INSURANCE"))
					)
				);
				var smoFilter = new GroupNode(GroupOperator.Or);
				var policySmoQuery = new SubQueryNode();
				policySmoQuery.Top = 1;
				policySmoQuery.SetEntityName("IES.COMPANY");
				policySmoQuery.SelectNode = new Path(IXRARIX.Entities.COMPANY.sipSmo, IXRARIX.Entities.F002_SMO.siaSMOCOD);
				policySmoQuery.Filter = new RelationNode(
					new Path(IXRARIX.Entities.COMPANY.siaCompanyID),
					new ParameterValueNode(new ParameterNode("CURRENT_INSURANCE"))
				);
				smoFilter.Add(
					new RelationNode(
						new Path(IXRARIX.Entities.CONTROL_REGISTRATION_CARD.sipInsuredPolicy, IXRARIX.Entities.INSURED_POLICY.sipSMO, IXRARIX.Entities.F002_SMO.siaSMOCOD),
						policySmoQuery
					)
				);
				var cardSmoQuery = new SubQueryNode();
				cardSmoQuery.Top = 1;
				cardSmoQuery.SetEntityName("IES.COMPANY");
				cardSmoQuery.SelectNode = new Path(IXRARIX.Entities.COMPANY.sipSmo, IXRARIX.Entities.F002_SMO.siaSMOCOD);
				cardSmoQuery.Filter = new RelationNode(
					new Path(IXRARIX.Entities.COMPANY.siaCompanyID),
					new ParameterValueNode(new ParameterNode("CURRENT_INSURANCE"))
				);
				smoFilter.Add(
					new RelationNode(
						new Path(IXRARIX.Entities.CONTROL_REGISTRATION_CARD.sipSMO, IXRARIX.Entities.F002_SMO.siaSMOCOD),
						cardSmoQuery
					)
				);
				creatorSmoFilter.Add(smoFilter);
				companyFilter.Add(creatorSmoFilter);
				companyFilter.Add(
					new RelationNode(
						new Path(IXRARIX.Entities.CONTROL_REGISTRATION_CARD.sipCompany, IXRARIX.Entities.COMPANY.siaCompanyID),
						new ParameterValueNode(new ParameterNode("CURRENT_INSURANCE"))
					)
				);
				companyFilter.Add(
					new RelationNode(
						new Path(IXRARIX.Entities.CONTROL_REGISTRATION_CARD.sipInsuredRigthProtect, IXRARIX.Entities.INSURED_RIGTH_PROTECT.sipCreatorUser, IXRARIX.Entities.USERS.sipBranch, IXRARIX.Entities.BRANCH.sipCompany, IXRARIX.Entities.COMPANY.siaCompanyID),
						new ParameterValueNode(new ParameterNode("CURRENT_INSURANCE"))
					)
				);
				companyFilter.Add(
					new RelationNode(
						new Path(IXRARIX.Entities.CONTROL_REGISTRATION_CARD.sipCreationUser, IXRARIX.Entities.USERS.sipBranch, IXRARIX.Entities.BRANCH.sipCompany, IXRARIX.Entities.COMPANY.siaCompanyID),
						new ParameterValueNode(new ParameterNode("CURRENT_INSURANCE"))
					)
				);
				var tfomsFilter = new GroupNode();
				var tfomsQuery = new SubQueryNode();
				tfomsQuery.Top = 1;
				tfomsQuery.SetEntityName("IES.COMPANY");
				tfomsQuery.SelectNode = new Path(IXRARIX.Entities.COMPANY.sipTfoms);
				tfomsQuery.Filter = new RelationNode(
					new Path(IXRARIX.Entities.COMPANY.siaCompanyID),
					new ParameterValueNode(new ParameterNode("CURRENT_INSURANCE"))
				);
				tfomsFilter.Add(
					new RelationNode(
						tfomsQuery,
						new EntityConstantNode("IES.F001_TFOMS", null, null),
						true
					)
				);
				tfomsFilter.Add(
					new RelationNode(
						new Path(IXRARIX.Entities.CONTROL_REGISTRATION_CARD.sipCreationUser, IXRARIX.Entities.USERS.sipBranch, IXRARIX.Entities.BRANCH.sipCompany, IXRARIX.Entities.COMPANY.siaCompanyID),
						new ParameterValueNode(new ParameterNode("CURRENT_INSURANCE"))
					)
				);
				companyFilter.Add(tfomsFilter);
				archiveFilter.Add(companyFilter);
				// AND group: the rights-protection relation is compared with the null constant
				// with the third argument set, and IsArchive must be true.
				var archivedFilter = new GroupNode();
				archivedFilter.Add(
					new RelationNode(
						new Path(IXRARIX.Entities.CONTROL_REGISTRATION_CARD.sipInsuredRigthProtect),
						new EntityConstantNode(IXRARIX.Entities.INSURED_RIGTH_PROTECT.EntityName, null, null),
						true
					)
				);
				archivedFilter.Add(
					new RelationNode(
						new Path(IXRARIX.Entities.CONTROL_REGISTRATION_CARD.sipInsuredRigthProtect, IXRARIX.Entities.INSURED_RIGTH_PROTECT.siaIsArchive),
						new ConstantNode(true)
					)
				);
				archiveFilter.Add(archivedFilter);
				archiveJournalDefinition.Filter = archiveFilter;

				var archiveEditFilter = new GroupNode(GroupOperator.Or);
				archiveEditFilter.Add(
					new RelationNode(
						new Path(IXRARIX.Entities.CONTROL_REGISTRATION_CARD.sipCompany, IXRARIX.Entities.COMPANY.siaCompanyID),
						new ParameterValueNode(new ParameterNode("CURRENT_INSURANCE"))
					)
				);
				archiveEditFilter.Add(
					new RelationNode(
						new Path(IXRARIX.Entities.CONTROL_REGISTRATION_CARD.sipInsuredRigthProtect, IXRARIX.Entities.INSURED_RIGTH_PROTECT.sipCreatorUser, IXRARIX.Entities.USERS.sipBranch, IXRARIX.Entities.BRANCH.sipCompany),
						new ParameterValueNode(new ParameterNode("CURRENT_INSURANCE"))
					)
				);
				archiveEditFilter.Add(
					new RelationNode(
						new Path(IXRARIX.Entities.CONTROL_REGISTRATION_CARD.sipCreationUser, IXRARIX.Entities.USERS.sipBranch, IXRARIX.Entities.BRANCH.sipCompany),
						new ParameterValueNode(new ParameterNode("CURRENT_INSURANCE"))
					)
				);
				archiveJournalDefinition.EditFilter = archiveEditFilter;
			}
			else
			{
				// Local admin case: archive-state condition only, no company scoping.
				var archivedFilter = new GroupNode();
				archivedFilter.Add(
					new RelationNode(
						new Path(IXRARIX.Entities.CONTROL_REGISTRATION_CARD.sipInsuredRigthProtect),
						new EntityConstantNode(IXRARIX.Entities.INSURED_RIGTH_PROTECT.EntityName, null, null),
						true
					)
				);
				archivedFilter.Add(
					new RelationNode(
						new Path(IXRARIX.Entities.CONTROL_REGISTRATION_CARD.sipInsuredRigthProtect, IXRARIX.Entities.INSURED_RIGTH_PROTECT.siaIsArchive),
						new ConstantNode(true)
					)
				);
				archiveJournalDefinition.Filter = archivedFilter;
			}

			archiveGroup.Add(
				new GroupItemDefinition(
					archiveJournalDefinition
				)
			);
#endregion
		}

		/// <summary>
		/// Extends the base list with the process names and entity types this module claims, so
		/// that HandleMessage receives them.
		/// </summary>
		public override List<StandartProcessAdditionalInfo> GetMyCommandsAdditionalInfo()
		{
			List<StandartProcessAdditionalInfo> ret = base.GetMyCommandsAdditionalInfo();
			ret.Add(new StandartProcessAdditionalInfo("COMMAND_OPEN_FORM", IXRARIX.Entities.CONTROL_REGISTRATION_CARD.EntityName));
			// Attachment documents are claimed only when InsuredRightsClientModule is absent,
			// matching the same check before HandleMessage opens an attachment.
			if(!InsuredRightsClientModule.IsLoaded)
			{
				ret.Add(new StandartProcessAdditionalInfo("COMMAND_OPEN_FORM", IXRARIX.Entities.IRP_ATTACHMENT_DOC.EntityName));
			}
			ret.Add(new StandartProcessAdditionalInfo("DoArchive", IXRARIX.Entities.CONTROL_REGISTRATION_CARD.EntityName));
			ret.Add(new StandartProcessAdditionalInfo("UndoArchive", IXRARIX.Entities.CONTROL_REGISTRATION_CARD.EntityName));
			// A null entity name is passed here because UnloadSSTUCRC is not tied to a selected
			// record.
			ret.Add(new StandartProcessAdditionalInfo("UnloadSSTUCRC", null));
			return ret;
		}

		/// <summary>
		/// Dispatches on process.Name; every handled branch clears SendOnServer so the process
		/// completes on the client.
		/// </summary>
		public override void HandleMessage(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
		{
			string context = process.GetParameter("Context") as string;
			EntitiesBase entity = null;
			// entity stays null for non-entity objects, so the card and attachment checks in
			// COMMAND_OPEN_FORM simply fail.
			if(process.Object is EntitiesBase)
				entity=(EntitiesBase)process.Object;
	
			switch(process.Name)
			{
				case "COMMAND_OPEN_FORM":
				{
					var advCard = entity as CONTROL_REGISTRATION_CARD;
					// A card opens only when no context is given or the context contains this
					// module's Context; otherwise control falls to the attachment test, which a
					// card does not pass, so nothing opens.
					if(advCard != null && (context == null || context.Contains(Context)))
					{
						// The special instruction lists the related paths (rights protection and
						// call-centre info) that EnsureObjectsLoaded fetches before the form binds
						// to the card.
						advCard.SetSpecialInstruction(new SpecialInstruction());
						
						advCard.GetSpecialInstruction().SetPath(new Path(Entities.CONTROL_REGISTRATION_CARD.sipInsuredRigthProtect));
						advCard.GetSpecialInstruction().SetPath(new Path(Entities.CONTROL_REGISTRATION_CARD.silCallCenterInfo));

						advCard.EnsureObjectsLoaded();
						// The three feature flags from ProvideCommands configure the form, so
						// their values depend on the features passed there.
						var form = new ControlRegistrationForm(
							ForSPSecondLevel,
							AddMoAttribute,
							OpenSecondTab
						);
						
						form.Data=advCard;
						form.SchemaComponent=this;

						// The form is opened by queuing a child COMMAND_OPEN_FORM process carrying
						// the form rather than by showing it directly.
						process.Add(new RaldaVia.Common.Process("COMMAND_OPEN_FORM", form));
					}
					else if(entity as IRP_ATTACHMENT_DOC!=null)
					{
						var attachslocalvar = (IRP_ATTACHMENT_DOC)entity;
						// Only requests the two needed properties (content and name), completes
						// the object, then decodes the Base64 content and opens it as a file;
						// Convert.FromBase64String throws FormatException on malformed input.
						if(!InsuredRightsClientModule.IsLoaded)
						{
							attachslocalvar.SetSpecialInstruction(new SpecialInstruction());
							attachslocalvar.GetSpecialInstruction().LoadProperty(Entities.IRP_ATTACHMENT_DOC.siaContentB64);
							attachslocalvar.GetSpecialInstruction().LoadProperty(Entities.IRP_ATTACHMENT_DOC.siaName);
							attachslocalvar.MakeComplete(false);
							byte[] content = Convert.FromBase64String(attachslocalvar.ContentB64.NullReplace());
							GEst.Client.ClientFile.OpenFileSimple(attachslocalvar.Name.NullReplace(), content);
						}
					}

					// Set for both branches and for the case where neither matched.
					process.SendOnServer=false;
					break;
				}
				case "DoArchive":
				{
					// Direct cast: a non-card object throws InvalidCastException here.
					var advCard = (IXRARIX.Entities.CONTROL_REGISTRATION_CARD)process.Object;
					advCard.SetSpecialInstruction(new SpecialInstruction());
					// Loads only the rights-protection link and its IsArchive value, which is all
					// the archive toggle needs.
					advCard.GetSpecialInstruction().SetPath(new Path(Entities.CONTROL_REGISTRATION_CARD.sipInsuredRigthProtect, Entities.INSURED_RIGTH_PROTECT.siaIsArchive));
					advCard.EnsureObjectsLoaded();
					// A card without a rights-protection record cannot carry the archive flag, so
					// the user is told to fill the card type first and nothing is sent.
					if (advCard.InsuredRigthProtect != null)
					{
						advCard.InsuredRigthProtect.IsArchive.SetValue(true);
						advCard.InsuredRigthProtect.SendPatch();
					}	
					else
					{
						MessageBox.Show("Невозможно отправить запись в архив. Сначала нужно заполнить тип карты", "Ошибка");
					}
					process.SendOnServer = false;
					break;
				}
				case "UndoArchive":
				{
					// Mirror of DoArchive: loads the same path and sends a patch with IsArchive
					// set back to false.
					var advCard = (IXRARIX.Entities.CONTROL_REGISTRATION_CARD)process.Object;
					advCard.SetSpecialInstruction(new SpecialInstruction());
					advCard.GetSpecialInstruction().SetPath(new Path(Entities.CONTROL_REGISTRATION_CARD.sipInsuredRigthProtect, Entities.INSURED_RIGTH_PROTECT.siaIsArchive));
					advCard.EnsureObjectsLoaded();
					advCard.InsuredRigthProtect.IsArchive.SetValue(false);
					advCard.InsuredRigthProtect.SendPatch();
					process.SendOnServer = false;
					break;
				}
				// Opens the selection form through OpenFormProcess; the unload itself is left to
				// that form.
				case "UnloadSSTUCRC":
				{
					process.SendOnServer=false;
					var form = new UnloadSSTUSelectionForm("Выгрузка карт в ССТУ");
					form.SchemaComponent=this;
					OpenFormProcess.Create(form).Run();
					break;
				}
			}
		}
		
// DefineCommands
		public void DefineCommands(RaldaVia.Common.CommandDefinitionCollection collection, EntitiesBase bo, string context, IXRARIX.RequestType requestType)
		{
			// Adds card-specific commands only for CONTROL_REGISTRATION_CARD; other objects get
			// nothing from this method.
			if(bo is CONTROL_REGISTRATION_CARD)
			{
				// When the CantDeleteCRC feature is on, the standard delete command is locked for
				// cards.
				if(this.CantDeleteCRC)
				{
					collection.Lock(EntitiesBase.DeleteCommandName);
				}
				// With a null context, neither archive command is offered.
				if(context!=null)
				{
					// A context containing "archive", such as the archive journal's
					// "operatorSecondLevel_archive", yields "Вернуть из архива" (UndoArchive); any
					// other context yields "В архив" (DoArchive).
					if(context.Contains("archive"))
					{
						collection.Add(new CommandDefinition("Вернуть из архива", "UndoArchive"), null, null);	
					}
					else
					{
						collection.Add(new CommandDefinition("В архив", "DoArchive"), null, null);	
					}
				}
				
			}
			
		}
		#endregion
	}
}
