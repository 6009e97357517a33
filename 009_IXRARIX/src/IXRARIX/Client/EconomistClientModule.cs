/*
 * Connects bill (SCHET) handling to the client UI. It reads feature flags, adds a medical request
 * list command, registers the process names and entity types it serves, prepares each of those
 * processes on the client, and decides which context commands bills, cases and act items show.
 * DefineCommands offers command names, GetProcessKeys registers the same names, and Prepare
 * carries each one out, often through dialogs and by starting further processes. InitializeModule
 * has to run first, because the boolean flags it sets control both the commands offered and parts
 * of Prepare. When one command covers several selected objects, Prepare keeps answers and counters
 * as parameters on the head process, so many of its dialogs are answered once for the whole run.
 */
using GEst.Client;
using GEst.Client.ClientModules;
using GEst.Common;
using GEst.Expression;
using GEst.Processes;
using GEst.Processes.UI;
using GEst.UI;
using GEst.UI.Common;
using IXRARIX.Entities;
using IXRARIX.Processes;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using RaldaVia.Client;
using RaldaVia.Common;
using RaldaVia.Entities;

namespace IXRARIX.Client
{
    partial class EconomistClientModule : ClientModuleBase, IContextCommandProvider
    {
        /// <summary>
        /// Process names used in three places: GetProcessKeys registers them, Prepare matches them
        /// as case labels, and DefineCommands adds them as commands. The strings must stay the same
        /// in all three, or a command could be offered that Prepare never handles. ExpertiseSluch
        /// and ReExpertiseSluch share one Prepare branch, and TryGetCriteriaGroups also compares a
        /// process name with ReExpertiseSluch.
        /// </summary>
        const string DeleteReasonByHand = "DeleteReasonByHand", ExpertiseSluch = "ExpertiseSluch", ReExpertiseSluch = "ReExpertiseSluch", SchetSluchCalculate = "SchetSluchCalculate", SendAnswerFilesBySchet = "SendAnswerFilesBySchet";
        /// <summary>
        /// Feature switches filled by InitializeModule and read later by Prepare and
        /// DefineCommands. Each one is true when its key is present in the feature table and false
        /// otherwise.
        /// </summary>
        bool ReplaceErrorOnByHand, RecalcSchet, RecalcSchetOnCloseReestr, OpenOrCloseSchet, ExpertiseSchet, ExpertiseSchetByGroup, ReloadSchet, UnloadSchet, DeleteSchet, AddOrRemoveOrChangeReasonByHand, ReMEKSchet, CurrentDateIsDateEnd, SendAnswerFiles, AllSchetRadioButton, ReMEKButton;

        public override void InitializeModule(RaldaVia.Commands.Commands commands, Hashtable features)
        {
            // A flag is set by the presence of its key alone: any non-null value turns the feature
            // on, whatever that value holds, and a missing key leaves it false. Example: a table
            // holding only RecalcSchet makes RecalcSchet true and every other flag false.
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
            ReMEKButton = features["ReMEKButton"] != null;

            // The request list command goes into the command group fetched from the passed
            // collection by this caption.
            var cg = commands["Медицинская экспертиза"];
            SelectListByCriteriaCommand slc = new SelectListByCriteriaCommand();
            // criteria limits which medical requests the list shows. user is kept as the
            // user-level criteria of the select command and stays empty unless an administration
            // or medical expertise module is loaded.
            QueryCriteria criteria = new QueryCriteria();
            QueryCriteria user = new QueryCriteria();
            // With an administration or medical expertise module present, the list covers
            // non-archived requests tied to a medical expertise, and is narrowed by company or
            // user unless the main office module is loaded. Without either module, only the
            // current user's requests are listed.
            if (AdministrationClientModule.IsLoaded() || MedicalExpertiseClientModule.IsLoaded())
            {
                // OR group: a request counts as not archived when its archive flag is false or has
                // no value. Requests whose flag was never set are therefore kept as well.
                QueryCriteria CAdminType = new QueryCriteria(CriteriaCondition.OR);
                CAdminType = new QueryCriteria(CriteriaCondition.OR);
                CAdminType.Add(new CriteriaExpression(MEDICAL_REQUEST.siaIsArchive, new CriteriaValue(false)));
                CAdminType.Add(new CriteriaExpression(MEDICAL_REQUEST.siaIsArchive, new CriteriaValue(null)));
                criteria.Add(CAdminType);
                // Adds a condition on the medical expertise link, built from an entity value of
                // type IES.MEDICAL_EXPERTISE with null values and the extra true argument.
                // getF014Criteria uses the same form for its deny reason link.
                criteria.Add(new CriteriaExpression(new Path(MEDICAL_REQUEST.sipMedicalExpertise), new CriteriaEntityValue("IES.MEDICAL_EXPERTISE", null, null), true));
                if (!MainOfficeClientModule.IsLoaded())
                {
                    // Outside the main office the list is narrowed further: by the company of the
                    // current branch when both the branch and its company are known, otherwise by
                    // the current user. Example: a branch with no company set falls through to the
                    // per-user filter in the else branch.
                    BRANCH branch = LocalConfiguration.CurrentBrunch;
                    if (branch != null && branch.Company != null)
                    {
                        criteria.Add(new CriteriaExpression(new Path(MEDICAL_REQUEST.sipUsers, USERS.sipBranch, BRANCH.sipCompany), new CriteriaEntityValue(branch.Company, null)));
                    }
                    else
                    {
                        criteria.Add(new CriteriaExpression(new Path(MEDICAL_REQUEST.sipUsers), new CriteriaEntityValue(LocalConfiguration.CurrentUser, null)));
                    }
                }

                // User-level criteria: the current user's own requests. They are kept in
                // UserCriteria, apart from the main criteria built above.
                user.Add(new CriteriaExpression(new Path(MEDICAL_REQUEST.sipUsers), new CriteriaEntityValue(LocalConfiguration.CurrentUser, null)));
            }
            else
            {
                // Without those modules, the only condition is that the request belongs to the
                // current user.
                criteria.Add(new CriteriaExpression(new Path(MEDICAL_REQUEST.sipUsers), new CriteriaEntityValue(LocalConfiguration.CurrentUser, null)));
            }

            slc = new SelectListByCriteriaCommand();
            slc.Caption = "Заявки";
            slc.Type = "IES.MEDICAL_REQUEST";
            slc.ListType = "IES.MEDICAL_REQUEST";
            slc.ColorProperty = "COLOR_TYPE";
            slc.GenerateCheckBox = true;
            slc.UserCriteria = user;
            slc.Criteria = criteria;
            // The open-list command takes slc's caption and list type, and uses slc's criteria as
            // its condition.
            cg.Add(new OpenListCommand(slc.Caption, slc.ListType) { Condition = slc.Criteria });
        }
        /// <summary>
        /// Returns the base module's keys plus every (process name, entity type) pair this module
        /// serves. Prepare switches on the same process names, so a name added here needs a
        /// matching case there. The reason-by-hand processes are registered for act items, cases
        /// and accomplished cases, COMMAND_OPEN_FORM for each entity type Prepare maps to a form,
        /// and the bill-level processes for IES.SCHET.
        /// </summary>
        public override List<ProcessKey> GetProcessKeys()
        {
            List<ProcessKey> requestTypes = base.GetProcessKeys();
            requestTypes.Add(new ProcessKey("UnAcceptByHand", "IES.SCHET_ACT_ITEM"));
            requestTypes.Add(new ProcessKey("ChangeReasonByHand", "IES.SCHET_ACT_ITEM"));
            requestTypes.Add(new ProcessKey("AddReasonByHand", "IES.SCHET_ACT_ITEM"));
            requestTypes.Add(new ProcessKey(DeleteReasonByHand, "IES.SCHET_ACT_ITEM"));
            requestTypes.Add(new ProcessKey("UnAcceptByHand", "IES.SCHET_SLUCH"));
            requestTypes.Add(new ProcessKey("ChangeReasonByHand", "IES.SCHET_SLUCH"));
            requestTypes.Add(new ProcessKey("AddReasonByHand", "IES.SCHET_SLUCH"));
            requestTypes.Add(new ProcessKey(ExpertiseSluch, "IES.SCHET_SLUCH"));
            requestTypes.Add(new ProcessKey(ReExpertiseSluch, "IES.SCHET_SLUCH"));
            requestTypes.Add(new ProcessKey("UnAcceptByHand", "IES.SCHET_SLUCH_ACCOMPLISHED"));
            requestTypes.Add(new ProcessKey("ChangeReasonByHand", "IES.SCHET_SLUCH_ACCOMPLISHED"));
            requestTypes.Add(new ProcessKey("AddReasonByHand", "IES.SCHET_SLUCH_ACCOMPLISHED"));

            requestTypes.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.FMO_SCHET"));
            requestTypes.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.FMO_SCHET_ZAP"));
            requestTypes.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.FMO_SCHET_SLUCH_ACCOMPLISHED"));
            requestTypes.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.FMO_SCHET_SLUCH"));
            requestTypes.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.FMO_NPR"));
            requestTypes.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.SCHET_ACT"));
            requestTypes.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.SCHET_ACT_ITEM"));
            requestTypes.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.OMS_SCHET_ZAP"));
            requestTypes.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.MTR_SCHET_ZAP"));
            requestTypes.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.SCHET_ZAP"));
            requestTypes.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.SCHET_SLUCH"));
            requestTypes.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.OMS_SCHET_SLUCH"));
            requestTypes.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.SCHET_SLUCH_ACCOMPLISHED"));
            requestTypes.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.SCHET_SLUCH_CONS"));
            requestTypes.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.SCHET_SLUCH_ONK_DIAG"));
            requestTypes.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.SCHET_SLUCH_ONK_PROT"));
            requestTypes.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.SCHET_USL_NAPR"));
            requestTypes.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.SCHET_USL_ONK"));
            requestTypes.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.SCHET_USL_ONK_LEK_PR"));
            requestTypes.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.SCHET_USL_ONK_LEK_PR_DATE"));
            requestTypes.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.OMS_SCHET_USL"));
            requestTypes.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.MTR_SCHET_USL"));
            requestTypes.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.KSG_CRIT"));
            requestTypes.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.KSLP"));
            requestTypes.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.MR_USL_N"));
            requestTypes.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.SCHET_DOCUMENT"));
            requestTypes.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.SCHET_SLUCH_LEK_PR"));
            requestTypes.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.SCHET_USL_MED_DEV"));
            // Registered with a null entity type, unlike the other keys. Prepare still acts on it
            // only when the process object is an OMS_SCHET_SLUCH.
            requestTypes.Add(new ProcessKey(SchetSluchCalculate, null));
            requestTypes.Add(new ProcessKey("OpenReestrAct", "IES.SCHET"));
            requestTypes.Add(new ProcessKey("CloseReestrBase", "IES.SCHET"));
            requestTypes.Add(new ProcessKey("OpenReestrBase", "IES.SCHET"));
            requestTypes.Add(new ProcessKey("CreateSchetAct", "IES.SCHET"));
            requestTypes.Add(new ProcessKey("ReestrBaseExpertise", "IES.SCHET"));
            requestTypes.Add(new ProcessKey("ReestrReMek", "IES.SCHET"));
            requestTypes.Add(new ProcessKey("ReloadSchet", "IES.SCHET"));
            requestTypes.Add(new ProcessKey("UnloadSchet", "IES.SCHET"));
            requestTypes.Add(new ProcessKey("Recalc", "IES.SCHET"));
            requestTypes.Add(new ProcessKey(SendAnswerFilesBySchet, "IES.SCHET"));
            requestTypes.Add(new ProcessKey("GoToSluchMain", "IES.SCHET_SLUCH"));
            requestTypes.Add(new ProcessKey("GoToSchetMain", "IES.SCHET_SLUCH"));
            return requestTypes;
        }
        /// <summary>
        /// Runs on the client for each process named in GetProcessKeys. Each case reads
        /// process.Object, asks the user where needed, stores the answers as process parameters,
        /// and often starts other processes directly. Clearing SendOnServer is how a case stops the
        /// process from going further, either after its client work is done or after the user
        /// cancels. Values that should be asked only once for a multi-object run are read from and
        /// written to the head process instead of the process itself.
        /// </summary>
        public override void Prepare(Process process, ProcessOutput processOutput)
        {
            process.GetParameter("Context");
            // obj stays null when the process object is not a BaseObject. The type tests below are
            // then all false.
            BaseObject obj = null;
            if (process.Object is BaseObject)
            {
                obj = (BaseObject)process.Object;
            }
            switch (process.Name)
            {
                case "UnAcceptByHand":
                    // An act item needs no preparation here. The branch leaves the parameters and
                    // SendOnServer unchanged.
                    if (obj is SCHET_ACT_ITEM)
                    {
                        break;
                    }
                    else if (obj is SCHET_SLUCH)
                    {
                        // Loads the case's bill, through its record, and its act item. Both are
                        // read just below.
                        var sluch = (SCHET_SLUCH)obj;
                        sluch.SetCriteria(new CriteriaDescription(SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet), new CriteriaDescription(SCHET_SLUCH.silSchetActItem));
                        sluch.LoadProperties();
                        // Only cases on bills of these four entity types get the reason prompts. A
                        // case on any other bill passes through with no parameters set.
                        if (sluch.SchetZap.Schet.ComponentTypeName() == MTR_SCHET_IN._Entity ||
                            sluch.SchetZap.Schet.ComponentTypeName() == MTR_SCHET_CORRECT._Entity ||
                            sluch.SchetZap.Schet.ComponentTypeName() == MTR_SCHET_LPU._Entity ||
                            sluch.SchetZap.Schet.ComponentTypeName() == "IES.OMS_SCHET")
                        {
                            // AnswerTheQuestion is kept on the head process, so the question is
                            // asked at most once for all selected cases. The stored value is true
                            // when the user answered No, which means a new reason is chosen
                            // instead of keeping the one already in the act.
                            var answerTheQuestion = process.GetHeadProcess().GetParameterValue("AnswerTheQuestion");
                            // The question is asked only when the case already has an act item, no
                            // earlier answer is stored, and ReplaceErrorOnByHand is on. With the
                            // flag off and an act item present, the value stays null, the block
                            // below is skipped, and no reason is picked.
                            if (sluch.SchetActItem != null && answerTheQuestion == null && ReplaceErrorOnByHand)
                            {
                                answerTheQuestion =
                                    (MessageBox.Show("Отказать с имеющейся в акте причиной?", "Внимание",
                                         MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No);
                                process.GetHeadProcess().SetParameterValue("AnswerTheQuestion", answerTheQuestion);
                            }

                            // A reason is needed when the case has no act item yet, or when the
                            // user chose not to keep the existing act reason. Example: an existing
                            // item plus the answer No gives answerTheQuestion true, so the picker
                            // below runs.
                            if (sluch.SchetActItem == null || (answerTheQuestion != null && (bool) answerTheQuestion))
                            {
                                // IES.EXPERTISE_ERROR on the head process acts as a three-state
                                // cache. Null means the user has not been asked yet, a selected
                                // object means it should be reused, and the boolean true means the
                                // user cancelled the picker.
                                var expertiseError = process.GetHeadProcess().GetParameterValue("IES.EXPERTISE_ERROR");
                                if (expertiseError == null)
                                {
                                    // Shows a single-choice picker over expertise errors, limited
                                    // by getF014Criteria. A null result means nothing was chosen.
                                    expertiseError = new SelectListByCriteriaCommand {Type = "IES.EXPERTISE_ERROR", Criteria = getF014Criteria()}.ExecuteSingle();
                                    if (expertiseError != null)
                                    {
                                        process.GetHeadProcess()
                                            .SetParameterValue("IES.EXPERTISE_ERROR", expertiseError);
                                    }
                                    else
                                    {
                                        // Storing true instead of leaving null records the
                                        // cancellation. Later cases in the same run are then
                                        // cancelled without showing the picker again.
                                        process.GetHeadProcess().SetParameterValue("IES.EXPERTISE_ERROR", true);
                                        process.SendOnServer = false;
                                    }
                                }
                                else if (!(expertiseError is bool))
                                {
                                    // Reuses the error picked for an earlier case in this run,
                                    // writing it back under the same head parameter.
                                    process.GetHeadProcess().SetParameterValue("IES.EXPERTISE_ERROR", expertiseError);
                                }
                                else
                                {
                                    // A stored bool means an earlier case cancelled the picker, so
                                    // this case is cancelled as well.
                                    process.SendOnServer = false;
                                }
                            }
                        }
                    }
                    else if (obj is SCHET_SLUCH_ACCOMPLISHED)
                    {
                        // Same flow for an accomplished case, which holds a collection of act
                        // items instead of one. It first works out which SCHET_SLUCH rows the
                        // refusal applies to and passes them in the IES.SCHET_SLUCH parameter.
                        var sluch = (SCHET_SLUCH_ACCOMPLISHED)obj;
                        sluch.SetCriteria(new CriteriaDescription(SCHET_SLUCH_ACCOMPLISHED.sipSchetZap, SCHET_ZAP.sipSchet), new CriteriaDescription(SCHET_SLUCH_ACCOMPLISHED.sicSchetActItems));
                        sluch.LoadProperties();
                        // Looks up every SCHET_SLUCH linked to this accomplished case. The
                        // PrimaryKey values of the results are used below.
                        var lc1 = new SelectListCommand("IES.SCHET_SLUCH");
                        QueryCriteria sluchCriteria = new QueryCriteria();
                        sluchCriteria.Add(new CriteriaExpression(new Path(SCHET_SLUCH.sipSchetSluchAccomplished), new CriteriaEntityValue(sluch, null)));
                        lc1.Criteria = sluchCriteria;
                        var schetSluchIds = lc1.Execute();
                        // No linked cases cancels the process. Exactly one passes the lookup
                        // result unchanged. More than one opens a picker limited to those cases.
                        if (schetSluchIds.Count > 0)
                        {
                            if (schetSluchIds.Count > 1)
                            {
                                SelectListByCriteriaCommand slm1 = new SelectListByCriteriaCommand();
                                slm1.Type = "IES.SCHET_SLUCH";
                                slm1.ShowOnFoundOne = true;
                                slm1.GenerateCheckBox = true;
                                // Builds an array typed by the first key's runtime type, so the In
                                // condition receives a typed array of all found keys. Example: if
                                // the keys are integers, three found cases give an integer array
                                // of length three.
                                var IDs1 = Array.CreateInstance(schetSluchIds[0].PrimaryKey.GetType(), schetSluchIds.Count);
                                for (int i = 0; i < IDs1.Length; i++)
                                {
                                    IDs1.SetValue(schetSluchIds[i].PrimaryKey, i);
                                }

                                // The picker is limited to exactly the cases found above. Its
                                // result is the collection Execute returns, not a single object.
                                CriteriaExpression q1 = new CriteriaExpression(new Path(SCHET_SLUCH.siaSchetSluchID), new CriteriaValue(IDs1), CriteriaOperation.In);
                                slm1.Criteria = q1;
                                var rez = slm1.Execute();
                                if (rez != null)
                                {
                                    process.SetParameterValue("IES.SCHET_SLUCH", rez);
                                }
                                else
                                {
                                    // A null result from the picker cancels the process and leaves
                                    // this case before the reason prompts.
                                    process.SendOnServer = false;
                                    break;
                                }
                            }
                            else
                            {
                                process.SetParameterValue("IES.SCHET_SLUCH", schetSluchIds);
                            }
                        }
                        else
                        {
                            process.SendOnServer = false;
                            break;
                        }

                        // From here the logic follows the SCHET_SLUCH branch, with an empty
                        // SchetActItems collection taking the place of a missing act item.
                        if (sluch.SchetZap.Schet.ComponentTypeName() == MTR_SCHET_IN._Entity ||
                            sluch.SchetZap.Schet.ComponentTypeName() == MTR_SCHET_CORRECT._Entity ||
                            sluch.SchetZap.Schet.ComponentTypeName() == MTR_SCHET_LPU._Entity ||
                            sluch.SchetZap.Schet.ComponentTypeName() == "IES.OMS_SCHET")
                        {
                            var answerTheQuestion = process.GetHeadProcess().GetParameterValue("AnswerTheQuestion");
                            if (sluch.SchetActItems.Count > 0 && answerTheQuestion == null && ReplaceErrorOnByHand)
                            {
                                answerTheQuestion =
                                    (MessageBox.Show("Отказать с имеющейся в акте причиной?", "Внимание",
                                         MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No);
                                process.GetHeadProcess().SetParameterValue("AnswerTheQuestion", answerTheQuestion);
                            }

                            // Example: a case with no act items skips the question and goes
                            // straight to the reason picker. A case with two items is asked the
                            // question first when ReplaceErrorOnByHand is on.
                            if (sluch.SchetActItems.Count == 0 || (answerTheQuestion != null && (bool)answerTheQuestion))
                            {
                                // The command is built before the cache check but executed only
                                // when no value is stored yet.
                                var expertiseErrorCommand = new SelectListByCriteriaCommand { Type = "IES.EXPERTISE_ERROR", Criteria = getF014Criteria() };
                                var expertiseErrorValue = process.GetHeadProcess().GetParameterValue("IES.EXPERTISE_ERROR");
                                if (expertiseErrorValue == null)
                                {
                                    BaseObject expertiseError = expertiseErrorCommand.ExecuteSingle();
                                    if (expertiseError != null)
                                    {
                                        process.GetHeadProcess()
                                            .SetParameterValue("IES.EXPERTISE_ERROR", expertiseError);
                                    }
                                    else
                                    {
                                        process.GetHeadProcess().SetParameterValue("IES.EXPERTISE_ERROR", true);
                                        process.SendOnServer = false;
                                    }
                                }
                                else if (!(expertiseErrorValue is bool))
                                {
                                    process.GetHeadProcess().SetParameterValue("IES.EXPERTISE_ERROR", expertiseErrorValue);
                                }
                                else
                                {
                                    process.SendOnServer = false;
                                }
                            }
                        }
                    }

                    break;
                case "AddReasonByHand":
                    // For a case or an act item, the reason is asked for each process separately,
                    // with no head-process cache. Cancelling the picker cancels only this process.
                    if (obj is SCHET_SLUCH || obj is SCHET_ACT_ITEM)
                    {
                        SelectListByCriteriaCommand s = new SelectListByCriteriaCommand();
                        s.Type = "IES.EXPERTISE_ERROR";
                        s.Criteria = getF014Criteria();
                        BaseObject expertiseError = s.ExecuteSingle();
                        if (expertiseError != null)
                        {
                            process.SetParameterValue("IES.EXPERTISE_ERROR", expertiseError);
                        }
                        else
                        {
                            process.SendOnServer = false;
                        }
                    }
                    else if (obj is SCHET_SLUCH_ACCOMPLISHED)
                    {
                        var sluch = (SCHET_SLUCH_ACCOMPLISHED) obj;
                        // Loads the act items together with their errors and their
                        // add-reason-by-hand link, so SchetActItems can be counted and indexed
                        // below.
                        sluch.SetCriteria(new CriteriaDescription(SCHET_SLUCH_ACCOMPLISHED.sicSchetActItems, SCHET_ACT_ITEM.sicActItemErrors), new CriteriaDescription(SCHET_SLUCH_ACCOMPLISHED.sicSchetActItems, SCHET_ACT_ITEM.silItemAddReasonByHand));
                        sluch.LoadProperties();
                        // More than one act item: the user first picks one of this accomplished
                        // case's act items, then a reason, and both go into parameters. Cancelling
                        // either picker cancels the process.
                        if (sluch.SchetActItems.Count > 1)
                        {
                            SelectListByCriteriaCommand itemCommand = new SelectListByCriteriaCommand();
                            itemCommand.Type = "IES.SCHET_ACT_ITEM";
                            // Limits the act item picker to items whose accomplished case key
                            // equals this case's key.
                            itemCommand.Criteria = new CriteriaExpression(new Path(SCHET_ACT_ITEM.sipSchetSluchAccomplished), new CriteriaValue(sluch.PrimaryKey));
                            BaseObject actItemSelected = itemCommand.ExecuteSingle();
                            if (actItemSelected != null)
                            {
                                SelectListByCriteriaCommand gg = new SelectListByCriteriaCommand();
                                gg.Type = "IES.EXPERTISE_ERROR";
                                gg.Criteria = getF014Criteria();
                                BaseObject expertiseError = gg.ExecuteSingle();
                                if (expertiseError != null)
                                {
                                    process.SetParameterValue("IES.SCHET_ACT_ITEM", actItemSelected);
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
                        }
                        else if (sluch.SchetActItems.Count == 0)
                        {
                            // No act items means there is nothing to add a reason to, so the
                            // process is cancelled.
                            process.SendOnServer = false;
                        }
                        else
                        {
                            // Exactly one act item: it is taken without asking, and only the
                            // reason is picked.
                            SelectListByCriteriaCommand gg = new SelectListByCriteriaCommand();
                            gg.Type = "IES.EXPERTISE_ERROR";
                            gg.Criteria = getF014Criteria();
                            BaseObject expertiseError = gg.ExecuteSingle();
                            if (expertiseError != null)
                            {
                                process.SetParameterValue("IES.SCHET_ACT_ITEM", sluch.SchetActItems[0]);
                                process.SetParameterValue("IES.EXPERTISE_ERROR", expertiseError);
                            }
                            else
                            {
                                process.SendOnServer = false;
                            }
                        }
                    }

                    break;
                case "ChangeReasonByHand":
                    if (obj is SCHET_SLUCH || obj is SCHET_ACT_ITEM)
                    {
                        // The warning says that changing the reason removes all current refusal
                        // reasons of the case, and points to the add-reason command as the
                        // alternative. Any answer other than OK cancels the process.
                        if (MessageBox.Show(
                                "Изменение причины удалит ВСЕ причины отказа этого случая, что есть сейчас, чтобы добавить новую причину без удаления старых воспользуйтесь командой \"Добавить причину отказа\"",
                                "Внимание", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
                        {
                            var s = new SelectListByCriteriaCommand();
                            s.Type = "IES.EXPERTISE_ERROR";
                            s.Criteria = getF014Criteria();
                            BaseObject expertiseError = s.ExecuteSingle();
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
                    }
                    else if (obj is SCHET_SLUCH_ACCOMPLISHED)
                    {
                        // For an accomplished case, the act item is chosen first when there are
                        // several, then the same warning is shown, then the reason is picked. With
                        // one item the warning comes first. With none the process is cancelled.
                        var sluch = (SCHET_SLUCH_ACCOMPLISHED)obj;
                        sluch.SetCriteria(new CriteriaDescription(SCHET_SLUCH_ACCOMPLISHED.sicSchetActItems, SCHET_ACT_ITEM.sicActItemErrors), new CriteriaDescription(SCHET_SLUCH_ACCOMPLISHED.sicSchetActItems, SCHET_ACT_ITEM.silItemChangeReasonByHand));
                        sluch.LoadProperties();
                        // Example: three act items lead to item picker, warning, then reason
                        // picker. Cancelling at any of the three steps cancels the process.
                        if (sluch.SchetActItems.Count > 1)
                        {
                            SelectListByCriteriaCommand itemCommand = new SelectListByCriteriaCommand();
                            itemCommand.Type = "IES.SCHET_ACT_ITEM";
                            itemCommand.Criteria = new CriteriaExpression(new Path(SCHET_ACT_ITEM.sipSchetSluchAccomplished), new CriteriaValue(sluch.PrimaryKey));
                            BaseObject actItemSelected = itemCommand.ExecuteSingle();
                            if (actItemSelected != null)
                            {
                                if (MessageBox.Show(
                                        "Изменение причины удалит ВСЕ причины отказа этого случая, что есть сейчас, чтобы добавить новую причину без удаления старых воспользуйтесь командой \"Добавить причину отказа\"",
                                        "Внимание", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
                                {
                                    var gg = new SelectListByCriteriaCommand();
                                    gg.Type = "IES.EXPERTISE_ERROR";
                                    gg.Criteria = getF014Criteria();
                                    BaseObject expertiseError = gg.ExecuteSingle();
                                    if (expertiseError != null)
                                    {
                                        process.SetParameterValue("IES.SCHET_ACT_ITEM", actItemSelected);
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
                            }
                            else
                            {
                                process.SendOnServer = false;
                            }
                        }
                        else if (sluch.SchetActItems.Count == 0)
                        {
                            process.SendOnServer = false;
                        }
                        else if (MessageBox.Show(
                                "Изменение причины удалит ВСЕ причины отказа этого случая, что есть сейчас, чтобы добавить новую причину без удаления старых воспользуйтесь командой \"Добавить причину отказа\"",
                                "Внимание", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
                        {
                            var gg = new SelectListByCriteriaCommand();
                            gg.Type = "IES.EXPERTISE_ERROR";
                            gg.Criteria = getF014Criteria();
                            BaseObject expertiseError = gg.ExecuteSingle();
                            if (expertiseError != null)
                            {
                                process.SetParameterValue("IES.SCHET_ACT_ITEM", sluch.SchetActItems[0]);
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
                    }

                    break;


                case DeleteReasonByHand:
                    // Reasons are removed through ActItemErrorsForm, opened as a child
                    // COMMAND_OPEN_FORM process with the item's errors loaded. The process itself
                    // never goes further, whatever the object type.
                    SCHET_ACT_ITEM actItem = obj as SCHET_ACT_ITEM;
                    if (actItem != null)
                    {
                        actItem.SetCriteria(new CriteriaDescription(SCHET_ACT_ITEM.sicActItemErrors));
                        actItem.LoadProperties();
                        IForm errorsForm = new ActItemErrorsForm();
                        errorsForm.Data = actItem;
                        errorsForm.SchemaComponent = this;
                        process.Add(new Process("COMMAND_OPEN_FORM", errorsForm));
                    }

                    process.SendOnServer = false;
                    break;
                case "CloseReestrBase":
                    // Cleared first, so the process stops here whether or not the bill is closed.
                    // The closing itself runs as a separate CloseSchet process.
                    process.SendOnServer = false;
                    if (obj is SCHET)
                    {
                        // The close date is asked once and kept on the head process for the other
                        // bills in the same run. A cancelled dialog stores null, so the next bill
                        // in the run shows the dialog again.
                        var closeSchetDate = process.GetHeadProcess().GetParameterValue("CloseSchetDate") as DateTime?;
                        if (closeSchetDate == null)
                        {
                            ChangeCloseDateForm f = new ChangeCloseDateForm();
                            if (f.ShowDialog() == DialogResult.OK)
                            {
                                closeSchetDate = f.Date;
                            }
                            else
                            {
                                closeSchetDate = null;
                            }

                            process.GetHeadProcess().SetParameterValue("CloseSchetDate", closeSchetDate);
                        }

                        // Only a chosen date starts CloseSchet, with the date passed as CloseDate.
                        // Without a date the bill is left as it is.
                        if (closeSchetDate != null)
                        {
                            var close = new Process("CloseSchet", obj);
                            close.SetParameterValue("CloseDate", closeSchetDate.Value);
                            close.Run();
                        }
                    }

                    break;
                case "OpenReestrBase":
                    if (obj is SCHET)
                    {
                        // The confirmation is asked once per run, and the answer, Yes or No, is
                        // kept on the head process. After a No, the remaining bills in the run are
                        // skipped without asking.
                        bool? accepted = process.GetHeadProcess().GetParameterValue("accepted") as bool?;
                        if (accepted == null)
                        {
                            if (MessageBox.Show("Вы уверены, что хотите открыть для работы этот счет?", "Внимание",
                                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                accepted = true;
                            }
                            else
                            {
                                accepted = false;
                            }

                            process.GetHeadProcess().SetParameterValue("accepted", accepted);
                        }

                        // A confirmed answer starts the separate OpenSchet process for this bill.
                        // The current process always stops afterwards.
                        if (accepted != null && (bool)accepted == true)
                        {
                            var c = new Process("OpenSchet", obj);
                            c.Run();
                        }
                    }

                    process.SendOnServer = false;
                    break;
                case "CreateSchetAct":
                    // Builds an act or protocol file for the bill, writes it to a folder taken
                    // from the process path parameter, and in most modes also stores it as the
                    // bill's SCHET_ACT_FILE. CreateSchetActFileType on the head process holds the
                    // chosen mode, so the choice dialogs run once for a run over several bills.
                    var schet = (SCHET) obj;
                    var act = (SCHET_ACT_FILE) null;
                    // Settings are read from the first entry the company settings holder returns.
                    // MoMtrActType selects one of the two ways of building the act below.
                    var companySettings = CompanySettingsHolder.CurrentHolder.GetValues()[0];
                    var type = process.GetHeadProcess().GetParameterValue("CreateSchetActFileType") as string;
                    // Loads the stored act file's content and name. Both are needed when the Again
                    // mode rewrites that file.
                    schet.SetCriteria(new CriteriaDescription(SCHET.silSchetActFile, FILE.siaContent),
                    new CriteriaDescription(SCHET.silSchetActFile, FILE.siaName));
                    schet.LoadProperties();
                    
                    if (schet.SchetActFile != null)
                    {
                        act = schet.SchetActFile;
                    }

                    // Word used in the result messages: the protocol word when MoMtrActType is 1,
                    // the act word otherwise. The messages append a plural ending to it.
                    string s1 = companySettings.MoMtrActType.Value == 1 ? "Протокол" : "Акт";
                    // OMS bills with MoMtrActType 1 get a two-button choice: button 0 gives
                    // CreateToMO, button 1 gives CreateToSMO, and closing the form gives Cancel.
                    // This test runs first, so such bills get the choice whether or not an act
                    // file already exists.
                    if (type == null && schet is OMS_SCHET && companySettings.MoMtrActType.Value == 1)
                    {
                        using (ButtonsForm f = new ButtonsForm("Формирование протокола счёта", "Сформировать протокол в МО", new string[] {"Сформировать протокол в СМО"}))
                        {
                            if (f.ShowDialog() == DialogResult.OK)
                            {
                                switch (f.ReturnValue)
                                {
                                    case 0:
                                    {
                                        type = "CreateToMO";
                                        break;
                                    }
                                    case 1:
                                    {
                                        type = "CreateToSMO";
                                        break;

                                    }
                                }
                            }
                            else
                            {
                                type = "Cancel";
                            }
                        }
                    }
                    else if (type == null && act != null && schet is MTR_SCHET)
                    {
                        
                        // MTR bills that already have a stored act get three choices: 0 gives
                        // ReCreate, 1 gives ReCreateActFileWithoutName, 2 gives Again, and closing
                        // the form gives Cancel.
                        using (ButtonsForm f = new ButtonsForm("Формирование акта счёта", "Сформировать новый акт с новым именем", new string[] { "Сформировать новый акт со старым именем", "Сформировать старый акт" }))
                        {
                            if (f.ShowDialog() == DialogResult.OK)
                            {
                                switch (f.ReturnValue)
                                {
                                    case 0:
                                        {
                                            type = "ReCreate";
                                            break;
                                        }
                                    case 1:
                                        {
                                            type = "ReCreateActFileWithoutName";
                                            break;
                                        }
                                        case 2:
                                        {
                                            type = "Again";
                                            break;
                                        }
                                }
                            }
                            else
                            {
                                type = "Cancel";
                            }
                        }
                    }
                    else if (type == null && act != null)
                    {
                        // Any other bill with a stored act is rebuilt without asking. A bill with
                        // no act and no stored choice keeps type null.
                        type = "ReCreate";
                    }

                    // The choice is stored as the user made it, before the Again adjustment below,
                    // so later bills in the run reuse that same choice.
                    process.GetHeadProcess().SetParameterValue("CreateSchetActFileType", type);
                    // A bill without a stored act file cannot be written again; it gets a new act.
                    if (type == "Again" && act == null)
                    {
                        type = null;
                    }
                    // Cancel stops this bill. Because Cancel is stored on the head process, it
                    // also stops every later bill in the same run.
                    if (type == "Cancel")
                    {
                        process.SendOnServer = false;
                        break;
                    }

                    // Returns the folder for the act files, plus the count shown in the summary
                    // message. An empty path skips all writing and saving below.
                    var path = IXRARIX.Entities.Utils.GetPathParamFromProcess(process, "CreateSchetActPath",
                        out var countFiles);

                    // processCount starts from the head process's Count and drops by one once a
                    // path is known. Example: Count 1 becomes 0 and shows the summary with
                    // countFiles. Count 0 becomes -1 and shows the single-file message with the
                    // file name. Any higher Count shows no message.
                    int processCount = process.GetHeadProcess().Count;
                    if (path != string.Empty)
                    {
                        string actFileName = string.Empty;
                        processCount--;
                        string protocolFileName = string.Empty;
                        // A non-empty MtrProtocolName setting is a file name template. It is
                        // applied to every bill type except incoming and corrected MTR bills.
                        if (!companySettings.MtrProtocolName.IsNull && companySettings.MtrProtocolName.Value != string.Empty &&
                            schet.ComponentTypeName() != "IES.MTR_SCHET_IN" && schet.ComponentTypeName() != "IES.MTR_SCHET_CORRECT")
                        {
                            // The template is parsed into a lexem. The attribute paths it needs
                            // are added to the bill's fetch list and loaded, and the lexem is then
                            // evaluated on the bill to give the file name.
                            Lexem protocolNameLexem = LexemProcessor.Parse(companySettings.MtrProtocolName.Value);
                            CriteriaDescription protocolCriteria = new CriteriaDescription();
                            foreach (Path p in LexemProcessor.GetRequiredAttributes(protocolNameLexem)) schet.FetchAttributes.Add(p);
                            schet.SetCriteria(protocolCriteria);
                            schet.LoadProperties(false);
                            protocolFileName = protocolNameLexem.Evaluate(schet).ToString();
                        }

                        // Again writes the stored act file's bytes under its stored name. Nothing
                        // is rebuilt or saved back to the entity.
                        if (type == "Again")
                        {
                            
                            System.IO.File.WriteAllBytes(System.IO.Path.Combine(path, act.Name.Value),
                                act.Content.Value);
                            actFileName = act.Name.Value;
                        }
                        else if (companySettings.MoMtrActType.Value == 0 || 
                                 schet.ComponentTypeName() == MTR_SCHET_IN._Entity ||
                                 schet.ComponentTypeName() == MTR_SCHET_CORRECT._Entity)
                        {
                            // Used for mode 0, and for incoming or corrected MTR bills in every
                            // mode. SchetActXmlProcesss.Run returns name and content pairs for the
                            // chosen type, and each pair is written to the folder.
                            var xmlAct = Processes.SchetActXmlProcesss.Run(schet, true, type);
                            bool hasTemplateName = !string.IsNullOrEmpty(protocolFileName);
                            foreach (var item in xmlAct)
                            {
                                // When no template name is set, each file is written under its
                                // own name.
                                if (!hasTemplateName)
                                {
                                    protocolFileName = item.Key;
                                }
                                System.IO.File.WriteAllBytes(System.IO.Path.Combine(path, protocolFileName), item.Value);
                            }

                            // The act entity is updated only when exactly one file came back. A
                            // new SCHET_ACT_FILE linked to a clone of the bill is created when the
                            // bill had none, then its name, content and creation time are set and
                            // saved. With several files, only the disk copies are kept.
                            if (xmlAct.Count == 1)
                            {
                                if (act == null)
                                {
                                    act = (SCHET_ACT_FILE) EntityManager.CreateBusinessEntity("IES.SCHET_ACT_FILE",
                                        true);
                                    act.Schet = EntityManager.CloneEntityViaAttributes(schet);
                                }

                                act.Name.NewValue = protocolFileName;
                                var f = act.Content;
                                var fx = xmlAct.First();
                                f.SetOriginalValue(fx.Value);
                                act.CreateDateTime.NewValue = DateTime.Now;
                                act.SaveProperties();
                            }

                            // Without a template, protocolFileName holds the last key written, and
                            // that name appears in the single-file message.
                            actFileName = protocolFileName;
                        }
                        else if (companySettings.MoMtrActType.Value == 1)
                        {
                            string xmlFileName;
                            // MoMtrActType 1: GetActForSign returns a single byte array together
                            // with its own file name. That name is used when no template name was
                            // produced.
                            var xmlAct = Processes.SchetActXmlProcesss.GetActForSign(schet, out xmlFileName, type);
                            if (string.IsNullOrEmpty(protocolFileName))
                            {
                                protocolFileName = xmlFileName;
                            }

                            System.IO.File.WriteAllBytes(System.IO.Path.Combine(path, protocolFileName), xmlAct);
                            // CreateToSMO writes only the disk file. Every other mode here also
                            // stores the bytes as the bill's act file, creating the entity when
                            // the bill had none.
                            if (type != "CreateToSMO")
                            {
                                if (act == null)
                                {
                                    act = (SCHET_ACT_FILE) EntityManager.CreateBusinessEntity("IES.SCHET_ACT_FILE",
                                        true);
                                    act.Schet = EntityManager.CloneEntityViaAttributes(schet);
                                }

                                act.Name.NewValue = protocolFileName;


                                act.Content.SetOriginalValue(xmlAct);

                                act.CreateDateTime.NewValue = DateTime.Now;

                                act.SaveProperties();
                            }

                            actFileName = protocolFileName;
                        }

                        if (processCount == 0)
                        {
                            // Summary for a run, using countFiles from the path helper, for
                            // example a count of 4 with the plural of the act or protocol word.
                            MessageBox.Show(
                                String.Concat("Успешно сохранено ", countFiles.ToString(), " ", s1, "ов!"),
                                String.Concat("Сохранение ", s1, "ов"));
                        }

                        if (processCount == -1)
                        {
                            MessageBox.Show(String.Concat(s1, " ", actFileName, " успешно сохранен!"),
                                String.Concat("Сохранение ", s1, "ов"));
                        }
                    }

                    process.SendOnServer = false;
                    break;
                // Runs MEK expertise for one bill of a selection that may hold several bills.
                // Count on the head process numbers the bills as they pass, and the indication
                // flag becomes true when Count reaches the head process's Count. Example: with a
                // head Count of 3, the bills get 1, 2 and 3, and only the third run has the flag
                // set.
                case "ReestrBaseExpertise":
                    var schetRemek = (SCHET) obj;
                    var processRemek = process.GetHeadProcess();
                    var countRemek = processRemek.GetParameterValue("Count") as int?;
                    // In group mode, the user has to choose criteria groups, which
                    // TryGetCriteriaGroups stores once per run. Leaving without a choice ends this
                    // case, with the head process already marked as stopped.
                    if (ExpertiseSchetByGroup)
                    {
                        var reCreateAct = processRemek.GetParameterValue("ReCreateActParam") as string;
                        List<BaseObject> groups;
                        if (!TryGetCriteriaGroups(processRemek, out groups))
                        {
                            break;
                        }

                        // The question whether to rebuild an existing MEK act is asked once. The
                        // answer is stored as the string true or false in ReCreateActParam, which
                        // is passed on to the expertise process.
                        if (reCreateAct == null)
                        {
                            if (MessageBox.Show("Пересоздать существующий акт МЭК", "Внимание",
                                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                            {
                                reCreateAct = "true";
                            }
                            else
                            {
                                reCreateAct = "false";
                            }
                        }

                        if (countRemek == null)
                        {
                            countRemek = 1;
                        }
                        else
                        {
                            countRemek++;
                        }

                        processRemek.SetParameterValue("Count", countRemek);
                        processRemek.SetParameterValue("ReCreateActParam", reCreateAct);

                        // An incoming MTR bill is checked again only while it has no corrected
                        // bills, and every other bill is always checked. When the check is
                        // refused, a message is shown and no expertise runs.
                        bool repeatMek = false;
                        if (obj is MTR_SCHET_IN)
                        {
                            MTR_SCHET_IN s = (MTR_SCHET_IN) obj;
                            s.SetCriteria(new CriteriaDescription(SCHET.sicCorrectSchets));
                            s.LoadProperties();
                            if (s.CorrectSchets.Count == 0)
                            {
                                repeatMek = true;
                            }
                        }
                        else
                        {
                            repeatMek = true;
                        }

                        if (repeatMek)
                        {
                            var expertiseSchet = new Process("ExpertiseSchetByGroup", schetRemek);
                            expertiseSchet.SetParameterValue("CriteriaGroupsList", groups);
                            expertiseSchet.SetParameterValue("ReCreateActParam", reCreateAct);
                            expertiseSchet.SetIndicationMode(true, true, countRemek == processRemek.Count, 100,
                                "Экспертиза МЭК...");
                            // Run returns results keyed by process. The result for this process is
                            // opened in a form when it is a SCHET_ACT.
                            var actR = expertiseSchet.Run()[expertiseSchet] as SCHET_ACT;
                            if (actR != null)
                            {
                                OpenFormProcess.Run(actR, false, Context, this, null);
                            }
                        }
                        else
                        {
                            MessageBox.Show("У счета имеются исправленные счета", "Экспертиза");
                        }
                    }
                    else
                    {
                        // Without group mode, the same counting and corrected-bill check run, then
                        // plain ExpertiseSchet starts with no groups and no rebuild question.
                        if (countRemek == null)
                        {
                            countRemek = 1;
                        }
                        else
                        {
                            countRemek++;
                        }

                        processRemek.SetParameterValue("Count", countRemek);
                        bool repeatMek = false;
                        if (obj is MTR_SCHET_IN)
                        {
                            MTR_SCHET_IN s = (MTR_SCHET_IN) obj;
                            s.SetCriteria(new CriteriaDescription(SCHET.sicCorrectSchets));
                            s.LoadProperties();
                            if (s.CorrectSchets.Count == 0)
                            {
                                repeatMek = true;
                            }
                        }
                        else
                        {
                            repeatMek = true;
                        }

                        if (repeatMek)
                        {
                            var expertiseSchet = new Process("ExpertiseSchet", schetRemek);
                            expertiseSchet.SetIndicationMode(true, true, countRemek == processRemek.Count, 100,
                                "Экспертиза МЭК...");
                            var actMek = expertiseSchet.Run()[expertiseSchet] as SCHET_ACT;
                            if (actMek != null)
                            {
                                OpenFormProcess.Run(actMek, false, Context, this, null);
                            }
                        }
                        else
                        {
                            MessageBox.Show("У счета имеются исправленные счета", "Экспертиза");
                        }
                    }

                    process.SendOnServer = false;
                    break;
                // Repeats MEK for a bill. Criteria groups are asked for only in group mode, and
                // the Count counter works as in ReestrBaseExpertise. A failed group choice leaves
                // the case with StopProcessing already set by TryGetCriteriaGroups.
                case "ReestrReMek":
                    var schetmek = (SCHET) obj;
                    var processmek = process.GetHeadProcess();
                    var countmek = processmek.GetParameterValue("Count") as int?;
                    List<BaseObject> groupsMek = null;
                    if (ExpertiseSchetByGroup && !TryGetCriteriaGroups(processmek, out groupsMek))
                    {
                        break;
                    }

                    if (countmek == null)
                    {
                        countmek = 1;
                    }
                    else
                    {
                        countmek++;
                    }

                    processmek.SetParameterValue("Count", countmek);
                    process.SendOnServer = false;
                    // Only MTR_SCHET_LPU and OMS_SCHET bills are accepted. The object is then used
                    // as an OMS_SCHET to read its repeat-MEK medical request.
                    if ((obj is MTR_SCHET_LPU) || obj is OMS_SCHET)
                    {
                        OMS_SCHET omsSchet = (OMS_SCHET) obj;
                        omsSchet.SetCriteria(new CriteriaDescription(OMS_SCHET.sipMedicalRequestRemek));
                        omsSchet.LoadProperties(false);
                        // If that medical request already has medical acts, the run stops with a
                        // message asking for them to be deleted first. A request without acts, or
                        // no request at all, lets the repeat MEK go ahead.
                        if (omsSchet.MedicalRequestRemek != null)
                        {
                            var medReq = EntityManager.CloneEntityViaAttributes(omsSchet.MedicalRequestRemek, null);
                            medReq.SetCriteria(new CriteriaDescription(MEDICAL_REQUEST.sicMedicalActs));
                            medReq.LoadProperties(false);
                            if (medReq.MedicalActs.Count > 0)
                            {
                                MessageBox.Show("У данного счёта есть медицинская заявка с актами, удалите акты и запустите процесс повторного МЭК еще раз.", "Повторный МЭК");
                                break;
                            }
                        }

                        // Uses the same ExpertiseSchet process as plain expertise, with
                        // ParentProcessName telling it which process started it. Here its result
                        // is a MEDICAL_REQUEST, which is opened when present.
                        var expertiseSchet = new Process("ExpertiseSchet", schetmek);
                        if (groupsMek != null)
                        {
                            expertiseSchet.SetParameterValue("CriteriaGroupsList", groupsMek);
                        }
                        expertiseSchet.SetParameterValue("ParentProcessName", process.Name);
                        expertiseSchet.SetIndicationMode(true, true, countmek == processmek.Count, 100,
                            "Повторный МЭК...");
                        var medicalrequest = expertiseSchet.Run()[expertiseSchet] as MEDICAL_REQUEST;
                        if (medicalrequest != null)
                        {
                            OpenFormProcess.Run(medicalrequest, false, Context, this, null);
                        }
                    }
                    else
                    {
                        MessageBox.Show("Повторный МЭК разрешён только для счетов от МО", "Повторный МЭК");
                    }
                    break;
                // Chooses the form class from the entity description name. Some names act at once
                // instead: a document opens its first attachment as a file, and an act item opens
                // the form of its accomplished case as a child process. Names that are not listed
                // leave form null, and nothing opens.
                case "COMMAND_OPEN_FORM":
                    AutoDataForm form = null;
                    if (obj != null)
                    {
                        var commandName = obj.Description.Name;
                        switch (commandName)
                        {
                            case "IES.SCHET_DOCUMENT":
                                {
                                    // Only the first DOCUMENT_ATTACHMENT is opened. A document
                                    // without attachments does nothing.
                                    var document = ((SCHET_DOCUMENT)obj).DocumentAttachments.OfType<DOCUMENT_ATTACHMENT>().FirstOrDefault();
                                    if (document != null)
                                    {
                                        ClientFile.OpenFileSimple(document.Name.Value, document.GetContent(), null, false, null, null);
                                    }
                                    break;
                                }
                            case "IES.FMO_SCHET":
                                {
                                    form = new SchetForm();
                                    break;
                                }
                            case "IES.SCHET_ACT":
                                {
                                    form = new SchetActForm();
                                    form.ForceReadOnly = true;
                                    break;
                                }
                            case SCHET_ACT_ITEM._Entity:
                                {
                                    // Opens the accomplished case the item belongs to, not the
                                    // item itself.
                                    var schetActItem = (SCHET_ACT_ITEM)process.Object;
                                    schetActItem.SetCriteria(new CriteriaDescription(SCHET_ACT_ITEM.sipSchetSluchAccomplished));
                                    schetActItem.LoadProperties();
                                    process.Add(OpenFormProcess.Create(schetActItem.SchetSluchAccomplished, true, Context, this));
                                    break;
                                }
                            case "IES.FMO_SCHET_SLUCH_ACCOMPLISHED":
                            case "IES.SCHET_SLUCH_ACCOMPLISHED":
                                {
                                    form = new SchetSluchAccomplishedForm();
                                    break;
                                }
                            case "IES.FMO_SCHET_ZAP":
                            case "IES.MTR_SCHET_ZAP":
                            case "IES.OMS_SCHET_ZAP":
                            case "IES.SCHET_ZAP":
                                {
                                    form = new SchetZapForm();
                                    break;
                                }
                            case "IES.FMO_SCHET_SLUCH":
                            case "IES.OMS_SCHET_SLUCH":
                                {
                                    form = new OmsSchetSluchForm();
                                    break;
                                }
                            case "IES.SCHET_SLUCH_CONS":
                                {
                                    form = new SchetSluchConsForm();
                                    break;
                                }
                            case "IES.SCHET_SLUCH_ONK_DIAG":
                                {
                                    form = new SchetSluchOnkDiagForm();
                                    break;
                                }
                            case "IES.SCHET_SLUCH_ONK_PROT":
                                {
                                    form = new SchetSluchOnkProtForm();
                                    break;
                                }
                            case "IES.SCHET_USL_NAPR":
                                {
                                    form = new SchetUslNaprForm();
                                    break;
                                }
                            case "IES.SCHET_USL_ONK":
                                {
                                    form = new SchetUslOnkForm();
                                    break;
                                }
                            case "IES.SCHET_USL_ONK_LEK_PR":
                                {
                                    form = new SchetUslOnkLekPrForm();
                                    break;
                                }
                            case "IES.SCHET_USL_ONK_LEK_PR_DATE":
                                {
                                    form = new SchetUslOnkLekPrDateForm();
                                    break;
                                }
                            case "IES.OMS_SCHET_USL":
                                {
                                    form = new SchetUslForm();
                                    break;
                                }
                            case "IES.MTR_SCHET_SLUCH":
                            {
                                form = new MtrSchetSluchForm();
                                break;
                            }
                            case "IES.MTR_SCHET_USL":
                            {
                                form = new SchetUslForm();
                                break;
                            }
                            case "IES.MR_USL_N":
                            case "IES.SCHET_SLUCH_LEK_PR":
                            case "IES.SCHET_USL_MED_DEV":
                                {
                                    form = new AutoDataForm();
                                    form.ForceReadOnly = true;
                                    break;
                                }
                            case "IES.FMO_NPR":
                                {
                                    form = new AutoDataForm();
                                    form.ForceReadOnly = true;
                                    break;
                                }
                        }
                    }

                    // A chosen form receives the object, and this module as its schema component,
                    // and is opened as a child COMMAND_OPEN_FORM process. The current process
                    // always stops here.
                    if (form != null)
                    {
                        form.Data = obj;
                        form.SchemaComponent = this;
                        process.Add(new Process("COMMAND_OPEN_FORM", form));
                    }
                    process.SendOnServer = false;
                    break;
                // Opens a bill's act: SchetAct for OMS bills, OuterAct for outgoing MTR bills, and
                // SchetAct for other MTR bills, tested in that order. A bill without an act, or of
                // another type, opens nothing.
                case "OpenReestrAct":
                    OMS_SCHET omsSchetOpenAct = obj as OMS_SCHET;
                    if (omsSchetOpenAct != null)
                    {
                        omsSchetOpenAct.SetCriteria(new CriteriaDescription(SCHET.silSchetAct));
                        omsSchetOpenAct.LoadProperties();
                        if (omsSchetOpenAct.SchetAct != null)
                        {
                            process.Add(OpenFormProcess.Create(omsSchetOpenAct.SchetAct, false, Context, null));
                        }
                    }
                    else
                    {
                        var mtrSchetOut = obj as MTR_SCHET_OUT;
                        if (mtrSchetOut != null)
                        {
                            mtrSchetOut.SetCriteria(new CriteriaDescription(SCHET.silOuterAct));
                            mtrSchetOut.LoadProperties();
                            if (mtrSchetOut.OuterAct != null)
                            {
                                process.Add(OpenFormProcess.Create(mtrSchetOut.OuterAct, false, Context, null));
                            }
                        }
                        else
                        {
                            MTR_SCHET mtrSchet = obj as MTR_SCHET;
                            if (mtrSchet != null)
                            {
                                mtrSchet.SetCriteria(new CriteriaDescription(SCHET.silSchetAct));
                                mtrSchet.LoadProperties();
                                if (mtrSchet.SchetAct != null)
                                {
                                    process.Add(OpenFormProcess.Create(mtrSchet.SchetAct, false, Context, null));
                                }
                            }
                        }
                    }

                    process.SendOnServer = false;
                    break;
                // Runs a tariff calculation for one OMS case and shows the resulting tariff items
                // in CalculateSluchForm. Other objects are ignored.
                case SchetSluchCalculate:
                    OMS_SCHET_SLUCH oomsSchetSluch = process.Object as OMS_SCHET_SLUCH;
                    if (oomsSchetSluch != null)
                    {
                        List<TariffItem> tariffItemList = ExpertiseOneSluchProcess.Run(oomsSchetSluch);
                        OpenFormProcess.Run(new CalculateSluchForm() {TariffList = tariffItemList}, true);
                    }

                    process.SendOnServer = false;
                    break;
                // Outgoing MTR bills are recalculated through SchetOuterRecalcRun with the bill
                // ID, and any other bill through SchetRecalcProcess with the ID and this process's
                // name. For an object that is not a bill, SendOnServer is left unchanged.
                case "Recalc":
                    MTR_SCHET_OUT mtrOut = obj as MTR_SCHET_OUT;
                    if (mtrOut != null)
                    {
                        process.SendOnServer = false;
                        SchetReestrProcess.SchetOuterRecalcRun(mtrOut.SchetID.Value);
                        break;
                    }

                    SCHET schetR = obj as SCHET;
                    if (schetR != null)
                    {
                        process.SendOnServer = false;
                        SchetRecalcProcess.Run(schetR.SchetID.Value, process.Name);
                    }

                    break;
                // After confirmation, re-imports a bill from its stored source file. The file
                // content is fetched, wrapped in a new PROCESS_IMPORT_OBJECT with load source and
                // load type 0, and given an import record chosen by the bill's entity type.
                case "ReloadSchet":
                    if (MessageBox.Show("Вы уверены, что хотите перезагрузить счет?", "Внимание", MessageBoxButtons.YesNo,
                            MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        SCHET schetReload = (SCHET) obj;
                        schetReload.SetCriteria(new CriteriaDescription(SCHET.silSchetFile, FILE.siaName));
                        schetReload.LoadProperties();
                        byte[] cont = schetReload.SchetFile != null ? RaldaVia.Processes.GetFileContentProcess.Run(schetReload.SchetFile) : null;
                        // The import entity is filled and the import runs only when the file
                        // content was found.
                        if (cont != null)
                        {
                            var processIm = (PROCESS_IMPORT_OBJECT)EntityManager.CreateBusinessEntity("IES.PROCESS_IMPORT_OBJECT", true);
                            processIm.LoadFile(cont, false);
                            // Only the file part of the stored name is kept as the import file
                            // name.
                            processIm.Filename.NewValue = System.IO.Path.GetFileName(schetReload.SchetFile.Name.Value);
                            processIm.LoadFrom.NewValue = 0;
                            processIm.LoadType.NewValue = 0;
                            // Incoming and corrected MTR bills both use import record 3. Entity
                            // types not listed leave ImportRecord unset.
                            switch (obj.Description.Name)
                            {
                                case MTR_SCHET_LPU._Entity:
                                    processIm.ImportRecord = IXRARIX.Entities.Utils.GetImportRecord(2);
                                    break;
                                case MTR_SCHET_IN._Entity:
                                    processIm.ImportRecord = IXRARIX.Entities.Utils.GetImportRecord(3);
                                    break;
                                case MTR_SCHET_CORRECT._Entity:
                                    processIm.ImportRecord = IXRARIX.Entities.Utils.GetImportRecord(3);
                                    break;
                                case "IES.OMS_SCHET":
                                    processIm.ImportRecord = IXRARIX.Entities.Utils.GetImportRecord(0);
                                    break;
                            }



                            // The import result either carries an object, which is opened in a
                            // form, or files, which are saved to disk under the ReloadSchetPath
                            // parameter. A null result does neither.
                            QueueResult q1 = ImportDataProcess.Run(processIm, null);

                            if (q1 != null && q1.obj != null)
                            {
                                OpenFormProcess.Run(q1.obj, false, Context, this, null);
                            }
                            else if (q1 != null && q1.Files.Count > 0)
                            {
                                IXRARIX.Entities.Utils.SaveFilesOnDisk(q1, null, "ReloadSchetPath", null);
                            }
                        }
                        else
                        {
                            MessageBox.Show("Не найден исходный файл счета", "Ошибка");
                        }
                    }
                    process.SendOnServer = false;
                    break;
                // Writes the bill's stored source file, with its name in upper case, to a folder
                // taken from the CreateSchetUnloadPath parameter.
                case "UnloadSchet":
                    process.SendOnServer = false;
                    string path1 = IXRARIX.Entities.Utils.GetPathParamFromProcess(process, "CreateSchetUnloadPath",
                        out var countFiles1);

                    // processCount1 starts from the file count the path helper returned, not from
                    // the head process. Example: a count of 1 becomes 0 and shows the summary, and
                    // a count of 0 becomes -1 and shows the single-bill message. A missing file or
                    // missing link breaks out before either message.
                    int processCount1 = countFiles1;
                    if (path1 != string.Empty)
                    {
                        processCount1--;

                        SCHET schetU = (SCHET) obj;
                        schetU.SetCriteria(new CriteriaDescription(SCHET.silSchetFile, FILE.siaName));
                        schetU.LoadProperties();
                        if (schetU.SchetFile != null)
                        {
                            byte[] fileByte = RaldaVia.Processes.GetFileContentProcess.Run(schetU.SchetFile);
                            string fileName = schetU.SchetFile.Name.Value.ToUpper();
                            if (fileByte != null)
                            {
                                System.IO.File.WriteAllBytes(System.IO.Path.Combine(path1, fileName), fileByte);
                            }
                            else
                            {
                                MessageBox.Show("Не найден исходный файл счета", "Ошибка");
                                break;
                            }

                        }
                        else
                        {
                            MessageBox.Show("Отсутствует ссылка на файл счета", "Ошибка");
                            break;
                        }

                        if (processCount1 == 0)
                        {
                            MessageBox.Show(String.Concat("Успешно выгружено ", countFiles1.ToString(), " счетов!"),
                                "Выгрузка счетов");
                        }

                        if (processCount1 == -1)
                        {
                            MessageBox.Show("Счет успешно выгружен!", "Выгрузка счетов");
                        }
                    }

                    break;
                // Opens a clone of the main case this case points to. With no main case, nothing
                // opens.
                case "GoToSluchMain":
                    SCHET_SLUCH schetSlucObj = (SCHET_SLUCH)obj;
                    schetSlucObj.SetCriteria(new CriteriaDescription(SCHET_SLUCH.sipSchetSluchMain));
                    schetSlucObj.LoadProperties();
                    if (schetSlucObj.SchetSluchMain != null)
                        process.Add(OpenFormProcess.Create(EntityManager.CloneEntityViaAttributes(schetSlucObj.SchetSluchMain)));
                    process.SendOnServer = false;
                    break;
                // Opens the bill of the main case, loaded through the main case's record. With no
                // main case, nothing opens.
                case "GoToSchetMain":
                    SCHET_SLUCH schetObj = (SCHET_SLUCH)obj;
                    schetObj.SetCriteria(new CriteriaDescription(SCHET_SLUCH.sipSchetSluchMain, SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet));
                    schetObj.LoadProperties();
                    if (schetObj.SchetSluchMain != null)
                        process.Add(OpenFormProcess.Create(EntityManager.CloneEntityViaAttributes(schetObj.SchetSluchMain.SchetZap.Schet)));
                    process.SendOnServer = false;
                    break;
                // Expertise of one case. Both command names start a child process named
                // ExpertiseSluch, and the repeat variant adds ParentProcessName and a different
                // progress caption. Criteria groups are always required here, and Count on the
                // head process marks the last case in the same way as bill-level expertise.
                case ExpertiseSluch:
                case ReExpertiseSluch:
                    SCHET_SLUCH oneSluch = (SCHET_SLUCH)obj;
                    // Loads the case's record, bill and bill act. The bill is tested for corrected
                    // bills below.
                    oneSluch.SetCriteria(new CriteriaDescription(SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet, SCHET.silSchetAct));
                    oneSluch.LoadProperties();
                    var processOneSluch = process.GetHeadProcess();
                    var countOneSluch = processOneSluch.GetParameterValue("Count") as int?;
                    List<BaseObject> groupsOneSluch;
                    if (!TryGetCriteriaGroups(processOneSluch, out groupsOneSluch))
                    {
                        break;
                    }

                    if (countOneSluch == null)
                    {
                        countOneSluch = 1;
                    }
                    else
                    {
                        countOneSluch++;
                    }

                    processOneSluch.SetParameterValue("Count", countOneSluch);
                    bool repeatMekOneSluch = false;
                    // A case of an incoming MTR invoice is checked only while that invoice has no
                    // corrected invoices; any other case is always checked.
                    if (oneSluch.SchetZap?.Schet is MTR_SCHET_IN)
                    {
                        MTR_SCHET_IN s = (MTR_SCHET_IN) oneSluch.SchetZap.Schet;
                        s.SetCriteria(new CriteriaDescription(SCHET.sicCorrectSchets));
                        s.LoadProperties();
                        if (s.CorrectSchets.Count == 0)
                        {
                            repeatMekOneSluch = true;
                        }
                    }
                    else
                    {
                        repeatMekOneSluch = true;
                    }

                    if (repeatMekOneSluch)
                    {
                        var ses = new Process("ExpertiseSluch", oneSluch);
                        ses.SetParameterValue("CriteriaGroupsList", groupsOneSluch);
                        if (process.Name == ExpertiseSluch)
                        {
                            ses.SetIndicationMode(true, true, countOneSluch == processOneSluch.Count, 100, "Экспертиза МЭК...");
                        }
                        else
                        {
                            ses.SetParameterValue("ParentProcessName", process.Name);
                            ses.SetIndicationMode(true, true, countOneSluch == processOneSluch.Count, 100, "Повторный МЭК...");
                        }
                        
                        // The act returned for the child process is opened in a form when present.
                        var actE1 = ses.Run()[ses] as SCHET_ACT;
                        if (actE1 != null)
                        {
                            OpenFormProcess.Run(actE1, false, Context, this, null);
                        }
                    }
                    else
                    {
                        MessageBox.Show("У счета имеются исправленные счета", "Экспертиза");
                    }

                    process.SendOnServer = false;
                    break;
                // Rebuilds the response files for a bill from the integration queue entry of its
                // load history, with all attributes, responses and signatures loaded first. A bill
                // without such an entry does nothing.
                case SendAnswerFilesBySchet:
                    var schetSend = obj as SCHET;
                    if (schetSend != null)
                    {
                        schetSend.SetCriteria(new CriteriaDescription(SCHET.sipSchetLoadHistory, LOAD_HISTORY.sipIntegrationQueue));
                        schetSend.LoadProperties();
                        var loadHistory = schetSend.GetAttribute(new Path(SCHET.sipSchetLoadHistory, LOAD_HISTORY.sipIntegrationQueue)) as INTEGRATION_QUEUE;
                        if (loadHistory != null)
                        {
                            loadHistory.SetCriteria(new CriteriaDescription(Step.All),
                                new CriteriaDescription(INTEGRATION_QUEUE.sicQueueResponses, Step.All),
                                new CriteriaDescription(INTEGRATION_QUEUE.sicQueueSignatures, Step.All));
                            loadHistory.LoadProperties();
                            // The response generator receives a clone of the bill together with
                            // the loaded queue entry.
                            Processes.SupportProcess.GenerateResponseRun(EntityManager.CloneEntityViaAttributes(schetSend), loadHistory, null, null, true);
                        }
                    }
                    process.SendOnServer = false;
                    break;
            }
        }


        /// <summary>
        /// Returns the criteria groups chosen for the run. A list already on the given process,
        /// which callers pass as the head process, is reused without asking. Otherwise the active
        /// groups for the bill's base entity types are listed, of expertise type 7 for the repeat
        /// MEK processes and of type 1 or 2 for the rest, and the user ticks some of them.
        /// </summary>
        private static bool TryGetCriteriaGroups(Process process, out List<BaseObject> cgList)
        {
            List<BaseObject> groups = process.GetParameter("CriteriaGroupsList") as List<BaseObject>;
            if (groups != null)
            {
                cgList = groups;
                return true;
            }
            var slcCg = new SelectListCommand("IES.CRITERIA_GROUP");
            slcCg.SetPropsCriteria(CRITERIA_GROUP.GetCriteriaPathCollection(false));
            QueryCriteria cgCriteria = new QueryCriteria();
            // The name tested is that of the process passed in, so the caller decides which of the
            // two type filters applies.
            if (process.Name == ReExpertiseSluch || process.Name == "ReestrReMek")
            {
                cgCriteria.Add(new CriteriaExpression(CRITERIA_GROUP.sichExpertiseType, new CriteriaValue(7)));
            }
            else
            {
                QueryCriteria QCritType = new QueryCriteria(CriteriaCondition.OR);
                QCritType.Add(new CriteriaExpression(CRITERIA_GROUP.sichExpertiseType, new CriteriaValue(1)));
                QCritType.Add(new CriteriaExpression(CRITERIA_GROUP.sichExpertiseType, new CriteriaValue(2)));
                cgCriteria.Add(QCritType);
            }
            // Groups must match the base entity collection of IES.SCHET, taken from the active
            // business entity manager.
            cgCriteria.Add(new CriteriaExpression(CRITERIA_GROUP.sipEntities, new CriteriaValue(EntityManager.ActiveBusinessEntityManager["IES.SCHET"].GetBaseEntitiesCollection())));
            cgCriteria.Add(new CriteriaExpression(CRITERIA_GROUP.siaIsActive, new CriteriaValue(true)));
            slcCg.Criteria = cgCriteria;
            var cgCollection = slcCg.Execute();
            var cgFormor = new DataForms.SelectItemsByCheckForm(cgCollection, "Отметьте необходимые группы МЭК для случая");
            // No groups found, a cancelled form, or an empty choice sets StopProcessing on the
            // process and returns false. The dialog is shown only when at least one group was
            // found, because the count test comes first.
            if (cgCollection.Count == 0 || cgFormor.ShowDialog() != DialogResult.OK || cgFormor.Result == null || cgFormor.Result.Count == 0)
            {
                process.StopProcessing = true;
                cgList = null;
                return false;
            }

            cgList = cgFormor.Result;
            // The choice is stored on the head process, which is where later calls in the same run
            // look for it.
            process.GetHeadProcess().SetParameterValue("CriteriaGroupsList", cgList);
            return true;
        }

        /// <summary>
        /// Adjusts the command list for an object in a given context. Case-level objects lose the
        /// standard delete and open commands, bills lose delete unless DeleteSchet is set, and this
        /// module's own commands are added according to the feature flags. With requestType All,
        /// every possible command is added without looking at the object's state. Otherwise the
        /// object's status, act and links decide.
        /// </summary>
        public void DefineCommands(CommandCollection collection, BaseObject bo, string context, GEst.CommandsRequestType requestType)
        {
            var puk = CompanySettingsHolder.CurrentHolder.GetValues()[0];
            // Bill records, cases, act items, services and accomplished cases never keep the
            // standard delete and open-form commands.
            if (bo is SCHET_ZAP || bo is SCHET_SLUCH || bo is SCHET_ACT_ITEM || bo is SCHET_USL || bo is SCHET_SLUCH_ACCOMPLISHED)
            {
                collection.RemoveCommand(BaseObject.DeleteObjectCommandName);
                collection.RemoveCommand(BaseObject.OpenFormCommandName);
            }

            if (bo is MTR_SCHET_OUT || bo is MTR_SCHET_IN || bo is MTR_SCHET_CORRECT)
            {
                collection.RemoveCommand(BaseObject.OpenFormCommandName);
            }

            if (bo is SCHET && !DeleteSchet)
            {
                collection.RemoveCommand(BaseObject.DeleteObjectCommandName);
            }


            if (bo is SCHET_ACT_ITEM && AddOrRemoveOrChangeReasonByHand)
            {
                if (requestType == GEst.CommandsRequestType.All)
                {
                    collection.AddCommand("AcceptByHand", "Принять вручную");
                    collection.AddCommand("UnAcceptByHand", "Отказать в оплате");
                    collection.AddCommand("ChangeReasonByHand", "Изменить причину отказа");
                    collection.AddCommand("AddReasonByHand", "Добавить причину отказа");
                    collection.AddCommand(DeleteReasonByHand, "Удалить причину отказа");
                }
                else
                {
                    SCHET_ACT_ITEM item = (SCHET_ACT_ITEM) bo;
                    // Hand commands are shown for an act item while its bill has status 0, or at
                    // any status when ReMEKSchet is on.
                    if (item.SchetAct.Schet.Status.Value == 0 || ReMEKSchet)
                    {
                        // An item with no IsAddToAct value, or with IsAddToAct false, can only be
                        // refused. An item already in the act can be accepted or have its reason
                        // changed or added to, and delete is offered only when it has more than
                        // one error. Example: an added item with two errors gets four commands,
                        // and with one error it gets three.
                        if (item.IsAddToAct.IsNull || item.IsAddToAct.NewValue == false)
                        {
                            collection.AddCommand("UnAcceptByHand", "Отказать в оплате");
                        }
                        else
                        {
                            collection.AddCommand("AcceptByHand", "Принять вручную");
                            collection.AddCommand("ChangeReasonByHand", "Изменить причину отказа");
                            collection.AddCommand("AddReasonByHand", "Добавить причину отказа");
                            if (item.ActItemErrors.Count > 1)
                            {
                                collection.AddCommand(DeleteReasonByHand, "Удалить причину отказа");
                            }
                        }
                    }
                }
            }

            if (bo is SCHET)
            {
                // Reload and unload are offered only when the local admin module is loaded and the
                // context is this module's own. Reload leaves out temporary, outgoing MTR and FMO
                // bills. Unload is limited to the TEMP_SCHET and OMS_SCHET entity names.
                if (LocalAdminClientModule.IsLoaded && context != null && context.Equals(Context))
                {
                    if (ReloadSchet && bo is TEMP_SCHET == false && bo is MTR_SCHET_OUT == false &&
                        bo is FMO_SCHET == false)
                    {
                        collection.AddCommand("ReloadSchet", "Перезагрузить счет");
                    }

                    if (UnloadSchet)
                    {
                        if (bo.Description.Name.Equals("IES.TEMP_SCHET") ||
                            bo.Description.Name.Equals("IES.OMS_SCHET"))
                        {
                            collection.AddCommand("UnloadSchet", "Выгрузить счет");
                        }
                    }
                }
                // With requestType All, bill commands depend only on the flags, the context and
                // the bill type. The reestrselect and Work contexts hide some commands, and the
                // denied context allows only act creation besides this module's context.
                if (requestType == GEst.CommandsRequestType.All)
                {
                    if (SendAnswerFiles && !(bo is MTR_SCHET_OUT) && !(bo is FMO_SCHET))
                    {
                        collection.AddCommand(SendAnswerFilesBySchet, "Отправить ответные файлы");
                    }
                    if (context != "reestrselect" && RecalcSchet)
                    {
                        collection.AddCommand("Recalc", "Пересчитать");
                    }

                    if (OpenOrCloseSchet && context != "Work" && context != "reestrselect" && !(bo is FMO_SCHET))
                    {
                        collection.AddCommandFile("OpenReestrBase", "Открыть счет", "IES.Client", "IES.Client.Resources.unlock.ico");
                        collection.AddCommandFile("CloseReestrBase", "Закрыть счет", "IES.Client", "IES.Client.Resources.lock.ico");
                    }

                    if (context != null && context.Equals(Context) && !(bo is FMO_SCHET))
                    {
                        collection.AddCommandFile("OpenReestrAct", "Открыть акт", "IES.Client", "IES.Client.Resources.text_act.ico");
                        if (!(bo is MTR_SCHET_OUT) && ExpertiseSchet)
                        {
                            collection.AddCommandFile("ReestrBaseExpertise", "Провести экспертизу", "IES.Client", "IES.Client.Resources.next2.ico");
                            if (ReMEKButton)
                            {
                                collection.AddCommandFile("ReestrReMek", "Провести повторный МЭК", "IES.Client",
                                    "IES.Client.Resources.next2.ico");
                            }
                        }
                    }

                    if (context != null && (context.Equals(Context) || context == "denied") &&
                        !(bo is MTR_SCHET_OUT) && !(bo is FMO_SCHET))
                    {
                        collection.AddCommand("CreateSchetAct", "Сформировать акт");
                    }
                }
                else
                {
                    // Otherwise the bill's ReestrCloseInfo decides. An open bill, with no close
                    // info, can be recalculated, closed and checked. A closed bill can be
                    // reopened, and can be recalculated or checked only under the extra settings
                    // and modules tested below.
                    SCHET s = (SCHET)bo;
                    if (s.ReestrCloseInfo == null)
                    {
                        if (context != "reestrselect" && RecalcSchet)
                        {
                            collection.AddCommand("Recalc", "Пересчитать");
                        }

                        if (OpenOrCloseSchet && context != "Work" && context != "reestrselect")
                        {
                            collection.AddCommandFile("CloseReestrBase", "Закрыть счет", "IES.Client", "IES.Client.Resources.lock.ico");
                        }

                        if (ExpertiseSchet && context != null && context.Equals(Context) &&
                            !(bo is MTR_SCHET_OUT))
                        {
                            MTR_SCHET_LPU ml = bo as MTR_SCHET_LPU;
                            // An MTR_SCHET_LPU can be checked only when its ALRITO status is empty
                            // or 8. Other bill types have no such condition.
                            if (ml == null || (ml.ALRITOCheckStatus.IsNull || ml.ALRITOCheckStatus.Value == 8))
                            {
                                collection.AddCommandFile("ReestrBaseExpertise", "Провести экспертизу", "IES.Client",
                                    "IES.Client.Resources.next2.ico");
                                if (ReMEKButton)
                                {
                                    collection.AddCommandFile("ReestrReMek", "Провести повторный МЭК", "IES.Client",
                                        "IES.Client.Resources.next2.ico");
                                }
                            }
                        }
                    }
                    else
                    {
                        // Recalculating a closed bill needs RecalcSchetOnCloseReestr as well as
                        // RecalcSchet.
                        if (context != "reestrselect" && RecalcSchet && RecalcSchetOnCloseReestr)
                        {
                            collection.AddCommand("Recalc", "Пересчитать");
                        }

                        // Expertise of a closed bill needs the company setting
                        // IsCloseReestrExpertise, this module's context, the re-expertise module,
                        // and a bill that is neither outgoing MTR nor MTR_SCHET_LPU.
                        if (ExpertiseSchet && CompanySettingsProcess.GetBoolParamValue("IsCloseReestrExpertise") && context != null &&
                            context.Equals(Context) && !(bo is MTR_SCHET_OUT) && !(bo is MTR_SCHET_LPU) &&
                            ReExpertiseClientModule.IsLoaded)
                        {
                            collection.AddCommandFile("ReestrBaseExpertise", "Провести экспертизу", "IES.Client", "IES.Client.Resources.next2.ico");
                            if (ReMEKButton)
                            {
                                collection.AddCommandFile("ReestrReMek", "Провести повторный МЭК", "IES.Client",
                                    "IES.Client.Resources.next2.ico");
                            }
                        }

                        if (OpenOrCloseSchet && context != "Work" && context != "reestrselect")
                        {
                            collection.AddCommandFile("OpenReestrBase", "Открыть счет", "IES.Client", "IES.Client.Resources.unlock.ico");
                        }
                    }


                    if (context != null && context.Equals(Context))
                    {
                        if (SendAnswerFiles && !(bo is MTR_SCHET_OUT) && !(bo is FMO_SCHET))
                        {
                            // Send is offered only when the bill's load history links an
                            // integration queue entry, the entry SendAnswerFilesBySchet works
                            // from.
                            if (s.GetAttribute(new Path(SCHET.sipSchetLoadHistory, LOAD_HISTORY.sipIntegrationQueue)) != null)
                            {
                                collection.AddCommand(SendAnswerFilesBySchet, "Отправить ответные файлы");
                            }
                        }
                        // Open act is offered when the bill has its own act or an outer act, the
                        // two kinds OpenReestrAct opens.
                        if (s.SchetAct != null || s.OuterAct != null)
                        {
                            collection.AddCommandFile("OpenReestrAct", "Открыть акт", "IES.Client", "IES.Client.Resources.text_act.ico");
                        }
                        
                    }
                    if (context != null && (context.Equals(Context) || context == "denied") &&
                        !(bo is MTR_SCHET_OUT))
                    {
                        collection.AddCommand("CreateSchetAct", "Сформировать акт");

                        return;
                    }
                }
            }
            else if (bo is SCHET_SLUCH)
            {
                // Case commands need this module's context and the AddOrRemoveOrChangeReasonByHand
                // flag.
                if (context != null && context.Equals(Context) && AddOrRemoveOrChangeReasonByHand)
                {
                    if (requestType == GEst.CommandsRequestType.All)
                    {
                        collection.AddCommand("AcceptByHand", "Принять вручную");
                        collection.AddCommand(ExpertiseSluch, "Экспертиза одного случая");
                        if (ReMEKButton)
                        {
                            collection.AddCommand(ReExpertiseSluch, "Повторный МЭК одного случая");
                        }

                        collection.AddCommand("UnAcceptByHand", "Отказать в оплате");
                        collection.AddCommand("ChangeReasonByHand", "Изменить причину отказа");
                        collection.AddCommand("AddReasonByHand", "Добавить причину отказа");
                    }
                    else
                    {
                        SCHET_SLUCH s = (SCHET_SLUCH)bo;
                        SCHET sch = s.SchetZap.Schet;
                        if (!(sch is MTR_SCHET_OUT))
                        {
                            // A case on a bill that is not outgoing MTR gets them while the bill
                            // has status 0, or at any status when ReMEKSchet is on and the case is
                            // not an MTR case.
                            if (sch.Status.Value == 0 || (!(bo is MTR_SCHET_SLUCH) && ReMEKSchet))
                            {
                                collection.AddCommand(ExpertiseSluch, "Экспертиза одного случая");
                                if (ReMEKButton)
                                {
                                    collection.AddCommand(ReExpertiseSluch, "Повторный МЭК одного случая");
                                }
                                // A case without an act item, or whose item is not added to the
                                // act, can be refused. Otherwise it can be accepted or have its
                                // reason changed or added to.
                                if (s.SchetActItem == null || s.SchetActItem.IsAddToAct.NewValue == false)
                                {
                                    collection.AddCommand("UnAcceptByHand", "Отказать в оплате");
                                }
                                else
                                {
                                    collection.AddCommand("AcceptByHand", "Принять вручную");
                                    collection.AddCommand("ChangeReasonByHand", "Изменить причину отказа");
                                    collection.AddCommand("AddReasonByHand", "Добавить причину отказа");
                                }
                            }
                        }
                    }
                }

                // Links to the main case and the main bill are always listed for All, and
                // otherwise only when the case has a main case.
                if (requestType == GEst.CommandsRequestType.All)
                {
                    collection.AddCommand("GoToSluchMain", "Основной случай");
                    collection.AddCommand("GoToSchetMain", "Основной счёт");
                    return;
                }
                if (((SCHET_SLUCH) bo).SchetSluchMain != null)
                {
                    collection.AddCommand("GoToSluchMain", "Основной случай");
                    collection.AddCommand("GoToSchetMain", "Основной счёт");
                    return;
                }
            }
            else if (bo is SCHET_SLUCH_ACCOMPLISHED && context != null && context.Equals(Context) && AddOrRemoveOrChangeReasonByHand)
            {
                if (requestType == GEst.CommandsRequestType.All)
                {
                    collection.AddCommand("AcceptByHand", "Принять вручную");
                    collection.AddCommand("UnAcceptByHand", "Отказать в оплате");
                    collection.AddCommand("ChangeReasonByHand", "Изменить причину отказа");
                    collection.AddCommand("AddReasonByHand", "Добавить причину отказа");
                }
                else
                {
                    // For a single accomplished case, the bill is reached through the case's
                    // record, and a case without a record gets no commands. At bill status 0, or
                    // with ReMEKSchet on for non-MTR bills, a case with act item errors can be
                    // accepted or have its reason changed or added to, and a case without errors
                    // can only be refused.
                    SCHET_SLUCH_ACCOMPLISHED item = (SCHET_SLUCH_ACCOMPLISHED)bo;
                    if (item.SchetZap != null)
                    {
                        SCHET s = item.SchetZap.Schet;
                        if (!(s is MTR_SCHET_OUT))
                        {
                            if (s.Status.Value == 0 || (!(s is MTR_SCHET) && ReMEKSchet))
                            {
                                if (IXRARIX.Entities.Utils.HavingActItemError(item))
                                {
                                    collection.AddCommand("AcceptByHand", "Принять вручную");
                                    collection.AddCommand("ChangeReasonByHand", "Изменить причину отказа");
                                    collection.AddCommand("AddReasonByHand", "Добавить причину отказа");
                                    return;
                                }

                                collection.AddCommand("UnAcceptByHand", "Отказать в оплате");
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the criteria for every expertise error picker in Prepare. It adds a condition on
        /// the F014DenyReason link, in the same form as the medical expertise condition in
        /// InitializeModule, and an OR group requiring the linked reason's DATEEND to be empty or
        /// on or after a fixed cutoff date.
        /// </summary>
        private QueryCriteria getF014Criteria()
        {
	        QueryCriteria cr = new QueryCriteria();
	        cr.Add(new CriteriaExpression(new Path(EXPERTISE_ERROR.sipF014DenyReason), new CriteriaEntityValue("IES.F014_DENY_REASON", null, null), true));
	        QueryCriteria q1 = new QueryCriteria(CriteriaCondition.OR);
	        q1.Add(new CriteriaExpression(new Path(EXPERTISE_ERROR.sipF014DenyReason, F014_DENY_REASON.siaDATEEND), new CriteriaValue(null)));
	        q1.Add(new CriteriaExpression(new Path(EXPERTISE_ERROR.sipF014DenyReason, F014_DENY_REASON.siaDATEEND), new CriteriaValue(new DateTime(2021, 1, 1)), CriteriaOperation.MoreOrEquals));
	        cr.Add(q1);
	        return cr;
        }
        /// <summary>
        /// True when the client module registry reports a module with this component key as loaded.
        /// </summary>
        public static bool IsLoaded()
        {
            return ClientModulesProcessor.IsModuleLoaded(new ComponentKey("IES", "EconomistClientModule"));
        }
    }
}
