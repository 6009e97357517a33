/*
 * Registers a client module for one journal of lawsuit records, its reference lists and an archive
 * view, and handles the commands that open their forms or move a record into or out of the
 * archive. ConfigureFeatures builds the menu links and names SetTreeLinks as a placement,
 * GetCommands declares which command and entity pairs the module answers, and ProcessCommand
 * handles them on the client. Archive and unarchive change the record, save it and stop the
 * command from reaching the server. Open-form falls through to a second switch that picks a form
 * class by the entity's class display name.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using IXRARIX.Entities;

using RaldaVia.Common;
using RaldaVia.Client;
using RaldaVia.Entities;
using RaldaVia.Expressions;

using PriteTra.Client.Configuration;
using PriteTra.UI.Common;


namespace IXRARIX.Client
{
    /// <summary>
    /// The category and name here are the same pair that IsLoaded passes to ClientModuleKey, so a
    /// change to one must be made in the other as well.
    /// </summary>
    [ClientModule(Category = "IES", Name = "RegressionActionClientModule")]
    class RegressionActionClientModule : ClientModuleBase
    {
        /// <summary>
        /// Модуль загружен.
        /// </summary>
        public static bool IsLoaded => PriteTra.Client.ClientModules.ClientModulesProcessor.IsModuleLoaded(new ClientModuleKey("IES", "RegressionActionClientModule"));

        /// <summary>
        /// The CommandPlacement refers to SetTreeLinks only by the string "SetTreeLinks", so
        /// renaming that method needs the string changed too; its first argument is also the key
        /// used to fetch the menu group below.
        /// </summary>
        public override void ConfigureFeatures(PriteTra.Client.ClientRolesForms.FeaturesCollection commands, Hashtable features)
        {
            #region Команды

            // Команда для звеньев меню:
            PriteTra.Client.Configuration.CommandPlacements.Add(new PriteTra.Client.ClientModules.CommandPlacement("Журнал \"Судебные иски\"", "SetTreeLinks", String.Empty));

            #region Главное меню
            // The indexer is given the same title as the CommandPlacement, so the links added to
            // this group are tied to that placement.
            FeaturesCollection mainmenu = commands["Журнал \"Судебные иски\""];
            // The Filter shows only records whose archive flag is false; the Archive link added at
            // the end of this region uses the same entity with the flag true and a second key that
            // contains the substring "archive", the substring SetTreeLinks looks for in its
            // context.
            mainmenu.Add(new LinkFeatureConfig("Судебное дело", "IES.REGRESSION_ACTION") { ShowInTreeLinks = true, ColorField = "COLOR_TYPE", Filter = REGRESSION_ACTION.siaIsArchive == false });
            // справочники:
            FeaturesCollection ss = mainmenu["Справочники"];
            ss.Add(new LinkFeatureConfig("Вид судебного процесса", "IES.RAD_VID_LEG") { ShowInTreeLinks = true });
            ss.Add(new LinkFeatureConfig("Порядок производства", "IES.RAD_PROC") { ShowInTreeLinks = true });
            ss.Add(new LinkFeatureConfig("Вид заявления/иного документа", "IES.RAD_VID_DOC") { ShowInTreeLinks = true });
            ss.Add(new LinkFeatureConfig("Предмет иска", "IES.RAD_SUB_ISK") { ShowInTreeLinks = true });
            ss.Add(new LinkFeatureConfig("Суд", "IES.RAD_SUD") { ShowInTreeLinks = true });
            // From here on each list also names COLOR_TYPE as its ColorField; the five lists above
            // do not set one.
            ss.Add(new LinkFeatureConfig("Стадия рассмотрения дела", "IES.RAD_EXAM_REGR_ISK") { ShowInTreeLinks = true, ColorField = "COLOR_TYPE" });
            ss.Add(new LinkFeatureConfig("Результат рассмотрения дела", "IES.RAD_RES_REGR_ISK") { ShowInTreeLinks = true, ColorField = "COLOR_TYPE" });
            ss.Add(new LinkFeatureConfig("Вид лица, учавствующего в деле", "IES.RAD_SPEC_REGR_ISK") { ShowInTreeLinks = true, ColorField = "COLOR_TYPE" });
            ss.Add(new LinkFeatureConfig("Сведения об истце", "IES.RAD_IST") { ShowInTreeLinks = true, ColorField = "COLOR_TYPE" });
            ss.Add(new LinkFeatureConfig("Прокуратура", "IES.RAD_PROSE_OFF") { ShowInTreeLinks = true, ColorField = "COLOR_TYPE" });
            ss.Add(new LinkFeatureConfig("Подразделения Федеральной службы судебных приставов", "IES.RAD_SERG_OFF") { ShowInTreeLinks = true, ColorField = "COLOR_TYPE" });
            ss.Add(new LinkFeatureConfig("Нормы", "IES.RAD_LEG_NORM") { ShowInTreeLinks = true, ColorField = "COLOR_TYPE" });
            ss.Add(new LinkFeatureConfig("Статус", "IES.RAD_STATUS") { ShowInTreeLinks = true, ColorField = "COLOR_TYPE" });
            // архив:
            mainmenu.Add(new LinkFeatureConfig("Архив", @"IES.REGRESSION_ACTION", @"IES.REGRESSION_ACTION_archive") { ShowInTreeLinks = true, ColorField = "COLOR_TYPE", Filter = REGRESSION_ACTION.siaIsArchive == true });
            #endregion
            #endregion
        }

        public override List<Pair<string, string>> GetCommands()
        {
            // Each pair is a command name and the entity name it applies to; the base list is kept
            // and extended rather than replaced.
            var list = base.GetCommands();
            list.Add(new Pair<string, string>(InternalCommands.COMMAND_OPEN_FORM, REGRESSION_ACTION.EntityName));
            list.Add(new Pair<string, string>(InternalCommands.COMMAND_OPEN_FORM, RA_VICTIM.EntityName));
            list.Add(new Pair<string, string>(InternalCommands.COMMAND_OPEN_FORM, RA_SLUCH.EntityName));
            list.Add(new Pair<string, string>(InternalCommands.COMMAND_OPEN_FORM, RA_OPLATA.EntityName));
            list.Add(new Pair<string, string>(InternalCommands.COMMAND_OPEN_FORM, RA_REGACTION_SPEC_REGR_ISK.EntityName));
            list.Add(new Pair<string, string>(InternalCommands.COMMAND_OPEN_FORM, RA_REGACTION_VID_DOC.EntityName));
            list.Add(new Pair<string, string>(InternalCommands.COMMAND_OPEN_FORM, RA_REFEREE.EntityName));
            list.Add(new Pair<string, string>(InternalCommands.COMMAND_OPEN_FORM, RA_DEFENDANT.EntityName));
            list.Add(new Pair<string, string>(InternalCommands.COMMAND_OPEN_FORM, RA_EXECUTION.EntityName));

            // The reference lists share the open-form command; ProcessCommand gives all thirteen
            // of them the same generic form.
            list.Add(new Pair<string, string>(InternalCommands.COMMAND_OPEN_FORM, RAD_VID_LEG.EntityName));
            list.Add(new Pair<string, string>(InternalCommands.COMMAND_OPEN_FORM, RAD_PROC.EntityName));
            list.Add(new Pair<string, string>(InternalCommands.COMMAND_OPEN_FORM, RAD_VID_DOC.EntityName));
            list.Add(new Pair<string, string>(InternalCommands.COMMAND_OPEN_FORM, RAD_SUB_ISK.EntityName));
            list.Add(new Pair<string, string>(InternalCommands.COMMAND_OPEN_FORM, RAD_SUD.EntityName));
            list.Add(new Pair<string, string>(InternalCommands.COMMAND_OPEN_FORM, RAD_EXAM_REGR_ISK.EntityName));
            list.Add(new Pair<string, string>(InternalCommands.COMMAND_OPEN_FORM, RAD_RES_REGR_ISK.EntityName));
            list.Add(new Pair<string, string>(InternalCommands.COMMAND_OPEN_FORM, RAD_SPEC_REGR_ISK.EntityName));
            list.Add(new Pair<string, string>(InternalCommands.COMMAND_OPEN_FORM, RAD_STATUS.EntityName));
            list.Add(new Pair<string, string>(InternalCommands.COMMAND_OPEN_FORM, RAD_IST.EntityName));
            list.Add(new Pair<string, string>(InternalCommands.COMMAND_OPEN_FORM, RAD_PROSE_OFF.EntityName));
            list.Add(new Pair<string, string>(InternalCommands.COMMAND_OPEN_FORM, RAD_SERG_OFF.EntityName));
            list.Add(new Pair<string, string>(InternalCommands.COMMAND_OPEN_FORM, RAD_LEG_NORM.EntityName));

            // The archive commands are declared only for the main record entity, matching the only
            // type SetTreeLinks offers them for.
            list.Add(new Pair<string, string>(REGRESSION_ACTION.COMMAND_DO_ARCHIVE, REGRESSION_ACTION.EntityName));
            list.Add(new Pair<string, string>(REGRESSION_ACTION.COMMAND_UNDO_ARCHIVE, REGRESSION_ACTION.EntityName));
            return list;
        }

        public override void ProcessCommand(Process process, ProcessOutput processOutput)
        {
            // Used only on the open-form path, after the first switch breaks instead of returning.
            var entity = (process.Object as BusinessObject);
            switch (process.Name)
            {
                // Only this case breaks out of the switch, so only open-form reaches the
                // form-selection code below; every other case returns.
                case InternalCommands.COMMAND_OPEN_FORM:
                    break;

                case REGRESSION_ACTION.COMMAND_DO_ARCHIVE:
                    {
                        var obj = process.Object as REGRESSION_ACTION;
                        // The flag is set before the status lookup; the record is saved only after
                        // the lookup succeeds or the user agrees to go on.
                        obj.IsArchive.Value = true;
                        
                        var pf3 = new ProcessFilter3(RAD_STATUS.EntityName, RAD_STATUS.siaStatus == "Закрыт");
                        // MaxCount caps the query at one row, so a count of exactly one means a
                        // status with that text exists and zero means it does not.
                        pf3.MaxCount = 1;
                        var closed = pf3.Execute();
                        
                        if (closed.Count == 1)
                        {
                            obj.RadStatus = closed.First() as RAD_STATUS;
                        }
                        else
                        {
                            // Answering No cancels without saving and without sending the command
                            // to the server.
                            if (MessageBox.Show($"В справочнике отсутсвует статус 'Закрыт'. Иск будет отправлен в архив без присвоения статуса. Продолжить?", "Подтверждение", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                            {
                                process.SendOnServer = false;
                                return;
                            }
                        }

                        // The record is saved here on the client and SendOnServer is cleared, so
                        // the server never receives this command.
                        obj.Save();
                        process.SendOnServer = false;
                        return;
                    }

                case REGRESSION_ACTION.COMMAND_UNDO_ARCHIVE:
                    {
                        var obj = process.Object as REGRESSION_ACTION;
                        // Mirrors the archive case, but looks up a different status text and, when
                        // it is missing, clears the status instead of leaving it unchanged.
                        obj.IsArchive.Value = false;

                        var pf3 = new ProcessFilter3(RAD_STATUS.EntityName, RAD_STATUS.siaStatus == "В работе");
                        pf3.MaxCount = 1;
                        var opened = pf3.Execute();
                        
                        if (opened.Count == 1)
                        {
                            obj.RadStatus = opened.First() as RAD_STATUS;
                        }
                        else
                        {
                            if (MessageBox.Show($"В справочнике отсутсвует статус 'В работе'. Иск будет возвращён из архива с пустым статусом. Продолжить?", "Подтверждение", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                            {
                                process.SendOnServer = false;
                                return;
                            }
                            // Unlike the archive path, the old status is explicitly removed so the
                            // record does not come back from the archive still showing its
                            // previous status.
                            obj.RadStatus = null;
                        }

                        obj.Save();
                        process.SendOnServer = false;
                        return;
                    }

                // Any other command returns here without touching SendOnServer, so its existing
                // value stays as it was.
                default:
                    return;
            }
            var context = process.GetParameter("Context") as string;
            var form = default(IForm);
            var display_name = entity.GetClassInfo().ClassDisplayName;
            // The class display name is compared with each EntityName constant; for example a
            // REGRESSION_ACTION object gets RegressionActionForm, while every reference list
            // entity gets AutoDataForm.
            switch (display_name)
            {
                case REGRESSION_ACTION.EntityName: form = new RegressionActionForm(); break;
                case RA_VICTIM.EntityName: form = new RaVictimForm(); break;
                case RA_SLUCH.EntityName: form = new RaSluchForm(); break;
                case RA_OPLATA.EntityName: form = new RaOplataForm(); break;
                case RA_REGACTION_SPEC_REGR_ISK.EntityName: form = new RaRegactionSpecRegrIskForm(); break;
                case RA_REGACTION_VID_DOC.EntityName: form = new RaRegactionVidDocForm(); break;
                case RA_REFEREE.EntityName: form = new RaRefereeForm(); break;
                case RA_DEFENDANT.EntityName: form = new RaDefendantForm(); break;
                case RA_EXECUTION.EntityName: form = new RaExecutionForm(); break;
                case RAD_VID_LEG.EntityName:
                case RAD_PROC.EntityName:
                case RAD_VID_DOC.EntityName:
                case RAD_SUB_ISK.EntityName:
                case RAD_SUD.EntityName:
                case RAD_EXAM_REGR_ISK.EntityName:
                case RAD_RES_REGR_ISK.EntityName:
                case RAD_SPEC_REGR_ISK.EntityName:
                case RAD_STATUS.EntityName:
                case RAD_IST.EntityName:
                case RAD_PROSE_OFF.EntityName:
                case RAD_SERG_OFF.EntityName:
                case RAD_LEG_NORM.EntityName: form = new AutoDataForm(); break;
            }
            // A display name that matches no case leaves form null, so nothing is opened, but
            // SendOnServer is still cleared below.
            if (form != null)
            {
                form.Data = entity;
                // The chosen form, bound to the entity, is carried by a child open-form process
                // added to the current one.
                process.Add(new Process(InternalCommands.COMMAND_OPEN_FORM, form));
            }
            process.SendOnServer = false;
        }

        public void SetTreeLinks(FeaturesCollection collection, BusinessObject bo, string context, RequestType requestType)
        {
            // Tree links are added only for the main record type; any other object gets no links
            // from this method.
            if (!(bo is REGRESSION_ACTION)) return;
            collection.Add(InternalCommands.COMMAND_OPEN_FORM);
            // With a null context only the open-form link is added and no archive item appears;
            // the Contains test is case-sensitive, so for example a context of
            // "IES.REGRESSION_ACTION_archive" yields the undo-archive item and any context without
            // "archive" yields the archive item.
            if (context != null)
            {
                if (context.Contains("archive"))
                    collection.Add(new FeatureConfig("Вернуть из архива", REGRESSION_ACTION.COMMAND_UNDO_ARCHIVE));
                else
                    collection.Add(new FeatureConfig("В архив", REGRESSION_ACTION.COMMAND_DO_ARCHIVE));
            }
        }

        /// <summary>
        /// Returns whatever Utils.TryClientModuleAccess reports; this method adds no checks of its
        /// own.
        /// </summary>
        public bool TryLoad()
        {
            return Utils.TryClientModuleAccess();
        }
    }
}
