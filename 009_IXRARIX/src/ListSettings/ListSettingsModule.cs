/*
 * Builds the administrator part of the navigation tree and answers the commands raised from it.
 * InitializeModule can add two settings entries. It then loads every list template together with
 * its rights, and for each template whose rights group admits the current user it places a menu
 * entry at the template's slash-separated path, using SetTreeLinks to walk down to the target
 * group. ProcessCommandClient opens the matching form for COMMAND_OPEN_FORM, checking a form's
 * security expression against the current user, and sends Print requests to server-side document
 * generation. HandleMenuAction turns context-menu and double-click actions on list items into
 * Print, and GetCommandDefinitions registers the command-to-entity bindings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RaldaVia.Common;
using RaldaVia.Client;
using RaldaVia.Entities;
using System.Data.SqlTypes;
using System.Data;
using GEst.Client;
using GEst.Client.ClientModules;
using GEst.Common.Entities;
using RaldaVia.Common.Collections;
using ModuleIES;
using IXRARIX.Entities;
using GEst.UI.Common;



namespace ListSettings
{
    /// <summary>
    /// Клиентская основная часть модуля. Отвечает за формирование дерева разделов, генерацию событий (например, клика на пункт дерева).
    /// </summary>
    internal partial class ListSettingsModule : ClientModuleBase, IClientModule2
    {
        /// <summary>
        /// Инициализация
        /// </summary>
        /// <param name="root">Корневой узел дерева разделов</param>
        /// <param name="hashtable">Параметры модуля</param>
        public override void InitializeModule(MenuNode root, System.Collections.Hashtable hashtable)
        {
            // The two settings entries are added only when the module parameters contain a
            // non-null ShowSettings value; the value itself is never inspected.
            if (hashtable.GetValue("ShowSettings") != null)
            {
                // Both settings entries go into the group returned for this two-level path.
                MenuNode admir = root.GetNavigationGroup("Модуль Администратора/Администрирование");
                MenuEntry item_ = new MenuEntry();
                

                item_ = new MenuEntry();
                item_.Content = "Настройки списков";
                (item_ as ICodedObject).EntityName = "IES.LISTS_ENTITY";
                item_.IsEnabled = true;
                admir.Add(client.GetNavigationItem(item_));

                item_ = new MenuEntry();
                item_.Content = "Настройки кастомных форм";
                (item_ as ICodedObject).EntityName = "IES.PROPERTY_CUSTOM_FORM_BASE";
                // The custom-forms entry is added with IsEnabled false, unlike the lists entry
                // above it.
                item_.IsEnabled = false;
                admir.Add(client.GetNavigationItem(item_));
            }

            // The flag that IsModuleReady returns is set here, before the templates are queried,
            // so it is already true while the loop below runs and also if the query fails.
            isPath = true;
            DataRequestArgs cr = new DataRequestArgs("IES.LISTS_ENTITY");
            cr.RestrictRowsCount = true;

            // Each access list names an attribute chain to load with the templates: the parent
            // entity code, the default attributes, each rights entry's group, and that group's
            // filter, all of which the loop below reads.
            ActAttributeRule child = new ActAttributeRule(AccessLevel.Edit);
            child.Add(new ParameterFactory.AccessList(new AccessRightItem[] { ListTemplate.ParentEntityAttribute, ReferenceEntity.CodeAttribute }));
            child.Add(new ParameterFactory.AccessList(ListTemplate.DefaultAttributes));
            child.Add(new ParameterFactory.AccessList(new AccessRightItem[] { ListTemplate.RightsAttribute, RightEntry.GroupAttribute }));
            child.Add(new ParameterFactory.AccessList(new AccessRightItem[] { ListTemplate.RightsAttribute, RightEntry.GroupAttribute, UserGroup.FilterAttribute }));
            cr.Children.Add(child);
            ObjectList list = client.QM.List(cr);

            PeriodSettings user = client.QM.Current.User;

            // Rights entries are tried in order. The first one whose group filter yields the
            // current user's account id adds a menu entry, and both inner loops are then left, so
            // each template is added at most once.
            foreach (ListTemplate template in list)
            {
                bool found = false;

                foreach (RightEntry right in template.Rights)
                {
                    // The group's filter text is parsed into a query over base users that returns
                    // keys only; column 0 of each row is compared with the account Id as a Guid.
                    UserQuery users = new UserQuery();
                    users.EntityName = "RaldaVia.BASE_USERS";
                    ((IDeadInfoHolder)users).Filter = (QueryCollection)ExpressionParser.Parse(right.Group.Filter.NotNull().ToString());
                    users.ResultKind = QueryResultKind.Keys;

                    foreach (object[] row in (List<object[]>)users.Execute())
                    {
                        if (user.Account.Id == (Guid)row[0])
                        {
                            found = true;
                            MenuEntry item = new MenuEntry();
                            // The caption is built from the whole path string, including the group
                            // segments.
                            item.Content = template.Path.NotNull().ToString().ToComplexString();
                            (item as ICodedObject).EntityName = template.ParentEntity.Code.NotNull().ToString();
                            (item as ICodedObject).CustomFormName = template.FormName.NotNull().ToString();

                            // Whether the entry is enabled comes from the template's IsGroup
                            // value.
                            item.IsEnabled = Convert.ToBoolean(template.IsGroup);
                            if (!(template.Icon is System.DBNull))
                            {
                                // An icon value of 0 maps to COLOR_TYPE and any other number to
                                // COLOR_TYPE2; a DBNull icon leaves ImageIndex unset.
                                item.ImageIndex = Convert.ToInt32(template.Icon) == 0 ? "COLOR_TYPE" : "COLOR_TYPE2";
                            }
                            // The full-screen and form queries are optional; an empty string
                            // leaves the query unset instead of being parsed.
                            if (!(template.FullScreenForm.NotNull().ToString().IsNullOrEmpty()))
                            {
                                item.FullScreenQuery = (QueryCollection)ExpressionParser.Parse(template.FullScreenForm.NotNull().ToString());
                            }

                            if (!(template.Form.NotNull().ToString().IsNullOrEmpty()))
                            {
                                item.FormQuery = (QueryCollection)ExpressionParser.Parse(template.Form.NotNull().ToString());
                            }

                            // Example: "A/B/C" splits into [A, B, C]. If root has no group named
                            // A, a placement bound to SetTreeLinks is registered for A. The last
                            // segment is then dropped, leaving [A, B], and the entry is added
                            // under group B. A path without a slash becomes an empty list, so the
                            // entry goes directly under root.
                            List<string> path_ = template.Path.NotNull().ToString().Split('/').ToList();

                            if (root.FindNavigationGroup(path_[0]) == null)
                            {
                                client.NavigationItems.Add(new CommandPlacement(path_[0], "SetTreeLinks", string.Empty));
                            }
                            path_.RemoveAt(path_.Count - 1);
                            SetTreeLinks(root, path_).Add(client.GetNavigationItem(item));
                        }
                        if (found)
                        {
                            break;
                        }
                    }
                    if (found)
                    {
                        break;
                    }
                }
            }
        }

        public static bool IsModuleReady()
        {
            return isPath;
        }

        /// <summary>
        /// Recursive descent that consumes the list it is given. It takes the first segment, gets
        /// that group, removes the segment and recurses on the rest, returning the node once the
        /// list is empty. Because it returns inside the foreach, the enumerator is never advanced
        /// after the Remove. Example: root with [A, B] goes to A with [B], then to B with [], and
        /// returns B.
        /// </summary>
        private static MenuNode SetTreeLinks(MenuNode admir, List<string> path)
        {
            foreach (var p in path)
            {
                MenuNode group = admir.GetNavigationGroup(p);
                path.Remove(p);
                return SetTreeLinks(group, path);

            }
            return admir;
        }

        /// <summary>
        /// Выполнить запуск обработки клиентской формы (основная часть)
        /// </summary>
        /// <param name="process">Процесс</param>
        /// <param name="processOutput">Результат выполнения процесса</param>
        public override void ProcessCommandClient(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
        {
            // The value is cast to BusinessObject before the command id is checked.
            BusinessObject navIt = (BusinessObject)process.GetValue();
            string commandId = process.CommandId;
            if (commandId == "COMMAND_OPEN_FORM")
            {
                string funcContext = (process.GetValue("Context") as string);
                GEst.UI.Common.IForm resultForm = null;
                string s = navIt.EntityType.Name;
                // Dispatch is by entity type name: the two settings entities open their own forms,
                // and any other ListItemEntity opens a list-of-objects form. For any other object
                // resultForm stays null and no form is opened, but Cancel is still cleared.
                if (s == "IES.LISTS_ENTITY")
                {
                    resultForm = new ModuleIES.FormListParameters();
                }
                else if (s == "IES.PROPERTY_CUSTOM_FORM_BASE")
                {
                    resultForm = new ModuleIES.FormParameterView();
                }
                else if (navIt is ListItemEntity)
                {
                    ListItemEntity listItem = (ListItemEntity)navIt;
                    resultForm = new ListOfObjectsForm();
                    // With no custom form name, the first custom form whose entity code equals the
                    // item's entity type code is looked up (limit 1). If none is found, an
                    // exception stops the opening.
                    if (String.IsNullOrEmpty(listItem.CustomFormName))
                    {
                        DataRequestArgs entity = new DataRequestArgs("IES.PROPERTY_CUSTOM_FORM_BASE");
                        FilterGroup cr4 = new FilterGroup();
                        cr4.Add(new CompareCondition(new ParameterFactory.AccessList(new AccessRightItem[] { FormTemplate.EntityAttribute, ReferenceEntity.CodeAttribute }), new StringValue(navIt.EntityType.Code)));
                        ((IDeadInfoHolder)entity).Filter = cr4;
                        ((IDeadInfoHolder)entity).Limit = 1;
                        entity.LoadAttributes.Add(new ParameterFactory.AccessList(AccessLevel.Edit));
                        ObjectList ents = client.QM.List(entity);
                        if (ents.Count == 1)
                        {
                            FormTemplate form = (FormTemplate)ents[0];
                            listItem.CustomForm = (FormTemplate)ents[0];
                            // The security text is parsed into an expression, and the user object
                            // is reloaded with the attributes that expression uses before it is
                            // evaluated. A false result throws, refusing creation.
                            if (!(form.Security is System.DBNull))
                            {
                                AccessRightItem isec = (AccessRightItem)ExpressionParser.Parse(form.Security.NotNull().ToString());
                                client.QM.Current.User.AddLoadAttributes(isec.GetUsedAttributes(null));
                                client.QM.Lock(client.QM.Current.User, false);
                                if (isec != null && !(bool)isec.Evaluate(client.QM.Current.User, null))
                                {
                                    throw new Exception("У пользователя нет прав на создание данного объекта");
                                }
                            }
                        }
                        else
                        {
                            throw new Exception("Нет формы для отображения данного объекта");
                        }
                    }
                    else
                    {
                        // With a custom form name set, Lock loads the item's custom form security,
                        // layout and columns. Here a false security result only makes the form
                        // read-only rather than throwing.
                        navIt.LoadAttributes.Add(new ParameterFactory.AccessList(new AccessRightItem[] { ListItemEntity.CustomFormAttribute, FormTemplate.SecurityAttribute }));
                        navIt.LoadAttributes.Add(new ParameterFactory.AccessList(new AccessRightItem[] { ListItemEntity.CustomFormAttribute, FormTemplate.LayoutAttribute }));
                        navIt.LoadAttributes.Add(new ParameterFactory.AccessList(new AccessRightItem[] { ListItemEntity.CustomFormAttribute, FormTemplate.ColumnsAttribute }));
                        client.QM.Lock(navIt, false);
                        if (!(listItem.CustomForm.Security is System.DBNull))
                        {
                            AccessRightItem isec = (AccessRightItem)ExpressionParser.Parse(listItem.CustomForm.Security.NotNull().ToString());
                            client.QM.Current.User.AddLoadAttributes(isec.GetUsedAttributes(null));
                            client.QM.Lock(client.QM.Current.User, false);
                            if (isec != null && !(bool)isec.Evaluate(client.QM.Current.User, null))
                            {
                                resultForm.IsReadOnly = true;
                            }
                        }
                    }
                    resultForm.SetCustomValues(navIt);
                    client.GetForm((ListOfObjectsForm)resultForm, null);
                }

                // Context and values are applied, then an open-form subcommand carrying the form
                // is queued on the process.
                if (resultForm != null)
                {
                    resultForm.SetContext(funcContext);
                    resultForm.SetCustomValues(navIt);

                    process.Commands.Add(new RaldaVia.Common.Process("COMMAND_OPEN_FORM", resultForm));
                }
                process.Cancel = false;
                return;
            }
            if (commandId == "Print")
            {
                // Loads the print template's file name and content through the item's custom form.
                // A missing template shows a warning and returns without clearing Cancel.
                ListItemEntity il1 = (ListItemEntity)process.GetValue();
                il1.LoadAttributes.Add(new ParameterFactory.AccessList(new AccessRightItem[] { ListItemEntity.CustomFormAttribute, FormTemplate.PrintTemplateAttribute, PathKind.FileNameAttribute }));
                il1.LoadAttributes.Add(new ParameterFactory.AccessList(new AccessRightItem[] { ListItemEntity.CustomFormAttribute, FormTemplate.PrintTemplateAttribute, PathKind.FileContentAttribute }));
                client.QM.Lock(il1, false);

                if (il1.CustomForm.PrintTemplate == null)
                {
                    client.ShowWarningDialog("Не задан шаблон для печати протокола");
                    return;
                }

                // The generation request carries the template name and its bytes. Only the first
                // result is printed, on the printer named in it; a null or empty response prints
                // nothing.
                RaldaVia.Common.Process proc1 = new RaldaVia.Common.Process("CREATE_DOCUMENT_FROM_MEMORY", il1);
                proc1.SetValue("FORCE_SERVER_SIDE_GENERATION", true);
                // файл шаблона
                proc1["TemplateName"] = il1.CustomForm.PrintTemplate.FileName.NotNull().ToString();
                // и само содержимое
                proc1["TemplateContent"] = (byte[])il1.CustomForm.PrintTemplate.FileContent;

                var resp1 = client.ProcessVcRequest(proc1) as ReportResults;
                if (resp1 != null && resp1.Count > 0)
                {
                    client.PrintForm2(resp1[0], false, false, resp1[0].Printer);
                }
                process.Cancel = false;
                return;
            }
        }


        /// <summary>
        /// Acts only on list items. A menu action runs Print as a context command. A double-click
        /// first loads just the print template reference and runs Print as the default command only
        /// when a template exists, so double-clicking an item without one does nothing.
        /// </summary>
        public void HandleMenuAction(MenuNode node, BusinessObject obj, string command, ActionContext context)
        {
            var evInfo = obj as ListItemEntity;
            if (evInfo != null)
            {
                if (context == ActionContext.Menu)
                {
                    node.ExecContextCommand(MenuCommand.Create("Печать", "Print"), null, null);
                    return;
                }
                if (context == ActionContext.DoubleClick)
                {
                    evInfo.LoadAttributes.Add(new ParameterFactory.AccessList(new AccessRightItem[] { ListItemEntity.CustomFormAttribute, FormTemplate.PrintTemplateAttribute }));
                    client.QM.Lock(evInfo, false);
                    if (evInfo.CustomForm.PrintTemplate != null)
                    {
                        node.ExecDefaultCommand(MenuCommand.Create("Печать", "Print"), null, null);
                    }
                }
            }
        }

        public override List<OperationModels.CommandBinding> GetCommandDefinitions()
        {
            // Extends the base bindings with four entries that pair the command ids checked in
            // ProcessCommandClient with entity names.
            List<OperationModels.CommandBinding> lst = base.GetCommandDefinitions();
            lst.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.LISTS_ENTITY"));
            lst.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.CUSTOM_FORM_BASE"));
            lst.Add(new OperationModels.CommandBinding("COMMAND_OPEN_FORM", "IES.PROPERTY_CUSTOM_FORM_BASE"));
            lst.Add(new OperationModels.CommandBinding("Print", "IES.CUSTOM_FORM_BASE"));
            return lst;
        }
    }
}
