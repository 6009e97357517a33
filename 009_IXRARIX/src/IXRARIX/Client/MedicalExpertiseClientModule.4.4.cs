/*
 * Builds the command menu the client shows for expertise-related business objects, based on the
 * object's type, the context string of the asking view, and whether the request is for a list or
 * for one object. GetCommands first adds archive or unarchive commands for selections, requests
 * and acts. It then branches by type: registers, medical items, requests, expertise results,
 * request items and sub-items, and the two kinds of act. For a single request item it reads the
 * item's acts, flags, request points, billing and the current user's organization type. It exposes
 * only the commands those states allow and fills submenu groups through GetMExCommands and
 * GetReExpCompareResultCommands. Rights and settings such as CanAddMEKfeature,
 * CanModifyRequestWithOpenedAct, MultiEKMP and WorkWithMainMedicalAct decide the optional entries,
 * as does whether other client modules are loaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GEst.Client;
using GEst.Client.ClientModules;
using RaldaVia.Client;
using RaldaVia.Client.Commands;
using RaldaVia.Entities;
using IXRARIX.Entities;


namespace IXRARIX.Client
{
    /// <summary>
    /// Модуль контекстов и команд для взаимодействия с объектами модели
    /// </summary>
    internal partial class MedicalExpertiseClientModule : ClientModuleBase, ILoadableClientModule, IClientModule, ICommandProvider
    {
        /// <summary>
        /// Edits the collection in place, adding, removing or clearing commands; nothing is
        /// returned. The archive block runs first and does not return, so its commands stay
        /// alongside those added later for the same object. The Reestr branch and the else branch
        /// exclude each other, and most branches inside the else end with return, so only one of
        /// them contributes per call.
        /// </summary>
        public void GetCommands(CommandCollection collection, BusinessObject bo, string context, CommandRequestType requestType)
        {
            // The first registered error editor is fetched before any type check, so this runs on
            // every call. It is used only when the MEK and MEE violation groups are filled through
            // GetMExCommands.
            var errorEditor = ClientRegistry.ErrorEditors.GetValues()[0];

            // Archiving applies to four types. MedicalRequest and MedicalAct continue into their
            // own branches below, so they get these archive commands plus their type-specific
            // ones.
            if (bo is MedicalExpertiseSelection || bo is MedicalRequest || bo is MedicalAct || bo is MainMedicalAct)
            {
                // In list mode no single object's state is read. The choice rests only on whether
                // the context string contains "archive" (a case-sensitive substring test), so an
                // archive view offers restore and any other view offers archiving.
                if (requestType == CommandRequestType.List)
                {
                    if (context != null && context.Contains("archive"))
                    {
                        collection.AddCommand(Command.Create("Вернуть из архива", "UndoArchive"), null, null);
                    }
                    else
                    {
                        collection.AddCommand(Command.Create("В архив", "DoArchive"), null, null);
                    }
                }
                else
                {
                    // The archive flag is read by field name rather than through a typed getter.
                    // Null or false counts as not archived. Any other value, including a non-bool,
                    // falls to the else branch and offers restore.
                    object isArchive = bo.GetValue(new FieldName("IsArchive"));
                    if (isArchive == null || (isArchive is bool && !(bool)isArchive))
                    {
                        // A MedicalAct may be archived only once it is closed. An open act, or one
                        // whose closed flag is unset, gets neither archive nor restore here.
                        if (bo is MedicalAct)
                        {
                            var act = (MedicalAct)bo;
                            if (!act.GetIsClosed().IsNull() && act.GetIsClosed().GetValue())
                            {
                                collection.AddCommand(Command.Create("В архив", "DoArchive"), null, null);
                            }
                        }
                        else
                        {
                            collection.AddCommand(Command.Create("В архив", "DoArchive"), null, null);
                        }
                    }
                    else
                    {
                        collection.AddCommand(Command.Create("Вернуть из архива", "UndoArchive"), null, null);
                    }
                }
            }

            // Schet is tested only inside this branch, so its export command is reached only by
            // objects that are also Reestr. Reestr objects never reach the item, request or act
            // branches below.
            if (bo is Reestr)
            {
                // In the register selection context, creating and editing are removed and replaced
                // by a single selection command.
                if (context == "reestrselect")
                {
                    collection.RemoveCommand(BusinessObject.NewCommand);
                    collection.RemoveCommand(BusinessObject.EditCommand);
                    collection.AddCommand(Command.Create("Отобрать", "SelectReestrs"), null, null);
                }

                // The user chain is evaluated only for a Schet outside the selection context,
                // thanks to short-circuiting. Only an organization type code of 0 gets the summary
                // act export. The return skips nothing further here, because the Reestr branch has
                // no later code.
                if (bo is Schet && context != "reestrselect" && UserContext.GetCurrent().GetUser().GetOrganization().GetOrgType().GetCode() == 0)
                {
                    collection.AddMenuCommand(Command.Create("Выгрузить сводный акт", "unloadSchetAct"), null, null);
                    return;
                }
            }
            else
            {
                if (bo is MedicalItem || bo is AmbulatoryMedicalItem)
                {
                    // In these two contexts the collection is cleared first, so commands put there
                    // earlier by anyone are dropped. The menu then holds exactly select, unselect
                    // and open. Outside these contexts a medical item falls through to the checks
                    // below.
                    if (context == "meditem" || context == "ambmeditem")
                    {
                        collection.Clear();
                        collection.AddCommand(Command.Create("Отобрать", "SelectItem"), null, null);
                        collection.AddCommand(Command.Create("Отменить отбор", "UnSelectItem"), null, null);
                        // Open is a system command bound to COMMAND_OPEN_FORM, with its icon taken
                        // from a RaldaVia.Client resource.
                        collection.AddCommand(Command.CreateSystem("Открыть", "COMMAND_OPEN_FORM", SystemCommandKind.Default), "RaldaVia.Client", "RaldaVia.Client.DbControls.Icons.Properties.ico");
                        return;
                    }
                }

                // Only MedicalItem, not AmbulatoryMedicalItem, gets the add-to-re-expertise
                // command in ReExpertiseContext. The null check must come first because Equals is
                // called on context.
                if (bo is MedicalItem && context != null && context.Equals(ReExpertiseContext))
                {
                    collection.AddCommand(Command.Create("Отобрать", "AddToReExpertise"), null, null);
                    return;
                }

                // A request keeps the archive command added above and gains four print commands,
                // each with an icon from IES.Client resources.
                if (bo is MedicalRequest)
                {
                    collection.AddCommand(Command.Create("Печать заявки", "printRequest"), "IES.Client", "IES.Client.Resources.Printer.ico");
                    collection.AddCommand(Command.Create("Реестр к заявке", "printRequestReestr"), "IES.Client", "IES.Client.Resources.Wordpad.ico");
                    collection.AddCommand(Command.Create("Экспертное заключение", "printExpertReport"), "IES.Client", "IES.Client.Resources.propertiesORoptions.ico");
                    collection.AddCommand(Command.Create("Акты по страховым случаям", "printMedicalPersonReport"), "IES.Client", "IES.Client.Resources.user.ico");
                    return;
                }

                // Expertise results are made read-only by removing create, edit and delete. No
                // other command is added.
                if (bo is MedicalExpertiseResult)
                {
                    collection.RemoveCommand(BusinessObject.NewCommand);
                    collection.RemoveCommand(BusinessObject.EditCommand);
                    collection.RemoveCommand(BusinessObject.DeleteCommand);
                    return;
                }

                // Request items and sub-items get commands only in the IES.MEDICAL_REQUEST
                // context. In any other context they fall through the act checks, which do not
                // match, and the method ends having added nothing.
                if (bo is MedicalRequestItem || bo is MedicalRequestSubItem)
                {
                    if (context == "IES.MEDICAL_REQUEST")
                    {
                        collection.RemoveCommand(BusinessObject.NewCommand);
                        collection.RemoveCommand(BusinessObject.EditCommand);
                        collection.RemoveCommand(BusinessObject.DeleteCommand);
                        // Нарушения п.МЭК
                        CommandCollection mekGroup = null;
                        // Результат сравнения
                        CommandCollection compareGroup = null;
                        // Submenu groups are created in the order compare, MEK, MEE. mekGroup and
                        // compareGroup stay null when the user lacks the matching right, and later
                        // code tests them for null before filling them. The MEE group is always
                        // created.
                        if (CanReExpertise)
                        {
                            collection.Add(new CommandGroup("Результат сравнения") { IsSubMenu = true });
                            compareGroup = collection.GetGroup("Результат сравнения");
                        }
                        // если есть права
                        if (CanAddMEKfeature)
                        {
                            collection.Add(new CommandGroup("Нарушения п.МЭК") { IsSubMenu = true });
                            mekGroup = collection.GetGroup("Нарушения п.МЭК");
                        }

                        collection.Add(new CommandGroup("Нарушения МЭЭ") { IsSubMenu = true });
                        var meeGroup = collection.GetGroup("Нарушения МЭЭ");

                        // List mode adds the item commands without reading any item's acts or
                        // flags, so the submenu groups created above stay empty there. Only the
                        // rights, the MultiEKMP setting, the user's organization type and the
                        // quality module decide what appears.
                        if (requestType == CommandRequestType.List)
                        {
                            // The delete-errors command has the same caption for both types but a
                            // different key, so the handler can tell an item from a sub-item.
                            if (bo is MedicalRequestItem)
                            {
                                collection.AddMenuCommand(Command.Create("Удалить нарушения", "DeleteMedicalRequestItemErrors"), null, null);
                            }
                            else if (bo is MedicalRequestSubItem)
                            {
                                collection.AddMenuCommand(Command.Create("Удалить нарушения", "DeleteMedicalRequestSubItemErrors"), null, null);
                            }

                            if (CanAddMEKfeature) // если есть права
                            {
                                collection.AddMenuCommand(Command.Create("Факт проведения п.МЭК", "IS_MEK"), null, null);
                            }

                            collection.AddMenuCommand(Command.Create("Факт проведения МЭЭ", "IS_MEE"), null, null);
                            collection.AddMenuCommand(Command.Create("Факт проведения ЭКМП", "IS_EKMP"), null, null);
                            // BeginGroup starts a new visual group in the menu before the
                            // multidisciplinary facts command.
                            if (MultiEKMP)
                            {
                                var mdeFact = Command.Create("Факты МД ЭКМП", "MDE_EKMP_FACT");
                                mdeFact.BeginGroup = true;
                                collection.AddMenuCommand(mdeFact, null, null);
                            }
                            collection.AddMenuCommand(Command.Create("Удалить случай из заявки", "DeleteRequestItem"), null, null);
                            collection.AddMenuCommand(Command.Create("Удалить случай из заявки и отбора", "DeleteRequestItemAndMedicalExpertiseItem"), null, null);
                            var ekmp = Command.Create("Ввод результатов ЭКМП", "EKMP");
                            ekmp.BeginGroup = true;
                            collection.AddMenuCommand(ekmp, null, null);
                            var user = UserContext.GetCurrentUser();
                            // Unlike the register branch, this user chain is null-checked step by
                            // step. Only an organization type code of 1 gets the SMO error
                            // commands.
                            if (user != null && user.GetOrganization() != null && !user.GetOrganization().GetOrgType().IsNull() && user.GetOrganization().GetOrgType().GetCode() == 1)
                            {
                                collection.AddMenuCommand(Command.Create("Указание ошибки СМО", "SelectSMOError"), null, null);
                                collection.AddMenuCommand(Command.Create("Удаление ошибки СМО", "DeleteSMOError"), null, null);
                            }
                            collection.AddMenuCommand(Command.Create("Указать эксперта", "SelectExpert"), null, null);
                            collection.AddMenuCommand(Command.Create("Заключение эксперта", "SetExpertСonclusion"), null, null);
                            collection.AddMenuCommand(Command.Create("Отметить как обработанный", "SetIsProcessed"), null, null);
                            collection.AddMenuCommand(Command.Create("Отметить как не обработанный", "UnSetIsProcessed"), null, null);
                            // The quality criteria command depends on whether
                            // MedicalExpertiseQualityClientModule is loaded, not on any item
                            // state.
                            if (MedicalExpertiseQualityClientModule.IsLoaded)
                            {
                                var quality = Command.Create("Критерии качества", "QualityAnswer");
                                quality.BeginGroup = true;
                                collection.AddMenuCommand(quality, null, null);
                            }
                        }
                        else
                        {
                            // Single-object mode: every later check reads this item's request,
                            // acts, flags and points. A sub-item is therefore judged by whatever
                            // GetMedicalRequestItem returns for it.
                            var item = GetMedicalRequestItem(bo);
                            var isMedicalReExpertise = false;
                            // An item counts as re-expertise only if its request has a parent
                            // request whose kind has IsReExpertise set to true. A null flag counts
                            // as false.
                            if (item.GetRequest().GetParentRequest() != null)
                                isMedicalReExpertise = !item.GetRequest().GetParentRequest().GetRequestKind().GetIsReExpertise().IsNull() && item.GetRequest().GetParentRequest().GetRequestKind().GetIsReExpertise().GetValue();

                            // This early return skips everything below, including expert pay, the
                            // description command and open card. The three submenu groups created
                            // above remain in the collection, empty. So past this line, a
                            // multidisciplinary request implies MultiEKMP is on.
                            if (!MultiEKMP && item.GetRequest().GetIsMultiDisciplinary().GetValue())
                                return;

                            var requestItem = bo as MedicalRequestItem;
                            var subItem = bo as MedicalRequestSubItem;
                            // The case counts as paid when its billing exists and SumPaid is above
                            // zero. For a sub-item the case is reached through its parent item.
                            // With SumPaid of 0, violation entry below appears only if
                            // CanAddMedicalErrorWithZeroSump is set.
                            var hasPaidSum =
                                (requestItem != null && !requestItem.GetCase().GetBilling().IsNull() && requestItem.GetCase().GetBilling().GetSumPaid() > 0) ||
                                (subItem != null && !subItem.GetItem().GetCase().GetBilling().IsNull() && subItem.GetItem().GetCase().GetBilling().GetSumPaid() > 0);

                            // Re-expertise items skip the MEK, MEE and EKMP fact toggles, the
                            // violation groups, EKMP result entry and the processed mark. The
                            // multidisciplinary, compare, delete, expert, SMO and quality checks
                            // below still apply to them.
                            if (!isMedicalReExpertise)
                            {
                                if (CanAddMEKfeature) // если есть права
                                {
                                    // The MEK block runs when there is no MEK act, or when the act
                                    // is not closed (flag null or false) and the user has
                                    // CanModifyRequestWithOpenedAct. A closed act blocks it
                                    // whatever the rights. For example, an act with a null closed
                                    // flag and the right absent skips the whole block.
                                    if (item.GetMekAct() == null || ((item.GetMekAct().GetIsClosed().IsNull() || item.GetMekAct().GetIsClosed().GetValue().Equals(false)) && CanModifyRequestWithOpenedAct))
                                    {
                                        if (!item.GetRequest().GetIsMultiDisciplinary().GetValue())
                                        {
                                            // The fact toggle is offered only when no request
                                            // point has ExpertiseType 2. The MEE and EKMP blocks
                                            // apply the same test with 0 and 1.
                                            if (item.GetRequestPoints().Count(me => Equals(me.GetValue(MedicalRequestPoint.Fields.ExpertiseType), 2)) == 0)
                                            {
                                                var mekFact = Command.Create("Факт проведения п.МЭК", "IS_MEK");
                                                // Checked mirrors the current flag, so the menu
                                                // shows whether the fact is already set.
                                                mekFact.Checked = item.GetIsMek().GetValue();
                                                collection.AddMenuCommand(mekFact, null, null);
                                            }

                                            if (hasPaidSum || CanAddMedicalErrorWithZeroSump)
                                            {
                                                // MEK violation commands go into mekGroup, passing
                                                // 1, only if the group exists, the MEK fact is set,
                                                // and ExistsErr(item, false) reports nothing.
                                                if (mekGroup != null && item.GetIsMek().GetValue() && !ExistsErr(item, false))
                                                {
                                                    GetMExCommands(mekGroup, bo, 1, errorEditor);
                                                }
                                            }
                                        }
                                    }
                                }
                                // Unlike MEK, the MEE block needs no special right. It uses the
                                // same open-act rule applied to the MEE act.
                                if (item.GetMeeAct() == null || ((item.GetMeeAct().GetIsClosed().IsNull() || item.GetMeeAct().GetIsClosed().GetValue().Equals(false)) && CanModifyRequestWithOpenedAct))
                                {
                                    if (!item.GetRequest().GetIsMultiDisciplinary().GetValue())
                                    {
                                        if (item.GetRequestPoints().Count(me => Equals(me.GetValue(MedicalRequestPoint.Fields.ExpertiseType), 0)) == 0)
                                        {
                                            var meeFact = Command.Create("Факт проведения МЭЭ", "IS_MEE");
                                            meeFact.Checked = item.GetIsMee().GetValue();
                                            collection.AddMenuCommand(meeFact, null, null);
                                        }
                                        if (hasPaidSum || CanAddMedicalErrorWithZeroSump)
                                        {
                                            // MEE violation commands go into the always-present
                                            // meeGroup, passing 2. ExistsErr is called with true
                                            // here, as in the EKMP check below.
                                            if (item.GetIsMee().GetValue() && !ExistsErr(item, true))
                                            {
                                                GetMExCommands(meeGroup, bo, 2, errorEditor);
                                            }
                                        }
                                    }
                                }
                                if (item.GetEkmpAct() == null || ((item.GetEkmpAct().GetIsClosed().IsNull() || item.GetEkmpAct().GetIsClosed().GetValue().Equals(false)) && CanModifyRequestWithOpenedAct))
                                {
                                    // количество пунктов заявки с типом Экспертиза КМП равно 0
                                    if (item.GetRequestPoints().Count(me => Equals(me.GetValue(MedicalRequestPoint.Fields.ExpertiseType), 1)) == 0 && !item.GetRequest().GetIsMultiDisciplinary().GetValue())
                                    {
                                        var ekmpFact = Command.Create("Факт проведения ЭКМП", "IS_EKMP");
                                        ekmpFact.Checked = item.GetIsEkmp().GetValue();
                                        collection.AddMenuCommand(ekmpFact, null, null);
                                    }
                                    if (hasPaidSum || CanAddMedicalErrorWithZeroSump)
                                    {
                                        // Result entry needs either the EKMP fact, or a
                                        // multidisciplinary request with at least one EKMP fact
                                        // recorded. It is also blocked while ExistsErr(item, true)
                                        // reports an error.
                                        if (item.GetIsEkmp().GetValue() || (item.GetRequest().GetIsMultiDisciplinary().GetValue() && item.GetEkmpFacts().Count > 0))
                                        {
                                            if (!ExistsErr(item, true))
                                            {
                                                var ekmp = Command.Create("Ввод результатов ЭКМП", "EKMP");
                                                ekmp.BeginGroup = true;
                                                collection.AddMenuCommand(ekmp, null, null);
                                            }
                                        }
                                    }
                                }
                                // The processed mark toggles on ProcessedDate: a set date offers
                                // unmarking, a missing one offers marking.
                                if (item.GetProcessedDate() != null)
                                {
                                    collection.AddMenuCommand(Command.Create("Отметить как не обработанный", "UnSetIsProcessed"), null, null);
                                }
                                else
                                {
                                    collection.AddMenuCommand(Command.Create("Отметить как обработанный", "SetIsProcessed"), null, null);
                                }
                            }
                            // This repeats the EKMP act rule outside the re-expertise test, so
                            // re-expertise items of a multidisciplinary request also get the facts
                            // command.
                            if (item.GetEkmpAct() == null || ((item.GetEkmpAct().GetIsClosed().IsNull() || item.GetEkmpAct().GetIsClosed().GetValue().Equals(false)) && CanModifyRequestWithOpenedAct))
                            {
                                if (item.GetRequest().GetIsMultiDisciplinary().GetValue())
                                {
                                    var mdeFact = Command.Create("Факты МД ЭКМП", "MDE_EKMP_FACT");
                                    mdeFact.BeginGroup = true;
                                    collection.AddMenuCommand(mdeFact, null, null);
                                }
                            }
                            //Сравнения результатов ре-экспертизы
                            if (isMedicalReExpertise && compareGroup != null && item.GetCompareResult().IsNull())
                            {
                                GetReExpCompareResultCommands(compareGroup, item);
                            }
                            //разрешаем удалять пункт заявки, когда нет актов экспертизы
                            if ((item.GetMekAct() == null && item.GetMeeAct() == null && item.GetEkmpAct() == null) || CanModifyRequestWithOpenedAct)
                            {
                                if (bo is MedicalRequestItem)
                                    collection.AddMenuCommand(Command.Create("Удалить нарушения", "DeleteMedicalRequestItemErrors"), null, null);
                                else if (bo is MedicalRequestSubItem)
                                    collection.AddMenuCommand(Command.Create("Удалить нарушения", "DeleteMedicalRequestSubItemErrors"), null, null);

                                collection.AddMenuCommand(Command.Create("Удалить случай из заявки", "DeleteRequestItem"), null, null);
                                collection.AddMenuCommand(Command.Create("Удалить случай из заявки и отбора", "DeleteRequestItemAndMedicalExpertiseItem"), null, null);
                            }

                            // Expert assignment and conclusion appear only once at least one of
                            // the three fact flags is set.
                            if (item.GetIsMek().GetValue() || item.GetIsMee().GetValue() || item.GetIsEkmp().GetValue())
                            {
                                collection.AddMenuCommand(Command.Create("Указать эксперта", "SelectExpert"), null, null);
                                collection.AddMenuCommand(Command.Create("Заключение эксперта", "SetExpertСonclusion"), null, null);
                            }

                            var currentUser = UserContext.GetCurrentUser();
                            // если есть право указывать ошибки СМО
                            if (currentUser != null && currentUser.GetOrganization() != null && !currentUser.GetOrganization().GetOrgType().IsNull() && currentUser.GetOrganization().GetOrgType().GetCode() == 1)
                            {
                                collection.AddMenuCommand(Command.Create("Указание ошибки СМО", "SelectSMOError"), null, null);
                                // и при этом в заявке указана ошибка
                                if (!item.GetSmoError().IsNull())
                                    collection.AddMenuCommand(Command.Create("Удаление ошибки СМО", "DeleteSMOError"), null, null);
                            }
                            // Quality criteria apply only to MedicalRequestItem, not to sub-items.
                            // They need the quality module loaded and a non-null
                            // QualityQuestionGroup value on the resolved item.
                            if (bo is MedicalRequestItem && MedicalExpertiseQualityClientModule.IsLoaded && item.GetValue(new FieldName("QualityQuestionGroup")) != null)
                            {
                                var quality = Command.Create("Критерии качества", "QualityAnswer");
                                quality.BeginGroup = true;
                                collection.AddMenuCommand(quality, null, null);
                            }
                        }

                        // This tail is shared by list and single-object mode. The early return for
                        // multidisciplinary requests without MultiEKMP is the only path that skips
                        // it.
                        if (MedicalExpertiseExpertPayClientModule.IsLoaded)
                        {
                            GetExpertPayCommands(collection);
                        }
                        collection.AddMenuCommand(Command.Create("Описание нарушения", "WriteDescription"), null, null);
                        // Open card reuses the COMMAND_OPEN_FORM system command, here with no icon
                        // resource.
                        collection.AddCommand(Command.CreateSystem("Открыть карту", "COMMAND_OPEN_FORM", SystemCommandKind.Default), null, null);
                        return;
                    }
                }

                // A MedicalAct already has its archive or restore command from the first block.
                // Print is added in both list and single-object mode.
                if (bo is MedicalAct)
                {
                    collection.AddCommand(Command.Create("Печать", "printAct"), "IES.Client", "IES.Client.Resources.Printer.ico");
                    var act = (MedicalAct)bo;
                    // List mode adds every act command regardless of the act's state. Setting the
                    // pay date is further limited to an organization type code of 0.
                    if (requestType == CommandRequestType.List)
                    {
                        collection.AddCommand(Command.Create("Открыть", "openAct"), "IES.Client", "IES.Client.Resources.PageUp.ico");
                        collection.AddCommand(Command.Create("Закрыть акт", "closeAct"), "IES.Client", "IES.Client.Resources.ProtectForm.ico");
                        collection.AddMenuCommand(Command.Create("Выгрузить", "unloadAct"), null, null);
                        collection.AddCommand(Command.Create("Проставить признак отправки акта экспертизы", "SetIsSended"), null, null);
                        // In list mode the send-mark commands carry the "SetIsSended" and
                        // "UnSetIsSended" keys, as for a single object.
                        collection.AddCommand(Command.Create("Убрать признак отправки акта экспертизы", "UnSetIsSended"), null, null);
                        if (UserContext.GetCurrent().GetUser().GetOrganization().GetOrgType().GetCode() == 0)
                            collection.AddCommand(Command.Create("Указать дату оплаты", "SetDateOfPay"), null, null);
                        collection.AddCommand(Command.Create("Заявка к акту", "GoToRequest"), null, null);
                        return;
                    }

                    // Only a closed act can be exported, marked or unmarked as sent, and given a
                    // pay date. The send command toggles on whether SendDate is set.
                    if (!act.GetIsClosed().IsNull() && act.GetIsClosed().GetValue())
                    {
                        if (UserContext.GetCurrent().GetUser().GetOrganization().GetOrgType().GetCode() == 0)
                            collection.AddCommand(Command.Create("Указать дату оплаты", "SetDateOfPay"), null, null);
                        collection.AddMenuCommand(Command.Create("Выгрузить", "unloadAct"), null, null);
                        if (act.GetSendDate() != null)
                        {
                            collection.AddCommand(Command.Create("Убрать признак отправки акта экспертизы", "UnSetIsSended"), null, null);
                        }
                        else
                        {
                            collection.AddCommand(Command.Create("Проставить признак отправки акта экспертизы", "SetIsSended"), null, null);
                        }
                    }
                    // When WorkWithMainMedicalAct is off, the act can be opened or closed. A
                    // closed act can be reopened only if LocalAdminClientModule is loaded;
                    // otherwise neither command appears. When the setting is on, editing is
                    // removed and neither command is offered.
                    if (!WorkWithMainMedicalAct)
                    {
                        if (!act.GetIsClosed().IsNull() && act.GetIsClosed().GetValue() && LocalAdminClientModule.IsLoaded)
                        {
                            collection.AddCommand(Command.Create("Открыть", "openAct"), "IES.Client", "IES.Client.Resources.PageUp.ico");
                        }
                        else if (act.GetIsClosed().IsNull() || !act.GetIsClosed().GetValue())
                        {
                            collection.AddCommand(Command.Create("Закрыть акт", "closeAct"), "IES.Client", "IES.Client.Resources.ProtectForm.ico");
                        }
                    }
                    else
                    {
                        collection.RemoveCommand(BusinessObject.EditCommand);
                    }
                    collection.AddCommand(Command.Create("Заявка к акту", "GoToRequest"), null, null);
                    return;
                }

                // The main act follows the single-act rules, except that no WorkWithMainMedicalAct
                // check applies and editing is never removed.
                if (bo is MainMedicalAct)
                {
                    collection.AddCommand(Command.Create("Печать", "printMainAct"), "IES.Client", "IES.Client.Resources.Printer.ico");
                    // As for an ordinary act, list mode offers the full set without reading the
                    // main act's state.
                    if (requestType == CommandRequestType.List)
                    {
                        collection.AddCommand(Command.Create("Открыть", "openAct"), "IES.Client", "IES.Client.Resources.PageUp.ico");
                        collection.AddCommand(Command.Create("Закрыть акт", "closeAct"), "IES.Client", "IES.Client.Resources.ProtectForm.ico");
                        collection.AddMenuCommand(Command.Create("Выгрузить", "unloadAct"), null, null);
                        collection.AddCommand(Command.Create("Проставить признак отправки акта экспертизы", "SetIsSended"), null, null);
                        collection.AddCommand(Command.Create("Убрать признак отправки акта экспертизы", "UnSetIsSended"), null, null);
                        if (UserContext.GetCurrent().GetUser().GetOrganization().GetOrgType().GetCode() == 0)
                            collection.AddCommand(Command.Create("Указать дату оплаты", "SetDateOfPay"), null, null);
                        collection.AddCommand(Command.Create("Заявка к акту", "GoToRequest"), null, null);
                        return;
                    }

                    var mainAct = (MainMedicalAct)bo;
                    // A closed main act gets the pay date (organization type code 0 only), export,
                    // and the send toggle based on SendDate.
                    if (!mainAct.GetIsClosed().IsNull() && mainAct.GetIsClosed().GetValue())
                    {
                        if (UserContext.GetCurrent().GetUser().GetOrganization().GetOrgType().GetCode() == 0)
                            collection.AddCommand(Command.Create("Указать дату оплаты", "SetDateOfPay"), null, null);
                        collection.AddMenuCommand(Command.Create("Выгрузить", "unloadAct"), null, null);
                        if (mainAct.GetSendDate() != null)
                        {
                            collection.AddCommand(Command.Create("Убрать признак отправки акта экспертизы", "UnSetIsSended"), null, null);
                        }
                        else
                        {
                            collection.AddCommand(Command.Create("Проставить признак отправки акта экспертизы", "SetIsSended"), null, null);
                        }
                    }
                    // A closed main act can be reopened only with LocalAdminClientModule loaded.
                    // An open one, or one with an unset closed flag, can be closed.
                    if (!mainAct.GetIsClosed().IsNull() && mainAct.GetIsClosed().GetValue() && LocalAdminClientModule.IsLoaded)
                    {
                        collection.AddCommand(Command.Create("Открыть", "openAct"), "IES.Client", "IES.Client.Resources.PageUp.ico");
                    }
                    else if (mainAct.GetIsClosed().IsNull() || !mainAct.GetIsClosed().GetValue())
                    {
                        collection.AddCommand(Command.Create("Закрыть акт", "closeAct"), "IES.Client", "IES.Client.Resources.ProtectForm.ico");
                    }
                    // Both act branches end with the command that opens the request behind the
                    // act.
                    collection.AddCommand(Command.Create("Заявка к акту", "GoToRequest"), null, null);
                }
            }
        }
    }
}
