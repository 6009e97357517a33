/*
 * Reads feature switches into module flags, then builds the "Медицинская экспертиза" command tree.
 * It adds one list per active expertise folder, a requests list, an optional summary-acts list, an
 * acts list, and an "Архив" branch that repeats these for archived records. Each list gets two
 * filters. CurrentBarStaticFilter selects by archive state and, when the main office module is not
 * loaded, by the branch's company or the current worker/user. CurrentStaticFilter narrows to the
 * current worker or user. Company settings decide whether summary acts appear, and when they do
 * the archive branch ends early without a plain acts list.
 */
using BusinessLogic.Commands;
using IXRARIX.Entities;
using IES.Support;
using RaldaVia.Client;
using RaldaVia.Entities;

namespace IXRARIX.Client
{
	internal partial class MedicalExpertiseClientModule : ClientModuleBase, ICommandsExtender, ICommandsExtender2
	{
		/// Вызывается для добавления своих команд и расширения существующих команд
		public override void ExtendCommands(CommandCollection commands, System.Collections.Hashtable features)
		{
			// Each flag is true only when the features table holds a non-null value under its key;
			// a missing key gives false, and the value itself is never read. The flags are set
			// before any command is built because later steps read them, for example
			// CanReExpertise in the folder loop and DontShowMedicalActFolder when deciding on the
			// acts list.
			SetAllRadioButtonFeature = features["SetAllRadioButton"] != null;
			this.MultiEKMP = features["MultiEKMP"] != null;
			this.AndModefeature = features["AndMode"] != null;
			this.CanAddMEKfeature = features["CanAddMEK"] != null;
			this.CanEditExpTypefeature = features["CanEditExpTypefeature"] != null;
			this.ShowPodvidfeature = features["ShowPodvid"] != null;
			MedicalExpertiseClientModule.DontShowMedicalActFolder = features["DontShowMedicalActFolder"] != null;
			GetSluchFromAccomplished = features["GetSluchFromAccomplished"] != null;
			LightCloseMedicalAct = features["LightCloseMedicalAct"] != null;
			LightOpenMedicalAct = features["LightOpenMedicalAct"] != null;
			CantEditRequestNumber = features["CantEditRequestNumber"] != null;
			WithoutSchetActItemFilter = features["WithoutSchetActItemFilter"] != null;
			FactOnSL = features["FactOnSL"] != null;
			CanAddMedicalErrorWithZeroSump = features["CanAddMedicalErrorWithZeroSump"] != null;
			CheckForLO = features["CheckForLO"] != null;
			CheckExpertDisable = features["CheckExpertDisable"] != null;
			CanReExpertise = features["CanReExpertise"] != null;
			OnlyOneFactCheck = features["OnlyOneFactCheck"] != null;
			IsManyMEE = features["IsManyMEE"] != null;
			ExpertizeWithoutCheck = features["ExpertizeWithoutCheck"] != null;
			CanDeleteClaim = features["CanDeleteClaim"] != null;
			CanArchiveClaim = features["CanArchiveClaim"] != null;

			// The root node that every list below is attached to, directly or under "Архив". The
			// cast on the next line assumes Create returns a ServerBasedCommand; any other type
			// would throw InvalidCastException here.
			var server_command = commands.Create("Медицинская экспертиза");

			var child_all = (RaldaVia.Client.ServerBasedCommand)server_command;

			// fg is an AND group whose first member is an OR of IsArchive = false and IsArchive =
			// null. A record with IsArchive unset therefore counts as active, not archived. Folder
			// commands clone this group as their base.
			RaldaVia.Entities.FilterGroup fg = new RaldaVia.Entities.FilterGroup(RaldaVia.Entities.FilterOperation.And);
			RaldaVia.Entities.FilterGroup fg2 = new RaldaVia.Entities.FilterGroup(RaldaVia.Entities.FilterOperation.Or);
			fg2.Add(new Filter(MEDICAL_EXPERTISE.siaIsArchive, new GEst.Expression.Constant(null, false)));
			fg2.Add(new Filter(MEDICAL_EXPERTISE.siaIsArchive, new GEst.Expression.Constant(null, null)));
			fg.Add(fg2);

			RaldaVia.Entities.FilterGroup fg_ = new RaldaVia.Entities.FilterGroup(RaldaVia.Entities.FilterOperation.And);

			// Without the main office module, expertise is limited to the current branch's company
			// through the users → branch → company path. If the branch or its company is missing,
			// it falls back to records whose worker is the current worker.
			if (!MainOfficeClientModule.IsLoaded())
			{
				WORKER curWorker;
				BRANCH curBranch;
				curWorker = LocalConfiguration.CurrentWorker;
				curBranch = LocalConfiguration.CurrentBrunch;
				if (curBranch != null && curBranch.Company != null)
				{
					fg.Add(new ExpressionFilter(new GEst.Expression.Path(MEDICAL_EXPERTISE.sipUsers, USERS.sipBranch, BRANCH.sipCompany), new GEst.Expression.Constant(null, curBranch.Company)));
				}
				else
				{
					fg.Add(new ExpressionFilter(new GEst.Expression.Path(MEDICAL_EXPERTISE.sipWorker), new GEst.Expression.Constant(null, curWorker)));
				}
			}
			// fg_ gets a worker condition only when a current worker exists; otherwise it stays an
			// empty AND group. The same instance is assigned to every folder command in the loop
			// below.
			if (LocalConfiguration.CurrentWorker != null)
			{
				fg_.Add(new ExpressionFilter(new GEst.Expression.Path(MEDICAL_EXPERTISE.sipWorker), new GEst.Expression.Constant(null, LocalConfiguration.CurrentWorker)));
			}
			// Shared by both folder queries, the active one here and the archive one further down,
			// so both list the same set of active folders.
			RaldaVia.Entities.Filter filter_active = new RaldaVia.Entities.Filter(MEDICAL_EXPERTISE_FOLDER.siaIsActive, new GEst.Expression.Constant(null, true));
			ServerBasedCommand server_command2 = new ServerBasedCommand();
			RaldaVia.Entities.SingleEntityInfo mef = new RaldaVia.Entities.SingleEntityInfo("IES.MEDICAL_EXPERTISE_FOLDER");
			mef.AccessOnlyFolders = true;
			mef.IgnoreFilterVisitors.Add(typeof(FilterVisitors.FilterByRegistry));
			mef.Filter = filter_active;
			// Adds one child command per active folder. Folders marked as re-expertise are skipped
			// unless the CanReExpertise feature is on.
			foreach (MEDICAL_EXPERTISE_FOLDER mefe in mef.GetEntities())
			{
				if (!CanReExpertise && mefe.IsReexpertise == true)
					continue;
				server_command2 = new ServerBasedCommand();
				server_command2.Caption = mefe.Caption;
                server_command2.Command = "IES.MEDICAL_EXPERTISE";
                server_command2.EntityContext = (string)mefe.Context;
				// Each folder gets its own clone of fg with its folder condition added to the
				// clone. This keeps fg free of folder conditions, so folder A's list never also
				// demands folder B.
				RaldaVia.Entities.FilterGroup filter_fr2 = (RaldaVia.Entities.FilterGroup)fg.Clone();
				filter_fr2.Add(new ExpressionFilter(new GEst.Expression.Path(MEDICAL_EXPERTISE.sipMedicalExpertiseFolder), new GEst.Expression.Constant(null, mefe)));
				server_command2.ToSingleEntityAddedCall = true;
				server_command2.CurrentBarStaticFilter = filter_fr2;
				server_command2.CurrentStaticFilter = fg_;
				child_all.Children.Add(PrepareCommands.ServerBased(server_command2));
			}

			// Requests use the same shape as expertise: before2 is the bar filter (not archived,
			// plus the expertise path condition and company scope), and after is the user filter.
			// Here the fallback scope is the current user rather than the current worker.
			var after = new RaldaVia.Entities.FilterGroup(RaldaVia.Entities.FilterOperation.And);
			var before2 = new FilterGroup(RaldaVia.Entities.FilterOperation.And);
			RaldaVia.Entities.FilterGroup fg2_ = new RaldaVia.Entities.FilterGroup(RaldaVia.Entities.FilterOperation.Or);
			fg2_.Add(new Filter(MEDICAL_REQUEST.siaIsArchive, new GEst.Expression.Constant(null, false)));
			fg2_.Add(new Filter(MEDICAL_REQUEST.siaIsArchive, new GEst.Expression.Constant(null, null)));
			before2.Add(fg2_);
			before2.Add(new ExpressionFilter(new GEst.Expression.Path(MEDICAL_REQUEST.sipMedicalExpertise), new GEst.Expression.Constant("IES.MEDICAL_EXPERTISE"), true));
			if (!MainOfficeClientModule.IsLoaded())
			{
				BRANCH curBranch = LocalConfiguration.CurrentBrunch;
				if (curBranch != null && curBranch.Company != null)
				{
					before2.Add(new ExpressionFilter(new GEst.Expression.Path(MEDICAL_REQUEST.sipUsers, USERS.sipBranch, BRANCH.sipCompany), new GEst.Expression.Constant(null, curBranch.Company)));
				}
				else
				{
					before2.Add(new ExpressionFilter(new GEst.Expression.Path(MEDICAL_REQUEST.sipUsers), new GEst.Expression.Constant(null, LocalConfiguration.CurrentUser)));
				}
			}
			after.Add(new ExpressionFilter(new GEst.Expression.Path(MEDICAL_REQUEST.sipUsers), new GEst.Expression.Constant(null, LocalConfiguration.CurrentUser)));
			ServerBasedCommand medical_request_command = new ServerBasedCommand();
			medical_request_command.Caption = "Заявки";
			medical_request_command.Command = "IES.MEDICAL_REQUEST";
			medical_request_command.EntityContext = "IES.MEDICAL_REQUEST";
			medical_request_command.Hint = "COLOR_TYPE";
			medical_request_command.ToSingleEntityAddedCall = true;
			medical_request_command.CurrentStaticFilter = after;
			medical_request_command.CurrentBarStaticFilter = before2;
			child_all.Children.Add(PrepareCommands.ServerBased(medical_request_command));

			// Settings are looked up by the branch company's Id under "COMPANY_ID". With no branch
			// or company, cs is null and the summary-acts list is not added.
			COMPANY_SETTINGS cs = LocalConfiguration.CurrentBrunch != null && LocalConfiguration.CurrentBrunch.Company != null
				? IXRARIX.Entities.CompanySettingsHolder.CurrentHolder.GetCompanySettings(LocalConfiguration.CurrentBrunch.Company.Id, "COMPANY_ID")
				: null;
			// Only an explicit true adds the list; a null or false IsCreateMainMedicalActs skips
			// it.
			if (cs != null && cs.IsCreateMainMedicalActs != null)
			{
				if ((bool)cs.IsCreateMainMedicalActs == true)
				{
					ServerBasedCommand medical_main_act_command = new ServerBasedCommand();
					medical_main_act_command.Caption = "Медицинские акты (сводные)";
					medical_main_act_command.Command = "IES.MAIN_MEDICAL_ACT";
					medical_main_act_command.EntityContext = "IES.MAIN_MEDICAL_ACT";
					medical_main_act_command.Hint = "COLOR_TYPE";
					medical_main_act_command.ToSingleEntityAddedCall = true;
					// The summary-acts filter checks archive state only, with no company or user
					// scope and no CurrentStaticFilter.
					RaldaVia.Entities.FilterGroup filter4 = new RaldaVia.Entities.FilterGroup(RaldaVia.Entities.FilterOperation.Or);
					filter4.Add(new ExpressionFilter(new GEst.Expression.Path(MAIN_MEDICAL_ACT.siaIsArchive), new GEst.Expression.Constant(null, false)));
					filter4.Add(new ExpressionFilter(new GEst.Expression.Path(MAIN_MEDICAL_ACT.siaIsArchive), new GEst.Expression.Constant(null, null)));
					medical_main_act_command.CurrentBarStaticFilter = filter4;
					child_all.Children.Add(PrepareCommands.ServerBased(medical_main_act_command));
					// Read a few lines below to decide whether the plain acts list is shown.
					WorkWithMainMedicalAct = true;
				}
			}
			// Acts follow the same pattern: filt_ keeps non-archived (false or null) acts within
			// the company or user scope, and filt_current_ narrows to the current user.
			FilterGroup filt_ = new FilterGroup(RaldaVia.Entities.FilterOperation.And);
			FilterGroup filt_current_ = new FilterGroup(RaldaVia.Entities.FilterOperation.And);
			FilterGroup filt_archive_ = new FilterGroup(RaldaVia.Entities.FilterOperation.Or);
			Filter filter = new Filter(Entities.MEDICAL_ACT.siaIsArchive, new GEst.Expression.Constant(null, false));
			Filter filter2_ = new Filter(Entities.MEDICAL_ACT.siaIsArchive, new GEst.Expression.Constant(null, null));
			filt_archive_.Add(filter);
			filt_archive_.Add(filter2_);
			filt_.Add(filt_archive_);

			if (!MainOfficeClientModule.IsLoaded())
			{
				BRANCH curBranch = LocalConfiguration.CurrentBrunch;
				if (curBranch != null && curBranch.Company != null)
				{
					filt_.Add(new ExpressionFilter(new GEst.Expression.Path(MEDICAL_ACT.sipUsers, USERS.sipBranch, BRANCH.sipCompany), new GEst.Expression.Constant(null, curBranch.Company)));
				}
				else
				{
					filt_.Add(new ExpressionFilter(new GEst.Expression.Path(MEDICAL_ACT.sipUsers), new GEst.Expression.Constant(null, LocalConfiguration.CurrentUser)));
				}
			}
			filt_current_.Add(new ExpressionFilter(new GEst.Expression.Path(MEDICAL_ACT.sipUsers), new GEst.Expression.Constant(null, LocalConfiguration.CurrentUser)));
			// The plain acts list is hidden only when summary acts are in use and
			// DontShowMedicalActFolder is also set. For example, with summary acts on and the
			// feature present it is hidden. With summary acts off it is shown whatever the feature
			// says.
			if(!WorkWithMainMedicalAct || !DontShowMedicalActFolder)
			{ 
				ServerBasedCommand medical_act_command = new ServerBasedCommand();
				medical_act_command.Caption = "Медицинские акты";
				medical_act_command.Command = "IES.MEDICAL_ACT";
				medical_act_command.EntityContext = "IES.MEDICAL_ACT";
				medical_act_command.Hint = "COLOR_TYPE";
				medical_act_command.ToSingleEntityAddedCall = true;
				medical_act_command.CurrentStaticFilter = filt_current_;
				medical_act_command.CurrentBarStaticFilter = filt_;
				child_all.Children.Add(PrepareCommands.ServerBased(medical_act_command));
			}
			ServerBasedCommand child;
			RaldaVia.Entities.Filter filterArchive = new Filter(MEDICAL_EXPERTISE.siaIsArchive, new GEst.Expression.Constant(null, true));
			// The archive node is added by caption; its result is cast to ServerBasedCommand so
			// children can be attached under it.
			ServerBasedCommand archive = (ServerBasedCommand)child_all.Children.Add("Архив");

			// fg_1 mirrors fg's scope but has no active-state OR. Instead, filterArchive
			// (IsArchive = true) is added to it after the scope, so archived folder lists show
			// only archived expertise.
			RaldaVia.Entities.FilterGroup fg_1 = new RaldaVia.Entities.FilterGroup(RaldaVia.Entities.FilterOperation.And);
			RaldaVia.Entities.FilterGroup filter2_1 = new RaldaVia.Entities.FilterGroup(RaldaVia.Entities.FilterOperation.And);

			if (!MainOfficeClientModule.IsLoaded())
			{
				WORKER curWorker;
				BRANCH curBranch;
				curWorker = LocalConfiguration.CurrentWorker;
				curBranch = LocalConfiguration.CurrentBrunch;
				if (curBranch != null && curBranch.Company != null)
				{
					fg_1.Add(new ExpressionFilter(new GEst.Expression.Path(MEDICAL_EXPERTISE.sipUsers, USERS.sipBranch, BRANCH.sipCompany), new GEst.Expression.Constant(null, curBranch.Company)));
				}
				else
				{
					fg_1.Add(new ExpressionFilter(new GEst.Expression.Path(MEDICAL_EXPERTISE.sipWorker), new GEst.Expression.Constant(null, curWorker)));
				}
			}
			if (LocalConfiguration.CurrentWorker != null)
			{
				filter2_1.Add(new ExpressionFilter(new GEst.Expression.Path(MEDICAL_EXPERTISE.sipWorker), new GEst.Expression.Constant(null, LocalConfiguration.CurrentWorker)));
			}
			fg_1.Add(filterArchive);
			ServerBasedCommand server_command3 = new ServerBasedCommand();
			RaldaVia.Entities.SingleEntityInfo mef2 = new RaldaVia.Entities.SingleEntityInfo("IES.MEDICAL_EXPERTISE_FOLDER");
			mef2.AccessOnlyFolders = true;
			mef2.IgnoreFilterVisitors.Add(typeof(FilterVisitors.FilterByRegistry));
			mef2.Filter = filter_active;
			// Unlike the active loop, this loop has no re-expertise check, so every active folder
			// gets an archive entry.
			foreach (MEDICAL_EXPERTISE_FOLDER mefe2 in mef2.GetEntities())
			{
				server_command3 = new ServerBasedCommand();
				server_command3.Caption = mefe2.Caption;
                server_command3.Command = "IES.MEDICAL_EXPERTISE";
                // The "_archive" suffix keeps each archive list's context distinct from the active
                // list of the same folder.
                server_command3.EntityContext = (string)mefe2.Context + "_archive";
				// Cloned for the same reason as in the active loop: each folder condition goes
				// into its own copy, not into fg_1.
				RaldaVia.Entities.FilterGroup filter_fr3 = (RaldaVia.Entities.FilterGroup)fg_1.Clone();
				filter_fr3.Add(new ExpressionFilter(new GEst.Expression.Path(MEDICAL_EXPERTISE.sipMedicalExpertiseFolder), new GEst.Expression.Constant(null, mefe2)));
				server_command3.CurrentStaticFilter = filter2_1;
				server_command3.CurrentBarStaticFilter = filter_fr3;
				server_command3.ToSingleEntityAddedCall = true;
				archive.Children.Add(PrepareCommands.ServerBased(server_command3));
			}
			// Archived requests require IsArchive = true, so requests with IsArchive null appear
			// only in the active list, never here.
			RaldaVia.Entities.FilterGroup before_2 = new RaldaVia.Entities.FilterGroup(RaldaVia.Entities.FilterOperation.And);
			RaldaVia.Entities.FilterGroup after_2 = new RaldaVia.Entities.FilterGroup(RaldaVia.Entities.FilterOperation.And);
			before_2.Add(new Filter(MEDICAL_REQUEST.siaIsArchive, new GEst.Expression.Constant(null, true)));
			before_2.Add(new ExpressionFilter(new GEst.Expression.Path(MEDICAL_REQUEST.sipMedicalExpertise), new GEst.Expression.Constant("IES.MEDICAL_EXPERTISE"), true));
			if (!MainOfficeClientModule.IsLoaded())
			{
				BRANCH curBranch = LocalConfiguration.CurrentBrunch;
				if (curBranch != null && curBranch.Company != null)
				{
					before_2.Add(new ExpressionFilter(new GEst.Expression.Path(MEDICAL_REQUEST.sipUsers, USERS.sipBranch, BRANCH.sipCompany), new GEst.Expression.Constant(null, curBranch.Company)));
				}
				else
				{
					before_2.Add(new ExpressionFilter(new GEst.Expression.Path(MEDICAL_REQUEST.sipUsers), new GEst.Expression.Constant(null, LocalConfiguration.CurrentUser)));
				}
			}
			after_2.Add(new ExpressionFilter(new GEst.Expression.Path(MEDICAL_REQUEST.sipUsers), new GEst.Expression.Constant(null, LocalConfiguration.CurrentUser)));
			
			child = new ServerBasedCommand();
			child.Caption = "Заявки";
			child.Command = "IES.MEDICAL_REQUEST";
			child.EntityContext = "IES.MEDICAL_REQUEST_archive";
			child.Hint = "COLOR_TYPE";
			child.ToSingleEntityAddedCall = true;
			child.CurrentStaticFilter = after_2;
			child.CurrentBarStaticFilter = before_2;
			archive.Children.Add(PrepareCommands.ServerBased(child));

			// The settings are fetched again with the same condition as before. When summary acts
			// are on, the archived summary-acts list is added and the method returns. The archived
			// plain acts list is then not added, even when the active plain acts list was shown.
			COMPANY_SETTINGS cs1 = LocalConfiguration.CurrentBrunch != null && LocalConfiguration.CurrentBrunch.Company != null
				? IXRARIX.Entities.CompanySettingsHolder.CurrentHolder.GetCompanySettings(LocalConfiguration.CurrentBrunch.Company.Id, "COMPANY_ID")
				: null;
			if (cs1 != null && cs1.IsCreateMainMedicalActs != null)
			{
				if ((bool)cs1.IsCreateMainMedicalActs == true)
				{
					ServerBasedCommand medical_main_act_command = new ServerBasedCommand();
					medical_main_act_command.Caption = "Медицинские акты";
					medical_main_act_command.Command = "IES.MAIN_MEDICAL_ACT";
					medical_main_act_command.EntityContext = "IES.MAIN_MEDICAL_ACT_archive";
					medical_main_act_command.Hint = "COLOR_TYPE";
					medical_main_act_command.ToSingleEntityAddedCall = true;
					// Like the active summary-acts list, this filter checks only the archive state
					// and has no company or user scope.
					RaldaVia.Entities.FilterGroup filter4 = new RaldaVia.Entities.FilterGroup(RaldaVia.Entities.FilterOperation.And);
					filter4.Add(new ExpressionFilter(new GEst.Expression.Path(MAIN_MEDICAL_ACT.siaIsArchive), new GEst.Expression.Constant(null, true)));
					medical_main_act_command.CurrentBarStaticFilter = filter4;
					archive.Children.Add(PrepareCommands.ServerBased(medical_main_act_command));
					return;
				}
			}
			// This part is reached only when summary acts are off or the settings could not be
			// found. Archived plain acts use the same company or user scope as the active list,
			// with IsArchive = true.
			RaldaVia.Entities.FilterGroup before_1 = new RaldaVia.Entities.FilterGroup(RaldaVia.Entities.FilterOperation.And);
			RaldaVia.Entities.FilterGroup after_1 = new RaldaVia.Entities.FilterGroup(RaldaVia.Entities.FilterOperation.And);
			before_1.Add(new ExpressionFilter(new GEst.Expression.Path(MEDICAL_ACT.siaIsArchive), new GEst.Expression.Constant(null, true)));
			if (!MainOfficeClientModule.IsLoaded())
			{
				BRANCH curBranch = LocalConfiguration.CurrentBrunch;
				if (curBranch != null && curBranch.Company != null)
				{
					before_1.Add(new ExpressionFilter(new GEst.Expression.Path(MEDICAL_ACT.sipUsers, USERS.sipBranch, BRANCH.sipCompany), new GEst.Expression.Constant(null, curBranch.Company)));
				}
				else
				{
					before_1.Add(new ExpressionFilter(new GEst.Expression.Path(MEDICAL_ACT.sipUsers), new GEst.Expression.Constant(null, LocalConfiguration.CurrentUser)));
				}
			}
			after_1.Add(new ExpressionFilter(new GEst.Expression.Path(MEDICAL_ACT.sipUsers), new GEst.Expression.Constant(null, LocalConfiguration.CurrentUser)));
			child = new ServerBasedCommand();
			child.Caption = "Медицинские акты";
			child.Command = "IES.MEDICAL_ACT";
			child.EntityContext = "IES.MEDICAL_ACT_archive";
			child.Hint = "COLOR_TYPE";
			child.ToSingleEntityAddedCall = true;
			child.CurrentStaticFilter = after_1;
			child.CurrentBarStaticFilter = before_1;
			archive.Children.Add(PrepareCommands.ServerBased(child));
		}
	}
}
