/*
 * Client module for a journal of lawsuit records. It registers navigation entries for a main list,
 * an archive list and a group of dictionary lists, declares the process name and data name pairs
 * it handles, and answers those processes on the client. InitializeModule builds the navigation
 * tree, GetProcessKeys lists the pairs, and Prepare either opens a form for the displayed object
 * or moves a record into or out of the archive. DefineCommands offers the archive or unarchive
 * command on a record depending on its context string. Archiving works by flipping the IsArchive
 * flag that the main and archive lists filter on, and by setting a status looked up by its text.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;

using RaldaVia.Client;
using RaldaVia.Common;
using RaldaVia.Expressions;

using GEst.Client;
using GEst.Client.Configuration;
using GEst.Client.ClientModules;
using GEst.UI.Common;

using GEst.Expression;
using IXRARIX.Entities;
using GEst.Common.Commands;
using CommandDescription = GEst.Common.Commands.CommandDescription;
using NavigationGroup = RaldaVia.Commands.Commands;

namespace IXRARIX.Client
{
    /// <summary>
    /// Клиентский модуль журнала "Судебные иски"
    /// </summary>
    class RegressionActionClientModule : ClientModuleBase, ILoadableClientModule, RaldaVia.Client.IContextCommandProvider
    {
        /// <summary>
        /// Загружен ли модуль "Судебные иски" 
        /// </summary>
        public static bool IsLoaded 
        {
            // Asks the module processor whether the module registered under this component key is
            // loaded; it is static, so other code can check for this module without an instance.
            get { return ClientModulesProcessor.IsModuleLoaded(new ComponentKey("IES", "RegressionActionClientModule")); }
        }

        /// <summary>
        /// Инициализация модуля. В базовом классе данный метод пустой, в разработческих модулях
        /// тут могут определяться навигационная группа и её подразделы, наполняться дерево ссылок
        /// </summary>
        public override void InitializeModule(RaldaVia.Commands.Commands commands, Hashtable features)
        {
            // Registers a placement under the same title as the navigation group created just
            // below.
            CommandPlacements.Add(new CommandPlacement("Журнал \"Судебные иски\"", "SetTreeLinks", String.Empty));

            // Top navigation group; the main list, the dictionary subgroup and the archive list
            // all hang under it.
            NavigationGroup actionGroup = commands.AddCommand("Журнал \"Судебные иски\"");
            CommandDescription command = null;

            // One CommandDescription variable is reused, and a fresh instance is created for each
            // entry so no setting carries over from the previous one.
            command = new CommandDescription();
            command.Name = "Судебное дело";
            command.Context = "IES.REGRESSION_ACTION";
            command.Reference = "IES.REGRESSION_ACTION";
            command.ColorField = "COLOR_TYPE";
            command.Enable = true;
            // Main list of records: the condition keeps only rows whose siaIsArchive is false, so
            // a record leaves this list once DoArchive saves it with the flag set.
            command.Condition = new Criterion(REGRESSION_ACTION.siaIsArchive, new ConstOperand(false));
            actionGroup.Add(NavigationCommandHelper.Prepare(CommandTokenHelper.FromDescription(command)));

            // Subgroup for the dictionary lists; each entry below uses the same string for Context
            // and Reference, and each of those data names has a case in Prepare that opens an
            // AutoDataForm.
            NavigationGroup actionDictGroup = actionGroup.AddCommand("Справочники");

            command = new CommandDescription();
            command.Name = "Вид судебного процесса";
            command.Context = "IES.RAD_VID_LEG";
            command.Reference = "IES.RAD_VID_LEG";
            command.Enable = true;
            actionDictGroup.Add(NavigationCommandHelper.Prepare(CommandTokenHelper.FromDescription(command)));

            command = new CommandDescription();
            command.Name = "Порядок производства";
            command.Context = "IES.RAD_PROC";
            command.Reference = "IES.RAD_PROC";
            command.Enable = true;
            actionDictGroup.Add(NavigationCommandHelper.Prepare(CommandTokenHelper.FromDescription(command)));

            command = new CommandDescription();
            command.Name = "Вид заявления/иного документа";
            command.Context = "IES.RAD_VID_DOC";
            command.Reference = "IES.RAD_VID_DOC";
            command.Enable = true;
            actionDictGroup.Add(NavigationCommandHelper.Prepare(CommandTokenHelper.FromDescription(command)));

            command = new CommandDescription();
            command.Name = "Предмет иска";
            command.Context = "IES.RAD_SUB_ISK";
            command.Reference = "IES.RAD_SUB_ISK";
            command.Enable = true;
            actionDictGroup.Add(NavigationCommandHelper.Prepare(CommandTokenHelper.FromDescription(command)));

            command = new CommandDescription();
            command.Name = "Суд";
            command.Context = "IES.RAD_SUD";
            command.Reference = "IES.RAD_SUD";
            command.Enable = true;
            actionDictGroup.Add(NavigationCommandHelper.Prepare(CommandTokenHelper.FromDescription(command)));

            // From here on the dictionary entries also set ColorField to COLOR_TYPE, as the main
            // list does; the four entries above do not.
            command = new CommandDescription();
            command.Name = "Стадия рассмотрения дела";
            command.Context = "IES.RAD_EXAM_REGR_ISK";
            command.Reference = "IES.RAD_EXAM_REGR_ISK";
            command.ColorField = "COLOR_TYPE";
            command.Enable = true;
            actionDictGroup.Add(NavigationCommandHelper.Prepare(CommandTokenHelper.FromDescription(command)));

            command = new CommandDescription();
            command.Name = "Результат рассмотрения дела";
            command.Context = "IES.RAD_RES_REGR_ISK";
            command.Reference = "IES.RAD_RES_REGR_ISK";
            command.ColorField = "COLOR_TYPE";
            command.Enable = true;
            actionDictGroup.Add(NavigationCommandHelper.Prepare(CommandTokenHelper.FromDescription(command)));

            command = new CommandDescription();
            command.Name = "Вид лица, учавствующего в деле";
            command.Context = "IES.RAD_SPEC_REGR_ISK";
            command.Reference = "IES.RAD_SPEC_REGR_ISK";
            command.ColorField = "COLOR_TYPE";
            command.Enable = true;
            actionDictGroup.Add(NavigationCommandHelper.Prepare(CommandTokenHelper.FromDescription(command)));

            command = new CommandDescription();
            command.Name = "Сведения об истце";
            command.Context = "IES.RAD_IST";
            command.Reference = "IES.RAD_IST";
            command.ColorField = "COLOR_TYPE";
            command.Enable = true;
            actionDictGroup.Add(NavigationCommandHelper.Prepare(CommandTokenHelper.FromDescription(command)));

            command = new CommandDescription();
            command.Name = "Прокуратура";
            command.Context = "IES.RAD_PROSE_OFF";
            command.Reference = "IES.RAD_PROSE_OFF";
            command.ColorField = "COLOR_TYPE";
            command.Enable = true;
            actionDictGroup.Add(NavigationCommandHelper.Prepare(CommandTokenHelper.FromDescription(command)));

            command = new CommandDescription();
            command.Name = "Подразделения Федеральной службы судебных приставов";
            command.Context = "IES.RAD_SERG_OFF";
            command.Reference = "IES.RAD_SERG_OFF";
            command.ColorField = "COLOR_TYPE";
            command.Enable = true;
            actionDictGroup.Add(NavigationCommandHelper.Prepare(CommandTokenHelper.FromDescription(command)));

            command = new CommandDescription();
            command.Name = "Нормы";
            command.Context = "IES.RAD_LEG_NORM";
            command.Reference = "IES.RAD_LEG_NORM";
            command.ColorField = "COLOR_TYPE";
            command.Enable = true;
            actionDictGroup.Add(NavigationCommandHelper.Prepare(CommandTokenHelper.FromDescription(command)));

            command = new CommandDescription();
            command.Name = "Статус";
            command.Context = "IES.RAD_STATUS";
            command.Reference = "IES.RAD_STATUS";
            command.ColorField = "COLOR_TYPE";
            command.Enable = true;
            actionDictGroup.Add(NavigationCommandHelper.Prepare(CommandTokenHelper.FromDescription(command)));

            // Archive list shares the main list's Context but has its own Reference, whose
            // '_archive' suffix contains the text DefineCommands looks for.
            command = new CommandDescription();
            command.Name = "Архив";
            command.Context = "IES.REGRESSION_ACTION";
            command.Reference = "IES.REGRESSION_ACTION_archive";
            command.ColorField = "COLOR_TYPE";
            command.Enable = true;
            // The condition is the opposite of the main list's, so a record moves from one list to
            // the other when its flag changes.
            command.Condition = new Criterion(REGRESSION_ACTION.siaIsArchive, new ConstOperand(true));
            // Added to the top group beside the main list, not to the dictionary subgroup.
            actionGroup.Add(NavigationCommandHelper.Prepare(CommandTokenHelper.FromDescription(command)));
        }

        /// <summary>
        /// Получить список обрабатываемых в этом модуле команд
        /// </summary>
        /// <returns>Список команд</returns>
        public override List<ProcessKey> GetProcessKeys()
        {
            // Starts from the base module's keys and appends 24 pairs: 22 form-opening pairs and
            // the two archive processes.
            List<ProcessKey> list = base.GetProcessKeys();
            // Every data name in this block has a case in Prepare's form switch; a name listed
            // here without a case would reach Prepare but open no form.
            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.REGRESSION_ACTION"));
            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.RA_VICTIM"));
            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.RA_SLUCH"));
            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.RA_OPLATA"));
            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.RA_REGACTION_SPEC_REGR_ISK"));
            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.RA_REGACTION_VID_DOC"));
            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.RA_REFEREE"));
            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.RA_DEFENDANT"));
            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.RA_EXECUTION"));
            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.RAD_VID_LEG"));
            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.RAD_PROC"));
            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.RAD_VID_DOC"));
            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.RAD_SUB_ISK"));
            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.RAD_SUD"));
            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.RAD_EXAM_REGR_ISK"));
            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.RAD_RES_REGR_ISK"));
            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.RAD_SPEC_REGR_ISK"));
            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.RAD_STATUS"));
            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.RAD_IST"));
            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.RAD_PROSE_OFF"));
            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.RAD_SERG_OFF"));
            list.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.RAD_LEG_NORM"));
            // Both archive processes are tied to the record data name, matching the casts to
            // REGRESSION_ACTION in Prepare and the check in DefineCommands.
            list.Add(new ProcessKey("DoArchive", "IES.REGRESSION_ACTION"));
            list.Add(new ProcessKey("UndoArchive", "IES.REGRESSION_ACTION"));

            return list;
        }

        /// <summary>
        /// Обработка технологических процессов
        /// </summary>
        /// <param name="process">Технологический процесс</param>
        /// <param name="processOutput">Выходная информация обработки технологического процесса</param>
        public override void Prepare(Process process, ProcessOutput processOutput)
        {
            // The form branch reads DataName from this cast, so it expects a BaseObject; the
            // archive branches cast process.Object directly to REGRESSION_ACTION instead.
            BaseObject displayedObj = process.Object as BaseObject;

            switch (process.Name)
            {
                #region COMMAND_OPEN_FORM

                case "COMMAND_OPEN_FORM":
                    {
                        Object context = process.GetParameter("Context");
                        IForm form = null;

                        // Record data names get their own form classes, while all dictionary data
                        // names share the generic AutoDataForm.
                        switch (displayedObj.DataName)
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

                        // When the data name matches no case, form stays null, no nested process
                        // is added, and SendOnServer is still set to false below.
                        if (form != null)
                        {
                            // The form gets the displayed object as its data and is handed back as
                            // a nested COMMAND_OPEN_FORM process that carries the form rather than
                            // the data object.
                            form.Data = displayedObj;
                            process.Add(new Process("COMMAND_OPEN_FORM", form));
                        }

                        process.SendOnServer = false;

                    }
                    break;

                #endregion

                #region DoArchive

                case "DoArchive":
                    // DefineCommands adds the DoArchive command only for REGRESSION_ACTION
                    // objects, which is what this cast expects.
                    REGRESSION_ACTION regActionA = (REGRESSION_ACTION)process.Object;
                    
                    // This flag is what the main and archive lists test through siaIsArchive.
                    regActionA.IsArchive.Value = (true);

                    // Looks up the status row whose text equals 'Закрыт'; Top = 1 limits the
                    // result to at most one row, so Count == 1 means a match and Count == 0 means
                    // none.
                    Query queryStateA = new Query("IES.RAD_STATUS") { Condition = new Criterion(RAD_STATUS.siaStatus, new ConstOperand("Закрыт")) };
                    queryStateA.Top = 1;
                    QueryResult statusesA = queryStateA.Run();

                    if (statusesA.Count == 1)
                    {
                        regActionA.RadStatus = (RAD_STATUS)statusesA[0];
                    }
                    else
                    {
                        // With no matching status the user decides: No returns without Save and
                        // with SendOnServer false; Yes goes on with the record's current RadStatus
                        // left unchanged.
                        if (MessageBox.Show("В справочнике отсутсвует статус 'Закрыт'. Иск будет отправлен в архив без присвоения статуса. Продолжить?", "Подтверждение", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        {
                            process.SendOnServer = false;
                            return;
                        }
                    }
                    // Save is called here on the client, and SendOnServer is then set to false
                    // after it.
                    regActionA.Save();
                    process.SendOnServer = false;
                    break;

                #endregion

                #region UndoArchive

                case "UndoArchive":
                    REGRESSION_ACTION regActionUa = (REGRESSION_ACTION)process.Object;
                    
                    regActionUa.IsArchive.Value = (false);

                    // Same lookup as in DoArchive, but for the 'В работе' status.
                    Query queryStateUa = new Query("IES.RAD_STATUS") { Condition = new Criterion(RAD_STATUS.siaStatus, new ConstOperand("В работе")) };
                    queryStateUa.Top = 1;
                    QueryResult statusesUa = queryStateUa.Run();

                    if (statusesUa.Count == 1)
                    {
                        regActionUa.RadStatus = (RAD_STATUS)statusesUa[0];
                    }
                    else
                    {
                        // No returns without Save, as in DoArchive.
                        if (MessageBox.Show("В справочнике отсутсвует статус 'В работе'. Иск будет возвращён из архива с пустым статусом. Продолжить?", "Подтверждение", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        {
                            process.SendOnServer = false;
                            return;
                        }
                        else
                        {
                            // Unlike DoArchive, Yes here clears RadStatus to null, so the restored
                            // record ends with no status instead of keeping the one it had in the
                            // archive.
                            regActionUa.RadStatus = null;
                        }
                    }
                    regActionUa.Save();
                    process.SendOnServer = false;
                    break;

                #endregion
            }
        }

        /// <summary>
        /// Модификация команд на навигационной панели (добавление и удаление команд и т.п.)
        /// </summary>
        /// <param name="collection">Коллекция команд</param>
        /// <param name="bo">Объект, связанный с командой</param>
        /// <param name="context">Контекст команды</param>
        /// <param name="requestType">Тип запроса данных для элемента дерева</param>
        public void DefineCommands(CommandCollection collection, BaseObject bo, string context, GEst.CommandsRequestType requestType)
        {
            // Only REGRESSION_ACTION objects are changed; the command collections of any other
            // object are left as they are.
            if (bo is REGRESSION_ACTION)
            {
                // Removes the command registered under BaseObject.NewObjectCommandName from these
                // records' commands.
                collection.RemoveByName(BaseObject.NewObjectCommandName);

                // With a null context neither archive command is added, though the new-object
                // command has already been removed.
                if (context != null)
                {
                    // A context containing 'archive' gets the undo command and any other gets the
                    // archive command; String.Contains compares ordinally and is case-sensitive.
                    // Example: 'IES.REGRESSION_ACTION_archive' contains it,
                    // 'IES.REGRESSION_ACTION' does not.
                    if (context.Contains("archive"))
                    {
                        // The process name given here must match the 'UndoArchive' case in Prepare
                        // and the key in GetProcessKeys.
                        collection.AddToAll(ProcessCommand.CreateForObject("Вернуть из архива", "UndoArchive"), null, null);
                    }
                    else
                    {
                        // The process name given here must match the 'DoArchive' case in Prepare
                        // and the key in GetProcessKeys.
                        collection.AddToAll(ProcessCommand.CreateForObject("В архив", "DoArchive"), null, null);
                    }
                }
            }

        }

        /// <summary>
        /// Обработчик запроса загрузки модуля
        /// </summary>
        /// <returns>Результат запроса</returns>
        public bool CanLoad()
        {
            // Permission to load comes solely from the shared access check; this module adds no
            // condition of its own.
            return GEst.Client.Utils.TryClientModuleAccess();
        }
    }
}
