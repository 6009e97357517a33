/*
 * Client module that builds menu entries for configured lists and opens and prints custom forms.
 * AddMenuCommands reads the list settings records and puts a command into the menu tree for each
 * list whose user groups include the current user. It also adds the admin settings commands when
 * the "ShowSettings" feature is present. OnProcessFinish answers the open-form and print processes
 * announced by GetMenuItems: it picks a form, checks the data rights stored on the custom form's
 * property record, and runs document generation from the template file. AppendCommands offers the
 * same Print process on toolbars and context menus of custom form objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;

using RaldaVia.Common;
using RaldaVia.Common.Collections;
using RaldaVia.WinForms.Controls;
using RaldaVia.Documents;
using RaldaVia.Entities;
using RaldaVia.Entities.Egroups;
using RaldaVia.Expressions;
using RaldaVia.Log;
using RaldaVia.Reporting;

using GEst.Client;
using GEst.Client.ClientModules;
using GEst.Client.Configuration;
using GEst.Client.Resources;
using GEst.DataBaseManagers;
using GEst.Expression;
using GEst.Entities;
using GEst.UI;
using GEst.UI.Common;
using GEst.UI.Thick;

using IXRARIX.Entities;

namespace IXRARIX.Client
{
	internal partial class ListsClientModule : RaldaVia.Client.ClientModuleBase, ICommandAppender
	{
        /// <summary>
        /// Builds the menu from the LISTS_ENTITY records, using the stated "/" separated ListName
        /// of each record as its folder path. The flag below is set whether or not any list was
        /// added.
        /// </summary>
        public override void AddMenuCommands(CommandCollection commands, Hashtable features)
        {
            // The two admin commands ("List settings" and "Custom form settings") are only added
            // when the caller passes a non-null ShowSettings feature; only the list settings
            // command opens in change mode.
            if (features["ShowSettings"] != null)
            {
                CommandCollection menuAdmin = commands.Find("Модуль Администратора/Администрирование");
                Command item;

                item = new Command();
                item.Caption = "Настройки списков";
                item.Entity = "IXRARIX.LISTS_ENTITY";
                item.ChangeMode = true;
                menuAdmin.Add(SchemeManager.Scheme.GetCommand(item));

                item = new Command();
                item.Caption = "Настройки кастомных форм";
                item.Entity = "IXRARIX.PROPERTY_CUSTOM_FORM_BASE";
                item.ChangeMode = false;
                menuAdmin.Add(SchemeManager.Scheme.GetCommand(item));
            }
            isLoaded = true;
            // Loads every list record read-only, together with its entity name, color style and
            // each linked user group with that group's filter text, so the loops below need no
            // further loading per record.
            EntityCommand en = new EntityCommand("IXRARIX.LISTS_ENTITY");
            en.ReadOnly = true;
            ColumnCollection columns = new ColumnCollection(AttributeInfo.Root);
            columns.Add(new Path(LISTS_ENTITY.sipEntities, ENTITIES.siaEntName));
            columns.Add(new Path(LISTS_ENTITY.sichColorStyle));
            columns.Add(new Path(LISTS_ENTITY.sicListsEntityUsersGroups, LISTS_ENTITY_USERS_GROUP.sipUsersGroup));
            columns.Add(new Path(LISTS_ENTITY.sicListsEntityUsersGroups, LISTS_ENTITY_USERS_GROUP.sipUsersGroup, USERS_GROUP.siaFilter));
            en.SetColumns(columns);
            EntityCollection ent = en.Load();
            // Cast to BASE_USERS so the UserID comparison below can be made; the rest of the
            // method relies on it being non-null.
            BASE_USERS curuser = LocalConfiguration.CurrentUser as BASE_USERS;
            foreach (LISTS_ENTITY listItem in ent)
            {
                bool addToMenu = false;
                // A list is shown if the current user appears in any of its user groups. Each
                // group's stored filter text is parsed into a where clause over
                // RaldaVia.BASE_USERS, and only the UserID column is selected, so each result row
                // is a one-element array holding a Guid.
                foreach (LISTS_ENTITY_USERS_GROUP lsegItem in listItem.ListsEntityUsersGroups)
                {
                    VCCommand cmdCount = new VCCommand();
                    cmdCount.AddSource("RaldaVia.BASE_USERS");
                    cmdCount.Where = (Lexem)NestingLexem.Parse(lsegItem.UsersGroup.Filter.Value);
                    cmdCount.Column = BASE_USERS.siaUserID;
                    foreach (object[] curUser in (List<object[]>)cmdCount.Execute())
                    {
                        // On the first match the command is built and added, and the two breaks
                        // below leave both loops, so each list appears at most once even if the
                        // user is in several groups.
                        if (curuser.UserID.Value == (Guid)curUser[0])
                        {
                            addToMenu = true;
                            Command item = new Command();
                            // The caption is the last segment of ListName, e.g.
                            // "Reports/Sales/Monthly" gives "Monthly"; MultiSelect decides whether
                            // the list opens in change mode.
                            item.Caption = System.IO.Path.GetFileName(listItem.ListName.Value);
                            item.Entity = listItem.Entities.EntName.Value;
                            item.Context = listItem.Context.Value;
                            item.ChangeMode = listItem.MultiSelect.Value;
                            // ColorStyle 0 selects the "COLOR_TYPE" column style and any other
                            // non-null value selects "COLOR_TYPE2"; a null style leaves
                            // ColumnStyle unset.
                            if (!listItem.ColorStyle.IsNull())
                                item.ColumnStyle = listItem.ColorStyle.Value == 0 ? "COLOR_TYPE" : "COLOR_TYPE2";
                            // The preferred and hidden filters are parsed from their stored text
                            // only when non-empty, so blank values leave the command unfiltered.
                            if (!string.IsNullOrEmpty(listItem.PreferedFilter.Value))
                                item.CommandFilter = (Lexem)NestingLexem.Parse(listItem.PreferedFilter.Value);
                            if (!string.IsNullOrEmpty(listItem.HiddenFilter.Value))
                                item.HiddenFilter = (Lexem)NestingLexem.Parse(listItem.HiddenFilter.Value);

                            List<string> ways = listItem.ListName.Value.Split('/').ToList();

                            // When the top-level folder is not yet in the menu, a placement with
                            // "SetTreeLinks" is registered for it.
                            if (commands.Find(ways[0]) == null)
                                GEst.Client.Configuration.CommandPlacements.Add(new CommandPlacement(ways[0], "SetTreeLinks", string.Empty));
                          
                            // Drops the list's own name so only folder names remain, e.g.
                            // ["Reports","Sales"], which FindCollectionsTree walks down to reach
                            // the collection that receives the command.
                            ways.RemoveAt(ways.Count - 1);
                            FindCollectionsTree(commands, ways).Add(SchemeManager.Scheme.GetCommand(item));
                        }

                        if (addToMenu)
                            break;
                    }

                    if (addToMenu)
                        break;
                }
            }
        }

        public static bool IsLoaded()
        {
            return isLoaded;
        }

        /// <summary>
        /// Walks down the command tree one folder at a time. It finds the first name in the current
        /// collection, removes it from the list and recurses on the child; the return inside the
        /// loop means only the first element is handled per call. An empty list returns the
        /// collection passed in. The caller's list is emptied by the walk.
        /// </summary>
        private static CommandCollection FindCollectionsTree(CommandCollection commands, List<string> path)
        {
            foreach(string folderPath in path)
            {
                CommandCollection curCollection = commands.Find(folderPath);
                path.Remove(folderPath);
                return FindCollectionsTree(curCollection, path);
            }
            return commands;
        }

        /// <summary>
        /// Registers the processes handled in OnProcessFinish: opening the three form types and
        /// printing custom forms.
        /// </summary>
        public override List<MenuItemInfo> GetMenuItems()
        {
            List<MenuItemInfo> retValue = base.GetMenuItems();

            retValue.Add(new MenuItemInfo("COMMAND_OPEN_FORM", "IXRARIX.LISTS_ENTITY"));
            retValue.Add(new MenuItemInfo("COMMAND_OPEN_FORM", "IXRARIX.CUSTOM_FORM_BASE"));
            retValue.Add(new MenuItemInfo("COMMAND_OPEN_FORM", "IXRARIX.PROPERTY_CUSTOM_FORM_BASE"));
            retValue.Add(new MenuItemInfo("Print", "IXRARIX.CUSTOM_FORM_BASE"));

            return retValue;
        }

        /// <summary>
        /// Both branches set SendOnServer to false after handling, so these processes finish on the
        /// client.
        /// </summary>
        public override void OnProcessFinish(Process process, ProcessOutput processOutput)
        {
            switch (process.Name)
            {
                case "COMMAND_OPEN_FORM":
                    {
                        Entity ent = (Entity)process.Object;
                        string context = process.GetParameter("Context") as string;
                        IForm curform = null;

                        // List settings and property form records get their own editor forms; any
                        // other entity gets a CustomForm, but only if it is a CUSTOM_FORM_BASE,
                        // otherwise no form is opened.
                        switch (ent.EntityName.Name)
                        {
                            case "IXRARIX.LISTS_ENTITY":
                                curform = new ListsSettingForm();
                                break;
                            case "IXRARIX.PROPERTY_CUSTOM_FORM_BASE":
                                curform = new PropertyCustomForm();
                                break;
                            default:
                                CUSTOM_FORM_BASE entity = ent as CUSTOM_FORM_BASE;
                                if (entity == null)
                                    break;

                                curform = new CustomForm();

                                // For an object with changes, the property form is looked up by
                                // entity name. A failed rights check or a missing property form
                                // throws, so creation is refused. For an object without changes, a
                                // failed rights check only makes the form read-only.
                                if (ent.HaveChange())
                                {
                                    EntityCommand commandList = new EntityCommand("IXRARIX.PROPERTY_CUSTOM_FORM_BASE");
                                    Filter fListsEntity = new Filter();
                                    fListsEntity.Add(new Condition(new Path(new IPath[] { PROPERTY_CUSTOM_FORM_BASE.sipEntities, ENTITIES.siaEntName }),
                                        new StringValue(ent.EntityName.ToString())));
                                    commandList.Where = fListsEntity;
                                    // Limit 1 means that at most one record returns; zero records
                                    // leads to the "no form to display this object" exception.
                                    commandList.Limit = 1;
                                    commandList.Columns.Add(new Path(AttributeInfo.Root));
                                    EntityCollection propertylist = commandList.Load();
                                    if (propertylist.Count == 1)
                                    {
                                        PROPERTY_CUSTOM_FORM_BASE pcf = (PROPERTY_CUSTOM_FORM_BASE)propertylist[0];
                                        entity.PropertyCustomFormBase = (PROPERTY_CUSTOM_FORM_BASE)propertylist[0];
                                        if (!pcf.Lexem.IsNull())
                                        {
                                            IPath checkRights = (IPath)NestingLexem.Parse(pcf.Lexem.Value);
                                            // The parsed lexem is added as a data right and the
                                            // user's columns are reloaded before Checking is
                                            // called on the current user; a null parse result
                                            // skips the check.
                                            LocalConfiguration.CurrentUser.AddDataRight(DataRight.Create(checkRights, null));
                                            LocalConfiguration.CurrentUser.DownloadColumns(false);
                                            if (checkRights != null && !checkRights.Checking(LocalConfiguration.CurrentUser, null))
                                                throw new Exception("У пользователя нет прав на создание данного объекта");
                                        }
                                    }
                                    else
                                        throw new Exception("Нет формы для отображения данного объекта");
                                }
                                else
                                {
                                    // Loads the lexem, designer and property name of the linked
                                    // property form into the existing object before its lexem is
                                    // read below.
                                    ent.Columns.Add(new Path(new IPath[] { CUSTOM_FORM_BASE.sipPropertyCustomFormBase, PROPERTY_CUSTOM_FORM_BASE.siaLexem }));
                                    ent.Columns.Add(new Path(new IPath[] { CUSTOM_FORM_BASE.sipPropertyCustomFormBase, PROPERTY_CUSTOM_FORM_BASE.siaDesigner }));
                                    ent.Columns.Add(new Path(new IPath[] { CUSTOM_FORM_BASE.sipPropertyCustomFormBase, PROPERTY_CUSTOM_FORM_BASE.siaPropertyName }));
                                    ent.DownloadColumns(false);
                                    if (!entity.PropertyCustomFormBase.Lexem.IsNull())
                                    {
                                        IPath checkContextRights = (IPath)NestingLexem.Parse(entity.PropertyCustomFormBase.Lexem.Value);
                                        LocalConfiguration.CurrentUser.AddDataRight(DataRight.Create(checkContextRights, null));
                                        LocalConfiguration.CurrentUser.DownloadColumns(false);
                                        if (checkContextRights != null && !checkContextRights.Checking(LocalConfiguration.CurrentUser, null))
                                        {
                                            curform.ForceReadOnly = true;
                                        }
                                    }
                                }

                                // Data is assigned before CustomFormInitialize runs, so
                                // initialization sees the object; the common block below assigns
                                // Data again together with Context.
                                curform.Data = ent;
                                ((CustomForm)curform).CustomFormInitialize(null);
                                break;
                        }

                        // The chosen form is handed on as a nested COMMAND_OPEN_FORM process
                        // carrying the form instead of the entity.
                        if (curform != null)
                        {
                            curform.Context = context;
                            curform.Data = ent;
                            process.Add(new Process("COMMAND_OPEN_FORM", curform));
                        }

                        process.SendOnServer = false;
                        break;
                    }
                case "Print":
                    {
                        // Loads the template file's name and content through the property form
                        // link before checking whether a template exists.
                        var customform = (CUSTOM_FORM_BASE)process.Object;

                        customform.Columns.Add(new Path(new IPath[] { CUSTOM_FORM_BASE.sipPropertyCustomFormBase, PROPERTY_CUSTOM_FORM_BASE.sipFile, FILE.siaName }));
                        customform.Columns.Add(new Path(new IPath[] { CUSTOM_FORM_BASE.sipPropertyCustomFormBase, PROPERTY_CUSTOM_FORM_BASE.sipFile, FILE.siaContent }));
                        customform.DownloadColumns(false);

                        // With no template file the user gets a "print template not set" message,
                        // and the method returns straight away instead of reaching the
                        // SendOnServer line.
                        if (customform.PropertyCustomFormBase.File == null)
                        {
                            MessageBox.Show("Не задан шаблон для печати протокола");
                            return;
                        }
                        else
                        {
                            Process curprocess = new Process("CREATE_DOCUMENT_FROM_MEMORY", (object)customform);
                            // The template travels inside the process as name and content, and
                            // generation is forced to the server side.
                            curprocess.SetParameterValue("FORCE_SERVER_SIDE_GENERATION", true);
                            curprocess.SetParameterValue("TemplateName", customform.PropertyCustomFormBase.File.Name.Value);
                            curprocess.SetParameterValue("TemplateContent", customform.PropertyCustomFormBase.File.Content.Value);
                            // The run result is a map keyed by process; only the first report is
                            // opened, on the printer recorded for it, and an empty or null result
                            // opens nothing.
                            var reportResults = (ReportResults)curprocess.Run()[curprocess];
                            if (reportResults != null && reportResults.Count > 0)
                                Utils.OpenFile(reportResults[0], false, false, reportResults[0].Printer);
                        }

                        process.SendOnServer = false;
                        break;
                    }
            }
        }

        /// <summary>
        /// Adds the "Print" command ("Печать") only for CUSTOM_FORM_BASE objects; other objects and
        /// other request types get nothing.
        /// </summary>
        public void AppendCommands(CommandCollection collection, Entity bo, string context, RaldaVia.Common.CommandType requestType)
        {
            if (bo as CUSTOM_FORM_BASE != null)
            {
                // The form toolbar always shows Print. The item context menu first loads the
                // template file link and shows Print only when a file is set.
                if (requestType == RaldaVia.Common.CommandType.FormToolbar)
                {
                    collection.AddCommand(SchemeManager.Scheme.GetCommand("Печать", "Print"), null, null);
                }
                else if (requestType == RaldaVia.Common.CommandType.ItemContextMenu)
                {
                    ((CUSTOM_FORM_BASE)bo).Columns.Add(new Path(new IPath[] { CUSTOM_FORM_BASE.sipPropertyCustomFormBase, PROPERTY_CUSTOM_FORM_BASE.sipFile }));
                    ((CUSTOM_FORM_BASE)bo).DownloadColumns(false);
                    // A null File here means no template, matching the check in the Print branch
                    // of OnProcessFinish.
                    if (((CUSTOM_FORM_BASE)bo).PropertyCustomFormBase.File != null)
                        collection.AppendCommand(SchemeManager.Scheme.GetCommand("Печать", "Print"), null, null);
                }
            }
        }
	}
}
