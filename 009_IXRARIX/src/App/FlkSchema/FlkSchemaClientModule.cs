/*
 * Puts the FLK schema settings entries into the administrator menu, declares the commands this
 * module answers, and carries those commands out. InitializeModule adds two entries under one
 * admin menu node. GetCommands adds form-opening bindings for five object types to the base list,
 * plus two bindings with no type. ProcessCommand branches on the process name. It either opens a
 * form chosen by the business object's type name, starts a holder refresh process, or asks for a
 * file and starts a schema-load process. The context menu offers the refresh and load commands
 * only on holder, schema and settings objects.
 */
namespace App.FlkSchema
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using GEst.UI.Common;
    using OperationModels;
    using RaldaVia.Client;
    using RaldaVia.Common;

    internal class FlkSchemaClientModule : ClientModuleBase, IClientModule2
    {
        public override void InitializeModule(MenuNode menuRoot, Hashtable parameters)
        {
            // Both entries go under this one node, which is looked up once by its full path. Their
            // instance names, IES.FLK_SETTINGS and IES.FLK_SCHEMA, also appear as
            // COMMAND_OPEN_FORM bindings in GetCommands.
            MenuNode settingsNode = AppServices.MenuPaths.GetNode(menuRoot, "Модуль Администратора/Администрирование/Настройка принятия");
            MenuEntry entry = new MenuEntry();
            entry.Name = "Настройки загрузки";
            ((ICodedObject)entry).InstanceName = "IES.FLK_SETTINGS";
            ((ICodedObject)entry).CtxMoniker = "UniteObjectsCtx";
            entry.CheckReport = true;
            AppServices.MenuNodeItems.Add(settingsNode, AppServices.MenuEntryConverter.ToItem(entry));
            // The variable now points to a new entry, so the second menu item gets its own name
            // and instance name.
            entry = new MenuEntry();
            entry.Name = "ФЛК Схема";
            ((ICodedObject)entry).InstanceName = "IES.FLK_SCHEMA";
            ((ICodedObject)entry).CtxMoniker = "UniteObjectsCtx";
            entry.CheckReport = true;
            AppServices.MenuNodeItems.Add(settingsNode, AppServices.MenuEntryConverter.ToItem(entry));
        }

        public override List<CommandBinding> GetCommands()
        {
            // The base command list comes first and this module's bindings are added after it.
            // RefreshFLK and LoadSchemaFile are bound with a null type name, unlike the five form
            // bindings.
            List<CommandBinding> commands = AppServices.OperationRegistry.GetBaseCommands(this);
            commands.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.FLK_SCHEMA"));
            commands.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.FLK_SCHEMA_ITEM"));
            commands.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.FLK_SCHEMA_TYPE"));
            commands.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.FLK_SETTINGS"));
            commands.Add(new CommandBinding("COMMAND_OPEN_FORM", "IES.FLK_SETTINGS_ITEM"));
            commands.Add(new CommandBinding("RefreshFLK", (string)null));
            commands.Add(new CommandBinding("LoadSchemaFile", (string)null));
            return commands;
        }

        public override void ProcessCommand(Process process, ProcessOutput output)
        {
            // This is a direct cast with no check, so a process whose object is not a
            // BusinessObject throws an InvalidCastException here.
            BusinessObject businessObject = (BusinessObject)AppServices.ProcessObjects.GetObject(process);
            AppServices.ProcessFlags.SetHandled(process, false);
            string command = AppServices.ProcessNames.GetName(process);
            if (AppServices.DataValueComparer.AreEqual(command, "COMMAND_OPEN_FORM"))
            {
                IForm form = null;
                // The form is chosen by an exact match on the type name. A type outside the five
                // listed leaves form null, and then nothing is bound or added for the command.
                string typeName = AppServices.TypeNames.GetName(businessObject.ObjectType);
                if (AppServices.DataValueComparer.AreEqual(typeName, "IES.FLK_SCHEMA"))
                {
                    form = new FlkSchemaForm();
                }
                else if (AppServices.DataValueComparer.AreEqual(typeName, "IES.FLK_SCHEMA_ITEM"))
                {
                    form = new FlkSchemaItemForm();
                }
                else if (AppServices.DataValueComparer.AreEqual(typeName, "IES.FLK_SCHEMA_TYPE"))
                {
                    form = new FlkSchemaTypeForm();
                }
                else if (AppServices.DataValueComparer.AreEqual(typeName, "IES.FLK_SETTINGS"))
                {
                    form = new FlkSettingsForm();
                }
                else if (AppServices.DataValueComparer.AreEqual(typeName, "IES.FLK_SETTINGS_ITEM"))
                {
                    form = new FlkSettingsItemForm();
                }
                if (form != null)
                {
                    // The form is bound to the business object first. It is then wrapped in a new
                    // COMMAND_OPEN_FORM process, which is added to the results of the incoming
                    // process.
                    AppServices.FormBinder.Bind(form, businessObject);
                    AppServices.ProcessResults.Add(process, new Process("COMMAND_OPEN_FORM", form));
                    AppServices.ProcessFlags.SetHandled(process, false);
                }
            }
            else if (AppServices.DataValueComparer.AreEqual(command, "RefreshFLK"))
            {
                // The refresh does not use the business object; it only runs a separate
                // REFRESH_FLK_HOLDER process.
                AppServices.ProcessDispatcher.Run(new Process("REFRESH_FLK_HOLDER"));
            }
            else if (AppServices.DataValueComparer.AreEqual(command, "LoadSchemaFile"))
            {
                OpenFileDialog ofd = new OpenFileDialog();
                AppServices.FileDialogSetup.SetFilter(ofd, "");
                // Any dialog result other than OK starts no load. For example, when the user picks
                // a file, its name becomes the argument of the LOAD_FLK_SCHEMA process.
                if (AppServices.DialogRunner.Show(ofd) == DialogResult.OK)
                {
                    string fileName = AppServices.FileDialogResult.GetFileName(ofd);
                    AppServices.ProcessDispatcher.Run(new Process("LOAD_FLK_SCHEMA", fileName));
                }
            }
        }

        public static bool IsModuleEnabled()
        {
            // The module is identified to licensing by the pair "IES" and this class's name. The
            // method is static, so no instance is needed to ask.
            return AppServices.ModuleLicensing.IsEnabled(new ModuleId("IES", "FlkSchemaClientModule"));
        }

        public void AddContextMenuItems(MenuNode menu, BusinessObject businessObject, string objectName, ActionContext context)
        {
            // Only these three object types get the two extra items. Their command names match the
            // bindings declared in GetCommands.
            if (businessObject is FlkHolderObject || businessObject is FlkSchemaObject || businessObject is FlkSettingsObject)
            {
                AppServices.MenuItemAdder.Add(menu, AppServices.MenuItemFactory.Create("Обновить холдер ФЛК", "RefreshFLK"), null, null);
                AppServices.MenuItemAdder.Add(menu, AppServices.MenuItemFactory.Create("Загрузить ФЛК схему", "LoadSchemaFile"), null, null);
            }
        }

        public FlkSchemaClientModule()
        {
        }
    }
}
