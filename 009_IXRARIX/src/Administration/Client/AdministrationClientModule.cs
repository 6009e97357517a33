/*
 * Client module for administration: it builds the administrator menus, publishes the actions other
 * modules may call, adds context-menu items by object type, and adjusts open-form commands.
 * InitializeModule records the module instance, then fills the "Сервис", "Настройки" and
 * "Администрирование" submenus, plus a nested "Разъединение" submenu, using entries made by
 * CreateMenuEntry. GetCommandBindings starts from the actions the operation registry finds for
 * this module and appends fixed bindings. Several names in those bindings are the ones that
 * DispatchCustomAction attaches to context menus, such as ReSend, PolicyExpertise,
 * NamesakeInsuredSplitProcess and NSIUpdateProcess. FirstRun uses a "firstRun" marker on the root
 * process so that its namesake form is built once per root process.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using RaldaVia.Common;
using RaldaVia.Client;


namespace Administration.Client
{
    /// <summary>
    /// Класс модуля администратора.
    /// </summary>
    internal class AdministrationClientModule: RaldaVia.Client.ClientModuleBase, IClientModule2
    {
        /// <summary>
        /// Выполняется при инициализации модуля.
        /// </summary>
        /// <param name="menu">Меню слева, к которому следует добавить подменю.</param>
        /// <param name="options">Параметры запуска модуля.</param>
        public override void InitializeModule(MenuNode menu, Hashtable options)
        {
            // Stores this instance in clientModuleInstance before any menu node is added.
            clientModuleInstance = this;

            //Подменю Администратора
            MenuNode SccountManagement = menu.AddMenu("Модуль Администратора/Сервис");
            // The second argument of each MenuCommand is the action name; GetLoadQueueStatus,
            // GetFiles, GetDatabaseInfo and OpenSendMessageClientForm are also appended as
            // bindings in GetCommandBindings.
            SccountManagement.AddMenuItem(new MenuCommand("Обновление регистра в памяти", "PolicyHolderRefresh"));
            SccountManagement.AddMenuItem(new MenuCommand("Состояние очередей загрузки", "GetLoadQueueStatus"));
            SccountManagement.AddMenuItem(new MenuCommand("Серверные файлы", "GetFiles", true));
            SccountManagement.AddMenuItem(new MenuCommand("Описание структуры данных", "GetDatabaseInfo", true));
            SccountManagement.AddMenuItem(new MenuCommand("Отправить сообщение пользователям", "OpenSendMessageClientForm"));

            MenuNode AdministrationMenu = menu.AddMenu("Модуль Администратора/Настройки");
            AdministrationMenu.AddMenuItem(new MenuCommand("Настройки организации", "CompanySettings"));

            MenuNode AdministrationManagement = menu.AddMenu("Модуль Администратора/Администрирование");
            // The explicit cast exposes the node as a Collection<IMenuEntry>, so entries below
            // reach it by two routes: Add on this view for entries cast to FilterNode, and
            // AddMenuItem for entries cast to MenuCommand.
            Collection<IMenuEntry> AdministrationEntries = (Collection<IMenuEntry>)AdministrationManagement;
            // The MenuEntry from CreateMenuEntry must convert to MenuCommand and then to
            // FilterNode for this chain of casts to succeed; "Assotiation" is passed as the
            // entry's context.
            AdministrationEntries.Add((FilterNode)(MenuCommand)CreateMenuEntry("Настройка использования фильтров", "IES.MEDICAL_TREATMENT_TYPE", "Assotiation", false));
            AdministrationEntries.Add((FilterNode)(MenuCommand)CreateMenuEntry("Сотрудники", "IES.WORKER", null, true));
            AdministrationEntries.Add((FilterNode)(MenuCommand)CreateMenuEntry("Валидация прикреплений", "IES.VALIDATE_ATTACHMENT_LEXEM", null, false));
            AdministrationEntries.Add((FilterNode)(MenuCommand)CreateMenuEntry("Настройка замены вызываемых процедур", "IES.SP_REPLACE", null, false));
            AdministrationEntries.Add((FilterNode)(MenuCommand)CreateMenuEntry("Настройка скрытых фильтров", "IES.HIDDEN_FILTER", null, false));
            // "UniteObjectsCtx" is the same context string given to the action scheduler and
            // insured entries below.
            AdministrationEntries.Add((FilterNode)(MenuCommand)CreateMenuEntry("Настройки списков", "IES.LISTS_ENTITY", "UniteObjectsCtx", true));
            AdministrationEntries.Add((FilterNode)(MenuCommand)CreateMenuEntry("Настраиваемые имена отчетов", "IES.REPORT_NAME", null, false));
            AdministrationManagement.AddMenuItem((MenuCommand)CreateMenuEntry("Действие", "IES.ACTION_SCHEDULER", "UniteObjectsCtx", true));
            AdministrationManagement.AddMenuItem((MenuCommand)CreateMenuEntry("Настройка полей для идентификации", "IES.PERS_FIELDS", null, true));
            AdministrationEntries.Add((FilterNode)(MenuCommand)CreateMenuEntry("Настройка XML выгрузок", "IES.EXPORT_XML_DATA", null, false));
            AdministrationEntries.Add((FilterNode)(MenuCommand)CreateMenuEntry("Обновление Федеральных справочников", "IES.NSI_UPDATE", null, false));
            // A null isEditable leaves IsEditable at whatever value MenuEntry has by default,
            // which differs from passing false explicitly.
            AdministrationManagement.AddMenuItem((MenuCommand)CreateMenuEntry("Настройка обновления справочников через файл", "IES.DICTIONARY_UPDATE_LEXEM", null, null));
            AdministrationManagement.AddMenuItem((MenuCommand)CreateMenuEntry("Настройка опроса критериев качества экспертизы", "IES.QUALITY_QUESTION_GROUP", null, null));
            AdministrationManagement.AddMenuItem((MenuCommand)CreateMenuEntry("Добавление отчетов к предустановленному действию", "IES.REPORT_ON_ACTION", null, null));
            AdministrationManagement.AddMenuItem((MenuCommand)CreateMenuEntry("Настройка списка справочников", "IES.DICTIONARY_LIST", null, null));

            // The path has three segments, so this submenu is nested under "Администрирование"
            // rather than being a sibling of it.
            MenuNode Separate = menu.AddMenu("Модуль Администратора/Администрирование/Разъединение");
            // Its "UniteObjectsCtx" context matches the context test in DispatchCustomAction,
            // which adds the "Разъединить однофамильцев" item for InsuredContact objects.
            Separate.AddMenuItem((MenuCommand)CreateMenuEntry("Застрахованные", "IES.INSURED", "UniteObjectsCtx", true));
        }

        /// <summary>
        /// Создает пункт меню для открытия формы объекта.
        /// </summary>
        private static MenuEntry CreateMenuEntry(string caption, string objectCode, string context, bool? isEditable)
        {
            // Builds a single entry: the caption is always set, the code is set through
            // ICodedObject, and the context and editability change only when they are supplied.
            MenuEntry entry = new MenuEntry();
            entry.Caption = caption;
            ((ICodedObject)entry).Code = objectCode;
            // A null context skips the assignment, so the entry keeps its default Context rather
            // than being set to null.
            if (context != null)
            {
                ((ICodedObject)entry).Context = context;
            }
            // isEditable has three states: true or false are written, and null leaves the property
            // untouched.
            if (isEditable.HasValue)
            {
                entry.IsEditable = isEditable.Value;
            }
            return entry;
        }

        /// <summary>
        /// Флаг включенного модуля
        /// </summary>
        public static bool IsModuleAvailable()
        {
            // The module counts as available only when the database configuration enables the
            // alias with group "IES" and name "AdministrationClientModule".
            return DatabaseConfiguration.IsModuleEnabled(new ModuleAlias("IES", "AdministrationClientModule"));
        }

        /// <summary>
        /// Returns the key that attribute.GeneratePrimaryKey produces, in its ToString form.
        /// </summary>
        private string GetObjectID(IObjectAttribute attribute)
        {
            return attribute.GeneratePrimaryKey().ToString();
        }

        /// <summary>
        /// Действия модуля, доступные в других модулях.
        /// </summary>
        /// <returns></returns>
        public override List<OperationModels.CommandBinding> GetCommandBindings()
        {
            // Fixed bindings are appended after the registry's list, and nothing here removes
            // duplicates, so a binding the registry already returned would appear twice.
            List<OperationModels.CommandBinding> actions = AppServices.OperationRegistry.GetActionsByNames(this);
            // Each COMMAND_OPEN_FORM binding pairs the open-form command with one object code;
            // HandleOpenFormCommand reacts to this command name.
            actions.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.ACTION_SCHEDULER"));
            actions.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.COMPANY_SETTINGS"));
            actions.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.MEDICAL_TREATMENT_TYPE"));
            actions.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.WORKER"));
            actions.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.BRANCH"));
            actions.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.USERS"));
            actions.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.COMPANY"));
            actions.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.SCHET_LOAD_HISTORY"));
            actions.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.FLK_DOCUMENT"));
            actions.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.VALIDATE_ATTACHMENT_LEXEM"));
            actions.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.INTEGRATION_QUEUE"));
            actions.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.RABBIT_REDIRECT"));
            actions.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.QUEUE_RESPONSE"));
            actions.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.QUEUE_SIGNATURE"));
            actions.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.SP_REPLACE"));
            actions.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.SERVICE_LINK"));
            actions.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.NAMESAKE_INSURED"));
            actions.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.HIDDEN_FILTER"));
            actions.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.COMPANY_SETTINGS_PARAMETER"));
            actions.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.REPORT_NAME"));
            actions.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.LISTS_ENTITY"));
            actions.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.PERS_FIELDS"));
            actions.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.NSI_UPDATE"));
            actions.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.DICTIONARY_UPDATE_LEXEM"));
            actions.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.QUALITY_QUESTION_GROUP"));
            actions.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.QUALITY_QUESTION"));
            actions.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.REMOTE_SERVERS"));
            actions.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.REPORT_ON_ACTION"));
            actions.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.DELETE_SCHET_OPTION"));
            actions.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.EXPORT_XML_DATA"));
            actions.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.EXPORT_XML_DATA_PARAMS"));
            actions.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.DICTIONARY_LIST"));
            actions.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.DICTIONARY_LIST_ROLES"));
            actions.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.DICTIONARY_TYPE"));
            // Single-argument bindings name actions without tying them to an object code, such as
            // the Сервис and Настройки menu commands.
            actions.Add(new OperationModels.CommandBinding("GetDatabaseInfo"));
            actions.Add(new OperationModels.CommandBinding("FomsUnloading"));
            // ReSend is bound only for IES.MTR_SCHET_LPU; it is the action that
            // DispatchCustomAction offers on grid events.
            actions.Add(new OperationModels.CommandBinding("ReSend", "IES.MTR_SCHET_LPU"));
            actions.Add(new OperationModels.CommandBinding("GetLoadQueueStatus"));
            actions.Add(new OperationModels.CommandBinding("GetFiles"));
            actions.Add(new OperationModels.CommandBinding("CompanySettings"));
            actions.Add(new OperationModels.CommandBinding("OpenSendMessageClientForm"));
            // PolicyExpertise on the next line is the item added for PolicyPackObject; both genZA7
            // and PolicyExpertise are bound to IES.POLICY_PACK.
            actions.Add(new OperationModels.CommandBinding("genZA7", "IES.POLICY_PACK"));
            actions.Add(new OperationModels.CommandBinding("PolicyExpertise", "IES.POLICY_PACK"));
            // NSIUpdateProcess and NamesakeInsuredSplitProcess match the items that
            // DispatchCustomAction adds for NsiTarget and InsuredContact.
            actions.Add(new OperationModels.CommandBinding("NSIUpdateProcess"));
            actions.Add(new OperationModels.CommandBinding("NamesakeInsuredSplitProcess"));
            actions.Add(new OperationModels.CommandBinding("DiagTest", "IES.SCHET"));
            return actions;
        }

        /// <summary>
        /// Обработка вызова действия.
        /// </summary>
        /// <param name="menu">Меню.</param>
        /// <param name="obj">Произвольный объект.</param>
        /// <param name="additionalInfo">Доп. информация.</param>
        public void DispatchCustomAction(MenuNode menu, BusinessObject obj, string additionalInfo, ActionContext type)
        {
            // Types are tested in order and each branch returns after adding one item, so a single
            // call adds at most one menu item.
            if (obj is GridEvent)
            {
                // The group branch and the other branch apply the same test, so ReSend is added
                // only when additionalInfo contains "reestrselect"; a grid event without it gets
                // no item.
                if (type == ActionContext.Group)
                {
                    if (AppServices.DataValueComparer.Contains(additionalInfo, "reestrselect"))
                    {
                        LibraryProvider.AddMenu(menu, LibraryProvider.CreateMenuItem("Повторно отправить в ФФОМС", "ReSend"), null, null);
                        return;
                    }
                }
                else
                {
                    if (AppServices.DataValueComparer.Contains(additionalInfo, "reestrselect"))
                    {
                        LibraryProvider.AddMenu(menu, LibraryProvider.CreateMenuItem("Повторно отправить в ФФОМС", "ReSend"), null, null);
                        return;
                    }
                }
            }
            else if (obj is PolicyPackObject)
            {
                // A PolicyPackObject always gets the Экспертиза item, whatever additionalInfo
                // holds.
                LibraryProvider.AddMenu(menu, LibraryProvider.CreateMenuItem("Экспертиза", "PolicyExpertise"), null, null);
                return;
            }
            else if (obj is InsuredContact && AppServices.DataValueComparer.CheckText(additionalInfo, "UniteObjectsCtx"))//Разъединение застрахованных.
            {
                // Reached only for InsuredContact with the "UniteObjectsCtx" context; without it,
                // such an object gets an item only if it is also an NsiTarget.
                LibraryProvider.AddMenu(menu, LibraryProvider.CreateMenuItem("Разъединить однофамильцев", "NamesakeInsuredSplitProcess"), null, null);
                return;
            }

            else if (obj is NsiTarget)
            {
                // NsiTarget gets the reference-update item; any other object type falls through
                // and adds nothing.
                LibraryProvider.AddMenu(menu, LibraryProvider.CreateMenuItem("Обновить справочник", "NSIUpdateProcess"), null, null);
                return;
            } 
        }

        /// <summary>
        /// Обработка результата вызова действия.
        /// </summary>
        /// <param name="prevResult">Результат предыдущей строки (0 - если предыдущих вызовов нет: т.е. вызов с независимой строки меню).</param>
        /// <param name="result">Результат данного вызова.</param>
        /// <param name="output">Выходной ящик.</param>
        public override void HandleOpenFormCommand(ProcessStage prevResult, Process result, ProcessOutput output)
        {
            // Acts only on a call that has no previous stage, which the parameter doc describes as
            // a call from an independent menu line, and only when the process's first argument is
            // COMMAND_OPEN_FORM.
            if (prevResult == ProcessStage.None && AppServices.DataValueComparer.CheckText(ClientUtilities.GetProcessFirstArg(result), "COMMAND_OPEN_FORM"))
            {
                // Removes the Context value from the process, so any context carried by the menu
                // entry is dropped for this open-form call.
                result.RemoveValue("Context");
                if (result.Args is BusinessObject)
                {
                    // KillTransaction is called with false only when Args is a BusinessObject;
                    // other argument types keep their transaction.
                    Process.KillTransaction(result, false);
                }
            }
        }

        /// <summary>
        /// Builds and shows one namesake form from the InsuredContact arguments of the process or
        /// of its sub-processes, at most once per root process.
        /// </summary>
        private static void FirstRun(Process processRunBy, ProcessOutput outputRun)
        {
            // The transaction is killed before the marker check, so this runs on every call,
            // including repeated ones that return early.
            Process.KillTransaction(processRunBy, false);
            // проверяем не Первый ли раз запускаем форму в рамках сессии
            // firstRun отмечается при создании формы
            if (ActiveProcess.GetMarkerValue(processRunBy.Root, "firstRun") != null)
            {
                return;
            }

            // The marker is set before the form is built, so if no form results, later calls under
            // the same root still return early.
            processRunBy.Root.AddMarker("firstRun", true);

            //Создание формы разъединения

            NamesakeForm SharedForm = null;

            // With no sub-process, or when the sub-process's first argument contains "GROUP", only
            // processRunBy.Args is used; otherwise each item returned by GetProcess() is examined.
            if (processRunBy.GetProcess() == null || AppServices.DataValueComparer.Contains(ClientUtilities.GetProcessFirstArg(processRunBy.GetProcess()), "GROUP"))
            {
                InsuredContact NamesakeInsuredResult = processRunBy.Args as InsuredContact;
                if (NamesakeInsuredResult != null)
                {
                    // In this branch the form is bound to the argument object itself, whereas the
                    // loop below binds the result of Clone().
                    SharedForm = (NamesakeForm)RaldaVia.Client.ClientUtilityFunctions.CreateForm("IES.NAMESAKE_INSURED", true);
                    FormExtensions.BindData(SharedForm, NamesakeInsuredResult);
                }
            }
            else
            {
                foreach (Process subProcess in processRunBy.GetProcess())
                {
                    InsuredContact entity = subProcess.Args as InsuredContact;
                    // The first InsuredContact creates the form. With sub-processes A, B and C
                    // holding contacts, A creates it, and B and C are added only while
                    // GetOneSharedObject() returns null; arguments of other types are skipped.
                    if (entity != null && SharedForm == null)
                    {
                        SharedForm = (NamesakeForm)RaldaVia.Client.ClientUtilityFunctions.CreateForm("IES.NAMESAKE_INSURED", true);
                        FormExtensions.BindData(SharedForm, (InsuredContact)entity.Clone());
                    }
                    else if (entity != null && SharedForm.GetOneSharedObject() == null)
                    {
                        FormExtensions.Add(SharedForm, (InsuredContact)entity.Clone());
                    }
                }
            }
            // The window opens only when a form was created and its TransientObject is set;
            // otherwise nothing is shown, although the marker stays in place.
            if (SharedForm != null && SharedForm.TransientObject != null)
            {
                ShowFormExtensions.ShowWindow(SharedForm, true);
            }
        }
    }
}
