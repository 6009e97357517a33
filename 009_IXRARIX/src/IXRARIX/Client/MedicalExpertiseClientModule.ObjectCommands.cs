/*
 * Builds the command set shown for medical-expertise entities. A host calls DefineCommands with
 * the target object, a context string and the kind of request, and the method edits the collection
 * it is given. The delete and archive rules for the expertise, request and act types run first.
 * Then one branch per entity type adds, removes or clears commands and usually returns. Choices
 * rest on the context string (exact values, substrings or prefixes), the static rights
 * CanDeleteClaim and CanArchiveClaim, module flags such as MultiEKMP, and the object's stored
 * state. List-menu requests get mostly fixed sets, while single-object requests read the item's
 * acts, errors and flags.
 */
using System;
using System.IO;
using System.Linq;
using RaldaVia.Client;
using RaldaVia.Common;
using IXRARIX.Entities;
using RaldaVia.Entities;
using System.Xml.Linq;
using System.Windows.Forms;

namespace IXRARIX.Client
{
    partial class MedicalExpertiseClientModule : ClientModuleBase, IContextCommandProvider
    {
        // Process names and the re-expertise list's context no file holds, declared with their
        // own names as values; the rights CanDeleteClaim, CanArchiveClaim are features that
        // InitializeModule reads (as its copy MedicalExpertiseClientModule.cs does).
        const string MARKING_OFFENSE = "MARKING_OFFENSE";
        const string ReExpertiseContext = "ReExpertiseContext";
        internal static bool CanDeleteClaim, CanArchiveClaim;

        /// <summary>
        /// The method keeps no state of its own, so its result depends only on what the caller put
        /// in collection and on the static flags at call time. Branches that end in return stop any
        /// further edits. The item branch with a context not ending in IES.MEDICAL_REQUEST, and the
        /// MAIN_MEDICAL_ACT branch, run to the end of the method instead.
        /// </summary>
        public void DefineCommands(CommandCollection collection, BaseObject bo, string context, GEst.CommandsRequestType requestType)
        {
            var settings = LocalConfiguration.CurrentBrunch?.Company?.CompanySettings;
            // Without the delete right, deletion is removed only for the four expertise, request
            // and act types, and only when the context mentions MEDICAL_REQUEST. A null context,
            // or any other type, keeps the delete command.
            if (!(CanDeleteClaim))
            {
                if (bo is IXRARIX.Entities.MEDICAL_EXPERTISE || bo is IXRARIX.Entities.MEDICAL_REQUEST || bo is IXRARIX.Entities.MEDICAL_ACT || bo is IXRARIX.Entities.MAIN_MEDICAL_ACT)
                {
                    if (context != null && context.Contains("MEDICAL_REQUEST"))
                    {
                        collection.RemoveByName(GEst.Common.BaseObject.DeleteObjectCommandName);
                    }
                }
            }
            // Archive commands are offered when the user holds CanArchiveClaim, or, without that
            // right, when the context is non-null and does not mention MEDICAL_REQUEST. With no
            // right and a null context nothing is added. This block does not return, so the
            // per-type branches below add to what it leaves.
            if ((CanArchiveClaim || (context != null && !context.Contains("MEDICAL_REQUEST"))))
            {
                if (bo is IXRARIX.Entities.MEDICAL_EXPERTISE || bo is IXRARIX.Entities.MEDICAL_REQUEST || bo is IXRARIX.Entities.MEDICAL_ACT || bo is IXRARIX.Entities.MAIN_MEDICAL_ACT)
                {
                    // In a list menu no object state is read and the list's context decides. A
                    // context containing "archive" offers only UndoArchive; any other context
                    // offers only DoArchive.
                    if (requestType == GEst.CommandsRequestType.ListContextMenu)
                    {
                        if (context != null && context.Contains("archive"))
                        {
                            collection.Unique(new CommandDefinition("Вернуть из архива", "UndoArchive"));
                        }
                        else
                        {
                            collection.Unique(new CommandDefinition("В архив", "DoArchive"));
                        }
                    }
                    else
                    {
                        // For a single object the IsArchive attribute decides. A null value or a
                        // Boolean false counts as not archived. A true value, or any non-Boolean
                        // value, falls to the else branch and offers UndoArchive.
                        var isArchive = bo.GetAttribute(new GEst.Expression.StepString("IsArchive"));
                        if (isArchive == null || (isArchive is Boolean && !((Boolean)isArchive)))
                        {
                            // A MEDICAL_ACT can be archived only once its IsConfirm is non-null
                            // and true, so an unconfirmed act gets no archive command at all.
                            // Every other unarchived type gets DoArchive with no further check.
                            var archiveAct = bo as IXRARIX.Entities.MEDICAL_ACT;
                            if (archiveAct != null)
                            {
                                if (!archiveAct.IsConfirm.IsNull && archiveAct.IsConfirm.ToBool())
                                {
                                    collection.Unique(new CommandDefinition("В архив", "DoArchive"));
                                }
                            }
                            else
                            {
                                collection.Unique(new CommandDefinition("В архив", "DoArchive"));
                            }
                        }
                        else
                        {
                            collection.Unique(new CommandDefinition("Вернуть из архива", "UndoArchive"));
                        }
                    }
                }
            }
//Отбор реестров
            if (bo is IXRARIX.Entities.SCHET)
            {
                // On the exact context "reestrselect", open and delete are removed so selection is
                // the only added action. This path does not return; the OMS_SCHET test below is
                // skipped only by its own context check.
                if (context == "reestrselect")
                {
                    collection.RemoveByName(GEst.Common.BaseObject.OpenFormCommandName);
                    collection.RemoveByName(GEst.Common.BaseObject.DeleteObjectCommandName);
                    collection.Unique(new CommandDefinition("Отобрать", "SelectReestrs"));
                }
                // Reached only for objects that also pass the SCHET test, since it sits inside
                // that branch. For an SMO company the summary-act unload command is added and the
                // method returns.
                if (bo is IXRARIX.Entities.OMS_SCHET && context != "reestrselect")
                {
                    if (LocalConfiguration.CurrentUser.Branch.Company.CompanyType.Value == (int)COMPANY_TYPE.ctSMO) //8.2 Страховой акт
                    {
                        collection.AddSeparator(new CommandDefinition("Выгрузить сводный акт", "unloadSchetAct"));
                        return;
                    }
                }
            }
            else
            {
                // Case lists opened with context "meditem" or "ambmeditem" drop everything the
                // caller supplied, because Clear runs first. Only select, unselect and an open
                // command remain, and the open command carries an icon from the RaldaVia.Client
                // assembly.
                if ((bo is IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED || bo is IXRARIX.Entities.SCHET_SLUCH))
                {
                    if (context == "meditem" || context == "ambmeditem")
                    {

                        collection.Clear();
                        collection.Unique(new CommandDefinition("Отобрать", "SelectItem"));
                        collection.Unique(new CommandDefinition("Отменить отбор", "UnSelectItem"));
                        collection.Unique(CommandDefinition.Create("Открыть", "COMMAND_OPEN_FORM",
                                                                   PstType.Client),
                                          "RaldaVia.Client",
                                          "RaldaVia.Client.DbControls.Icons.Properties.ico");
                        return;
                    }
                }
                // Matches only the exact, case-sensitive context ReExpertiseContext. A
                // SCHET_SLUCH_ACCOMPLISHED with context "meditem" or "ambmeditem" never gets here,
                // because the branch above returns first.
                if (bo is IXRARIX.Entities.SCHET_SLUCH_ACCOMPLISHED && context != null && context.Equals(ReExpertiseContext) ) //Для переэкспертизы. На вкладке "Случаи оказанной медицинской помощи"
                {
                    collection.Unique(new CommandDefinition("Отобрать", "AddToReExpertise"));
                    return;
                }
//Заявки
                if (bo is IXRARIX.Entities.MEDICAL_REQUEST)
                {
                    // Requests get four print commands, each with an icon given by assembly name
                    // and resource path in IES.Client. The rest of the collection stays as the
                    // delete and archive rules above left it.
                    collection.Unique(new CommandDefinition("Печать заявки", "printRequest"), "IES.Client", "IES.Client.Resources.Printer.ico");
                    collection.Unique(new CommandDefinition("Реестр к заявке", "printRequestReestr"), "IES.Client", "IES.Client.Resources.Wordpad.ico");
                    collection.Unique(new CommandDefinition("Экспертное заключение", "printExpertReport"), "IES.Client", "IES.Client.Resources.propertiesORoptions.ico");
                    collection.Unique(new CommandDefinition("Акты по страховым случаям", "printMedicalPersonReport"), "IES.Client", "IES.Client.Resources.user.ico");
                    return;
                }
// МЕК-Страх. Заявки эксперту
                else if (bo is IXRARIX.Entities.MEDICAL_REQUEST_EXPERT)
                {
                    // Expert requests are read only from the menu: edit and delete are removed.
                    collection.RemoveByName(GEst.Common.BaseObject.OpenFormCommandName);
                    collection.RemoveByName(GEst.Common.BaseObject.DeleteObjectCommandName);
                    return;
                }
//МЭК-Страх. Записи заявок
                else if (bo is IXRARIX.Entities.MEDICAL_REQUEST_ITEM || bo is IXRARIX.Entities.MEDICAL_REQUEST_SUBITEM)
                {
                    // Item and sub-item commands are built only when the context ends with
                    // IES.MEDICAL_REQUEST. An empty string does not end with that suffix, so a
                    // null context never enters and the StartsWith calls below never see null.
                    // Other contexts add nothing here.
                    if ((context ?? "").EndsWith("IES.MEDICAL_REQUEST"))
                    {
                        // The generic open command is dropped here, and an open-card command is
                        // added back at the end of this branch.
                        collection.RemoveByName(GEst.Common.BaseObject.OpenFormCommandName);

                        // collection2 stays null unless CanReExpertise is true. It is read only in
                        // the single-object path, where a null value suppresses the comparison
                        // commands even for a re-expertise item.
                        CommandCollection collection2 = null;
                        if (CanReExpertise) //Переэкспертиза и что уже была переэкспертиза
                        {
                            // The stand-in's menus have no submenus: the comparison results go into
                            // the menu itself.
                            collection2 = collection;
                        }

                        // The list-menu path reads no item: commands follow from the context
                        // prefix and module flags alone. The prefixes МЭЭ, ЭКМП and МЭК exclude
                        // each other (МЭЭ and МЭК differ in their third letter, and ЭКМП starts
                        // differently), so at most one group is added.
                        if (requestType == GEst.CommandsRequestType.ListContextMenu)
                        {
                            if (context.StartsWith("МЭЭ"))
                            {
                                collection.AddSeparator(new CommandDefinition("Факт проведения МЭЭ", "IS_MEE"));
                                var markingMenu = new CommandDefinition("Нарушения МЭЭ", MARKING_OFFENSE);
                                collection.AddSeparator(markingMenu);
                            }

                            if (context.StartsWith("ЭКМП"))
                            {
                                collection.AddSeparator(new CommandDefinition("Факт проведения ЭКМП", "IS_EKMP"));
                                // Here the MD facts command depends only on the MultiEKMP mode.
                                // The single-object path instead tests the request's own
                                // IsMultiEKMP.
                                if (MultiEKMP)
                                {
                                    var mdMenu = new CommandDefinition("Факты МД ЭКМП", "MDE_EKMP_FACT");
                                    collection.AddSeparator(mdMenu);
                                }
                                
                                var markingMenu = new CommandDefinition("Ввод результатов ЭКМП", MARKING_OFFENSE);
                                collection.AddSeparator(markingMenu);
                            }


                            // The МЭК group also needs CanAddMEKfeature. Without it, a МЭК context
                            // gets only the commands shared by all prefixes below.
                            if (context.StartsWith("МЭК") && CanAddMEKfeature)
                            {
                                var markingMenu = new CommandDefinition("Нарушения п.МЭК", MARKING_OFFENSE);
                                collection.AddSeparator(markingMenu);

                                collection.AddSeparator(new CommandDefinition("Факт проведения п.МЭК", "IS_MEK"));

                            }
                            // Both calls run for every object in this path and differ only in the
                            // type argument and the command name.
                            MedicalExpertiseClientModuleExtensions.AddToMenuCommandWithType<MEDICAL_REQUEST_ITEM>(bo, "Удалить нарушения", "DeleteMedicalRequestItemErrors", collection);
                            MedicalExpertiseClientModuleExtensions.AddToMenuCommandWithType<MEDICAL_REQUEST_SUBITEM>(bo, "Удалить нарушения", "DeleteMedicalRequestSubItemErrors", collection);
                            collection.AddSeparator(new CommandDefinition("Удалить случай из заявки и отбора", "DeleteRequestItemAndMedicalExpertiseItem"));

                            var branch = LocalConfiguration.CurrentBrunch;
                            // The SMO error commands need the current branch, its company and a
                            // non-null company type, with that type equal to ctSMO. Any missing
                            // link skips them without an exception.
                            if (branch != null && branch.Company != null && !branch.Company.CompanyType.IsNull && branch.Company.CompanyType.Value == (int)COMPANY_TYPE.ctSMO) // Страховая
                            {
                                collection.AddSeparator(new CommandDefinition("Указание ошибки СМО", "SelectSMOError"));
                                collection.AddSeparator(new CommandDefinition("Удаление ошибки СМО", "DeleteSMOError"));
                            }

                            // In list menus the expert and processed commands are offered
                            // unconditionally; the single-object path narrows each of them to the
                            // item's state.
                            collection.AddSeparator(new CommandDefinition("Указать эксперта", "SelectExpert"));
                            collection.AddSeparator(new CommandDefinition("Заключение эксперта", "SetExpertСonclusion"));

                            collection.AddSeparator(new CommandDefinition("Отметить как обработанный", "SetIsProcessed"));
                            collection.AddSeparator(new CommandDefinition("Отметить как не обработанный", "UnSetIsProcessed"));

                            if (MedicalExpertiseQualityClientModule.IsLoaded)
                            {
                                var commandDefinition = new CommandDefinition("Критерии качества", "QualityAnswer")
                                                            {
                                                                DisableAggregatedCommands = true
                                                            };
                                collection.AddSeparator(commandDefinition);
                            }
                        }
                        else
                        {
                            // Single-object path: the request item is resolved from bo, which may
                            // be an item or a sub-item, and every check below reads that item.
                            // isReexp stays false when the request has no expertise; otherwise it
                            // takes the folder's IsReexpertise flag.
                            var item = GetMedicalRequestItem(bo);
                            var isReexp = false;

                            if ((item.MedicalRequest.MedicalExpertise != null))
                                isReexp = item.MedicalRequest.MedicalExpertise.MedicalExpertiseFolder.IsReexpertise.ToBool();
                            
                            // When the module is not in MultiEKMP mode but the request is marked
                            // IsMultiEKMP, the method returns before any item command. That
                            // includes the description and open-card commands at the end of this
                            // branch, so only the earlier delete and archive edits remain.
                            if (!MultiEKMP && !item.MedicalRequest.IsMultiEKMP.IsNull && item.MedicalRequest.IsMultiEKMP.ToBool()) // EKMP не использовалось но создался ИД
                                return;


                            
                            // hideError becomes true when the accomplished case behind the item
                            // has a non-null SUMP above zero; a sub-item reaches the case through
                            // its parent MedicalRequestItem. For example, SUMP 150 sets it. SUMP 0
                            // or null leaves it false, and then the offense menus below depend on
                            // CanAddMedicalErrorWithZeroSump alone.
                            var hideError = false;
                            var schetSluchesAccomplished = bo as IXRARIX.Entities.MEDICAL_REQUEST_ITEM;
                            if (schetSluchesAccomplished != null && ((!schetSluchesAccomplished.SchetSluchAccomplished.SUMP.IsNull && schetSluchesAccomplished.SchetSluchAccomplished.SUMP.Value > 0) ))
                                hideError = true;

                            var mamSluchesAccomplished = bo as IXRARIX.Entities.MEDICAL_REQUEST_SUBITEM;
                            if (mamSluchesAccomplished != null && ((!mamSluchesAccomplished.MedicalRequestItem.SchetSluchAccomplished.SUMP.IsNull && mamSluchesAccomplished.MedicalRequestItem.SchetSluchAccomplished.SUMP.Value > 0) ))
                                hideError = true;

                            // Editing commands appear only while IsExistAnyMedicalAct returns
                            // false for the item. Otherwise only the SMO, expert, description and
                            // open-card commands further down can appear.
                            if (!IsExistAnyMedicalAct(item))
                            {

                                //Факт проведения МЭЭ
                                if (context.StartsWith("МЭЭ"))
                                {
                                    // МЭЭ editing needs all of these: not a re-expertise, no МЭЭ
                                    // act or one whose IsConfirm is null or false, and a request
                                    // that is not IsMultiEKMP. The fact toggle also needs an empty
                                    // MedicalErrors list and shows item.IsMEE as its check mark.
                                    // The offense menu needs hideError or
                                    // CanAddMedicalErrorWithZeroSump, and ExistsErr(item, true)
                                    // returning false.
                                    if (!(isReexp))
                                    {
                                        if (((item.MedicalActMEE == null || item.MedicalActMEE.IsConfirm.IsNull || item.MedicalActMEE.IsConfirm.ToBool().Equals(false))))
                                        {
                                            if (!(item.MedicalRequest.IsMultiEKMP.ToBool())) //Показывать только если ЭКМП не проводилось
                                            {
                                                if (item.MedicalErrors.Count == 0)
                                                {
                                                    var IsMEE = new CommandDefinition("Факт проведения МЭЭ", "IS_MEE")
                                                                    {
                                                                        IsChecked
                                                                            =
                                                                            new bool?(
                                                                            item.IsMEE.ToBool())
                                                                    };
                                                    collection.AddSeparator(IsMEE);
                                                }
                                                if ((hideError || CanAddMedicalErrorWithZeroSump))
                                                {
                                                    if (!ExistsErr(item, true))
                                                    {
                                                        var markingMenu = new CommandDefinition("Нарушения МЭЭ",
                                                                                                MARKING_OFFENSE);
                                                        collection.AddSeparator(markingMenu);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                                //Факт проведения ЭКМП
                                if (context.StartsWith("ЭКМП"))
                                {
                                    // ЭКМП editing outside re-expertise needs no ЭКМП act or an
                                    // unconfirmed one. The fact toggle also needs no errors and a
                                    // request that is not IsMultiEKMP. The results menu does not
                                    // depend on the error count.
                                    if (!isReexp)
                                    {
                                        if (((item.MedicalActEKMP == null || item.MedicalActEKMP.IsConfirm.IsNull ||
                                              item.MedicalActEKMP.IsConfirm.ToBool().Equals(false))))
                                        {
                                            if (item.MedicalErrors.Count == 0 && !(item.MedicalRequest.IsMultiEKMP.ToBool()))
                                            {
                                                var IsEKMP = new CommandDefinition("Факт проведения ЭКМП", "IS_EKMP")
                                                                 {
                                                                     IsChecked =
                                                                         new bool?(item.IsEKMP.ToBool())
                                                                 };
                                               collection.AddSeparator(IsEKMP);
                                            }

                                                if ((hideError || CanAddMedicalErrorWithZeroSump))
                                                {
                                                    // The condition reduces to: the request is not
                                                    // IsMultiEKMP, or it has at least one MDEKMPFacts
                                                    // entry. For example, a multi-EKMP request with zero
                                                    // facts gets no results menu. With one fact it does,
                                                    // provided ExistsErr(item, true) is false.
                                                    if (!(item.MedicalRequest.IsMultiEKMP.ToBool()) || (item.MedicalRequest.IsMultiEKMP.ToBool() && item.MDEKMPFacts.Count > 0))
                                                    {
                                                        //если экмп не расширенное или уже введен хотя бы один мд
                                                        if (!ExistsErr(item, true))
                                                        {
                                                            var markingMenu =
                                                                new CommandDefinition("Ввод результатов ЭКМП",
                                                                                      MARKING_OFFENSE);
                                                            collection.AddSeparator(markingMenu);
                                                        }
                                                        
                                                    }
                                                   
                                                }
                                        }

                                    }
                                    

                                    // This check sits outside the isReexp test, so re-expertise
                                    // items also get the MD facts menu. The ЭКМП act must be
                                    // missing or unconfirmed, and the request must be IsMultiEKMP.
                                    if (((item.MedicalActEKMP == null || item.MedicalActEKMP.IsConfirm.IsNull ||
                                        item.MedicalActEKMP.IsConfirm.ToBool().Equals(false))))
                                    {
                                        //Факт проведения ЭКМП расширенного
                                        if (item.MedicalRequest.IsMultiEKMP.ToBool())
                                        {
                                            var commandDefinition2 = new CommandDefinition("Факты МД ЭКМП",
                                                                                          "MDE_EKMP_FACT");
                                            
                                            commandDefinition2.DisableAggregatedCommands = true;
                                            collection.AddSeparator(commandDefinition2);
                                        }
                                    }
                                }

                                //Факт проведения МЭК
                                if (context.StartsWith("МЭК"))
                                {
                                    if (!isReexp)
                                    {
                                        // МЭК editing follows the МЭЭ rules, with CanAddMEKfeature
                                        // added to the act condition. The offense check calls
                                        // ExistsErr with false instead of true.
                                        if (((item.MedicalActMEK == null || item.MedicalActMEK.IsConfirm.IsNull ||
                                              item.MedicalActMEK.IsConfirm.ToBool().Equals(false))) &&
                                            CanAddMEKfeature)
                                        {
                                            if (!(item.MedicalRequest.IsMultiEKMP.ToBool())) //Показывать только если ЭКМП не проводилось
                                            {
                                                if (item.MedicalErrors.Count == 0)
                                                {
                                                    var IsMEK = new CommandDefinition("Факт проведения п.МЭК", "IS_MEK")
                                                                    {
                                                                        IsChecked =
                                                                            new bool?(item.IsMEK.ToBool())
                                                                    };
                                                   collection.AddSeparator(IsMEK);
                                                }

                                                if ((hideError || CanAddMedicalErrorWithZeroSump))
                                                {
                                                    if (!ExistsErr(item, false))
                                                    {
                                                        var markingMenu = new CommandDefinition("Нарушения п.МЭК",
                                                                                                MARKING_OFFENSE);
                                                        collection.AddSeparator(markingMenu);
                                                    }
                                                }
                                            }
                                        }
                                    }

                                }
                                
                                // The processed state is read from whether item.Worker is set. So
                                // exactly one of the two processed commands is shown here, while
                                // the list menu offers both.
                                if (item.Worker != null)
                                {
                                    collection.AddSeparator(new CommandDefinition("Отметить как не обработанный", "UnSetIsProcessed"));
                                }
                                else
                                {
                                    collection.AddSeparator(new CommandDefinition("Отметить как обработанный", "SetIsProcessed"));
                                }

                                // Comparison results are added only for a re-expertise item, and
                                // only when CanReExpertise made collection2 non-null.
                                if (isReexp && collection2 != null)
                                {
                                    GetReExpCompareResultCommands(collection2, item);
                                }

                                if (bo is IXRARIX.Entities.MEDICAL_REQUEST_ITEM)
                                {
                                    collection.AddSeparator(new CommandDefinition("Удалить нарушения", "DeleteMedicalRequestItemErrors"));
                                }
                                else if (bo is IXRARIX.Entities.MEDICAL_REQUEST_SUBITEM)
                                {
                                    collection.AddSeparator(new CommandDefinition("Удалить нарушения", "DeleteMedicalRequestSubItemErrors"));
                                }                    
                                collection.AddSeparator(new CommandDefinition("Удалить случай из заявки и отбора", "DeleteRequestItemAndMedicalExpertiseItem"));
                                if (bo is IXRARIX.Entities.MEDICAL_REQUEST_ITEM) //МЭК-Страх. Записи заявок
                                {
                                    // Quality criteria need the quality module to be loaded and a
                                    // non-null QualityQuestionGroup attribute on the item. They
                                    // are tied to the MEDICAL_REQUEST_ITEM test, so sub-items do
                                    // not get them.
                                    if (MedicalExpertiseQualityClientModule.IsLoaded &&item.GetAttribute(new GEst.Expression.StepString("QualityQuestionGroup")) != null)
                                    {
                                        var commandDefinition = new CommandDefinition("Критерии качества", "QualityAnswer")
                                                                    {
                                                                        DisableAggregatedCommands = true
                                                                    };
                                        collection.AddSeparator(commandDefinition);
                                    }
                                }
                            }

                            var branch = LocalConfiguration.CurrentBrunch;
                            if (branch != null && branch.Company != null && !branch.Company.CompanyType.IsNull && branch.Company.CompanyType.Value == (int)COMPANY_TYPE.ctSMO) // Страховая
                            {
                                collection.AddSeparator(new CommandDefinition("Указание ошибки СМО", "SelectSMOError"));
                                // An SMO company can always pick an SMO error, but the removal
                                // command appears only when SmoStrafOsn already holds a value.
                                if (!item.SmoStrafOsn.IsNull)
                                    collection.AddSeparator(new CommandDefinition("Удаление ошибки СМО", "DeleteSMOError"));
                            }

                            // Expert assignment and conclusion are offered only once at least one
                            // of IsMEK, IsMEE or IsEKMP is true on the item.
                            if (item.IsMEK.ToBool() || item.IsMEE.ToBool() || item.IsEKMP.ToBool())
                            {
                                collection.AddSeparator(new CommandDefinition("Указать эксперта", "SelectExpert"));
                                collection.AddSeparator(new CommandDefinition("Заключение эксперта", "SetExpertСonclusion"));
                            }
                        }

                        // Both the list and the single-object paths end here. Every item that gets
                        // this far receives the description command and the open-card command
                        // built by CommandDefinition.Create, then the method returns.
                        collection.AddSeparator(new CommandDefinition("Описание нарушения", "WriteDescription"));

                        collection.Unique(CommandDefinition.Create("Открыть карту", "COMMAND_OPEN_FORM",
                                                                   PstType.Client));
                        return;
                    }
                }
//Акты
                else if (bo is IXRARIX.Entities.MEDICAL_ACT)
                {
                    collection.Unique(new CommandDefinition("Печать", "printAct"), "IES.Client", "IES.Client.Resources.Printer.ico");

                    IXRARIX.Entities.MEDICAL_ACT act = (IXRARIX.Entities.MEDICAL_ACT)bo;

                    // List menus for acts read no act state, so they get the full fixed set,
                    // including both sent-flag commands and both open and close. Only the pay-date
                    // command depends on the company type.
                    if (requestType == GEst.CommandsRequestType.ListContextMenu)
                    {
                        collection.Unique(new CommandDefinition("Открыть", "openAct"), "IES.Client", "IES.Client.Resources.PageUp.ico");
                        collection.Unique(new CommandDefinition("Закрыть акт", "closeAct"), "IES.Client", "IES.Client.Resources.ProtectForm.ico");
                        collection.AddSeparator(new CommandDefinition("Выгрузить", "unloadAct"));

                        collection.Unique(new CommandDefinition("Проставить признак отправки акта экспертизы", "SetIsSended"));
                        collection.Unique(new CommandDefinition("Убрать признак отправки акта экспертизы", "UnSetIsSended"));

                        if (LocalConfiguration.CurrentUser.Branch.Company.CompanyType.Value == (int)COMPANY_TYPE.ctSMO) //8.2 Страховой акт
                        {
                            collection.Unique(new CommandDefinition("Указать дату оплаты", "SetDateOfPay"));
                        }

                        collection.Unique(new CommandDefinition("Заявка к акту", "GoToRequest"));
                        return;
                    }
                    else
                    {
                        // A confirmed act gets the pay date (SMO companies only), unload, and one
                        // sent-flag command chosen by whether act.Worker is set. An act whose
                        // IsConfirm is null or false gets none of these.
                        if (!act.IsConfirm.IsNull && act.IsConfirm.ToBool())
                        {
                            if (LocalConfiguration.CurrentUser.Branch.Company.CompanyType.Value == (int)COMPANY_TYPE.ctSMO) //8.2 Страховой акт
                            {
                                collection.Unique(new CommandDefinition("Указать дату оплаты", "SetDateOfPay"));
                            }
                            collection.AddSeparator(new CommandDefinition("Выгрузить", "unloadAct"));
                            if (act.Worker != null)
                            {
                                collection.Unique(new CommandDefinition("Убрать признак отправки акта экспертизы", "UnSetIsSended"));
                            }
                            else
                            {
                                collection.Unique(new CommandDefinition("Проставить признак отправки акта экспертизы", "SetIsSended"));
                            }
                        }

                        // Without WorkWithMainMedicalAct, a confirmed act gets openAct only when
                        // LocalAdminClientModule is loaded, and an unconfirmed act gets closeAct.
                        // So a confirmed act without the admin module gets neither. With
                        // WorkWithMainMedicalAct, the delete command is removed instead and
                        // neither open nor close is added.
                        if (!(WorkWithMainMedicalAct))
                        {
                            if (!act.IsConfirm.IsNull && act.IsConfirm.ToBool() && LocalAdminClientModule.IsLoaded)
                            {
                                collection.Unique(new CommandDefinition("Открыть", "openAct"), "IES.Client", "IES.Client.Resources.PageUp.ico");
                            }
                            else if (act.IsConfirm.IsNull || !act.IsConfirm.ToBool())
                            {
                                collection.Unique(new CommandDefinition("Закрыть акт", "closeAct"), "IES.Client", "IES.Client.Resources.ProtectForm.ico");
                            }
                        }
                        else
                        {
                            collection.RemoveByName(GEst.Common.BaseObject.DeleteObjectCommandName);
                        }


                        collection.Unique(new CommandDefinition("Заявка к акту", "GoToRequest"));
                    }

                    return;
                }
                else if (bo is IXRARIX.Entities.MAIN_MEDICAL_ACT)
                {
                    // Main acts follow the MEDICAL_ACT rules, except that WorkWithMainMedicalAct
                    // is not consulted. Open and close always follow the confirm state and the
                    // admin module, and delete is never removed in this branch; printing uses
                    // printMainAct.
                    collection.Unique(new CommandDefinition("Печать", "printMainAct"), "IES.Client", "IES.Client.Resources.Printer.ico");
                    if (requestType == GEst.CommandsRequestType.ListContextMenu)
                    {
                        collection.Unique(new CommandDefinition("Открыть", "openAct"), "IES.Client", "IES.Client.Resources.PageUp.ico");
                        collection.Unique(new CommandDefinition("Закрыть акт", "closeAct"), "IES.Client", "IES.Client.Resources.ProtectForm.ico");
                        collection.AddSeparator(new CommandDefinition("Выгрузить", "unloadAct"));

                        collection.Unique(new CommandDefinition("Проставить признак отправки акта экспертизы", "SetIsSended"));
                        collection.Unique(new CommandDefinition("Убрать признак отправки акта экспертизы", "UnSetIsSended"));

                        if (LocalConfiguration.CurrentUser.Branch.Company.CompanyType.Value == (int)COMPANY_TYPE.ctSMO) //8.2 Страховой акт
                        {
                            collection.Unique(new CommandDefinition("Указать дату оплаты", "SetDateOfPay"));
                        }

                        collection.Unique(new CommandDefinition("Заявка к акту", "GoToRequest"));
                        return;
                    }
                    else
                    {
                        IXRARIX.Entities.MAIN_MEDICAL_ACT act = (IXRARIX.Entities.MAIN_MEDICAL_ACT)bo;
                        if (!act.IsConfirm.IsNull && act.IsConfirm.ToBool())
                        {
                            if (LocalConfiguration.CurrentUser.Branch.Company.CompanyType.Value == (int)COMPANY_TYPE.ctSMO) //8.2 Страховой акт
                            {
                                collection.Unique(new CommandDefinition("Указать дату оплаты", "SetDateOfPay"));
                            }
                            collection.AddSeparator(new CommandDefinition("Выгрузить", "unloadAct"));
                            if (act.Worker != null)
                            {
                                collection.Unique(new CommandDefinition("Убрать признак отправки акта экспертизы", "UnSetIsSended"));
                            }
                            else
                            {
                                collection.Unique(new CommandDefinition("Проставить признак отправки акта экспертизы", "SetIsSended"));
                            }
                        }

                        if (!act.IsConfirm.IsNull && act.IsConfirm.ToBool() && LocalAdminClientModule.IsLoaded)
                        {
                            collection.Unique(new CommandDefinition("Открыть", "openAct"), "IES.Client", "IES.Client.Resources.PageUp.ico");
                        }
                        else if (act.IsConfirm.IsNull || !act.IsConfirm.ToBool())
                        {
                            collection.Unique(new CommandDefinition("Закрыть акт", "closeAct"), "IES.Client", "IES.Client.Resources.ProtectForm.ico");
                        }
                        collection.Unique(new CommandDefinition("Заявка к акту", "GoToRequest"));
                    }
                }
            }
        }
    }
}
