using System.Collections;
using GEst.Client.ClientModules;
using IXRARIX.Entities;
using RaldaVia.Client;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Expressions;

namespace IXRARIX.Client
{
	internal partial class MedicalExpertiseClientModule : ClientModuleBase, ILoadableClientModule, IClientModule
	{
		public override void InitializeModule(RaldaVia.Commands.Commands commands, Hashtable features)
		{
			// A feature counts as on whenever its key is present in the hashtable, whatever value
			// it holds; an absent key leaves the flag false.
			SetAllRadioButtonFeature = features["SetAllRadioButton"] != null;
			MultiEKMP = features["MultiEKMP"] != null;
			AndModefeature = features["AndMode"] != null;
			CanAddMEKfeature = features["CanAddMEK"] != null;
			CanEditExpTypefeature = features["CanEditExpTypefeature"] != null;
			ShowPodvidfeature = features["ShowPodvid"] != null;
			DontShowMedicalActFolder = features["DontShowMedicalActFolder"] != null;
			GetSluchFromAccomplished = features["GetSluchFromAccomplished"] != null;
			LightCloseMedicalAct = features["LightCloseMedicalAct"] != null;
			LightOpenMedicalAct = features["LightOpenMedicalAct"] != null;
			CantEditRequestNumber = features["CantEditRequestNumber"] != null;
			WithoutSchetActItemFilter = features["WithoutSchetActItemFilter"] != null;
			FactOnSL = features["FactOnSL"] != null;
			CanModifyRequestWithOpenedAct = features["CanModifyRequestWithOpenedAct"] != null;
			CanAddMedicalErrorWithZeroSump = features["CanAddMedicalErrorWithZeroSump"] != null;
			CheckForLO = features["CheckForLO"] != null;
			CheckExpertDisable = features["CheckExpertDisable"] != null;
			CanReExpertise = features["CanReExpertise"] != null;
			OnlyOneFactCheck = features["OnlyOneFactCheck"] != null;

			RaldaVia.Commands.Commands expertiseCommands = commands.AddGroup("Медицинская экспертиза");

			ConditionGroup expertiseFilter = new ConditionGroup();
			// IsArchive = false OR IsArchive IS NULL. Records whose archive flag was never set
			// still count as current. The same pair is rebuilt below for requests and acts.
			ConditionGroup notArchived = new ConditionGroup(GroupOperator.Or);
			notArchived.Add(new CompareCondition(MedicalExpertiseFields.IsArchive, new DataConstant(false)));
			notArchived.Add(new CompareCondition(MedicalExpertiseFields.IsArchive, new DataConstant((DataConstant)null)));
			expertiseFilter.Add(notArchived);
			ConditionGroup expertiseOrgFilter = new ConditionGroup();
			OpenFormCommand command;
			// With the main office module loaded, the main filter gets no organisation
			// restriction. The list is then narrowed only by the context filter.
			if (!MainOfficeClientModule.IsLoaded())
			{
				IMedicalOrg medicalOrg = FilterManager.GetCurrentMedicalOrg();
				HeadOrganization headOrg = FilterManager.GetCurrentHeadOrg();
				// When the current head organisation has a head, match through Organization ->
				// HeadOrg -> Head. This shows the records of every organisation under that head.
				// Otherwise only the current medical organisation is matched.
				if (headOrg != null && headOrg.GetHead() != null)
				{
					expertiseFilter.Add(new CompareCondition(new FieldPath(new QueryExpression[] { MedicalExpertiseFields.Organization, MedicalOrgFields.HeadOrg, HeadOrganization.HeadField }), new AltKeyFilterCondition((EntityBase)headOrg.GetHead(), null)));
				}
				else
				{
					expertiseFilter.Add(new CompareCondition(new FieldPath(MedicalExpertiseFields.MedicalOrg), new AltKeyFilterCondition((EntityBase)medicalOrg, null)));
				}
			}
			// The context filter is filled only when a current medical organisation exists. With
			// none, it stays an empty group.
			if (FilterManager.GetCurrentMedicalOrg() != null)
			{
				expertiseOrgFilter.Add(new CompareCondition(new FieldPath(MedicalExpertiseFields.MedicalOrg), new AltKeyFilterCondition((EntityBase)FilterManager.GetCurrentMedicalOrg(), null)));
			}

			// Types come from the cache, only active ones, in Ordinal order. That order becomes
			// the order of the menu entries.
			EntityQuery expertiseTypes = new EntityQuery("IES.MEDICAL_EXPERTISE_FOLDER") { UseCache = true };
			expertiseTypes.AddOrder(new OrderByField(EntityField.Ordinal));
			((IConditionalQuery)expertiseTypes).Condition = new CompareCondition(ExpertiseType.ActiveField, new DataConstant(true));
			foreach (ExpertiseType expertiseType in expertiseTypes.Execute())
			{
				// Expertise types marked for re-expertise get a menu entry only when
				// CanReExpertise is on. A null re-expertise value counts the same as false, so
				// such a type is always listed.
				if (CanReExpertise || ((INullableValue)expertiseType.GetReExpertise()).IsNull || !expertiseType.GetReExpertise().IsTrue())
				{
					command = new OpenFormCommand();
					command.Caption = expertiseType.GetName().GetText();
					command.FormName = "IES.MEDICAL_EXPERTISE";
					// The type code is the command name, so two active types with the same code
					// would give two commands with the same name.
					command.Name = expertiseType.GetCode().GetText();
					// Clone the shared base filter for each type. Adding the type condition to
					// expertiseFilter itself would pile up the conditions of every earlier type,
					// and later entries would match nothing.
					ConditionGroup typeFilter = (ConditionGroup)((ICloneableCondition)expertiseFilter).Clone();
					typeFilter.Add(new CompareCondition(MedicalExpertiseFields.ExpertiseType, new AltKeyFilterCondition((EntityBase)expertiseType, null)));
					command.Filter = typeFilter;
					command.ContextFilter = expertiseOrgFilter;
					expertiseCommands.Add(MedicalExpertiseToolbarModule.PrepareToolbarElement(CommandExtender.Extend(command)));
				}
			}

			ConditionGroup requestFilter = new ConditionGroup();
			ConditionGroup requestOrgFilter = new ConditionGroup();
			notArchived = new ConditionGroup(GroupOperator.Or);
			notArchived.Add(new CompareCondition(MedicalRequestFields.IsArchive, new DataConstant(false)));
			notArchived.Add(new CompareCondition(MedicalRequestFields.IsArchive, new DataConstant((DataConstant)null)));
			requestFilter.Add(notArchived);
			requestFilter.Add(new CompareCondition(new FieldPath(MedicalRequestFields.MedicalExpertise), new AltKeyFilterCondition("IES.MEDICAL_EXPERTISE", null, null), true));
			if (!MainOfficeClientModule.IsLoaded())
			{
				HeadOrganization headOrg = FilterManager.GetCurrentHeadOrg();
				if (headOrg != null && headOrg.GetHead() != null)
				{
					requestFilter.Add(new CompareCondition(new FieldPath(new QueryExpression[] { MedicalRequestFields.Organization, MedicalOrgFields.HeadOrg, HeadOrganization.HeadField }), new AltKeyFilterCondition((EntityBase)headOrg.GetHead(), null)));
				}
				else
				{
					requestFilter.Add(new CompareCondition(new FieldPath(MedicalRequestFields.Organization), new AltKeyFilterCondition((EntityBase)FilterManager.GetCurrentOrganization(), null)));
				}
			}
			// The context filter always uses the current organisation, even when the main filter
			// matched by head organisation. The same holds for the act filters below.
			requestOrgFilter.Add(new CompareCondition(new FieldPath(MedicalRequestFields.Organization), new AltKeyFilterCondition((EntityBase)FilterManager.GetCurrentOrganization(), null)));
			command = new OpenFormCommand();
			command.Caption = "Заявки";
			command.FormName = "IES.MEDICAL_REQUEST";
			command.Name = "IES.MEDICAL_REQUEST";
			command.ColorField = "COLOR_TYPE";
			command.UseColoring = true;
			command.ContextFilter = requestOrgFilter;
			command.Filter = requestFilter;
			// Requests are placed into the slot named by their caption rather than appended, so
			// their position in the group comes from that slot.
			expertiseCommands.GetSlot(command.Caption).Assign(CommandExtender.Extend(command));

			// The consolidated-act decision for the active section uses the first stored setting.
			// The archive section below looks its setting up by the current head instead, so the
			// two sections can disagree.
			MainActSetting mainActSetting = MainActSettings.Items.GetValues()[0];
			if (mainActSetting != null && !((INullableValue)mainActSetting.GetUseMainAct()).IsNull && mainActSetting.GetUseMainAct().IsTrue())
			{
				command = new OpenFormCommand();
				command.Caption = "Медицинские акты (сводные)";
				command.FormName = "IES.MAIN_MEDICAL_ACT";
				command.Name = "IES.MAIN_MEDICAL_ACT";
				command.ColorField = "COLOR_TYPE";
				command.UseColoring = true;
				// Consolidated acts get only the not-archived condition and no context filter, so
				// this list carries no organisation restriction.
				ConditionGroup mainActFilter = new ConditionGroup(GroupOperator.Or);
				mainActFilter.Add(new CompareCondition(MainMedicalActFields.IsArchive, new DataConstant(false)));
				mainActFilter.Add(new CompareCondition(MainMedicalActFields.IsArchive, new DataConstant((DataConstant)null)));
				command.Filter = mainActFilter;
				expertiseCommands.Add(MedicalExpertiseToolbarModule.PrepareToolbarElement(CommandExtender.Extend(command)));
				// This must be set before the plain acts folder is considered below, since that
				// check reads it. The shown code only ever sets it to true.
				WorkWithMainMedicalAct = true;
			}

			ConditionGroup actFilter = new ConditionGroup();
			ConditionGroup actOrgFilter = new ConditionGroup();
			notArchived = new ConditionGroup(GroupOperator.Or);
			notArchived.Add(new CompareCondition(MedicalActFields.IsArchive, new DataConstant(false)));
			notArchived.Add(new CompareCondition(MedicalActFields.IsArchive, new DataConstant((DataConstant)null)));
			actFilter.Add(notArchived);
			if (!MainOfficeClientModule.IsLoaded())
			{
				HeadOrganization headOrg = FilterManager.GetCurrentHeadOrg();
				if (headOrg != null && headOrg.GetHead() != null)
				{
					actFilter.Add(new CompareCondition(new FieldPath(new QueryExpression[] { MedicalActFields.Organization, MedicalOrgFields.HeadOrg, HeadOrganization.HeadField }), new AltKeyFilterCondition((EntityBase)headOrg.GetHead(), null)));
				}
				else
				{
					actFilter.Add(new CompareCondition(new FieldPath(MedicalActFields.Organization), new AltKeyFilterCondition((EntityBase)FilterManager.GetCurrentOrganization(), null)));
				}
			}
			actOrgFilter.Add(new CompareCondition(new FieldPath(MedicalActFields.Organization), new AltKeyFilterCondition((EntityBase)FilterManager.GetCurrentOrganization(), null)));
			// The plain medical acts folder is hidden only when consolidated acts are in use and
			// DontShowMedicalActFolder is on. If either is missing, the folder is shown.
			if (!WorkWithMainMedicalAct || !DontShowMedicalActFolder)
			{
				command = new OpenFormCommand();
				command.Caption = "Медицинские акты";
				command.FormName = "IES.MEDICAL_ACT";
				command.Name = "IES.MEDICAL_ACT";
				command.ColorField = "COLOR_TYPE";
				command.UseColoring = true;
				command.ContextFilter = actOrgFilter;
				command.Filter = actFilter;
				expertiseCommands.Add(CommandExtender.Extend(command));
			}

			// The archive group is nested inside the expertise group. Its filters mirror the
			// active ones but require IsArchive = true, so null-flagged records never appear here.
			RaldaVia.Commands.Commands archiveCommands = expertiseCommands.AddGroup("Архив");
			ConditionGroup archiveExpertiseFilter = new ConditionGroup();
			ConditionGroup archiveExpertiseOrgFilter = new ConditionGroup();
			archiveExpertiseFilter.Add(new CompareCondition(MedicalExpertiseFields.IsArchive, new DataConstant(true)));
			if (!MainOfficeClientModule.IsLoaded())
			{
				IMedicalOrg medicalOrg = FilterManager.GetCurrentMedicalOrg();
				HeadOrganization headOrg = FilterManager.GetCurrentHeadOrg();
				if (headOrg != null && headOrg.GetHead() != null)
				{
					archiveExpertiseFilter.Add(new CompareCondition(new FieldPath(new QueryExpression[] { MedicalExpertiseFields.Organization, MedicalOrgFields.HeadOrg, HeadOrganization.HeadField }), new AltKeyFilterCondition((EntityBase)headOrg.GetHead(), null)));
				}
				else
				{
					archiveExpertiseFilter.Add(new CompareCondition(new FieldPath(MedicalExpertiseFields.MedicalOrg), new AltKeyFilterCondition((EntityBase)medicalOrg, null)));
				}
			}
			if (FilterManager.GetCurrentMedicalOrg() != null)
			{
				archiveExpertiseOrgFilter.Add(new CompareCondition(new FieldPath(MedicalExpertiseFields.MedicalOrg), new AltKeyFilterCondition((EntityBase)FilterManager.GetCurrentMedicalOrg(), null)));
			}

			EntityQuery archiveExpertiseTypes = new EntityQuery("IES.MEDICAL_EXPERTISE_FOLDER") { UseCache = true };
			archiveExpertiseTypes.AddOrder(new OrderByField(EntityField.Ordinal));
			((IConditionalQuery)archiveExpertiseTypes).Condition = new CompareCondition(ExpertiseType.ActiveField, new DataConstant(true));
			// Unlike the active loop above, this one has no re-expertise check. The archive lists
			// every active type, including those hidden from the main section.
			foreach (ExpertiseType expertiseType in archiveExpertiseTypes.Execute())
			{
				command = new OpenFormCommand();
				command.Caption = expertiseType.GetName().GetText();
				command.FormName = "IES.MEDICAL_EXPERTISE";
				// The "_archive" suffix keeps these command names apart from the active entries
				// built from the same type codes.
				command.Name = string.Concat(expertiseType.GetCode().GetText(), "_archive");
				ConditionGroup typeFilter = (ConditionGroup)((ICloneableCondition)archiveExpertiseFilter).Clone();
				typeFilter.Add(new CompareCondition(MedicalExpertiseFields.ExpertiseType, new AltKeyFilterCondition((EntityBase)expertiseType, null)));
				command.Filter = typeFilter;
				command.ContextFilter = archiveExpertiseOrgFilter;
				archiveCommands.Add(MedicalExpertiseToolbarModule.PrepareToolbarElement(CommandExtender.Extend(command)));
			}

			ConditionGroup archiveRequestFilter = new ConditionGroup();
			ConditionGroup archiveRequestOrgFilter = new ConditionGroup();
			archiveRequestFilter.Add(new CompareCondition(MedicalRequestFields.IsArchive, new DataConstant(true)));
			archiveRequestFilter.Add(new CompareCondition(new FieldPath(MedicalRequestFields.MedicalExpertise), new AltKeyFilterCondition("IES.MEDICAL_EXPERTISE", null, null), true));
			if (!MainOfficeClientModule.IsLoaded())
			{
				HeadOrganization headOrg = FilterManager.GetCurrentHeadOrg();
				if (headOrg != null && headOrg.GetHead() != null)
				{
					archiveRequestFilter.Add(new CompareCondition(new FieldPath(new QueryExpression[] { MedicalRequestFields.Organization, MedicalOrgFields.HeadOrg, HeadOrganization.HeadField }), new AltKeyFilterCondition((EntityBase)headOrg.GetHead(), null)));
				}
				else
				{
					archiveRequestFilter.Add(new CompareCondition(new FieldPath(MedicalRequestFields.Organization), new AltKeyFilterCondition((EntityBase)FilterManager.GetCurrentOrganization(), null)));
				}
			}
			archiveRequestOrgFilter.Add(new CompareCondition(new FieldPath(MedicalRequestFields.Organization), new AltKeyFilterCondition((EntityBase)FilterManager.GetCurrentOrganization(), null)));
			command = new OpenFormCommand();
			command.Caption = "Заявки";
			command.FormName = "IES.MEDICAL_REQUEST";
			// The suffixed name keeps this command distinct from the active requests command,
			// which uses the same form.
			command.Name = "IES.MEDICAL_REQUEST_archive";
			command.ColorField = "COLOR_TYPE";
			command.UseColoring = true;
			command.ContextFilter = archiveRequestOrgFilter;
			command.Filter = archiveRequestFilter;
			archiveCommands.Add(MedicalExpertiseToolbarModule.PrepareToolbarElement(CommandExtender.Extend(command)));

			// The archive shows either consolidated acts or plain acts, never both. The choice
			// follows the setting keyed by the current head organisation's head.
			MainActSetting archiveActSetting = MainActSettings.Items.GetValueOrDefault(((EntityBase)FilterManager.GetCurrentHeadOrg().GetHead()).GetKey());
			if (archiveActSetting != null && !((INullableValue)archiveActSetting.GetUseMainAct()).IsNull && archiveActSetting.GetUseMainAct().IsTrue())
			{
				command = new OpenFormCommand();
				command.Caption = "Медицинские акты";
				command.FormName = "IES.MAIN_MEDICAL_ACT";
				command.Name = "IES.MAIN_MEDICAL_ACT_archive";
				command.ColorField = "COLOR_TYPE";
				command.UseColoring = true;
				// Archived consolidated acts are filtered only on the archive flag, with no
				// organisation condition and no context filter.
				ConditionGroup archiveMainActFilter = new ConditionGroup();
				archiveMainActFilter.Add(new CompareCondition(MainMedicalActFields.IsArchive, new DataConstant(true)));
				command.Filter = archiveMainActFilter;
				archiveCommands.Add(MedicalExpertiseToolbarModule.PrepareToolbarElement(CommandExtender.Extend(command)));
			}
			else
			{
				ConditionGroup archiveActFilter = new ConditionGroup();
				ConditionGroup archiveActOrgFilter = new ConditionGroup();
				archiveActFilter.Add(new CompareCondition(MedicalActFields.IsArchive, new DataConstant(true)));
				if (!MainOfficeClientModule.IsLoaded())
				{
					HeadOrganization headOrg = FilterManager.GetCurrentHeadOrg();
					if (headOrg != null && headOrg.GetHead() != null)
					{
						archiveActFilter.Add(new CompareCondition(new FieldPath(new QueryExpression[] { MedicalActFields.Organization, MedicalOrgFields.HeadOrg, HeadOrganization.HeadField }), new AltKeyFilterCondition((EntityBase)headOrg.GetHead(), null)));
					}
					else
					{
						archiveActFilter.Add(new CompareCondition(new FieldPath(MedicalActFields.Organization), new AltKeyFilterCondition((EntityBase)FilterManager.GetCurrentOrganization(), null)));
					}
				}
				archiveActOrgFilter.Add(new CompareCondition(new FieldPath(MedicalActFields.Organization), new AltKeyFilterCondition((EntityBase)FilterManager.GetCurrentOrganization(), null)));
				command = new OpenFormCommand();
				command.Caption = "Медицинские акты";
				command.FormName = "IES.MEDICAL_ACT";
				command.Name = "IES.MEDICAL_ACT_archive";
				command.ColorField = "COLOR_TYPE";
				command.UseColoring = true;
				command.ContextFilter = archiveActOrgFilter;
				command.Filter = archiveActFilter;
				archiveCommands.Add(MedicalExpertiseToolbarModule.PrepareToolbarElement(CommandExtender.Extend(command)));
			}

			// Every form and command listed below is force-restricted with this module as the
			// owner. This covers forms opened through COMMAND_OPEN_FORM and the named actions on
			// each form. The list is registered whatever the feature flags say.
			CommandRestrictions restrictions = CommandRestrictions.Instance;
			restrictions.RestrictForce("COMMAND_OPEN_FORM", "IES.OMS_SCHET_ZAP", this);
			restrictions.RestrictForce("COMMAND_OPEN_FORM", "IES.OMS_SCHET_SLUCH", this);
			restrictions.RestrictForce("COMMAND_OPEN_FORM", "IES.SCHET_SLUCH_ACCOMPLISHED", this);
			restrictions.RestrictForce("COMMAND_OPEN_FORM", "IES.SCHET_USL", this);
			restrictions.RestrictForce("COMMAND_OPEN_FORM", "IES.MTR_SCHET_ZAP", this);
			restrictions.RestrictForce("COMMAND_OPEN_FORM", "IES.MTR_SCHET_SLUCH", this);
			restrictions.RestrictForce("COMMAND_OPEN_FORM", "IES.MEDICAL_ACT", this);
			restrictions.RestrictForce("COMMAND_OPEN_FORM", "IES.MAIN_MEDICAL_ACT", this);
			restrictions.RestrictForce("COMMAND_OPEN_FORM", "IES.MEDICAL_EXPERTISE", this);
			restrictions.RestrictForce("COMMAND_OPEN_FORM", "IES.MEDICAL_EXPERTISE_SCHET", this);
			restrictions.RestrictForce("COMMAND_OPEN_FORM", "IES.MEDICAL_REQUEST", this);
			restrictions.RestrictForce("COMMAND_OPEN_FORM", "IES.MEDICAL_REQUEST_ITEM", this);
			restrictions.RestrictForce("COMMAND_OPEN_FORM", "IES.MEDICAL_REQUEST_SUBITEM", this);
			restrictions.RestrictForce("COMMAND_OPEN_FORM", "IES.MEDICAL_DESCRIPTION", this);
			restrictions.RestrictForce("COMMAND_OPEN_FORM", "IES.MEDICAL_ERROR", this);
			restrictions.RestrictForce("COMMAND_OPEN_FORM", "IES.SCHET", this);
			restrictions.RestrictForce("COMMAND_OPEN_FORM", "IES.MEDICAL_ERROR_DESCRIPTION", this);
			restrictions.RestrictForce("COMMAND_OPEN_FORM", "IES.EXPERTISE_TYPE_PODVID", this);
			restrictions.RestrictForce("COMMAND_OPEN_FORM", "IES.MEDICAL_REQUEST_ITEM_FACT", this);
			restrictions.RestrictForce("COMMAND_OPEN_FORM", "IES.MEDICAL_EXPERTISE_SCHET_SLUCH_ACCOMPLISHED", this);
			restrictions.RestrictForce("SelectReestrs", "IES.SCHET", this);
			restrictions.RestrictForce("UnselectReestrs", "IES.SCHET", this);
			restrictions.RestrictForce("unloadSchetAct", "IES.OMS_SCHET", this);
			restrictions.RestrictForce("UndoArchive", "IES.MEDICAL_EXPERTISE", this);
			restrictions.RestrictForce("DoArchive", "IES.MEDICAL_EXPERTISE", this);
			restrictions.RestrictForce("UndoArchive", "IES.MEDICAL_REQUEST", this);
			restrictions.RestrictForce("DoArchive", "IES.MEDICAL_REQUEST", this);
			restrictions.RestrictForce("printRequest", "IES.MEDICAL_REQUEST", this);
			restrictions.RestrictForce("printRequestReestr", "IES.MEDICAL_REQUEST", this);
			restrictions.RestrictForce("printExpertReport", "IES.MEDICAL_REQUEST", this);
			restrictions.RestrictForce("printMedicalPersonReport", "IES.MEDICAL_REQUEST", this);
			restrictions.RestrictForce("openAct", "IES.MEDICAL_ACT", this);
			restrictions.RestrictForce("closeAct", "IES.MEDICAL_ACT", this);
			restrictions.RestrictForce("unloadAct", "IES.MEDICAL_ACT", this);
			restrictions.RestrictForce("SetDateOfPay", "IES.MEDICAL_ACT", this);
			restrictions.RestrictForce("printAct", "IES.MEDICAL_ACT", this);
			restrictions.RestrictForce("UndoArchive", "IES.MEDICAL_ACT", this);
			restrictions.RestrictForce("DoArchive", "IES.MEDICAL_ACT", this);
			restrictions.RestrictForce("SetIsSended", "IES.MEDICAL_ACT", this);
			restrictions.RestrictForce("UnSetIsSended", "IES.MEDICAL_ACT", this);
			restrictions.RestrictForce("GoToRequest", "IES.MEDICAL_ACT", this);
			restrictions.RestrictForce("unloadAct", "IES.MAIN_MEDICAL_ACT", this);
			restrictions.RestrictForce("openAct", "IES.MAIN_MEDICAL_ACT", this);
			restrictions.RestrictForce("closeAct", "IES.MAIN_MEDICAL_ACT", this);
			restrictions.RestrictForce("SetDateOfPay", "IES.MAIN_MEDICAL_ACT", this);
			restrictions.RestrictForce("UndoArchive", "IES.MAIN_MEDICAL_ACT", this);
			restrictions.RestrictForce("DoArchive", "IES.MAIN_MEDICAL_ACT", this);
			restrictions.RestrictForce("printMainAct", "IES.MAIN_MEDICAL_ACT", this);
			restrictions.RestrictForce("SetIsSended", "IES.MAIN_MEDICAL_ACT", this);
			restrictions.RestrictForce("UnSetIsSended", "IES.MAIN_MEDICAL_ACT", this);
			restrictions.RestrictForce("GoToRequest", "IES.MAIN_MEDICAL_ACT", this);
			restrictions.RestrictForce("SetIsProcessed", "IES.MEDICAL_REQUEST_SUBITEM", this);
			restrictions.RestrictForce("UnSetIsProcessed", "IES.MEDICAL_REQUEST_SUBITEM", this);
			restrictions.RestrictForce("WriteDescription", "IES.MEDICAL_REQUEST_SUBITEM", this);
			restrictions.RestrictForce("SelectSMOError", "IES.MEDICAL_REQUEST_SUBITEM", this);
			restrictions.RestrictForce("DeleteSMOError", "IES.MEDICAL_REQUEST_SUBITEM", this);
			restrictions.RestrictForce("COEF_DOC", "IES.MEDICAL_REQUEST_SUBITEM", this);
			restrictions.RestrictForce("COEF_EXPERT", "IES.MEDICAL_REQUEST_SUBITEM", this);
			restrictions.RestrictForce("SelectVidEKMP", "IES.MEDICAL_REQUEST_SUBITEM", this);
			restrictions.RestrictForce("SelectExpert", "IES.MEDICAL_REQUEST_SUBITEM", this);
			restrictions.RestrictForce("IS_EKMP", "IES.MEDICAL_REQUEST_SUBITEM", this);
			restrictions.RestrictForce("IS_MEE", "IES.MEDICAL_REQUEST_SUBITEM", this);
			restrictions.RestrictForce("IS_MEK", "IES.MEDICAL_REQUEST_SUBITEM", this);
			restrictions.RestrictForce("DeleteRequestItem", "IES.MEDICAL_REQUEST_SUBITEM", this);
			restrictions.RestrictForce("DeleteRequestItemAndMedicalExpertiseItem", "IES.MEDICAL_REQUEST_SUBITEM", this);
			restrictions.RestrictForce("EKMP", "IES.MEDICAL_REQUEST_SUBITEM", this);
			restrictions.RestrictForce("MEE", "IES.MEDICAL_REQUEST_SUBITEM", this);
			restrictions.RestrictForce("MEK", "IES.MEDICAL_REQUEST_SUBITEM", this);
			restrictions.RestrictForce("QualityAnswer", "IES.MEDICAL_REQUEST_SUBITEM", this);
			restrictions.RestrictForce("MDE_EKMP_FACT", "IES.MEDICAL_REQUEST_SUBITEM", this);
			restrictions.RestrictForce("SetIsProcessed", "IES.MEDICAL_REQUEST_ITEM", this);
			restrictions.RestrictForce("UnSetIsProcessed", "IES.MEDICAL_REQUEST_ITEM", this);
			restrictions.RestrictForce("WriteDescription", "IES.MEDICAL_REQUEST_ITEM", this);
			restrictions.RestrictForce("SelectSMOError", "IES.MEDICAL_REQUEST_ITEM", this);
			restrictions.RestrictForce("DeleteSMOError", "IES.MEDICAL_REQUEST_ITEM", this);
			restrictions.RestrictForce("COEF_DOC", "IES.MEDICAL_REQUEST_ITEM", this);
			restrictions.RestrictForce("COEF_EXPERT", "IES.MEDICAL_REQUEST_ITEM", this);
			restrictions.RestrictForce("SelectVidEKMP", "IES.MEDICAL_REQUEST_ITEM", this);
			restrictions.RestrictForce("SelectExpert", "IES.MEDICAL_REQUEST_ITEM", this);
			restrictions.RestrictForce("SetExpertСonclusion", "IES.MEDICAL_REQUEST_ITEM", this);
			restrictions.RestrictForce("IS_EKMP", "IES.MEDICAL_REQUEST_ITEM", this);
			restrictions.RestrictForce("IS_MEE", "IES.MEDICAL_REQUEST_ITEM", this);
			restrictions.RestrictForce("IS_MEK", "IES.MEDICAL_REQUEST_ITEM", this);
			restrictions.RestrictForce("DeleteRequestItem", "IES.MEDICAL_REQUEST_ITEM", this);
			restrictions.RestrictForce("DeleteRequestItemAndMedicalExpertiseItem", "IES.MEDICAL_REQUEST_ITEM", this);
			restrictions.RestrictForce("EKMP", "IES.MEDICAL_REQUEST_ITEM", this);
			restrictions.RestrictForce("MEE", "IES.MEDICAL_REQUEST_ITEM", this);
			restrictions.RestrictForce("MEK", "IES.MEDICAL_REQUEST_ITEM", this);
			restrictions.RestrictForce("QualityAnswer", "IES.MEDICAL_REQUEST_ITEM", this);
			restrictions.RestrictForce("MDE_EKMP_FACT", "IES.MEDICAL_REQUEST_ITEM", this);
			restrictions.RestrictForce("ReExpMatch", "IES.MEDICAL_REQUEST_ITEM", this);
			restrictions.RestrictForce("ReExpMismatch", "IES.MEDICAL_REQUEST_ITEM", this);
			restrictions.RestrictForce("ReExpMismatchWitoutErr", "IES.MEDICAL_REQUEST_ITEM", this);
			restrictions.RestrictForce("ReExpMismatchAnotherErr", "IES.MEDICAL_REQUEST_ITEM", this);
		}
	}
}
