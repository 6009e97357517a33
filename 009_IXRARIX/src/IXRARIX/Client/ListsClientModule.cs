/*
 * Builds the client menus for configurable lists, and opens or prints forms for list settings,
 * custom-form templates and custom-form objects. InitializeModule can add two admin entries. It
 * then reads the IES.LISTS_ENTITY records and, for each one whose allowed user groups include the
 * current user, registers a menu entry at the path spelled by its ListName; FindCollectionsTree
 * walks the nested command collections to get there. GetProcessKeys declares the COMMAND_OPEN_FORM
 * and Print processes, Prepare carries them out on the client, and DefineCommands offers Print for
 * custom-form objects. A static flag, readable through IsLoaded, records that initialization got
 * past the settings step.
 */
using GEst.Expression;
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using RaldaVia.Common;
using RaldaVia.Client;
using GEst.Client.ClientModules;
using IXRARIX.Entities;
using RaldaVia.Entities;
using GEst.UI;
using GEst.UI.Common;
using IXRARIX.Common;

namespace IXRARIX.Client
{
    internal partial class ListsClientModule : ClientModuleBase, RaldaVia.Client.IContextCommandProvider
    {
        /// <summary>
        /// Static, so it is shared by all instances. InitializeModule sets it before the lists
        /// query runs, so IsLoaded returns true even if that query then throws.
        /// </summary>
        static bool isLoaded;

        /// <summary>
        /// The features table matters only through whether it has a ShowSettings key; the key's
        /// value is never read.
        /// </summary>
        public override void InitializeModule(RaldaVia.Commands.Commands commands, System.Collections.Hashtable features)
        {
            // Each registration below gets a newly constructed instance, so later assignments to
            // menu2 do not touch capacities already registered.
            MetaPreviewCapacity menu2 = new MetaPreviewCapacity();
            if (features["ShowSettings"] != null)
            {
                RaldaVia.Commands.Commands menu1 = commands["Модуль Администратора/Администрирование"];

                menu2 = new MetaPreviewCapacity();
                menu2.EntityName = "Настройки списков";
                menu2.ForSelect = "IES.LISTS_ENTITY";
                menu1.Add(CommandCaptionAction.RegisterCapacity(menu2));

                menu2 = new MetaPreviewCapacity();
                menu2.EntityName = "Настройки кастомных форм";
                menu2.ForSelect = "IES.PROPERTY_CUSTOM_FORM_BASE";
                menu1.Add(CommandCaptionAction.RegisterCapacity(menu2));
            }

            isLoaded = true;

            Query query = new Query("IES.LISTS_ENTITY");
            // Adds the linked entity name, the colour style and each allowed group with its filter
            // to the Step.All return set, so the loop below reads them from the result.
            PathsCollection expression = new PathsCollection(Step.All);
            expression.Add(new Path(new ILexem[] { LISTS_ENTITY.sipEntities, RaldaVia.Entities.ENTITIES.siaEntName }));
            expression.Add(new Path(LISTS_ENTITY.sichColorStyle));
            expression.Add(new Path(new ILexem[] { LISTS_ENTITY.sicListsEntityUsersGroups, LISTS_ENTITY_USERS_GROUP.sipUsersGroup }));
            expression.Add(new Path(new ILexem[] { LISTS_ENTITY.sicListsEntityUsersGroups, LISTS_ENTITY_USERS_GROUP.sipUsersGroup, RaldaVia.Entities.USERS_GROUP.siaFilter }));
            query.ReturnAttributes = expression;
            QueryResult queryResult = query.Run();
            USERS currentUser = LocalConfiguration.CurrentUser;

            // At most one menu entry is added per list entity, because both break statements stop
            // scanning once the current user is found in any allowed group.
            foreach (LISTS_ENTITY listEntity in queryResult)
            {
                //Если пользователь состоит в разрешенной группе
                bool inGroup = false;
                foreach (LISTS_ENTITY_USERS_GROUP entityUserGroup in listEntity.ListsEntityUsersGroups)
                {
                    // Applies the group's stored filter to BASE_USERS and returns only the UserID
                    // column, so each row's first item is cast to a Guid and compared with the
                    // current user.
                    QueryValue query1 = new QueryValue();
                    query1.EntityName = "RaldaVia.BASE_USERS";
                    query1.Condition = entityUserGroup.UsersGroup.Filter.Value.GetExpression();
                    query1.Value = RaldaVia.Entities.BASE_USERS.siaUserID;

                    foreach (object[] row in (List<object[]>)query1.Run())
                    {
                        //Если пользователь входит в разрешённую группу
                        if (currentUser.UserID.Value == (Guid)row[0])
                        {
                            inGroup = true;

                            menu2 = new MetaPreviewCapacity();
                            // GetFileName keeps the part after the last slash, so a ListName of
                            // "Reports/Sales/Clients" gives the caption "Clients".
                            menu2.EntityName = System.IO.Path.GetFileName(listEntity.ListName.Value);
                            menu2.ForSelect = listEntity.Entities.EntName.Value;
                            menu2.DefaultContext = listEntity.Context.Value;
                            if (!listEntity.ColorStyle.IsNull)
                            {
                                // A ColorStyle of 0 selects the COLOR_TYPE property and any other
                                // value selects COLOR_TYPE2; a null style leaves the capacity's
                                // default.
                                menu2.ColorTypePropertyName = listEntity.ColorStyle.Value == 0 ? "COLOR_TYPE" : "COLOR_TYPE2";
                            }
                            if (!string.IsNullOrEmpty(listEntity.PreferedFilter.Value))
                            {
                                menu2.Condition = (ICondition)listEntity.PreferedFilter.Value.GetExpression();
                            }
                            // When both filters are set, the hidden filter is assigned last and
                            // replaces the preferred one as the entry's condition.
                            if (!string.IsNullOrEmpty(listEntity.HiddenFilter.Value))
                            {
                                menu2.Condition = (ICondition)listEntity.HiddenFilter.Value.GetExpression();
                            }

                            // For "Reports/Sales/Clients" this gives [Reports, Sales, Clients]. If
                            // no command named after the top segment exists, a CommandPlacement
                            // for it is added first.
                            List<string> path = listEntity.ListName.Value.Split('/').ToList();
                            if (commands.FindCommand(path[0]) == null)
                            {
                                CommandPlacement placeToComm = new GEst.Client.ClientModules.CommandPlacement(path[0], "SetTreeLinks", string.Empty);
                                GEst.Client.Configuration.CommandPlacements.Add(placeToComm);
                            }
                            // Drops the caption segment, so the entry goes under Reports then
                            // Sales. A name without a slash leaves an empty path and puts the
                            // entry in the root collection, after a placement has been added for
                            // the name itself.
                            path.RemoveAt(path.Count - 1);
                            FindCollectionsTree(commands, path).Add(CommandCaptionAction.RegisterCapacity(menu2));
                        }
                        if (inGroup) break;
                    }
                    if (inGroup) break;
                }
            }
        }

        /// <summary>
        /// Walks one level per call. It takes the first name, indexes that child collection,
        /// removes the name from the list and recurses on the rest. The loop always returns on its
        /// first pass, so it acts as a non-empty check, and removing from the list inside it is
        /// harmless. An empty list returns the collection passed in. The caller's list is consumed
        /// in place; for example, [Reports, Sales] yields commands["Reports"]["Sales"].
        /// </summary>
        private static RaldaVia.Commands.Commands FindCollectionsTree(RaldaVia.Commands.Commands commands, List<string> path)
        {
            foreach (string name in path)
            {
                RaldaVia.Commands.Commands subCommand = commands[name];
                path.Remove(name);
                return FindCollectionsTree(subCommand, path);
            }
            return commands;
        }

        public static bool IsLoaded()
        {
            return isLoaded;
        }

        /// <summary>
        /// Registers the process and entity pairs that Prepare handles: opening forms for list
        /// settings, custom forms and custom-form templates, and printing custom forms.
        /// </summary>
        public override List<ProcessKey> GetProcessKeys()
        {
            List<ProcessKey> listPermitions = base.GetProcessKeys();
            listPermitions.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.LISTS_ENTITY"));
            listPermitions.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.CUSTOM_FORM_BASE"));
            listPermitions.Add(new ProcessKey("COMMAND_OPEN_FORM", "IES.PROPERTY_CUSTOM_FORM_BASE"));
            listPermitions.Add(new ProcessKey("Print", "IES.CUSTOM_FORM_BASE"));
            return listPermitions;
        }

        public override void Prepare(Process process, ProcessOutput processOutput)
        {
            BaseObject obj = (BaseObject)process.Object;
            switch (process.Name)
            {
                case "COMMAND_OPEN_FORM":
                    string context = process.GetParameter("Context") as string;
                    RaldaViaDataForm form = null;
                    // The form type depends on the object's entity description name. An object
                    // that matches neither name and is not a CUSTOM_FORM_BASE leaves form null, so
                    // no open-form subprocess is added.
                    switch (obj.Description.Name)
                    {
                        case "IES.LISTS_ENTITY":
                            form = new ListsSettingForm();
                            break;
                        case "IES.PROPERTY_CUSTOM_FORM_BASE":
                            form = new PropertyCustomForm();
                            break;
                        default:
                            CUSTOM_FORM_BASE customFormBase = obj as CUSTOM_FORM_BASE;
                            if (customFormBase != null)
                            {
                                form = new CustomForm();

                                //Если форма новая, определяем шаблон по умолчанию
                                if (obj.IsNew)
                                {
                                    // For a new object, looks up the first template whose linked
                                    // entity name equals this object's entity name. With Top = 1
                                    // the count is 0 or 1, and zero results throws.
                                    Query query = new Query("IES.PROPERTY_CUSTOM_FORM_BASE");
                                    Criteria expression = new Criteria();
                                    expression.Add(new Criterion(
                                        new Path(new ILexem[] { PROPERTY_CUSTOM_FORM_BASE.sipEntities, RaldaVia.Entities.ENTITIES.siaEntName }),
                                        new ConstOperand(obj.Description.Name)));
                                    query.Condition = expression;
                                    query.Top = 1;
                                    query.ReturnAttributes.Add(new Path(Step.All));
                                    QueryResult queryResultsQueryResults = query.Run();
                                    if (queryResultsQueryResults.Count == 1)
                                    {
                                        PROPERTY_CUSTOM_FORM_BASE propCustomFormBase = (PROPERTY_CUSTOM_FORM_BASE)queryResultsQueryResults[0];
                                        customFormBase.PropertyCustomFormBase = (PROPERTY_CUSTOM_FORM_BASE)queryResultsQueryResults[0];

                                        // The template's Lexem is an access condition checked
                                        // against the current user. The user is first fetched with
                                        // the attributes the condition uses, so Matches has the
                                        // data it reads. If the condition fails, creation is
                                        // refused with an exception.
                                        if (!propCustomFormBase.Lexem.IsNull)
                                        {
                                            ICondition expressionWrapper = (ICondition)propCustomFormBase.Lexem.Value.GetExpression();
                                            LocalConfiguration.CurrentUser.FetchAttributes = ExpressionAnalyzer.GetUsedMembers(expressionWrapper, null);
                                            LocalConfiguration.CurrentUser.Fetch(false);
                                            if (expressionWrapper != null &&
                                                !expressionWrapper.Matches(LocalConfiguration.CurrentUser))
                                                throw new Exception("У пользователя нет прав на создание данного объекта");
                                        }
                                    }
                                    else
                                        throw new Exception("Нет формы для отображения данного объекта");
                                }
                                else
                                {
                                    // For an existing object, the template link is fetched with
                                    // its Lexem, Designer and PropertyName. Here a failing access
                                    // condition only makes the form read-only and does not refuse
                                    // it.
                                    customFormBase.FetchAttributes.Add(new Path(new ILexem[] { CUSTOM_FORM_BASE.sipPropertyCustomFormBase, PROPERTY_CUSTOM_FORM_BASE.siaLexem }));
                                    customFormBase.FetchAttributes.Add(new Path(new ILexem[] { CUSTOM_FORM_BASE.sipPropertyCustomFormBase, PROPERTY_CUSTOM_FORM_BASE.siaDesigner }));
                                    customFormBase.FetchAttributes.Add(new Path(new ILexem[] { CUSTOM_FORM_BASE.sipPropertyCustomFormBase, PROPERTY_CUSTOM_FORM_BASE.siaPropertyName }));
                                    customFormBase.Fetch(false);

                                    if (!customFormBase.PropertyCustomFormBase.Lexem.IsNull)
                                    {
                                        ICondition expressionWrapper = (ICondition)customFormBase.PropertyCustomFormBase.Lexem.Value.GetExpression();
                                        LocalConfiguration.CurrentUser.FetchAttributes = ExpressionAnalyzer.GetUsedMembers(expressionWrapper, null);
                                        LocalConfiguration.CurrentUser.Fetch(false);
                                        if (expressionWrapper != null && !expressionWrapper.Matches(LocalConfiguration.CurrentUser))
                                            ((CustomForm)form).ForceReadOnly = true;
                                    }
                                }

                                // Data is set before CustomFormInitialize runs; the common setup
                                // below then assigns Data again, along with Context and
                                // SchemaComponent.
                                form.Data = obj;
                                ((CustomForm)form).CustomFormInitialize(null);
                            }
                            break;
                    }
                    if (form != null)
                    {
                        form.Context = context;
                        form.Data = obj;
                        form.SchemaComponent = this;
                        // Wraps the prepared form in a nested COMMAND_OPEN_FORM process that
                        // carries the form itself.
                        process.Add(new RaldaVia.Common.Process("COMMAND_OPEN_FORM", form));
                    }

                    process.SendOnServer = false;
                    break;
                case "Print":
                    CUSTOM_FORM_BASE customFormBase1 = (CUSTOM_FORM_BASE)process.Object;
                    // Loads the template file's name and content through the template link in a
                    // single fetch.
                    customFormBase1.FetchAttributes.Add(new Path(new ILexem[] { CUSTOM_FORM_BASE.sipPropertyCustomFormBase, PROPERTY_CUSTOM_FORM_BASE.sipFile, RaldaVia.Entities.FILE.siaName }));
                    customFormBase1.FetchAttributes.Add(new Path(new ILexem[] { CUSTOM_FORM_BASE.sipPropertyCustomFormBase, PROPERTY_CUSTOM_FORM_BASE.sipFile, RaldaVia.Entities.FILE.siaContent }));
                    customFormBase1.Fetch(false);

                    //Если файл шаблона не задан, выводим сообщение об этом
                    if (customFormBase1.PropertyCustomFormBase.File == null)
                    {
                        // Without a template file, the user sees a message and no document is
                        // generated.
                        System.Windows.Forms.MessageBox.Show("Не задан шаблон для печати протокола");
                        break;
                    }

                    // Asks for server-side generation from the template held in memory. The result
                    // is looked up under process1 in the returned results, and only the first
                    // report, if any, is shown in a window with its printer setting.
                    Process process1 = new Process("CREATE_DOCUMENT_FROM_MEMORY", customFormBase1);
                    process1.SetParameterValue("FORCE_SERVER_SIDE_GENERATION", true);
                    process1.SetParameterValue("TemplateName", customFormBase1.PropertyCustomFormBase.File.Name.Value);
                    process1.SetParameterValue("TemplateContent", customFormBase1.PropertyCustomFormBase.File.Content.Value);

                    RaldaVia.Common.Collections.ReportResults reportResults = (RaldaVia.Common.Collections.ReportResults)process1.Run()[process1];
                    if (reportResults != null && reportResults.Count > 0)
                        RaldaVia.Client.Reports.VCReport.ShowReportInWindow(reportResults[0].FileName, reportResults[0].Content, null, false, false, reportResults[0].Printer);

                    process.SendOnServer = false;
                    break;
            }
        }

        /// <summary>
        /// Adds a Print command for custom-form objects only. In a list context menu it is always
        /// offered, without checking for a template file. On the toolbar the template file link is
        /// fetched first, and Print appears only when a file is set. Other request types add
        /// nothing.
        /// </summary>
        public void DefineCommands(CommandCollection collection, BaseObject bo, string context, GEst.CommandsRequestType requestType)
        {
            CUSTOM_FORM_BASE customFormBase = bo as CUSTOM_FORM_BASE;
            if (customFormBase != null)
            {
                if (requestType == GEst.CommandsRequestType.ListContextMenu)
                {
                    collection.AddToAll(ProcessCommand.CreateForObject("Печать", "Print"), null, null);
                    return;
                }
                if (requestType == GEst.CommandsRequestType.Toolbar)
                {
                    customFormBase.FetchAttributes.Add(new Path(new ILexem[] { CUSTOM_FORM_BASE.sipPropertyCustomFormBase, PROPERTY_CUSTOM_FORM_BASE.sipFile }));
                    customFormBase.Fetch(false);
                    if (customFormBase.PropertyCustomFormBase.File != null)
                        collection.AddToAll(ProcessCommand.CreateForObject("Печать", "Print"), null, null);
                }
            }
        }
    }
}
