/*
 * Builds the client side of a court-claims journal and handles the actions its users trigger.
 * InitClientContent fills the menu tree with list views: the active claims, a reference-book
 * folder and an archive list, all drawn from named data collections. GetInferenceCommands
 * advertises which process names this module answers for each data kind. ExecuteProcess then
 * handles those processes on the client by opening a form, or by archiving or unarchiving a claim
 * with a status looked up by name. DefineCommands offers either "В архив" or "Вернуть из архива"
 * on a claim, depending on whether its context string contains "archive".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GEst.Client.ClientModules;
using GEst.UI.Common;
using GEst.Client.Configuration;
using RaldaVia.Entities;
using RaldaVia.Client;
using RaldaVia.Client.Reports;
using RaldaVia.Expressions;
using RaldaVia.Reporting;
using RaldaVia.Server.Library;
using IXRARIX.Entities;
using STUTablet;
using System.Resources;
using RaldaVia.Common;
using System.Collections;


namespace IXRARIX.Client
{
    /// <summary>
    /// Acts as a client module base, a command definer, an additional-validation provider and a
    /// module extension at once, so one instance supplies menus, process handling, per-object
    /// commands and the validation check.
    /// </summary>
    class RegressionActionClientModule : ClientModuleBase, ICommandsDefiner, IAdditionalValidation, IClientModuleExtension
    {
        /// <summary>
        /// Static, so callers can test whether this module is active without holding an instance;
        /// it asks the processor about the module identity ("IES", "RegressionActionClientModule").
        /// </summary>
        public static bool IsLoaded
        {
            get { return ClientModulesProcessor.IsModuleLoaded(new Module("IES", "RegressionActionClientModule")); }
        }

        /// <summary>
        /// Commands are added in order, and that order is the order they are placed in the tree:
        /// the active journal list, the reference books and, last, the archive list, all inside the
        /// same journal folder.
        /// </summary>
        public override void InitClientContent(CommandsCollection commands, Hashtable features)
        {
            CommandPlacements.Add(new CommandPlacement("Журнал \"Судебные иски\"", "SetTreeLinks", string.Empty));

            // Every list built below goes under this journal folder or under its "Справочники"
            // child.
            CommandsCollection oldClaims = commands.CheckAdd("Журнал \"Судебные иски\"");
            ListViewDataCommand rc = new ListViewDataCommand()
            {
                Text = "Судебное дело"
            };
            // ListCollectionName and DataKind are the same here; the archive list further down
            // reads the same collection but gives it a different DataKind.
            rc.ListCollectionName = "IES.REGRESSION_ACTION";
            ((RaldaVia.Common.IChainData)rc).DataKind = "IES.REGRESSION_ACTION";
            rc.ColorController = "COLOR_TYPE";
            rc.ShowRowsNumber = true;
            // Filtering on siaIsArchive = false keeps archived claims out of this list; the
            // archive list uses true, so the two lists split one collection by this flag.
            rc.ListFilter = new FilterValue(REGRESSION_ACTION.siaIsArchive, false);
            oldClaims.Add(CommandAccess.Apply(rc.ToCommand()));


            // Folder for the reference books; each one below follows the same pattern of
            // collection name, matching DataKind, row numbers and the add.
            CommandsCollection deictionaries = oldClaims.CheckAdd("Справочники");

            // The first four reference books set no ColorController, unlike the journal lists and
            // the later reference books.
            rc = new ListViewDataCommand()
            {
                Text = "Вид судебного процесса"
            }
            ;
            rc.ListCollectionName = "IES.RAD_VID_LEG";
            ((RaldaVia.Common.IChainData)rc).DataKind = "IES.RAD_VID_LEG";
            rc.ShowRowsNumber = true;
            deictionaries.Add(CommandAccess.Apply(rc.ToCommand()));
            // Each new command reuses the rc variable; every earlier instance has already been
            // converted with ToCommand and added.
            rc = new ListViewDataCommand()
            {
                Text = "Порядок производства"
            }
            ;
            rc.ListCollectionName = "IES.RAD_PROC";
            ((RaldaVia.Common.IChainData)rc).DataKind = "IES.RAD_PROC";
            rc.ShowRowsNumber = true;
            deictionaries.Add(CommandAccess.Apply(rc.ToCommand()));
            rc = new ListViewDataCommand()
            {
                Text = "Вид заявления/иного документа"
            }
            ;
            rc.ListCollectionName = "IES.RAD_VID_DOC";
            ((RaldaVia.Common.IChainData)rc).DataKind = "IES.RAD_VID_DOC";
            rc.ShowRowsNumber = true;
            deictionaries.Add(CommandAccess.Apply(rc.ToCommand()));
            rc = new ListViewDataCommand()
            {
                Text = "Предмет иска"
            }
            ;
            rc.ListCollectionName = "IES.RAD_SUB_ISK";
            ((RaldaVia.Common.IChainData)rc).DataKind = "IES.RAD_SUB_ISK";
            rc.ShowRowsNumber = true;
            deictionaries.Add(CommandAccess.Apply(rc.ToCommand()));
            rc = new ListViewDataCommand()
            {
                Text = "Суд"
            }
            ;
            rc.ListCollectionName = "IES.RAD_SUD";
            ((RaldaVia.Common.IChainData)rc).DataKind = "IES.RAD_SUD";
            rc.ShowRowsNumber = true;
            deictionaries.Add(CommandAccess.Apply(rc.ToCommand()));
            rc = new ListViewDataCommand()
            {
                Text = "Стадия рассмотрения дела"
            }
            ;
            rc.ListCollectionName = "IES.RAD_EXAM_REGR_ISK";
            ((RaldaVia.Common.IChainData)rc).DataKind = "IES.RAD_EXAM_REGR_ISK";
            rc.ColorController = "COLOR_TYPE";
            rc.ShowRowsNumber = true;
            deictionaries.Add(CommandAccess.Apply(rc.ToCommand()));
            rc = new ListViewDataCommand()
            {
                Text = "Результат рассмотрения дела"
            }
            ;
            rc.ListCollectionName = "IES.RAD_RES_REGR_ISK";
            ((RaldaVia.Common.IChainData)rc).DataKind = "IES.RAD_RES_REGR_ISK";
            rc.ColorController = "COLOR_TYPE";
            rc.ShowRowsNumber = true;
            deictionaries.Add(CommandAccess.Apply(rc.ToCommand()));
            rc = new ListViewDataCommand()
            {
                Text = "Вид лица, учавствующего в деле"
            }
            ;
            rc.ListCollectionName = "IES.RAD_SPEC_REGR_ISK";
            ((RaldaVia.Common.IChainData)rc).DataKind = "IES.RAD_SPEC_REGR_ISK";
            rc.ColorController = "COLOR_TYPE";
            rc.ShowRowsNumber = true;
            deictionaries.Add(CommandAccess.Apply(rc.ToCommand()));
            rc = new ListViewDataCommand()
            {
                Text = "Сведения об истце"
            }
            ;
            rc.ListCollectionName = "IES.RAD_IST";
            ((RaldaVia.Common.IChainData)rc).DataKind = "IES.RAD_IST";
            rc.ColorController = "COLOR_TYPE";
            rc.ShowRowsNumber = true;
            deictionaries.Add(CommandAccess.Apply(rc.ToCommand()));
            rc = new ListViewDataCommand()
            {
                Text = "Прокуратура"
            }
            ;
            rc.ListCollectionName = "IES.RAD_PROSE_OFF";
            ((RaldaVia.Common.IChainData)rc).DataKind = "IES.RAD_PROSE_OFF";
            rc.ColorController = "COLOR_TYPE";
            rc.ShowRowsNumber = true;
            deictionaries.Add(CommandAccess.Apply(rc.ToCommand()));
            rc = new ListViewDataCommand()
            {
                Text = "Подразделения Федеральной службы судебных приставов"
            }
            ;
            rc.ListCollectionName = "IES.RAD_SERG_OFF";
            ((RaldaVia.Common.IChainData)rc).DataKind = "IES.RAD_SERG_OFF";
            rc.ColorController = "COLOR_TYPE";
            rc.ShowRowsNumber = true;
            deictionaries.Add(CommandAccess.Apply(rc.ToCommand()));
            rc = new ListViewDataCommand()
            {
                Text = "Нормы"
            }
            ;
            rc.ListCollectionName = "IES.RAD_LEG_NORM";
            ((RaldaVia.Common.IChainData)rc).DataKind = "IES.RAD_LEG_NORM";
            rc.ColorController = "COLOR_TYPE";
            rc.ShowRowsNumber = true;
            deictionaries.Add(CommandAccess.Apply(rc.ToCommand()));
            rc = new ListViewDataCommand()
            {
                Text = "Статус"
            }
            ;
            rc.ListCollectionName = "IES.RAD_STATUS";
            ((RaldaVia.Common.IChainData)rc).DataKind = "IES.RAD_STATUS";
            rc.ColorController = "COLOR_TYPE";
            rc.ShowRowsNumber = true;
            deictionaries.Add(CommandAccess.Apply(rc.ToCommand()));

            // The archive view reuses the claims collection with the opposite IsArchive filter.
            rc = new ListViewDataCommand()
            {
                Text = "Архив"
            };
            rc.ListCollectionName = "IES.REGRESSION_ACTION";
            ((RaldaVia.Common.IChainData)rc).DataKind = "IES.REGRESSION_ACTION_archive";
            rc.ColorController = "COLOR_TYPE";
            rc.ShowRowsNumber = true;
            rc.ListFilter = new FilterValue(REGRESSION_ACTION.siaIsArchive, true);
            oldClaims.Add(CommandAccess.Apply(rc.ToCommand()));
        }

        /// <summary>
        /// Extends the base list with the process names this module answers: COMMAND_OPEN_FORM for
        /// 9 record kinds and 13 reference books, plus DoArchive and UndoArchive for claims. Each
        /// name and kind added here should have a matching case in ExecuteProcess.
        /// </summary>
        public override List<ClientInferenceCommand> GetInferenceCommands()
        {
            List<ClientInferenceCommand> commands = base.GetInferenceCommands();

            commands.Add(new ClientInferenceCommand("COMMAND_OPEN_FORM", "IES.REGRESSION_ACTION"));
            commands.Add(new ClientInferenceCommand("COMMAND_OPEN_FORM", "IES.RA_VICTIM"));
            commands.Add(new ClientInferenceCommand("COMMAND_OPEN_FORM", "IES.RA_SLUCH"));
            commands.Add(new ClientInferenceCommand("COMMAND_OPEN_FORM", "IES.RA_OPLATA"));
            commands.Add(new ClientInferenceCommand("COMMAND_OPEN_FORM", "IES.RA_REGACTION_SPEC_REGR_ISK"));
            commands.Add(new ClientInferenceCommand("COMMAND_OPEN_FORM", "IES.RA_REGACTION_VID_DOC"));
            commands.Add(new ClientInferenceCommand("COMMAND_OPEN_FORM", "IES.RA_REFEREE"));
            commands.Add(new ClientInferenceCommand("COMMAND_OPEN_FORM", "IES.RA_DEFENDANT"));
            commands.Add(new ClientInferenceCommand("COMMAND_OPEN_FORM", "IES.RA_EXECUTION"));
            commands.Add(new ClientInferenceCommand("COMMAND_OPEN_FORM", "IES.RAD_VID_LEG"));
            commands.Add(new ClientInferenceCommand("COMMAND_OPEN_FORM", "IES.RAD_PROC"));
            commands.Add(new ClientInferenceCommand("COMMAND_OPEN_FORM", "IES.RAD_VID_DOC"));
            commands.Add(new ClientInferenceCommand("COMMAND_OPEN_FORM", "IES.RAD_SUB_ISK"));
            commands.Add(new ClientInferenceCommand("COMMAND_OPEN_FORM", "IES.RAD_SUD"));
            commands.Add(new ClientInferenceCommand("COMMAND_OPEN_FORM", "IES.RAD_EXAM_REGR_ISK"));
            commands.Add(new ClientInferenceCommand("COMMAND_OPEN_FORM", "IES.RAD_RES_REGR_ISK"));
            commands.Add(new ClientInferenceCommand("COMMAND_OPEN_FORM", "IES.RAD_SPEC_REGR_ISK"));
            commands.Add(new ClientInferenceCommand("COMMAND_OPEN_FORM", "IES.RAD_STATUS"));
            commands.Add(new ClientInferenceCommand("COMMAND_OPEN_FORM", "IES.RAD_IST"));
            commands.Add(new ClientInferenceCommand("COMMAND_OPEN_FORM", "IES.RAD_PROSE_OFF"));
            commands.Add(new ClientInferenceCommand("COMMAND_OPEN_FORM", "IES.RAD_SERG_OFF"));
            commands.Add(new ClientInferenceCommand("COMMAND_OPEN_FORM", "IES.RAD_LEG_NORM"));
            commands.Add(new ClientInferenceCommand("DoArchive", "IES.REGRESSION_ACTION"));
            commands.Add(new ClientInferenceCommand("UndoArchive", "IES.REGRESSION_ACTION"));

            return commands;
        }

        /// <summary>
        /// Handles the processes advertised above entirely on the client: every branch that
        /// finishes sets SendOnServer to false, and so does every branch that returns early.
        /// </summary>
        public override void ExecuteProcess(RaldaVia.Common.Process process, ProcessOutput processOutput)
        {
            // bo stays null when the process object is not a BusinessObject.
            BusinessObject bo = null;
            if (process.Object is BusinessObject)
                bo = (BusinessObject)process.Object;
            switch (process.Name)
            {
                case "COMMAND_OPEN_FORM":
                    process.GetParameter("Context");
                    IForm form = null;
                    // Picks a form by the object's description name: nine record kinds get their
                    // own form class and the thirteen reference books share AutoDataForm. A name
                    // with no case leaves form null, so no child process is added.
                    switch (bo.Description.Name)
                    {
                        case "IES.REGRESSION_ACTION":
                            form = new RegressionActionForm();
                            break;
                        case "IES.RA_VICTIM":
                            form = new RaVictimForm();
                            break;
                        case "IES.RA_SLUCH":
                            form = new RaSluchForm();
                            break;
                        case "IES.RA_OPLATA":
                            form = new RaOplataForm();
                            break;
                        case "IES.RA_REGACTION_SPEC_REGR_ISK":
                            form = new RaRegactionSpecRegrIskForm();
                            break;
                        case "IES.RA_REGACTION_VID_DOC":
                            form = new RaRegactionVidDocForm();
                            break;
                        case "IES.RA_REFEREE":
                            form = new RaRefereeForm();
                            break;
                        case "IES.RA_DEFENDANT":
                            form = new RaDefendantForm();
                            break;
                        case "IES.RA_EXECUTION":
                            form = new RaExecutionForm();
                            break;
                        case "IES.RAD_VID_LEG":
                        case "IES.RAD_PROC":
                        case "IES.RAD_VID_DOC":
                        case "IES.RAD_SUB_ISK":
                        case "IES.RAD_SUD":
                        case "IES.RAD_EXAM_REGR_ISK":
                        case "IES.RAD_RES_REGR_ISK":
                        case "IES.RAD_SPEC_REGR_ISK":
                        case "IES.RAD_STATUS":
                        case "IES.RAD_IST":
                        case "IES.RAD_PROSE_OFF":
                        case "IES.RAD_SERG_OFF":
                        case "IES.RAD_LEG_NORM":
                            form = new AutoDataForm();
                            break;
                    }
                    if (form != null)
                    {
                        // The form gets the object as its data and this module as its schema
                        // component before it is wrapped in a child process.
                        form.Data = bo;
                        form.SchemaComponent = this;
                        // The form travels as the object of a nested COMMAND_OPEN_FORM process
                        // added to the current one.
                        process.Add(new RaldaVia.Common.Process("COMMAND_OPEN_FORM", form));
                    }
                    process.SendOnServer = false;
                    break;
                case "DoArchive":
                    // Archiving assumes the process object is a REGRESSION_ACTION; the cast is
                    // direct.
                    REGRESSION_ACTION reg = (REGRESSION_ACTION)process.Object;
                    reg.IsArchive.Value = true;

                    // Looks up the reference-book row whose siaStatus equals "Закрыт", with load
                    // level 1.
                    CollectionQuery filter = new CollectionQuery("IES.RAD_STATUS", new FilterValue(RAD_STATUS.siaStatus, "Закрыт"));
                    ((ILoadOptions)filter).LoadLevel = 1;
                    Collection loadedList = filter.GetProcessedCollection();
                    // Only an exact single match is assigned. Zero rows, or for example two rows
                    // both named "Закрыт" (Count 2), fall through to the confirmation prompt.
                    if (loadedList.Count == 1)
                        reg.RadStatus = (RAD_STATUS)loadedList[0];
                    else
                    {
                        // On Yes the claim goes on with whatever RadStatus it already had, because
                        // this branch assigns nothing. On No the process stops here and stays on
                        // the client.
                        if (System.Windows.Forms.MessageBox.Show("В справочнике отсутсвует статус 'Закрыт'. Иск будет отправлен в архив без присвоения статуса. Продолжить?", "Подтверждение",
                                System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                        {
                            process.SendOnServer = false;
                            return;
                        }

                    }

                    ((BusinessObject)reg).RequestBONamesBehind();
                    // Requested names are refreshed on both paths that reach this point: a found
                    // status or a Yes answer.
                    process.SendOnServer = false;
                    break;
                case "UndoArchive":
                    // Mirrors DoArchive: it clears the archive flag and looks for a single status
                    // named "В работе".
                    REGRESSION_ACTION actionreg = (REGRESSION_ACTION)process.Object;
                    actionreg.IsArchive.Value = false;
                    CollectionQuery filter1 = new CollectionQuery("IES.RAD_STATUS", new FilterValue(RAD_STATUS.siaStatus, "В работе"));
                    ((ILoadOptions)filter1).LoadLevel = 1;
                    Collection __loadedList = filter1.GetProcessedCollection();
                    // As in DoArchive, only Count == 1 assigns the found status; any other count
                    // goes to the prompt.
                    if (__loadedList.Count == 1)
                        actionreg.RadStatus = (RAD_STATUS)__loadedList[0];
                    else
                    {
                        if (System.Windows.Forms.MessageBox.Show("В справочнике отсутсвует статус 'В работе'. Иск будет возвращён из архива с пустым статусом. Продолжить?", "Подтверждение",
                               System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                        {
                            process.SendOnServer = false;
                            return;
                        }
                        // Unlike DoArchive, a Yes answer here clears RadStatus, so the claim
                        // leaves the archive with an empty status, as the prompt says.
                        actionreg.RadStatus = null;
                    }
                    ((BusinessObject)actionreg).RequestBONamesBehind();
                    // SendOnServer is false on every path, so the change is not forwarded to the
                    // server here.
                    process.SendOnServer = false;
                    break;
            }
        }
        /// <summary>
        /// Adds commands only for REGRESSION_ACTION objects; every other object leaves the
        /// collection untouched.
        /// </summary>
        public void DefineCommands(CommandsCollection collection, BusinessObject bo, string context, SmatEntity requestType)
        {

            if (bo is REGRESSION_ACTION)
            {
                // The open-form command is checked before any archive command is added.
                collection.Check(BusinessObject.COMMAND_OPEN_FORM);
                // A null context adds no archive command at all, so only the open-form check
                // applies.
                if (context != null)
                {
                    // string.Contains is ordinal and case-sensitive, so "archive" must appear in
                    // lower case, as it does in the archive list's DataKind; any other context
                    // gets "В архив".
                    if (context.Contains("archive"))
                        collection.Add(DataCommandExtensions.CreateCommand("Вернуть из архива", "UndoArchive"), null, null);
                    else
                        collection.Add(DataCommandExtensions.CreateCommand("В архив", "DoArchive"), null, null);
                }
            }
        }

        /// <summary>
        /// Reports whether extra validation applies by delegating to Utils.TryClientModuleAccess
        /// and returning its result unchanged.
        /// </summary>
        public bool HasAdditionalValidation()
        {
            return Utils.TryClientModuleAccess();
        }
    }
}
