/*
 * Builds the client-side command tree for list and custom-form entities and handles the commands
 * that tree raises. InitializeModule adds the admin settings commands when the feature is on, then
 * loads the list definitions and registers a command for each one the current user may use,
 * nesting it by its slash-separated path. GetCommandRelationPlacements ties the open-form and
 * print commands to their entity classes, and RunClient handles them: it opens the matching form,
 * or builds a document from the form's printable template. SetTreeLinks adds the print link to
 * custom-form entities and updates it once a template is found.
 */
using GEst.Client;
using GEst.Client.ClientModules;
using GEst.Client.Configuration;
using GEst.UI.Common;
using IXRARIX.Entities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using RaldaVia.Client;
using RaldaVia.Common;
using RaldaVia.Common.Collections;
using RaldaVia.Entities;
using RaldaVia.Expressions;

namespace IXRARIX.Client
{
    internal partial class ListsClientModule : RaldaVia.Client.ClientModuleBase, IClientModule
    {
        public override void InitializeModule(GEst.Client.Configuration.CommandTreeCollection commands, System.Collections.Hashtable features)
        {
            // Hashtable returns null for a missing key, so the two settings commands are added
            // only when the features table has a "ShowSettings" entry.
            if (features["ShowSettings"] != null)
            {
                var collection = commands["Модуль Администратора/Администрирование"];
                var listSettingButton = new CommandBase()
                {
                    Text = "Настройки списков",
                    Context = "IXRARIX.LISTS_ENTITY",
                    HasTools = true
                };

                collection.Add(CommandTreeItem.Create(CommandRegistry.Register(listSettingButton)));

                var customFormSettingButton = new CommandBase()
                {
                    Text = "Настройки кастомных форм",
                    Context = "IXRARIX.PROPERTY_CUSTOM_FORM_BASE",
                    HasTools = false
                };
                collection.Add(CommandTreeItem.Create(CommandRegistry.Register(customFormSettingButton)));
            }

            // The flag is set before the list definitions load, so IsLoaded returns true even if
            // building the list commands below throws.
            isLoaded = true;

            // One build pass loads every list definition together with its entity class ID, its
            // parent, and each access entry's user group and that group's filter, so the loop
            // below can read them without more loads.
            var listBuildCategory = new BuildCategory("IXRARIX.LISTS_ENTITY");
            listBuildCategory.AllowMultiselect = true;

            var systemBuildRoute = new BuildRoute(PropertyExpression.Root);

            systemBuildRoute.AddRule(new PathExpression(new Expression[] { ListsInfoPaths.ENTITY_CLASS, EntityClass.ID }));

            systemBuildRoute.AddRule(new PathExpression(ListsInfoPaths.PARENT));

            systemBuildRoute.AddRule(new PathExpression(new Expression[] { ListsInfoPaths.LISTS, ListsAccess.USER_GROUP }));

            systemBuildRoute.AddRule(new PathExpression(new Expression[] { ListsInfoPaths.LISTS, ListsAccess.USER_GROUP, UserGroup.FILTER }));
            listBuildCategory.AddRoute(systemBuildRoute);

            var dtos = listBuildCategory.BuildDTO();
            var principial = UserContext.GetCurrentUser();

            // isContinue is reset for each definition, so each definition registers at most one
            // command, however many of its access entries match.
            foreach (ListsInfoPaths bd in dtos)
            {
                ListsInfoPaths newBD = (ListsInfoPaths)bd;
                bool isContinue = false;
                foreach (var path in newBD.GetLists())
                {
                    // Each access entry's user-group filter is parsed and run against the base
                    // users, returning only their IDs, so group membership is checked on the
                    // server.
                    SearchRequest request = new SearchRequest();
                    request.SetEntityName("RaldaVia.BASE_USERS");
                    request.Filter = ExpressionParser.Parse(path.GetUserGroup().GetFilter().StringVal);
                    request.ResultProperty = BaseUser.ID;

                    foreach (var us in (List<object[]>)request.GetResult())
                    {
                        // The match compares the current user's identifier as a Guid with the
                        // first column of each result row, which holds the requested ID.
                        if (((BaseUser)principial).GetIdentifier().ToGuid() == (Guid)us[0])
                        {
                            isContinue = true;
                            var setting = new CommandBase()
                            {
                                Text = Path.GetFileName(newBD.GetPath().StringVal),
                                Context = newBD.GetEntityClass().GetName().StringVal,
                                Comment = newBD.GetRootPath().StringVal,
                                HasTools = newBD.GetHasTools().BooleanVal,

                            };

                            if (!newBD.GetColor().IsNull())
                            {
                                // A stored color of 0 picks the "COLOR_TYPE" image and any other
                                // non-null value picks "COLOR_TYPE2"; a null color leaves
                                // ImageName unset.
                                setting.ImageName = newBD.GetColor().IntegerVal == 0 ? "COLOR_TYPE" : "COLOR_TYPE2";
                            }

                            // The filter mask and debug-view masks are parsed only when non-empty,
                            // so Option1 and Option2 stay unset for definitions without them.
                            if (!string.IsNullOrEmpty(newBD.GetFilterMask().StringVal))
                            {
                                setting.Option1 = ExpressionParser.Parse(newBD.GetFilterMask().StringVal);
                            }
                            if (!string.IsNullOrEmpty(newBD.GetDebugViewUserMasks().StringVal))
                            {
                                setting.Option2 = ExpressionParser.Parse(newBD.GetDebugViewUserMasks().StringVal);
                            }

                            // For example, a path "Reports/Sales/Monthly" gives the command text
                            // "Monthly" through Path.GetFileName and the segments
                            // ["Reports","Sales","Monthly"].
                            var paths = newBD.GetPath().StringVal.Split('/').ToList<string>();

                            // When the top segment ("Reports") is not yet in the tree, a placement
                            // for it is added that names "SetTreeLinks" as its handler.
                            if (commands.Find(paths[0]) == null)
                            {
                                GEst.Client.Configuration.CommandPlacements.Add(new CommandPlacement(paths[0], "SetTreeLinks", string.Empty));
                            }

                            // Dropping the last segment leaves the folders ["Reports","Sales"], so
                            // the command lands under Reports, then Sales; a path with no slash
                            // leaves an empty list and puts the command at the root.
                            paths.RemoveAt(paths.Count - 1);
                            FindCollectionsTree(commands, paths).Add(CommandTreeItem.Create(CommandRegistry.Register(setting)));
                        }
                        // The first break stops scanning users once this entry matched; the second
                        // stops scanning this definition's other access entries.
                        if (isContinue)
                            break;
                    }
                    if (isContinue)
                        break;
                }
            }
        }
        public static bool IsLoaded()
        {
            return isLoaded;
        }
        /// <summary>
        /// Walks down one tree level per segment and consumes the list as it goes: the first
        /// segment is looked up, removed, and the rest is resolved from that child. The loop body
        /// always returns on its first pass, so it acts as an "if not empty"; the caller's list is
        /// empty afterwards.
        /// </summary>
        private static CommandTreeCollection FindCollectionsTree(CommandTreeCollection commands, List<string> path)
        {
            foreach (var pa in path)
            {
                var collection = commands[pa];
                path.Remove(pa);
                return FindCollectionsTree(collection, path);
            }
            return commands;
        }
        public override List<CommandRelationPlacement> GetCommandRelationPlacements()
        {
            // These relations link COMMAND_OPEN_FORM to the list, custom-form and property-form
            // classes, and Print to custom forms only, matching the cases RunClient handles.
            var placements = base.GetCommandRelationPlacements();
            placements.Add(new CommandRelationPlacement("COMMAND_OPEN_FORM", "IXRARIX.LISTS_ENTITY"));
            placements.Add(new CommandRelationPlacement("COMMAND_OPEN_FORM", "IXRARIX.CUSTOM_FORM_BASE"));
            placements.Add(new CommandRelationPlacement("COMMAND_OPEN_FORM", "IXRARIX.PROPERTY_CUSTOM_FORM_BASE"));
            placements.Add(new CommandRelationPlacement("Print", "IXRARIX.CUSTOM_FORM_BASE"));

            return placements;
        }

        public override void RunClient(RaldaVia.Common.Process process, ProcessOutput processOutput)
        {
            var entity = (Entity)process.Object;
            var processName = process.Name;
            switch (processName)
            {
                case "COMMAND_OPEN_FORM":
                    var context = process.GetParameter("Context") as string;
                    IForm form = null;
                    // The form type is chosen by the entity's class name; entities of any other
                    // class that are not CustomFormBase leave form null, so nothing is opened.
                    switch (entity.ClassInfo.GetName())
                    {
                        case "IXRARIX.LISTS_ENTITY":
                            form = new ListsSettingForm();
                            break;
                        case "IXRARIX.PROPERTY_CUSTOM_FORM_BASE":
                            form = new PropertyCustomForm();
                            break;
                        default:
                            var customEntity = entity as CustomFormBase;
                            if (customEntity == null)
                                break;

                            form = new CustomForm();

                            if (entity.IsNewObject())
                            {
                                // For a new custom-form object, the property-form record whose
                                // entity class ID equals this entity's class ID is looked up;
                                // anything other than exactly one result throws.
                                var category = new BuildCategory("IXRARIX.PROPERTY_CUSTOM_FORM_BASE");
                                var filter = new FilterExpression();
                                filter.Add(new EqualExpression(
                                    new PathExpression(new Expression[] { PropertyCustomFormBase.ENTITY_CLASS, EntityClass.ID }),
                                    new ConstantExpression(entity.ClassInfo.GetId())));
                                category.Filter = filter;
                                category.MinSelectedCount = 1;
                                category.GetDefaultBuildRoute().AddRule(new PathExpression(PropertyExpression.Root));
                                var response = category.BuildDTO();

                                if (response.Count != 1)
                                    throw new Exception("Нет формы для отображения данного объекта");

                                var property = (PropertyCustomFormBase)response[0];
                                customEntity.SetPropertyCustomFormBase(property);

                                // The parsed access condition may reference user data, so a build
                                // route for it is added to the current user and rebuilt before
                                // evaluating; a false result blocks creation with an exception.
                                if (!property.GetAccessCondition().IsNull())
                                {
                                    var condition = ExpressionParser.Parse(property.GetAccessCondition().StringVal);
                                    var principal = (Entity)UserContext.GetCurrentUser();
                                    principal.AddBuildRoute(ExpressionRoutes.Create(condition, null));
                                    principal.Rebuild(false);
                                    if (condition != null && !(bool)condition.Evaluate(UserContext.GetCurrentUser(), null))
                                    {
                                        throw new Exception("У пользователя нет прав на создание данного объекта");
                                    }
                                }
                            }
                            else
                            {
                                // For an existing object, the linked property form's access
                                // condition, layout and settings are loaded in one rebuild before
                                // the form is initialized.
                                entity.GetBuildRoute().AddRule(new PathExpression(new Expression[] { CustomFormBase.PROPERTY_CUSTOM_FORM_BASE, PropertyCustomFormBase.ACCESS_CONDITION }));
                                entity.GetBuildRoute().AddRule(new PathExpression(new Expression[] { CustomFormBase.PROPERTY_CUSTOM_FORM_BASE, PropertyCustomFormBase.LAYOUT }));
                                entity.GetBuildRoute().AddRule(new PathExpression(new Expression[] { CustomFormBase.PROPERTY_CUSTOM_FORM_BASE, PropertyCustomFormBase.SETTINGS }));
                                entity.Rebuild(false);
                                if (!customEntity.GetPropertyCustomFormBase().GetAccessCondition().IsNull())
                                {
                                    var condition = ExpressionParser.Parse(customEntity.GetPropertyCustomFormBase().GetAccessCondition().StringVal);
                                    var principal = (Entity)UserContext.GetCurrentUser();
                                    principal.AddBuildRoute(ExpressionRoutes.Create(condition, null));
                                    principal.Rebuild(false);
                                    // Here a false access condition does not block opening; it
                                    // only makes the form read-only.
                                    if (condition != null && !(bool)condition.Evaluate(UserContext.GetCurrentUser(), null))
                                    {
                                        form.ForceReadOnly = true;
                                    }
                                }
                            }

                            // Data is assigned before CustomFormInitialize; Context and Data are
                            // then set again below for every form type.
                            form.Data = entity;
                            ((CustomForm)form).CustomFormInitialize(null);
                            break;
                    }

                    if (form != null)
                    {
                        form.Context = context;
                        form.Data = entity;
                        // The opened form travels back as a child COMMAND_OPEN_FORM process, and
                        // SendOnServer is cleared so the request is handled on the client only.
                        process.Add(new RaldaVia.Common.Process("COMMAND_OPEN_FORM", form));
                    }
                    process.SendOnServer = false;
                    break;
                case "Print":
                    var printObj = (CustomFormBase)process.Object;
                    // The template's name and content are loaded in one rebuild; a missing
                    // template shows a message and returns.
                    printObj.GetBuildRoute().AddRule(new PathExpression(new Expression[] { CustomFormBase.PROPERTY_CUSTOM_FORM_BASE, PropertyCustomFormBase.PRINTABLE_TEMPLATE, PrintableTemplate.NAME }));
                    printObj.GetBuildRoute().AddRule(new PathExpression(new Expression[] { CustomFormBase.PROPERTY_CUSTOM_FORM_BASE, PropertyCustomFormBase.PRINTABLE_TEMPLATE, PrintableTemplate.TEMPLATE }));
                    printObj.Rebuild(false);
                    if (printObj.GetPropertyCustomFormBase().GetPrintableTemplate() == null)
                    {
                        System.Windows.Forms.MessageBox.Show("Не задан шаблон для печати протокола");
                        return;
                    }
                    // A separate document-creation process is run with the template passed in
                    // memory and server-side generation forced; its result is read back by
                    // indexing Run's output with that same process.
                    var tprocess = new RaldaVia.Common.Process("CREATE_DOCUMENT_FROM_MEMORY", printObj);
                    tprocess.SetParameterValue("FORCE_SERVER_SIDE_GENERATION", true);
                    tprocess.SetParameterValue("TemplateName", printObj.GetPropertyCustomFormBase().GetPrintableTemplate().GetName().StringVal);
                    tprocess.SetParameterValue("TemplateContent", printObj.GetPropertyCustomFormBase().GetPrintableTemplate().GetTemplate().GetValue());
                    var resultt = (ReportResults)tprocess.Run()[tprocess];
                    if (resultt != null && resultt.Count > 0)
                    {
                        // Only the first generated report is opened, using the printer stored on
                        // that result.
                        Utils.OpenFile(resultt[0], false, false, resultt[0].Printer);
                    }
                    process.SendOnServer = false;
                    break;
            }
        }

        public void SetTreeLinks(CommandTreeCollection collection, Entity bo, string context, Request requestType)
        {
            var obj = bo as CustomFormBase;
            if (obj != null)
            {
                // RebuildContext only adds the Print link; its visibility is settled later under
                // RebuildCommandVisibility, which loads the printable template and updates the
                // link only when one is set.
                if (requestType == Request.RebuildContext)
                {
                    collection.CreateTreeLinks(CommandRegistry.Create("Печать", "Print"), null, null);
                    return;
                }
                if (requestType == Request.RebuildCommandVisibility)
                {
                    obj.GetBuildRoute().AddRule(new PathExpression(new Expression[] { CustomFormBase.PROPERTY_CUSTOM_FORM_BASE, PropertyCustomFormBase.PRINTABLE_TEMPLATE }));
                    obj.Rebuild(false);
                    if (obj.GetPropertyCustomFormBase().GetPrintableTemplate() != null)
                    {
                        collection.UpdateTreeLinks(CommandRegistry.Create("Печать", "Print"), null, null);
                    }
                }
            }
        }
    }
}
