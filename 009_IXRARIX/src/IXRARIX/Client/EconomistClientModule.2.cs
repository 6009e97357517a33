/*
 * Adds the client-side commands and handlers for bills (SCHET), their cases (SCHET_SLUCH,
 * SCHET_SLUCH_ACCOMPLISHED), act items and related records. ApplyComponents turns feature keys
 * into boolean switches and registers a filtered request list. DefineCommands reads those
 * switches, the entity type, the context string and the request type to decide which commands
 * appear. GetCommandFeatures pairs command names with entity types, and Process carries out a
 * chosen command. When one command runs over several selected objects, Process keeps dialog
 * answers, a running tally and chosen lookups in parameters of the shared head process, so the
 * user is asked once per batch rather than once per object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using RaldaVia.Common;
using RaldaVia.Entities;
using IXRARIX.Entities;
using GEst.UI.Jobs;
using System.Windows.Forms;
using System.IO;
using GEst.Expression;
using RaldaVia.Processes;
using RaldaVia.Client.Controls;
using RaldaVia.Reporting;
using IXRARIX.Processes;
using IXRARIX.Client.DataForms.TariffForms;
using IXRARIX.Client.DataForms;
using RaldaVia.EntityControls;
using Path = GEst.Expression.Path;

namespace IXRARIX.Client
{
    /// <summary>
    /// Client module that both defines commands for entities (ICommandDefiner) and handles them in
    /// its Process override; the feature switches it reads in DefineCommands are set beforehand by
    /// ApplyComponents.
    /// </summary>
    class EconomistClientModule : RaldaVia.Client.ClientModuleBase, GEst.UI.Commands.ICommandDefiner
    {
        /// <summary>
        /// Reads feature switches from the features table and registers one request-list form under
        /// the command group keyed "Медицинская экспертиза", whose criteria depend on which other
        /// client modules are loaded.
        /// </summary>
        public override void ApplyComponents(GEst.UI.Commands.CommandCollection commands, Hashtable features)
        {
            // A switch is on when its key maps to any non-null value; Hashtable returns null for a
            // missing key, so an absent key turns the switch off and the stored value itself is
            // never read.
            ReplaceErrorOnByHand = features["ReplaceErrorOnByHand"] != null;
            RecalcSchet = features["RecalcSchet"] != null;
            RecalcSchetOnCloseReestr = features["RecalcSchetOnCloseReestr"] != null;
            OpenOrCloseSchet = features["OpenOrCloseSchet"] != null;
            ExpertiseSchet = features["ExpertiseSchet"] != null;
            ExpertiseSchetByGroup = features["ExpertiseSchetByGroup"] != null;
            ReloadSchet = features["ReloadSchet"] != null;
            UnloadSchet = features["UnloadSchet"] != null;
            DeleteSchet = features["DeleteSchet"] != null;
            AddOrRemoveOrChangeReasonByHand = features["AddOrRemoveOrChangeReasonByHand"] != null;
            ReMEKSchet = features["ReMEKSchet"] != null;
            CurrentDateIsDateEnd = features["CurrentDateIsDateEnd"] != null;
            SendAnswerFiles = features["SendAnswerFiles"] != null;
            AllSchetRadioButton = features["AllSchetRadioButton"] != null;
            // The group is looked up by its exact caption; the form's command is added under this
            // group in the last step of the method.
            GEst.UI.Commands.CommandCollection iesComGroup = commands["Медицинская экспертиза"];

            // filter2 becomes the form's main Criteria; userFilter stays empty unless the
            // administration or medical expertise module is loaded.
            ConditionContext filter2 = new ConditionContext();
            ConditionContext userFilter = new ConditionContext();

            // When either related module is loaded, the list shows non-archived requests tied to
            // medical expertise, narrowed by company or user; otherwise it shows only the current
            // user's requests.
            if (AdministrationClientModule.IsLoaded() || MedicalExpertiseClientModule.IsLoaded())
            {
                // OR group so that a request passes when IsArchive is false or null; a request
                // whose IsArchive is true is left out.
                ConditionContext filter = new ConditionContext(GEst.Expression.LogicalOperation.Or);
                filter.Add(new GEst.UI.Common.FilterItem(IXRARIX.Entities.MEDICAL_REQUEST.siaIsArchive, new GEst.Expression.EA_Single(false)));
                filter.Add(new GEst.UI.Common.FilterItem(IXRARIX.Entities.MEDICAL_REQUEST.siaIsArchive, new GEst.Expression.EA_Single(null)));
                filter2.Add(filter);

                // Added to filter2 next to the OR group; the separate Add calls are combined by
                // filter2's default operation, which is not set to OR here.
                filter2.Add(new GEst.UI.Common.FilterItem(new GEst.Expression.Path(IXRARIX.Entities.MEDICAL_REQUEST.sipMedicalExpertise), new GEst.Expression.EA_Single("IES.MEDICAL_EXPERTISE")
                               , true));

                // Outside the main office module, requests are further limited to the current
                // branch's company, or to the current user when no company is known.
                if (!MainOfficeClientModule.IsLoaded())
                {
                    BRANCH curbrunch = IXRARIX.Entities.LocalConfiguration.CurrentBrunch;
                    // Both the branch and its company must be present; either one being null falls
                    // through to the per-user filter below.
                    if (curbrunch != null && curbrunch.Company != null)
                    {
                        // Filters through the path request → user → branch → company, so requests
                        // from any user in the same company pass.
                        filter2.Add(new GEst.UI.Common.FilterItem(new GEst.Expression.Path(IXRARIX.Entities.MEDICAL_REQUEST.sipUsers, IXRARIX.Entities.USERS.sipBranch, IXRARIX.Entities.BRANCH.sipCompany),
                          new GEst.Expression.EA_Single(curbrunch.Company)));
                    }
                    else
                    {
                        // Fallback when there is no branch or company: only requests whose user is
                        // the current user.
                        filter2.Add(new GEst.UI.Common.FilterItem(new GEst.Expression.Path(IXRARIX.Entities.MEDICAL_REQUEST.sipUsers), new GEst.Expression.EA_Single(IXRARIX.Entities.LocalConfiguration.CurrentUser)));
                    }
                }
                // userFilter goes into NotMonitoringCriteria, separate from the main Criteria
                // built in filter2.
                userFilter.Add(new GEst.UI.Common.FilterItem(new GEst.Expression.Path(IXRARIX.Entities.MEDICAL_REQUEST.sipUsers), new GEst.Expression.EA_Single(IXRARIX.Entities.LocalConfiguration.CurrentUser)));
            }
            else
            {
                // Without the related modules, filter2 holds only the current-user condition and
                // userFilter stays empty.
                filter2.Add(new GEst.UI.Common.FilterItem(new GEst.Expression.Path(IXRARIX.Entities.MEDICAL_REQUEST.sipUsers), new GEst.Expression.EA_Single(IXRARIX.Entities.LocalConfiguration.CurrentUser)));
            }

            // FormName also serves as the key of the sub-group under which the command is added
            // below.
            LexemCondition expViewForm = new LexemCondition
            {
                FormName = "Заявки"
            };

            expViewForm.Type = "IES.MEDICAL_REQUEST";
            expViewForm.View = "IES.MEDICAL_REQUEST";
            expViewForm.ColorView = "COLOR_TYPE";
            expViewForm.Top = true;

            // When neither related module is loaded, NotMonitoringCriteria is an empty condition.
            expViewForm.NotMonitoringCriteria = userFilter;
            expViewForm.Criteria = filter2;

            // Indexes the group by the form's name and adds a command that opens this list.
            iesComGroup[expViewForm.FormName].Add(new GEst.UI.Commands.Command(expViewForm));
        }

        /// <summary>
        /// Extends the base list with pairs of command name and entity type; Process handles these
        /// names through its case labels.
        /// </summary>
        public override List<CommandFeature> GetCommandFeatures()
        {
            List<CommandFeature> commandFeatures = base.GetCommandFeatures();
            commandFeatures.Add(new CommandFeature(UnAcceptByHand, "IES.SCHET_ACT_ITEM"));
            commandFeatures.Add(new CommandFeature(ChangeReasonByHand, "IES.SCHET_ACT_ITEM"));
            commandFeatures.Add(new CommandFeature(AddReasonByHand, "IES.SCHET_ACT_ITEM"));
            commandFeatures.Add(new CommandFeature(DeleteReasonByHand, "IES.SCHET_ACT_ITEM"));
            commandFeatures.Add(new CommandFeature(UnAcceptByHand, "IES.SCHET_SLUCH"));
            commandFeatures.Add(new CommandFeature(ChangeReasonByHand, "IES.SCHET_SLUCH"));
            commandFeatures.Add(new CommandFeature(AddReasonByHand, "IES.SCHET_SLUCH"));
            commandFeatures.Add(new CommandFeature(ExpertiseSluch, "IES.SCHET_SLUCH"));
            commandFeatures.Add(new CommandFeature(UnAcceptByHand, "IES.SCHET_SLUCH_ACCOMPLISHED"));
            commandFeatures.Add(new CommandFeature(ChangeReasonByHand, "IES.SCHET_SLUCH_ACCOMPLISHED"));
            commandFeatures.Add(new CommandFeature(AddReasonByHand, "IES.SCHET_SLUCH_ACCOMPLISHED"));
            // The COMMAND_OPEN_FORM pairs list every type for which Process's COMMAND_OPEN_FORM
            // case can open a form or a file.
            commandFeatures.Add(new CommandFeature("COMMAND_OPEN_FORM", "IES.FMO_SCHET"));
            commandFeatures.Add(new CommandFeature("COMMAND_OPEN_FORM", "IES.FMO_SCHET_ZAP"));
            commandFeatures.Add(new CommandFeature("COMMAND_OPEN_FORM", "IES.FMO_SCHET_SLUCH_ACCOMPLISHED"));
            commandFeatures.Add(new CommandFeature("COMMAND_OPEN_FORM", "IES.FMO_SCHET_SLUCH"));
            commandFeatures.Add(new CommandFeature("COMMAND_OPEN_FORM", "IES.FMO_NPR"));
            commandFeatures.Add(new CommandFeature("COMMAND_OPEN_FORM", "IES.SCHET_ACT"));
            commandFeatures.Add(new CommandFeature("COMMAND_OPEN_FORM", "IES.SCHET_ACT_ITEM"));
            commandFeatures.Add(new CommandFeature("COMMAND_OPEN_FORM", "IES.OMS_SCHET_ZAP"));
            commandFeatures.Add(new CommandFeature("COMMAND_OPEN_FORM", "IES.MTR_SCHET_ZAP"));
            commandFeatures.Add(new CommandFeature("COMMAND_OPEN_FORM", "IES.SCHET_ZAP"));
            commandFeatures.Add(new CommandFeature("COMMAND_OPEN_FORM", "IES.SCHET_SLUCH"));
            commandFeatures.Add(new CommandFeature("COMMAND_OPEN_FORM", "IES.OMS_SCHET_SLUCH"));
            commandFeatures.Add(new CommandFeature("COMMAND_OPEN_FORM", "IES.SCHET_SLUCH_ACCOMPLISHED"));
            commandFeatures.Add(new CommandFeature("COMMAND_OPEN_FORM", "IES.SCHET_SLUCH_CONS"));
            commandFeatures.Add(new CommandFeature("COMMAND_OPEN_FORM", "IES.SCHET_SLUCH_ONK_DIAG"));
            commandFeatures.Add(new CommandFeature("COMMAND_OPEN_FORM", "IES.SCHET_SLUCH_ONK_PROT"));
            commandFeatures.Add(new CommandFeature("COMMAND_OPEN_FORM", "IES.SCHET_USL_NAPR"));
            commandFeatures.Add(new CommandFeature("COMMAND_OPEN_FORM", "IES.SCHET_USL_ONK"));
            commandFeatures.Add(new CommandFeature("COMMAND_OPEN_FORM", "IES.SCHET_USL_ONK_LEK_PR"));
            commandFeatures.Add(new CommandFeature("COMMAND_OPEN_FORM", "IES.SCHET_USL_ONK_LEK_PR_DATE"));
            commandFeatures.Add(new CommandFeature("COMMAND_OPEN_FORM", "IES.OMS_SCHET_USL"));
            commandFeatures.Add(new CommandFeature("COMMAND_OPEN_FORM", "IES.MTR_SCHET_USL"));
            commandFeatures.Add(new CommandFeature("COMMAND_OPEN_FORM", "IES.KSG_CRIT"));
            commandFeatures.Add(new CommandFeature("COMMAND_OPEN_FORM", "IES.KSLP"));
            commandFeatures.Add(new CommandFeature("COMMAND_OPEN_FORM", "IES.MR_USL_N"));
            commandFeatures.Add(new CommandFeature("COMMAND_OPEN_FORM", "IES.SCHET_DOCUMENT"));
            commandFeatures.Add(new CommandFeature("COMMAND_OPEN_FORM", "IES.SCHET_SLUCH_LEK_PR"));
            commandFeatures.Add(new CommandFeature("COMMAND_OPEN_FORM", "IES.SCHET_USL_MED_DEV"));
            // Registered with a null entity type, unlike the other entries.
            commandFeatures.Add(new CommandFeature(SchetSluchCalculate, null));
            // These names are passed as string literals; DefineCommands uses the same literals
            // when it builds Command objects, so a rename must change both places.
            commandFeatures.Add(new CommandFeature("OpenReestrAct", "IES.SCHET"));
            commandFeatures.Add(new CommandFeature("CloseReestrBase", "IES.SCHET"));
            commandFeatures.Add(new CommandFeature("OpenReestrBase", "IES.SCHET"));
            commandFeatures.Add(new CommandFeature("CreateSchetAct", "IES.SCHET"));
            commandFeatures.Add(new CommandFeature("ReestrBaseExpertise", "IES.SCHET"));
            commandFeatures.Add(new CommandFeature("ReestrReMek", "IES.SCHET"));
            commandFeatures.Add(new CommandFeature("ReloadSchet", "IES.SCHET"));
            commandFeatures.Add(new CommandFeature("UnloadSchet", "IES.SCHET"));
            commandFeatures.Add(new CommandFeature("Recalc", "IES.SCHET"));
            commandFeatures.Add(new CommandFeature(SendAnswerFilesBySchet, "IES.SCHET"));
            commandFeatures.Add(new CommandFeature("GoToSluchMain", "IES.SCHET_SLUCH"));
            commandFeatures.Add(new CommandFeature("GoToSchetMain", "IES.SCHET_SLUCH"));
            return commandFeatures;
        }

        #region Process

        /// <summary>
        /// Handles one command for one object. A case that does all its work on the client clears
        /// SendOnServer; the UnAccept, Add and Change reason cases leave it as it is when all
        /// lookups succeed. Answers meant to hold for every selected object are stored on the head
        /// process.
        /// </summary>
        public override void Process(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
        {
            process.GetParameter("Context");
            // Null when the process object is not a VisitComplexCase; the cases that test with is
            // or as then do nothing for it.
            VisitComplexCase visitComplexCase = null;
            if (process.Object is VisitComplexCase)
                visitComplexCase = (VisitComplexCase)process.Object;
            switch (process.Name)
            {
                // Prepares denial of payment. An act item needs nothing here; a case or an
                // accomplished case may need a denial reason chosen once for the whole batch.
                case UnAcceptByHand:
                    {
                        // An act item leaves the case at once, without a lookup and without
                        // touching SendOnServer.
                        if (visitComplexCase is SCHET_ACT_ITEM)
                        {
                            break;
                        }
                        SCHET_SLUCH act_item = visitComplexCase as SCHET_SLUCH;
                        if (act_item != null)
                        {
                            // Resets the secondary state, then asks for the bill (through its
                            // record) and the case's act item to be loaded in the following read.
                            act_item.AssureSecondaryState(new VisitComplexCase.XPath());
                            act_item.AddExpandPath(new Path(IXRARIX.Entities.SCHET_SLUCH.sipSchetZap, IXRARIX.Entities.SCHET_ZAP.sipSchet));
                            act_item.AddExpandPath(new Path(IXRARIX.Entities.SCHET_SLUCH.silSchetActItem));
                            act_item.ReadFromDatabase();
                            // The reason lookup runs only when the case belongs to one of these
                            // four bill entity types; for any other type the case goes on
                            // unchanged.
                            if (act_item.SchetZap.Schet.GetEntityType() == "IES.MTR_SCHET_IN" || act_item.SchetZap.Schet.GetEntityType() == "IES.MTR_SCHET_CORRECT" || act_item.SchetZap.Schet.GetEntityType() == "IES.MTR_SCHET_LPU" || act_item.SchetZap.Schet.GetEntityType() == "IES.OMS_SCHET")
                            {
                                // The answer is stored on the head process, so when several cases
                                // are denied together the question is asked at most once.
                                object ReplaceError = process.GetHeadProcess().GetParameterValue("AnswerTheQuestion");
                                if (act_item.SchetActItem != null && ReplaceError == null && ReplaceErrorOnByHand)
                                {
                                    // Asks whether to deny with the reason already in the act;
                                    // answering No gives true, meaning a new reason must be
                                    // chosen.
                                    ReplaceError = MessageBox.Show("Отказать с имеющейся в акте причиной?", "Внимание", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No;
                                    process.GetHeadProcess().SetParameterValue("AnswerTheQuestion", ReplaceError);
                                }

                                // A new reason is needed when the case has no act item yet, or
                                // when the user asked to replace the existing one. With the switch
                                // off and an act item present, ReplaceError stays null and nothing
                                // is looked up.
                                if (act_item.SchetActItem == null || (ReplaceError != null && (bool)ReplaceError))
                                {
                                    // The head parameter holds one of three states: null means no
                                    // lookup yet, a found object means reuse it, and true means a
                                    // lookup already returned nothing.
                                    object parameterCriteria = process.GetHeadProcess().GetParameterValue("IES.EXPERTISE_ERROR");
                                    if (parameterCriteria == null)
                                    {
                                        LexemCondition condDenyReason = new LexemCondition
                                        {
                                            Type = "IES.EXPERTISE_ERROR",
                                            Criteria = getF014Criteria()
                                        };
                                        // The query keeps only reasons that getF014Criteria
                                        // accepts; a null result is treated as the user getting no
                                        // reason.
                                        VisitComplexCase expertiseError = ByudgetServer.FindObject(condDenyReason);
                                        if (expertiseError != null)
                                        {
                                            process.GetHeadProcess().SetParameterValue("IES.EXPERTISE_ERROR", expertiseError);
                                        }
                                        else
                                        {
                                            // Stores true as a sign that the lookup failed, so
                                            // later cases in the batch stop at once instead of
                                            // searching again.
                                            process.GetHeadProcess().SetParameterValue("IES.EXPERTISE_ERROR", true);
                                            process.SendOnServer = false;
                                        }
                                    }
                                    else if (!(parameterCriteria is bool))
                                    {
                                        // A reason was chosen for an earlier case; it is written
                                        // back to the head process unchanged.
                                        process.GetHeadProcess().SetParameterValue("IES.EXPERTISE_ERROR", parameterCriteria);
                                    }
                                    else
                                    {
                                        // The stored value is the boolean failure sign, so this
                                        // case stops as well.
                                        process.SendOnServer = false;
                                    }
                                }
                            }
                            break;
                        }

                        // An accomplished case groups ordinary cases. All of its linked cases are
                        // found and passed on together, then the same reason logic runs using its
                        // collection of act items.
                        SCHET_SLUCH_ACCOMPLISHED an_case = visitComplexCase as SCHET_SLUCH_ACCOMPLISHED;
                        if (an_case != null)
                        {
                            an_case.AssureSecondaryState(new VisitComplexCase.XPath());
                            an_case.AddExpandPath(new Path(IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sipSchetZap, IXRARIX.Entities.SCHET_ZAP.sipSchet));
                            an_case.AddExpandPath(new Path(IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetActItems));
                            an_case.ReadFromDatabase();
                            // Finds every SCHET_SLUCH whose accomplished-case link points at this
                            // object.
                            ContextDataList slList = new ContextDataList("IES.SCHET_SLUCH");
                            ConditionContext slCriteria = new ConditionContext();
                            slCriteria.Add(new FilterItem(new Path(IXRARIX.Entities.SCHET_SLUCH.sipSchetSluchAccomplished), new GEst.Expression.EA_Single(an_case)));
                            slList.Condition = slCriteria;

                            DataList dataList = slList.Find();
                            if (dataList.Count > 0)
                            {
                                // With two or more linked cases, they are looked up again through
                                // FindObjects and that result is passed on; with exactly one, the
                                // plain search result is passed as it is.
                                if (dataList.Count > 1)
                                {
                                    LexemCondition condDenyReason = new LexemCondition
                                    {
                                        Type = "IES.SCHET_SLUCH"
                                    };
                                    condDenyReason.List = true;
                                    condDenyReason.Top = true;
                                    // The key array takes the runtime type of the first key, so
                                    // every linked case must have a key of that type; for example,
                                    // three long keys give a long[3].
                                    Array idArray = Array.CreateInstance(
                                        dataList[0].PrimaryKey.GetType(), dataList.Count);
                                    for (int i = 0; i < idArray.Length; i++)
                                    {
                                        idArray.SetValue(dataList[i].PrimaryKey, i);
                                    }
                                    // Compares the case ID against the whole key array with Equal;
                                    // List and Top are set on this condition before the call.
                                    condDenyReason.Criteria = new FilterItem(new Path(IXRARIX.Entities.SCHET_SLUCH.siaSchetSluchID),
                                           new EA_Single(idArray), GEst.Common.Different.Operator.Equal);

                                    // A null result stops the command; a non-null list becomes the
                                    // process's "IES.SCHET_SLUCH" parameter.
                                    DataList answerDataList = ByudgetServer.FindObjects(condDenyReason);
                                    if (answerDataList != null)
                                    {
                                        process.SetParameterValue("IES.SCHET_SLUCH", answerDataList);
                                    }
                                    else
                                    {
                                        process.SendOnServer = false;
                                        break;
                                    }
                                }
                                else
                                    process.SetParameterValue("IES.SCHET_SLUCH", dataList);
                            }
                            else
                            {
                                // With no linked cases there is nothing to deny, so the process
                                // stops before the reason logic.
                                process.SendOnServer = false;
                                break;
                            }

                            // Same decision as for a single case, except that an empty act item
                            // collection replaces the null act item check.
                            if (an_case.SchetZap.Schet.GetEntityType() == "IES.MTR_SCHET_IN" || an_case.SchetZap.Schet.GetEntityType() == "IES.MTR_SCHET_CORRECT" || an_case.SchetZap.Schet.GetEntityType() == "IES.MTR_SCHET_LPU" || an_case.SchetZap.Schet.GetEntityType() == "IES.OMS_SCHET")
                            {
                                object ReplaceError = process.GetHeadProcess().GetParameterValue("AnswerTheQuestion");
                                if (an_case.SchetActItems.Count > 0 && ReplaceError == null && ReplaceErrorOnByHand)
                                {
                                    ReplaceError = MessageBox.Show("Отказать с имеющейся в акте причиной?", "Внимание", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No;
                                    process.GetHeadProcess().SetParameterValue("AnswerTheQuestion", ReplaceError);
                                }

                                // Here the condition is built before the head parameter is read;
                                // the three states of "IES.EXPERTISE_ERROR" have the same meaning
                                // as in the single-case branch.
                                if (an_case.SchetActItems.Count == 0 || (ReplaceError != null && (bool)ReplaceError))
                                {
                                    LexemCondition condDenyReason = new LexemCondition
                                    {
                                        Type = "IES.EXPERTISE_ERROR",
                                        Criteria = getF014Criteria()
                                    };
                                    Object parameterCriteria = process.GetHeadProcess().GetParameterValue("IES.EXPERTISE_ERROR");
                                    if (parameterCriteria == null)
                                    {
                                        VisitComplexCase expertiseError = ByudgetServer.FindObject(condDenyReason);
                                        if (expertiseError != null)
                                        {
                                            process.GetHeadProcess().SetParameterValue("IES.EXPERTISE_ERROR", expertiseError);
                                        }
                                        else
                                        {
                                            process.GetHeadProcess().SetParameterValue("IES.EXPERTISE_ERROR", true);
                                            process.SendOnServer = false;
                                        }
                                    }
                                    else if (!(parameterCriteria is bool))
                                    {
                                        process.GetHeadProcess().SetParameterValue("IES.EXPERTISE_ERROR", parameterCriteria);
                                    }
                                    else
                                    {
                                        process.SendOnServer = false;
                                    }
                                }
                            }
                        }
                        break;
                    }
                // Adds one more denial reason. The reason is stored on this process rather than on
                // the head process, so it is looked up again for each selected object.
                case AddReasonByHand:
                    {
                        // For a case or an act item, the only input is the reason; a null result
                        // from the lookup stops the command.
                        if (visitComplexCase is SCHET_SLUCH || visitComplexCase is SCHET_ACT_ITEM)
                        {
                            LexemCondition condDenyReason = new LexemCondition
                            {
                                Type = "IES.EXPERTISE_ERROR",
                                Criteria = getF014Criteria()
                            };
                            VisitComplexCase expertiseError = ByudgetServer.FindObject(condDenyReason);
                            if (expertiseError != null)
                            {
                                // Set on the process itself, unlike UnAcceptByHand, which shares
                                // its choice through the head process.
                                process.SetParameterValue("IES.EXPERTISE_ERROR", expertiseError);
                            }
                            else
                            {
                                process.SendOnServer = false;
                            }
                            break;
                        }

                        // An accomplished case needs both an act item and a reason; which act item
                        // is used depends on how many are loaded.
                        SCHET_SLUCH_ACCOMPLISHED an_case = visitComplexCase as IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED;
                        if (an_case != null)
                        {
                            an_case.AssureSecondaryState(new VisitComplexCase.XPath());
                            // Loads each act item's errors and the relation used by the add-reason
                            // command.
                            an_case.AddExpandPath(new Path(IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetActItems, IXRARIX.Entities.SCHET_ACT_ITEM.sicActItemErrors));
                            an_case.AddExpandPath(new Path(IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetActItems, IXRARIX.Entities.SCHET_ACT_ITEM.silItemAddReasonByHand));
                            an_case.ReadFromDatabase();
                            // With several act items, a single one is searched for by the
                            // accomplished case's key; a null result stops the command before any
                            // reason is asked for.
                            if (an_case.SchetActItems.Count > 1)
                            {
                                LexemCondition condActItem = new LexemCondition
                                {
                                    Type = "IES.SCHET_ACT_ITEM"
                                };
                                // Compares the act item's accomplished-case link with this case's
                                // primary key.
                                condActItem.Criteria = new FilterItem(new Path(IXRARIX.Entities.SCHET_ACT_ITEM.sipSchetSluchAccomplished), new EA_Single(an_case.PrimaryKey));
                                VisitComplexCase actItem = ByudgetServer.FindObject(condActItem);
                                if (actItem != null)
                                {
                                    LexemCondition condDenyReason = new LexemCondition
                                    {
                                        Type = "IES.EXPERTISE_ERROR",
                                        Criteria = getF014Criteria()
                                    };
                                    VisitComplexCase parameterCriteria = ByudgetServer.FindObject(condDenyReason);
                                    if (parameterCriteria != null)
                                    {
                                        process.SetParameterValue("IES.SCHET_ACT_ITEM", actItem);
                                        process.SetParameterValue("IES.EXPERTISE_ERROR", parameterCriteria);
                                    }
                                    else
                                    {
                                        process.SendOnServer = false;
                                    }
                                }
                                else
                                {
                                    process.SendOnServer = false;
                                }
                            }
                            else
                            {
                                // Otherwise the first loaded act item is used, and only the reason
                                // has to be looked up.
                                LexemCondition condDenyReason = new LexemCondition
                                {
                                    Type = "IES.EXPERTISE_ERROR",
                                    Criteria = getF014Criteria()
                                };
                                VisitComplexCase parameterCriteria = ByudgetServer.FindObject(condDenyReason);
                                if (parameterCriteria != null)
                                {
                                    // Both parameters are set only after a reason is found; a null
                                    // lookup stops the command and neither is set.
                                    process.SetParameterValue("IES.SCHET_ACT_ITEM", an_case.SchetActItems[0]);
                                    process.SetParameterValue("IES.EXPERTISE_ERROR", parameterCriteria);
                                }
                                else
                                {
                                    process.SendOnServer = false;
                                }
                            }
                        }
                        break;
                    }
                // Replaces all denial reasons with one new reason. Each path asks for confirmation
                // first and stops when the user does not press OK.
                case ChangeReasonByHand:
                    {
                        if (visitComplexCase is SCHET_SLUCH || visitComplexCase is SCHET_ACT_ITEM)
                        {
                            // The warning says that changing the reason deletes all current denial
                            // reasons of the case and points to the add-reason command instead; it
                            // is shown for each object, not once per batch.
                            if (System.Windows.Forms.MessageBox.Show("Изменение причины удалит ВСЕ причины отказа этого случая, что есть сейчас, чтобы добавить новую причину без удаления старых воспользуйтесь командой \"Добавить причину отказа\"", "Внимание", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.OK)
                            {
                                LexemCondition condDenyReason = new LexemCondition
                                {
                                    Type = "IES.EXPERTISE_ERROR",
                                    Criteria = getF014Criteria()
                                };
                                VisitComplexCase expertiseError = ByudgetServer.FindObject(condDenyReason);
                                if (expertiseError != null)
                                {
                                    process.SetParameterValue("IES.EXPERTISE_ERROR", expertiseError);
                                }
                                else
                                {
                                    process.SendOnServer = false;
                                }
                            }
                            else
                            {
                                process.SendOnServer = false;
                            }
                            break;
                        }

                        // Same act item choice as in AddReasonByHand, but with a confirmation, and
                        // an accomplished case with no act items stops at once.
                        SCHET_SLUCH_ACCOMPLISHED an_case = visitComplexCase as IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED;
                        if (an_case != null)
                        {
                            an_case.AssureSecondaryState(new VisitComplexCase.XPath());
                            an_case.AddExpandPath(new Path(IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetActItems, IXRARIX.Entities.SCHET_ACT_ITEM.sicActItemErrors));
                            an_case.AddExpandPath(new Path(IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.sicSchetActItems, IXRARIX.Entities.SCHET_ACT_ITEM.silItemChangeReasonByHand));
                            an_case.ReadFromDatabase();
                            // With several act items, one is searched for by key; a null result
                            // stops the command before the warning is shown.
                            if (an_case.SchetActItems.Count > 1)
                            {
                                LexemCondition condDenyReason = new LexemCondition
                                {
                                    Type = "IES.SCHET_ACT_ITEM"
                                };
                                condDenyReason.Criteria = new FilterItem(new Path(IXRARIX.Entities.SCHET_ACT_ITEM.sipSchetSluchAccomplished), new EA_Single(an_case.PrimaryKey));

                                VisitComplexCase actItem = ByudgetServer.FindObject(condDenyReason);

                                if (actItem != null)
                                {
                                    // The warning comes only after an act item is found, so the
                                    // user is not asked when there is nothing to change.
                                    if (System.Windows.Forms.MessageBox.Show("Изменение причины удалит ВСЕ причины отказа этого случая, что есть сейчас, чтобы добавить новую причину без удаления старых воспользуйтесь командой \"Добавить причину отказа\"", "Внимание", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.OK)
                                    {
                                        // The variable holding the act item query is reused for
                                        // the reason query, whose filter comes from
                                        // getF014Criteria.
                                        condDenyReason = new LexemCondition
                                        {
                                            Type = "IES.EXPERTISE_ERROR",
                                            Criteria = getF014Criteria()
                                        };
                                        VisitComplexCase parameterCriteria = ByudgetServer.FindObject(condDenyReason);
                                        if (parameterCriteria != null)
                                        {
                                            process.SetParameterValue("IES.SCHET_ACT_ITEM", actItem);
                                            process.SetParameterValue("IES.EXPERTISE_ERROR", parameterCriteria);
                                        }
                                        else
                                        {
                                            process.SendOnServer = false;
                                            return;
                                        }
                                    }
                                    else
                                    {
                                        process.SendOnServer = false;
                                        break;
                                    }
                                }
                                else
                                {
                                    process.SendOnServer = false;
                                    break;
                                }
                            }
                            else if (an_case.SchetActItems.Count == 0)
                            {
                                // With no act items there is nothing to change, so the process
                                // stops without a dialog.
                                process.SendOnServer = false;
                            }
                            else
                            {
                                // Exactly one act item: confirm, look up the reason, then pass
                                // that item with the reason.
                                if (System.Windows.Forms.MessageBox.Show("Изменение причины удалит ВСЕ причины отказа этого случая, что есть сейчас, чтобы добавить новую причину без удаления старых воспользуйтесь командой \"Добавить причину отказа\"", "Внимание", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.OK)
                                {
                                    LexemCondition condDenyReason = new LexemCondition
                                    {
                                        Type = "IES.EXPERTISE_ERROR",
                                        Criteria = getF014Criteria()
                                    };
                                    VisitComplexCase parameterCriteria = ByudgetServer.FindObject(condDenyReason);
                                    if (parameterCriteria != null)
                                    {
                                        process.SetParameterValue("IES.SCHET_ACT_ITEM", an_case.SchetActItems[0]);
                                        process.SetParameterValue("IES.EXPERTISE_ERROR", parameterCriteria);
                                    }
                                    else
                                    {
                                        process.SendOnServer = false;
                                        return;
                                    }
                                }
                                else {
                                    process.SendOnServer = false;
                                    return;
                                }
                            }
                        }
                        break;
                    }
                // Opens a form listing the act item's errors instead of sending anything to the
                // server; for any object that is not an act item nothing is opened.
                case DeleteReasonByHand:
                    {
                        IXRARIX.Entities.SCHET_ACT_ITEM schetActItem = process.Object as IXRARIX.Entities.SCHET_ACT_ITEM;
                        if (schetActItem != null)
                        {
                            schetActItem.AssureSecondaryState(new VisitComplexCase.XPath());
                            // Loads the error collection with a back reference so the form can
                            // reach the act item from each error.
                            schetActItem.AddExpandPath(new Path(IXRARIX.Entities.SCHET_ACT_ITEM.sicActItemErrors, new CBackReference()));
                            schetActItem.ReadFromDatabase();
                            ActItemErrorsForm actItemErrorsForm = new ActItemErrorsForm
                            {
                                Data = schetActItem
                            };
                            // The form is opened through a child process with the
                            // COMMAND_OPEN_FORM name, the same way the form-opening case does it.
                            Process reexpertiseProcess =
                                new Process("COMMAND_OPEN_FORM", actItemErrorsForm);
                            process.Add(reexpertiseProcess);
                        }
                        // Cleared for every object, whether or not a form was added.
                        process.SendOnServer = false;
                        break;
                    }
                // Closes a bill on a date the user picks once for the batch; closing is run on the
                // client through a separate CloseSchet process.
                case "CloseReestrBase":
                    {
                        // Cleared first, so every exit from this case leaves the process off the
                        // server.
                        process.SendOnServer = false;
                        IXRARIX.Entities.SCHET schet = visitComplexCase as IXRARIX.Entities.SCHET;
                        if (schet != null)
                        {
                            // A stored date is reused for later bills in the batch; as cancel
                            // stores null, the next bill shows the date form again.
                            object CloseSchetDateObj = process.GetHeadProcess().GetParameterValue("CloseSchetDate");
                            DateTime? CloseSchetDate = CloseSchetDateObj as DateTime?;
                            if (CloseSchetDate == null)
                            {
                                // OK takes the form's date; any other result leaves no date and
                                // the bill stays open.
                                ChangeCloseDateForm form = new ChangeCloseDateForm();
                                if (form.ShowDialog() == DialogResult.OK)
                                {
                                    CloseSchetDate = form.Date;
                                }
                                else
                                {
                                    CloseSchetDate = null;
                                }
                                // Stores the answer, null included, on the head process.
                                process.GetHeadProcess().SetParameterValue("CloseSchetDate", CloseSchetDate);

                            }
                            if (CloseSchetDate != null)
                            {
                                // Runs synchronously, with the chosen date passed as "CloseDate".
                                Process iProcess = new Process("CloseSchet", schet);
                                iProcess.SetParameterValue("CloseDate", CloseSchetDate.Value);
                                iProcess.Run();
                            }
                        }
                        break;
                    }
                // Reopens a bill after a confirmation that is asked once per batch and stored in
                // "accepted".
                case "OpenReestrBase":
                    {
                        IXRARIX.Entities.SCHET schet = visitComplexCase as IXRARIX.Entities.SCHET;
                        if (schet != null)
                        {
                            // Unlike the close date, a refusal is stored as false, so later bills
                            // in the batch are skipped without asking again.
                            bool? accepted = process.GetHeadProcess().GetParameterValue("accepted") as bool?;
                            if (accepted == null)
                            {
                                // Asks whether the user is sure they want to open this bill for
                                // work.
                                if (MessageBox.Show("Вы уверены, что хотите открыть для работы этот счет?", "Внимание", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                                    accepted = true;
                                else
                                    accepted = false;
                                process.GetHeadProcess().SetParameterValue("accepted", accepted);
                            }
                            // Only a stored true runs OpenSchet; null and false do nothing.
                            if (accepted != null && true == accepted)
                            {
                                Process iProcess = new Process("OpenSchet", schet);
                                iProcess.Run();
                            }
                        }
                        process.SendOnServer = false;
                        break;
                    }
                // Builds an act or protocol file for a bill, writes it to a folder taken from the
                // process and, in most modes, saves it as a SCHET_ACT_FILE linked to the bill. The
                // mode is chosen once per batch.
                case "CreateSchetAct":
                    {
                        // A direct cast, so an object that is not a SCHET throws
                        // InvalidCastException here.
                        IXRARIX.Entities.SCHET schet = (IXRARIX.Entities.SCHET)process.Object;
                        SCHET_ACT_FILE saFile = null;
                        // Uses the first item of the current company settings; the values read
                        // below (act type, protocol name) all come from it.
                        COMPANY_SETTINGS comSets = CompanySettingsHolder.CurrentHolder.GetValues()[0];
                        // Null until the first bill in the batch chooses a mode; "Cancel" and the
                        // named modes are then reused by every later bill.
                        string SchetActFileType = process.GetHeadProcess().GetParameterValue("CreateSchetActFileType") as string;
                        schet.AssureSecondaryState(new VisitComplexCase.XPath());
                        // Loads the existing act file's content and name so it can be written
                        // again or overwritten.
                        schet.AddExpandPath(new Path(IXRARIX.Entities.SCHET.silSchetActFile, RaldaVia.Entities.FILE.siaContent));
                        schet.AddExpandPath(new Path(IXRARIX.Entities.SCHET.silSchetActFile, RaldaVia.Entities.FILE.siaName));
                        schet.ReadFromDatabase();
                        if (schet.SchetActFile != null)
                        {
                            saFile = schet.SchetActFile;
                        }
                        string ActName;
                        // MoMtrActType picks the word shown in the final messages: 1 gives
                        // "Протокол", any other value gives "Акт".
                        if (comSets.MoMtrActType.AsInt() == 1)
                            ActName = "Протокол";
                        else
                            ActName = "Акт";

                        // The first matching branch sets the mode: an OMS bill with act type 1
                        // asks whether to build the protocol for the MO or the SMO, whether or not
                        // a file already exists.
                        if (SchetActFileType == null && schet is OMS_SCHET && comSets.MoMtrActType.AsInt() == 1)
                        {
                            using (ButtonsForm form = new ButtonsForm("Формирование протокола счёта", "Сформировать протокол в МО", "Сформировать протокол в СМО"))
                            {
                                if (form.ShowDialog() == DialogResult.OK)
                                {
                                    // Button 0 gives CreateToMO and button 1 gives CreateToSMO; a
                                    // closed form gives Cancel. An OK with another ReturnValue
                                    // leaves the mode null, so the next bill asks again.
                                    switch (form.ReturnValue)
                                    {
                                        case 0:
                                            SchetActFileType = "CreateToMO";
                                            break;
                                        case 1:
                                            SchetActFileType = "CreateToSMO";
                                            break;
                                    }
                                }
                                else
                                    SchetActFileType = "Cancel";
                            }
                        }
                        else if (SchetActFileType == null && saFile != null && schet is MTR_SCHET)
                        {
                            // For an MTR bill that already has a file: 0 builds a new act with a
                            // new name, 1 a new act with the old name, 2 writes the stored act
                            // again.
                            using (ButtonsForm form = new ButtonsForm("Формирование акта счёта", "Сформировать новый акт с новым именем", "Сформировать новый акт со старым именем", "Сформировать старый акт"))
                            {
                                if (form.ShowDialog() == DialogResult.OK)
                                {
                                    switch (form.ReturnValue)
                                    {
                                        case 0:
                                            SchetActFileType = "ReCreate";
                                            break;
                                        case 1:
                                            SchetActFileType = "ReCreateActFileWithoutName";
                                            break;
                                        case 2:
                                            SchetActFileType = "Again";
                                            break;
                                    }
                                }
                                else
                                    SchetActFileType = "Cancel";
                            }
                        }
                        else if (SchetActFileType == null && saFile != null)
                        {
                            // Any other bill with an existing file is rebuilt without asking; a
                            // bill with no file and no dialog keeps a null mode.
                            SchetActFileType = "ReCreate";
                        }

                        // Stored even when null, so the choice carries over to later bills in the
                        // batch.
                        process.GetHeadProcess().SetParameterValue("CreateSchetActFileType", SchetActFileType);
                        // A cancelled choice stops this bill and, since it is cached, every later
                        // bill of the batch.
                        if (SchetActFileType == "Cancel")
                        {
                            process.SendOnServer = false;
                            break;
                        }
                        int count;
                        // Returns the target folder and sets count; an empty path skips writing
                        // and the messages, though the mode is already cached.
                        string createSchetActPath = Utils.GetPathParamFromProcess(process, "CreateSchetActPath", out count);
                        // Taken from the head process's Count and decremented below; the value
                        // after the decrement picks which message is shown.
                        int processesCount = process.GetHeadProcess().Count;
                        
                        if (createSchetActPath != string.Empty)
                        {
                            string actName = string.Empty;
                            processesCount--;
                            string ActName_ = string.Empty;
                            // A non-empty protocol name setting is parsed as an expression and
                            // evaluated against the bill to give the file name; for MTR_SCHET_IN
                            // and MTR_SCHET_CORRECT it is not used.
                            if (!comSets.MtrProtocolName.IsNull() && comSets.MtrProtocolName.AsString() != string.Empty && schet.GetEntityType() != "IES.MTR_SCHET_IN" && schet.GetEntityType() != "IES.MTR_SCHET_CORRECT")
                            {
                                // Fill gathers into catcher the property paths the expression
                                // reads, and these are loaded before CalculationValue evaluates it
                                // on the bill.
                                GEst.Expression.Lexem actDataFileNameLexem = (GEst.Expression.Lexem)GEst.Expression.LexemParser.Parse(comSets.MtrProtocolName.AsString());
                                VisitComplexCase.XPath catcher = new VisitComplexCase.XPath();
                                FillPropertyValuesVisitor.Fill(actDataFileNameLexem, catcher);
                                schet.AssureSecondaryState(catcher);
                                schet.ReadFromDatabase(false);
                                ActName_ = actDataFileNameLexem.CalculationValue(schet).ToString();
                            }
                            // "Again" writes the stored bytes under the stored name and does not
                            // build anything new.
                            if (SchetActFileType == "Again" && saFile != null)
                            {
                                File.WriteAllBytes(System.IO.Path.Combine(createSchetActPath, saFile.Name.AsString()), (byte[])saFile.Content.Value);
                                ActName_ = saFile.Name.AsString();
                            }
                            else if (comSets.MoMtrActType.AsInt() == 0 || schet.GetEntityType() == "IES.MTR_SCHET_IN" || schet.GetEntityType() == "IES.MTR_SCHET_CORRECT")
                            {
                                // Returns generated contents keyed by file name; the key becomes
                                // the name only when no protocol name was computed.
                                Dictionary<string, byte[]> actBytes = SchetActXmlProcesss.Run(schet, true, SchetActFileType);
                                foreach (var actByte in actBytes)
                                {
                                    if (string.IsNullOrEmpty(ActName_))
                                        ActName_ = actByte.Key;
                                    File.WriteAllBytes(System.IO.Path.Combine(createSchetActPath, ActName_), actByte.Value);
                                    // The act file record is created or updated only when exactly
                                    // one content was produced.
                                    if (actBytes.Count == 1)
                                    {
                                        if (saFile == null)
                                        {
                                            // A new record is linked to a clone of the bill rather
                                            // than to the bill object itself.
                                            saFile = (IXRARIX.Entities.SCHET_ACT_FILE)VisitComplexCase.Create("IES.SCHET_ACT_FILE", true);
                                            saFile.Schet = (IXRARIX.Entities.SCHET)schet.Clone(null);
                                        }
                                        saFile.Name.SetString(ActName_);
                                        saFile.Content.SetValue(actByte.Value);
                                        saFile.CreateDateTime.SetDateTime(DateTime.Now);
                                        saFile.Save();
                                    }
                                }
                                actName = ActName_;
                            }
                            else if (comSets.MoMtrActType.AsInt() == 1)
                            {
                                string actFileName;
                                // Builds the act for signing; when no protocol name was computed,
                                // the name is the act file's name without its extension plus
                                // ".zip", for example "A.xml" gives "A.zip".
                                byte[] act = SchetActXmlProcesss.GetActForSign(schet, out actFileName, SchetActFileType);
                                if (string.IsNullOrEmpty(ActName_))
                                    ActName_ = System.IO.Path.GetFileNameWithoutExtension(actFileName) + ".zip";
                                File.WriteAllBytes(System.IO.Path.Combine(createSchetActPath, ActName_), act);
                                // For CreateToSMO the file is written to disk but not saved as the
                                // bill's act file.
                                if (SchetActFileType != "CreateToSMO")
                                {
                                    if (saFile == null)
                                    {
                                        saFile = (IXRARIX.Entities.SCHET_ACT_FILE)VisitComplexCase.Create("IES.SCHET_ACT_FILE", true);
                                        saFile.Schet = (IXRARIX.Entities.SCHET)schet.Clone(null);
                                    }
                                    saFile.Name.SetString(ActName_);
                                    saFile.Content.SetValue(act);
                                    saFile.CreateDateTime.SetDateTime(DateTime.Now);
                                    saFile.Save();
                                }
                                actName = ActName_;
                            }
                            // A head Count of 1 drops to 0 and shows the total count message built
                            // from count and ActName; a Count of 0 drops to -1 and shows the
                            // single-file message with the last name.
                            if (processesCount == 0)
                            {
                                MessageBox.Show("Успешно сохранено " + count + " " + ActName + "ов!", $"Сохранение {ActName}ов");
                            }
                            if (processesCount == -1)
                            {
                                MessageBox.Show($"{ActName} {actName} успешно сохранен!", $"Сохранение {ActName}ов");
                            }
                        }
                        process.SendOnServer = false;
                        break;
                    }
                // Runs expertise on a bill, either plainly or with criteria groups the user picks
                // once per batch, and opens the resulting act in a form.
                case "ReestrBaseExpertise":
                    {
                        // A direct cast; any object that is not a SCHET throws here.
                        IXRARIX.Entities.SCHET schet = (IXRARIX.Entities.SCHET)process.Object;
                        if (!ExpertiseSchetByGroup)
                        {
                            RaldaVia.Common.Process headProc = process.GetHeadProcess();
                            // Running tally kept on the head process, going 1, 2, 3 across the
                            // batch; it is compared with the head's Count to set the progress
                            // indication.
                            int? Count = headProc.GetParameterValue("Count") as int?;
                            if (Count == null)
                            {
                                Count = 1;
                            }
                            else
                            {
                                Count = Count + 1;
                            }
                            headProc.SetParameterValue("Count", Count);
                            bool proccessExpertise = false;
                            // An MTR_SCHET_IN with any corrected bills is refused with a message;
                            // every other bill goes on to expertise.
                            if (process.Object is IXRARIX.Entities.MTR_SCHET_IN)
                            {
                                IXRARIX.Entities.MTR_SCHET_IN schetMTRin = (IXRARIX.Entities.MTR_SCHET_IN)process.Object;
                                schetMTRin.AssureSecondaryState(new VisitComplexCase.XPath());
                                schetMTRin.AddExpandPath(IXRARIX.Entities.SCHET.sicCorrectSchets);
                                schetMTRin.ReadFromDatabase();
                                if (((IXRARIX.Entities.SCHET)schetMTRin).CorrectSchets.Count == 0)
                                {
                                    proccessExpertise = true;
                                }
                            }
                            else
                            {
                                proccessExpertise = true;
                            }

                            if (proccessExpertise)
                            {
                                Process iProcess = new Process("ExpertiseSchet", schet);
                                // The third argument is true only when the tally equals the head
                                // process's Count.
                                iProcess.SetIndicationMode(true, true, Count == headProc.Count, 100, "Экспертиза МЭК...");
                                // Runs the process and takes its result for iProcess; anything
                                // that is not a SCHET_ACT opens nothing.
                                IXRARIX.Entities.SCHET_ACT retschet = iProcess.Run()[iProcess] as IXRARIX.Entities.SCHET_ACT;
                                if (retschet != null)
                                {
                                    StandardClientModule.AddAndChangeForm(retschet, false, Context, this, null);
                                }
                            }
                            else
                            {
                                System.Windows.Forms.MessageBox.Show("У счета имеются исправленные счета", "Экспертиза");
                            }
                        }
                        else
                        {
                            // Group mode keeps three head parameters across the batch: the tally,
                            // the chosen criteria groups and the answer about recreating the act.
                            RaldaVia.Common.Process headProc = process.GetHeadProcess();
                            int? Count = headProc.GetParameterValue("Count") as int?;
                            string ReCreateActParam = headProc.GetParameterValue("ReCreateActParam") as string;
                            // Null only before the first successful choice; the groups are then
                            // reused for every later bill.
                            List<VisitComplexCase> criteriaGroups = headProc.GetParameterValue("CriteriaGroupsList") as List<VisitComplexCase>;
                            if (criteriaGroups == null)
                            {
                                COMPANY_SETTINGS comSets = CompanySettingsHolder.CurrentHolder.GetValues()[0];
                                // Active groups for the SCHET entity type with ExpertiseType 1, 2
                                // or 6, and also 5 for an OMS bill that is not a TEMP bill when
                                // the setting allows it.
                                ContextDataList context = new ContextDataList("IES.CRITERIA_GROUP");
                                context.AddCriteriaPath(IXRARIX.Entities.CRITERIA_GROUP.GetCriteriaPathCollection(false));
                                ConditionContext cntx = new ConditionContext(GEst.Expression.LogicalOperation.Or);
                                cntx.Add(new FilterItem(IXRARIX.Entities.CRITERIA_GROUP.sichExpertiseType, new EA_Single(1)));
                                cntx.Add(new FilterItem(IXRARIX.Entities.CRITERIA_GROUP.sichExpertiseType, new EA_Single(2)));
                                if (schet is IXRARIX.Entities.OMS_SCHET && !(schet is IXRARIX.Entities.TEMP_SCHET) && comSets.IsCreateMedicalExpertiseByMek.AsBool())
                                    cntx.Add(new FilterItem(IXRARIX.Entities.CRITERIA_GROUP.sichExpertiseType, new EA_Single(5)));
                                cntx.Add(new FilterItem(IXRARIX.Entities.CRITERIA_GROUP.sichExpertiseType, new EA_Single(6)));
                                ConditionContext condEntities = new ConditionContext();
                                condEntities.Add(cntx);
                                // Compares the group's entity with the concrete model type behind
                                // the SCHET description.
                                condEntities.Add(new FilterItem(IXRARIX.Entities.CRITERIA_GROUP.sipEntities, new EA_Single(VisitComplexCase.GetDescription("IES.SCHET").GetConcreteModelEntityType())));
                                condEntities.Add(new FilterItem(IXRARIX.Entities.CRITERIA_GROUP.siaIsActive, new EA_Single(true)));
                                context.Condition = condEntities;

                                DataList dlCriteriaGroups = context.Find();
                                SelectItemsByCheckForm formSelectGroup = new SelectItemsByCheckForm(dlCriteriaGroups, "Отметьте необходимые группы фильтров экспертизы для счёта");
                                // Stops when there are no groups, the form is not confirmed or
                                // nothing is checked; nothing is stored in that case, so the next
                                // bill shows the form again.
                                if ((dlCriteriaGroups.Count == 0 || formSelectGroup.ShowDialog() != DialogResult.OK) || (formSelectGroup.Result == null || formSelectGroup.Result.Count == 0))
                                {
                                    process.SendOnServer = false;
                                    break;
                                }
                                criteriaGroups = formSelectGroup.Result;
                            }
                            // Asks whether to recreate the existing act; kept as the string "true"
                            // or "false" rather than a bool.
                            if (ReCreateActParam == null)
                            {
                                var answer = System.Windows.Forms.MessageBox.Show("Пересоздать существующий акт МЭК", "Внимание", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                                if (answer == DialogResult.Yes)
                                    ReCreateActParam = "true";
                                else
                                    ReCreateActParam = "false";
                            }
                            // Counted only after both dialogs pass, so a bill stopped at the group
                            // form does not raise the tally.
                            if (Count == null)
                            {
                                Count = 1;
                            }
                            else
                            {
                                Count = Count + 1;
                            }
                            // All three values are written back together, after the tally has been
                            // raised.
                            headProc.SetParameterValue("Count", Count);
                            headProc.SetParameterValue("CriteriaGroupsList", criteriaGroups);
                            headProc.SetParameterValue("ReCreateActParam", ReCreateActParam);
                            bool proccessExpertise = false;
                            if (process.Object is IXRARIX.Entities.MTR_SCHET_IN)
                            {
                                IXRARIX.Entities.MTR_SCHET_IN schetMTRin = (IXRARIX.Entities.MTR_SCHET_IN)process.Object;
                                schetMTRin.AssureSecondaryState(new VisitComplexCase.XPath());
                                schetMTRin.AddExpandPath(IXRARIX.Entities.SCHET.sicCorrectSchets);
                                schetMTRin.ReadFromDatabase();
                                if (((IXRARIX.Entities.SCHET)schetMTRin).CorrectSchets.Count == 0)
                                {
                                    proccessExpertise = true;
                                }
                            }
                            else
                            {
                                proccessExpertise = true;
                            }

                            if (proccessExpertise)
                            {
                                // Passes the chosen groups and the recreate answer, under the same
                                // keys, to the expertise process.
                                Process iProcess = new Process("ExpertiseSchetByGroup", schet);
                                iProcess.SetParameterValue("CriteriaGroupsList", criteriaGroups);
                                iProcess.SetParameterValue("ReCreateActParam", ReCreateActParam);
                                iProcess.SetIndicationMode(true, true, Count == headProc.Count, 100, "Экспертиза МЭК...");
                                IXRARIX.Entities.SCHET_ACT retschet = iProcess.Run()[iProcess] as IXRARIX.Entities.SCHET_ACT;
                                if (retschet != null)
                                {
                                    StandardClientModule.AddAndChangeForm(retschet, false, Context, this, null);
                                }
                            }
                            else
                            {
                                System.Windows.Forms.MessageBox.Show("У счета имеются исправленные счета", "Экспертиза");
                            }
                        }
                        process.SendOnServer = false;
                        break;
                    }
                // Runs the repeat expertise for a bill from an MO, then opens the medical request
                // it creates.
                case "ReestrReMek":
                    {
                        IXRARIX.Entities.SCHET schet = (IXRARIX.Entities.SCHET)process.Object;
                        RaldaVia.Common.Process headProc = process.GetHeadProcess();
                        // The tally is raised before any check, so refused bills still count
                        // toward the Count == headProc.Count test.
                        int? Count = headProc.GetParameterValue("Count") as int?;
                        if (Count == null)
                        {
                            Count = 1;
                        }
                        else
                        {
                            Count = Count + 1;
                        }
                        headProc.SetParameterValue("Count", Count);
                        process.SendOnServer = false;
                        // Only MTR_SCHET_LPU and OMS_SCHET objects pass; the object is then cast
                        // to OMS_SCHET.
                        if (process.Object is IXRARIX.Entities.MTR_SCHET_LPU || process.Object is IXRARIX.Entities.OMS_SCHET)
                        {
                            var omsschet = (IXRARIX.Entities.OMS_SCHET)process.Object;
                            omsschet.AssureSecondaryState(new VisitComplexCase.XPath(new Path(IXRARIX.Entities.OMS_SCHET.sipMedicalRequestRemek)));
                            omsschet.ReadFromDatabase(false);
                            if (omsschet.MedicalRequestRemek != null)
                            {
                                // A clone of the linked request is loaded with its acts; if any
                                // act exists, the user is told to delete them and start again, and
                                // nothing runs.
                                var medicalRequest = (IXRARIX.Entities.MEDICAL_REQUEST)omsschet.MedicalRequestRemek.Clone(null);
                                medicalRequest.AssureSecondaryState(new VisitComplexCase.XPath(new Path(IXRARIX.Entities.MEDICAL_REQUEST.sicMedicalActs)));
                                medicalRequest.ReadFromDatabase(false);
                                if (medicalRequest.MedicalActs.Count > 0)
                                {
                                    System.Windows.Forms.MessageBox.Show("У данного счёта есть медицинская заявка с актами, удалите акты и запустите процесс повторного МЭК еще раз.", "Повторный МЭК");
                                    break;
                                }
                            }
                            Process iProcess = new Process("ExpertiseSchet", schet);
                            // ExpertiseSchet is reused here; ParentProcessName carries this case's
                            // name into the process, and the result is read as a MEDICAL_REQUEST
                            // instead of an act.
                            iProcess.SetParameterValue("ParentProcessName", process.Name);
                            iProcess.SetIndicationMode(true, true, Count == headProc.Count, 100, "Повторный МЭК...");
                            var createdMedicalRequest = iProcess.Run()[iProcess] as IXRARIX.Entities.MEDICAL_REQUEST;
                            if (createdMedicalRequest == null)
                                break;
                            StandardClientModule.AddAndChangeForm(createdMedicalRequest, false, Context, this, null);
                        }
                        else
                        {
                            System.Windows.Forms.MessageBox.Show("Повторный МЭК разрешён только для счетов от МО", "Повторный МЭК");
                        }
                        break;
                    }
                // Chooses a form class by the entity's description name and opens it through a
                // child COMMAND_OPEN_FORM process; names not listed open nothing.
                case "COMMAND_OPEN_FORM":
                    {
                        GEst.UI.Common.IForm form = null;
                        if (visitComplexCase != null)
                        {
                            string name = visitComplexCase.Description.Name;
                            switch (name)
                            {
                                case "IES.FMO_SCHET":
                                    form = new SchetForm();
                                    break;
                                case "IES.SCHET_ACT":
                                    form = new SchetActForm();
                                    // Act forms are forced read-only.
                                    form.ForceReadOnly = true;
                                    break;
                                case "IES.SCHET_DOCUMENT":
                                    {
                                        // A document has no form: its file is fetched and opened
                                        // directly when one is returned.
                                        var schetDocument = IXRARIX.Entities.Utils.OpenDocument((IXRARIX.Entities.SCHET_DOCUMENT)process.Object);
                                        if (schetDocument != null)
                                            GEst.Client.ClientFile.OpenFileSimple(schetDocument.GetFileName(), schetDocument.GetData());

                                        break;
                                    }
                                case "IES.SCHET_ACT_ITEM":
                                    {
                                        // An act item opens the form of its accomplished case
                                        // instead of its own, through a child process.
                                        var actItem = (IXRARIX.Entities.SCHET_ACT_ITEM)process.Object;
                                        actItem.AssureSecondaryState(new VisitComplexCase.XPath(IXRARIX.Entities.SCHET_ACT_ITEM.sipSchetSluchAccomplished));
                                        actItem.ReadFromDatabase();
                                        process.Add(StandardClientModule.GetAddAndChangeFormProcess(actItem.SchetSluchAccomplished, true, Context, this, null));
                                        break;
                                    }
                                case "IES.SCHET_SLUCH_ACCOMPLISHED":
                                case "IES.FMO_SCHET_SLUCH_ACCOMPLISHED":
                                    form = new SchetSluchAccomplishedForm();
                                    break;
                                case "IES.SCHET_SLUCH_CONS":
                                    form = new SchetSluchConsForm();
                                    break;
                                case "IES.SCHET_SLUCH_ONK_DIAG":
                                    form = new SchetSluchOnkDiagForm();
                                    break;
                                case "IES.SCHET_SLUCH_ONK_PROT":
                                    form = new SchetSluchOnkProtForm();
                                    break;
                                case "IES.SCHET_USL_NAPR":
                                    form = new SchetUslNaprForm();
                                    break;
                                case "IES.SCHET_USL_ONK":
                                    form = new SchetUslOnkForm();
                                    break;
                                case "IES.SCHET_USL_ONK_LEK_PR":
                                    form = new SchetUslOnkLekPrForm();
                                    break;
                                case "IES.SCHET_USL_ONK_LEK_PR_DATE":
                                    form = new SchetUslOnkLekPrDateForm();
                                    break;
                                case "IES.SCHET_ZAP":
                                case "IES.OMS_SCHET_ZAP":
                                case "IES.MTR_SCHET_ZAP":
                                case "IES.FMO_SCHET_ZAP":
                                    form = new SchetZapForm();
                                    break;
                                case "IES.OMS_SCHET_SLUCH":
                                case "IES.FMO_SCHET_SLUCH":
                                    form = new OmsSchetSluchForm();
                                    break;
                                case "IES.MTR_SCHET_SLUCH":
                                    form = new MtrSchetSluchForm();
                                    break;
                                case "IES.OMS_SCHET_USL":
                                case "IES.MTR_SCHET_USL":
                                    form = new SchetUslForm();
                                    break;
                                case "IES.MR_USL_N":
                                case "IES.SCHET_SLUCH_LEK_PR":
                                case "IES.SCHET_USL_MED_DEV":
                                    // These entity types use the generic automatic form in
                                    // read-only mode.
                                    form = new RaldaVia.Client.AutoDataForm();
                                    form.ForceReadOnly = true;
                                    break;
                                case "IES.FMO_NPR":
                                    form = new RaldaVia.Client.AutoDataForm();
                                    form.ForceReadOnly = true;
                                    break;
                            }
                        }
                        // The data is bound only after a form was chosen; the document and act
                        // item branches leave form null and add nothing here.
                        if (form != null)
                        {
                            form.Data = visitComplexCase;
                            process.Add(new Process("COMMAND_OPEN_FORM", form));
                        }
                        process.SendOnServer = false;
                        break;
                    }
                // Opens the act of a bill: the SchetAct for OMS and MTR bills, the OuterAct for an
                // MTR_SCHET_OUT.
                case "OpenReestrAct":
                    {
                        IXRARIX.Entities.OMS_SCHET omsSchet = process.Object as IXRARIX.Entities.OMS_SCHET;
                        if (omsSchet != null)
                        {
                            omsSchet.AssureSecondaryState(new VisitComplexCase.XPath(IXRARIX.Entities.SCHET.silSchetAct));
                            omsSchet.ReadFromDatabase();
                            if (omsSchet.SchetAct != null)
                                process.Add(StandardClientModule.GetAddAndChangeFormProcess(omsSchet.SchetAct, false, Context));
                        }
                        else
                        {
                            // MTR_SCHET_OUT is tested before MTR_SCHET, so an object matching both
                            // types opens its OuterAct.
                            if (process.Object is IXRARIX.Entities.MTR_SCHET_OUT mtrSchetOut)
                            {
                                mtrSchetOut.AssureSecondaryState(new VisitComplexCase.XPath(IXRARIX.Entities.SCHET.silOuterAct));
                                mtrSchetOut.ReadFromDatabase();
                                if (mtrSchetOut.OuterAct != null)
                                    process.Add(StandardClientModule.GetAddAndChangeFormProcess(mtrSchetOut.OuterAct, false, Context));
                            }
                            else if (process.Object is IXRARIX.Entities.MTR_SCHET mtrSchet)
                            {
                                mtrSchet.AssureSecondaryState(new VisitComplexCase.XPath(IXRARIX.Entities.SCHET.silSchetAct));
                                mtrSchet.ReadFromDatabase();
                                if (mtrSchet.SchetAct != null)
                                    process.Add(StandardClientModule.GetAddAndChangeFormProcess(mtrSchet.SchetAct, false, Context));
                            }
                        }
                        process.SendOnServer = false;
                    }
                    break;
                // For an OMS case, computes its tariffs through the one-case expertise process and
                // shows them in a calculation form.
                case SchetSluchCalculate:
                    {
                        IXRARIX.Entities.OMS_SCHET_SLUCH sluch = process.Object as IXRARIX.Entities.OMS_SCHET_SLUCH;
                        if (sluch != null)
                        {
                            List<TariffItem> tariffList = ExpertiseOneSluchProcess.Run(sluch);
                            StandardClientModule.ShowDataForm(
                                new CalculateSluchForm
                                {
                                    TariffList = tariffList
                                },
                                true
                                );
                        }
                        process.SendOnServer = false;
                    }
                    break;
                // Recalculates a bill by its ID; MTR_SCHET_OUT is tested first and uses the outer
                // recalculation.
                case "Recalc":
                    {
                        IXRARIX.Entities.MTR_SCHET_OUT mtr_schet = process.Object as IXRARIX.Entities.MTR_SCHET_OUT;
                        if (mtr_schet != null)
                        {
                            // SendOnServer is cleared only when the object is a SCHET; any other
                            // object leaves it unchanged.
                            process.SendOnServer = false;
                            IXRARIX.Processes.SchetReestrProcess.SchetOuterRecalcRun(mtr_schet.SchetID.AsLong());
                        }
                        else
                        {
                            IXRARIX.Entities.SCHET schet = process.Object as IXRARIX.Entities.SCHET;
                            if (schet != null)
                            {
                                process.SendOnServer = false;
                                IXRARIX.Processes.SchetReestrProcess.SchetRecalcRun(schet.SchetID.AsLong());
                            }
                        }
                        break;
                    }
                // Reimports a bill from its source file after a confirmation asked for each bill;
                // a refusal only clears SendOnServer.
                case "ReloadSchet":
                    {
                        if (System.Windows.Forms.MessageBox.Show("Вы уверены, что хотите перезагрузить счет?", "Внимание", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                        {
                            IXRARIX.Entities.SCHET schet = (IXRARIX.Entities.SCHET)process.Object;
                            schet.AssureSecondaryState(new VisitComplexCase.XPath());
                            schet.AddExpandPath(new Path(IXRARIX.Entities.SCHET.silSchetFile, RaldaVia.Entities.FILE.siaName));
                            schet.ReadFromDatabase();
                            // Both a file link and its content are needed; otherwise an error
                            // message says the source file was not found.
                            byte[] schetFile = schet.SchetFile != null ? RaldaVia.Processes.GetFileContentProcess.Run(schet.SchetFile) : null;
                            if (schetFile != null)
                            {
                                // Builds an import object from the stored bytes and the file's
                                // name without its folder.
                                PROCESS_IMPORT_OBJECT importProcess = (PROCESS_IMPORT_OBJECT)VisitComplexCase.Create("IES.PROCESS_IMPORT_OBJECT", true);
                                importProcess.LoadFile(schetFile, false);
                                importProcess.Filename.SetString(System.IO.Path.GetFileName(schet.SchetFile.Name.AsString()));
                                // LoadType is always LM_SCHET_LPU; LoadMode follows the bill's
                                // entity name, and a name not listed leaves LoadMode unset.
                                importProcess.LoadFrom.SetInt((int)PROCESS_IMPORT_OBJECT.FromWhere.FW_IES);
                                importProcess.LoadType.SetInt((int)PROCESS_IMPORT_OBJECT.LoadModes.LM_SCHET_LPU);
                                var schetClassType = process.Object.Description.Name;
                                switch (schetClassType)
                                {
                                    case "IES.MTR_SCHET_LPU":
                                        importProcess.LoadMode.SetInt((int)PROCESS_IMPORT_OBJECT.LoadModes.LM_MTR_SCHET_LPU);
                                        break;
                                    case "IES.MTR_SCHET_IN":
                                        importProcess.LoadMode.SetInt((int)PROCESS_IMPORT_OBJECT.LoadModes.LM_MTR_SCHET_IN);
                                        break;
                                    case "IES.MTR_SCHET_CORRECT":
                                        importProcess.LoadMode.SetInt((int)PROCESS_IMPORT_OBJECT.LoadModes.LM_MTR_SCHET_IN);
                                        break;
                                    case "IES.OMS_SCHET":
                                        importProcess.LoadMode.SetInt((int)PROCESS_IMPORT_OBJECT.LoadModes.LM_SCHET_LPU);
                                        break;
                                }

                                // An imported object opens in a form; otherwise any produced files
                                // are saved under the "ReloadSchetPath" setting.
                                QueueResult queueResult = IXRARIX.Processes.ImportDataProcess.Run(importProcess);
                                if (queueResult != null && queueResult.obj != null)
                                {
                                    StandardClientModule.AddAndChangeForm(queueResult.obj, false, Context, this, null);
                                }
                                else
                                if (queueResult != null && queueResult.Files.Count > 0)
                                    Utils.SaveFilesOnDisk(queueResult, null, "ReloadSchetPath", null);
                            }
                            else
                            {
                                System.Windows.Forms.MessageBox.Show("Не найден исходный файл счета", "Ошибка");
                            }
                        }
                        process.SendOnServer = false;
                        break;
                    }
                // Writes a bill's source file to a folder chosen through the process parameters
                // and reports the result once.
                case "UnloadSchet":
                    {
                        int count;
                        string createSchetUnloadPath = Utils.GetPathParamFromProcess(process, "CreateSchetUnloadPath", out count);
                        // Starts from the count returned for the path, unlike CreateSchetAct,
                        // which starts from the head's Count; 1 drops to 0 and shows the total
                        // message, 0 drops to -1 and shows the single-bill message.
                        int processesCount = count;

                        if (createSchetUnloadPath != string.Empty)
                        {
                            processesCount--;
                            IXRARIX.Entities.SCHET schet = (IXRARIX.Entities.SCHET)process.Object;
                            schet.AssureSecondaryState(new VisitComplexCase.XPath());
                            schet.AddExpandPath(new Path(IXRARIX.Entities.SCHET.silSchetFile, RaldaVia.Entities.FILE.siaName));
                            schet.ReadFromDatabase();
                            if (schet.SchetFile != null)
                            {
                                byte[] schetFile = RaldaVia.Processes.GetFileContentProcess.Run(schet.SchetFile);
                                // The file is written under its stored name in upper case.
                                string fileName = schet.SchetFile.Name.AsString().ToUpper();
                                if (schetFile != null)
                                {
                                    File.WriteAllBytes(System.IO.Path.Combine(createSchetUnloadPath, fileName), schetFile);
                                }
                                else {
                                    System.Windows.Forms.MessageBox.Show("Не найден исходный файл счета", "Ошибка");
                                } 
                            }
                            else {
                                System.Windows.Forms.MessageBox.Show("Отсутствует ссылка на файл счета", "Ошибка");
                            }
                            // The result messages are shown even after an error message for a
                            // missing file or link.
                            if (processesCount == 0)
                            {
                                System.Windows.Forms.MessageBox.Show($"Успешно выгружено {count} счетов!", "Выгрузка счетов");
                            }
                            if (processesCount == -1)
                            {
                                System.Windows.Forms.MessageBox.Show("Счет успешно выгружен!", "Выгрузка счетов");
                            }
                        }
                        process.SendOnServer = false;
                        break;
                    }
                // Opens the main view of the case's main case; a case without one opens nothing.
                case "GoToSluchMain":
                    {
                        IXRARIX.Entities.SCHET_SLUCH sluch = (IXRARIX.Entities.SCHET_SLUCH)process.Object;
                        sluch.AssureSecondaryState(new VisitComplexCase.XPath());
                        sluch.AddExpandPath(IXRARIX.Entities.SCHET_SLUCH.sipSchetSluchMain);
                        sluch.ReadFromDatabase();
                        if (sluch.SchetSluchMain != null)
                            process.Add(StandardClientModule.ShowMainViewForm(sluch.SchetSluchMain.Clone(null)));
                        process.SendOnServer = false;
                        break;
                    }
                // Loads main case → record → bill and opens the main view of that bill.
                case "GoToSchetMain":
                    {
                        IXRARIX.Entities.SCHET_SLUCH sluch = (IXRARIX.Entities.SCHET_SLUCH)process.Object;
                        sluch.AssureSecondaryState(new VisitComplexCase.XPath());
                        sluch.AddExpandPath(new Path(IXRARIX.Entities.SCHET_SLUCH.sipSchetSluchMain,IXRARIX.Entities.SCHET_SLUCH.sipSchetZap,IXRARIX.Entities.SCHET_ZAP.sipSchet));
                        sluch.ReadFromDatabase();
                        if (sluch.SchetSluchMain != null)
                            process.Add(StandardClientModule.ShowMainViewForm(sluch.SchetSluchMain.SchetZap.Schet.Clone(null)));
                        process.SendOnServer = false;
                        break;
                    }
                // Runs expertise on a single case with criteria groups chosen once per batch, then
                // opens the returned act.
                case ExpertiseSluch:
                    {
                        IXRARIX.Entities.SCHET_SLUCH sluch = (IXRARIX.Entities.SCHET_SLUCH)process.Object;
                        sluch.AssureSecondaryState(new VisitComplexCase.XPath());
                        sluch.AddExpandPath(new Path(IXRARIX.Entities.SCHET_SLUCH.sipSchetZap,
                            IXRARIX.Entities.SCHET_ZAP.sipSchet, IXRARIX.Entities.SCHET.silSchetAct));
                        sluch.ReadFromDatabase();
                        Process headProc = process.GetHeadProcess();
                        int? Count = headProc.GetParameterValue("Count") as int?;
                        // Cached under "CriteriaGroups", a different key from the bill expertise's
                        // "CriteriaGroupsList", but passed to the process as "CriteriaGroupsList".
                        List<VisitComplexCase> criteriaGroups = headProc.GetParameterValue("CriteriaGroups") as List<VisitComplexCase>;
                        if (criteriaGroups == null)
                        {
                            ContextDataList context = new ContextDataList("IES.CRITERIA_GROUP");
                            context.AddCriteriaPath(IXRARIX.Entities.CRITERIA_GROUP.GetCriteriaPathCollection(false));
                            ConditionContext cntx = new ConditionContext(GEst.Expression.LogicalOperation.Or);
                            // Only ExpertiseType 1 and 2 are offered here, with the same entity
                            // and active filters as the bill expertise.
                            cntx.Add(new FilterItem(IXRARIX.Entities.CRITERIA_GROUP.sichExpertiseType, new EA_Single(1)));
                            cntx.Add(new FilterItem(IXRARIX.Entities.CRITERIA_GROUP.sichExpertiseType, new EA_Single(2)));
                            ConditionContext condEntities = new ConditionContext();
                            condEntities.Add(cntx);
                            condEntities.Add(new FilterItem(IXRARIX.Entities.CRITERIA_GROUP.sipEntities, new EA_Single(VisitComplexCase.GetDescription("IES.SCHET").GetConcreteModelEntityType())));
                            condEntities.Add(new FilterItem(IXRARIX.Entities.CRITERIA_GROUP.siaIsActive, new EA_Single(true)));
                            context.Condition = condEntities;

                            DataList dlCriteriaGroups = context.Find();
                            SelectItemsByCheckForm formSelectGroup = new SelectItemsByCheckForm(dlCriteriaGroups, "Отметьте необходимые группы МЭК для случая");
                            if ((dlCriteriaGroups.Count == 0 || formSelectGroup.ShowDialog() != DialogResult.OK) || (formSelectGroup.Result == null || formSelectGroup.Result.Count == 0))
                            {
                                process.SendOnServer = false;
                                break;
                            }
                            criteriaGroups = formSelectGroup.Result;
                        }
                        if (Count == null)
                        {
                            Count = 1;
                        }
                        else
                        {
                            Count = Count + 1;
                        }
                        headProc.SetParameterValue("Count", Count);
                        headProc.SetParameterValue("CriteriaGroups", criteriaGroups);
                        bool proccessExpertise = false;
                        // The corrected-bills check runs on the case's bill, which was loaded by
                        // the expand path above.
                        if (sluch.SchetZap.Schet is IXRARIX.Entities.MTR_SCHET_IN)
                        {
                            IXRARIX.Entities.MTR_SCHET_IN schetMTRin = (IXRARIX.Entities.MTR_SCHET_IN)sluch.SchetZap.Schet;
                            schetMTRin.AssureSecondaryState(new VisitComplexCase.XPath());
                            schetMTRin.AddExpandPath(IXRARIX.Entities.SCHET.sicCorrectSchets);
                            schetMTRin.ReadFromDatabase();
                            if (((IXRARIX.Entities.SCHET)schetMTRin).CorrectSchets.Count == 0)
                            {
                                proccessExpertise = true;
                            }
                        }
                        else
                        {
                            proccessExpertise = true;
                        }

                        if (proccessExpertise)
                        {
                            // The Count == headProc.Count test is the same as in the bill
                            // expertise.
                            Process iProcess = new Process("ExpertiseSluch", sluch);
                            iProcess.SetParameterValue("CriteriaGroupsList", criteriaGroups);
                            iProcess.SetIndicationMode(true, true, Count == headProc.Count, 100, "Экспертиза МЭК...");
                            IXRARIX.Entities.SCHET_ACT retschet = iProcess.Run()[iProcess] as IXRARIX.Entities.SCHET_ACT;
                            if (retschet != null)
                            {
                                StandardClientModule.AddAndChangeForm(retschet, false, Context, this, null);
                            }
                        }
                        else
                        {
                            System.Windows.Forms.MessageBox.Show("У счета имеются исправленные счета", "Экспертиза");
                        }
                        process.SendOnServer = false;
                        break;
                    }
                // Sends the answer files again for the integration queue item linked to a bill
                // through its load history.
                case SendAnswerFilesBySchet:
                    {
                        if (process.Object is IXRARIX.Entities.SCHET schet)
                        {
                            schet.AssureSecondaryState(new VisitComplexCase.XPath());
                            schet.AddExpandPath(new Path(IXRARIX.Entities.SCHET.sipSchetLoadHistory, IXRARIX.Entities.LOAD_HISTORY.sipIntegrationQueue));
                            schet.ReadFromDatabase();
                            // Reads the queue through load history → queue; a bill without one
                            // sends nothing.
                            var queue = schet.GetValue(new Path(IXRARIX.Entities.SCHET.sipSchetLoadHistory, IXRARIX.Entities.LOAD_HISTORY.sipIntegrationQueue)) as IXRARIX.Entities.INTEGRATION_QUEUE;
                            if (queue != null)
                            {
                                queue.AssureSecondaryState(new VisitComplexCase.XPath());
                                // Loads files attached to the queue item, to its responses and to
                                // its signatures before the answer is generated.
                                queue.AddExpandPath(RaldaVia.Entities.FILE.sicAttachedFiles);
                                queue.AddExpandPath(new Path(IXRARIX.Entities.INTEGRATION_QUEUE.sicQueueResponses,
                                                             RaldaVia.Entities.FILE.sicAttachedFiles));
                                queue.AddExpandPath(new Path(IXRARIX.Entities.INTEGRATION_QUEUE.sicQueueSignatures,
                                                             RaldaVia.Entities.FILE.sicAttachedFiles));
                                queue.ReadFromDatabase();
                                // Passes a clone of the bill together with the loaded queue item.
                                IXRARIX.Processes.SupportProcess.GenerateResponseRun(schet.Clone(null), queue, null, true);
                            }
                        }
                        process.SendOnServer = false;

                        break;
                    }
            }
        }

        /// <summary>
        /// Filter for the reason lookups: errors linked to a deny reason entry whose end date is
        /// either missing or no earlier than a fixed cutoff date.
        /// </summary>
        private ConditionContext getF014Criteria()
        {
            ConditionContext expCriteria = new ConditionContext();
            // The third FilterItem argument is set the same way as in the medical expertise filter
            // of ApplyComponents.
            expCriteria.Add(new GEst.UI.Common.FilterItem(new GEst.Expression.Path(IXRARIX.Entities.EXPERTISE_ERROR.sipF014DenyReason), new GEst.Expression.EA_Single("IES.F014_DENY_REASON"), true));
            // OR group: an empty end date passes, and so does an end date on or after the cutoff,
            // since the comparison is MoreOrEqual; a date before the cutoff fails.
            ConditionContext filter = new ConditionContext(GEst.Expression.LogicalOperation.Or);
            filter.Add(new GEst.UI.Common.FilterItem(
                                        new GEst.Expression.Path(IXRARIX.Entities.EXPERTISE_ERROR.sipF014DenyReason, IXRARIX.Entities.F014_DENY_REASON.siaDATEEND),
                                        new GEst.Expression.EA_Single(null)
                    ));
            filter.Add(new GEst.UI.Common.FilterItem(
                                       new GEst.Expression.Path(IXRARIX.Entities.EXPERTISE_ERROR.sipF014DenyReason, IXRARIX.Entities.F014_DENY_REASON.siaDATEEND),
                                       new GEst.Expression.EA_Single(new DateTime(2021, 1, 1)),
                                       GEst.Common.Different.Operator.MoreOrEqual
                   ));
            // Joined to the reason link condition by the outer context's default operation.
            expCriteria.Add(filter);
            return expCriteria;
        }
        #endregion
        #region DefineCommands

        /// <summary>
        /// Adds the commands available for glob. In ModeForm every command of a type is offered;
        /// otherwise commands are chosen from the object's own state, such as bill status, close
        /// info and act items.
        /// </summary>
        public void DefineCommands(GEst.UI.Commands.CommandCollection collection, VisitComplexCase glob, string context, RaldaVia.Client.ClientModuleBase.RequestTypes requestType)
        {
            // The first company settings item; below, only the closed-bill branch reads it.
            COMPANY_SETTINGS comSets = CompanySettingsHolder.CurrentHolder.GetValues()[0];
            // Child records of a bill offer both the main view and the bill's main view.
            if (glob is IXRARIX.Entities.SCHET_ZAP || glob is IXRARIX.Entities.SCHET_SLUCH || glob is IXRARIX.Entities.SCHET_ACT_ITEM || glob is IXRARIX.Entities.SCHET_USL || glob is IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED)
            {
                collection.Add(VisitComplexCase.cbShowMainView);
                collection.Add(VisitComplexCase.cbShowMainSchetView);
            }
            if (glob is IXRARIX.Entities.MTR_SCHET_OUT || glob is IXRARIX.Entities.MTR_SCHET_IN || glob is IXRARIX.Entities.MTR_SCHET_CORRECT)
            {
                collection.Add(VisitComplexCase.cbShowMainSchetView);
            }
            // The main view command for bills is offered only when the DeleteSchet switch is off.
            if (glob is IXRARIX.Entities.SCHET && !DeleteSchet)
            {
                collection.Add(VisitComplexCase.cbShowMainView);
            }

            // Act item commands need the by-hand switch; ModeForm offers all five, while a single
            // item is judged by its act's bill.
            if (glob is IXRARIX.Entities.SCHET_ACT_ITEM && AddOrRemoveOrChangeReasonByHand)
            {
                if (requestType == RaldaVia.Client.ClientModuleBase.RequestTypes.ModeForm)
                {
                    collection.
                        Add(new GEst.UI.Commands.Command("Принять вручную", AcceptByHand));
                    collection.
                        Add(new GEst.UI.Commands.Command("Отказать в оплате", UnAcceptByHand));
                    collection.
                        Add(new GEst.UI.Commands.Command("Изменить причину отказа", ChangeReasonByHand));
                    collection.
                        Add(new GEst.UI.Commands.Command("Добавить причину отказа", AddReasonByHand));
                    collection.
                        Add(new GEst.UI.Commands.Command("Удалить причину отказа", DeleteReasonByHand));
                }
                else
                {
                    IXRARIX.Entities.SCHET_ACT_ITEM at = (IXRARIX.Entities.SCHET_ACT_ITEM)glob;
                    // Offered only when the bill's Status is 0 or the ReMEKSchet switch is on.
                    if (at.SchetAct.Schet.Status.AsInt() == 0 || ReMEKSchet)
                    {
                        // An item already in the act can be accepted, given another reason or have
                        // a reason added; an item not in the act can only be denied.
                        if (!at.IsAddToAct.IsNull() && at.IsAddToAct.AsBool())
                        {
                            collection.
                                Add(new GEst.UI.Commands.Command("Принять вручную", AcceptByHand));
                            collection.
                                Add(new GEst.UI.Commands.Command("Изменить причину отказа", ChangeReasonByHand));
                            collection.
                                Add(new GEst.UI.Commands.Command("Добавить причину отказа", AddReasonByHand));
                            // Delete is offered only with two or more errors, so the last reason
                            // cannot be removed from the item through this command.
                            if (at.ActItemErrors.Count > 1)
                                collection.
                                    Add(new GEst.UI.Commands.Command("Удалить причину отказа", DeleteReasonByHand));
                        }
                        else
                        {
                            collection.
                                Add(new GEst.UI.Commands.Command("Отказать в оплате", UnAcceptByHand));
                        }
                    }
                }
            }
            // Bill commands. The object tests are in an else-if chain, so a SCHET never reaches
            // the case branches below.
            if (glob is IXRARIX.Entities.SCHET)
            {
                
                // Reload needs its switch, the local admin module and a context equal to the
                // module's Context; TEMP, MTR_SCHET_OUT and FMO bills are left out.
                if (ReloadSchet 
                    && LocalAdminClientModule.IsLoaded
                    && context != null && context.Equals(Context)
                    && !(glob is IXRARIX.Entities.TEMP_SCHET) 
                    && !(glob is IXRARIX.Entities.MTR_SCHET_OUT)
                    && !(glob is IXRARIX.Entities.FMO_SCHET)
                    )
                {
                    collection.Add(new GEst.UI.Commands.Command("Перезагрузить счет", "ReloadSchet"));
                }
                if (UnloadSchet 
                    && LocalAdminClientModule.IsLoaded
                    && context != null && context.Equals(Context)
                    )
                {
                    // Matched by exact description name, so only TEMP_SCHET and OMS_SCHET offer
                    // unloading.
                    if (glob.Description.Name.Equals("IES.TEMP_SCHET") ||
                        glob.Description.Name.Equals("IES.OMS_SCHET"))
                    {
                        collection.Add(new GEst.UI.Commands.Command("Выгрузить счет", "UnloadSchet"));
                    }
                }
                // ModeForm offers the bill commands by switches and context alone, without reading
                // the bill's state.
                if (requestType == RaldaVia.Client.ClientModuleBase.RequestTypes.ModeForm)
                {
                    if (SendAnswerFiles && !(glob is IXRARIX.Entities.MTR_SCHET_OUT) && !(glob is IXRARIX.Entities.FMO_SCHET))
                        collection.Add(new GEst.UI.Commands.Command("Отправить ответные файлы", SendAnswerFilesBySchet));
                    // Contexts "reestrselect" and "Work" hide some commands; a null context
                    // differs from both strings and does not hide them.
                    if (context != "reestrselect" && RecalcSchet)
                        collection.Add(new GEst.UI.Commands.Command("Пересчитать", "Recalc"));
                    if (OpenOrCloseSchet && context != "Work" && context != "reestrselect" && !(glob is IXRARIX.Entities.FMO_SCHET))
                    {
                        collection.Add("IES.Client", "IES.Client.Resources.unlock.ico", new GEst.UI.Commands.Command("Открыть счет", "OpenReestrBase"));
                        collection.Add("IES.Client", "IES.Client.Resources.lock.ico", new GEst.UI.Commands.Command("Закрыть счет", "CloseReestrBase"));
                    }
                    // Opening the act and running expertise need the module's own context;
                    // expertise is not offered for MTR_SCHET_OUT.
                    if (context != null && context.Equals(Context) && !(glob is IXRARIX.Entities.FMO_SCHET))
                    {
                        collection.Add("IES.Client", "IES.Client.Resources.text_act.ico", new GEst.UI.Commands.Command("Открыть акт", "OpenReestrAct"));
                        if (!(glob is IXRARIX.Entities.MTR_SCHET_OUT))
                        {
                            if (ExpertiseSchet)
                            {
                                collection.Add("IES.Client", "IES.Client.Resources.next2.ico", new GEst.UI.Commands.Command("Провести экспертизу", "ReestrBaseExpertise"));
                                collection.Add("IES.Client", "IES.Client.Resources.next2.ico", new GEst.UI.Commands.Command("Провести повторный МЭК", "ReestrReMek"));
                            }
                        }
                    }
                    // The "denied" context also offers act creation.
                    if (context != null && (context.Equals(Context) || context == "denied") && !(glob is IXRARIX.Entities.MTR_SCHET_OUT) && !(glob is IXRARIX.Entities.FMO_SCHET))
                        collection.Add(new GEst.UI.Commands.Command("Сформировать акт", "CreateSchetAct"));
                }
                else
                {
                    // For one bill, a null ReestrCloseInfo is treated as open (close command) and
                    // a non-null one as closed (open command).
                    IXRARIX.Entities.SCHET sch = (IXRARIX.Entities.SCHET)glob;
                    if (sch.ReestrCloseInfo == null)
                    {
                        if (context != "reestrselect" && RecalcSchet)
                            collection.Add(new GEst.UI.Commands.Command("Пересчитать", "Recalc"));
                        if (OpenOrCloseSchet && context != "Work" && context != "reestrselect")
                            collection.Add("IES.Client", "IES.Client.Resources.lock.ico", new GEst.UI.Commands.Command("Закрыть счет", "CloseReestrBase"));
                        if (ExpertiseSchet && context != null && context.Equals(Context) && !(glob is IXRARIX.Entities.MTR_SCHET_OUT))
                        {
                            var mo_schet = glob as IXRARIX.Entities.MTR_SCHET_LPU;
                            // An MTR_SCHET_LPU offers expertise only when its check status is
                            // empty or equal to 8; other bill types are not checked.
                            if (mo_schet == null || mo_schet.ALRITOCheckStatus.IsNull() || mo_schet.ALRITOCheckStatus.AsInt() == 8)
                            {
                                collection.Add("IES.Client", "IES.Client.Resources.next2.ico", new GEst.UI.Commands.Command("Провести экспертизу", "ReestrBaseExpertise"));
                                collection.Add("IES.Client", "IES.Client.Resources.next2.ico", new GEst.UI.Commands.Command("Провести повторный МЭК", "ReestrReMek"));
                            }
                        }
                    }
                    else
                    {
                        // A closed bill can be recalculated only when RecalcSchetOnCloseReestr is
                        // also on.
                        if (context != "reestrselect" && RecalcSchet && RecalcSchetOnCloseReestr)
                            collection.Add(new GEst.UI.Commands.Command("Пересчитать", "Recalc"));
                        // Expertise on a closed bill also needs the company setting and the
                        // re-expertise module, and is not offered for MTR_SCHET_OUT or
                        // MTR_SCHET_LPU.
                        if (ExpertiseSchet
                            && comSets.IsCloseReestrExpertise.AsBool()
                            && context != null && context.Equals(Context)
                            && !(glob is IXRARIX.Entities.MTR_SCHET_OUT)
                            && !(glob is IXRARIX.Entities.MTR_SCHET_LPU)
                            && ReExpertiseClientModule.IsLoaded
                            )
                        {
                            collection.Add("IES.Client", "IES.Client.Resources.next2.ico", new GEst.UI.Commands.Command("Провести экспертизу", "ReestrBaseExpertise"));
                            collection.Add("IES.Client", "IES.Client.Resources.next2.ico", new GEst.UI.Commands.Command("Провести повторный МЭК", "ReestrReMek"));
                        }
                        if (OpenOrCloseSchet && context != "Work" && context != "reestrselect")
                            collection.Add("IES.Client", "IES.Client.Resources.unlock.ico", new GEst.UI.Commands.Command("Открыть счет", "OpenReestrBase"));
                    }
                    if (context != null && context.Equals(Context))
                    {
                        // Resending answer files is offered only when a queue item is linked
                        // through the load history.
                        if (SendAnswerFiles && !(glob is IXRARIX.Entities.MTR_SCHET_OUT) && !(glob is IXRARIX.Entities.FMO_SCHET)
                            && sch.GetValue(new Path(IXRARIX.Entities.SCHET.sipSchetLoadHistory, IXRARIX.Entities.LOAD_HISTORY.sipIntegrationQueue)) != null)
                            collection.Add(new GEst.UI.Commands.Command("Отправить ответные файлы", SendAnswerFilesBySchet));
                        // Open act is offered only when the bill has an inner or outer act.
                        if (sch.SchetAct != null || sch.OuterAct != null)
                            collection.Add("IES.Client", "IES.Client.Resources.text_act.ico", new GEst.UI.Commands.Command("Открыть акт", "OpenReestrAct"));
                    }
                    if (context != null && (context.Equals(Context) || context == "denied") && !(glob is IXRARIX.Entities.MTR_SCHET_OUT))
                        collection.Add(new GEst.UI.Commands.Command("Сформировать акт", "CreateSchetAct"));
                }
            }
            else if (glob is IXRARIX.Entities.SCHET_SLUCH)
            {
                // Case commands need the module's context and the by-hand switch.
                if (context != null && context.Equals(Context) && AddOrRemoveOrChangeReasonByHand)
                {
                    if (requestType == RaldaVia.Client.ClientModuleBase.RequestTypes.ModeForm)
                    {
                        collection.
                            Add(new GEst.UI.Commands.Command("Принять вручную", AcceptByHand));
                        collection.
                            Add(new GEst.UI.Commands.Command("Экспертиза одного случая", ExpertiseSluch));
                        collection.
                            Add(new GEst.UI.Commands.Command("Отказать в оплате", UnAcceptByHand));
                        collection.
                            Add(new GEst.UI.Commands.Command("Изменить причину отказа", ChangeReasonByHand));
                        collection.
                            Add(new GEst.UI.Commands.Command("Добавить причину отказа", AddReasonByHand));

                    }
                    else
                    {
                        IXRARIX.Entities.SCHET_SLUCH at = (IXRARIX.Entities.SCHET_SLUCH)glob;
                        var parentSchet = at.SchetZap.Schet;
                        if (!(parentSchet is IXRARIX.Entities.MTR_SCHET_OUT))
                        {
                            // Offered when the bill's Status is 0, or with ReMEKSchet on when the
                            // case is not an MTR_SCHET_SLUCH; MTR_SCHET_OUT bills offer none.
                            if (parentSchet.Status.AsInt() == 0 || (!(glob is IXRARIX.Entities.MTR_SCHET_SLUCH) && ReMEKSchet))
                            {
                                collection.
                                    Add(new GEst.UI.Commands.Command("Экспертиза одного случая", ExpertiseSluch));
                                // A case whose act item is in the act gets accept, change and add;
                                // otherwise it can only be denied.
                                if (at.SchetActItem != null && at.SchetActItem.IsAddToAct.AsBool())
                                {
                                    collection.
                                        Add(new GEst.UI.Commands.Command("Принять вручную", AcceptByHand));
                                    collection.
                                        Add(new GEst.UI.Commands.Command("Изменить причину отказа", ChangeReasonByHand));
                                    collection.
                                        Add(new GEst.UI.Commands.Command("Добавить причину отказа", AddReasonByHand));
                                }
                                else
                                {
                                    collection.
                                        Add(new GEst.UI.Commands.Command("Отказать в оплате", UnAcceptByHand));
                                }
                            }
                        }
                    }
                }
                // Navigation to the main case and bill is always offered in ModeForm, otherwise
                // only when the case has a main case.
                if (requestType == RaldaVia.Client.ClientModuleBase.RequestTypes.ModeForm)
                {
                    collection.Add(new GEst.UI.Commands.Command("Основной случай", "GoToSluchMain"));
                    collection.Add(new GEst.UI.Commands.Command("Основной счёт", "GoToSchetMain"));
                }
                else if (((IXRARIX.Entities.SCHET_SLUCH)glob).SchetSluchMain != null)
                {
                    collection.Add(new GEst.UI.Commands.Command("Основной случай", "GoToSluchMain"));
                    collection.Add(new GEst.UI.Commands.Command("Основной счёт", "GoToSchetMain"));
                }
            }
            else if (glob is IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED && context != null && context.Equals(Context) && AddOrRemoveOrChangeReasonByHand)
            {
                if (requestType == RaldaVia.Client.ClientModuleBase.RequestTypes.ModeForm)
                {
                    collection.
                        Add(new GEst.UI.Commands.Command("Принять вручную", AcceptByHand));
                    collection.
                        Add(new GEst.UI.Commands.Command("Отказать в оплате", UnAcceptByHand));
                    collection.
    Add(new GEst.UI.Commands.Command("Изменить причину отказа", ChangeReasonByHand));
                    collection.
                        Add(new GEst.UI.Commands.Command("Добавить причину отказа", AddReasonByHand));
                }
                else
                {
                    // A record link is required; without one no commands are added.
                    IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED at = (IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED)glob;
                    if (at.SchetZap != null)
                    {
                        var schet = at.SchetZap.Schet;
                        if (!(schet is IXRARIX.Entities.MTR_SCHET_OUT))
                        {
                            // Here the ReMEKSchet path is closed to any MTR_SCHET, not only to MTR
                            // cases.
                            if (schet.Status.AsInt() == 0 || (!(schet is IXRARIX.Entities.MTR_SCHET) && ReMEKSchet))
                            {
                                // The presence of an act item error decides between the change
                                // commands and plain denial.
                                if (IXRARIX.Entities.Utils.HavingActItemError(at))
                                {
                                    collection.
                                        Add(new GEst.UI.Commands.Command("Принять вручную", AcceptByHand));
                                    collection.
                                        Add(new GEst.UI.Commands.Command("Изменить причину отказа", ChangeReasonByHand));
                                    collection.
                                        Add(new GEst.UI.Commands.Command("Добавить причину отказа", AddReasonByHand));
                                }
                                else
                                {
                                    collection.
                                        Add(new GEst.UI.Commands.Command("Отказать в оплате", UnAcceptByHand));
                                }

                            }
                        }
                    }
                }
            }
        }

        #endregion
        /// <summary>
        /// Checks whether this module is loaded, by the key "IES" with the class name; other
        /// modules use their own IsLoaded checks in the same way in ApplyComponents.
        /// </summary>
        public static bool IsLoaded()
        {
            return GEst.Client.ClientModules.ClientModulesProcessor.IsModuleLoaded(new RaldaVia.Common.MethodField("IES", "EconomistClientModule"));
        }
    }
}
