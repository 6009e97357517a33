/*
 * Reads feature switches, builds the navigation tree of the medical expertise command, and
 * registers this module as the handler for form-opening and action commands. Current folders go
 * directly under the "Медицинская экспертиза" command and archived ones under its "Архив"
 * subcommand. Each list gets a Filter that holds an archive condition plus, unless
 * MainOfficeClientModule is loaded, a scope on the branch's company or on the current worker or
 * user. A separate PseudoFilter narrows to the current worker or user. The flags set at the top
 * and WorkWithMainMedicalAct, set while building, decide which folders appear.
 */
using System.Collections;
using GEst.Expression;
using GEst.Type.Collections;
using IXRARIX.Entities;
using RaldaVia.Client;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Reporting;
using RaldaVia.Client.Commands;

namespace IXRARIX.Client
{
    internal partial class MedicalExpertiseClientModule : ClientModuleBase
    {
        public override void InitializeCommands(CommandCategoryCollection commands, Hashtable features)
        {
            // Each flag is on when the key is present with a non-null value; the stored value
            // itself is never read, and an absent key leaves the flag false. The flags are set
            // first because CanReExpertise and DontShowMedicalActFolder are read further down
            // while the tree is built.
            SetAllRadioButtonFeature = features["SetAllRadioButton"] != null;
            MultiEKMP = features["MultiEKMP"] != null;
            AndModefeature = features["AndMode"] != null;
            CanAddMEKfeature = features["CanAddMEK"] != null;
            // The lookup key is exactly "CanEditExpTypefeature", with the suffix included, unlike
            // the other keys.
            CanEditExpTypefeature = features["CanEditExpTypefeature"] != null;
            ShowPodvidfeature = features["ShowPodvid"] != null;
            DontShowMedicalActFolder = features["DontShowMedicalActFolder"] != null;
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

            // foldersCommand is the same object as medicalExpertiseCommand, so every current
            // folder below is added directly under the medical expertise command.
            var medicalExpertiseCommand = commands.GetCommand("Медицинская экспертиза");
            var foldersCommand = medicalExpertiseCommand;

            // where is the base Filter for current expertise folders. "Not archived" is an OR of
            // false and null, so a record whose archive flag was never set counts as current.
            var where = new Test();
            var notArchived = new Test(TestType.Or);
            notArchived.Add(MEDICAL_EXPERTISE.siaIsArchive.EQ(false));
            notArchived.Add(MEDICAL_EXPERTISE.siaIsArchive.EQ(null));
            where.Add(notArchived);

            var where3 = new Test();
            // When the main office module is loaded, no scope condition is added and every
            // non-archived expertise matches. Otherwise the list is limited to the branch's
            // company, or, with no branch or company, to the current worker.
            if (!MainOfficeClientModule.IsLoaded())
            {
                WORKER worker = LocalConfiguration.CurrentWorker;
                BRANCH branch = LocalConfiguration.CurrentBrunch;
                if (branch != null && branch.Company != null)
                {

                    where.Add(new GEst.Expression.Path(MEDICAL_EXPERTISE.sipUsers, USERS.sipBranch, BRANCH.sipCompany).EQ(branch.Company));
                }
                else
                {
                    where.Add(new GEst.Expression.Path(MEDICAL_EXPERTISE.sipWorker).EQ(worker));
                }
            }
            // where3 stays an empty Test when there is no current worker. The same instance is
            // given to every folder command as its PseudoFilter, so the folders share it.
            if (LocalConfiguration.CurrentWorker != null)
                where3.Add(new GEst.Expression.Path(MEDICAL_EXPERTISE.sipWorker).EQ(LocalConfiguration.CurrentWorker));

            // Loads every folder entity (LoadAll with a select-all filter) and limits it through
            // the pseudo filter to folders marked active. Each folder yields one list command.
            var medicalExpertiseFolders = new EntityListCommand("IXRARIX.MEDICAL_EXPERTISE_FOLDER") { LoadAll = true };
            medicalExpertiseFolders.SetFilter(new ExpressionFilter(Field.SelectAll));
            medicalExpertiseFolders.PseudoFilter = MEDICAL_EXPERTISE_FOLDER.siaIsActive.EQ(true);
            foreach (MEDICAL_EXPERTISE_FOLDER medicalExpertiseFolder in medicalExpertiseFolders.GetEntities())
            {
                // Folders marked as re-expertise are skipped unless the CanReExpertise feature is
                // present. For example, with the feature absent, a folder whose IsReexpertise is
                // true gets no entry in the current tree.
                if (!CanReExpertise && medicalExpertiseFolder.IsReexpertise.Value)
                    continue;
                // where is cloned for each folder. Adding the folder condition to where itself
                // would pile up one folder condition per iteration, and since the conditions are
                // joined as an AND, later folders would match no expertise.
                var folderFilter = (Test)where.Clone();
                folderFilter.Add(MEDICAL_EXPERTISE.sipMedicalExpertiseFolder.EQ(medicalExpertiseFolder));
                var montageCommand = new UniversalClientCommand
                {
                    Caption = medicalExpertiseFolder.Caption.Value,
                    TypeKey = "IXRARIX.MEDICAL_EXPERTISE",
                    Context = medicalExpertiseFolder.Context.Value,
                    Filter = folderFilter,
                    PseudoFilter = where3
                };
                // The folder's Context value is used unchanged here. The archive copy of the same
                // folder appends "_archive", so the two lists keep separate contexts.
                foldersCommand.AddItem(montageCommand);
            }



            #region Заявки
            // The request list filter repeats the same pattern: not archived (false or null), a
            // condition on the request's expertise link, and the company or user scope.
            var medicalRequestFolders = new Test();
            var medicalRequestNotArchived = new Test(TestType.Or);
            medicalRequestNotArchived.Add(MEDICAL_REQUEST.siaIsArchive.EQ(false));
            medicalRequestNotArchived.Add(MEDICAL_REQUEST.siaIsArchive.EQ(null));
            medicalRequestFolders.Add(medicalRequestNotArchived);
            // The expertise link is compared with an EntityValue of the expertise type whose two
            // other arguments are null, and the extra true argument is passed to EQ. The archive
            // request list repeats this same condition.
            medicalRequestFolders.Add(new GEst.Expression.Path(MEDICAL_REQUEST.sipMedicalExpertise).EQ(new EntityValue("IXRARIX.MEDICAL_EXPERTISE", null, null), true));
            if (!MainOfficeClientModule.IsLoaded())
            {
                BRANCH br = LocalConfiguration.CurrentBrunch;
                if (br != null && br.Company != null)
                {
                    medicalRequestFolders.Add(new GEst.Expression.Path(MEDICAL_REQUEST.sipUsers, USERS.sipBranch, BRANCH.sipCompany).EQ(br.Company));
                }
                else
                {
                    // With no branch company, requests are scoped to the current user, whereas
                    // expertise folders fall back to the current worker.
                    medicalRequestFolders.Add(new GEst.Expression.Path(MEDICAL_REQUEST.sipUsers).EQ(LocalConfiguration.CurrentUser));
                }
            }
            var requestPseudoFilter = new Test();
            requestPseudoFilter.Add(new GEst.Expression.Path(MEDICAL_REQUEST.sipUsers).EQ(LocalConfiguration.CurrentUser));
            var requestsCommand = new UniversalClientCommand
            {
                Caption = "Заявки",
                TypeKey = "IXRARIX.MEDICAL_REQUEST",
                Context = "IXRARIX.MEDICAL_REQUEST",
                SortKey = "COLOR_TYPE",
                ReverseSortOrder = true,
                PseudoFilter = requestPseudoFilter,
                Filter = medicalRequestFolders
            };
            // The request list is applied through Assign to the item found by its caption "Заявки"
            // under the folders command, not through AddItem as the other current lists are.
            foldersCommand.FindItem(requestsCommand.Caption).Assign(CommandItem.Create(requestsCommand));
            #endregion

            #region Медицинские акты
            // Settings come from the first value of the holder. A null entry, or a null or false
            // IsCreateMainMedicalActs, leaves summary acts out of the current tree.
            var sum = CompanySettingsHolder.CurrentHolder.GetValues()[0];
            if (
                 sum != null &&
                 !sum.IsCreateMainMedicalActs.IsNull() &&
                 sum.IsCreateMainMedicalActs.Value
                 )
            {
                var medicalActCommand = new UniversalClientCommand
                {
                    Caption = "Медицинские акты (сводные)",
                    TypeKey = "IXRARIX.MAIN_MEDICAL_ACT",
                    Context = "IXRARIX.MAIN_MEDICAL_ACT",
                    SortKey = "COLOR_TYPE",
                    ReverseSortOrder = true,
                };
                // The summary acts list is filtered only on not archived (false or null). It has
                // no company or user scope and no PseudoFilter.
                var medicalActCmdFilter = new Test(TestType.Or);
                medicalActCmdFilter.Add(MAIN_MEDICAL_ACT.siaIsArchive.EQ(false));
                medicalActCmdFilter.Add(MAIN_MEDICAL_ACT.siaIsArchive.EQ(null));
                medicalActCommand.Filter = medicalActCmdFilter;

                foldersCommand.AddItem(medicalActCommand);

                // The flag is only ever set to true here, and it has to be set before the plain
                // acts check below reads it.
                WorkWithMainMedicalAct = true;
            }
            #endregion

            #region Медицинские акты
            // medicalActFolders is the Filter for plain acts, built from the not-archived
            // condition and the usual scope. medicalActFolders2 is its PseudoFilter, limited to
            // the current user.
            var medicalActFolders = new Test();
            var medicalActFolders2 = new Test();
            var medicalActNotArchived = new Test(TestType.Or);
            medicalActNotArchived.Add(MEDICAL_ACT.siaIsArchive.EQ(false));
            medicalActNotArchived.Add(MEDICAL_ACT.siaIsArchive.EQ(null));
            medicalActFolders.Add(medicalActNotArchived);
            if (!MainOfficeClientModule.IsLoaded())
            {
                BRANCH br = LocalConfiguration.CurrentBrunch;
                if (br != null && br.Company != null)
                {
                    medicalActFolders.Add(new GEst.Expression.Path(MEDICAL_ACT.sipUsers, USERS.sipBranch, BRANCH.sipCompany).EQ(br.Company));
                }
                else
                {
                    medicalActFolders.Add(new GEst.Expression.Path(MEDICAL_ACT.sipUsers).EQ(LocalConfiguration.CurrentUser));
                }
            }
            medicalActFolders2.Add(new GEst.Expression.Path(MEDICAL_ACT.sipUsers).EQ(LocalConfiguration.CurrentUser));
            // Plain acts are hidden only when summary acts are enabled and
            // DontShowMedicalActFolder is also present. For example, with summary acts on and the
            // feature absent, both act folders appear.
            if (!WorkWithMainMedicalAct || !DontShowMedicalActFolder)
            {
                var medicalActCommand = new UniversalClientCommand
                {
                    Caption = "Медицинские акты",
                    TypeKey = "IXRARIX.MEDICAL_ACT",
                    Context = "IXRARIX.MEDICAL_ACT",
                    SortKey = "COLOR_TYPE",
                    ReverseSortOrder = true,
                    PseudoFilter = medicalActFolders2,
                    Filter = medicalActFolders
                };
                // This list is added through Add with a CommandItem created from the command,
                // rather than through AddItem.
                foldersCommand.Add(CommandItem.Create(medicalActCommand));
            }
            #endregion

            // The archive subtree hangs off the "Архив" subcommand of the medical expertise
            // command, and every archived list below is added to it.
            var archive = medicalExpertiseCommand.GetCommand("Архив");

            #region Папки
            {
                // where4b mirrors where but requires the archive flag to equal true. A null flag
                // therefore never counts as archived, which matches the current tree treating null
                // as not archived.
                var where4b = new Test();
                var where2b = new Test();
                where4b.Add(MEDICAL_EXPERTISE.siaIsArchive.EQ(true));
                if (!MainOfficeClientModule.IsLoaded())
                {
                    var wk = LocalConfiguration.CurrentWorker;
                    var br = LocalConfiguration.CurrentBrunch;
                    if (br != null && br.Company != null)
                    {
                        where4b.Add(new GEst.Expression.Path(MEDICAL_EXPERTISE.sipUsers, USERS.sipBranch, BRANCH.sipCompany).EQ(br.Company));
                    }
                    else
                    {
                        where4b.Add(new GEst.Expression.Path(MEDICAL_EXPERTISE.sipWorker).EQ(wk));
                    }
                }
                // where2b plays the role that where3 has above: it is shared as the PseudoFilter
                // of every archived folder and stays empty when there is no current worker.
                if (LocalConfiguration.CurrentWorker != null)
                    where2b.Add(new GEst.Expression.Path(MEDICAL_EXPERTISE.sipWorker).EQ(LocalConfiguration.CurrentWorker));
                // The folders are reloaded with the same active-only query. This loop has no
                // CanReExpertise check, so re-expertise folders always get an archive entry.
                var medicalExpertiseFolders_2 = new EntityListCommand("IXRARIX.MEDICAL_EXPERTISE_FOLDER") { LoadAll = true };
                medicalExpertiseFolders_2.SetFilter(new ExpressionFilter(Field.SelectAll));
                medicalExpertiseFolders_2.PseudoFilter = MEDICAL_EXPERTISE_FOLDER.siaIsActive.EQ(true);
                foreach (MEDICAL_EXPERTISE_FOLDER medicalExpertiseFolder in medicalExpertiseFolders_2.GetEntities())
                {
                    // The clone keeps each archived folder's condition separate, for the same
                    // reason as in the current loop.
                    var folderFilter = (Test)where4b.Clone();
                    folderFilter.Add(MEDICAL_EXPERTISE.sipMedicalExpertiseFolder.EQ(medicalExpertiseFolder));
                    var montageCommand = new UniversalClientCommand
                    {
                        Caption = medicalExpertiseFolder.Caption.Value,
                        TypeKey = "IXRARIX.MEDICAL_EXPERTISE",
                        Context = medicalExpertiseFolder.Context.Value + "_archive",
                        Filter = folderFilter,
                        PseudoFilter = where2b
                    };
                    archive.AddItem(montageCommand);
                }

            }

            #endregion

            #region Заявки
            {
                // Archived requests use archive flag true, the same expertise-link condition and
                // scope as current requests, and a PseudoFilter on the current user.
                var medicalRequestFolders_2 = new Test();
                var requestPseudoFilter_2 = new Test();
                medicalRequestFolders_2.Add(MEDICAL_REQUEST.siaIsArchive.EQ(true));
                medicalRequestFolders_2.Add(new GEst.Expression.Path(MEDICAL_REQUEST.sipMedicalExpertise).EQ(new EntityValue("IXRARIX.MEDICAL_EXPERTISE", null, null), true));
                if (!MainOfficeClientModule.IsLoaded())
                {
                    BRANCH br = LocalConfiguration.CurrentBrunch;
                    if (br != null && br.Company != null)
                    {
                        medicalRequestFolders_2.Add(new GEst.Expression.Path(MEDICAL_REQUEST.sipUsers, USERS.sipBranch, BRANCH.sipCompany).EQ(br.Company));
                    }
                    else
                    {
                        medicalRequestFolders_2.Add(new GEst.Expression.Path(MEDICAL_REQUEST.sipUsers).EQ(LocalConfiguration.CurrentUser));
                    }
                }
                requestPseudoFilter_2.Add(new GEst.Expression.Path(MEDICAL_REQUEST.sipUsers).EQ(LocalConfiguration.CurrentUser));
                var requestsCommand_2 = new UniversalClientCommand
                {
                    Caption = "Заявки",
                    TypeKey = "IXRARIX.MEDICAL_REQUEST",
                    Context = "IXRARIX.MEDICAL_REQUEST_archive",
                    SortKey = "COLOR_TYPE",
                    ReverseSortOrder = true,
                    PseudoFilter = requestPseudoFilter_2,
                    Filter = medicalRequestFolders_2
                };
                // Unlike the current request list, the archived one is added as a new item rather
                // than assigned to an item that already exists.
                archive.AddItem(requestsCommand_2);
            }
            #endregion

            #region Медицинские акты
            {
                // Here the settings are looked up by the current branch's company key, while the
                // current-acts section reads the first entry of GetValues(). When the two differ,
                // the current tree and the archive tree can disagree on summary acts. With no
                // branch or company, no settings entry is used and plain acts are shown.
                var companySettings = LocalConfiguration.CurrentBrunch != null && LocalConfiguration.CurrentBrunch.Company != null
                    ? CompanySettingsHolder.CurrentHolder.GetValue(LocalConfiguration.CurrentBrunch.Company.GetKey())
                    : null;
                // The archive shows either summary acts or plain acts, never both, whereas the
                // current tree can show both.
                if (
                    companySettings != null &&
                    !companySettings.IsCreateMainMedicalActs.IsNull() &&
                    companySettings.IsCreateMainMedicalActs.Value)
                {
                    // Archived summary acts are filtered only on archive flag true, with no
                    // company or user scope and no PseudoFilter.
                    var mainActArchiveFilter = new Test();
                    mainActArchiveFilter.Add(MAIN_MEDICAL_ACT.siaIsArchive.EQ(true));
                    var medicalActCommand_2 = new UniversalClientCommand
                    {
                        Caption = "Медицинские акты",
                        TypeKey = "IXRARIX.MAIN_MEDICAL_ACT",
                        Context = "IXRARIX.MAIN_MEDICAL_ACT_archive",
                        SortKey = "COLOR_TYPE",
                        ReverseSortOrder = true,
                        Filter = mainActArchiveFilter
                    };
                    archive.AddItem(medicalActCommand_2);

                }
                else
                {
                    // Archived plain acts use archive flag true with the same company or user
                    // scope, and a PseudoFilter on the current user.
                    var where4LO = new Test();
                    var where2LO = new Test();
                    where4LO.Add(MEDICAL_ACT.siaIsArchive.EQ(true));
                    if (!MainOfficeClientModule.IsLoaded())
                    {
                        BRANCH br = LocalConfiguration.CurrentBrunch;
                        if (br != null && br.Company != null)
                        {
                            where4LO.Add(new GEst.Expression.Path(MEDICAL_ACT.sipUsers, USERS.sipBranch, BRANCH.sipCompany).EQ(br.Company));
                        }
                        else
                        {
                            where4LO.Add(new GEst.Expression.Path(MEDICAL_ACT.sipUsers).EQ(LocalConfiguration.CurrentUser));
                        }
                    }
                    where2LO.Add(new GEst.Expression.Path(MEDICAL_ACT.sipUsers).EQ(LocalConfiguration.CurrentUser));
                    var medicalActCommand_2 = new UniversalClientCommand
                    {
                        Caption = "Медицинские акты",
                        TypeKey = "IXRARIX.MEDICAL_ACT",
                        Context = "IXRARIX.MEDICAL_ACT_archive",
                        SortKey = "COLOR_TYPE",
                        ReverseSortOrder = true,
                        PseudoFilter = where2LO,
                        Filter = where4LO
                    };
                    archive.AddItem(medicalActCommand_2);
                }
            }
            #endregion

            #region Общие формы
            // Every registration names a command, an entity type key and this module as handler.
            // Here the module takes COMMAND_OPEN_FORM for each listed type, so forms of those
            // types are opened through this module.
            CommandDispatcher.GetInstance().Register("COMMAND_OPEN_FORM", "IXRARIX.OMS_SCHET_ZAP", this);
            CommandDispatcher.GetInstance().Register("COMMAND_OPEN_FORM", "IXRARIX.OMS_SCHET_SLUCH", this);
            CommandDispatcher.GetInstance().Register("COMMAND_OPEN_FORM", "IXRARIX.SCHET_SLUCH_ACCOMPLISHED", this);
            CommandDispatcher.GetInstance().Register("COMMAND_OPEN_FORM", "IXRARIX.SCHET_USL", this);
            CommandDispatcher.GetInstance().Register("COMMAND_OPEN_FORM", "IXRARIX.MTR_SCHET_ZAP", this);
            CommandDispatcher.GetInstance().Register("COMMAND_OPEN_FORM", "IXRARIX.MTR_SCHET_SLUCH", this);
            CommandDispatcher.GetInstance().Register("COMMAND_OPEN_FORM", "IXRARIX.MEDICAL_ACT", this);
            CommandDispatcher.GetInstance().Register("COMMAND_OPEN_FORM", "IXRARIX.MAIN_MEDICAL_ACT", this);
            CommandDispatcher.GetInstance().Register("COMMAND_OPEN_FORM", "IXRARIX.MEDICAL_EXPERTISE", this);
            CommandDispatcher.GetInstance().Register("COMMAND_OPEN_FORM", "IXRARIX.MEDICAL_EXPERTISE_SCHET", this);
            CommandDispatcher.GetInstance().Register("COMMAND_OPEN_FORM", "IXRARIX.MEDICAL_REQUEST", this);
            CommandDispatcher.GetInstance().Register("COMMAND_OPEN_FORM", "IXRARIX.MEDICAL_REQUEST_ITEM", this);
            CommandDispatcher.GetInstance().Register("COMMAND_OPEN_FORM", "IXRARIX.MEDICAL_REQUEST_SUBITEM", this);
            CommandDispatcher.GetInstance().Register("COMMAND_OPEN_FORM", "IXRARIX.MEDICAL_DESCRIPTION", this);
            CommandDispatcher.GetInstance().Register("COMMAND_OPEN_FORM", "IXRARIX.MEDICAL_ERROR", this);
            CommandDispatcher.GetInstance().Register("COMMAND_OPEN_FORM", "IXRARIX.SCHET", this);
            CommandDispatcher.GetInstance().Register("COMMAND_OPEN_FORM", "IXRARIX.MEDICAL_ERROR_DESCRIPTION", this);
            CommandDispatcher.GetInstance().Register("COMMAND_OPEN_FORM", "IXRARIX.EXPERTISE_TYPE_PODVID", this);
            CommandDispatcher.GetInstance().Register("COMMAND_OPEN_FORM", "IXRARIX.MEDICAL_REQUEST_ITEM_FACT", this);
            // Selecting and unselecting registers are bound to the SCHET type only.
            CommandDispatcher.GetInstance().Register("SelectReestrs", "IXRARIX.SCHET", this);
            CommandDispatcher.GetInstance().Register("UnselectReestrs", "IXRARIX.SCHET", this);
            #endregion
            #region Общие действия
            // Archiving and unarchiving are registered separately for expertise, requests, plain
            // acts and summary acts, so each type needs its own pair of registrations.
            CommandDispatcher.GetInstance().Register("unloadSchetAct", "IXRARIX.OMS_SCHET", this);
            CommandDispatcher.GetInstance().Register("UndoArchive", "IXRARIX.MEDICAL_EXPERTISE", this);
            CommandDispatcher.GetInstance().Register("DoArchive", "IXRARIX.MEDICAL_EXPERTISE", this);
            CommandDispatcher.GetInstance().Register("UndoArchive", "IXRARIX.MEDICAL_REQUEST", this);
            CommandDispatcher.GetInstance().Register("DoArchive", "IXRARIX.MEDICAL_REQUEST", this);
            CommandDispatcher.GetInstance().Register("printRequest", "IXRARIX.MEDICAL_REQUEST", this);
            CommandDispatcher.GetInstance().Register("printRequestReestr", "IXRARIX.MEDICAL_REQUEST", this);
            CommandDispatcher.GetInstance().Register("printExpertReport", "IXRARIX.MEDICAL_REQUEST", this);
            CommandDispatcher.GetInstance().Register("printMedicalPersonReport", "IXRARIX.MEDICAL_REQUEST", this);


            // Plain acts and summary acts get the same set of actions, except that plain acts
            // print with printAct and summary acts with printMainAct.
            CommandDispatcher.GetInstance().Register("openAct", "IXRARIX.MEDICAL_ACT", this);
            CommandDispatcher.GetInstance().Register("closeAct", "IXRARIX.MEDICAL_ACT", this);
            CommandDispatcher.GetInstance().Register("unloadAct", "IXRARIX.MEDICAL_ACT", this);
            CommandDispatcher.GetInstance().Register("SetDateOfPay", "IXRARIX.MEDICAL_ACT", this);
            CommandDispatcher.GetInstance().Register("printAct", "IXRARIX.MEDICAL_ACT", this);
            CommandDispatcher.GetInstance().Register("UndoArchive", "IXRARIX.MEDICAL_ACT", this);
            CommandDispatcher.GetInstance().Register("DoArchive", "IXRARIX.MEDICAL_ACT", this);
            CommandDispatcher.GetInstance().Register("SetIsSended", "IXRARIX.MEDICAL_ACT", this);
            CommandDispatcher.GetInstance().Register("UnSetIsSended", "IXRARIX.MEDICAL_ACT", this);
            CommandDispatcher.GetInstance().Register("GoToRequest", "IXRARIX.MEDICAL_ACT", this);
            CommandDispatcher.GetInstance().Register("unloadAct", "IXRARIX.MAIN_MEDICAL_ACT", this);
            CommandDispatcher.GetInstance().Register("openAct", "IXRARIX.MAIN_MEDICAL_ACT", this);
            CommandDispatcher.GetInstance().Register("closeAct", "IXRARIX.MAIN_MEDICAL_ACT", this);
            CommandDispatcher.GetInstance().Register("SetDateOfPay", "IXRARIX.MAIN_MEDICAL_ACT", this);
            CommandDispatcher.GetInstance().Register("UndoArchive", "IXRARIX.MAIN_MEDICAL_ACT", this);
            CommandDispatcher.GetInstance().Register("DoArchive", "IXRARIX.MAIN_MEDICAL_ACT", this);
            CommandDispatcher.GetInstance().Register("printMainAct", "IXRARIX.MAIN_MEDICAL_ACT", this);
            CommandDispatcher.GetInstance().Register("SetIsSended", "IXRARIX.MAIN_MEDICAL_ACT", this);
            CommandDispatcher.GetInstance().Register("UnSetIsSended", "IXRARIX.MAIN_MEDICAL_ACT", this);
            CommandDispatcher.GetInstance().Register("GoToRequest", "IXRARIX.MAIN_MEDICAL_ACT", this);
            // Request subitems and request items share most actions. Only subitems get
            // DeleteRequestItem, and only items get SetExpertСonclusion and the four ReExp
            // actions.
            CommandDispatcher.GetInstance().Register("SetIsProcessed", "IXRARIX.MEDICAL_REQUEST_SUBITEM", this);
            CommandDispatcher.GetInstance().Register("UnSetIsProcessed", "IXRARIX.MEDICAL_REQUEST_SUBITEM", this);
            CommandDispatcher.GetInstance().Register("WriteDescription", "IXRARIX.MEDICAL_REQUEST_SUBITEM", this);
            CommandDispatcher.GetInstance().Register("SelectSMOError", "IXRARIX.MEDICAL_REQUEST_SUBITEM", this);
            CommandDispatcher.GetInstance().Register("DeleteSMOError", "IXRARIX.MEDICAL_REQUEST_SUBITEM", this);
            CommandDispatcher.GetInstance().Register("COEF_DOC", "IXRARIX.MEDICAL_REQUEST_SUBITEM", this);
            CommandDispatcher.GetInstance().Register("COEF_EXPERT", "IXRARIX.MEDICAL_REQUEST_SUBITEM", this);
            CommandDispatcher.GetInstance().Register("SelectVidEKMP", "IXRARIX.MEDICAL_REQUEST_SUBITEM", this);
            CommandDispatcher.GetInstance().Register("SelectExpert", "IXRARIX.MEDICAL_REQUEST_SUBITEM", this);
            CommandDispatcher.GetInstance().Register("IS_EKMP", "IXRARIX.MEDICAL_REQUEST_SUBITEM", this);
            CommandDispatcher.GetInstance().Register("IS_MEE", "IXRARIX.MEDICAL_REQUEST_SUBITEM", this);
            CommandDispatcher.GetInstance().Register("IS_MEK", "IXRARIX.MEDICAL_REQUEST_SUBITEM", this);
            CommandDispatcher.GetInstance().Register("DeleteRequestItem", "IXRARIX.MEDICAL_REQUEST_SUBITEM", this);
            CommandDispatcher.GetInstance().Register("DeleteRequestItemAndMedicalExpertiseItem", "IXRARIX.MEDICAL_REQUEST_SUBITEM", this);
            // MARKING_OFFENSE is a constant of this class, not a literal, so the registered name
            // is whatever value that constant holds.
            CommandDispatcher.GetInstance().Register(MARKING_OFFENSE, "IXRARIX.MEDICAL_REQUEST_SUBITEM", this);
            CommandDispatcher.GetInstance().Register("EKMP", "IXRARIX.MEDICAL_REQUEST_SUBITEM", this);
            CommandDispatcher.GetInstance().Register("MEE", "IXRARIX.MEDICAL_REQUEST_SUBITEM", this);
            CommandDispatcher.GetInstance().Register("MEK", "IXRARIX.MEDICAL_REQUEST_SUBITEM", this);
            CommandDispatcher.GetInstance().Register("QualityAnswer", "IXRARIX.MEDICAL_REQUEST_SUBITEM", this);
            CommandDispatcher.GetInstance().Register("MDE_EKMP_FACT", "IXRARIX.MEDICAL_REQUEST_SUBITEM", this);
            CommandDispatcher.GetInstance().Register("SetIsProcessed", "IXRARIX.MEDICAL_REQUEST_ITEM", this);
            CommandDispatcher.GetInstance().Register("UnSetIsProcessed", "IXRARIX.MEDICAL_REQUEST_ITEM", this);
            CommandDispatcher.GetInstance().Register("WriteDescription", "IXRARIX.MEDICAL_REQUEST_ITEM", this);
            CommandDispatcher.GetInstance().Register("SelectSMOError", "IXRARIX.MEDICAL_REQUEST_ITEM", this);
            CommandDispatcher.GetInstance().Register("DeleteSMOError", "IXRARIX.MEDICAL_REQUEST_ITEM", this);
            CommandDispatcher.GetInstance().Register("COEF_DOC", "IXRARIX.MEDICAL_REQUEST_ITEM", this);
            CommandDispatcher.GetInstance().Register("COEF_EXPERT", "IXRARIX.MEDICAL_REQUEST_ITEM", this);
            CommandDispatcher.GetInstance().Register("SelectVidEKMP", "IXRARIX.MEDICAL_REQUEST_ITEM", this);
            CommandDispatcher.GetInstance().Register("SelectExpert", "IXRARIX.MEDICAL_REQUEST_ITEM", this);
            // The name is matched as a string, and the "С" in "Сonclusion" is a Cyrillic letter. A
            // sender spelling it with a Latin C would not reach this registration.
            CommandDispatcher.GetInstance().Register("SetExpertСonclusion", "IXRARIX.MEDICAL_REQUEST_ITEM", this);
            CommandDispatcher.GetInstance().Register("IS_EKMP", "IXRARIX.MEDICAL_REQUEST_ITEM", this);
            CommandDispatcher.GetInstance().Register("IS_MEE", "IXRARIX.MEDICAL_REQUEST_ITEM", this);
            CommandDispatcher.GetInstance().Register("IS_MEK", "IXRARIX.MEDICAL_REQUEST_ITEM", this);
            CommandDispatcher.GetInstance().Register("DeleteRequestItemAndMedicalExpertiseItem", "IXRARIX.MEDICAL_REQUEST_ITEM", this);
            CommandDispatcher.GetInstance().Register(MARKING_OFFENSE, "IXRARIX.MEDICAL_REQUEST_ITEM", this);
            CommandDispatcher.GetInstance().Register("EKMP", "IXRARIX.MEDICAL_REQUEST_ITEM", this);
            CommandDispatcher.GetInstance().Register("MEE", "IXRARIX.MEDICAL_REQUEST_ITEM", this);
            CommandDispatcher.GetInstance().Register("MEK", "IXRARIX.MEDICAL_REQUEST_ITEM", this);
            CommandDispatcher.GetInstance().Register("QualityAnswer", "IXRARIX.MEDICAL_REQUEST_ITEM", this);
            CommandDispatcher.GetInstance().Register("MDE_EKMP_FACT", "IXRARIX.MEDICAL_REQUEST_ITEM", this);
            // The four re-expertise outcome actions are registered for request items only, with no
            // subitem counterpart.
            CommandDispatcher.GetInstance().Register("ReExpMatch", "IXRARIX.MEDICAL_REQUEST_ITEM", this);
            CommandDispatcher.GetInstance().Register("ReExpMismatch", "IXRARIX.MEDICAL_REQUEST_ITEM", this);
            CommandDispatcher.GetInstance().Register("ReExpMismatchWitoutErr", "IXRARIX.MEDICAL_REQUEST_ITEM", this);
            CommandDispatcher.GetInstance().Register("ReExpMismatchAnotherErr", "IXRARIX.MEDICAL_REQUEST_ITEM", this);
            #endregion
        }
    }
}
