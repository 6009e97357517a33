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

		/// <summary>The active expertise folders (the expertise types), in Code order.</summary>
		static GEst.Expression.QueryResult ExpertiseFolders()
		{
			var query = new GEst.Expression.Query(MEDICAL_EXPERTISE_FOLDER._Entity) { Condition = new GEst.Expression.Criterion(new GEst.Expression.Path(MEDICAL_EXPERTISE_FOLDER.siaIsActive), new GEst.Expression.ConstOperand(true)) };
			query.AddLexemToOrderBy(new GEst.Expression.Path(MEDICAL_EXPERTISE_FOLDER.siaCode));
			return query.Run();
		}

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
			CanDeleteClaim = features["CanDeleteClaim"] != null;
			CanArchiveClaim = features["CanArchiveClaim"] != null;

			RaldaVia.Commands.Commands expertiseCommands = commands.AddCommand("Медицинская экспертиза");

			// Each list opens the entity's list; the stand-in list keeps no filter, so the lists'
			// conditions (archive flag, organisation, expertise type) are not applied.
			// Types (expertise folders) are only active ones, in Code order. That order becomes
			// the order of the menu entries.
			foreach (MEDICAL_EXPERTISE_FOLDER expertiseType in ExpertiseFolders())
			{
				// Expertise types marked for re-expertise get a menu entry only when
				// CanReExpertise is on. A null re-expertise value counts the same as false, so
				// such a type is always listed.
				if (CanReExpertise || expertiseType.IsReexpertise.IsNull || !expertiseType.IsReexpertise.Value)
				{
					expertiseCommands.Add(new OpenListCommand(expertiseType.Caption.Value, "IES.MEDICAL_EXPERTISE"));
				}
			}

			expertiseCommands.Add(new OpenListCommand("Заявки", "IES.MEDICAL_REQUEST"));

			// The consolidated-act decision is the company setting UseMainAct, for the active
			// section and the archive below alike.
			if (CompanySettingsProcess.GetBoolParamValue("UseMainAct"))
			{
				expertiseCommands.Add(new OpenListCommand("Медицинские акты (сводные)", "IES.MAIN_MEDICAL_ACT"));
				// This must be set before the plain acts folder is considered below, since that
				// check reads it. The shown code only ever sets it to true.
				WorkWithMainMedicalAct = true;
			}

			// The plain medical acts folder is hidden only when consolidated acts are in use and
			// DontShowMedicalActFolder is on. If either is missing, the folder is shown.
			if (!WorkWithMainMedicalAct || !DontShowMedicalActFolder)
			{
				expertiseCommands.Add(new OpenListCommand("Медицинские акты", "IES.MEDICAL_ACT"));
			}

			// The archive group is nested inside the expertise group.
			RaldaVia.Commands.Commands archiveCommands = expertiseCommands.AddCommand("Архив");
			// Unlike the active loop above, this one has no re-expertise check. The archive lists
			// every active type, including those hidden from the main section.
			foreach (MEDICAL_EXPERTISE_FOLDER expertiseType in ExpertiseFolders())
			{
				archiveCommands.Add(new OpenListCommand(expertiseType.Caption.Value, "IES.MEDICAL_EXPERTISE"));
			}

			archiveCommands.Add(new OpenListCommand("Заявки", "IES.MEDICAL_REQUEST"));

			// The archive shows either consolidated acts or plain acts, never both.
			if (CompanySettingsProcess.GetBoolParamValue("UseMainAct"))
			{
				archiveCommands.Add(new OpenListCommand("Медицинские акты", "IES.MAIN_MEDICAL_ACT"));
			}
			else
			{
				archiveCommands.Add(new OpenListCommand("Медицинские акты", "IES.MEDICAL_ACT"));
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
