/*
 * Adds the FLK load-settings and FLK-schema entries to the administrator menu and handles the
 * requests those objects raise. ClientRequests claims open-form requests for five FLK entity types
 * plus the custom "RefreshFLK" and "LoadSchemaFile" commands. ProcessClientCommand maps each
 * entity type to its editor form. "RefreshFLK" starts a REFRESH_FLK_HOLDER process.
 * "LoadSchemaFile" asks the user for an .xsd or .xml file and hands the path to a LOAD_FLK_SCHEMA
 * process. Execute offers the two custom commands in action lists for schema, settings and
 * settings-item objects, which is how users reach them.
 */
using GEst.Client;
using GEst.Client.ClientModules;
using GEst.UI.Common;
using GEst.UI.Common.Commands;
using IXRARIX.Entities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using RaldaVia.Client;
using RaldaVia.Common;

namespace IXRARIX.Client
{
    class FlkSchemaClientModule : ClientModuleBase, IClientModule
    {
        public override void CreateMenuCommands(Collection<MenuCommand> commands, Hashtable features)
        {
            // Both entries go into the same group, addressed by its slash-separated path, and both
            // open in the UniteObjectsCtx data context with refresh enabled.
            var commandsGroup = commands["Модуль Администратора/Администрирование/Настройка принятия"];

            var formSchema = new MenuCommand();
            formSchema.Name = "Настройки загрузки";
            formSchema.BoType = "IES.FLK_SETTINGS";
            formSchema.DataLibType = "UniteObjectsCtx";
            formSchema.NeedToRefresh = true;
            commandsGroup.Add(MenuCommand.Create(formSchema));

            formSchema = new MenuCommand();
            formSchema.Name = "ФЛК Схема";
            formSchema.BoType = "IES.FLK_SCHEMA";
            formSchema.DataLibType = "UniteObjectsCtx";
            formSchema.NeedToRefresh = true;
            commandsGroup.Add(MenuCommand.Create(formSchema));
        }
        public override List<ClientRequest> ClientRequests
        {
            get
            {
                return (base.ClientRequests)
                .Add(VCProcessCommand.RequestOpenForm, FLK_SCHEMA.entityName)
                .Add(VCProcessCommand.RequestOpenForm, FLK_SCHEMA_ITEM.entityName)
                .Add(VCProcessCommand.RequestOpenForm, FLK_SCHEMA_TYPE.entityName)
                .Add(VCProcessCommand.RequestOpenForm, FLK_SETTINGS.entityName)
                .Add(VCProcessCommand.RequestOpenForm, FLK_SETTINGS_ITEM.entityName)
                .Add(new ClientRequest("RefreshFLK"))
                .Add(new ClientRequest("LoadSchemaFile"))
;
            }
        }

        public override void ProcessClientCommand(Process process, ProcessOutput processOutput)
        {
            // The object is read for every command but is used only by the RequestOpenForm branch;
            // the two custom commands ignore it.
            var item = (BusinessObject)process.Object;

            // Clearing SendOnServer up front keeps all three commands on the client, whichever
            // branch runs.
            process.SendOnServer = false;

            string processName = process.Name;

            switch (processName)
            {
                case VCProcessCommand.RequestOpenForm:
                    IForm form = null;

                    // FLK_SCHEMA_ITEM and FLK_SCHEMA_TYPE have their own editors too; any other
                    // entity type leaves form null, so no form is opened.
                    switch (item.EntityType.EntityTypeName)
                    {
                        case "IES.FLK_SCHEMA":
                            form = new SchemaMenuEditorForm();
                            break;
                        case "IES.FLK_SCHEMA_ITEM":
                            form = new SchemaItemEditorForm();
                            break;
                        case "IES.FLK_SCHEMA_TYPE":
                            form = new SchemaTypeEditorForm();
                            break;
                        case "IES.FLK_SETTINGS":
                            form = new SchemaSettingsEditorForm();
                            break;
                        case "IES.FLK_SETTINGS_ITEM":
                            form = new SchemaSettingItemsEditorForm();
                            break;
                    }
                    if (form != null)
                    {
                        form.Data = item;
                        new Process(VCProcessCommand.RequestOpenForm, form);
                        process.Add(new Process(VCProcessCommand.RequestOpenForm, form));
                        process.SendOnServer = false;
                    }
                    break;
                case "RefreshFLK":
                    // The refresh passes no object; it is identified only by the process name
                    // REFRESH_FLK_HOLDER.
                    var refreshProcess = new Process("REFRESH_FLK_HOLDER");
                    refreshProcess.Run();
                    break;
                case "LoadSchemaFile":

                    OpenFileDialog dialogFileName1 = new OpenFileDialog();
                    // WinForms filters pair a description with a pattern, separated by '|'; the
                    // default FilterIndex of 1 makes the .xsd entry the first one shown.
                    dialogFileName1.Filter = "XSD схема (*.xsd)|*.xsd|XML булк схема (*.xml)|*.xml";

                    // Cancelling the dialog does nothing. Only the chosen path, not the file
                    // content, is passed to the LOAD_FLK_SCHEMA process.
                    if (dialogFileName1.ShowDialog() == DialogResult.OK)
                    {
                        var FlkSchemaFilePath = dialogFileName1.FileName;

                        var loadFileProcess = new Process("LOAD_FLK_SCHEMA", FlkSchemaFilePath);
                        loadFileProcess.Run();
                    }

                    break;
            }
        }

        public static bool IsLoaded()
        {
            // Other modules can call this to check whether the module is loaded; it looks the
            // module up by the "IES"/"FlkSchemaClientModule" reference.
            return ClientModulesProcessor.IsModuleLoaded(new Reference("IES", "FlkSchemaClientModule"));
        }

        public void Execute(ContractorActions collection, BusinessObject bo, string context, MassRequestType requestType)
        { 
            // The command names match the "RefreshFLK" and "LoadSchemaFile" requests claimed
            // above. Schema items and schema types do not get these two actions.
            if (bo is FLK_SCHEMA || bo is FLK_SETTINGS || bo is FLK_SETTINGS_ITEM)
            {
                collection.Add(MenuCommand.Create("Обновить холдер ФЛК", "RefreshFLK"), null, null);
                collection.Add(MenuCommand.Create("Загрузить ФЛК схему", "LoadSchemaFile"), null, null);
            }
        }
    }
}
