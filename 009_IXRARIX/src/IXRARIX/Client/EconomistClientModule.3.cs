/*
 * Handles the client side of registry (SCHET) work in the expertise module. At start-up it reads
 * feature flags and builds the medical request search list. It registers menu commands per entity
 * type, decides which commands an entity shows in grids and cards, and handles those commands
 * before any server call. In ProcessHandlerClientSide each command loads the links it needs
 * through PathsToRequest and Request, then asks the user through dialogs and search grids. It then
 * either stores the answers as process parameters for the server, or does the work locally and
 * sets SendOnServer to false. When one command runs over several selected objects, answers,
 * counters and choices are kept on the head process, so later objects reuse them instead of asking
 * again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GEst;
using GEst.Expression;
using IXRARIX.Client.DataForms;
using IXRARIX.Entities;
using RaldaVia.Client;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GEst.Client;
using GEst.UI.Common;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Processes;
using IXRARIX.Processes;
using IES.Enums;
using Type = IXRARIX.Entities.Type;
using Path = GEst.Expression.Path;

namespace IXRARIX.Client
{
    internal partial class EconomistClientModule : ClientModuleBase, IUICommandsProvider
    {
        /// <summary>
        /// Runs at module start. It copies feature switches into the module's flags and adds one
        /// search command for medical requests under a new command group. The filter it builds
        /// depends on which other client modules are loaded.
        /// </summary>
        public override void InitClientModule(CommandCollection commands, Hashtable features)
        {
            // Each switch is on whenever its key maps to any non-null value, whatever that value
            // is, so even a stored false turns it on; a missing key leaves it off. The flags are
            // read later in ProcessHandlerClientSide and AddUICommands.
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
            // The group returned here receives the request search command at the end of the
            // method, under a sub collection named after the search.
            CommandCollection main = commands.Add("Медицинская экспертиза");

            // filter becomes the search Criteria and userFilter its UnionFilter. userFilter stays
            // empty unless the administration or medical expertise module is loaded.
            Filter filter = new Filter();
            Filter userFilter = new Filter();

            // With either module present, the list is limited to non-archived requests with a
            // criterion on the medical expertise link, and scoped by company or user outside the
            // main office. Without them, only the current user's requests are listed.
            if (AdministrationClientModule.IsLoaded() || MedicalExpertiseClientModule.IsLoaded())
            {
                // An archive flag that is false and one that is unset both count as not archived,
                // hence an Or group of two criteria rather than a single equality.
                Filter filterMedRequest = new Filter(FilterType.Or);
                filterMedRequest.AddCriteria(new Criteria(IXRARIX.Entities.MEDICAL_REQUEST.siaIsArchive, new Constant(false)));
                filterMedRequest.AddCriteria(new Criteria(IXRARIX.Entities.MEDICAL_REQUEST.siaIsArchive, new Constant((Constant)null)));

                filter.AddCriteria(filterMedRequest);
                filter.AddCriteria(new Criteria(new Path(IXRARIX.Entities.MEDICAL_REQUEST.sipMedicalExpertise), new EntityConstant("IES.MEDICAL_EXPERTISE", null), true));
                // Outside the main office the list is narrowed by the company of the current
                // branch when the branch has one. Otherwise it is narrowed by the current user; a
                // null branch also falls to the user criterion because of the null-conditional
                // test.
                if (!MainOfficeClientModule.IsLoaded())
                {
                    BRANCH branch = LocalConfiguration.CurrentBrunch;
                    if (branch?.Company != null)
                    {
                        filter.AddCriteria(new Criteria(new Path(IXRARIX.Entities.MEDICAL_REQUEST.sipUsers, USERS.sipBranch, BRANCH.sipCompany),
                            new EntityConstant(branch.Company, null)));
                    }
                    else
                    {
                        filter.AddCriteria(new Criteria(new Path(IXRARIX.Entities.MEDICAL_REQUEST.sipUsers),
                            new EntityConstant(LocalConfiguration.CurrentUser, null)));
                    }
                }

                // The current user criterion is also kept on its own, as the UnionFilter of the
                // search below, even when filter was narrowed by company instead.
                userFilter.AddCriteria(new Criteria(new Path(IXRARIX.Entities.MEDICAL_REQUEST.sipUsers),
                    new EntityConstant(LocalConfiguration.CurrentUser, null)));
            }
            else
            {
                // Without either module only requests whose user is the current user are listed,
                // and userFilter is passed on empty.
                filter.AddCriteria(new Criteria(new Path(IXRARIX.Entities.MEDICAL_REQUEST.sipUsers), new EntityConstant(LocalConfiguration.CurrentUser, null)));
            }

            // Both the entity name and the link name are MEDICAL_REQUEST; Criteria carries filter
            // and UnionFilter carries userFilter.
            var requests = new SearchGridDataSupply()
            {
                Name = "Заявки",
                EntityName = IXRARIX.Entities.MEDICAL_REQUEST.LinkName,
                LinkName = IXRARIX.Entities.MEDICAL_REQUEST.LinkName,
                ColorField = "COLOR_TYPE",
                SuppressMessages = true,
                UnionFilter = userFilter,
                Criteria = filter
            };
            main[requests.Name].AddCommand(CommandFactory.Create(requests));
        }

        /// <summary>
        /// Appends pairs of command name and entity link name to the base list. Every command named
        /// here has a matching case in ProcessHandlerClientSide, where its work is done.
        /// </summary>
        public override List<ClientMenu> MainMenuItems()
        {
            List<ClientMenu> list = base.MainMenuItems();

            // The manual refusal commands are listed for three levels: act item, case and
            // accomplished case. Only the act item also gets DeleteReasonByHand, and only the case
            // gets ExpertiseSluch.
            list.Add(new ClientMenu(UnAcceptByHand, IXRARIX.Entities.SCHET_ACT_ITEM.LinkName));
            list.Add(new ClientMenu(ChangeReasonByHand, IXRARIX.Entities.SCHET_ACT_ITEM.LinkName));
            list.Add(new ClientMenu(AddReasonByHand, IXRARIX.Entities.SCHET_ACT_ITEM.LinkName));
            list.Add(new ClientMenu(DeleteReasonByHand, IXRARIX.Entities.SCHET_ACT_ITEM.LinkName));

            list.Add(new ClientMenu(UnAcceptByHand, IXRARIX.Entities.SCHET_SLUCH.LinkName));
            list.Add(new ClientMenu(ChangeReasonByHand, IXRARIX.Entities.SCHET_SLUCH.LinkName));
            list.Add(new ClientMenu(AddReasonByHand, IXRARIX.Entities.SCHET_SLUCH.LinkName));
            list.Add(new ClientMenu(ExpertiseSluch, IXRARIX.Entities.SCHET_SLUCH.LinkName));

            list.Add(new ClientMenu(UnAcceptByHand, IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.LinkName));
            list.Add(new ClientMenu(ChangeReasonByHand, IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.LinkName));
            list.Add(new ClientMenu(AddReasonByHand, IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED.LinkName));

            // The form handler switches on the object's own type name, not on the name listed
            // here. An object whose type name has no case in that switch gets no card form and is
            // still kept from the server.
            list.Add(new ClientMenu("COMMAND_OPEN_FORM", "IES.FMO_SCHET"));
            list.Add(new ClientMenu("COMMAND_OPEN_FORM", "IES.FMO_SCHET_ZAP"));
            list.Add(new ClientMenu("COMMAND_OPEN_FORM", "IES.FMO_SCHET_SLUCH_ACCOMPLISHED"));
            list.Add(new ClientMenu("COMMAND_OPEN_FORM", "IES.FMO_SCHET_SLUCH"));
            list.Add(new ClientMenu("COMMAND_OPEN_FORM", "IES.FMO_NPR"));
            list.Add(new ClientMenu("COMMAND_OPEN_FORM", "IES.SCHET_ACT"));
            list.Add(new ClientMenu("COMMAND_OPEN_FORM", "IES.SCHET_ACT_ITEM"));
            list.Add(new ClientMenu("COMMAND_OPEN_FORM", "IES.OMS_SCHET_ZAP"));
            list.Add(new ClientMenu("COMMAND_OPEN_FORM", "IES.MTR_SCHET_ZAP"));
            list.Add(new ClientMenu("COMMAND_OPEN_FORM", "IES.SCHET_ZAP"));
            list.Add(new ClientMenu("COMMAND_OPEN_FORM", "IES.SCHET_SLUCH"));
            list.Add(new ClientMenu("COMMAND_OPEN_FORM", "IES.OMS_SCHET_SLUCH"));
            list.Add(new ClientMenu("COMMAND_OPEN_FORM", "IES.SCHET_SLUCH_ACCOMPLISHED"));
            list.Add(new ClientMenu("COMMAND_OPEN_FORM", "IES.SCHET_SLUCH_CONS"));
            list.Add(new ClientMenu("COMMAND_OPEN_FORM", "IES.SCHET_SLUCH_ONK_DIAG"));
            list.Add(new ClientMenu("COMMAND_OPEN_FORM", "IES.SCHET_SLUCH_ONK_PROT"));
            list.Add(new ClientMenu("COMMAND_OPEN_FORM", "IES.SCHET_USL_NAPR"));
            list.Add(new ClientMenu("COMMAND_OPEN_FORM", "IES.SCHET_USL_ONK"));
            list.Add(new ClientMenu("COMMAND_OPEN_FORM", "IES.SCHET_USL_ONK_LEK_PR"));
            list.Add(new ClientMenu("COMMAND_OPEN_FORM", "IES.SCHET_USL_ONK_LEK_PR_DATE"));
            list.Add(new ClientMenu("COMMAND_OPEN_FORM", "IES.OMS_SCHET_USL"));
            list.Add(new ClientMenu("COMMAND_OPEN_FORM", "IES.MTR_SCHET_USL"));
            list.Add(new ClientMenu("COMMAND_OPEN_FORM", "IES.KSG_CRIT"));
            list.Add(new ClientMenu("COMMAND_OPEN_FORM", "IES.KSLP"));
            list.Add(new ClientMenu("COMMAND_OPEN_FORM", "IES.MR_USL_N"));
            list.Add(new ClientMenu("COMMAND_OPEN_FORM", "IES.SCHET_DOCUMENT"));
            list.Add(new ClientMenu("COMMAND_OPEN_FORM", "IES.SCHET_SLUCH_LEK_PR"));
            list.Add(new ClientMenu("COMMAND_OPEN_FORM", "IES.SCHET_USL_MED_DEV"));
            // Registered with no entity link name; its handler does work only when the process
            // object is an OMS_SCHET_SLUCH.
            list.Add(new ClientMenu(SchetSluchCalculate, null));


            // Registry-level commands, all keyed to IES.SCHET. AddUICommands decides per registry,
            // request type and context which of them are actually offered.
            list.Add(new ClientMenu("OpenReestrAct", "IES.SCHET"));
            list.Add(new ClientMenu("CloseReestrBase", "IES.SCHET"));
            list.Add(new ClientMenu("OpenReestrBase", "IES.SCHET"));
            list.Add(new ClientMenu("CreateSchetAct", "IES.SCHET"));
            list.Add(new ClientMenu("ReestrBaseExpertise", "IES.SCHET"));
            list.Add(new ClientMenu("ReestrReMek", "IES.SCHET"));
            list.Add(new ClientMenu("ReloadSchet", "IES.SCHET"));
            list.Add(new ClientMenu("UnloadSchet", "IES.SCHET"));
            list.Add(new ClientMenu("Recalc", "IES.SCHET"));
            list.Add(new ClientMenu(SendAnswerFilesBySchet, "IES.SCHET"));
            // Both navigation commands follow SchetSluchMain of a case; in cards AddUICommands
            // shows them only when that link is set.
            list.Add(new ClientMenu("GoToSluchMain", "IES.SCHET_SLUCH"));
            list.Add(new ClientMenu("GoToSchetMain", "IES.SCHET_SLUCH"));

            return list;
        }

        /// <summary>
        /// Runs on the client for each command before the process is sent on. Each case either
        /// prepares parameters for the server side and leaves SendOnServer as it was, or finishes
        /// locally and sets SendOnServer to false; a return after clearing it skips the rest.
        /// Answers that must hold for every object of one run are read from and written to
        /// GetHeadProcess(), so the first object asks and the others reuse the answer.
        /// </summary>
        public override void ProcessHandlerClientSide(Process process, ProcessOutput processOutput)
        {
            process.GetParameter("Context");
            // obj stays null when the process object is not a GEst.Entity, and then every type
            // test such as obj is SCHET below is false.
            GEst.Entity obj = null;
            if (process.Object is GEst.Entity) obj = (GEst.Entity)process.Object;
            switch (process.Name)
            {
                // Refuses payment by hand. For a case or an accomplished case it may attach an
                // expertise error the user picks. An act item passes the outer test but matches
                // neither inner branch, so it reaches the break with no parameter set and goes on
                // as it is.
                case UnAcceptByHand:
                    if (obj is SCHET_ACT_ITEM || obj is SCHET_SLUCH || obj is SCHET_SLUCH_ACCOMPLISHED)
                    {
                        if (obj is SCHET_SLUCH schetSluch)
                        {
                            // Loads the registry behind the case's record and the case's act item
                            // in one request, since both are read just below.
                            schetSluch.PathsToRequest = new PathCollection();
                            schetSluch.PathsToRequest.Add(new Path(SCHET_SLUCH.sipSchetZap, SCHET_ZAP.sipSchet));
                            schetSluch.PathsToRequest.Add(new Path(SCHET_SLUCH.silSchetActItem));
                            schetSluch.Request();
                            // Only the four registry kinds listed continue. For any other registry
                            // the case breaks out, and the process goes to the server without an
                            // error parameter.
                            if (schetSluch.SchetZap.Schet.TypeName() != IXRARIX.Entities.MTR_SCHET_IN.LinkName && 
                                schetSluch.SchetZap.Schet.TypeName() != IXRARIX.Entities.MTR_SCHET_CORRECT.LinkName && 
                                schetSluch.SchetZap.Schet.TypeName() != IXRARIX.Entities.MTR_SCHET_LPU.LinkName && 
                                schetSluch.SchetZap.Schet.TypeName() != IXRARIX.Entities.OMS_SCHET.LinkName)
                            {break;}
                            // answer is shared by every object of the run through the head
                            // process. It is asked only when the case already has an act item and
                            // ReplaceErrorOnByHand is on. It is true when the user pressed No,
                            // which here means a new reason should be picked instead of the one
                            // already in the act.
                            var answer = process.GetHeadProcess().GetParameterValue("AnswerTheQuestion");
                            if (schetSluch.SchetActItem != null && answer == null && ReplaceErrorOnByHand)
                            {
                                answer = MessageBox.Show("Отказать с имеющейся в акте причиной?", "Внимание", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No;
                                process.GetHeadProcess().SetParameterValue("AnswerTheQuestion", answer);
                            }

                            // An error is picked when the case has no act item yet, or when answer
                            // is true. With an act item and answer false, or never asked because
                            // the flag is off, nothing is attached and the process goes on.
                            if (schetSluch.SchetActItem == null || (answer != null && (bool) answer))
                            {
                                // The head process holds one of three states under
                                // IES.EXPERTISE_ERROR: null before anyone picked, the picked
                                // error, or the bool true after a cancelled pick. One grid choice
                                // thus serves every selected case, and after a cancel every later
                                // case of the run is kept from the server without asking.
                                var error = process.GetHeadProcess().GetParameterValue("IES.EXPERTISE_ERROR");
                                if (error == null)
                                {
                                    var sg = new SearchGridDataSupply();
                                    sg.EntityName = EXPERTISE_ERROR.LinkName;
                                    sg.Criteria = getF014Criteria();

                                    // Shows the search grid over expertise errors narrowed by
                                    // getF014Criteria; a null result means the user closed it
                                    // without a choice.
                                    var newError = DataSupplyProcessor.ProcessSearchGridData(sg);

                                    if (newError != null)
                                        process.GetHeadProcess().SetParameterValue("IES.EXPERTISE_ERROR", newError);
                                    else
                                    {
                                        // The bool marker is stored instead of leaving null, so
                                        // later objects in the run see a cancelled pick rather
                                        // than asking again.
                                        process.GetHeadProcess().SetParameterValue("IES.EXPERTISE_ERROR", true);
                                        process.SendOnServer = false;
                                        return;
                                    }
                                }
                                else if (error is bool)
                                {
                                    process.SendOnServer = false;
                                    return;
                                }
                                else
                                {
                                    process.GetHeadProcess().SetParameterValue("IES.EXPERTISE_ERROR", error);
                                }
                            }
                        }
                        else if (obj is SCHET_SLUCH_ACCOMPLISHED accomplished)
                        {
                            // Loads the registry and every act item of the accomplished case;
                            // SchetActItems is counted further down.
                            accomplished.PathsToRequest = new PathCollection();
                            accomplished.PathsToRequest.Add(new Path(SCHET_SLUCH_ACCOMPLISHED.sipSchetZap, SCHET_ZAP.sipSchet));
                            accomplished.PathsToRequest.Add(new Path(SCHET_SLUCH_ACCOMPLISHED.sicSchetActItems));
                            accomplished.Request();

                            // Finds every SCHET_SLUCH linked to this accomplished case. With
                            // several, the user picks some from a grid limited to their IDs; with
                            // exactly one it is used directly; with none, the command stops
                            // locally. The result goes into IES.SCHET_SLUCH on this process, not
                            // the head, so it is chosen per object.
                            FilteredCollection sluchFiltered = new FilteredCollection("IES.SCHET_SLUCH");
                            Filter filter = new Filter();
                            filter.AddCriteria(new Criteria(new Path(SCHET_SLUCH.sipSchetSluchAccomplished), new EntityConstant(accomplished, null)));
                            sluchFiltered.DefaultFilters = filter;
                            IEntityCollection newSluchCollection = sluchFiltered.LoadCollection();
                            if (newSluchCollection.Count > 0)
                                if (newSluchCollection.Count > 1)
                                {
                                    SearchGridDataSupply sr = new SearchGridDataSupply();
                                    sr.EntityName = SCHET_SLUCH.LinkName;
                                    sr.Request = true;
                                    sr.SuppressMessages = true;

                                    // The ID array is typed by the runtime type of the first ID,
                                    // so the In criterion gets a typed array. Three linked cases
                                    // give an array of their three IDs in collection order.
                                    Array arrayEntity = Array.CreateInstance(newSluchCollection[0].ID().GetType(), newSluchCollection.Count);

                                    for (int i = 0; i < arrayEntity.Length; i++)
                                    {
                                        arrayEntity.SetValue(newSluchCollection[i].ID(), i);
                                    }

                                    Criteria criteria = new Criteria(new Path(SCHET_SLUCH.siaSchetSluchID), new Constant(arrayEntity), Relation.In);

                                    sr.Criteria = criteria;
                                    // ProcessSearchGridDataList returns the rows the user chose;
                                    // null keeps this process from the server.
                                    IEntityCollection result = DataSupplyProcessor.ProcessSearchGridDataList(sr);
                                    if (result != null)
                                    {
                                        process.SetParameterValue("IES.SCHET_SLUCH", result);
                                    }
                                    else
                                    {
                                        process.SendOnServer = false;
                                        return;
                                    }
                                }
                                else
                                {
                                    process.SetParameterValue("IES.SCHET_SLUCH", newSluchCollection);
                                }
                            else
                            {
                                process.SendOnServer = false;
                                return;
                            }

                            // This registry kind check comes after the case selection, so for
                            // other registry kinds the chosen cases are still sent, only without
                            // an error.
                            if (accomplished.SchetZap.Schet.TypeName() != IXRARIX.Entities.MTR_SCHET_IN.LinkName &&
                                accomplished.SchetZap.Schet.TypeName() != IXRARIX.Entities.MTR_SCHET_CORRECT.LinkName &&
                                accomplished.SchetZap.Schet.TypeName() != IXRARIX.Entities.MTR_SCHET_LPU.LinkName &&
                                accomplished.SchetZap.Schet.TypeName() != IXRARIX.Entities.OMS_SCHET.LinkName)
                            {
                                break;
                            }
                            var ans = process.GetHeadProcess().GetParameterValue("AnswerTheQuestion");
                            // The same shared question as for a single case, under the same head
                            // process key, but it depends on whether any act item exists. A run
                            // mixing cases and accomplished cases therefore asks at most once.
                            if (accomplished.SchetActItems.Count > 0 && ans == null && ReplaceErrorOnByHand)
                            {
                                ans = MessageBox.Show("Отказать с имеющейся в акте причиной?", "Внимание", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No;
                                process.GetHeadProcess().SetParameterValue("AnswerTheQuestion", ans);
                            }

                            if (accomplished.SchetActItems.Count == 0 || (ans != null && (bool)ans))
                            {
                                // Unlike the single-case branch, the grid supply is built before
                                // the cached value is read; the grid is shown only when nothing is
                                // cached yet.
                                var sg = new SearchGridDataSupply();
                                sg.EntityName = EXPERTISE_ERROR.LinkName;
                                sg.Criteria = getF014Criteria();
                                var error = process.GetHeadProcess().GetParameterValue("IES.EXPERTISE_ERROR");
                                if (error == null)
                                {
                                    var newError = DataSupplyProcessor.ProcessSearchGridData(sg);
                                    if (newError != null)
                                        process.GetHeadProcess().SetParameterValue("IES.EXPERTISE_ERROR", newError);
                                    else
                                    {
                                        process.GetHeadProcess().SetParameterValue("IES.EXPERTISE_ERROR", true);
                                        process.SendOnServer = false;
                                        return;
                                    }
                                }
                                else if (error is bool)
                                {
                                    // A cached bool marks a cancelled pick earlier in the run, so
                                    // this object is dropped without a new grid.
                                    process.SendOnServer = false;
                                    return;
                                }
                                else
                                {
                                    process.GetHeadProcess().SetParameterValue("IES.EXPERTISE_ERROR", error);
                                }
                            }
                        }
                    }
                    break;
                // Replaces all refusal reasons. Parameters here are set on this process, not on
                // the head, so with several objects the warning and the picks repeat for each. Any
                // cancel or empty pick sets SendOnServer to false and returns.
                case ChangeReasonByHand:
                    if (obj is SCHET_SLUCH || obj is SCHET_ACT_ITEM)
                    {
                        // The warning says every current refusal reason of the case will be
                        // removed, and points to the add command for keeping them. OK goes on to
                        // the error pick; Cancel stops locally.
                        if (MessageBox.Show("Изменение причины удалит ВСЕ причины отказа этого случая, что есть сейчас," +
                                            " чтобы добавить новую причину без удаления старых воспользуйтесь командой" +
                                            " \"Добавить причину отказа\"",
                            "Внимание", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
                        {
                            var sg = new SearchGridDataSupply();
                            sg.EntityName = EXPERTISE_ERROR.LinkName;
                            sg.Criteria = getF014Criteria();
                            var error = DataSupplyProcessor.ProcessSearchGridData(sg);

                            // The picked error is the only parameter for a case or act item; the
                            // act item is known from the process object itself.
                            if (error != null)
                                process.SetParameterValue("IES.EXPERTISE_ERROR", error);
                            else
                            {
                                process.SendOnServer = false;
                                return;
                            }
                        }
                        else
                        {
                            process.SendOnServer = false;
                            return;
                        }
                    }
                    else if (obj is SCHET_SLUCH_ACCOMPLISHED accomplishedSluch)
                    {
                        // For an accomplished case the target act item must be chosen, so its act
                        // items are loaded with their errors and ItemChangeReasonByHand links
                        // before counting.
                        accomplishedSluch.PathsToRequest = new PathCollection();
                        accomplishedSluch.PathsToRequest.Add(new Path(SCHET_SLUCH_ACCOMPLISHED.sicSchetActItems, SCHET_ACT_ITEM.sicActItemErrors));
                        accomplishedSluch.PathsToRequest.Add(new Path(SCHET_SLUCH_ACCOMPLISHED.sicSchetActItems, SCHET_ACT_ITEM.silItemChangeReasonByHand));
                        accomplishedSluch.Request();

                        // More than one act item: the user picks one from a grid of act items of
                        // this accomplished case, then confirms and picks the error, and both go
                        // to the process. No act item: nothing to change, so the process stays
                        // local.
                        if (accomplishedSluch.SchetActItems.Count > 1)
                        {
                            var sr = new SearchGridDataSupply();
                            sr.EntityName = SCHET_ACT_ITEM.LinkName;
                            // The grid is limited to act items whose accomplished case link equals
                            // this accomplished case's ID.
                            sr.Criteria = new Criteria(new Path(SCHET_ACT_ITEM.sipSchetSluchAccomplished), new Constant(accomplishedSluch.ID()));

                            var item = DataSupplyProcessor.ProcessSearchGridData(sr);
                            if (item != null)
                            {
                                if (MessageBox.Show("Изменение причины удалит ВСЕ причины отказа этого случая, что есть сейчас," +
                                                    " чтобы добавить новую причину без удаления старых воспользуйтесь командой" +
                                                    " \"Добавить причину отказа\"",
                                    "Внимание", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
                                {
                                    var sg = new SearchGridDataSupply();
                                    sg.EntityName = EXPERTISE_ERROR.LinkName;
                                    sg.Criteria = getF014Criteria();
                                    var error = DataSupplyProcessor.ProcessSearchGridData(sg);
                                    if (error != null)
                                    {
                                        // Both the chosen act item and the error are needed by the
                                        // server side; one without the other is never set, since
                                        // every cancel returns first.
                                        process.SetParameterValue("IES.SCHET_ACT_ITEM", item);
                                        process.SetParameterValue("IES.EXPERTISE_ERROR", error);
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
                                    return;
                                }
                            }
                            else
                            {
                                process.SendOnServer = false;
                                return;
                            }
                        }
                        else if (accomplishedSluch.SchetActItems.Count == 0)
                        {
                            process.SendOnServer = false;
                            return;
                        }
                        else
                        {
                            // With one act item, index 0 is used without asking.
                            if (MessageBox.Show("Изменение причины удалит ВСЕ причины отказа этого случая, что есть сейчас," +
                                                " чтобы добавить новую причину без удаления старых воспользуйтесь командой" +
                                                " \"Добавить причину отказа\"",
                                "Внимание", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
                            {
                                var sg = new SearchGridDataSupply();
                                sg.EntityName = EXPERTISE_ERROR.LinkName;
                                sg.Criteria = getF014Criteria();
                                var error = DataSupplyProcessor.ProcessSearchGridData(sg);
                                if (error != null)
                                {
                                    // The single act item is passed under the same key that the
                                    // grid choice fills in the branch above.
                                    process.SetParameterValue("IES.SCHET_ACT_ITEM", accomplishedSluch.SchetActItems[0]);
                                    process.SetParameterValue("IES.EXPERTISE_ERROR", error);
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
                                return;
                            }
                        }
                    }
                    break;
                // Adds a reason without touching existing ones, so no warning is shown. Otherwise
                // it follows the change command, with the same per-object picks and the same local
                // stops.
                case AddReasonByHand:
                    if (obj is SCHET_SLUCH || obj is SCHET_ACT_ITEM)
                    {
                        var sg = new SearchGridDataSupply();
                        sg.EntityName = EXPERTISE_ERROR.LinkName;
                        sg.Criteria = getF014Criteria();
                        var error = DataSupplyProcessor.ProcessSearchGridData(sg);

                        if (error != null)
                        {
                            process.SetParameterValue("IES.EXPERTISE_ERROR", error);
                        }
                        else
                        {
                            process.SendOnServer = false;
                            return;
                        }
                    }
                    else if (obj is SCHET_SLUCH_ACCOMPLISHED accomplishedItem)
                    {
                        // Loads act items with their errors and ItemAddReasonByHand links before
                        // they are counted.
                        accomplishedItem.PathsToRequest = new PathCollection();
                        accomplishedItem.PathsToRequest.Add(new Path(SCHET_SLUCH_ACCOMPLISHED.sicSchetActItems,
                                SCHET_ACT_ITEM.sicActItemErrors));
                        accomplishedItem.PathsToRequest.Add(new Path(SCHET_SLUCH_ACCOMPLISHED.sicSchetActItems,
                                SCHET_ACT_ITEM.silItemAddReasonByHand));
                        accomplishedItem.Request();

                        // With more than one act item the user picks one from a grid; otherwise
                        // the item at index 0 is taken without a grid.
                        if (accomplishedItem.SchetActItems.Count > 1)
                        {
                            var sr = new SearchGridDataSupply();
                            sr.EntityName = SCHET_ACT_ITEM.LinkName;
                            sr.Criteria = new Criteria(new Path(SCHET_ACT_ITEM.sipSchetSluchAccomplished), new Constant(accomplishedItem.ID()));

                            var item = DataSupplyProcessor.ProcessSearchGridData(sr);
                            if (item != null)
                            {
                                var sg = new SearchGridDataSupply();
                                sg.EntityName = EXPERTISE_ERROR.LinkName;
                                sg.Criteria = getF014Criteria();
                                var error = DataSupplyProcessor.ProcessSearchGridData(sg);
                                if (error != null)
                                {
                                    process.SetParameterValue("IES.SCHET_ACT_ITEM", item);
                                    process.SetParameterValue("IES.EXPERTISE_ERROR", error);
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
                                return;
                            }
                        }
                        else
                        {
                            var sg = new SearchGridDataSupply();
                            sg.EntityName = EXPERTISE_ERROR.LinkName;
                            sg.Criteria = getF014Criteria();
                            var error = DataSupplyProcessor.ProcessSearchGridData(sg);
                            if (error != null)
                            {
                                // The act item and the error go onto this process, so each
                                // selected accomplished case is handled on its own.
                                process.SetParameterValue("IES.SCHET_ACT_ITEM", accomplishedItem.SchetActItems[0]);
                                process.SetParameterValue("IES.EXPERTISE_ERROR", error);
                            }
                            else
                            {
                                process.SendOnServer = false;
                                return;
                            }
                        }
                    }

                    break;
                // Works on a local form only. The act item is loaded with all error attributes,
                // and a child COMMAND_OPEN_FORM process opens ActItemErrorsForm on it. For any
                // object the process is kept from the server, so other entity types do nothing.
                case DeleteReasonByHand:
                    if (obj is SCHET_ACT_ITEM reasonItem)
                    {
                        reasonItem.PathsToRequest = new PathCollection();
                        reasonItem.PathsToRequest.Add(new Path(SCHET_ACT_ITEM.sicActItemErrors,
                            new AllAttributesPathElement()));
                        reasonItem.Request();

                        var schetItemErrorsForm = new ActItemErrorsForm();
                        schetItemErrorsForm.Data = reasonItem;
                        process.Add(new Process("COMMAND_OPEN_FORM", schetItemErrorsForm));
                    }

                    process.SendOnServer = false;
                    break;
                // Closes registries locally through a CloseSchet process. SendOnServer is cleared
                // first, so even a non-registry object stops here.
                case "CloseReestrBase":
                    process.SendOnServer = false;
                    if (!(obj is SCHET)) break;
                    // The closing date is shared through the head process. A cancelled dialog
                    // stores null, which the next registry reads as not asked, so the dialog
                    // appears again for it.
                    var date = process.GetHeadProcess().GetParameterValue("CloseSchetDate") as DateTime?;
                    if (date == null)
                    {
                        var closeSchetForm = new ChangeCloseDateForm();
                        if (closeSchetForm.ShowDialog() == DialogResult.OK)
                            date = closeSchetForm.Date;
                        else
                            date = null;
                        process.GetHeadProcess().SetParameterValue("CloseSchetDate", date);
                    }

                    if (date != null)
                    {
                        // A separate CloseSchet process carries the date as CloseDate and is run
                        // at once for this registry only.
                        Process p = new Process("CloseSchet", obj);
                        p.SetParameterValue("CloseDate", date.Value);
                        p.Run();
                    }

                    break;
                // accepted is asked once per run and kept on the head process as true or false. A
                // stored false makes every later registry skip without asking; only true runs
                // OpenSchet.
                case "OpenReestrBase":
                    if (obj is SCHET)
                    {
                        var accepted = process.GetHeadProcess().GetParameterValue("accepted") as bool?;
                        if (accepted == null)
                        {
                            if (MessageBox.Show("Вы уверены, что хотите открыть для работы этот счет?", "Внимание",
                                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                                accepted = true;
                            else
                                accepted = false;
                            process.GetHeadProcess().SetParameterValue("accepted", accepted);
                        }

                        if (accepted != null && accepted == true)
                        {
                            // OpenSchet runs as its own process for this registry, while this
                            // command stays local.
                            Process p = new Process("OpenSchet", obj);
                            p.Run();
                        }
                    }

                    process.SendOnServer = false;
                    break;
                // Builds the act or protocol file for a registry and writes it into a folder. The
                // build mode is a choice shared through the head process, asked only for the first
                // registry and only in the cases below. The folder and registry count come from
                // Utils.GetPathParamFromProcess. The whole case runs locally.
                case "CreateSchetAct":
                    var objSchet = (IXRARIX.Entities.SCHET) obj;

                    SCHET_ACT_FILE schetActFile = null;

                    // Company settings entry 0 gives MoMtrActType, which picks the word used in
                    // messages and the building branch, and MtrProtocolName, the naming formula.
                    var company = CompanySettingsHolder.CurrentHolder.GetSettings()[0];

                    string createSchetActFileType = process.GetHeadProcess().GetParameterValue("CreateSchetActFileType") as string;
                    // Requests the stored act file's content and name. SchetActFile is null when
                    // the registry has none, and then there is nothing to reuse.
                    objSchet.PathsToRequest = new PathCollection();
                    objSchet.PathsToRequest.Add(new Path(IXRARIX.Entities.SCHET.silSchetActFile, FILE.siaContent));
                    objSchet.PathsToRequest.Add(new Path(IXRARIX.Entities.SCHET.silSchetActFile, FILE.siaName));
                    objSchet.Request();

                    if (objSchet.SchetActFile != null)
                    {
                        schetActFile = objSchet.SchetActFile;
                    }

                    string schetActName = company.MoMtrActType.Value == 1 ? "Протокол" : "Акт";
                    // The choice is asked only when none is cached yet. An OMS_SCHET with
                    // MoMtrActType 1 asks for an MO or SMO target. An MTR_SCHET with a stored file
                    // offers three rebuild modes. Any other registry with a stored file gets
                    // ReCreate without asking. Without a stored file, outside the OMS case, the
                    // choice stays null.
                    if (createSchetActFileType == null && obj is IXRARIX.Entities.OMS_SCHET && company.MoMtrActType.Value == 1)
                    {
                        using (ButtonsForm updAgentForm = new ButtonsForm("Формирование протокола счёта",
                                   "Сформировать протокол в МО", new string[] {"Сформировать протокол в СМО"}))
                        {
                            if (updAgentForm.ShowDialog() == DialogResult.OK)
                            {
                                // Each ReturnValue maps to one mode; a value with no case leaves
                                // the choice null even though the dialog returned OK.
                                switch (updAgentForm.ReturnValue)
                                {
                                    case 0:
                                        createSchetActFileType = "CreateToMO";
                                        break;
                                    case 1:
                                        createSchetActFileType = "CreateToSMO";
                                        break;
                                }
                            }
                            else
                                createSchetActFileType = "Cancel";
                        }
                    }
                    else if (createSchetActFileType == null && schetActFile != null && obj is MTR_SCHET)
                    {
                        // The three modes are a new act under a new name, a new act under the old
                        // name, and the stored act written again; the last one reaches the Again
                        // branch below.
                        using (ButtonsForm updAgentForm =
                               new ButtonsForm("Формирование акта счёта", "Сформировать новый акт с новым именем",
                                   new string[] {"Сформировать новый акт со старым именем", "Сформировать старый акт"}))
                        {
                            if (updAgentForm.ShowDialog() == DialogResult.OK)
                            {
                                switch (updAgentForm.ReturnValue)
                                {
                                    case 0:
                                        createSchetActFileType = "ReCreate";
                                        break;
                                    case 1:
                                        createSchetActFileType = "ReCreateActFileWithoutName";
                                        break;
                                    case 2:
                                        createSchetActFileType = "Again";
                                        break;
                                }
                            }
                            else
                                createSchetActFileType = "Cancel";
                        }                     
                    }
                    else if (createSchetActFileType == null && schetActFile != null)
                    {
                        // Without a dialog, a registry that already has a stored file is rebuilt
                        // as ReCreate.
                        createSchetActFileType = "ReCreate";
                    }

                    // Stored even when null, so a registry that needed no question leaves the next
                    // registry to decide for itself. A real answer, Cancel included, holds for the
                    // rest of the run.
                    process.GetHeadProcess().SetParameterValue("CreateSchetActFileType", createSchetActFileType);

                    // Cancel keeps this registry, and through the cached choice every later
                    // registry of the run, local without writing any file.
                    if (createSchetActFileType == "Cancel")
                    {
                        process.SendOnServer = false;
                        break;
                    }

                    // An empty path means no folder was chosen, and then nothing is written,
                    // although the choice above is already cached.
                    string schetActPath = Utils.GetPathParamFromProcess(process, "CreateSchetActPath", out var schetActCount);

                    // indProcess is the head process Count minus one, and picks the final message.
                    // Count 1 gives 0 and the summary with schetActCount; Count 0 gives -1 and the
                    // single-file message with actName; any other Count shows no message.
                    int indProcess = process.GetHeadProcess().Count;
                    if (schetActPath != string.Empty)
                    {
                        string actName = string.Empty;
                        indProcess--;

                        string actNameMtr = string.Empty;
                        // A non-empty MtrProtocolName setting is a formula. It is parsed, the
                        // paths its parameters need are loaded onto the registry, and its value on
                        // the registry becomes the file name. This is skipped for MTR_SCHET_IN and
                        // MTR_SCHET_CORRECT, which keep generated names.
                        if (!company.MtrProtocolName.IsNull && company.MtrProtocolName.Value != string.Empty && objSchet.TypeName() != IXRARIX.Entities.MTR_SCHET_IN.LinkName && objSchet.TypeName() != IXRARIX.Entities.MTR_SCHET_CORRECT.LinkName)
                        {
                            GEst.Expression.Lexem mtrProtocolFormula = (GEst.Expression.Lexem) Parser.Parse(company.MtrProtocolName.Value);
                            PathCollection resultMtrProtocol = new PathCollection();
                            mtrProtocolFormula.GetParameters(resultMtrProtocol);
                            objSchet.PathsToRequest = resultMtrProtocol;
                            objSchet.Request(false);

                            actNameMtr = mtrProtocolFormula.Calculate(objSchet, null).ToString();
                        }
                        // Writes the stored bytes under the stored name. A registry without a
                        // stored act file gets a new act below instead.
                        if (createSchetActFileType == "Again" && schetActFile != null)
                        {
                            // The stored name and content are written back as they are; no new
                            // file is built.
                            File.WriteAllBytes(System.IO.Path.Combine(schetActPath, schetActFile.Name.Value), (byte[]) schetActFile.Content.Value);
                            actName = schetActFile.Name.Value;
                        }
                        else if (company.MoMtrActType.Value == 0 || objSchet.TypeName() == IXRARIX.Entities.MTR_SCHET_IN.LinkName || objSchet.TypeName() == IXRARIX.Entities.MTR_SCHET_CORRECT.LinkName)
                        {
                            // Used for MoMtrActType 0, and for MTR_SCHET_IN or MTR_SCHET_CORRECT
                            // whatever the setting. SchetActXmlProcesss.Run returns name and
                            // content pairs for the chosen mode.
                            var schetActFileList = SchetActXmlProcesss.Run(objSchet, true, createSchetActFileType);
                            foreach (var pair in schetActFileList)
                            {
                                // The formula name wins. Otherwise the first generated name is
                                // taken. With several files, each is written under its own name.
                                if (string.IsNullOrEmpty(actNameMtr))
                                    actNameMtr = pair.Key;
                                File.WriteAllBytes(System.IO.Path.Combine(schetActPath, schetActFileList.Count > 1 ? pair.Key : actNameMtr), pair.Value);
                                // Only a single generated file is kept on the registry. The stored
                                // act file, or a new SCHET_ACT_FILE linked to a copy of the
                                // registry, gets the name, bytes and current time and is marked
                                // changed. With two or more files nothing is stored.
                                if (schetActFileList.Count == 1)
                                {
                                    if (schetActFile == null)
                                    {
                                        schetActFile =
                                            (SCHET_ACT_FILE) GEst.Entity.New("IES.SCHET_ACT_FILE", true);
                                        schetActFile.Schet = (IXRARIX.Entities.SCHET) objSchet.Duplicate(null);
                                    }

                                    schetActFile.Name.Value = actNameMtr;
                                    schetActFile.Content.Value = pair.Value;

                                    schetActFile.CreateDateTime.Value = DateTime.Now;
                                    schetActFile.SetIsEntityChanged();
                                }
                            }

                            // With several files actName is the formula name or the first
                            // generated name; it appears only in the single-file message.
                            actName = actNameMtr;
                        }
                        else if (company.MoMtrActType.Value == 1)
                        {
                            // Protocol mode: GetActForSign returns one content block and the
                            // protocol's name. Without a formula name the file takes that name
                            // with its extension replaced by .zip, so a.xml becomes a.zip.
                            var actForMailing =
                                SchetActXmlProcesss.GetActForSign(objSchet, out var actProtocolSchetName, createSchetActFileType);
                            
                            if (string.IsNullOrEmpty(actNameMtr))
                                actNameMtr = System.IO.Path.GetFileNameWithoutExtension(actProtocolSchetName) + ".zip";

                            File.WriteAllBytes(System.IO.Path.Combine(schetActPath, actNameMtr), actForMailing);
                            // An SMO-targeted protocol is only written to disk. Every other mode
                            // also stores it on the registry's act file, as in the branch above.
                            if (!createSchetActFileType.Equals("CreateToSMO"))
                            {
                                if (schetActFile == null)
                                {
                                    schetActFile = (SCHET_ACT_FILE) GEst.Entity.New("IES.SCHET_ACT_FILE", true);
                                    schetActFile.Schet = (IXRARIX.Entities.SCHET) objSchet.Duplicate(null);
                                }

                                schetActFile.Name.Value = actNameMtr;
                                schetActFile.Content.Value = actForMailing;

                                schetActFile.CreateDateTime.Value = DateTime.Now;
                                schetActFile.SetIsEntityChanged();
                            }

                            actName = actNameMtr;
                        }

                        // Only one of the two messages can show, depending on indProcess as traced
                        // above.
                        if (indProcess == 0)
                        {
                            System.Windows.Forms.MessageBox.Show(
                                "Успешно сохранено " + schetActCount + " " + schetActName + "ов!",
                                "Сохранение " + schetActName + "ов");
                        }

                        if (indProcess == -1)
                        {
                            System.Windows.Forms.MessageBox.Show(
                                schetActName + " " + actName + " успешно сохранен!",
                                "Сохранение " + schetActName + "ов");
                        }
                    }

                    process.SendOnServer = false;
                    break;
                // Runs the MEK expertise for a registry locally and opens the resulting act.
                // Without ExpertiseSchetByGroup it runs ExpertiseSchet directly. With it, the user
                // first selects criteria groups and whether to recreate the act, and both answers
                // are cached on the head process for the run.
                case "ReestrBaseExpertise":
                    IXRARIX.Entities.SCHET schet = (IXRARIX.Entities.SCHET) obj;
                    Process pExpertise;
                    int? pCountExpertise;

                    if (!ExpertiseSchetByGroup)
                    {
                        pExpertise = process.GetHeadProcess();
                        // Count on the head process counts registries handled so far in this run,
                        // 1 for the first and 2 for the second. The third argument of
                        // SetIndicationMode is true only when this counter equals the head process
                        // Count, for example on the third of three.
                        pCountExpertise = pExpertise.GetParameterValue("Count") as int?;
                        if (pCountExpertise == null)
                            pCountExpertise = 1;
                        else
                            pCountExpertise = pCountExpertise + 1;

                        pExpertise.SetParameterValue("Count", pCountExpertise);

                        // The flag ends true for every registry except an MTR_SCHET_IN that has
                        // correcting registries; that one gets a message instead of an expertise.
                        var hasCorrectSchet = false;
                        if (obj is IXRARIX.Entities.MTR_SCHET_IN mtrSchetIn)
                        {
                            mtrSchetIn.PathsToRequest = new PathCollection();
                            mtrSchetIn.PathsToRequest.Add(IXRARIX.Entities.SCHET.sicCorrectSchets);
                            mtrSchetIn.Request();
                            if (mtrSchetIn.CorrectSchets.Count == 0)
                                hasCorrectSchet = true;
                        }
                        else
                        {
                            hasCorrectSchet = true;
                        }

                        if (hasCorrectSchet)
                        {
                            var procExpPris = new Process("ExpertiseSchet", schet);
                            procExpPris.SetIndicationMode(true, true, pCountExpertise == pExpertise.Count, 100, "Экспертиза МЭК...");
                            // The run result stored for this process is opened in a card only when
                            // it is a SCHET_ACT.
                            var schetAct = procExpPris.Run()[procExpPris] as IXRARIX.Entities.SCHET_ACT;
                            if(schetAct is not null)
                                FieldDataForm.ShowFormByData(schetAct, false, Context, this);
                        }
                        else
                            MessageBox.Show("У счета имеются исправленные счета", "Экспертиза");
                    }
                    else
                    {
                        pExpertise = process.GetHeadProcess();
                        var pCountExpertiseByGroup = pExpertise.GetParameterValue("Count") as int?;
                        var reCreateAct = pExpertise.GetParameterValue("ReCreateActParam") as string;
                        var groupCriteria = pExpertise.GetParameterValue("CriteriaGroupsList") as List<GEst.Entity>;

                        // Groups are chosen once per run from active groups for registries with
                        // expertise types 1, 2 and 6. Type 5 is added for an OMS_SCHET that is not
                        // a TEMP_SCHET when IsCreateMedicalExpertiseByMek is set. An empty list, a
                        // cancelled dialog or no selection stops this registry locally and caches
                        // nothing, so the next registry asks again.
                        if (groupCriteria == null)
                        {
                            var settings = CompanySettingsHolder.CurrentHolder.GetSettings()[0];
                            var criteriaGroups = new FilteredCollection(CRITERIA_GROUP.LinkName);
                            criteriaGroups.SetShowingFields(CRITERIA_GROUP.GetCriteriaPathCollection(false));
                            var expertiseTypes = new Filter(FilterType.Or);
                            expertiseTypes.AddCriteria(new Criteria(CRITERIA_GROUP.sichExpertiseType, new Constant(1)));
                            expertiseTypes.AddCriteria(new Criteria(CRITERIA_GROUP.sichExpertiseType, new Constant(2)));
                            if (schet is OMS_SCHET && schet is not TEMP_SCHET && settings.IsCreateMedicalExpertiseByMek
                                .Value)
                                expertiseTypes.AddCriteria(new Criteria(CRITERIA_GROUP.sichExpertiseType, new Constant(5)));
                            expertiseTypes.AddCriteria(new Criteria(CRITERIA_GROUP.sichExpertiseType, new Constant(6)));
                            var filter = new Filter();
                            filter.AddCriteria(expertiseTypes);
                            filter.AddCriteria(new Criteria(CRITERIA_GROUP.sipEntities, new Constant(GEst.Entity.GetEntityType(SCHET.LinkName).LinkName)));
                            filter.AddCriteria(new Criteria(CRITERIA_GROUP.siaIsActive, new Constant(true)));
                            criteriaGroups.DefaultFilters = filter;

                            IEntityCollection list = criteriaGroups.LoadCollection();
                            SelectItemsByCheckForm selectItems = new SelectItemsByCheckForm(list, "Отметьте необходимые группы фильтров экспертизы для счёта");
                            if (list.Count == 0 || selectItems.ShowDialog() != DialogResult.OK || selectItems.Result == null || selectItems.Result.Count == 0)
                            {
                                process.SendOnServer = false;
                                return;
                            }

                            groupCriteria = selectItems.Result;
                        }

                        // The recreate answer is kept as the string true or false and handed
                        // unchanged to ExpertiseSchetByGroup as ReCreateActParam.
                        if (reCreateAct == null)
                        {
                            if (MessageBox.Show("Пересоздать существующий акт МЭК", "Внимание", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                                reCreateAct = "true";
                            else
                                reCreateAct = "false";
                        }

                        // The counter is updated only after the group choice, so a registry
                        // stopped by a cancelled choice is not counted.
                        if (pCountExpertiseByGroup == null)
                            pCountExpertiseByGroup = 1;
                        else
                            pCountExpertiseByGroup = pCountExpertiseByGroup + 1;

                        pExpertise.SetParameterValue("Count", pCountExpertiseByGroup);
                        pExpertise.SetParameterValue("CriteriaGroupsList", groupCriteria);
                        pExpertise.SetParameterValue("ReCreateActParam", reCreateAct);

                        var hasCorrectSchetGroup = false;
                        if (obj is IXRARIX.Entities.MTR_SCHET_IN mtrSchetIn)
                        {
                            mtrSchetIn.PathsToRequest = new PathCollection();
                            mtrSchetIn.PathsToRequest.Add(IXRARIX.Entities.SCHET.sicCorrectSchets);
                            mtrSchetIn.Request();
                            if (mtrSchetIn.CorrectSchets.Count == 0)
                                hasCorrectSchetGroup = true;
                        }
                        else
                            hasCorrectSchetGroup = true;

                        if (hasCorrectSchetGroup)
                        {
                            // The group list and recreate flag travel as parameters of the
                            // by-group process; the progress flag follows the same counter rule as
                            // above.
                            var procExpPris = new Process("ExpertiseSchetByGroup", schet);
                            procExpPris.SetParameterValue("CriteriaGroupsList", groupCriteria);
                            procExpPris.SetParameterValue("ReCreateActParam", reCreateAct);
                            procExpPris.SetIndicationMode(true, true, pCountExpertiseByGroup == pExpertise.Count, 100, "Экспертиза МЭК...");
                            var schetAct = procExpPris.Run()[procExpPris] as IXRARIX.Entities.SCHET_ACT;
                            if (schetAct is not null)
                                FieldDataForm.ShowFormByData(schetAct, false, Context, this);
                        }
                        else
                            MessageBox.Show("У счета имеются исправленные счета", "Экспертиза");
                    }

                    process.SendOnServer = false;
                    break;
                // Repeats the MEK, but only for MTR_SCHET_LPU and OMS_SCHET registries; any other
                // registry gets a message. It uses the same head-process counter and progress rule
                // as the expertise command.
                case "ReestrReMek":
                    var reMekSchet = (IXRARIX.Entities.SCHET) obj;

                    pExpertise = process.GetHeadProcess();
                    pCountExpertise = pExpertise.GetParameterValue("Count") as int?;
                    if (pCountExpertise == null)
                        pCountExpertise = 1;
                    else
                        pCountExpertise = pCountExpertise + 1;

                    pExpertise.SetParameterValue("Count", pCountExpertise);
                    
                    process.SendOnServer = false;
                    if (obj is IXRARIX.Entities.MTR_SCHET_LPU || obj is IXRARIX.Entities.OMS_SCHET)
                    {
                        IXRARIX.Entities.OMS_SCHET reMekOmsSchet = (IXRARIX.Entities.OMS_SCHET)obj;
                        reMekOmsSchet.PathsToRequest = new PathCollection(new Path(IXRARIX.Entities.OMS_SCHET.sipMedicalRequestRemek));
                        reMekOmsSchet.Request(false);
                        // A linked re-MEK medical request that already has medical acts blocks the
                        // repeat, and the user is told to remove them first. The acts are loaded
                        // on a Duplicate of the request.
                        if (reMekOmsSchet.MedicalRequestRemek != null)
                        {
                            MEDICAL_REQUEST mr = (reMekOmsSchet.MedicalRequestRemek.Duplicate(null) as IXRARIX.Entities.MEDICAL_REQUEST);
                            mr.PathsToRequest = new PathCollection(new Path(IXRARIX.Entities.MEDICAL_REQUEST.sicMedicalActs));
                            mr.Request(false);
                            if (mr.MedicalActs.Count > 0)
                            {
                                MessageBox.Show("У данного счёта есть медицинская заявка с актами, удалите акты и запустите процесс повторного МЭК еще раз.", "Повторный МЭК");
                                return;
                            }
                        }
                        var procExpPris = new Process("ExpertiseSchet", reMekSchet);
                        // This command's name is passed as ParentProcessName, and the run result,
                        // when it is a MEDICAL_REQUEST, is opened in a card.
                        procExpPris.SetParameterValue("ParentProcessName", process.Name);
                        procExpPris.SetIndicationMode(true, true, pCountExpertise == pExpertise.Count, 100, "Повторный МЭК...");
                        var medicalRequest = procExpPris.Run()[procExpPris] as IXRARIX.Entities.MEDICAL_REQUEST;
                        if (medicalRequest is not null)
                            FieldDataForm.ShowFormByData(medicalRequest, false, Context, this);
                    }
                    else
                    {
                        MessageBox.Show("Повторный МЭК разрешён только для счетов от МО", "Повторный МЭК");
                    }
                    break;
                // Chooses a card form by the object's type name and opens it through a child
                // process with the object as its data. SCHET_DOCUMENT opens its file instead, and
                // SCHET_ACT_ITEM opens its accomplished case. Types with no case open nothing, and
                // the process never goes to the server.
                case "COMMAND_OPEN_FORM":
                    IForm cardForm = null;
                    if (obj is not null)
                        switch (obj.Type().Name())
                        {
                            case "IES.SCHET_DOCUMENT":
                                // OpenDocument yields a name and content pair that OpenFileSimple
                                // receives as Key and Value; null means there is no file to open.
                                var document = IXRARIX.Entities.Utils.OpenDocument((IXRARIX.Entities.SCHET_DOCUMENT)obj);
                                if (document != null)
                                    GEst.Client.ClientFile.OpenFileSimple(document.Key, document.Value, null, false, null, null);
                                break;
                            case "IES.FMO_SCHET":
                                cardForm = new SchetForm();
                                break;
                            case "IES.SCHET_ACT":
                                cardForm = new SchetActForm();
                                cardForm.ForceReadOnly = true;
                                break;
                            case "IES.SCHET_ACT_ITEM":
                                // An act item opens the card of its accomplished case rather than
                                // its own, so that link is loaded first.
                                SCHET_ACT_ITEM schetActItem = (SCHET_ACT_ITEM)process.Object;
                                schetActItem.PathsToRequest = new PathCollection(SCHET_ACT_ITEM.sipSchetSluchAccomplished);
                                schetActItem.Request();

                                process.Add(FieldDataForm.GetNewFormProcess(schetActItem.SchetSluchAccomplished, true, Context, this));
                                break;
                            case "IES.FMO_SCHET_SLUCH_ACCOMPLISHED":
                            case "IES.SCHET_SLUCH_ACCOMPLISHED":
                                cardForm = new SchetSluchAccomplishedForm();
                                break;
                            case "IES.SCHET_SLUCH_CONS":
                                cardForm = new SchetSluchConsForm();
                                break;
                            case "IES.SCHET_SLUCH_ONK_DIAG":
                                cardForm = new SchetSluchOnkDiagForm();
                                break;
                            case "IES.SCHET_SLUCH_ONK_PROT":
                                cardForm = new SchetSluchOnkProtForm();
                                break;
                            case "IES.SCHET_USL_NAPR":
                                cardForm = new SchetUslNaprForm();
                                break;
                            case "IES.SCHET_USL_ONK":
                                cardForm = new SchetUslOnkForm();
                                break;
                            case "IES.SCHET_USL_ONK_LEK_PR":
                                cardForm = new SchetUslOnkLekPrForm();
                                break;
                            case "IES.SCHET_USL_ONK_LEK_PR_DATE":
                                cardForm = new SchetUslOnkLekPrDateForm();
                                break;
                            case "IES.MTR_SCHET_ZAP":
                            case "IES.OMS_SCHET_ZAP":
                            case "IES.FMO_SCHET_ZAP":
                            case "IES.SCHET_ZAP":
                                cardForm = new SchetZapForm();
                                break;
                            case "IES.FMO_SCHET_SLUCH":
                            case "IES.OMS_SCHET_SLUCH":
                                cardForm = new OmsSchetSluchForm();
                                break;
                            case "IES.OMS_SCHET_USL":
                                cardForm = new SchetUslForm();
                                break;
                            case "IES.MTR_SCHET_SLUCH":
                                cardForm = new MtrSchetSluchForm();
                                break;
                            case "IES.MTR_SCHET_USL":
                                cardForm = new SchetUslForm();
                                break;
                            case "IES.MR_USL_N":
                            case "IES.SCHET_SLUCH_LEK_PR":
                            case "IES.SCHET_USL_MED_DEV":
                                // These four types, FMO_NPR included, share the generic
                                // AutoDataForm in read-only mode; SCHET_ACT is read-only too.
                                cardForm = new RaldaVia.Client.AutoDataForm();
                                cardForm.ForceReadOnly = true;
                                break;
                            case "IES.FMO_NPR":
                                cardForm = new RaldaVia.Client.AutoDataForm();
                                cardForm.ForceReadOnly = true;
                                break;
                        }
                    if (cardForm is not null)
                    {
                        cardForm.Data = obj;
                        process.Add(new Process("COMMAND_OPEN_FORM", cardForm));
                    }

                    process.SendOnServer = false;
                    break;
                // Opens the act of a registry: SchetAct for OMS and MTR registries, OuterAct for
                // MTR_SCHET_OUT. MTR_SCHET_OUT is tested before MTR_SCHET, so an object of both
                // kinds opens OuterAct. A registry with no act, or of another kind, opens nothing.
                case "OpenReestrAct":
                    if(obj is IXRARIX.Entities.OMS_SCHET omsSchet)
                    {
                        omsSchet.PathsToRequest = new PathCollection(IXRARIX.Entities.SCHET.silSchetAct);
                        omsSchet.Request();
                        if (omsSchet.SchetAct != null)
                        {
                            process.Add(FieldDataForm.GetNewFormProcess(omsSchet.SchetAct, false, Context, null));
                        }
                    }
                    else if (obj is IXRARIX.Entities.MTR_SCHET_OUT)
                    {
                        IXRARIX.Entities.MTR_SCHET_OUT mtrSchetOut = (IXRARIX.Entities.MTR_SCHET_OUT)obj;
                        mtrSchetOut.PathsToRequest = new PathCollection(IXRARIX.Entities.SCHET.silOuterAct);
                        mtrSchetOut.Request();
                        if (mtrSchetOut.OuterAct != null)
                        {
                            process.Add(FieldDataForm.GetNewFormProcess(mtrSchetOut.OuterAct, false, Context, null));
                        }
                    }
                    else if (obj is IXRARIX.Entities.MTR_SCHET mtrSchet)
                    {
                        mtrSchet.PathsToRequest = new PathCollection(IXRARIX.Entities.SCHET.silSchetAct);
                        mtrSchet.Request();
                        if (mtrSchet.SchetAct != null)
                        {
                            process.Add(FieldDataForm.GetNewFormProcess(mtrSchet.SchetAct, false, Context, null));
                        }
                    }

                    process.SendOnServer = false;
                    break;
                // Calculates tariffs for one OMS case on the client and shows them in
                // CalculateSluchForm; any other object does nothing.
                case SchetSluchCalculate:
                    IXRARIX.Entities.OMS_SCHET_SLUCH calculatedSluch = process.Object as IXRARIX.Entities.OMS_SCHET_SLUCH;
                    if (calculatedSluch is not null)
                    {
                        var tarifList = ExpertiseOneSluchProcess.Run(calculatedSluch);
                        FieldDataForm.ShowForm(new CalculateSluchForm() {TariffList = tarifList}, true);
                    }

                    process.SendOnServer = false;
                    break;
                // Recalculation runs locally by registry ID, with the outer variant for
                // MTR_SCHET_OUT. Only these two paths clear SendOnServer; any other object leaves
                // it as it was.
                case "Recalc":
                    if (obj is IXRARIX.Entities.MTR_SCHET_OUT)
                    {
                        process.SendOnServer = false;
                        SchetReestrProcess.SchetOuterRecalcRun(((IXRARIX.Entities.SCHET) obj).SchetID.Value);
                    }
                    else if (obj is IXRARIX.Entities.SCHET)
                    {
                        process.SendOnServer = false;
                        SchetReestrProcess.SchetRecalcRun(((IXRARIX.Entities.SCHET) obj).SchetID.Value);
                    }

                    break;
                case "ReloadSchet":
                    // After confirmation, re-imports the registry's source file. An import object
                    // is filled from the stored file and run through ImportDataProcess, whose
                    // result object or files are shown or saved.
                    if (MessageBox.Show("Вы уверены, что хотите перезагрузить счет?", "Внимание",
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        var schetReload = (IXRARIX.Entities.SCHET) obj;
                        schetReload.PathsToRequest = new PathCollection();
                        schetReload.PathsToRequest.Add(new Path(IXRARIX.Entities.SCHET.silSchetFile, FILE.siaName));
                        schetReload.Request();

                        // The content is null when the registry has no file or it cannot be
                        // found. The import object is set up only when the content was found.
                        var fileContent = schetReload.SchetFile != null ? GetFileContentProcess.Run(schetReload.SchetFile) : null;

                        if (fileContent is not null)
                        {
                            var importObject =
                                (IXRARIX.Entities.PROCESS_IMPORT_OBJECT) IXRARIX.Entities.PROCESS_IMPORT_OBJECT.New(
                                    "IES.PROCESS_IMPORT_OBJECT", true);
                            importObject.LoadFile(fileContent, false);
                            // Only the file name part of the stored name is kept, so a name with
                            // folders becomes just its last segment.
                            importObject.Filename.Value = System.IO.Path.GetFileName(schetReload.SchetFile.Name.Value);
                            importObject.LoadFrom.Value = 0;
                            importObject.LoadType.Value = 0;
                            // LoadMode by registry type: 2 for MTR_SCHET_LPU, 3 for MTR_SCHET_IN
                            // and MTR_SCHET_CORRECT, 0 for OMS_SCHET; any other type keeps the
                            // value New gave it.
                            switch (obj.Type().Name())
                            {
                                case "IES.MTR_SCHET_LPU":
                                    importObject.LoadMode.Value = 2;
                                    break;
                                case "IES.MTR_SCHET_IN":
                                    importObject.LoadMode.Value = 3;
                                    break;
                                case "IES.MTR_SCHET_CORRECT":
                                    importObject.LoadMode.Value = 3;
                                    break;
                                case "IES.OMS_SCHET":
                                    importObject.LoadMode.Value = 0;
                                    break;
                            }

                            var queueResult = IXRARIX.Processes.ImportDataProcess.Run(importObject, null);
                            // A result object is opened in a card; failing that, result files are
                            // saved using the ReloadSchetPath folder parameter. With neither,
                            // nothing is shown.
                            if (queueResult is not null && queueResult.obj is not null)
                                FieldDataForm.ShowFormByData(queueResult.obj, false, Context, this);
                            else if (queueResult is not null && queueResult.Files.Count > 0)
                                Utils.SaveFilesOnDisk(queueResult, null, "ReloadSchetPath", null);
                        }
                        else
                            MessageBox.Show("Не найден исходный файл счета", "Ошибка");
                    }

                    process.SendOnServer = false;
                    break;
                case "UnloadSchet":
                    // Writes the registry's source file under its upper-cased name into the chosen
                    // folder. blockCount is the registry count minus one: a count of 1 gives 0 and
                    // the summary with the count, and 0 gives -1 and the single-file message. A
                    // missing link or content shows an error, yet the final message still follows.
                    var schetPath = Utils.GetPathParamFromProcess(process, "CreateSchetUnloadPath", out var schetsCount);
                    
                    int blockCount = schetsCount;
                    if (schetPath != string.Empty)
                    {
                        blockCount--;

                        var schetUnload = (IXRARIX.Entities.SCHET) obj;
                        schetUnload.PathsToRequest = new PathCollection();
                        schetUnload.PathsToRequest.Add(new Path(IXRARIX.Entities.SCHET.silSchetFile, FILE.siaName));
                        schetUnload.Request();

                        if (schetUnload.SchetFile is not null)
                        {
                            var fileContent = GetFileContentProcess.Run(schetUnload.SchetFile);
                            var schetName = schetUnload.SchetFile.Name.Value.ToUpper();
                            if (fileContent is not null)
                            {
                                File.WriteAllBytes(System.IO.Path.Combine(schetPath, schetName), fileContent);
                            }
                            else
                                MessageBox.Show("Не найден исходный файл счета", "Ошибка");
                        }
                        else
                            MessageBox.Show("Отсутствует ссылка на файл счета", "Ошибка");

                        if (blockCount == 0)
                        {
                            System.Windows.Forms.MessageBox.Show("Успешно выгружено " + schetsCount + " счетов!",
                                "Выгрузка счетов");
                        }

                        if (blockCount == -1)
                        {
                            System.Windows.Forms.MessageBox.Show("Счет успешно выгружен!",
                                "Выгрузка счетов");
                        }
                    }

                    process.SendOnServer = false;
                    break;
                // Opens a Duplicate of the main case in a new form process; the process stays
                // local either way.
                case "GoToSluchMain":
                    IXRARIX.Entities.SCHET_SLUCH sluchMain = (IXRARIX.Entities.SCHET_SLUCH) obj;
                    sluchMain.PathsToRequest = new PathCollection();
                    sluchMain.PathsToRequest.Add(IXRARIX.Entities.SCHET_SLUCH.sipSchetSluchMain);
                    sluchMain.Request();

                    // Opens a copy of the main case when one is set.
                    if (sluchMain.SchetSluchMain != null)
                        process.Add(FieldDataForm.GetNewFormProcess(sluchMain.SchetSluchMain.Duplicate(null)));
                    process.SendOnServer = false;
                    break;
                case "GoToSchetMain":
                    IXRARIX.Entities.SCHET_SLUCH sluch = (IXRARIX.Entities.SCHET_SLUCH) obj;
                    sluch.PathsToRequest = new PathCollection();
                    // One path loads the main case, its record and the record's registry, all read
                    // on the line after the request.
                    sluch.PathsToRequest.Add(new Path(IXRARIX.Entities.SCHET_SLUCH.sipSchetSluchMain, IXRARIX.Entities.SCHET_SLUCH.sipSchetZap, IXRARIX.Entities.SCHET_ZAP.sipSchet));
                    sluch.Request();

                    if (sluch.SchetSluchMain != null)
                        process.Add(FieldDataForm.GetNewFormProcess(sluch.SchetSluchMain.SchetZap.Schet.Duplicate(null)));
                    process.SendOnServer = false;
                    break;
                // Runs the MEK for one case with criteria groups picked once per run. They are
                // kept on the head process under CriteriaGroups and handed to the ExpertiseSluch
                // process as CriteriaGroupsList. Only expertise types 1 and 2 are offered here.
                case ExpertiseSluch:
                    IXRARIX.Entities.SCHET_SLUCH schetSluchMek = (IXRARIX.Entities.SCHET_SLUCH) obj;
                    schetSluchMek.PathsToRequest = new PathCollection();
                    schetSluchMek.PathsToRequest.Add(new Path(IXRARIX.Entities.SCHET_SLUCH.sipSchetZap, IXRARIX.Entities.SCHET_ZAP.sipSchet, IXRARIX.Entities.SCHET.silSchetAct));
                    schetSluchMek.Request();

                    var procedureCount = process.GetHeadProcess();
                    var count = procedureCount.GetParameterValue("Count") as int?;
                    var groupsCriteria = procedureCount.GetParameterValue("CriteriaGroups") as List<GEst.Entity>;

                    if (groupsCriteria == null)
                    {
                        var criteriaGroups = new FilteredCollection(CRITERIA_GROUP.LinkName);
                        criteriaGroups.SetShowingFields(CRITERIA_GROUP.GetCriteriaPathCollection(false));
                        var expertiseTypes = new Filter(FilterType.Or);
                        expertiseTypes.AddCriteria(new Criteria(CRITERIA_GROUP.sichExpertiseType, new Constant(1)));
                        expertiseTypes.AddCriteria(new Criteria(CRITERIA_GROUP.sichExpertiseType, new Constant(2)));
                        var filter = new Filter();
                        filter.AddCriteria(expertiseTypes);
                        filter.AddCriteria(new Criteria(CRITERIA_GROUP.sipEntities, new Constant(GEst.Entity.GetEntityType(SCHET.LinkName).LinkName)));
                        filter.AddCriteria(new Criteria(CRITERIA_GROUP.siaIsActive, new Constant(true)));
                        criteriaGroups.DefaultFilters = filter;

                        IEntityCollection list = criteriaGroups.LoadCollection();
                        SelectItemsByCheckForm selectItems =
                            new SelectItemsByCheckForm(list, "Отметьте необходимые группы МЭК для случая");
                        // An empty list, a cancelled dialog or no selection stops this case
                        // locally and caches nothing, so the next case asks again.
                        if (list.Count == 0 || selectItems.ShowDialog() != DialogResult.OK || selectItems.Result == null || selectItems.Result.Count == 0)
                        {
                            process.SendOnServer = false;
                            return;
                        }

                        groupsCriteria = selectItems.Result;
                    }

                    // The same counting rule as the registry expertise: the progress flag is true
                    // only when this counter reaches the head process Count.
                    if (count == null)
                        count = 1;
                    else
                        count = count + 1;

                    procedureCount.SetParameterValue("Count", count);
                    procedureCount.SetParameterValue("CriteriaGroups", groupsCriteria);

                    var hasCorrectSchetSluch = false;
                    // The flag is false only when obj is an MTR_SCHET_IN with correcting
                    // registries; in every other case the expertise runs.
                    if (obj is IXRARIX.Entities.MTR_SCHET_IN sluchMtrSchetIn)
                    {
                        sluchMtrSchetIn.PathsToRequest = new PathCollection();
                        sluchMtrSchetIn.PathsToRequest.Add(IXRARIX.Entities.SCHET.sicCorrectSchets);
                        sluchMtrSchetIn.Request();
                        if (sluchMtrSchetIn.CorrectSchets.Count == 0)
                            hasCorrectSchetSluch = true;
                    }
                    else
                    {
                        hasCorrectSchetSluch = true;
                    }

                    if (hasCorrectSchetSluch)
                    {
                        var oneSluchExpertise = new Process("ExpertiseSluch", schetSluchMek);
                        oneSluchExpertise.SetParameterValue("CriteriaGroupsList", groupsCriteria);

                        oneSluchExpertise.SetIndicationMode(true, true, count == procedureCount.Count, 100, "Экспертиза МЭК...");

                        var schetActOneMek = oneSluchExpertise.Run()[oneSluchExpertise] as IXRARIX.Entities.SCHET_ACT;
                        if (schetActOneMek is not null)
                            FieldDataForm.ShowFormByData(schetActOneMek, false, Context, this);
                    }
                    else
                        MessageBox.Show("У счета имеются исправленные счета", "Экспертиза");
                    process.SendOnServer = false;
                    break;
                // Regenerates response files for a registry from its load history's integration
                // queue, after loading all queue attributes, responses and signatures. A registry
                // without history or queue does nothing, and the process stays local.
                case SendAnswerFilesBySchet:
                    if(obj is IXRARIX.Entities.SCHET schetEn)
                    {
                        schetEn.PathsToRequest = new PathCollection();
                        schetEn.PathsToRequest.Add(new Path(IXRARIX.Entities.SCHET.sipSchetLoadHistory, IXRARIX.Entities.LOAD_HISTORY.sipIntegrationQueue));
                        schetEn.Request();
                        INTEGRATION_QUEUE queueEn = schetEn.SchetLoadHistory?.IntegrationQueue as INTEGRATION_QUEUE;
                        if (queueEn != null)
                        {
                            queueEn.PathsToRequest = new PathCollection();
                            queueEn.PathsToRequest.Add(PathElement.AllAttributes);
                            queueEn.PathsToRequest.Add(new Path(IXRARIX.Entities.INTEGRATION_QUEUE.sicQueueResponses, PathElement.AllAttributes));
                            queueEn.PathsToRequest.Add(new Path(IXRARIX.Entities.INTEGRATION_QUEUE.sicQueueSignatures, PathElement.AllAttributes));
                            queueEn.Request();
                            SupportProcess.GenerateResponseRun(schetEn.Duplicate(null), queueEn, null, true);
                        }
                    }
                    process.SendOnServer = false;
                    break;
            }
        }

        /// <summary>
        /// Edits the commands offered for an entity in a context. Grid requests get fixed command
        /// sets without reading the entity. Card requests read the entity's state, such as registry
        /// status, close info and act items, and show only the commands that apply. Feature flags
        /// from InitClientModule gate each group.
        /// </summary>
        public void AddUICommands(CommandCollection collection, GEst.Entity bo, string context, ExecuteProcessRequestType requestType)
        {
            // Company settings entry 0 is read on every call, though only the closed-registry
            // expertise check uses it.
            COMPANY_SETTINGS companySettings = CompanySettingsHolder.CurrentHolder.GetSettings()[0];
            if (bo is SCHET_ZAP || bo is SCHET_SLUCH || bo is SCHET_ACT_ITEM || bo is SCHET_USL ||
                bo is SCHET_SLUCH_ACCOMPLISHED)
            {
                // Record, case, act item, service and accomplished case lose the standard delete
                // and save commands. The MTR registries below lose only save, and any registry
                // loses delete unless DeleteSchet is on.
                collection.RemoveCommand(GEst.Entity.DELETE_COMMAND);
                collection.RemoveCommand(GEst.Entity.SAVE_COMMAND);
            }
            if (bo is MTR_SCHET_OUT || bo is MTR_SCHET_IN || bo is IXRARIX.Entities.MTR_SCHET_CORRECT)
            {
                collection.RemoveCommand(GEst.Entity.SAVE_COMMAND);
            }

            if (bo is IXRARIX.Entities.SCHET && !DeleteSchet)
            {
                collection.RemoveCommand(GEst.Entity.DELETE_COMMAND);
            }

            if(bo is SCHET_ACT_ITEM && AddOrRemoveOrChangeReasonByHand)
            {
                // A grid gets all five act item commands. A card shows them only while the
                // registry Status is 0 or ReMEKSchet is on.
                if (requestType == ExecuteProcessRequestType.Grid)
                {
                    collection.AddCommand("Принять вручную", AcceptByHand);
                    collection.AddCommand("Отказать в оплате", UnAcceptByHand);
                    collection.AddCommand("Изменить причину отказа", ChangeReasonByHand);
                    collection.AddCommand("Добавить причину отказа", AddReasonByHand);
                    collection.AddCommand("Удалить причину отказа", DeleteReasonByHand);
                }
                else
                {
                    var scheActItem = (IXRARIX.Entities.SCHET_ACT_ITEM) bo;

                    if (scheActItem.SchetAct.Schet.Status.Value == 0 || ReMEKSchet)
                    {
                        // An item added to the act gets accept, change and add, and delete only
                        // with more than one error, so its last error cannot be deleted from here.
                        // An item not in the act gets only the refuse command.
                        if (!scheActItem.IsAddToAct.IsNull && scheActItem.IsAddToAct.Value)
                        {
                            collection.AddCommand("Принять вручную", AcceptByHand);
                            collection.AddCommand("Изменить причину отказа", ChangeReasonByHand);
                            collection.AddCommand("Добавить причину отказа", AddReasonByHand);

                            if (scheActItem.ActItemErrors.Count > 1)
                            {
                                collection.AddCommand("Удалить причину отказа", DeleteReasonByHand);
                            }
                        }
                        else
                        {
                            collection.AddCommand("Отказать в оплате", UnAcceptByHand);
                        }
                    }
                }
            }
            if (bo is IXRARIX.Entities.SCHET)
            {
                // Reload and unload need LocalAdminClientModule loaded and the context equal to
                // this module's Context. Reload excludes TEMP_SCHET, MTR_SCHET_OUT and FMO_SCHET.
                // Unload is matched by exact type name, so only objects typed exactly TEMP_SCHET
                // or OMS_SCHET get it.
                if (LocalAdminClientModule.IsLoaded && context is not null && context.Equals(Context))
                {
                    if (ReloadSchet && (!(bo is IXRARIX.Entities.TEMP_SCHET)) &&
                        bo is not IXRARIX.Entities.MTR_SCHET_OUT &&
                        bo is not IXRARIX.Entities.FMO_SCHET)
                    {
                        collection.AddCommand("Перезагрузить счет", "ReloadSchet");
                    }

                    if (UnloadSchet)
                    {
                        if (bo.Type().Name().Equals("IES.TEMP_SCHET") || bo.Type().Name().Equals("IES.OMS_SCHET"))
                        {
                            collection.AddCommand("Выгрузить счет", "UnloadSchet");
                        }
                    }
                }

                if (requestType == ExecuteProcessRequestType.Grid)
                {
                    // Grid commands do not read the registry, so open and close are both offered
                    // together. In a card, ReestrCloseInfo decides which one is offered.
                    if (SendAnswerFiles && bo is not IXRARIX.Entities.MTR_SCHET_OUT && bo is not IXRARIX.Entities.FMO_SCHET)
                    {
                        collection.AddCommand("Отправить ответные файлы", SendAnswerFilesBySchet);
                    }

                    if (context != "reestrselect" && RecalcSchet)
                    {
                        collection.AddCommand("Пересчитать", "Recalc");
                    }

                    if (OpenOrCloseSchet && context != "Work" && context != "reestrselect" && bo is not IXRARIX.Entities.FMO_SCHET)
                    {
                        collection.AddCommand("Открыть счет", "OpenReestrBase", "IES.Client", "IES.Client.Resources.unlock.ico");
                        collection.AddCommand("Закрыть счет", "CloseReestrBase", "IES.Client", "IES.Client.Resources.lock.ico");
                    }

                    if (context is not null && context.Equals(Context) && bo is not IXRARIX.Entities.FMO_SCHET)
                    {
                        collection.AddCommand("Открыть акт", "OpenReestrAct", "IES.Client", "IES.Client.Resources.text_act.ico");
                        if (bo is not IXRARIX.Entities.MTR_SCHET_OUT && ExpertiseSchet)
                        {
                            collection.AddCommand("Провести экспертизу", "ReestrBaseExpertise", "IES.Client", "IES.Client.Resources.next2.ico");
                            collection.AddCommand("Провести повторный МЭК", "ReestrReMek", "IES.Client", "IES.Client.Resources.next2.ico");
                        }
                    }

                    // The pattern with and excludes both MTR_SCHET_OUT and FMO_SCHET; the denied
                    // context also gets the act build command.
                    if (context != null && (context.Equals(Context) || context == "denied") && bo is not IXRARIX.Entities.MTR_SCHET_OUT and not IXRARIX.Entities.FMO_SCHET)
                    {
                        collection.AddCommand("Сформировать акт", "CreateSchetAct");
                    }
                }
                else
                {
                    IXRARIX.Entities.SCHET currentSchet = (IXRARIX.Entities.SCHET) bo;
                    // With ReestrCloseInfo null, recalculation, closing and expertise are offered.
                    // When it is set, recalculation also needs RecalcSchetOnCloseReestr, and
                    // expertise needs IsCloseReestrExpertise and ReExpertiseClientModule loaded;
                    // opening is offered instead of closing.
                    if (currentSchet.ReestrCloseInfo == null)
                    {
                        if (context != "reestrselect" && RecalcSchet)
                        {
                            collection.AddCommand("Пересчитать", "Recalc");
                        }

                        if (OpenOrCloseSchet && context != "Work" && context != "reestrselect")
                        {
                            collection.AddCommand("Закрыть счет", "CloseReestrBase", "IES.Client", "IES.Client.Resources.lock.ico");
                        }

                        if (ExpertiseSchet && context is not null && context.Equals(Context) && bo is not IXRARIX.Entities.MTR_SCHET_OUT)
                        {
                            IXRARIX.Entities.MTR_SCHET_LPU mtrSchetLpu = bo as IXRARIX.Entities.MTR_SCHET_LPU;
                            // An MTR_SCHET_LPU gets expertise only when ALRITOCheckStatus is unset
                            // or equals 8; every other registry passes this test.
                            if (mtrSchetLpu == null || mtrSchetLpu.ALRITOCheckStatus.IsNull || mtrSchetLpu.ALRITOCheckStatus.Value == 8)
                            {
                                collection.AddCommand("Провести экспертизу", "ReestrBaseExpertise", "IES.Client", "IES.Client.Resources.next2.ico");
                                collection.AddCommand("Провести повторный МЭК", "ReestrReMek", "IES.Client", "IES.Client.Resources.next2.ico");
                            }
                        }
                    }
                    else
                    {
                        if (context != "reestrselect" && RecalcSchet && RecalcSchetOnCloseReestr)
                        {
                            collection.AddCommand("Пересчитать", "Recalc");
                        }

                        if (ExpertiseSchet && companySettings.IsCloseReestrExpertise.Value && context is not null &&
                            context.Equals(Context) && bo is not IXRARIX.Entities.MTR_SCHET_OUT and not IXRARIX.Entities.MTR_SCHET_LPU && ReExpertiseClientModule.IsLoaded)
                        {
                            collection.AddCommand("Провести экспертизу", "ReestrBaseExpertise", "IES.Client", "IES.Client.Resources.next2.ico");
                            collection.AddCommand("Провести повторный МЭК", "ReestrReMek", "IES.Client", "IES.Client.Resources.next2.ico");
                        }

                        if (OpenOrCloseSchet && context != "Work" && context != "reestrselect")
                        {
                            collection.AddCommand("Открыть счет", "OpenReestrBase", "IES.Client", "IES.Client.Resources.unlock.ico");
                        }
                    }

                    if (context is not null && context.Equals(Context))
                    {
                        // In a card, answer files are offered only when the load history has an
                        // integration queue, the same link the SendAnswerFilesBySchet handler
                        // needs.
                        if (SendAnswerFiles && bo is not IXRARIX.Entities.MTR_SCHET_OUT and not IXRARIX.Entities.FMO_SCHET && currentSchet.SchetLoadHistory?.IntegrationQueue is not null)
                        {
                            collection.AddCommand("Отправить ответные файлы", SendAnswerFilesBySchet);
                        }

                        // The open act command shows only when SchetAct or OuterAct is set,
                        // matching what OpenReestrAct can open.
                        if (currentSchet.SchetAct != null || currentSchet.OuterAct != null)
                        {
                            collection.AddCommand("Открыть акт", "OpenReestrAct", "IES.Client", "IES.Client.Resources.text_act.ico");
                        }
                    }

                    // Unlike the grid branch, FMO_SCHET is not excluded here.
                    if (context != null && (context.Equals(Context) || context == "denied") && bo is not IXRARIX.Entities.MTR_SCHET_OUT)
                    {
                        collection.AddCommand("Сформировать акт", "CreateSchetAct");
                    }
                }
            }
            else if (bo is SCHET_SLUCH)
            {
                // Case commands need this module's context and AddOrRemoveOrChangeReasonByHand. In
                // a card, a case whose registry is MTR_SCHET_OUT gets none.
                if (context is not null && context.Equals(Context) && AddOrRemoveOrChangeReasonByHand)
                {
                    if (requestType == ExecuteProcessRequestType.Grid)
                    {
                        collection.AddCommand("Принять вручную", AcceptByHand);
                        collection.AddCommand("Экспертиза одного случая", ExpertiseSluch);
                        collection.AddCommand("Отказать в оплате", UnAcceptByHand);
                        collection.AddCommand("Изменить причину отказа", ChangeReasonByHand);
                        collection.AddCommand("Добавить причину отказа", AddReasonByHand);
                    }
                    else
                    {
                        SCHET_SLUCH sluchMek = (SCHET_SLUCH)bo;
                        SCHET schetAct = sluchMek.SchetZap.Schet;
                        if (schetAct is not IXRARIX.Entities.MTR_SCHET_OUT)
                        {
                            // Status 0, or ReMEKSchet for a case that is not an MTR_SCHET_SLUCH,
                            // enables single-case expertise. Then refuse is offered when the act
                            // item is missing or not added to the act; otherwise accept, change
                            // and add are offered.
                            if (schetAct.Status.Value == 0 || (bo is not IXRARIX.Entities.MTR_SCHET_SLUCH && ReMEKSchet))
                            {
                                collection.AddCommand("Экспертиза одного случая", ExpertiseSluch);
                                if (sluchMek.SchetActItem == null || !sluchMek.SchetActItem.IsAddToAct.Value)
                                {
                                    collection.AddCommand("Отказать в оплате", UnAcceptByHand);
                                }
                                else
                                {
                                    collection.AddCommand("Принять вручную", AcceptByHand);
                                    collection.AddCommand("Изменить причину отказа", ChangeReasonByHand);
                                    collection.AddCommand("Добавить причину отказа", AddReasonByHand);
                                }
                            }
                        }
                    }
                }

                // Navigation appears in every grid, but in a card only when the case has a main
                // case.
                if (requestType == ExecuteProcessRequestType.Grid)
                {
                    collection.AddCommand("Основной случай", "GoToSluchMain");
                    collection.AddCommand("Основной счёт", "GoToSchetMain");
                }
                else if (((IXRARIX.Entities.SCHET_SLUCH)bo).SchetSluchMain is not null)
                {
                    collection.AddCommand("Основной случай", "GoToSluchMain");
                    collection.AddCommand("Основной счёт", "GoToSchetMain");
                }
            }

            else
                if (bo is SCHET_SLUCH_ACCOMPLISHED && context is not null && context.Equals(Context) && AddOrRemoveOrChangeReasonByHand)
            {
                // Accomplished case commands need the context and the manual-reason flag. In a
                // card they need a record, a registry other than MTR_SCHET_OUT, and Status 0 or
                // ReMEKSchet on a non-MTR registry. HavingActItemError then chooses between
                // accept, change and add, or refuse alone.
                if (requestType == ExecuteProcessRequestType.Grid)
                {
                    collection.AddCommand("Принять вручную", AcceptByHand);
                    collection.AddCommand("Отказать в оплате", UnAcceptByHand);
                    collection.AddCommand("Изменить причину отказа", ChangeReasonByHand);
                    collection.AddCommand("Добавить причину отказа", AddReasonByHand);
                }
                else
                {
                    SCHET_SLUCH_ACCOMPLISHED sluchAccomplished = (SCHET_SLUCH_ACCOMPLISHED)bo;
                    if (sluchAccomplished.SchetZap != null)
                    {
                        SCHET schet = sluchAccomplished.SchetZap.Schet;
                        if (schet is not IXRARIX.Entities.MTR_SCHET_OUT)
                        {
                            if (schet.Status.Value == 0 || (schet is not IXRARIX.Entities.MTR_SCHET && ReMEKSchet))
                            {
                                if (IXRARIX.Entities.Utils.HavingActItemError(sluchAccomplished))
                                {
                                    collection.AddCommand("Принять вручную", AcceptByHand);
                                    collection.AddCommand("Изменить причину отказа", ChangeReasonByHand);
                                    collection.AddCommand("Добавить причину отказа", AddReasonByHand);
                                }
                                else
                                {
                                    collection.AddCommand("Отказать в оплате", UnAcceptByHand);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the filter shared by every expertise error picker in this file. It keeps errors
        /// with an F014 deny reason link whose reason has no end date or ends after a fixed cutoff
        /// date.
        /// </summary>
        private Filter getF014Criteria()
        {
            var f014Criteria = new Filter();
            f014Criteria.AddCriteria(new Criteria(new Path(EXPERTISE_ERROR.sipF014DenyReason),
                new EntityConstant(F014_DENY_REASON.LinkName, null), true));

            // Or group: a reason with an unset end date stays valid, as does one ending strictly
            // after the cutoff; a reason ending on or before it is left out.
            var endDateCriteria = new Filter(FilterType.Or);
            endDateCriteria.AddCriteria(new Criteria(new Path(EXPERTISE_ERROR.sipF014DenyReason, F014_DENY_REASON.siaDATEEND), new Constant((Constant)null)));
            endDateCriteria.AddCriteria(new Criteria(new Path(EXPERTISE_ERROR.sipF014DenyReason, F014_DENY_REASON.siaDATEEND),
                new Constant(new DateTime(2021, 1, 1)), Relation.Greater));
            f014Criteria.AddCriteria(endDateCriteria);
            
            return f014Criteria;

        }

        /// <summary>
        /// Static check other modules can call; true when a module is registered under the IES key
        /// with the EconomistClientModule name.
        /// </summary>
        public static bool IsLoaded()
        {
            return GEst.Client.ClientModules.ClientModulesProcessor.IsModuleLoaded(new ClientModuleKey("IES", "EconomistClientModule"));
        }
    }
}
