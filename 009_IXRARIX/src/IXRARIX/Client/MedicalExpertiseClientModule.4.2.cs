/*
 * Builds the menu commands the client shows for medical expertise objects, requests, request
 * items, acts and accounts. A single method looks at the business object's runtime type, the
 * context string and whether the request type is EntireSelect, then adds, removes or clears
 * commands in the collection it is given. Several branches return early, so the order of the type
 * checks decides which later blocks an object reaches. The archive block at the top does not
 * return, so its command is added before any type-specific ones. Per-item choices read flags on
 * the request item, its request, its linked acts and module settings such as MultiEKMP and
 * CanAddMEKfeature.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using RaldaVia.Client;
using RaldaVia.Client.DbControls.ItemReports;
using RaldaVia.Client.DIC;
using RaldaVia.Client.DbControls;
using RaldaVia.Common;
using RaldaVia.Common.Personal;
using RaldaVia.Common.DbLayer;
using RaldaVia.DbExpressions;
using RaldaVia.Entities;
using RaldaVia.GuiFramework;
using RaldaVia.Security;
using RaldaVia.SDProcessing;
using IXRARIX.Entities;
using RaldaVia.Expressions;
using RaldaVia.WebEtc;
using RaldaVia.WinFormsControls.DataControls;
using RaldaVia.WinFormsControls.Controls;
using RaldaVia.WinFormsControls.ModuleExtensions;
using RaldaVia.WinFormsControls.Utils;
using RaldaVia.Reporting;

namespace IXRARIX.Client
{
    partial class MedicalExpertiseClientModule : ClientModuleBase, IMenuCommandsDefiner, IMedicalExpertise, IDefineCommands
    {
        #region IMenuCommandsDefiner Members
        /// <summary>
        /// Works only by changing the collection it is given. For the same object, the result
        /// depends on bo's type, the context and requestType, and in single-object mode also on the
        /// object's stored state. Most type blocks end with a return, so the order of the checks
        /// below decides which commands an object receives.
        /// </summary>
        public void DefineCommands(CommandCollection collection, BusinessObject bo, string context, CommandRequestType requestType)
        {
            var coco = CompanySettingsHolder.CurrentHolder.CompanySettingsCollection[0];
            // Archive commands go first and this block does not return. A MEDICAL_REQUEST gets "В
            // архив" here and then its print commands further down. A MEDICAL_ACT also goes on to
            // the act block.
            if ((bo is MEDICAL_EXPERTISE || bo is MEDICAL_REQUEST || bo is MEDICAL_ACT || bo is MAIN_MEDICAL_ACT))
            {
                // With an EntireSelect request no object state is read. Only the context decides:
                // a context containing "archive" offers the return command, and any other context,
                // including null, offers archiving.
                if (requestType == CommandRequestType.EntireSelect)
                {
                    if (context != null && context.Contains("archive"))
                    {
                        collection.AddToMenu(new Command("Вернуть из архива", "UndoArchive"), null, null);
                    }
                    else
                    {
                        collection.AddToMenu(new Command("В архив", "DoArchive"), null, null);
                    }
                }
                else
                {
                    // IsArchive is read by property name, not through a typed member. Null or a
                    // boolean false counts as not archived. Any other value, including a non-bool
                    // one, leads to the else branch and offers "Вернуть из архива".
                    object isarch = bo.GetVal(new PropertyName("IsArchive"));
                    if (isarch == null || ((isarch is bool) && ((bool)isarch == false)))
                    {
                        // Among the four archivable types, only MEDICAL_ACT has an extra rule: it
                        // can be archived only once IsConfirm is set and true. An unconfirmed or
                        // unset act gets no archive command at all.
                        var act = bo as MEDICAL_ACT;
                        if (act != null)
                        {
                            if (act.IsConfirm.IsInitialized() && act.IsConfirm == true)
                                collection.AddToMenu(new Command("В архив", "DoArchive"), null, null);
                        }
                        else
                            collection.AddToMenu(new Command("В архив", "DoArchive"), null, null);
                    }
                    else
                    {
                        collection.AddToMenu(new Command("Вернуть из архива", "UndoArchive"), null, null);
                    }
                }
            }
            // Accounts in the "reestrselect" context lose Add and Delete and gain a selection
            // command. That selection branch does not return, so an OMS_SCHET in that context
            // keeps going past this block.
            if (bo is SCHET)
            {
                if (context == "reestrselect")
                {
                    collection.Remove(CommandsEnum.Add);
                    collection.Remove(CommandsEnum.Delete);
                    collection.AddToMenu(new Command("Отобрать", "SelectReestrs"), null, null);
                }
                // This reads the current user's branch company type with no null checks on the
                // chain. When the company type is SMO, an OMS_SCHET outside "reestrselect" gets
                // the summary-act unload group and returns at once.
                if (bo is OMS_SCHET && context != "reestrselect" && LocalConfiguration.CurrentUser.Branch.Company.CompanyType == CompanyType.SMO)
                {
                    collection.AddToMenuAsGroup(new Command("Выгрузить сводный акт", "unloadSchetAct"), null, null);
                    return;
                }
            }
            else if (bo is SCHET_SLUCH_ACCOMPLISHED || bo is SCHET_SLUCH)
            {
                // In the two item-selection contexts, every command already in the collection is
                // cleared. Only select, unselect and open remain, and the method returns, so the
                // re-expertise check below never sees these contexts.
                if (context == "meditem" || context == "ambmeditem")
                {
                    collection.Clear();
                    collection.AddToMenu(new Command("Отобрать", "SelectItem"), null, null);
                    collection.AddToMenu(new Command("Отменить отбор", "UnSelectItem"), null, null);
                    collection.AddToMenu(new Command("Открыть", CommandsEnum.OpenForm), "RaldaVia.Client", "RaldaVia.Client.DbControls.Icons.Properties.ico");
                    return;
                }
            }
            // This is reached for SCHET_SLUCH_ACCOMPLISHED only when the context was not one of
            // the two selection contexts above. context.Equals is guarded by the null check, and
            // ReExpertiseContext is compared by value.
            if (bo is SCHET_SLUCH_ACCOMPLISHED && context != null && context.Equals(ReExpertiseContext))
            {
                collection.AddToMenu(new Command("Отобрать", "AddToReExpertise"), null, null);
                return;
            }
            // Requests get their four print and report commands, each with an icon from the
            // IES.Client resources. Because of the return, nothing after this runs for a
            // MEDICAL_REQUEST.
            if (bo is MEDICAL_REQUEST)
            {
                collection.AddToMenu(new Command("Печать заявки", "printRequest"), "IES.Client", "IES.Client.Resources.Printer.ico");
                collection.AddToMenu(new Command("Реестр к заявке", "printRequestReestr"), "IES.Client", "IES.Client.Resources.Wordpad.ico");
                collection.AddToMenu(new Command("Экспертное заключение", "printExpertReport"), "IES.Client", "IES.Client.Resources.propertiesORoptions.ico");
                collection.AddToMenu(new Command("Акты по страховым случаям", "printMedicalPersonReport"), "IES.Client", "IES.Client.Resources.user.ico");
                return;
            }
            // Expert links on a request become read-only in the menu: Add, Delete and Properties
            // are removed and nothing is added.
            if (bo is MEDICAL_REQUEST_EXPERT)
            {
                collection.Remove(CommandsEnum.Add);
                collection.Remove(CommandsEnum.Delete);
                collection.Remove(CommandsEnum.Properties);
                return;
            }
            if (bo is MEDICAL_REQUEST_ITEM || bo is MEDICAL_REQUEST_SUBITEM)
            {
                // The null coalescing means a null context never matches, which keeps the
                // StartsWith calls below safe. Items shown in any other context skip this whole
                // block and get no commands from this method.
                if ((context ?? "").EndsWith("IES.MEDICAL_REQUEST"))
                {
                    collection.Remove(CommandsEnum.Add);
                    collection.Remove(CommandsEnum.Properties);
                    // command stays null unless CanReExpertise is set. It then holds the toggle
                    // looked up by its caption. Later, comparison-result subcommands are attached
                    // to it, but only when it is non-null.
                    CommandCollection command = null;
                    if (CanReExpertise)
                    {
                        collection.Add(new ToggleCommand("Результат сравнения") { Checked = true });
                        command = collection.GetByKey("Результат сравнения");
                    }
                    if (requestType == CommandRequestType.EntireSelect)
                    {
                        //режим групп команд
                        if (context.StartsWith("МЭЭ"))
                        {
                            // In group mode the commands are added without checking any item's
                            // flags or acts. The context prefix alone picks which expertise kind's
                            // commands appear.
                            collection.AddToMenuAsGroup(new Command("Факт проведения МЭЭ", CommandsEnum.IS_MEE), null, null);
                            var markOffenseCommand = new Command("Нарушения МЭЭ", MARKING_OFFENSE);
                            collection.AddToMenuAsGroup(markOffenseCommand, null, null);
                        }
                        if (context.StartsWith("ЭКМП"))
                        {
                            collection.AddToMenuAsGroup(new Command("Факт проведения ЭКМП", CommandsEnum.IS_EKMP), null, null);

                            // The multi-ЭКМП facts command appears in group mode only when the
                            // MultiEKMP setting is on.
                            if (MultiEKMP)
                            {
                                var command1 = new Command("Факты МД ЭКМП", CommandsEnum.MDE_EKMP_FACT);
                                collection.AddToMenuAsGroup(command1, null, null);
                            }
                            var mark = new Command("Ввод результатов ЭКМП", MARKING_OFFENSE);
                            collection.AddToMenuAsGroup(mark, null, null);
                        }
                        // The МЭК commands need both the context prefix and the CanAddMEKfeature
                        // setting. A МЭК context without that setting gets none of them.
                        if (context.StartsWith("МЭК") && CanAddMEKfeature)
                        {
                            var command2 = new Command("Нарушения п.МЭК", MARKING_OFFENSE);
                            collection.AddToMenuAsGroup(command2, null, null);
                            collection.AddToMenuAsGroup(new Command("Факт проведения п.МЭК", CommandsEnum.IS_MEK), null, null);
                        }

                        // The extension helper is called once with each item type, and each call
                        // uses its own command key, so the delete-errors command is tied to the
                        // type of bo.
                        MedicalExpertiseClientModuleExtensions.AddToMenuCommandWithType<MEDICAL_REQUEST_ITEM>(bo, "Удалить нарушения", "DeleteMedicalRequestItemErrors", collection, null, null);
                        MedicalExpertiseClientModuleExtensions.AddToMenuCommandWithType<MEDICAL_REQUEST_SUBITEM>(bo, "Удалить нарушения", "DeleteMedicalRequestSubItemErrors", collection, null, null);

                        collection.AddToMenuAsGroup(new Command("Удалить случай из заявки и отбора", "DeleteRequestItemAndMedicalExpertiseItem"), null, null);

                        // Unlike the account and act checks, this lookup guards against a null
                        // branch, a null company and an unset company type before it compares with
                        // TFOMS.
                        BRANCH branch = LocalConfiguration.CurrentBrunch;
                        if (branch != null && branch.Company != null && branch.Company.CompanyType.IsInitialized() && branch.Company.CompanyType == CompanyType.TFOMS)
                        {
                            collection.AddToMenuAsGroup(new Command("Указание ошибки СМО", "SelectSMOError"), null, null);
                            collection.AddToMenuAsGroup(new Command("Удаление ошибки СМО", "DeleteSMOError"), null, null);
                        }

                        collection.AddToMenuAsGroup(new Command("Указать эксперта", "SelectExpert"), null, null);
                        collection.AddToMenuAsGroup(new Command("Заключение эксперта", "SetExpertСonclusion"), null, null);

                        collection.AddToMenuAsGroup(new Command("Отметить как обработанный", "SetIsProcessed"), null, null);
                        collection.AddToMenuAsGroup(new Command("Отметить как не обработанный", "UnSetIsProcessed"), null, null);
                        if (MedicalExpertiseQualityClientModule.IsLoaded)
                        {
                            Command quality = new Command("Критерии качества", "QualityAnswer");
                            quality.ListenCtrlKey = true;
                            collection.AddToMenuAsGroup(quality, null, null);
                        }
                    }
                    else
                    {
                        // From here on, every per-object decision goes through mri, which is
                        // resolved from bo whether bo is an item or a sub-item. mri is used
                        // without a null check.
                        MEDICAL_REQUEST_ITEM mri = this.GetMedicalRequestItem(bo);

                        // The flag stays false when the request has no linked expertise. Otherwise
                        // it takes the folder's IsReexpertise value through a bool cast. When it
                        // is true, the МЭЭ, ЭКМП single-mode and МЭК fact and error commands are
                        // all skipped.
                        bool isReexpObtainedMed = false;
                        if (mri.MedicalRequest.MedicalExpertise != null)
                        {
                            isReexpObtainedMed = (bool)mri.MedicalRequest.MedicalExpertise.MedicalExpertiseFolder.IsReexpertise;
                        }

                        // A multi-ЭКМП request seen while the MultiEKMP setting is off gets no
                        // per-item commands. Because this return exits the whole method, it also
                        // skips the description and open-card commands added at the end.
                        if (!MultiEKMP && mri.MedicalRequest.IsMultiEKMP.IsInitialized() && mri.MedicalRequest.IsMultiEKMP == true)
                            return;

                        // hasSUMP is true when the linked accomplished case has SUMP set and above
                        // zero. For an item the case is read directly, and for a sub-item it is
                        // read through its parent item. For example, SUMP 0 leaves it false, and
                        // the error-entry commands then appear only if
                        // CanAddMedicalErrorWithZeroSump is set.
                        bool hasSUMP = false;

                        MEDICAL_REQUEST_ITEM mi = bo as MEDICAL_REQUEST_ITEM;
                        if (mi != null && mi.SchetSluchAccomplished.SUMP.IsInitialized() && mi.SchetSluchAccomplished.SUMP > 0)
                        {
                            hasSUMP = true;
                        }
                        else
                        {
                            MEDICAL_REQUEST_SUBITEM ms = bo as MEDICAL_REQUEST_SUBITEM;
                            if (ms != null && ms.MedicalRequestItem.SchetSluchAccomplished.SUMP.IsInitialized() && ms.MedicalRequestItem.SchetSluchAccomplished.SUMP > 0)
                            {
                                hasSUMP = true;
                            }
                        }

                        if (context.StartsWith("МЭЭ") && !isReexpObtainedMed)
                        {
                            // The fact and error commands for МЭЭ are offered only while there is
                            // no МЭЭ act, or while that act's IsConfirm is unset or false.
                            if (mri.MedicalActMEE == null ||
                                !mri.MedicalActMEE.IsConfirm.IsInitialized() ||
                                ((bool)mri.MedicalActMEE.IsConfirm).Equals(false))
                            {
                                if (!mri.MedicalRequest.IsMultiEKMP == true)
                                {
                                    // The fact toggle appears only when the item has no error with
                                    // sanction type 0 and no medical act of any kind. Its check
                                    // mark mirrors the current IsMEE value.
                                    if (mri.MedicalErrors.Count(me => object.Equals(me.GetVal(MEDICAL_ERROR.sichSanctionType), 0)) == 0 && !IsExistAnyMedicalAct(mri))
                                    {
                                        collection.AddToMenuAsGroup(new Command("Факт проведения МЭЭ", CommandsEnum.IS_MEE) { IsChecked = mri.IsMEE == true }, null, null);
                                    }
                                    if (hasSUMP || CanAddMedicalErrorWithZeroSump)
                                    {
                                        // Error entry needs the МЭЭ fact already marked true and
                                        // ExistsErr(mri) to return false. Marking the fact is
                                        // therefore a step that must come before this command
                                        // shows up.
                                        if (mri.IsMEE == true && !ExistsErr(mri))
                                        {
                                            Command command1 = new Command("Нарушения МЭЭ", MARKING_OFFENSE);
                                            collection.AddToMenuAsGroup(command1, null, null);
                                        }
                                    }
                                }
                            }
                        }

                        if (context.StartsWith("ЭКМП"))
                        {
                            if (!isReexpObtainedMed)
                            {
                                if (mri.MedicalActEKMP == null ||
                                    !mri.MedicalActEKMP.IsConfirm.IsInitialized() ||
                                    ((bool)mri.MedicalActEKMP.IsConfirm).Equals(false))
                                {
                                    // Here an unset IsMultiEKMP counts the same as false, both in
                                    // this check and at the multi-ЭКМП check below.
                                    if (mri.MedicalErrors.Count(me => object.Equals(me.GetVal(MEDICAL_ERROR.sichSanctionType), 1)) == 0 && !(mri.MedicalRequest.IsMultiEKMP == true) && !IsExistAnyMedicalAct(mri))
                                    {
                                        collection.AddToMenuAsGroup(new Command("Факт проведения ЭКМП", CommandsEnum.IS_EKMP) { IsChecked = mri.IsEKMP == true }, null, null);
                                    }

                                    // Error entry is reachable in two ways: the single ЭКМП fact
                                    // is true, or the request is multi-ЭКМП and already has at
                                    // least one MD fact. For example, a multi request with zero
                                    // MDEKMPFacts and IsEKMP unset gets no "Ввод результатов
                                    // ЭКМП".
                                    if (hasSUMP || CanAddMedicalErrorWithZeroSump)
                                    {
                                        if (mri.IsEKMP == true || (mri.MedicalRequest.IsMultiEKMP == true && mri.MDEKMPFacts.Count > 0))
                                        {
                                            if (!ExistsErr(mri) && !IsExistAnyMedicalAct(mri))
                                            {
                                                Command command1 = new Command("Ввод результатов ЭКМП", MARKING_OFFENSE);
                                                collection.AddToMenuAsGroup(command1, null, null);
                                            }
                                        }
                                    }
                                }
                            }

                            // This check sits outside the re-expertise guard. A multi-ЭКМП request
                            // with an unconfirmed or missing ЭКМП act therefore offers the MD
                            // facts command even for re-expertise items.
                            if (mri.MedicalActEKMP == null ||
                                    !mri.MedicalActEKMP.IsConfirm.IsInitialized() ||
                                    ((bool)mri.MedicalActEKMP.IsConfirm).Equals(false))
                            {
                                if (mri.MedicalRequest.IsMultiEKMP == true)
                                {
                                    Command command1 = new Command("Факты МД ЭКМП", CommandsEnum.MDE_EKMP_FACT);
                                    command1.ListenCtrlKey = true;
                                    collection.AddToMenuAsGroup(command1, null, null);
                                }
                            }
                        }

                        // The МЭК block adds the CanAddMEKfeature setting to the usual
                        // re-expertise and act checks.
                        if (context.StartsWith("МЭК") && !isReexpObtainedMed && CanAddMEKfeature)
                        {
                            if (mri.MedicalActMEK == null ||
                                    !mri.MedicalActMEK.IsConfirm.IsInitialized() ||
                                    ((bool)mri.MedicalActMEK.IsConfirm).Equals(false))
                            {
                                if (!mri.MedicalRequest.IsMultiEKMP == true && !IsExistAnyMedicalAct(mri))
                                {
                                    // The МЭК fact toggle is hidden once an error with sanction
                                    // type 2 exists. This mirrors the type 0 and type 1 counts
                                    // used for МЭЭ and ЭКМП.
                                    if (mri.MedicalErrors.Count(me => object.Equals(me.GetVal(MEDICAL_ERROR.sichSanctionType), 2)) == 0)
                                        collection.AddToMenuAsGroup(new Command("Факт проведения п.МЭК", CommandsEnum.IS_MEK) { IsChecked = mri.IsMEK == true }, null, null);
                                    if (hasSUMP || CanAddMedicalErrorWithZeroSump)
                                    {
                                        // ExistsErr is called here with false as its second
                                        // argument, while the МЭЭ and ЭКМП checks call it with the
                                        // item alone.
                                        if (mri.IsMEK == true && !ExistsErr(mri, false))
                                        {
                                            Command command1 = new Command("Нарушения п.МЭК", MARKING_OFFENSE);
                                            collection.AddToMenuAsGroup(command1, null, null);
                                        }
                                    }
                                }
                            }
                        }
                        // Exactly one command of the processed pair is offered, based on whether a
                        // Worker is assigned. Group mode, by contrast, offers both.
                        if (mri.Worker != null)
                        {
                            collection.AddToMenuAsGroup(new Command("Отметить как не обработанный", "UnSetIsProcessed"), null, null);
                        }
                        else
                        {
                            collection.AddToMenuAsGroup(new Command("Отметить как обработанный", "SetIsProcessed"), null, null);
                        }

                        // Comparison-result commands are attached to the toggle only for items
                        // that came from a re-expertise, when the toggle exists and
                        // ReExpCompareResult is still unset.
                        if (isReexpObtainedMed && command != null && !mri.ReExpCompareResult.IsInitialized())
                        {
                            GetReExpCompareResultCommands(command, mri);
                        }

                        // Deleting errors or the whole case is offered only while no medical act
                        // exists for the item. The item type then picks which of the two
                        // delete-errors keys is used.
                        if (!IsExistAnyMedicalAct(mri))
                        {
                            if (bo is MEDICAL_REQUEST_ITEM)
                            {
                                collection.AddToMenuAsGroup(new Command("Удалить нарушения", CommandsEnum.DeleteMedicalRequestItemErrors), null, null);
                            }
                            else if (bo is MEDICAL_REQUEST_SUBITEM)
                            {
                                collection.AddToMenuAsGroup(new Command("Удалить нарушения", CommandsEnum.DeleteMedicalRequestSubItemErrors), null, null);

                            }
                        }
                        if (!IsExistAnyMedicalAct(mri))
                        {
                            collection.AddToMenuAsGroup(new Command("Удалить случай из заявки и отбора", "DeleteRequestItemAndMedicalExpertiseItem"), null, null);
                        }

                        // Expert selection and the expert conclusion are offered only after at
                        // least one of the МЭК, МЭЭ or ЭКМП facts is true.
                        if (mri.IsMEK == true || mri.IsMEE == true || mri.IsEKMP == true)
                        {
                            collection.AddToMenuAsGroup(new Command("Указать эксперта", "SelectExpert"), null, null);
                            collection.AddToMenuAsGroup(new Command("Заключение эксперта", "SetExpertСonclusion"), null, null);
                        }

                        BRANCH branch = LocalConfiguration.CurrentBrunch;
                        if (branch != null && branch.Company != null && branch.Company.CompanyType.IsInitialized() && branch.Company.CompanyType == CompanyType.TFOMS)
                        {
                            collection.AddToMenuAsGroup(new Command("Указание ошибки СМО", "SelectSMOError"), null, null);
                            // The SMO error can be removed only when SmoStrafOsn is already set.
                            // The command to set an SMO error is always offered to TFOMS branches.
                            if (mri.SmoStrafOsn.IsInitialized())
                            {
                                collection.AddToMenuAsGroup(new Command("Удаление ошибки СМО", "DeleteSMOError"), null, null);
                            }
                        }

                        // Quality criteria need a MEDICAL_REQUEST_ITEM rather than a sub-item, the
                        // quality module loaded, a non-null QualityQuestionGroup read by property
                        // name, and no existing act.
                        if (bo is MEDICAL_REQUEST_ITEM && MedicalExpertiseQualityClientModule.IsLoaded && ((MEDICAL_REQUEST_ITEM)mri).GetVal(new PropertyName("QualityQuestionGroup")) != null)
                        {
                            if (!IsExistAnyMedicalAct(mri))
                            {
                                Command quality = new Command("Критерии качества", "QualityAnswer");
                                quality.ListenCtrlKey = true;
                                collection.AddToMenuAsGroup(quality, null, null);
                            }
                        }
                    }
                    // These two commands are added in both group and single mode for any item that
                    // got this far, and then the method returns.
                    collection.AddToMenuAsGroup(new Command("Описание нарушения", CommandsEnum.WriteDescription), null, null);
                    collection.AddToMenu(new Command("Открыть карту", CommandsEnum.OpenForm), null, null);
                    return;
                }
            }
            else if (bo is MEDICAL_ACT)
            {
                // Acts always get the print command. In EntireSelect mode every act command is
                // added without looking at the act's confirmation or worker.
                collection.AddToMenu(new Command("Печать", "printAct"), "IES.Client", "IES.Client.Resources.Printer.ico");
                var act = (MEDICAL_ACT)bo;
                if (requestType == CommandRequestType.EntireSelect)
                {
                    collection.AddToMenu(new Command("Открыть", "openAct"), "IES.Client", "IES.Client.Resources.PageUp.ico");
                    collection.AddToMenu(new Command("Закрыть акт", "closeAct"), "IES.Client", "IES.Client.Resources.ProtectForm.ico");
                    collection.AddToMenuAsGroup(new Command("Выгрузить", "unloadAct"), null, null);
                    collection.AddToMenu(new Command("Проставить признак отправки акта экспертизы", "SetIsSended"), null, null);
                    collection.AddToMenu(new Command("Убрать признак отправки акта экспертизы", "UnSetIsSended"), null, null);
                    // The pay-date command depends on the current user's company being SMO. That
                    // chain is read without null checks.
                    if (LocalConfiguration.CurrentUser.Branch.Company.CompanyType == CompanyType.SMO)
                    {
                        collection.AddToMenu(new Command("Указать дату оплаты", "SetDateOfPay"), null, null);
                    }
                    collection.AddToMenu(new Command("Заявка к акту", "GoToRequest"), null, null);
                }
                else
                {
                    // Only confirmed acts can have a pay date set, be unloaded or have the sent
                    // mark toggled. Which mark is offered depends on whether a Worker is assigned.
                    if (act.IsConfirm.IsInitialized() && act.IsConfirm == true)
                    {
                        if (LocalConfiguration.CurrentUser.Branch.Company.CompanyType == CompanyType.SMO)
                        {
                            collection.AddToMenu(new Command("Указать дату оплаты", "SetDateOfPay"), null, null);
                        }
                        collection.AddToMenuAsGroup(new Command("Выгрузить", "unloadAct"), null, null);
                        if (act.Worker != null)
                            collection.AddToMenu(new Command("Убрать признак отправки акта экспертизы", "UnSetIsSended"), null, null);
                        else
                            collection.AddToMenu(new Command("Проставить признак отправки акта экспертизы", "SetIsSended"), null, null);
                    }

                    // When WorkWithMainMedicalAct is off, a confirmed act can be reopened only
                    // with the local admin module loaded, and an unconfirmed or unset act can be
                    // closed. So a confirmed act without that module gets neither command. When
                    // the setting is on, Delete is removed and neither command is added.
                    if (!WorkWithMainMedicalAct)
                    {
                        if (act.IsConfirm.IsInitialized() && act.IsConfirm == true && LocalAdminClientModule.IsLoaded)
                            collection.AddToMenu(new Command("Открыть", "openAct"), "IES.Client", "IES.Client.Resources.PageUp.ico");
                        else if (!act.IsConfirm.IsInitialized() || act.IsConfirm == false)
                            collection.AddToMenu(new Command("Закрыть акт", "closeAct"), "IES.Client", "IES.Client.Resources.ProtectForm.ico");
                    }
                    else
                    {
                        collection.Remove(CommandsEnum.Delete);
                    }
                    collection.AddToMenu(new Command("Заявка к акту", "GoToRequest"), null, null);
                }
                return;
            }
            else if (bo is MAIN_MEDICAL_ACT)
            {
                // Main acts follow the same rules as acts, with their own print key. The
                // WorkWithMainMedicalAct check is absent here, so open and close always follow the
                // confirmation state and Delete is kept.
                collection.AddToMenu(new Command("Печать", "printMainAct"), "IES.Client", "IES.Client.Resources.Printer.ico");
                if (requestType == CommandRequestType.EntireSelect)
                {
                    collection.AddToMenu(new Command("Открыть", "openAct"), "IES.Client", "IES.Client.Resources.PageUp.ico");
                    collection.AddToMenu(new Command("Закрыть акт", "closeAct"), "IES.Client", "IES.Client.Resources.ProtectForm.ico");
                    collection.AddToMenuAsGroup(new Command("Выгрузить", "unloadAct"), null, null);
                    collection.AddToMenu(new Command("Проставить признак отправки акта экспертизы", "SetIsSended"), null, null);
                    collection.AddToMenu(new Command("Убрать признак отправки акта экспертизы", "UnSetIsSended"), null, null);
                    if (LocalConfiguration.CurrentUser.Branch.Company.CompanyType == CompanyType.SMO)
                    {
                        collection.AddToMenu(new Command("Указать дату оплаты", "SetDateOfPay"), null, null);
                    }
                    collection.AddToMenu(new Command("Заявка к акту", "GoToRequest"), null, null);
                }
                else
                {
                    MAIN_MEDICAL_ACT act = (MAIN_MEDICAL_ACT)bo;

                    if (act.IsConfirm.IsInitialized() && act.IsConfirm == true)
                    {
                        if (LocalConfiguration.CurrentUser.Branch.Company.CompanyType == CompanyType.SMO)
                        {
                            collection.AddToMenu(new Command("Указать дату оплаты", "SetDateOfPay"), null, null);
                        }
                        collection.AddToMenuAsGroup(new Command("Выгрузить", "unloadAct"), null, null);
                        if (act.Worker != null)
                            collection.AddToMenu(new Command("Убрать признак отправки акта экспертизы", "UnSetIsSended"), null, null);
                        else
                            collection.AddToMenu(new Command("Проставить признак отправки акта экспертизы", "SetIsSended"), null, null);
                    }

                    // For example, a confirmed main act gets "Открыть" only when
                    // LocalAdminClientModule.IsLoaded. An unconfirmed one, or one with IsConfirm
                    // unset, gets "Закрыть акт" instead.
                    if (act.IsConfirm.IsInitialized() && act.IsConfirm == true && LocalAdminClientModule.IsLoaded)
                        collection.AddToMenu(new Command("Открыть", "openAct"), "IES.Client", "IES.Client.Resources.PageUp.ico");
                    else if (!act.IsConfirm.IsInitialized() || act.IsConfirm == false)
                        collection.AddToMenu(new Command("Закрыть акт", "closeAct"), "IES.Client", "IES.Client.Resources.ProtectForm.ico");
                    collection.AddToMenu(new Command("Заявка к акту", "GoToRequest"), null, null);
                }
                return;
            }
        }
        #endregion
    }
}
