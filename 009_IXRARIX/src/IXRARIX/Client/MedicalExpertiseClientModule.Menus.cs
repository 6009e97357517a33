/*
 * Builds the client's medical-expertise navigation tree and registers this module's command
 * restrictions. InitializeModule first turns the features table into the static flags and
 * IsManyMEE. It then adds list commands for expertises, requests and acts, plus an archive
 * subgroup holding the same kinds of lists. Each list command gets a Filter (archive state, and an
 * organisation scope when MainOfficeClientModule is not loaded) and a ContextFilter keyed to the
 * current branch. Expertise lists get one entry per active expertise folder. The company setting
 * UseMainAct decides which act lists appear and sets WorkWithMainMedicalAct, which is read later
 * in the same method.
 */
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
		// The features InitializeModule reads, and the mode its menus set; the module's processes
		// and object commands read them.
		internal static bool SetAllRadioButtonFeature, MultiEKMP, AndModefeature, CanAddMEKfeature, CanEditExpTypefeature, ShowPodvidfeature,
			DontShowMedicalActFolder, GetSluchFromAccomplished, LightCloseMedicalAct, LightOpenMedicalAct, CantEditRequestNumber,
			WithoutSchetActItemFilter, FactOnSL, CanModifyRequestWithOpenedAct, CanAddMedicalErrorWithZeroSump, CheckForLO,
			CheckExpertDisable, CanReExpertise, OnlyOneFactCheck, WorkWithMainMedicalAct, ExpertizeWithoutCheck;

		/// <summary>
		/// Unlike the flags above, this one is per instance. It is set from the IsManyMEE feature
		/// together with them.
		/// </summary>
		internal bool IsManyMEE;

		/// <summary>
		/// Every flag is on when its key is in features with a non-null value, and the value itself
		/// is ignored. For example, features["FactOnSL"] = false still sets FactOnSL to true
		/// because the boxed false is not null. A missing key gives null from the Hashtable
		/// indexer, so the flag is false. Flags are set before any menu is built.
		/// WorkWithMainMedicalAct must be set in the UseMainAct block before the plain-act check
		/// reads it.
		/// </summary>
		public override void InitializeModule(RaldaVia.Commands.Commands commands, Hashtable features)
		{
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
			// CanDeleteClaim and CanArchiveClaim are set here too, in the same way as the flags
			// listed above.
			CanDeleteClaim = features["CanDeleteClaim"] != null;
			CanArchiveClaim = features["CanArchiveClaim"] != null;
			IsManyMEE = features["IsManyMEE"] != null;

			// Every menu entry built below hangs off this group, either directly or through its
			// archive subgroup.
			RaldaVia.Commands.Commands expertiseCommands = commands.AddCommand("Медицинская экспертиза");

			// expertiseFilter is the base filter that each folder entry clones. expertiseOrgFilter
			// becomes the single ContextFilter shared by all active folder entries.
			ConditionGroup expertiseFilter = new ConditionGroup();
			// An Or group lets a record whose IsArchive is unset count as active, so the active
			// list shows IsArchive false or null. The archive lists below match only true, so a
			// null record never appears in both.
			ConditionGroup notArchived = new ConditionGroup(GroupOperator.Or);
			notArchived.Add(new CompareCondition(MEDICAL_EXPERTISE.siaIsArchive, new Constant(false)));
			notArchived.Add(new CompareCondition(MEDICAL_EXPERTISE.siaIsArchive, new Constant(null)));
			expertiseFilter.Add(notArchived);
			ConditionGroup expertiseOrgFilter = new ConditionGroup();
			OpenListCommand command;
			// Without the main-office module, lists are scoped to the current branch's company
			// when it has one. Example: on branch B1 of company C, expertises created by users of
			// any branch of C are shown. Otherwise the scope is the branch itself. With the
			// main-office module loaded, no organisation condition is added to Filter.
			if (!MainOfficeClientModule.IsLoaded())
			{
				BRANCH medicalOrg = LocalConfiguration.CurrentBrunch;
				BRANCH headOrg = LocalConfiguration.CurrentBrunch;
				if (headOrg != null && headOrg.Company != null)
				{
					// The path runs from the expertise's user to that user's branch and then to
					// its company. Branches of one company therefore share one list.
					expertiseFilter.Add(new CompareCondition(new FieldPath(MEDICAL_EXPERTISE.sipUsers, USERS.sipBranch, BRANCH.sipCompany), new RecordReference(headOrg.Company, null)));
				}
				else
				{
					// medicalOrg holds the same CurrentBrunch value as headOrg, so this
					// branch-level scope also covers a branch with no company.
					expertiseFilter.Add(new CompareCondition(new FieldPath(MEDICAL_EXPERTISE.sipUsers, USERS.sipBranch), new RecordReference(medicalOrg, null)));
				}
			}
			// For expertises the ContextFilter condition is added only when there is a current
			// branch. The request and act ContextFilters below add theirs without this check.
			if (LocalConfiguration.CurrentBrunch != null)
			{
				expertiseOrgFilter.Add(new CompareCondition(new FieldPath(MEDICAL_EXPERTISE.sipUsers, USERS.sipBranch), new RecordReference(LocalConfiguration.CurrentBrunch, null)));
			}

			// Types (expertise folders) come from the store, only active ones, in Code order. That order becomes
			// the order of the menu entries.
			GEst.Expression.Query expertiseTypes = new GEst.Expression.Query("IES.MEDICAL_EXPERTISE_FOLDER") { Cacheable = true };
			expertiseTypes.AddLexemToOrderBy(new FieldPath(MEDICAL_EXPERTISE_FOLDER.siaCode));
			expertiseTypes.Condition = new CompareCondition(MEDICAL_EXPERTISE_FOLDER.siaIsActive, new Constant(true));
			// Folders are read once here and once more for the archive. Menu order follows the
			// Code order of the query.
			foreach (MEDICAL_EXPERTISE_FOLDER expertiseType in expertiseTypes.Run())
			{
				// A folder is listed unless it is marked as re-expertise and CanReExpertise is
				// off. A null or false IsReexpertise always passes. Example: with CanReExpertise
				// off, a folder with IsReexpertise = true gets no active entry.
				if (CanReExpertise || expertiseType.IsReexpertise.IsNull || !expertiseType.IsReexpertise.Value)
				{
					command = new OpenListCommand(expertiseType.Caption.Value, "IES.MEDICAL_EXPERTISE");
					// Each entry needs its own copy of the base group. Adding the folder condition
					// to the shared group would pile every folder's condition into one And group,
					// and later entries would carry the conditions of earlier folders too.
					ConditionGroup typeFilter = (ConditionGroup)((ICloneableCondition)expertiseFilter).Clone();
					typeFilter.Add(new CompareCondition(MEDICAL_EXPERTISE.sipMedicalExpertiseFolder, new RecordReference(expertiseType, null)));
					command.Filter = typeFilter;
					// The same expertiseOrgFilter instance is assigned to every folder entry.
					command.ContextFilter = expertiseOrgFilter;
					expertiseCommands.Add(command);
				}
			}

			// Request lists mirror the expertise lists. They add the not-archived condition, a
			// condition on the request's MedicalExpertise reference, and the same
			// company-or-branch scope.
			ConditionGroup requestFilter = new ConditionGroup();
			ConditionGroup requestOrgFilter = new ConditionGroup();
			notArchived = new ConditionGroup(GroupOperator.Or);
			notArchived.Add(new CompareCondition(MEDICAL_REQUEST.siaIsArchive, new Constant(false)));
			notArchived.Add(new CompareCondition(MEDICAL_REQUEST.siaIsArchive, new Constant(null)));
			requestFilter.Add(notArchived);
			requestFilter.Add(new CompareCondition(new FieldPath(MEDICAL_REQUEST.sipMedicalExpertise), new RecordReference("IES.MEDICAL_EXPERTISE", null, null), true));
			if (!MainOfficeClientModule.IsLoaded())
			{
				BRANCH headOrg = LocalConfiguration.CurrentBrunch;
				if (headOrg != null && headOrg.Company != null)
				{
					requestFilter.Add(new CompareCondition(new FieldPath(MEDICAL_REQUEST.sipUsers, USERS.sipBranch, BRANCH.sipCompany), new RecordReference(headOrg.Company, null)));
				}
				else
				{
					requestFilter.Add(new CompareCondition(new FieldPath(MEDICAL_REQUEST.sipUsers, USERS.sipBranch), new RecordReference(LocalConfiguration.CurrentBrunch, null)));
				}
			}
			// This ContextFilter is built even when CurrentBrunch is null, so the RecordReference
			// is given that null.
			requestOrgFilter.Add(new CompareCondition(new FieldPath(MEDICAL_REQUEST.sipUsers, USERS.sipBranch), new RecordReference(LocalConfiguration.CurrentBrunch, null)));
			command = new OpenListCommand("Заявки", "IES.MEDICAL_REQUEST");
			command.ContextFilter = requestOrgFilter;
			command.Filter = requestFilter;
			expertiseCommands.Add(command);

			// The consolidated-act decision is the company setting UseMainAct, for the active
			// section and the archive below alike.
			if (CompanySettingsProcess.GetBoolParamValue("UseMainAct"))
			{
				// The consolidated act list filters only on archive state. It adds no organisation
				// scope and no ContextFilter.
				command = new OpenListCommand("Медицинские акты (сводные)", "IES.MAIN_MEDICAL_ACT");
				ConditionGroup mainActFilter = new ConditionGroup(GroupOperator.Or);
				mainActFilter.Add(new CompareCondition(MAIN_MEDICAL_ACT.siaIsArchive, new Constant(false)));
				mainActFilter.Add(new CompareCondition(MAIN_MEDICAL_ACT.siaIsArchive, new Constant(null)));
				command.Filter = mainActFilter;
				expertiseCommands.Add(command);
				// This flag is only ever set to true here, so it is true exactly when UseMainAct
				// was on during this or an earlier call.
				WorkWithMainMedicalAct = true;
			}

			ConditionGroup actFilter = new ConditionGroup();
			ConditionGroup actOrgFilter = new ConditionGroup();
			notArchived = new ConditionGroup(GroupOperator.Or);
			notArchived.Add(new CompareCondition(MEDICAL_ACT.siaIsArchive, new Constant(false)));
			notArchived.Add(new CompareCondition(MEDICAL_ACT.siaIsArchive, new Constant(null)));
			actFilter.Add(notArchived);
			if (!MainOfficeClientModule.IsLoaded())
			{
				BRANCH headOrg = LocalConfiguration.CurrentBrunch;
				if (headOrg != null && headOrg.Company != null)
				{
					actFilter.Add(new CompareCondition(new FieldPath(MEDICAL_ACT.sipUsers, USERS.sipBranch, BRANCH.sipCompany), new RecordReference(headOrg.Company, null)));
				}
				else
				{
					actFilter.Add(new CompareCondition(new FieldPath(MEDICAL_ACT.sipUsers, USERS.sipBranch), new RecordReference(LocalConfiguration.CurrentBrunch, null)));
				}
			}
			actOrgFilter.Add(new CompareCondition(new FieldPath(MEDICAL_ACT.sipUsers, USERS.sipBranch), new RecordReference(LocalConfiguration.CurrentBrunch, null)));
			// The plain act list is hidden only when consolidated acts are in use and
			// DontShowMedicalActFolder is on. In every other combination it is shown.
			if (!WorkWithMainMedicalAct || !DontShowMedicalActFolder)
			{
				command = new OpenListCommand("Медицинские акты", "IES.MEDICAL_ACT");
				command.ContextFilter = actOrgFilter;
				command.Filter = actFilter;
				expertiseCommands.Add(command);
			}

			// The archive subgroup sits inside the expertise group. Its filters require IsArchive
			// to be true.
			RaldaVia.Commands.Commands archiveCommands = expertiseCommands.AddCommand("Архив");
			ConditionGroup archiveExpertiseFilter = new ConditionGroup();
			ConditionGroup archiveExpertiseOrgFilter = new ConditionGroup();
			// This matches only true, so an expertise with a null IsArchive stays in the active
			// lists.
			archiveExpertiseFilter.Add(new CompareCondition(MEDICAL_EXPERTISE.siaIsArchive, new Constant(true)));
			if (!MainOfficeClientModule.IsLoaded())
			{
				BRANCH medicalOrg = LocalConfiguration.CurrentBrunch;
				BRANCH headOrg = LocalConfiguration.CurrentBrunch;
				if (headOrg != null && headOrg.Company != null)
				{
					archiveExpertiseFilter.Add(new CompareCondition(new FieldPath(MEDICAL_EXPERTISE.sipUsers, USERS.sipBranch, BRANCH.sipCompany), new RecordReference(headOrg.Company, null)));
				}
				else
				{
					archiveExpertiseFilter.Add(new CompareCondition(new FieldPath(MEDICAL_EXPERTISE.sipUsers, USERS.sipBranch), new RecordReference(medicalOrg, null)));
				}
			}
			if (LocalConfiguration.CurrentBrunch != null)
			{
				archiveExpertiseOrgFilter.Add(new CompareCondition(new FieldPath(MEDICAL_EXPERTISE.sipUsers, USERS.sipBranch), new RecordReference(LocalConfiguration.CurrentBrunch, null)));
			}

			GEst.Expression.Query archiveExpertiseTypes = new GEst.Expression.Query("IES.MEDICAL_EXPERTISE_FOLDER") { Cacheable = true };
			archiveExpertiseTypes.AddLexemToOrderBy(new FieldPath(MEDICAL_EXPERTISE_FOLDER.siaCode));
			archiveExpertiseTypes.Condition = new CompareCondition(MEDICAL_EXPERTISE_FOLDER.siaIsActive, new Constant(true));
			// There is no IsReexpertise check here, so every active folder gets an archive entry
			// whatever CanReExpertise is. Each entry again clones the base filter and shares one
			// ContextFilter.
			foreach (MEDICAL_EXPERTISE_FOLDER expertiseType in archiveExpertiseTypes.Run())
			{
				command = new OpenListCommand(expertiseType.Caption.Value, "IES.MEDICAL_EXPERTISE");
				ConditionGroup typeFilter = (ConditionGroup)((ICloneableCondition)archiveExpertiseFilter).Clone();
				typeFilter.Add(new CompareCondition(MEDICAL_EXPERTISE.sipMedicalExpertiseFolder, new RecordReference(expertiseType, null)));
				command.Filter = typeFilter;
				command.ContextFilter = archiveExpertiseOrgFilter;
				archiveCommands.Add(command);
			}

			ConditionGroup archiveRequestFilter = new ConditionGroup();
			ConditionGroup archiveRequestOrgFilter = new ConditionGroup();
			// This carries the same MedicalExpertise reference condition as the active request
			// list, but with IsArchive true instead of false or null.
			archiveRequestFilter.Add(new CompareCondition(MEDICAL_REQUEST.siaIsArchive, new Constant(true)));
			archiveRequestFilter.Add(new CompareCondition(new FieldPath(MEDICAL_REQUEST.sipMedicalExpertise), new RecordReference("IES.MEDICAL_EXPERTISE", null, null), true));
			if (!MainOfficeClientModule.IsLoaded())
			{
				BRANCH headOrg = LocalConfiguration.CurrentBrunch;
				if (headOrg != null && headOrg.Company != null)
				{
					archiveRequestFilter.Add(new CompareCondition(new FieldPath(MEDICAL_REQUEST.sipUsers, USERS.sipBranch, BRANCH.sipCompany), new RecordReference(headOrg.Company, null)));
				}
				else
				{
					archiveRequestFilter.Add(new CompareCondition(new FieldPath(MEDICAL_REQUEST.sipUsers, USERS.sipBranch), new RecordReference(LocalConfiguration.CurrentBrunch, null)));
				}
			}
			// As in the active request list, this ContextFilter is built even when CurrentBrunch
			// is null.
			archiveRequestOrgFilter.Add(new CompareCondition(new FieldPath(MEDICAL_REQUEST.sipUsers, USERS.sipBranch), new RecordReference(LocalConfiguration.CurrentBrunch, null)));
			command = new OpenListCommand("Заявки", "IES.MEDICAL_REQUEST");
			command.ContextFilter = archiveRequestOrgFilter;
			command.Filter = archiveRequestFilter;
			archiveCommands.Add(command);

			// The archive shows either consolidated acts or plain acts, never both.
			if (CompanySettingsProcess.GetBoolParamValue("UseMainAct"))
			{
				// Like the active consolidated list, this one has no organisation scope and no
				// ContextFilter.
				command = new OpenListCommand("Медицинские акты", "IES.MAIN_MEDICAL_ACT");
				ConditionGroup archiveMainActFilter = new ConditionGroup();
				archiveMainActFilter.Add(new CompareCondition(MAIN_MEDICAL_ACT.siaIsArchive, new Constant(true)));
				command.Filter = archiveMainActFilter;
				archiveCommands.Add(command);
			}
			else
			{
				// When consolidated acts are off, archived plain acts get the same
				// company-or-branch scope and branch ContextFilter as the active plain act list.
				ConditionGroup archiveActFilter = new ConditionGroup();
				ConditionGroup archiveActOrgFilter = new ConditionGroup();
				archiveActFilter.Add(new CompareCondition(MEDICAL_ACT.siaIsArchive, new Constant(true)));
				if (!MainOfficeClientModule.IsLoaded())
				{
					BRANCH headOrg = LocalConfiguration.CurrentBrunch;
					if (headOrg != null && headOrg.Company != null)
					{
						archiveActFilter.Add(new CompareCondition(new FieldPath(MEDICAL_ACT.sipUsers, USERS.sipBranch, BRANCH.sipCompany), new RecordReference(headOrg.Company, null)));
					}
					else
					{
						archiveActFilter.Add(new CompareCondition(new FieldPath(MEDICAL_ACT.sipUsers, USERS.sipBranch), new RecordReference(LocalConfiguration.CurrentBrunch, null)));
					}
				}
				archiveActOrgFilter.Add(new CompareCondition(new FieldPath(MEDICAL_ACT.sipUsers, USERS.sipBranch), new RecordReference(LocalConfiguration.CurrentBrunch, null)));
				command = new OpenListCommand("Медицинские акты", "IES.MEDICAL_ACT");
				command.ContextFilter = archiveActOrgFilter;
				command.Filter = archiveActFilter;
				archiveCommands.Add(command);
			}

			// Each call passes a command name, an entity type name and this module to the shared
			// CommandRestrictions instance. The pairs are registered in order, one per call.
			CommandRestrictions restrictions = CommandRestrictions.Instance;
			// COMMAND_OPEN_FORM is registered once for each entity type whose form this module
			// covers: the bill entities, acts, expertises, requests, their items and subitems,
			// errors, descriptions and facts.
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
			// These bill-level commands cover selecting and unselecting registers on SCHET and
			// unloading the act for OMS_SCHET.
			restrictions.RestrictForce("SelectReestrs", "IES.SCHET", this);
			restrictions.RestrictForce("UnselectReestrs", "IES.SCHET", this);
			restrictions.RestrictForce("unloadSchetAct", "IES.OMS_SCHET", this);
			// DoArchive and UndoArchive appear for expertises, requests, acts and consolidated
			// acts.
			restrictions.RestrictForce("UndoArchive", "IES.MEDICAL_EXPERTISE", this);
			restrictions.RestrictForce("DoArchive", "IES.MEDICAL_EXPERTISE", this);
			restrictions.RestrictForce("UndoArchive", "IES.MEDICAL_REQUEST", this);
			restrictions.RestrictForce("DoArchive", "IES.MEDICAL_REQUEST", this);
			// The four print commands are registered on requests only.
			restrictions.RestrictForce("printRequest", "IES.MEDICAL_REQUEST", this);
			restrictions.RestrictForce("printRequestReestr", "IES.MEDICAL_REQUEST", this);
			restrictions.RestrictForce("printExpertReport", "IES.MEDICAL_REQUEST", this);
			restrictions.RestrictForce("printMedicalPersonReport", "IES.MEDICAL_REQUEST", this);
			// Plain and consolidated acts register the same nine commands: open, close, unload,
			// pay date, archive, undo archive, sent flags and GoToRequest. Each also gets its own
			// print command, printAct for plain acts and printMainAct for consolidated ones.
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
			// Subitems get 19 commands: processing flags, descriptions, SMO errors, the two COEF
			// values, EKMP type and expert selection, the EKMP, MEE and MEK commands, deletion,
			// QualityAnswer and MDE_EKMP_FACT.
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
			// Request items get the same 19 commands as subitems, plus SetExpertСonclusion and the
			// four ReExp commands that follow.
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
			// The four ReExp commands are registered only on request items, never on subitems.
			restrictions.RestrictForce("ReExpMatch", "IES.MEDICAL_REQUEST_ITEM", this);
			restrictions.RestrictForce("ReExpMismatch", "IES.MEDICAL_REQUEST_ITEM", this);
			restrictions.RestrictForce("ReExpMismatchWitoutErr", "IES.MEDICAL_REQUEST_ITEM", this);
			restrictions.RestrictForce("ReExpMismatchAnotherErr", "IES.MEDICAL_REQUEST_ITEM", this);
		}
	}
}
